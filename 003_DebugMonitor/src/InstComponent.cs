/*
 * Builds an annotated assembly listing of the target program. MCU instruction tables are loaded
 * from data files and indexed by first opcode byte. The linker .map file gives the text-section
 * range and each module's start address. The S-record .mot image is copied into a byte array and
 * decoded, one instruction at a time, into shared entries of the form
 * "tableRow,address,byteOffset". Each module's compiler listing is then rewritten with address,
 * machine-code and line-number columns, and breakpoint records are collected along the way.
 * MakeASMProguramList runs these steps in that order through the parent form's static fields,
 * which later callers read; separate helpers format H8 register dumps, extract structure offsets
 * and size RX interrupt handlers from binary dumps.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

//------------------------------------------------------------------------------
// アセンブリーリスト作成コンポーネント
//------------------------------------------------------------------------------
namespace DebugMonitor
{
    /// <summary>
    /// Holds the loaded instruction tables and the decode state between the steps of one listing
    /// run. MakeASMProguramList disposes the component at its end, so each run needs a new
    /// instance.
    /// </summary>
    public class InstComponent : System.ComponentModel.Component
    {

        #region 定数
        /// <summary>
        /// Register list indices used by H8_RemakeRegisterValue: 0 to 7 are the eight full
        /// registers, and 40, 41 and 42 select the PC, CCR and stack-pointer entries (42 is then
        /// redirected to entry 7).
        /// </summary>
        public const int iER0_imm = 0;
        public const int iER1_imm = 1;
        public const int iER2_imm = 2;
        public const int iER3_imm = 3;
        public const int iER4_imm = 4;
        public const int iER5_imm = 5;
        public const int iER6_imm = 6;
        public const int iER7_imm = 7;
        public const int iPC_imm = 40;
        public const int iCCR_imm = 41;
        public const int iSP_imm = 42;
        /// <summary>
        /// Width of the machine-code column. Hex bytes are padded on the right with spaces to 21
        /// characters, which holds ten bytes; longer code is not cut and pushes the later columns
        /// to the right.
        /// </summary>
        public const int iMachineCodeLength_imm = 21;
        /// <summary>
        /// Width of the right-aligned line-number column written by MakeLineNo.
        /// </summary>
        public const int iLineNoLength_imm = 5;
        /// <summary>
        /// Branch mnemonic list, read from the MCU's DAT folder, one mnemonic per line, lowercased
        /// on load.
        /// </summary>
        private const string BranchMnemonic_imm = "BranchMnemonic.dat";
        #endregion

        #region 変数
        private string stTargetFileName = "";       //ターゲットファイル
        /// <summary>
        /// Lowercased mnemonic texts, indexed by the mnemonic numbers held in iMnemonicArray and
        /// iSubMnemonicArray.
        /// </summary>
        private ArrayList MCUMnemonicArray;         //MCUニーモニック情報
        /// <summary>
        /// Raw lines of the byte-size and operation tables, with each file's header line removed.
        /// </summary>
        private ArrayList MCUByteSizeArray;         //MCU命令サイズ情報
        private ArrayList MCUOperationArray;        //MCU命令オペレーション情報
        /// <summary>
        /// Instruction table lines after the leading '#' lines; line i here is row i of every
        /// parallel array below.
        /// </summary>
        private ArrayList MCUInstructionArray;      //MCU命令コード関連情報
        /// <summary>
        /// CCR flag labels in the order of the characters of the 8-character binary string passed
        /// to SetCCRStatus. Each keeps a trailing space so that set flags stay separated in the
        /// output.
        /// </summary>
        private string[] stCCRFlagName = { "I ", "UI ", "H ", "U ", "N ", "Z ", "V ", "C " };
        /// <summary>
        /// Name of the last label line seen that does not start with .L; it is copied into every
        /// breakpoint record as the owning label, so records depend on lines being read in file
        /// order.
        /// </summary>
        private string globalLabel = "";
        /// <summary>
        /// Breakpoint records built during Disassembly, each
        /// "address,t,address,label,listing,line,a|o,macroNo" with a lowercase address. They are
        /// written to __AsmBreakMerge_.a2l.
        /// </summary>
        private ArrayList MergeAddrArray = new ArrayList();

        /// <summary>
        /// Parallel arrays with one slot per instruction-table row, filled by GetInstructionData.
        /// MnemonicAnalysis uses iMachineCode1Array to group rows and iMaskBytesArray to know how
        /// many bytes to compare. A row matches when those bytes ANDed with ulMaskPatternArray
        /// equal ulMachinePatternArray, and iMnemonicLengthArray then gives the distance to
        /// advance.
        /// </summary>
        private int[] iMnemonicArray;               //ニーモニックポインタ
        private int[] iByteSizeArray;               //バイトサイズ
        private int[] iSousOperationArray;          //距離コード
        private int[] iDistOperationArray;          //オペレーションコード数
        private int[] iMachineCode1Array;           //機械語オペレーションコード1
        private UInt64[] ulMaskPatternArray;        //比較値
        private int[] iMaskBytesArray;              //比較バイト数
        private UInt64[] ulMachinePatternArray;     //ビットパターン値
        private int[] iMnemonicLengthArray;         //ニーモニック長さ
        private int[] iSubMnemonicArray;            //派生ニーモニックポインタ
        private int[] iMacroNoArray;                //コンソール表示部のオペランド
        /// <summary>
        /// Lowercase branch mnemonics; the list is empty when the branch file is missing, which
        /// makes IsRemakeBranch return false.
        /// </summary>
        private ArrayList MCUBranchMnemonicArray;   //分岐ニーモニック
        /// <summary>
        /// Source file list that MakeRXModuleFile uses to match map paths to real files.
        /// </summary>
        private ArrayList SourceList = new ArrayList();
        /// <summary>
        /// Lowercased extension of the module that Disassembly is working on; IsMnemonicLine reads
        /// it to tell assembler modules from C modules.
        /// </summary>
        private string baseExt = "";                //ソース拡張子

        /// <summary>
        /// Index over the instruction table. IASM_Mcode holds the first-byte value of each run of
        /// equal iMachineCode1Array values, and IASM_Tindex holds the row where that run starts.
        /// MnemonicAnalysis binary-searches IASM_Mcode, so the table rows must be grouped by first
        /// byte and in ascending order.
        /// </summary>
        private int[] IASM_Mcode;
        private int[] IASM_Tindex;
        /// <summary>
        /// Byte offset into MnemonicByteArray of the next instruction to decode.
        /// </summary>
        private int iMnemonic_gpos;                     //ﾆｰﾓﾆｯｸｱﾄﾞﾚｽﾎﾟｲﾝﾀ
        /// <summary>
        /// Module list. After the H8S map pass or MakeRXModuleFile, each entry is
        /// "hexStartAddress,listingPath.lstobj,ext". The list is sorted as text, so start addresses
        /// compare in numeric order only when they have the same width.
        /// </summary>
        private ArrayList AsmModuleNmae;                //アセンブリーファイル名リスト
        /// <summary>
        /// Decode limit, set to the image length in MackMotByteArray.
        /// </summary>
        private int iMnemonicCount;                     //ニーモニック総数
        /// <summary>
        /// Maps a symbol name to its address text, read from __allsect_.nm; Disassembly uses it to
        /// give label lines their address.
        /// </summary>
        private Hashtable SelctionHash;
        /// <summary>
        /// Mnemonic text of the current entry. IsMnemonicLine sets it, and Disassembly reads it
        /// when it writes a compiler-inserted row.
        /// </summary>
        private string stMnemonic = "";
        /// <summary>
        /// Write offset into MnemonicByteArray while S-records are copied. MakeBinMnemonic sets it
        /// to -1 when a record does not fit, and that stops reading.
        /// </summary>
        private long lMnemonicMovePos;                  //機械語コード変換ポインタ
        /// <summary>
        /// One "ADDRESS,length" line for each instruction matched to a listing line; the lines are
        /// written to __MotAddr.info.
        /// </summary>
        private ArrayList AsmAddressArray = new ArrayList();
        #endregion

        private System.ComponentModel.IContainer components;

        public InstComponent()
        {
            //
            // Windows.Forms クラス コンポジション デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        public InstComponent(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows フォーム デザイナのサポートに必要です。
            ///
            container.Add(this);
            // The component is registered with the container before initialization so that the
            // container disposes it together with its other components.
            InitializeComponent();
        }
        #region 論理
        /// <summary>
        /// アセンブルリスト作成メイン
        /// </summary>
        /// 戻り値：true
        /// 2011/04/21 First Wite
        public bool MakeASMProguramList()
        {
            // Runs the whole listing build and returns false when no map section information is
            // found for the MCU type. The order matters: the tables load before MakeISAM indexes
            // them, the map gives the text range before the .mot image is sized from it, and
            // decoding fills the shared entries that Disassembly reads.
            string[] strBuffer, strMCUInfo;
            int iLength = 0;
            int i = 0;
            bool bRet = true;

            // Placeholder arrays are installed first so that the lookups and the closing
            // SaveBinaryMachineCode have arrays to use even when the map or .mot file is absent.
            DBMparentForm.BinSearchMnemoAddress = new ulong[1];
            DBMparentForm.arrayMnemonicAddrInfo = new ArrayList();
            DBMparentForm.MnemonicByteArray = new byte[1];
            // The target file name, source tree and source extensions come from the parent form;
            // the C and assembler extensions are what separate the two kinds of module below.
            stTargetFileName = DBMparentForm.ToTargetFileName();					// モトローラファイル
            DBMparentForm.sourceTreeDirArray = DBMparentForm.ToTreeDirData();       //ソースツリーディレクトリ
            DBMparentForm.sourceTreeData = DBMparentForm.ToTreeFileData();			//ソースツリーデータ
            DBMparentForm.GetSourceExtension();										//モトローラソース拡張子

            // Copies listing files into place (.lis for assembler sources, .lstobj for C sources)
            // before the map pass renames or copies them again.
            AsmSourceTolstobj();

            // The MCU description is comma separated. Field 0 is "type/model", and fields 4 to 7
            // name the instruction, mnemonic, byte-size and operation table files, so at least
            // eight fields are needed.
            strMCUInfo = DBMparentForm.stMpuTypeInfo.Split(',');
            strBuffer = strMCUInfo[0].Split('/');
            DBMparentForm.stMCUName = strBuffer[0];									//マイコン種別
            DBMparentForm.stMpuModelType = strBuffer[1];    					 	//マイコン品名

            DBMparentForm.strTargetInfoPath = DBMparentForm.stDBCurrentDirectory + DBMparentForm.stMCUName + @"\";
            // GetMCUInstructionInfo has to run before MakeISAM, which indexes the first-byte
            // column that it fills.
            GetMCUInstructionInfo(DBMparentForm.strTargetInfoPath + "DAT\\" + strMCUInfo[4]);
            GetMCUMnemonicInfo(DBMparentForm.strTargetInfoPath + "DAT\\" + strMCUInfo[5]);
            GetMCUByteSizeInfo(DBMparentForm.strTargetInfoPath + "DAT\\" + strMCUInfo[6]);
            GetMCUOperationInfo(DBMparentForm.strTargetInfoPath + "DAT\\" + strMCUInfo[7]);
            GetBranchMnemonic(DBMparentForm.strTargetInfoPath + "DAT\\" + BranchMnemonic_imm);
            MakeISAM();

            // Cleared so that the H8S map pass takes its start address from the first .text line
            // it meets.
            DBMparentForm.stTextStartAddress = "";
            DBMparentForm.stTextEndAddress = "";
            // True only for H8S or RX when a map file exists; every other MCU type gets no
            // listing.
            bRet = MCUProguramSectionInfo();
            if (bRet)
            {
                iMnemonicCount = 0;
                // The .mot name is the target name up to its first dot plus ".mot"; for example,
                // "prog.abs" becomes "prog.mot".
                strBuffer = stTargetFileName.Split('.');
                strBuffer[0] += ".mot";
                if (File.Exists(DBMparentForm.stTargetPath + strBuffer[0]))
                {
                    // Fills the image and the decoded entries; every Disassembly call below looks
                    // up addresses in them.
                    MackMotByteArray(strBuffer[0], ref DBMparentForm.MnemonicByteArray);
                    // Breakpoint records start empty for this run.
                    MergeAddrArray = new ArrayList();
                    iLength = AsmModuleNmae.Count;
                    // Modules are processed in list order, and the first false result ends the
                    // loop.
                    for (i = 0; i < iLength; i++)
                    {
                        bRet = Disassembly(i);
                        if (bRet == false)
                        {
                            break;
                        }
                    }
                    // Each module's .temp listing replaces its .lstobj only after all modules have
                    // been written.
                    WorkToAsmChangeFile();
                    SaveMergeBreakPoint();
                }
            }
            else
            {
                bRet = false;
            }

            switch (DBMparentForm.MCUno[0])
            {
                case DBMparentForm.SH2:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.SH2F:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.H8S:
                    break;
                case DBMparentForm.H85:
                    break;
                case DBMparentForm.M16C:
                    break;
                case DBMparentForm.M64M:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.M64C:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.FR:
                    break;
                case DBMparentForm.PIC:
                    break;
                case DBMparentForm.R8C:
                    break;
                case DBMparentForm.RX:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.V850:
                    break;
                case DBMparentForm.dsPIC:
                    break;
            }
            // These two saves run whether or not the listing was built; they write the current
            // image and any address lines collected so far.
            SaveBinaryMachineCode();
            SaveMotAddress();
            // The component disposes itself and forces a garbage collection before returning, so
            // it must not be used again afterwards.
            this.Dispose();
            GC.Collect();
            GC.GetTotalMemory(false);
            return bRet;
        }

        /// <summary>
        /// Builds listings for a library section. The map is read for the given section and its
        /// start and stop symbols, and each module path is matched to a C or assembler source whose
        /// base path contains it. The listings are then copied in, and the library range is decoded
        /// and merged in the same way as the main text. An empty range, where start equals end,
        /// ends the work without decoding.
        /// </summary>
        private void LibraryAsmSource(string stSectionKeyWord,string StartKeyWord,string StopKeyWord)
        {
            string[] strBuffer;
            int i = 0, k = 0, length = 0, ilen = 0;
            string stFileName = "",  strCurrentModle = "";
            string stModuleAddress = "";
            bool bRet = false;
            ArrayList stASsourceArray = new ArrayList();

            // Source file list from the parent form; only names whose extension is the C or
            // assembler one take part in the matching.
            stASsourceArray = DBMparentForm.MakeSourceFile();
            bRet = GetRXMapInfo(stSectionKeyWord, StartKeyWord, StopKeyWord);
            if (bRet)
            { 
                //Cとアセンブルソースリストに存在しているファイルへのパスをアセンブラーファイルへセットする
                for (ilen = 0; ilen < AsmModuleNmae.Count; ilen++)
                {
                    // Each entry's first field is the address and its last field the path as read
                    // from the map (ROM_LIBRARY entries are "address,path"). The path is
                    // lowercased and given backslashes so that it can be found inside a Windows
                    // source path.
                    strCurrentModle = AsmModuleNmae[ilen].ToString();
                    strBuffer = strCurrentModle.Split(',');
                    stModuleAddress = strBuffer[0];
                    stFileName = strBuffer[strBuffer.Length - 1].ToLower();
                    stFileName = stFileName.Replace('/', '\\');
                    for (k = 0; k < stASsourceArray.Count; k++)
                    {
                        strCurrentModle = stASsourceArray[k].ToString();
                        strBuffer = strCurrentModle.Split('.');
                        if (((strBuffer[strBuffer.Length - 1].ToLower() == DBMparentForm.stCExtension.ToLower()) ||
                            (strBuffer[strBuffer.Length - 1] == DBMparentForm.stAExtension.ToLower())))
                        {
                            strBuffer[0] = strBuffer[0].ToLower();
                            // Substring match: the first source whose lowercased base path
                            // contains the map path wins. For example, map "src\main" is found in
                            // "c:\proj\src\main", and the entry becomes
                            // "address,c:\proj\src\main.lstobj,ext".
                            if (strBuffer[0].IndexOf(stFileName) != -1)
                            {
                                AsmModuleNmae[ilen] = stModuleAddress + "," + strBuffer[0] + ".lstobj," + strBuffer[strBuffer.Length - 1];
                                break;
                            }
                        }
                    }
                }
                // Replaces the .lstobj of each matched module before decoding.
                LibAsmSourceTolstobj();
                    DBMparentForm.ulTextStartAddress = Convert.ToUInt32(DBMparentForm.stTextStartAddress, 16);
                    DBMparentForm.ulTextEndAddress = Convert.ToUInt32(DBMparentForm.stTextEndAddress, 16);
                    // Equal start and stop addresses mean an empty library section, so nothing is
                    // decoded or rewritten.
                    if (DBMparentForm.ulTextStartAddress == DBMparentForm.ulTextEndAddress)
                    {
                        bRet = false;
                        return;
                    }

                    iMnemonicCount = 0;
                    strBuffer = stTargetFileName.Split('.');
                    strBuffer[0] += ".mot";
                    MackMotByteArray(strBuffer[0], ref DBMparentForm.libraryMnemonicByteArray);
                    length = AsmModuleNmae.Count;
                    // Same per-module loop as the main build; breakpoint records are appended to
                    // MergeAddrArray, and SaveMergeBreakPoint is not called in this method.
                    for (i = 0; i < length; i++)
                    {
                        bRet = Disassembly(i);
                        if (bRet == false)
                        {
                            break;
                        }
                    }
                    WorkToAsmChangeFile();
                    return;
                }
            bRet = false;
        }

        /// <summary>
        /// Refreshes the .lstobj of each module entry "address,base.lstobj,ext". For an assembler
        /// module the source file itself is copied over base.lstobj; for a C module the base name's
        /// .lis from the debug folder is copied instead. The old file is deleted first, and any
        /// failure is swallowed for that module so the rest still run.
        /// </summary>
        private void LibAsmSourceTolstobj()
        {
            FileInfo dinfo;
            string[] strBuffer;
            string stFileName = "", stLineFileName = "", stExtention = "", stPartPath = "";
            int i = 0;
            for (i = 0; i < AsmModuleNmae.Count; i++)//Cとアセンブルソースリストに存在しているファイルへパスをセットする
            {
                strBuffer = AsmModuleNmae[i].ToString().Split(',');
                stFileName = strBuffer[1];
                stExtention = strBuffer[2].ToLower();
                strBuffer = strBuffer[1].Split('.');
                if (stExtention==DBMparentForm.stAExtension.ToLower())
                {
                    stLineFileName = strBuffer[0] + "." + stExtention;
                    stPartPath = stFileName;
                }
                else
                {
                    stPartPath = strBuffer[0] + ".lstobj";
                    strBuffer = strBuffer[0].Split('\\');
                    stLineFileName = DBMparentForm.stDebugPath + strBuffer[strBuffer.Length - 1] + ".lis";
                }

                try
                {
                    dinfo = new FileInfo(stFileName);
                    dinfo.Delete();
                    dinfo = new FileInfo(stPartPath);
                    dinfo.Delete();
                    dinfo = new FileInfo(stLineFileName);
                    if (dinfo.Exists)
                    {
                        dinfo.CopyTo(stPartPath, true);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the module list and text range from the map file for the MCU types that have a map
        /// reader. H8S uses GetTextSectionInfo, and RX uses GetRXMapInfo with the P section and its
        /// start and stop symbols. Every other type returns false.
        /// </summary>
        private bool MCUProguramSectionInfo()
        {
            bool bRet = false;

            switch (DBMparentForm.MCUno[0])
            {
                case DBMparentForm.SH2:		//SH2
                    break;
                case DBMparentForm.SH2F:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.H8S:
                    bRet = GetTextSectionInfo();
                    break;
                case DBMparentForm.H85:
                    break;
                case DBMparentForm.M16C:
                    break;
                case DBMparentForm.M64M:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.M64C:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.FR:
                    break;
                case DBMparentForm.PIC:
                    break;
                case DBMparentForm.R8C:
                    break;
                case DBMparentForm.RX:	//始アドレス・終アドレスが二組存在する場合
                    try
                    {
                        bRet = GetRXMapInfo("P", "___start_P", "___stop_P");
                        if (bRet)
                        {
                            // Map addresses are hex text without a 0x prefix. Any exception here
                            // is swallowed, and bRet then keeps whatever GetRXMapInfo returned.
                            DBMparentForm.ulTextStartAddress = Convert.ToUInt32(DBMparentForm.stTextStartAddress, 16);
                            DBMparentForm.ulTextEndAddress = Convert.ToUInt32(DBMparentForm.stTextEndAddress, 16);
                        }
                    }
                    catch { }
                    break;
                case DBMparentForm.V850:
                    break;
                case DBMparentForm.dsPIC:
                    break;
            }
            return bRet;
        }
        /// <summary>
        /// モトローラファイルを配列に書き込む
        /// </summary>
        /// <param name="motFile">モトローラファイル名</param>
        /// <param name="mnemonicArray">機械語格納配列</param>
        /// 引数：ﾓﾄﾛｰﾗﾌｧｲﾙ,ｲﾝﾄﾞｸﾞﾌｧｲﾙ,機械語格納配列
        /// 戻り値：なし
        /// 2010/04/21 First Wite
        public void MackMotByteArray(string motFile, ref byte[] mnemonicArray)
        {
            // Sizes the image to the text range; for example, start 0x1000 and end 0x1800 give
            // 0x800 bytes. It then copies the S-record data in, decodes it from offset 0 into
            // arrayMnemonicAddrInfo, and builds the address index and the symbol table. Nothing
            // happens when the .mot file is missing, so the earlier arrays stay as they were.
            string motFileName = DBMparentForm.stTargetPath + motFile;
            int iBuffSize = 0;
            FileInfo motInfo = new FileInfo(motFileName);
            if (motInfo.Exists)                                 //モトローラファイルがあるかを調べる
            {
                iBuffSize = (int)(DBMparentForm.ulTextEndAddress - DBMparentForm.ulTextStartAddress);
                // The new array is handed back through the ref parameter. MakeBinMnemonic copies
                // record bytes into DBMparentForm.MnemonicByteArray, so the two are the same array
                // when the caller passes that field.
                mnemonicArray = new byte[iBuffSize];
                lMnemonicMovePos = 0;
                string motBuff;
                StreamReader MotDataStream = new StreamReader(DBMparentForm.stTargetPath + motFile, System.Text.Encoding.Default);

                // Reading stops at the first record that SaveMotText rejects because its data
                // would overflow the image.
                while (MotDataStream.Peek() > -1)
                {
                    motBuff = MotDataStream.ReadLine();
                    if (SaveMotText(motBuff) == false)          //機械語に変換配列に入れる
                    {
                        break;
                    }
                }
                MotDataStream.Close();
                // Decoding starts at offset 0 and at the text start address; each match advances
                // both by the instruction length.
                iMnemonic_gpos = 0;
                DBMparentForm.ulTextStepAddress = DBMparentForm.ulTextStartAddress;
                iMnemonicCount = mnemonicArray.Length;
                // Stops when the offset reaches the image length or when MnemonicAnalysis returns
                // a negative value (an unknown code, or the end address reached).
                while (iMnemonic_gpos < iMnemonicCount)
                {
                    if (MnemonicAnalysis() < 0)             //機械語を分析してアドレスインデックス情報をファイルに書き出す
                    {
                        break;
                    }
                }
                // The address index must be built after decoding, because it is copied from the
                // finished entry list.
                MakeMnemonicAddressISAM();  //ニーモニックアドレスＩＳＡＭテーブルを作る
                MakeHashTabel();
            }
        }

        /// <summary>
        /// Prepares listing files from the parent form's source list, splitting each name at its
        /// first dot. An assembler source is copied to base.lis; for a C source, the debug folder's
        /// name.lis is copied to base.lstobj; other extensions are skipped. A missing source or
        /// .lis is skipped without error, and existing targets are overwritten.
        /// </summary>
        private void AsmSourceTolstobj()
        {
            string[] strBuffer;
            string stFileName = "", stLineFileName = "";
            int i = 0;
            DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();
            for (i = 0; i < DBMparentForm.RecordSourceNameArray.Count; i++)
            {
                FileInfo dinfo;
                stLineFileName = "";
                strBuffer = DBMparentForm.RecordSourceNameArray[i].ToString().Split('.');
                strBuffer[1] = strBuffer[1].ToLower();
                if (strBuffer[1] == DBMparentForm.stAExtension.ToLower())
                {
                    stLineFileName = DBMparentForm.RecordSourceNameArray[i].ToString();
                    stFileName = strBuffer[0] + ".lis";
                }
                else if (strBuffer[1] == DBMparentForm.stCExtension.ToLower())
                {
                    stFileName = strBuffer[0] + ".lstobj";
                    strBuffer = strBuffer[0].Split('\\');
                    stLineFileName = DBMparentForm.stDebugPath + strBuffer[strBuffer.Length - 1] + ".lis";
                }
                if (stLineFileName != "")
                {
                    dinfo = new FileInfo(stLineFileName);
                    if (dinfo.Exists)
                    {
                        dinfo.CopyTo(stFileName, true);
                    }
                }
            }
        }
        /// <summary>
        /// 検索用ハッシュテーブルを作成する
        /// </summary>
        private void MakeHashTabel()
        {
            // Builds the symbol table from __allsect_.nm, whose lines are "address,type,name".
            // Names of type B, D, N, R or T, in either case, are added unless they are empty or
            // start with a dot. A repeated name keeps its first address because the failing Add is
            // swallowed, and a missing file leaves the table empty.
            FileInfo dInfo;
            string rBuff;
            string[] buff;
            string stTest = "";
            bool bAddFlag = false;
            SelctionHash = new Hashtable();

            dInfo = new FileInfo(DBMparentForm.stDebugPath + "__allsect_.nm");
            if (dInfo.Exists)
            {
                StreamReader reader = new StreamReader(DBMparentForm.stDebugPath + "__allsect_.nm", System.Text.Encoding.Default);
                while (reader.Peek() > -1)
                {
                    rBuff = reader.ReadLine();
                    buff = rBuff.Split(',');
                    switch (buff[1])
                    {
                        case "B":
                        case "b":
                        case "D":
                        case "d":
                        case "N":
                        case "n":
                        case "R":
                        case "r":
                        case "T":
                        case "t":
                            bAddFlag = true;
                            if (buff[2] == "")
                            {
                                bAddFlag = false;
                                break;
                            }
                            // Names that begin with '.' are compiler-local and are left out.
                            stTest = buff[2].Substring(0, 1);
                            if (stTest == ".")
                            {
                                bAddFlag = false;
                            }
                            break;
                        default:
                            bAddFlag = false;
                            break;
                    }
                    if (bAddFlag)
                    {
                        try
                        {
                            SelctionHash.Add(buff[2], buff[0]);
                        }
                        catch { }
                    }
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Rewrites __AsmBreakMerge_.a2l from scratch with the records in the order Disassembly
        /// produced them.
        /// </summary>
        private void SaveMergeBreakPoint()
        {
            string currentLine;
            int i = 0;
            int iBuff = MergeAddrArray.Count;
            StreamWriter MergeStream = new StreamWriter(DBMparentForm.stDebugPath + "__AsmBreakMerge_.a2l", false, System.Text.Encoding.Default);
            for (i = 0; i < iBuff; i++)
            {
                currentLine = MergeAddrArray[i].ToString();
                MergeStream.WriteLine(currentLine);
            }
            MergeStream.Close();
        }

        /// <summary>
        /// For each module that has a base.temp file, deletes the listing named in the entry and
        /// moves the .temp into its name. A module whose files cannot be replaced keeps its old
        /// listing, and the loop goes on.
        /// </summary>
        private void WorkToAsmChangeFile()
        {
            string[] strBuffer;
            int i = 0;
            string stmbolModuleName = "";
            string currentLine = "";
            int iLength = AsmModuleNmae.Count;

            for (i = 0; i < iLength;i++ )
            {
                try
                {
                    currentLine = AsmModuleNmae[i].ToString();
                    strBuffer = currentLine.Split(',');
                    stmbolModuleName = strBuffer[1];

                    strBuffer = strBuffer[1].Split('.');
                    FileInfo mbInfo = new FileInfo(strBuffer[0]+ ".temp");
                    if (mbInfo.Exists)
                    {
                        mbInfo = new FileInfo(stmbolModuleName);
                        mbInfo.Delete();
                        mbInfo = new FileInfo(strBuffer[0]+ ".temp");
                        mbInfo.MoveTo(stmbolModuleName);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// H8S map pass. Collects the C and assembler sources of the source tree in tree order,
        /// then reads the map. The first .text line gives the text start, each later .text line
        /// with a '/' in its path adds a module entry, and the _strings_begin line gives the text
        /// end and stops reading. Returns true whenever the map exists.
        /// </summary>
        private bool GetTextSectionInfo()
        {
            string[] strBuffer;
            string[] strMapBuffer;
            string readLine;
            bool bModuleFlag = false;
            string stmbolModuleName = "";
            string stCurrentAddress = "";
            int iTreeDirLength = 0;
            int iTreeDataLength = 0;
            int iPointer = 0;
            ArrayList treeFileArray = new ArrayList();
            string stHexPrefix = "0x";
            AsmModuleNmae = new ArrayList(); //アセンブリーファイル名リストを作る

            string stBuffer = stTargetFileName;
            strMapBuffer = stBuffer.Split('.');
            strMapBuffer[0] = DBMparentForm.stTargetPath + strMapBuffer[0] + ".map";

            if (File.Exists(strMapBuffer[0]))//-mapファイルがあるか？
            {
                // The source tree's rows and columns are null-terminated: the first null directory
                // ends the rows, and the first null file ends a row.
                iTreeDirLength = DBMparentForm.sourceTreeDirArray.Length;
                iTreeDataLength = DBMparentForm.sourceTreeData.Length;
                for (int k = 0; k < iTreeDirLength; k++)
                {
                    if (DBMparentForm.sourceTreeDirArray[k] == null)
                    {
                        break;
                    }
                    for (int m = 0; m < iTreeDataLength; m++)
                    {
                        if (DBMparentForm.sourceTreeData[k, m] == null)
                        {
                            break;
                        }
                        stBuffer = DBMparentForm.sourceTreeData[k, m];
                        strBuffer = stBuffer.Split('.');
                        strBuffer[1] = strBuffer[1].ToLower();
                        if ((strBuffer[1] == DBMparentForm.stCExtension.ToLower()) ||
                            (strBuffer[1] == DBMparentForm.stAExtension.ToLower()))
                        {
                            treeFileArray.Add(DBMparentForm.sourceTreeDirArray[k] + DBMparentForm.sourceTreeData[k, m]);
                        }
                    }
                }
                iTreeDataLength = treeFileArray.Count;
                StreamReader mapRdStream = new StreamReader(strMapBuffer[0], System.Text.Encoding.Default);
                while (mapRdStream.Peek() > -1)
                {
                    readLine = mapRdStream.ReadLine();

                    // Module lines are taken only while there are sources left to pair them with,
                    // because each map line borrows its extension from treeFileArray[iPointer].
                    // Map modules and tree files must therefore appear in the same order.
                    if (iPointer < iTreeDataLength)
                    {
                        strBuffer = Regex.Split(readLine, ".text");
                        if (strBuffer.Length != 1)
                        {
                            if (DBMparentForm.stTextStartAddress == "")
                            {
                                // Example: for the line "  .text  0x00001000  0x00000234", the
                                // text after ".text" is split on "0x", and the second piece,
                                // trimmed, gives "00001000" as the start address.
                                strBuffer = Regex.Split(strBuffer[1], stHexPrefix);
                                DBMparentForm.stTextStartAddress = strBuffer[1].Trim(); //先頭にスペースが入っているかも知れない
                                DBMparentForm.ulTextStartAddress = Convert.ToUInt32(DBMparentForm.stTextStartAddress, 16);
                                // Blanked so that the rest of the start line has no '/' and is not
                                // also taken as a module.
                                strBuffer[1] = " ";
                            }
                            readLine = strBuffer[1];
                            strBuffer = readLine.Split('/');
                            if (strBuffer.Length != 1)
                            {
                                // After splitting on "0x", the pieces are the prefix, the start
                                // address and "size path"; the path is the last space-separated
                                // word of the third piece.
                                strBuffer = Regex.Split(readLine, stHexPrefix);
                                stCurrentAddress = strBuffer[1].Trim(); //先頭にスペースが入っているかも知れない
                                // Expects "0x<address> 0x<size> <path>". The path's separator '/'
                                // is changed to '\'; its case is kept (file names are case-sensitive
                                // on some systems).
                                strBuffer = strBuffer[2].Split(' ');
                                stmbolModuleName = strBuffer[strBuffer.Length - 1].Replace("/", "\\");//mapファイル情報は神階層ディレクトリ区切りが/なので
                                stmbolModuleName = DBMparentForm.stTargetPath + stmbolModuleName;
                                // The path is cut at its first dot, so the module base carries no
                                // extension before ".lstobj" is added.
                                strBuffer = stmbolModuleName.Split('.');
                                stmbolModuleName = strBuffer[0];
                                strBuffer = treeFileArray[iPointer].ToString().Split('.');
                                strBuffer[0] = strBuffer[0].ToLower();
                                strBuffer[1] = strBuffer[1].ToLower();
                                // The extension stored is that of the paired tree file, not that
                                // of the map path.
                                AsmModuleNmae.Add(stCurrentAddress + "," + stmbolModuleName + ".lstobj," + strBuffer[1]);
                                if (strBuffer[1] == DBMparentForm.stAExtension.ToLower())
                                {
                                    // For an assembler module, the .lis that AsmSourceTolstobj
                                    // copied next to the source becomes the .lstobj, replacing any
                                    // older one.
                                    FileInfo mbInfo;
                                    mbInfo = new FileInfo(stmbolModuleName + ".lstobj");
                                    mbInfo.Delete();
                                    mbInfo = new FileInfo(stmbolModuleName + ".lis");
                                    mbInfo.MoveTo(stmbolModuleName + ".lstobj");
                                }
                                iPointer++;
                            }
                        }
                    }
                    strBuffer = Regex.Split(readLine, "_strings_begin");
                    if (strBuffer.Length == 2)
                    {
                        strBuffer[0] = strBuffer[0].Replace('\t', ' ');
                        strBuffer[0] = strBuffer[0].Trim();
                        strBuffer = Regex.Split(strBuffer[0], stHexPrefix);
                        // The end address is the last iAddressLength*2 hex digits of the piece
                        // after "0x"; with iAddressLength 4, that is eight digits.
                        DBMparentForm.stTextEndAddress = strBuffer[1].Substring(strBuffer[1].Length - (DBMparentForm.iAddressLength * 2), (DBMparentForm.iAddressLength * 2));
                        DBMparentForm.ulTextEndAddress = Convert.ToUInt32(DBMparentForm.stTextEndAddress, 16);
                        break;
                    }
                }
                mapRdStream.Close();
                // Sorting as text puts modules in start-address order when the addresses have the
                // same width, and the per-module end check in Disassembly relies on that order.
                AsmModuleNmae.Sort();
                bModuleFlag = true;
            }
            return bModuleFlag;
        }

        /// <summary>
        /// RX map pass. Reads the map until a line containing start_keyword and takes the start
        /// address from the text before it, after the 'x'; for example, "0xFFF00000 ___start_P"
        /// gives "FFF00000". GetRXModuleAddress then reads module lines up to stop_keyword from the
        /// same reader. Returns true whenever the map exists, even if the start symbol is never
        /// seen.
        /// </summary>
        private bool GetRXMapInfo(string section_keyword, string start_keyword, string stop_keyword)
        {
            string[] strBuffer;
            string readLine;
            bool bModuleFlag = false;

            AsmModuleNmae = new ArrayList(); //アセンブリーファイル名リストを作る

            string stBuffer = stTargetFileName;
            strBuffer = stBuffer.Split('.');
            strBuffer[0] = DBMparentForm.stTargetPath + strBuffer[0] + ".map";

            if (File.Exists(strBuffer[0]))//-mapファイルがあるか？
            {
                StreamReader mapRdStream = new StreamReader(strBuffer[0], System.Text.Encoding.Default);
                while (mapRdStream.Peek() > -1)
                {
                    readLine = mapRdStream.ReadLine();
                    strBuffer = Regex.Split(readLine, start_keyword);
                    if (strBuffer.Length != 1)
                    {
                        strBuffer[0] = strBuffer[0].Trim();
                        strBuffer = strBuffer[0].Split('x');
                        DBMparentForm.stTextStartAddress = strBuffer[1];
                        GetRXModuleAddress(mapRdStream, section_keyword, stop_keyword);
                        break;
                    }
                }
                mapRdStream.Close();
                // Sorted before MakeRXModuleFile so that the rebuilt list keeps start-address
                // order.
                AsmModuleNmae.Sort();

                // For ROM_LIBRARY the entries stay "address,path", and LibraryAsmSource does its
                // own matching.
                if (section_keyword != "ROM_LIBRARY")
                {
                    MakeRXModuleFile();
                }
                bModuleFlag = true;
            }
            return bModuleFlag;
        }

        //RXマイコンでC言語ファイルとアセンブリーファイル名リストを完成させる
        private void MakeRXModuleFile()
        {
            // Turns each "address,path" entry into "address,base.lstobj,ext" by matching the map
            // path against the trailing path components of each C or assembler source. Entries
            // without a matching source are dropped, because the new list replaces the old one.
            // Matching also puts the listing in place: for assembler the .lis is renamed to
            // .lstobj, and for C the debug folder's .lis is copied.
            string[] buffer, strBuffer, pathBuffer;
            string stBuffer = "";
            int i = 0, j = 0, k = 0, mv = 0;
            int index = 0;

            ArrayList AssembleModuleNmae = new ArrayList();
            SourceList = DBMparentForm.MakeSourceFile();

            for (i = 0; i < AsmModuleNmae.Count; i++)
            {
                FileInfo dint;
                strBuffer = AsmModuleNmae[i].ToString().Split(',');
                strBuffer[1] = strBuffer[1].ToLower();
                pathBuffer = strBuffer[1].Split('/');
                k = pathBuffer.Length;
                index = k;
                // index - 1から始まって文字列要素数分だけ保持される
                for (j = 0; j < SourceList.Count; j++)
                {
                    buffer = SourceList[j].ToString().Split('.');
                    // Only C and assembler sources take part, compared by the lowercase text after
                    // the first dot.
                    if (buffer[1] == DBMparentForm.stCExtension.ToLower() || buffer[1] == DBMparentForm.stAExtension.ToLower())
                    {
                        buffer = buffer[0].Split('\\');
                        pathBuffer[0] = "";
                        mv = buffer.Length - 1;
                        // Rebuilds the last index components of the source's base path with '/'
                        // separators. For example, map "src/main" has two components, and source
                        // "c:\proj\src\main.c" gives "src/main", which is a match.
                        for (k = 0; k < index; k++)
                        {
                            pathBuffer[0] = "/" + buffer[mv] + pathBuffer[0];
                            mv--;
                        }
                        pathBuffer[0] = pathBuffer[0].Substring(1, pathBuffer[0].Length - 1);

                        if (strBuffer[1] == pathBuffer[0].ToLower())
                        {
                            buffer = SourceList[j].ToString().Split('.');
                            AssembleModuleNmae.Add(strBuffer[0] + "," + buffer[0] + ".lstobj," + buffer[1]);
                            if (buffer[1] == DBMparentForm.stAExtension.ToLower())
                            {
                                dint = new FileInfo(buffer[0] + ".lstobj");
                                if (dint.Exists)
                                {
                                    dint.Delete();
                                }
                                dint = new FileInfo(buffer[0] + ".lis");
                                dint.MoveTo(buffer[0] + ".lstobj");
                            }
                            else
                            {
                                stBuffer = buffer[0] + ".lstobj";
                                strBuffer = buffer[0].Split('\\');
                                buffer[0] = DBMparentForm.stDebugPath + strBuffer[strBuffer.Length - 1] + ".lis";
                                File.Copy(buffer[0], stBuffer, true);
                            }
                            // The first matching source wins.
                            break;
                        }
                    }
                }
            }
            AsmModuleNmae = AssembleModuleNmae;
        }

        /// <summary>
        /// Continues reading the map after the start symbol. A line containing stop_keyword sets
        /// the text end from the hex after its 'x' and ends the scan. Any other line that has a
        /// dot, and whose text before the first "0x" is section_keyword, adds "startAddress,path"
        /// when its size is non-zero. Lines that fail to parse are skipped.
        /// </summary>
        private void GetRXModuleAddress(StreamReader MaprdStream, string section_keyword, string stop_keyword)
        {
            string[] strBuffer, sizeBuffer;
            string readLine = "";
            string currentAddress = "";
            int moduleSize = 0;

            while (MaprdStream.Peek() > -1)
            {
                readLine = MaprdStream.ReadLine();
                strBuffer = Regex.Split(readLine, stop_keyword);
                if (strBuffer.Length != 1)
                {
                    strBuffer = strBuffer[0].Split('x');
                    strBuffer[1] = strBuffer[1].Trim();
                    DBMparentForm.stTextEndAddress = strBuffer[1];
                    break;
                }
                // A line without a dot cannot carry a module path and is skipped.
                strBuffer = readLine.Split('.');
                if (strBuffer.Length != 1)
                {
                    try
                    {

                        strBuffer = Regex.Split(readLine, "0x");
                        strBuffer[0] = strBuffer[0].Trim();
                        // The path is the last word before the line's first dot; for example, "P
                        // 0xFFF00100  0x0000012C  src/main.obj" adds "FFF00100,src/main".
                        if (strBuffer[0] == section_keyword)
                        {
                            strBuffer = readLine.Split('.');
                            strBuffer = strBuffer[0].Split(' ');
                            currentAddress = strBuffer[strBuffer.Length - 1];
                            strBuffer = Regex.Split(readLine, "0x");
                            sizeBuffer = strBuffer[2].Split(' ');
                            // The size is the hex after the second "0x"; a zero-size section adds
                            // no module.
                            moduleSize = Convert.ToInt32(sizeBuffer[0], 16);
                            if (moduleSize != 0)//rl78マイコンのように
                            {
                                strBuffer[1] = strBuffer[1].Trim(' ');
                                AsmModuleNmae.Add(strBuffer[1] + "," + currentAddress);
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Handles one S-record line. Characters 0-1 are the record type and 2-3 the count. S1, S2
        /// and S3 records carry 4, 6 or 8 address digits, and the data runs from after the address
        /// to two characters before the end, which leaves out the checksum. Other record types are
        /// accepted and ignored. Returns false only when the data did not fit in the image.
        /// </summary>
        private bool SaveMotText(string motData)
        {
            string stRecordType = "";
            string stAddressField = "";
            int recordMovePos = 0;
            string stRecordData = "";
            UInt64 motAddress = 0;
            int recordLength = 0;
            bool dataRecordFlag = false;
            bool bInBuffer = true;

            stRecordType = motData.Substring(recordMovePos, 2);
            recordMovePos +=2;                  //RECODE TYPE

            stAddressField = motData.Substring(recordMovePos, 2);
            recordMovePos += 2;                 //RECODE ADDRESS

            if (stRecordType.CompareTo("S1") == 0)
            {
                recordLength += 2 * 2;          //2ByteAddressである
                dataRecordFlag = true;
            }
            if (stRecordType.CompareTo("S2") == 0)
            {
                recordLength += 3 * 2;          //3ByteAddressである
                dataRecordFlag = true;
            }
            if (stRecordType.CompareTo("S3") == 0)
            {
                recordLength += 4 * 2;          //4ByteAddressである
                dataRecordFlag = true;
            }
            if (dataRecordFlag)
            {
                stAddressField = motData.Substring(recordMovePos, recordLength);
                recordMovePos += recordLength;
                motAddress = Convert.ToUInt32(stAddressField, 16);
                // The address is used only to skip records below the text start. Accepted data is
                // appended at lMnemonicMovePos, so the image lines up with the addresses when
                // records arrive in ascending order with no gaps.
                if (DBMparentForm.ulTextStartAddress <= motAddress)
                {
                    stRecordData = motData.Substring(recordMovePos, (motData.Length - recordMovePos - 2));
                    MakeBinMnemonic(stRecordData);
                    if (lMnemonicMovePos == -1)
                    {
                        bInBuffer = false;
                    }
                }
            }
            return bInBuffer;
        }

        //指定アドレスがソースのアドレス範囲内かを判断する。
        private bool IsTextAddress(string stAddress, int addlen)
        {
            // False only for an address above ulTextEndAddress; there is no lower-bound check.
            bool bAddress = true;
            UInt64 ulAddress = 0;
            ulAddress = Convert.ToUInt32(stAddress, 16);
            if (DBMparentForm.ulTextEndAddress < ulAddress)
            {
                bAddress = false;
            }
            return bAddress;
        }

        /// <summary>
        /// Converts the record's hex text through the parent form's AsciiNumericBytesToBin and
        /// appends the result. Array.Copy throws when the copy would run past the end of the array,
        /// and the offset then becomes -1 to signal it.
        /// </summary>
        private void MakeBinMnemonic(string data)
        {
            byte[] buffer = System.Text.Encoding.Default.GetBytes(data);
            buffer = DBMparentForm.AsciiNumericBytesToBin(buffer);
            try
            {
                Array.Copy(buffer, 0, DBMparentForm.MnemonicByteArray, lMnemonicMovePos, buffer.Length);
                lMnemonicMovePos += buffer.Length;
            }
            catch
            {
                lMnemonicMovePos = -1; //エラー
            }
        }

        /// <summary>
        /// Decodes one instruction at iMnemonic_gpos. The first byte is looked up in IASM_Mcode,
        /// falling back to GetSpecialMcode's masked lookup. The rows of that group are then tried
        /// in order until one matches, which records an entry "row,address,offset" and advances.
        /// Returns the matched row, or -1 to stop decoding when no row matches, the end address is
        /// reached or the offset is past the image.
        /// </summary>
        private int MnemonicAnalysis()
        {
            byte[] dataArray;
            UInt64 data = 0, dataMask = 0;
            int iIndex = -1;
            bool bFind = false;
            int i = 0;
            int mv = 0;
            int iChVal = 0;
            if (iMnemonic_gpos < DBMparentForm.MnemonicByteArray.Length)
            {
                mv = iMnemonic_gpos;
                iChVal = DBMparentForm.MnemonicByteArray[mv];
                iIndex = Array.BinarySearch(IASM_Mcode, iChVal);
                if (iIndex < 0)
                {
                    iIndex = GetSpecialMcode(iChVal);
                    if (iIndex > -1)
                    {
                        // After a masked lookup, the group's own first-byte value is used so that
                        // the walk below stays inside the group that was found instead of stopping
                        // at once.
                        iChVal = IASM_Mcode[iIndex];    //グループの全行を試す
                    }
                }
                if (iIndex > -1)
                {
                    iIndex = IASM_Tindex[iIndex];
                    while (true)
                    {
                        dataArray = new byte[8];
                        // Reads the row's compare bytes in reverse into dataArray so that the
                        // little-endian ToUInt64 yields them in big-endian order; for example,
                        // bytes 0x12 0x34 with two compare bytes give 0x1234.
                        mv = iMnemonic_gpos + iMaskBytesArray[iIndex] - 1;
                        for (i = 0; i < iMaskBytesArray[iIndex]; i++)
                        {
                            dataArray[i] = DBMparentForm.MnemonicByteArray[mv];
                            mv--;
                        }
                        // Row 0 is checked before its mask is applied. When the last compared byte
                        // is non-zero, four bytes are stepped over with no entry recorded, and the
                        // step still counts as found.
                        if (iIndex == 0 && dataArray[0] != 0)
                        {//NOP(亜種ニーモニック対策)で無い場合加算する。
                            DBMparentForm.ulTextStepAddress += 4;
                            iMnemonic_gpos += 4;
                            iIndex = 0;
                            bFind = true;
                            break;
                        }
                        data = BitConverter.ToUInt64(dataArray, 0);
                        dataMask = data & ulMaskPatternArray[iIndex];
                        // Match rule: the instruction bits under the row's mask must equal the
                        // row's pattern.
                        if (dataMask == ulMachinePatternArray[iIndex])
                        {
                            DBMparentForm.arrayMnemonicAddrInfo.Add(iIndex + "," + DBMparentForm.ulTextStepAddress + "," + iMnemonic_gpos);
                            DBMparentForm.ulTextStepAddress += (uint)iMnemonicLengthArray[iIndex];
                            iMnemonic_gpos += iMnemonicLengthArray[iIndex];
                            iChVal = -1;
                            bFind = true;
                            break;
                        }
                        else
                        {
                            // After advancing, iIndex can step past the last row if the table ends
                            // on the same first byte; the guard below then ends the group.
                            iIndex++;
                        }

                        // The group ends at the end of the table or at the first row with a
                        // different first byte.
                        if (iIndex >= iMachineCode1Array.Length || iMachineCode1Array[iIndex] != iChVal)
                        {
                            break;
                        }
                    }
                }
                // Reaching the end address returns -1 even after a successful match, which ends
                // the decode loop.
                if (DBMparentForm.ulTextStepAddress >= DBMparentForm.ulTextEndAddress)
                {
                    iIndex = -1;
                }
                if (bFind == false)
                {
                    // Warns with the current address and the last compared value, then returns -1,
                    // so one unknown code ends decoding of the whole image.
                    string stCode = data.ToString("X");
                    MessageBox.Show(DBMparentForm.ulTextStepAddress.ToString("X") + "=[" + stCode + "]の機械語は有りません。\n" +
                                    "オペーレション記述は規定通りですか。例えばビット幅を指定していない。\n例:\n    BTST r2l, @0x01\n" +
                                    "    BTST r2l, @0x01:8 ← :8のビット幅を付ける\n",
                                        "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    iIndex = -1;
                }
            }
            else
            {
                iIndex = -1;
            }
            return iIndex;
        }

        /// <summary>
        /// Second lookup for first bytes that are not in IASM_Mcode. H8S drops the low nibble (0x7A
        /// searches 0x70). RX tries with the low bit cleared and then with the low three bits
        /// cleared (0x75 searches 0x74, then 0x70). Other MCU types return -1.
        /// </summary>
        private int GetSpecialMcode(int mcode)
        {
            int iIndex = -1;
            int iMcode = 0;
            switch (DBMparentForm.MCUno[0])
            {
                case DBMparentForm.SH2:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.SH2F:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.H8S:
                    mcode &= 0xf0;
                    iIndex = Array.BinarySearch(IASM_Mcode, mcode);
                    break;
                case DBMparentForm.H85:
                    break;
                case DBMparentForm.M16C:
                    break;
                case DBMparentForm.M64M:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.M64C:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.FR:
                    break;
                case DBMparentForm.PIC:
                    break;
                case DBMparentForm.R8C:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.RX:
                    iMcode = mcode & 0xfe;
                    iIndex = Array.BinarySearch(IASM_Mcode, iMcode);
                    if (iIndex < 0)
                    {
                        iMcode = mcode & 0xf8;
                        iIndex = Array.BinarySearch(IASM_Mcode, iMcode);
                    }
                    break;
                case DBMparentForm.V850:
                    break;
                case DBMparentForm.dsPIC:
                    break;
            }
            return iIndex;
        }
        //----------------
        //ニーモニックアドレスＩＳＡＭテーブルを作る
        //ニーモニックテーブルのアドレス範囲
        //----------------
        private void MakeMnemonicAddressISAM()
        {
            // Copies the address field of every decoded entry into BinSearchMnemoAddress. Entries
            // were added in decode order while the step address grew by each instruction length,
            // which gives the ascending order that Array.BinarySearch needs.
            string[] strBuff;
            int i = 0;
            int iBcount = DBMparentForm.arrayMnemonicAddrInfo.Count;
            DBMparentForm.BinSearchMnemoAddress = new ulong[iBcount];
            for (i = 0; i < iBcount; i++)
            {
                strBuff = DBMparentForm.arrayMnemonicAddrInfo[i].ToString().Split(',');
                DBMparentForm.BinSearchMnemoAddress[i] = ulong.Parse(strBuff[1]);
            }
        }
        //機械語テーブルの重複削除
        public void MakeISAM()
        {
            // Compresses the first-byte column into one index entry per run of equal values; first
            // bytes 1,1,2 give IASM_Mcode {1,2} and IASM_Tindex {0,2}. A value that reappears
            // after a different one gets a second entry, so the table must be grouped by first
            // byte for the lookup to reach every row.
            string[] buffer;
            int i = 0;
            int iPrevFirstCode = -1;
            int arrayLength = iMachineCode1Array.Length;
            ArrayList maskArray = new ArrayList();
            for (i = 0; i < arrayLength; i++)//テーブル情報を一時作業場に書く
            {
                if (iPrevFirstCode != iMachineCode1Array[i])
                {
                    maskArray.Add(iMachineCode1Array[i].ToString() + "," + i.ToString());
                    iPrevFirstCode = iMachineCode1Array[i];
                }
            }
            //テーブル情報を正規テーブルに書く
            arrayLength = maskArray.Count;
            IASM_Mcode = new int[arrayLength];
            IASM_Tindex = new int[arrayLength];

            for (i = 0; i < arrayLength; i++)
            {
                buffer = maskArray[i].ToString().Split(',');
                // The entries are parsed back from the temporary "value,row" strings.
                IASM_Mcode[i] = int.Parse(buffer[0]);
                IASM_Tindex[i] = int.Parse(buffer[1]);
            }
        }

        /// <summary>
        /// True when the module's source file was last written before the matching .lnkobj next to
        /// it, comparing last-write times.
        /// </summary>
        private bool IsNewModdule(int iModuleIndex)
        {
            string[] strBuffer;
            bool bTime = false;
            string stLineFile = "", stSourceFile = "";
            string ExecuteModuleNam = AsmModuleNmae[iModuleIndex].ToString();
            strBuffer = ExecuteModuleNam.Split(',');
            stSourceFile = strBuffer[1];
            strBuffer = strBuffer[1].Split('.');
            stLineFile = strBuffer[0] + ".lnkobj";

            FileInfo dinfo1;
            DateTime sourceTime;
            FileInfo dinfo2;
            DateTime lineFileTime;

            dinfo1 = new FileInfo(stSourceFile);
            sourceTime = dinfo1.LastWriteTime;

            dinfo2 = new FileInfo(stLineFile);
            lineFileTime = dinfo2.LastWriteTime;

            if (sourceTime < lineFileTime)
            {
                bTime = true;
            }
            return bTime;
        }

        /// <summary>
        /// Writes base.temp for one module by walking its listing line by line while stepping
        /// through the decoded entries from the module's start address. Instruction lines get
        /// address and machine-code columns plus a breakpoint record. Blank, comment, label and
        /// kept directive lines get blank columns, while local labels, .loc lines and some
        /// directives are dropped.
        /// </summary>
        private bool Disassembly(int iModuleIndex)
        {
            StreamWriter wtStream;
            FileStream rdFile;
            string[] buffer;
            string[] arrayInfo;
            string sectWord = ".section";
            string incWord = ".debug_";
            string readBuffer = "";
            string remakeLine = "";
            string setAddress = "";
            string setMachineCode = "";
            string setLineNo = "";
            string ExecuteAssy = "";
            string ExecuteFile = "";
            string rearExt = "";
            int index = 0;
            int lineNo = 1;
            int iOutputLines = 0;
            string tmplabel = "";
            ulong ulNextModuleAddress = 0;
            bool ret = true;
            bool bSkipLine = false;
            int iEndInfo = 0;
            // Width of the address column: iAddressLength*2 hex digits plus one space, which is 9
            // for four-byte addresses.
            int iAddressWidth = (DBMparentForm.iAddressLength * 2) + 1;
            int iSourceLineNo = -1;
            int iLineKind = 0;

            string ExecuteModuleNam = AsmModuleNmae[iModuleIndex].ToString();
            arrayInfo = ExecuteModuleNam.Split(',');
            setAddress = arrayInfo[0];
            ExecuteAssy = arrayInfo[1];
            baseExt = arrayInfo[2].ToLower();
            buffer = ExecuteAssy.Split('.');
            ExecuteFile = buffer[0] + "." + baseExt;

            // rearExt marks the module kind in breakpoint records: "a" for assembler and "o" for
            // C.
            if (DBMparentForm.stAExtension.ToLower() == baseExt)
            {
                rearExt = "a";
            }
            else
            {
                rearExt = "o";
            }
            // The next module's start address bounds this one; for the last module the index
            // lookup throws, and the bound becomes UInt64.MaxValue.
            try
            {
                ExecuteModuleNam = AsmModuleNmae[iModuleIndex + 1].ToString();
                arrayInfo = ExecuteModuleNam.Split(',');
                ulNextModuleAddress = Convert.ToUInt64(arrayInfo[0], 16);
            }
            catch
            {
                ulNextModuleAddress = UInt64.MaxValue;
            }
            // A start address that is not the address of a decoded instruction gives a negative
            // index, and the module is skipped without any .temp being written.
            index = MnemonicIndexDecision(setAddress);
            if (index > -1)
            {
                iOutputLines = 1;
                lineNo = 1;
                try
                {
                    //------------------------------
                    //ﾘﾊﾞｰｽｺｰﾃﾞｨﾝｸﾞの前にアセンブリー
                    //リストファイルを作成する。
                    //------------------------------
                    rdFile = new FileStream(ExecuteAssy, FileMode.Open);
                    buffer = ExecuteAssy.Split('.');
                    FileInfo dint = new FileInfo(buffer[0] + ".temp");

                    // The new listing goes to base.temp next to the .lstobj and starts with two
                    // header comment lines; it replaces the listing only in WorkToAsmChangeFile.
                    wtStream = new StreamWriter(buffer[0] + ".temp", false, System.Text.Encoding.Default);
                    wtStream.WriteLine("; Debug Moniter Assembly List");
                    wtStream.WriteLine("; Date: " + DateTime.Now);
                    while (true)
                    {
                        // Stops once the decoded entries are used up; the debug_frame case below
                        // sets index to 9999999 to end the module this way.
                        if (DBMparentForm.arrayMnemonicAddrInfo.Count <= index)
                        {
                            break;
                        }
                        // LineRead returns "\0" at the end of the file.
                        readBuffer = DBMparentForm.LineRead(rdFile, 1024);
                        if (readBuffer == "\0")
                        {
                            break;
                        }
                        buffer = Regex.Split(readBuffer, sectWord);
                        if (buffer.Length == 2)
                        {
                            buffer[1] = buffer[1].Replace('\t', ' ');
                            buffer[1] = buffer[1].Trim();
                            buffer = Regex.Split(buffer[1], incWord);
                            // A ".section .debug_..." line ends the listing for this module.
                            if (((buffer.Length == 2) && (buffer[0] == "")))
                            {
                                break;
                            }
                        }
                        // C modules stop when the current entry already lies at or beyond the next
                        // module's start. A trailing source-line comment is still written, with
                        // blank columns and its source text, before stopping; any other line ends
                        // the module without being written.
                        if ((DBMparentForm.stAExtension.ToLower() != baseExt) && (IsEndAddress(index, ulNextModuleAddress)))
                        {
                            if (IsLastCommentLine(readBuffer) == false)
                                break;//繰り返しで残りが有り、バッファ内もコメントでないなら、正常終了である
                            setAddress = "";
                            setAddress = AddRearColumn(setAddress, iAddressWidth, " ");
                            setMachineCode = "";
                            setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
                            // The line-number column is kept for the closing marker row.
                            setLineNo = MakeLineNo(lineNo) + " ";
                            if (IsLastCommentLine(readBuffer))
                            {
                                buffer = readBuffer.Split(':');
                                // The source line number is the text after the first ':'; for ";
                                // ../src/main.c:42", that is 42.
                                iEndInfo = ushort.Parse(buffer[1]);
                                readBuffer = GetCSourceList(ExecuteFile, iEndInfo);
                                readBuffer = ";# " + buffer[1] + ": " + RemakeSourceLine(readBuffer);
                            }
                            remakeLine = setAddress + setMachineCode + setLineNo + readBuffer;
                            wtStream.WriteLine(remakeLine);
                            break;
                        }
                        else
                        {
                            tmplabel = readBuffer.Replace('\t', ' ');
                            tmplabel = tmplabel.Trim();
                            // A blank line keeps its place with empty address and code columns and
                            // a line number.
                            if (tmplabel == "")
                            {
                                setAddress = "";
                                setAddress = AddRearColumn(setAddress, iAddressWidth, " ");
                                setMachineCode = "";
                                setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
                                setLineNo = MakeLineNo(lineNo) + " ";
                            }
                            else if (IsCommentLine(readBuffer))
                            {
                                setAddress = "";
                                setAddress = AddRearColumn(setAddress, iAddressWidth, " ");
                                setMachineCode = "";
                                setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
                                setLineNo = MakeLineNo(lineNo) + " ";
                                // A source-line marker is replaced by ";# N: " followed by that
                                // line of the C or assembler source with leading blanks removed.
                                // Other comments are kept in assembler modules and dropped in C
                                // modules.
                                if (IsLastCommentLine(readBuffer))
                                {
                                    buffer = readBuffer.Split(':');
                                    buffer[0] = buffer[0].Trim();
                                    iSourceLineNo = ushort.Parse(buffer[1]);
                                    readBuffer = GetCSourceList(ExecuteFile, iSourceLineNo);
                                    readBuffer = ";# " + iSourceLineNo.ToString() + ": " + RemakeSourceLine(readBuffer);
                                }
                                else if(rearExt=="o")
                                {
                                    setLineNo = "";
                                }
                            }
                            else
                            {
                                bSkipLine = false;
                                tmplabel = readBuffer.Replace('\t', ' ');
                                tmplabel = tmplabel.Trim();
                                // Lines whose trimmed text starts with the .loc pattern are
                                // dropped and not numbered.
                                buffer = Regex.Split(tmplabel, ".loc");
                                if (buffer[0] == "")
                                {
                                    bSkipLine = true;
                                    setLineNo = "";
                                    iOutputLines--;
                                }
                                if (bSkipLine == false)
                                {
                                    if (isLabelLine(readBuffer))
                                    {
                                        bSkipLine = false;
                                        // Compiler-local labels starting with .LM, .LF, .LB or .LC
                                        // are dropped. Other labels take their address from the
                                        // symbol table, or from the current instruction when the
                                        // name is not there.
                                        buffer = Regex.Split(readBuffer, ".LM");
                                        if (buffer[0] == "")
                                        {
                                            bSkipLine = true;
                                        }
                                        buffer = Regex.Split(readBuffer, ".LF");
                                        if (buffer[0] == "")
                                        {
                                            bSkipLine = true;
                                        }
                                        buffer = Regex.Split(readBuffer, ".LB");
                                        if (buffer[0] == "")
                                        {
                                            bSkipLine = true;
                                        }
                                        buffer = Regex.Split(readBuffer, ".LC");
                                        if (buffer[0] == "")
                                        {
                                            bSkipLine = true;
                                        }
                                        if (bSkipLine)
                                        {
                                            setLineNo = "";
                                            iOutputLines--;
                                        }
                                        else
                                        {
                                            buffer = readBuffer.Split(':');
                                            buffer[0] = buffer[0].Replace('\t', ' ');
                                            buffer[0] = buffer[0].Trim();
                                            try
                                            {
                                                // The Hashtable returns null for an unknown name, so
                                                // ToString throws, and the catch supplies the
                                                // address of the next instruction instead.
                                                setAddress = SelctionHash[buffer[0]].ToString();
                                            }
                                            catch
                                            {
                                                setAddress = MakeAddress(index);
                                            }
                                            setAddress += " ";
                                            setMachineCode = "";
                                            setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
                                            setLineNo = MakeLineNo(lineNo) + " ";
                                        }
                                    }
                                    else
                                    {
                                        if (bSkipLine == false)
                                        {
                                            iLineKind = -1;
                                            if (rearExt=="o")
                                            {
                                                // IsControlLine is consulted only for C modules; in
                                                // assembler modules every non-label line goes
                                                // straight to the mnemonic check.
                                                iLineKind = IsControlLine(readBuffer, rearExt);
                                            }
                                            if (iLineKind != -1)
                                            {
                                                // Kind 0 directives (.string, .comm, .local,
                                                // .global) are kept with blank columns and kind 1 is
                                                // dropped. Kind 2, a debug_frame section, is also
                                                // dropped and ends the module by moving index past
                                                // the last entry.
                                                if (iLineKind==0)
                                                {
                                                    setAddress = "";
                                                    setAddress = AddRearColumn(setAddress, iAddressWidth, " ");
                                                    setMachineCode = "";
                                                    setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
                                                    setLineNo = MakeLineNo(lineNo) + " ";
                                                }
                                                else
                                                {
                                                   setLineNo = "";
                                                   if (iLineKind==2)
                                                   {
                                                       index = 9999999;
                                                   }
                                                }
                                            }
                                            else
                                            {
                                                // Matches the line against the current entry: 3
                                                // means no entries are left, 1 a compiler-inserted
                                                // nop or brk, 2 a branch pair, 0 a plain match and
                                                // -1 no match.
                                                iLineKind = IsMnemonicLine(readBuffer, index);
                                                if (iLineKind == 3)
                                                {
                                                    break;
                                                }
                                                else if (iLineKind == 1)
                                                {
                                                    // The inserted instruction gets its own row and
                                                    // record. The same listing line is then checked
                                                    // against the next entry, and that result falls
                                                    // through to the cases below, which may end the
                                                    // module or handle a branch pair.
                                                    remakeLine = InsertionASMlstobj(index, lineNo, "\t" + stMnemonic, ExecuteAssy, rearExt);
                                                    wtStream.WriteLine(remakeLine);
                                                    lineNo++;
                                                    index++;
                                                    iLineKind = IsMnemonicLine(readBuffer, index);
                                                    if (iLineKind == 3)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (iLineKind == 2)
                                                {
                                                    // RemakeASMlstobj writes the pair and a label row
                                                    // itself and returns the next entry index and line
                                                    // number; the listing line is not written again.
                                                    arrayInfo = RemakeASMlstobj(wtStream, readBuffer, index, lineNo, ExecuteAssy, rearExt);
                                                    index = int.Parse(arrayInfo[0]);
                                                    lineNo = int.Parse(arrayInfo[1]);
                                                    setLineNo = "";
                                                }
                                                else if (iLineKind == 0)
                                                {
                                                    // A matched line uses up one entry. Its address, hex
                                                    // bytes padded to 21 columns and line number are put
                                                    // in front of the listing text. The ",row" suffix
                                                    // from MakeMachineCode selects the iMacroNoArray
                                                    // value for the breakpoint record.
                                                    setAddress = MakeAddress(index) + " ";
                                                    setMachineCode = MakeMachineCode(index);
                                                    setLineNo = MakeLineNo(lineNo) + " ";
                                                    arrayInfo = setMachineCode.Split(',');
                                                    setMachineCode = arrayInfo[0];
                                                    index++;

                                                    setAddress = setAddress.ToLower();
                                                    // Record fields, in order: the address twice, "t",
                                                    // the current global label, the listing path, the
                                                    // line number, a or o, and the row's iMacroNoArray
                                                    // value.
                                                    remakeLine = setAddress.Trim() + ",t," + setAddress.Trim() + "," + globalLabel + "," + ExecuteAssy + "," + lineNo + "," + rearExt + "," + iMacroNoArray[int.Parse(arrayInfo[1])];
                                                    MergeAddrArray.Add(remakeLine);
                                                }
                                                else if (iLineKind == -1)
                                                {
                                                    // An unmatched line is kept with blank columns
                                                    // unless it is a .byte, .word, .short, .long or
                                                    // .ascii directive, in which case it is dropped.
                                                    iLineKind = IsSizeLine(readBuffer);
                                                    if (iLineKind == 0)
                                                    {
                                                        setAddress = "";
                                                        setAddress = AddRearColumn(setAddress, iAddressWidth, " ");
                                                        setMachineCode = "";
                                                        setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
                                                        setLineNo = MakeLineNo(lineNo) + " ";
                                                    }
                                                    else
                                                    {
                                                        setLineNo = "";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Any line whose line-number field is still set is written with the
                            // address column in upper case, and the line numbering advances.
                            if (setLineNo != "")
                            {
                                setAddress = setAddress.ToUpper();
                                readBuffer = setAddress + setMachineCode + setLineNo + readBuffer;
                                wtStream.WriteLine(readBuffer);
                                lineNo++;
                                iOutputLines++;
                            }
                        }
                    }
                    rdFile.Close();
                    wtStream.Close();
                }
                catch
                {
                    // Any exception in this block, whether from a listing file that cannot be
                    // opened or from a parse error, shows the file-in-use message.
                    MessageBox.Show(ExecuteFile + "を使用しています。\n閉じて再度\"コンパイル&ダウンロード\"をするか\n\"アッセンブルリスト生成\"をして下さい。", "Debug Monitor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
            return ret;
        }

        /// <summary>
        /// Classifies a directive by the word after the line's first dot. The result is 1 for
        /// .type, .balign, .p2align and .align, and 0 for .string, .comm, .local and .global. For
        /// .section it is 0, or, when stSourceType is "o", 1, or 2 if the line mentions
        /// debug_frame. Anything else gives -1; for example, "\tmov.l ..." yields the word "l".
        /// </summary>
        private int IsControlLine(string buff,string stSourceType)
        {
            string[] strBuffer;
            int iModValue = -1;
            strBuffer = buff.Split('.');
            if (strBuffer.Length != 1)
            {
                if (strBuffer[1] != "")
                {
                    strBuffer[1]=strBuffer[1].Replace('\t',' ');
                    strBuffer = strBuffer[1].Split(' ');
                    if (strBuffer[0].CompareTo("type") == 0)
                    {
                        iModValue = 1;
                    }
                    if (strBuffer[0].CompareTo("string") == 0)
                    {
                        iModValue = 0;
                    }
                    if (strBuffer[0].CompareTo("comm") == 0)
                    {
                        iModValue = 0;
                    }
                    if (strBuffer[0].CompareTo("local") == 0)
                    {
                        iModValue = 0;
                    }
                    if (strBuffer[0].CompareTo("section") == 0)
                    {
                        iModValue = 0;
                        if (stSourceType == "o")
                        {
                            iModValue = 1;
                            if (buff.IndexOf("debug_frame")>-1)
                            {
                                iModValue = 2;
                            }
                        }
                    }
                    if (strBuffer[0].CompareTo("global") == 0)
                    {
                        iModValue = 0;
                    }
                    if (strBuffer[0].CompareTo("balign") == 0)
                    {
                        iModValue = 1;
                    }
                    if (strBuffer[0].CompareTo("p2align") == 0)
                    {
                        iModValue = 1;
                    }
                    if (strBuffer[0].CompareTo("align") == 0)
                    {
                        iModValue = 1;
                    }
                }
            }
            return iModValue;
        }

        /// <summary>
        /// Drops leading bytes up to 0x20 (spaces, tabs and control codes) from a source line; a
        /// line that is all blank becomes empty.
        /// </summary>
        private string RemakeSourceLine(string argBuff)
        {
            byte[] argByte;
            byte[] writeBuffer;
            string stBuffer=argBuff;
            int iCount = 0;
            int iLength = 0;

            argByte = System.Text.Encoding.Default.GetBytes(stBuffer);
            for (iCount = 0; iCount < argByte.Length; iCount++)
            {
                if (argByte[iCount] > 0x20)
                {
                    break;
                }
            }
            iLength = argByte.Length - iCount;
            writeBuffer = new byte[iLength];
            Array.Copy(argByte, iCount, writeBuffer, 0, iLength);
            stBuffer = System.Text.Encoding.Default.GetString(writeBuffer);
            return stBuffer;
        }

        /// <summary>
        /// Tells whether a line is a source-position marker. After the MCU's comment token (";#"
        /// for H8S, "; " for RX) there must be a '/', and the part after the last '/' must hold ':'
        /// and a number. For example, "; ../src/main.c:42" leaves "main.c:42", and 42 parses, so
        /// the result is true. Missing pieces throw inside the try and give false.
        /// </summary>
        private bool IsLastCommentLine(string data)
        {
            string[] buf;
            string comment_component = "";
            bool bCommentFlag = false;
            switch (DBMparentForm.MCUno[0])
            {
                case DBMparentForm.SH2:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.SH2F:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.H8S:
                    comment_component = ";#";
                    break;
                case DBMparentForm.H85:
                    break;
                case DBMparentForm.M16C:
                    break;
                case DBMparentForm.M64M:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.M64C:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.FR:
                    break;
                case DBMparentForm.PIC:
                    break;
                case DBMparentForm.R8C:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.RX:
                    comment_component = "; ";
                    break;
                case DBMparentForm.V850:
                    break;
                case DBMparentForm.dsPIC:
                    break;
            }

            // Regex.Split treats the token as a pattern; ";#" and "; " contain no special
            // characters.
            buf = Regex.Split(data, comment_component);
            if (buf.Length != 1)
            {
                //RX工科大版では"%などが付き、コメント開始記号；が取れてしまうので
                //判定を;/0x00:1のように行う。
                //もし、コメント開始記号が取れなかった場合は対処しています。
                buf = buf[1].Split('/');
                if (buf.Length != 1)
                {
                    buf = buf[buf.Length - 1].Split(':');
                    try
                    {
                        Int16.Parse(buf[1]);
                        bCommentFlag = true;
                    }
                    catch { }
                }
            }
            return bCommentFlag;
        }

        //連続する機械語において、各MAPソースアドレスが参照出来る最終アドレスを算出する
        private bool IsEndAddress(int index, UInt64 ulNextAddress)
        {
            // True when the entry at index starts at or after ulNextAddress, meaning the decoded
            // stream has reached the next module. index must be below the entry count, which
            // Disassembly checks first.
            string[] buf;
            UInt64 ulStart = 0;
            bool bRet = false;

            buf = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            ulStart = UInt64.Parse(buf[1]);
            if (ulNextAddress<=ulStart)
            {
                bRet = true;
            }
            return bRet;
        }

        //ニーモニック配列の番号を検索する
        private int MnemonicIndexDecision(string stAddress)
        {
            // Exact lookup of a hex start address in BinSearchMnemoAddress; the result is the
            // entry index, or a negative value when no instruction starts at that address.
            int iBuff = 0;
            UInt64 ulTmpNo = 0;
            ulTmpNo = Convert.ToUInt64(stAddress, 16);
            iBuff = Array.BinarySearch(DBMparentForm.BinSearchMnemoAddress, ulTmpNo);

            return iBuff;
        }

        //オブジェクトファイル抽出番号に存在するニーモニックかを確認
        private int IsMnemonicLine(string buff,int index)
        {
            // Decides how the lowercased listing line relates to the entry at index. A plain match
            // is a substring test on the entry's mnemonic, so the mnemonic can be found inside a
            // longer word. Failing that, the MCU-specific rules below apply. Any result other than
            // -1 or 3 also logs the entry's address and length to AsmAddressArray.
            string[] strBuffer, dotBuffer;
            int iGrPoz = 0;
            int i = 0,j=0,subIndex=0;
            string stBuff = "";
            int iMnemonciFlag = -1;
            int iStemnonicLength = 0;

            if (DBMparentForm.arrayMnemonicAddrInfo.Count <= index)
            {
                iMnemonciFlag = 3;
            }
            else
            {
                buff = buff.ToLower();
                strBuffer = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
                // Field 0 of an entry is the table row, whose mnemonic number selects the text in
                // MCUMnemonicArray.
                iGrPoz = short.Parse(strBuffer[0]);                //パラメーター番号
                UInt64.Parse(strBuffer[1]);            //アドレス番号
                int.Parse(strBuffer[2]);               //機械語番号
                subIndex = iMnemonicArray[iGrPoz];
                stMnemonic = MCUMnemonicArray[subIndex].ToString();
                stBuff = stMnemonic;
                i = buff.IndexOf(stMnemonic);
	
                if (i > -1)  //標準ニーモニックにある
                {
                    iMnemonciFlag = 0;
                }
                else    //亜種ニーモニック or 特殊メッセージ
                {
                    switch (DBMparentForm.MCUno[0])
                    {
                        case DBMparentForm.SH2:		//始アドレス・終アドレスが二組存在する場合
                            break;
                        case DBMparentForm.SH2F:	//始アドレス・終アドレスが二組存在する場合
                            break;
                        case DBMparentForm.H8S:
                            // H8S also accepts the row's derived mnemonic, and a bra entry accepts
                            // a line containing jmp.
                            subIndex = iSubMnemonicArray[iGrPoz];
                            stMnemonic = MCUMnemonicArray[subIndex].ToString().ToLower();
                            i = buff.IndexOf(stMnemonic);
                            if (i > -1)  //標準ニーモニックにある
                            {
                                iMnemonciFlag = 0;
                            }
                            else 
                            {
                                if (stBuff=="bra")
                                {
                                    i = buff.IndexOf("jmp");
                                    if (i>-1)
                                    {
                                        iMnemonciFlag = 0;
                                    }
                                }
                            }
                            break;
                        case DBMparentForm.H85:
                            break;
                        case DBMparentForm.M16C:
                            break;
                        case DBMparentForm.M64M:	//始アドレス・終アドレスが二組存在する場合
                            break;
                        case DBMparentForm.M64C:	//始アドレス・終アドレスが二組存在する場合
                            break;
                        case DBMparentForm.FR:
                            break;
                        case DBMparentForm.PIC:
                            break;
                        case DBMparentForm.R8C:		//始アドレス・終アドレスが二組存在する場合
                            break;
                        case DBMparentForm.RX:
                            // For RX assembler modules, only the mnemonic before any size suffix
                            // is searched; for example, "mov.l" is searched as "mov".
                            if ((baseExt == DBMparentForm.stAExtension.ToLower()))
                            {
                                //グーグルのペタロジ社製アセンブラーは#pragmaの後にアドレス表示を行うので
                                strBuffer = stMnemonic.Split('.');
                                i = buff.IndexOf(strBuffer[0]);
                                if (i > -1)  //標準ニーモニックにある
                                {
                                    iMnemonciFlag = 0;
                                }
                            }
                            else if ((stMnemonic == "nop") || (stMnemonic == "brk"))
                            {
                                // A nop or brk entry that does not match a line in a C module is
                                // taken as an instruction the compiler inserted, reported as 1.
                                iMnemonciFlag = 1;
                            }
                            else if (IsRemakeBranch(buff, index))
                            {
                                iMnemonciFlag = 2;
                            }

                            // Last try: the second whitespace-separated token, with empty pieces
                            // removed and cut at its first dot, is compared with every known
                            // mnemonic, and any hit accepts the line as the current entry.
                            if (iMnemonciFlag == -1)
                            {
                                stBuff = buff.Replace(' ', '\t');
                                strBuffer = stBuff.Split('\t');
                                i = 1;
                                for (j = 1; j < strBuffer.Length; j++)
                                {
                                    if (strBuffer[j] != "")
                                    {
                                        strBuffer[i] = strBuffer[j];
                                        i++;
                                    }
                                }
                                if (strBuffer.Length > 1)
                                {
                                    if (strBuffer[1] != "")
                                    {
                                        iStemnonicLength = MCUMnemonicArray.Count;
                                        dotBuffer = strBuffer[1].Split('.');
                                        if (dotBuffer.Length > 1)
                                        {
                                            strBuffer[1] = "";
                                            if (dotBuffer[0] != "")
                                            {
                                                strBuffer[1] = dotBuffer[0];
                                            }
                                        }
                                        if (strBuffer[1] != "")
                                        {
                                            for (i = 0; i < iStemnonicLength; i++)
                                            {
                                                if (strBuffer[1] == MCUMnemonicArray[i].ToString())
                                                {
                                                    iMnemonciFlag = 0;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case DBMparentForm.V850:
                            break;
                        case DBMparentForm.dsPIC:
                            break;
                    }
                }
                if (iMnemonciFlag != -1)
                {
                    // Logged for kinds 1 and 2 as well; their callers then log the following
                    // entries themselves.
                    AsmAddressArray.Add(MakeAddress(index).ToUpper() + "," + iMnemonicLengthArray[iGrPoz].ToString());
                }
            }
            return iMnemonciFlag;
        }

        //派生ニーモニックでリマークする事を確認
        private bool IsRemakeBranch(string buff, int index)
        {
            // True when the current entry is a branch mnemonic, the next entry is bra, and the
            // listing line's second tab field is also a branch mnemonic. In that case one listed
            // branch is held in the image as a branch followed by bra. Size suffixes after '.' are
            // ignored in all three tests.
            string[] strBuffer;
            int iGrPoz = 0;
            int i = 0;
            string gnBuff = "";
            bool bRetFag = false;

            strBuffer = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            iGrPoz = short.Parse(strBuffer[0]);                     //パラメーター番号
            i = iMnemonicArray[iGrPoz];
            gnBuff = MCUMnemonicArray[i].ToString();
            strBuffer = gnBuff.Split('.');
            if (IsBranchMnemonic(strBuffer[0]))
            {
                index++;
                strBuffer = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
                iGrPoz = short.Parse(strBuffer[0]);                 //パラメーター番号
                i = iMnemonicArray[iGrPoz];
                gnBuff = MCUMnemonicArray[i].ToString();
                strBuffer = gnBuff.Split('.');
                if (strBuffer[0] == "bra")                          //with を bra にリマーク
                {
                    strBuffer = buff.Split('\t');
                    if (strBuffer.Length > 1)
                    {
                        if (strBuffer[1] != "")
                        {
                            strBuffer = strBuffer[1].Split('.');
                            bRetFag = IsBranchMnemonic(strBuffer[0]);
                        }
                    }
                }
            }
            return bRetFag;
        }

        /// <summary>
        /// Exact, case-sensitive search of the lowercase branch list.
        /// </summary>
        private bool IsBranchMnemonic(string strMnemonic)
        {
            int i = 0;
            bool bRetFag = false;
            for (i = 0; i < MCUBranchMnemonicArray.Count; i++)//分岐文を探す
            {
                if (strMnemonic == MCUBranchMnemonicArray[i].ToString())
                {
                    bRetFag = true;
                    break;
                }
            }
            return bRetFag;
        }

        /// <summary>
        /// Writes three rows for a branch pair found by IsRemakeBranch. For the line "\tbeq\t.L3",
        /// the first row shows the first entry's table mnemonic with operand ".L3_0", the second
        /// shows the bra entry with ".L3", and the third is a label row ".L3_0:" at the address
        /// after the pair. Adds records for both entries and returns the index two entries on and
        /// the line number three lines on.
        /// </summary>
        private string[] RemakeASMlstobj(StreamWriter wtStream, string buff, int index, int argLineNo, string stSourceName, string stSourceType)
        {
            string[] strBuffer;
            string setBuff = "";
            string setAddress = "";
            string setMachineCode = "";
            string setLineNo = "";
            string stOpe = "";
            string stOperand = "";
            int iGrPoz = 0;
            int itmp = 0;
            int lineNo = argLineNo;
            string[] sArray = new string[2];

            strBuffer = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            iGrPoz = short.Parse(strBuffer[0]);                     //パラメーター番号
            itmp = iMnemonicArray[iGrPoz];
            stOpe = MCUMnemonicArray[itmp].ToString();
            strBuffer = buff.Split('\t');
            // The operand is the third tab-separated field, so the line must have the form tab,
            // mnemonic, tab, operand.
            stOperand = strBuffer[2];
            setAddress = MakeAddress(index).ToUpper() + " ";
            setMachineCode = MakeMachineCode(index);
            strBuffer = setMachineCode.Split(',');
            setMachineCode = strBuffer[0];
            setLineNo = MakeLineNo(lineNo) + " ";
            setBuff = setAddress + setMachineCode + setLineNo + "\t" + stOpe + "\t" + stOperand + "_0";
            wtStream.WriteLine(setBuff);

            setAddress = setAddress.ToLower();
            setBuff = setAddress.Trim() + ",t," + setAddress.Trim() + "," + globalLabel + "," + stSourceName + "," + lineNo + "," + stSourceType + "," + iMacroNoArray[int.Parse(strBuffer[1])];
            MergeAddrArray.Add(setBuff);//オーバーラン禁止Break命令作成
            lineNo++;
            index++;

            //------------
            //次のニーモニック
            //------------
            strBuffer = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            iGrPoz = short.Parse(strBuffer[0]);                     //パラメーター番号
            itmp = iMnemonicArray[iGrPoz];
            stOpe = MCUMnemonicArray[itmp].ToString();
            setAddress = MakeAddress(index).ToUpper() + " ";
            setMachineCode = MakeMachineCode(index);
            strBuffer = setMachineCode.Split(',');
            setMachineCode = strBuffer[0];
            setLineNo = MakeLineNo(lineNo) + " ";
            // Only the second entry is added to AsmAddressArray here, because IsMnemonicLine
            // already added the first.
            AsmAddressArray.Add(setAddress.Trim() + "," + iMnemonicLengthArray[iGrPoz].ToString());
            setBuff = setAddress + setMachineCode + setLineNo + "\t" + stOpe + "\t" + stOperand;
            wtStream.WriteLine(setBuff);

            setAddress = setAddress.ToLower();
            setBuff = setAddress.Trim() + ",t," + setAddress.Trim() + "," + globalLabel + "," + stSourceName + "," + lineNo + "," + stSourceType + "," + iMacroNoArray[int.Parse(strBuffer[1])];
            MergeAddrArray.Add(setBuff);
            lineNo++;
            index++;

            //----------
            //最終行
            //----------
            setAddress = MakeAddress(index).ToUpper() + " ";
            // The label row uses the address of the entry that follows the pair, and carries no
            // machine code.
            setMachineCode = "";
            setMachineCode = AddRearColumn(setMachineCode, iMachineCodeLength_imm, " ");
            setLineNo = MakeLineNo(lineNo) + " ";

            setBuff = setAddress + setMachineCode + setLineNo + stOperand + "_0:";
            wtStream.WriteLine(setBuff);
            lineNo++;
            sArray[0] = index.ToString();
            sArray[1] = lineNo.ToString();
            return sArray;
        }

        //コンパイラーに削除された機械語情報の作成
        private string InsertionASMlstobj(int iMnemonicIndex, int iLineNo, string strMnemonic, string stSourceName, string stSourceType)
        {
            // Builds the row and breakpoint record for an instruction that is in the image but not
            // in the listing, marked "; compiler inserted". The caller writes the row and advances
            // index and line number.
            string[] strBuffer;
            string setAddress = "";
            string setMachineCode = "";
            string setLineNo = "";
            string remakeLine = "";
            string mergeRecord = "";

            setAddress = MakeAddress(iMnemonicIndex).ToUpper() + " ";
            setMachineCode = MakeMachineCode(iMnemonicIndex);
            strBuffer = setMachineCode.Split(',');
            setMachineCode = strBuffer[0];
            setLineNo = MakeLineNo(iLineNo) + " ";
            setAddress = setAddress.ToUpper();
            remakeLine = setAddress + setMachineCode + setLineNo + strMnemonic + "\t\t; compiler inserted";

            setAddress = setAddress.ToLower();
            mergeRecord = setAddress.Trim() + ",t," + setAddress.Trim() + "," + globalLabel + "," + stSourceName + "," + iLineNo + "," + stSourceType + "," + iMacroNoArray[int.Parse(strBuffer[1])];
            MergeAddrArray.Add(mergeRecord);
            return remakeLine;
        }

        //グローバルラベルを抽出し、残りのみの場合はラベル行として戻す。
        private bool isLabelLine(string buff)
        {
            // A line is a label when the text after its first ':' is empty (with something before
            // it) or is only a comment. A digit right after ':' or any other text rules it out, so
            // "main:\tmov ..." is not a label line. A label that does not start with .L becomes
            // globalLabel.
            string[] strBuffer;
            byte[] arraybyte;
            bool bRet = false;
            strBuffer = buff.Split(':');
            if (strBuffer.Length != 1)
            {
                if (strBuffer[1] != "")
                {
                    arraybyte = System.Text.Encoding.Default.GetBytes(strBuffer[1]);
                    // Bytes 48 to 57 are the ASCII digits '0' to '9'.
                    if ((arraybyte[0] > 47) && (arraybyte[0] < 58))
                    {//:の後は数字ではないか?
                        bRet = false;
                    }
                    else
                    {
                        if (IsCommentLine(strBuffer[1]))
                        {// コメント行の時もラベル行にする
                            bRet = true;
                        }
                    }
                }
                else
                {
                    if (strBuffer[0]!="" )
                    {
                        bRet = true;
                    }
                }
            }
            if (bRet && !strBuffer[0].StartsWith(".L"))
            {
                // Every breakpoint record takes the most recent label but a compiler-local one
                // (.L2: of a loop), so records rely on lines being processed in file order.
                globalLabel = strBuffer[0];
            }

            return bRet;
        }

        //ラベル以降の文字がコメント行であるかを確認する
        private bool IsCommentLine(string buff)
        {
            // True when the line holds a ';' and only spaces or tabs come before the first one;
            // "\t; note" is a comment, but "mov r0 ; note" is not.
            string[] strBuffer;
            bool bCommentFlag = false;
            strBuffer = buff.Split(';');
            if (strBuffer.Length != 1)
            {
                bCommentFlag = true;
                if (strBuffer[0] != "")// [ ';' @ で始まっていなく残りが有る ]
                {
                    strBuffer[0] = strBuffer[0].Replace('\t', ' ');
                    strBuffer[0] = strBuffer[0].Trim();
                    if (strBuffer[0] != "")
                    {
                        bCommentFlag = false;
                    }
                }
            }
            return bCommentFlag;
        }

        /// <summary>
        /// Returns the element size of a data directive named by the word after the first dot: 1
        /// for byte, 2 for word and short, 4 for long, and 3 for ascii (the word's length less
        /// two). Anything else gives 0, and Disassembly only tests for zero.
        /// </summary>
        private int IsSizeLine(string buff)
        {
            string[] strBuffer;
            int iSizeMov = 0;
            strBuffer = buff.Split('.');
            if (strBuffer.Length != 1)
            {
                if (strBuffer[1] != "")
                {
                    iSizeMov = 0;
                    strBuffer[1]=strBuffer[1].Replace('\t',' ');
                    strBuffer = strBuffer[1].Split(' ');
                    if (strBuffer[0].CompareTo("byte") == 0)
                    {
                        iSizeMov = 1;
                    }
                    if (strBuffer[0].CompareTo("word") == 0)
                    {
                        iSizeMov = 2;
                    }
                    if (strBuffer[0].CompareTo("short") == 0)
                    {
                        iSizeMov = 2;
                    }
                    if (strBuffer[0].CompareTo("long") == 0)
                    {
                        iSizeMov = 4;
                    }
                    if (strBuffer[0].CompareTo("ascii") == 0)
                    {
                        iSizeMov = strBuffer[0].Length - 2;
                    }
                }
            }
            return iSizeMov;
        }

        /// <summary>
        /// Returns line lineNo (1-based) of the source file, or an empty string past its end;
        /// values of 1 or less return the first line. The file is reopened on every call.
        /// </summary>
        private string GetCSourceList(string stSourceFile, int lineNo)
        {
            int i = 0;
            string strBuffer = "";
            StreamReader rdFile = new StreamReader(stSourceFile, System.Text.Encoding.Default);
            for (i = 0; i < lineNo - 1; i++)
            {
                rdFile.ReadLine();
            }
            if (rdFile.Peek() > -1)
            {
                strBuffer = rdFile.ReadLine();
            }
            rdFile.Close();
            return strBuffer;
        }

        //アドレスの作成
        private string MakeAddress(int index)
        {
            // Entry address in upper-case hex, zero-padded on the left to iAddressLength*2 digits;
            // 4096 with four-byte addresses gives "00001000". Longer values are not cut.
            string[] buffer;
            string address = "";
            int length = 0;
            UInt64 setdata = 0;

            buffer = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            setdata = UInt64.Parse(buffer[1]);
            address = setdata.ToString("X");
            length = DBMparentForm.iAddressLength * 2;
            address = AddForeColumn(address, length, "0");
            address = address.ToUpper();
            return address;
        }

        //機械語の作成
        private string MakeMachineCode(int index)
        {
            // Hex text of the entry's instruction bytes, read from its image offset for the row's
            // length, padded to 21 columns and followed by "," and the table row. For example, the
            // two bytes 0x12 0x34 from row 5 give "1234", then 17 spaces, then ",5". Callers split
            // off the row to index iMacroNoArray.
            byte[] buffer;
            string[] arrayInfo;
            int parameterNoPointer = 0;
            int filePointer = 0;
            int iHexPos = 0;
            string machinCode = "";
            byte setdata;
            int i = 0;

            arrayInfo = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            parameterNoPointer = short.Parse(arrayInfo[0]);//パラメーター番号
            UInt64.Parse(arrayInfo[1]);//アドレス番号
            filePointer = int.Parse(arrayInfo[2]);//機械語番号
            // Two hex characters for each instruction byte.
            buffer = new byte[iMnemonicLengthArray[parameterNoPointer] * 2];
            i = 0;
            iHexPos = 0;
            for (i = 0; i < iMnemonicLengthArray[parameterNoPointer]; i++)
            {
                // High nibble first, then low nibble, each turned into an ASCII hex digit.
                setdata = (byte)(DBMparentForm.MnemonicByteArray[filePointer] >> 4);
                buffer[iHexPos] = BinToHex(setdata);
                iHexPos++;
                setdata = (byte)(DBMparentForm.MnemonicByteArray[filePointer] & 0x0f);    //下位4ビット
                buffer[iHexPos] = BinToHex(setdata);
                iHexPos++;
                filePointer++;
            }
            machinCode = System.Text.Encoding.Default.GetString(buffer);
            machinCode = AddRearColumn(machinCode, iMachineCodeLength_imm, " ");
            machinCode = machinCode + "," + parameterNoPointer.ToString();
            return machinCode;
        }

        /// <summary>
        /// Maps 0-9 to '0'-'9' and 10-15 to 'A'-'F' (0x40 + 10 - 9 = 0x41, which is 'A'); callers
        /// pass nibbles.
        /// </summary>
        public byte BinToHex(byte data)
        {
            byte hex = 0;

            if (data < 10)
            {
                hex = (byte)(0x30 + data);
            }
            else
            {
                hex = (byte)(0x40 + data - 9);
            }
            return hex;

        }

        /// <summary>
        /// Right-aligns the line number in five columns; for example, 42 becomes three spaces
        /// followed by "42".
        /// </summary>
        private string MakeLineNo(int line)
        {
            string lineNo = "";
            lineNo = line.ToString();
            lineNo = AddForeColumn(lineNo, iLineNoLength_imm, " ");
            return lineNo;
        }

        /// <summary>
        /// Left-pads data with the fill text until it reaches length; data that is already that
        /// long or longer is returned unchanged.
        /// </summary>
        private string AddForeColumn(string data, int length, string buries)
        {
            string buff = data;
            int i = 0;
            int lengths = length - data.Length;
            for (i = 0; i < lengths; i++)
            {
                buff = buries + buff;
            }
            return buff;
        }

        /// <summary>
        /// 文字列を指定文字数に足りない分のカラム後部を指定した文字列で埋める
        /// </summary>
        /// <param name="data">文字列</param>
        /// <param name="length">桁数</param>
        /// <param name="buries">埋める文字列</param>
        /// <returns>戻り値</returns>
        /// 2011/04/21 First Wite
        private string AddRearColumn(string data, int length, string buries)
        {
            // Right-padding counterpart of AddForeColumn; it does not truncate either.
            string buff;
            int i = 0;
            buff = data;
            int lengths = length - data.Length;
            for (i = 0; i < lengths; i++)
            {
                buff = buff + buries;
            }
            return buff;
        }

        /// <summary>
        /// Linear search of the parent form's address table for an exact address string; returns an
        /// empty string when the address is absent.
        /// </summary>
        private string SearchAddress(string stAddress)
        {
            string stLabel = "";
            int i = 0;
            int iLength = DBMparentForm.strctTextA2L.Length;

            for (i = 0; i < iLength; i++)
            {
                if (DBMparentForm.strctTextA2L[i].stAddrerss.CompareTo(stAddress) == 0)
                {
                    stLabel = DBMparentForm.strctTextA2L[i].stLabel;
                    break;
                }
            }
            return stLabel;
        }
        /// <summary>
        /// スタート時、MCU命令コード情報を配列に取り込む
        /// </summary>
        /// <param name="stFile">ファイル名</param>
        /// 2010/04/21 First Wite
        public void GetMCUInstructionInfo(string stFile)
        {
            // Loads the instruction table. Leading lines that start with '#' are skipped, every
            // remaining line becomes a row, the parallel arrays are sized to the row count, and
            // GetInstructionData parses the rows by MCU type. A missing file or a malformed line
            // shows a warning, and any arrays not yet allocated keep their earlier values.
            byte[] strMCUinfo;
            string readLine = "";
            string toStr = "";
            int iBuffer = 0;
            MCUInstructionArray = new ArrayList();

            try
            {
                strMCUinfo = DBMparentForm.GetMCUModelNo();
                StreamReader cIns = new StreamReader(stFile, System.Text.Encoding.Default);

                //ファイルが以下のようになっているし、toolinfo.datにデバイス名の
                //入っていない場合を想定して
                //7040,mpu24_dat,h8s_mnemonic.dat,h8s_bytesize.dat,hs8_operandsize.dat,h8_s2000.dat,h8s_operand.gen,h8s_register.dat,h8s_sfr7040.dat,vect_h8s7040.dat,#2147483648,#1,
                //mpu24_dat
                //0,1,0,0,000000E0,0000000380000080,2,000000E0000000C0,1,-1,-1,
                //1,1,0,0,00000070,0000000600000020,2,0000000600000020,1,1,-1,
                //2,1,0,0,000000F0,0000000180000080,2,0000000180000080,1,-1,-1,
                //3,1,0,0,257E,000000FF0000FE00,2,0000008E0000FE00,1,2,-1,
                //4,2,0,0,257F,000000FF0000FE00,2,0000008F0000FE00,2,3,-1,
                //5,4,0,0,277E,0000000F0000FE00,2,0000008F0000FE00,2,2,-1,
                //~略
                do
                {
                    // The first line not starting with '#' is kept as row 0; an empty line here
                    // throws and ends up in the warning.
                    readLine = cIns.ReadLine();
                    toStr = readLine.Substring(0, 1);
                } while (toStr == "#");
                MCUInstructionArray.Add(readLine);
                while (cIns.Peek() > -1)
                {
                    MCUInstructionArray.Add(cIns.ReadLine());
                }
                cIns.Close();
                iBuffer = MCUInstructionArray.Count;
                iMnemonicArray = new int[iBuffer];
                iByteSizeArray = new int[iBuffer];
                iSousOperationArray = new int[iBuffer];
                iDistOperationArray = new int[iBuffer];
                iMachineCode1Array = new int[iBuffer];
                ulMaskPatternArray = new UInt64[iBuffer];
                iMaskBytesArray = new int[iBuffer];
                ulMachinePatternArray = new UInt64[iBuffer];
                iMnemonicLengthArray = new int[iBuffer];
                iSubMnemonicArray = new int[iBuffer];
                iMacroNoArray = new int[iBuffer];
                GetInstructionData(strMCUinfo[0], MCUInstructionArray);
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です",
                                "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Parses the 11 comma-separated fields of each row into the parallel arrays. H8S parses
        /// every field as decimal. RX reads the first-byte, mask and pattern fields as hex,
        /// prefixing the first-byte text with "00", which leaves its value unchanged. Other MCU
        /// types leave the arrays at zero.
        /// </summary>
        private void GetInstructionData(byte MCUType, ArrayList MCUInstructionArray)
        {
            string[] argBuffer;
            int i = 0;
            int iLength = MCUInstructionArray.Count;
            switch (MCUType)
            {
                case DBMparentForm.SH2:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.SH2F:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.H8S:
                    for (i = 0; i < iLength; i++)
                    {
                        argBuffer = MCUInstructionArray[i].ToString().Split(',');
                        iMnemonicArray[i] = int.Parse(argBuffer[0]);
                        iByteSizeArray[i] = int.Parse(argBuffer[1]);
                        iSousOperationArray[i] = int.Parse(argBuffer[2]);
                        iDistOperationArray[i] = int.Parse(argBuffer[3]);
                        iMachineCode1Array[i] = int.Parse(argBuffer[4]);
                        ulMaskPatternArray[i] = UInt64.Parse(argBuffer[5]);
                        iMaskBytesArray[i] = int.Parse(argBuffer[6]);
                        ulMachinePatternArray[i] = UInt64.Parse(argBuffer[7]);
                        iMnemonicLengthArray[i] = int.Parse(argBuffer[8]);
                        iSubMnemonicArray[i] = int.Parse(argBuffer[9]);
                        iMacroNoArray[i] = int.Parse(argBuffer[10]);
                    }
                    break;
                case DBMparentForm.H85:
                    break;
                case DBMparentForm.M16C:
                    break;
                case DBMparentForm.M64M:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.M64C:	//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.FR:
                    break;
                case DBMparentForm.PIC:
                    break;
                case DBMparentForm.R8C:		//始アドレス・終アドレスが二組存在する場合
                    break;
                case DBMparentForm.RX:
                    for (i = 0; i < iLength; i++)
                    {
                        //略号リストから書き出し命令コードをArrayListに取得
                        argBuffer = MCUInstructionArray[i].ToString().Split(',');
                        iMnemonicArray[i] = int.Parse(argBuffer[0]);        //サブニーモニック番号を求める
                        iByteSizeArray[i] = int.Parse(argBuffer[1]);        //命令サイズ（補正指数2^0=1バイト単位）
                        iSousOperationArray[i] = int.Parse(argBuffer[2]);   //移動方法
                        iDistOperationArray[i] = int.Parse(argBuffer[3]);   //転送方法
                        argBuffer[4] = "00" + argBuffer[4].TrimStart(' '); //1バイト毎にラインリーダーの区切りに入れる為
                        iMachineCode1Array[i] = Convert.ToUInt16(argBuffer[4], 16);    //機械語の冒頭の1バイト目
                        argBuffer[5] = argBuffer[5].TrimStart(' '); //16進数
                        ulMaskPatternArray[i] = Convert.ToUInt64(argBuffer[5], 16); //ビットマスター:比較値１
                        iMaskBytesArray[i] = int.Parse(argBuffer[6]);       //ビットマスター:0xff00ff00なら8ビット分は4
                        argBuffer[7] = argBuffer[7].TrimStart(' '); //16進数
                        ulMachinePatternArray[i] = Convert.ToUInt64(argBuffer[7], 16);//データー値
                        iMnemonicLengthArray[i] = int.Parse(argBuffer[8]);  //機械語の長さ：2=2バイト
                        iSubMnemonicArray[i] = int.Parse(argBuffer[9]);     //派生ニーモニック番号
                        iMacroNoArray[i] = int.Parse(argBuffer[10]);        //オペランドを割り付け
                    }
                    break;
                case DBMparentForm.V850:
                    break;
                case DBMparentForm.dsPIC:
                    break;
            }
        }

        //全ニーモニック情報を取り込む
        public void GetMCUMnemonicInfo(string stFile)
        {
            // Skips the header line and stores each mnemonic lowercased, so every later comparison
            // works on lowercase text.
            MCUMnemonicArray = new ArrayList();  //ニーモニックを配列に書き込む
            try
            {
                StreamReader cSID = new StreamReader(stFile, System.Text.Encoding.Default);
                cSID.ReadLine();//タグの行を飛ばす [ ## sub_mnemonic##   ]
                while (cSID.Peek() > -1)
                {
                    MCUMnemonicArray.Add(cSID.ReadLine().ToLower());//小文字に置き換える
                }
                cSID.Close();
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です",
                                "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //サイズ情報を取り込む
        public void GetMCUByteSizeInfo(string stFile)
        {
            // Skips the header line and keeps the remaining lines as raw text.
            MCUByteSizeArray = new ArrayList();		//ニーモニックを配列に書き込む
            try
            {
                StreamReader cSID = new StreamReader(stFile, System.Text.Encoding.Default);
                cSID.ReadLine();//タグの行を飛ばす [ ## sub_mnemonic##   ]
                while (cSID.Peek() > -1)
                {
                    MCUByteSizeArray.Add(cSID.ReadLine());
                }
                cSID.Close();
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です",
                                "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        //オペーレーション情報を取り込む
        public void GetMCUOperationInfo(string stFile)
        {
            // Skips the header line and keeps the remaining lines as raw text.
            MCUOperationArray = new ArrayList();		//オペーレーションを配列に書き込む
            try
            {
                StreamReader cSID = new StreamReader(stFile, System.Text.Encoding.Default);
                cSID.ReadLine();//タグの行を飛ばす [ ## sub_mnemonic##   ]
                while (cSID.Peek() > -1)
                {
                    MCUOperationArray.Add(cSID.ReadLine());
                }
                cSID.Close();
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です",
                                "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        //ソースオプション情報を取り込む
        public void GetSFRInfo(string stFile)
        {
            // Reads the SFR list after its header line and passes it to the parent form.
            ArrayList sfrArray = new ArrayList();		//SFRを配列に書き込む
            try
            {
                StreamReader cSID = new StreamReader(stFile, System.Text.Encoding.Default);
                cSID.ReadLine();//タグの行を飛ばす [ ## sfr##   ]
                while (cSID.Peek() > -1)
                {
                    sfrArray.Add(cSID.ReadLine());
                }
                cSID.Close();
                DBMparentForm.SaveSFR(sfrArray);
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です",
                                "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reads register definitions after a header line and appends to each line two copies of a
        /// zero value sized by its third field; for example, size 4 appends ",00000000,00000000".
        /// The list is stored in the parent form.
        /// </summary>
        public void GetRegisterInfo(string regFile)
        {
            string stBuff = "";
            string stSetData = "";
            ArrayList registerArray = new ArrayList();

            try
            {
                StreamReader cSID = new StreamReader(regFile, System.Text.Encoding.Default);
                stBuff = cSID.ReadLine();//タグの行を飛ばす [ ## sub_mnemonic##   ]
                while (cSID.Peek() != -1)
                {
                    stBuff = cSID.ReadLine();           //レジスター名
                    stSetData = InitRegType(stBuff);    //レジスター情報取得
                    registerArray.Add(stBuff + "," + stSetData + "," + stSetData);
                }
                cSID.Close();
                DBMparentForm.SaveRegisterNmaeInfo(registerArray);
            }
            catch
            {
                MessageBox.Show(regFile + "が無いかファイルが異常です", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Unlike the other table files, no header line is skipped here; a missing file gives an
        /// empty list.
        /// </summary>
        private void GetBranchMnemonic(string stFile)
        {
            MCUBranchMnemonicArray = new ArrayList();
            FileInfo dInfo = new FileInfo(stFile);

            if (dInfo.Exists)
            {
                StreamReader cSID = new StreamReader(stFile, System.Text.Encoding.Default);
                while (cSID.Peek() > -1)
                {
                    MCUBranchMnemonicArray.Add(cSID.ReadLine().ToLower());
                }
                cSID.Close();
            }
        }

        /// <summary>
        /// Zero value text for a register size in bytes: sizes 1, 2, 4 and 8 give 2, 4, 8 and 16
        /// zeros, and any other size gives two zeros.
        /// </summary>
        private string InitRegType(string data)
        {
            string[] buffer;
            string setData = "";
            int regSize = 0;
            buffer = data.Split(',');
            regSize = short.Parse(buffer[2]);
            switch (regSize)
            {
                case 1:
                    setData = "00";
                    break;
                case 2:
                    setData = "0000";
                    break;
                case 4:
                    setData = "00000000";
                    break;
                case 8:
                    setData = "0000000000000000";
                    break;
                default:
                    setData = "00";
                    break;
            }
            return setData;
        }

        /// <summary>
        /// Copies the first 36 bytes of reg_data as nine 4-byte rows in their received order, and
        /// byte 36 into row 9, column 0; reg_data needs at least 37 bytes.
        /// </summary>
        public byte[,] GetRegisterByte(byte[] reg_data)
        {
            byte[,] data = new byte[10, 4];
            int i = 0;
            int j = 0;
            int k = 0;
            for (i = 0; i < 9; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    data[i, j] = reg_data[k];
                    k++;
                }
            }
            data[i, 0] = reg_data[k];
            return data;
        }

        /// <summary>
        /// Unpacks a register dump into nine 4-byte values whose bytes are reversed before
        /// BitConverter reads them; on a little-endian host, bytes 00 00 10 00 read as 0x00001000.
        /// Byte 36 then goes into slot 9 as the CCR, and the consumed count, 37, into slot 10.
        /// MakeRegString reads slots 0-7 as ER0-ER7, slot 8 as the PC and slot 9 as the CCR.
        /// </summary>
        public uint[] GetRegisterData(byte[] reg_data)
        {
            byte[] buffer = new byte[4];
            uint[] readBuff = new uint[11];
            int i = 0;
            int j = 0;
            int k = 0;
            for (i = 0; i < 9; i++)
            {
                for (k = 3; k > -1; k--)
                {
                    buffer[k] = reg_data[j];
                    j++;
                }
                readBuff[i] = BitConverter.ToUInt32(buffer, 0);
            }
            readBuff[i] = reg_data[j];
            i++;
            j++;
            readBuff[i] = (uint)j;
            return readBuff;
        }

        /// <summary>
        /// Character i of the binary string selects stCCRFlagName[i] when it is '1', and "."
        /// otherwise; "10000101" gives "I ....Z .C ". The string needs at least eight characters.
        /// </summary>
        public string SetCCRStatus(string data)
        {
            string readBbuf = "";
            char[] writeBuf = new char[2];
            int i = 0;
            for (i = 0; i < 8; i++)
            {//マスク紙がビット列の右側からであることに注意する
                data.CopyTo(i, writeBuf, 0, 1);
                if (writeBuf[0] == '1')
                {
                    readBbuf += stCCRFlagName[i];
                }
                else
                {
                    readBbuf += ".";
                }
            }
            return readBbuf;
        }
        /// <summary>
        /// ブレークポイントを見つけたか
        /// </summary>
        /// 引数Address :HOST→BM:機械語でアドレスが記述されている
        /// 引数regData:HOST←BM:機械語でレジスターデーター
        /// 引数bSourceCodeTyep HOST:Cソースの場合
        /// 戻り値配列インデックス(&0)、インデックスなしは
        /// 戻り値=-1,ブレークポイントには現在停止アドレス値が入ります Char Z {Z} Byte
        public bool H8_RunCommandOP(byte[] Address, byte[] regData, bool bSourceCodeTyep)
        {
            // Handles a stop reported by the target. The PC, slot 8 of the unpacked registers, is
            // saved as the continue address and checked by IsAgreeAddress, with source matching
            // turned off for a forced stop. On a hit, the form's current table entry drives the
            // break cursor and the text in stBreakReg: previous location, register dump and new
            // location. Returns false when the PC matches no entry.
            uint[] regInfo;
            int index = 0;
            bool bBreakFlag = true;
            string stBuff = "";
            string strAddress = "";

            regInfo = GetRegisterData(regData);
            DBMparentForm.stContinuAddress = Convert.ToString((Int64)regInfo[8], 16);
            // Slot 10, which held the byte count, is replaced by the low 32 bits of the first
            // eight bytes of Address.
            regInfo[10] = (uint)BitConverter.ToUInt64(Address, 0);
            if (DBMparentForm.bCompelStopRun)
            {
                index = DBMparentForm.IsAgreeAddress(false, regInfo[8]);
            }
            else
            {
                index = DBMparentForm.IsAgreeAddress(bSourceCodeTyep, regInfo[8]);
            }

            if (index > -1)
            {//配列にあるならばインデックスを返すし、配列の一致したポインタの内容を書き換え
                int iLine = DBMparentForm.iTextA2LLine;
                DBMparentForm.SetBreakCursor(DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stModule, DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].iLineNo);

                //ジャンプした時の行情報と実行情報を統合し端末へ返す
                DBMparentForm.stBreakReg = "";
                // The previous location is read before iBefBreakLineIndex is moved to the current
                // entry below; if these steps were swapped, both lines would show the new
                // location.
                strAddress = DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].stModule + ",";
                strAddress += DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].iLineNo.ToString();
                //現在のソースファイルパスが前回と違うときにインジゲーター表示へ渡す為
                DBMparentForm.stBreakReg += (" " + DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].stModule);
                DBMparentForm.stBreakReg += (" " + DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].iLineNo.ToString());
                DBMparentForm.stBreakReg += "\r\n";
                //次回に前回(1100が入るようになる2010/07/22)へ行く為のインジケーター
                DBMparentForm.stbefBreakAddress = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stAddrerss;
                DBMparentForm.stbefFuncName = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stFunc;

                //モジュール末行を記憶しておく
                DBMparentForm.iBefBreakLineIndex = DBMparentForm.iTextA2Lindex;
                DBMparentForm.stBreakReg += MakeRegString(regInfo);

                DBMparentForm.stBreakReg = DBMparentForm.stBreakReg + "  " + DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stModule;
                DBMparentForm.stBreakReg = DBMparentForm.stBreakReg + " " + DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].iLineNo.ToString() + "\r\n"; ;
                DBMparentForm.staftBreakAddress = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stAddrerss;
                DBMparentForm.staftFuncName = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stFunc;
                stBuff = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stModule + ",";
                stBuff += DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].iLineNo.ToString();
                // Adds a "d," line for the previous location when it differs from the new one,
                // then always adds an "i," line for the new location.
                if (strAddress.CompareTo(stBuff) != 0)
                {
                    strAddress = "d," + strAddress;
                    AddBreakLine(strAddress);
                }
                stBuff = "i," + stBuff;
                AddBreakLine(stBuff);
            }
            else
            {
                bBreakFlag = false;
            }
            return bBreakFlag;
        }

        /// <summary>
        /// Appends the line to the parent form's break-line list.
        /// </summary>
        private void AddBreakLine(string line)
        {
            int ii = DBMparentForm.ViewSourceArry.Count;
            DBMparentForm.iBefBreakLineInfo.Add(line);
        }

        /// <summary>
        /// Formats the dump as three lines: PC, CCR in hex with its flag letters, and SP; then
        /// ER0-ER3; then ER4-ER7. Addresses and registers use iAddressLength*2 digits (the
        /// &lt;&lt;1 doubles the byte count), and SP shows the same value as ER7.
        /// </summary>
        public string MakeRegString(uint[] regInfo)
        {
            string setStr = "";
            string hexstr = "";
            byte[] hexbyte;
            // PC
            hexstr = DBMparentForm.DecimalToHex(regInfo[8], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  PC=" + hexstr;

            // CCR
            hexstr = DBMparentForm.DecimalToHex(regInfo[9], 2);
            setStr = setStr + "  CCR=" + hexstr + ":";
            hexbyte = new byte[1];
            hexbyte[0] = (byte)regInfo[9];
            hexstr = DBMparentForm.CharToBinary(hexbyte);
            setStr += SetCCRStatus(hexstr);

            // SP
            hexstr = DBMparentForm.DecimalToHex(regInfo[7], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  SP=" + hexstr + "\r\n";

            // ER0
            hexstr = DBMparentForm.DecimalToHex(regInfo[0], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER0=" + hexstr;

            // ER1
            hexstr = DBMparentForm.DecimalToHex(regInfo[1], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER1=" + hexstr;

            // ER2
            hexstr = DBMparentForm.DecimalToHex(regInfo[2], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER2=" + hexstr;

            // ER3
            hexstr = DBMparentForm.DecimalToHex(regInfo[3], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER3=" + hexstr + "\r\n";

            // ER4
            hexstr = DBMparentForm.DecimalToHex(regInfo[4], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER4=" + hexstr;

            // ER5
            hexstr = DBMparentForm.DecimalToHex(regInfo[5], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER5=" + hexstr;

            // ER6
            hexstr = DBMparentForm.DecimalToHex(regInfo[6], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER6=" + hexstr;

            // ER7
            hexstr = DBMparentForm.DecimalToHex(regInfo[7], DBMparentForm.iAddressLength << 1);
            setStr = setStr + "  ER7=" + hexstr + "\r\n";

            return setStr;
        }

        /// <summary>
        /// True when an instruction was decoded at exactly this address and its first two bytes are
        /// not both zero; addresses between or outside instructions give false.
        /// </summary>
        public bool IsNopAddress(UInt64 ulAddress)
        {
            string[] strBuffer;
            int iStartAddress = -1;
            int iMnePoz = 0;
            bool bRet = false;
            iStartAddress = Array.BinarySearch(DBMparentForm.BinSearchMnemoAddress, ulAddress);
            if (iStartAddress >= 0)
            {
                bRet = true;
                strBuffer = DBMparentForm.arrayMnemonicAddrInfo[iStartAddress].ToString().Split(',');
                iMnePoz = int.Parse(strBuffer[2]);
                if ((DBMparentForm.MnemonicByteArray[iMnePoz] == 0) && (DBMparentForm.MnemonicByteArray[iMnePoz + 1] == 0))
                {
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Applies an edited value to the register list. PC (40) and CCR (41) get the new hex value
        /// directly. Otherwise SP (42) maps to entry 7, and an index of 8 or more names a part of
        /// the full register at index % 8: the part's old value is subtracted and the new one
        /// added, shifted left 16 for indices 8-15 and 8 for 24-31. For example, index 9 with full
        /// value 0x12345678, part 0x1234 and new value 0xABCD gives 0xABCD5678.
        /// </summary>
        public ArrayList H8_RemakeRegisterValue(int argIndex, ArrayList RegisterNmaeArray, string argData)
        {
            string[] strbuffer;
            int iModIndex = 0;
            UInt64 get = 0;
            UInt64 tmp = 0;
            UInt64 set = 0;
            string setBuffer = "";
            int iBuff = 0;
            int index = argIndex;
            ArrayList names = RegisterNmaeArray;

            // The PC and CCR entries hold whole values, so the new text replaces the value at the
            // entry's width, which is the size field times 2 hex digits.
            if ((index == iPC_imm) || (index == iCCR_imm))
            {
                strbuffer = names[index].ToString().Split(',');
                set = Convert.ToUInt64(argData, 16);
                iBuff = short.Parse(strbuffer[2]) * 2;
                setBuffer = DBMparentForm.DecimalToHex(set, iBuff).ToUpper();
                strbuffer = names[index].ToString().Split(',');

                // The rebuilt entry keeps fields 0-2, puts the new value in field 3 and moves the
                // old field 3 to field 4; any later fields are dropped.
                names[index] = strbuffer[0] + "," + strbuffer[1] + "," + strbuffer[2] + "," + setBuffer + "," + strbuffer[3];
            }
            else
            {
                if (index == iSP_imm)
                {
                    index = 7;
                }
                if (index < 8)
                {
                    iModIndex = index;
                }
                else
                {
                    iModIndex = index % 8;
                }
                strbuffer = names[iModIndex].ToString().Split(',');
                get = Convert.ToUInt64(strbuffer[3], 16);
                iBuff = short.Parse(strbuffer[2]) * 2;

                strbuffer = names[index].ToString().Split(',');
                tmp = Convert.ToUInt64(strbuffer[3], 16);
                set = Convert.ToUInt64(argData, 16);
                // Shift amounts for the parts; indices 16-23 and 32-39 are used unshifted.
                if ((index > 7) && (index < 16))
                {
                    tmp <<= 16;
                    set <<= 16;
                }
                if ((index > 23) && (index < 32))
                {
                    tmp <<= 8;
                    set <<= 8;
                }
                get = get - tmp;
                get += set;

                setBuffer = DBMparentForm.DecimalToHex(get, iBuff).ToUpper();
                strbuffer = names[iModIndex].ToString().Split(',');
                // Only the full register's entry is rewritten; a part's own entry keeps its old
                // value text.
                names[iModIndex] = strbuffer[0] + "," + strbuffer[1] + "," + strbuffer[2] + "," + setBuffer + "," + strbuffer[3];
            }
            return names;
        }
        /// <summary>
        /// オプション情報ディレクトリから対象のメモリ情報を取り込んでファイルに書き込む
        /// </summary>
        /// <param name="strOffsetDirectory">オフセットを調べる実行ファイルのあるパス</param>
        /// <param name="BaseMember">構造体名,メンバ名,メンバタイプ表示名</param>
        /// 2010/04/21 First Wite
        public void MakeOffsetValue(string strOffsetDirectory, ArrayList BaseMember)
        {
            // Extracts member offsets from a compiled offset.o listing. BaseMember entries are
            // grouped by the name before their first ',', '.' or '['. After the "_main:" line,
            // each member reads forward to the next line containing its group name and takes the
            // offset from the text after it. Each group is written to <group>.struni in the debug
            // folder. When offset.o is missing, an existing err.txt is opened in the configured
            // editor or in notepad.exe.
            FileInfo dInfo;
            string[] buffer;
            string frBuff = "", readLine = "", setArray = "", senBuff = "", strOffsetValue = "";
            int count = 0;
            ArrayList OffsetArray = new ArrayList();

            if (BaseMember.Count != 0)
            {
                buffer = BaseMember[0].ToString().Split(',');
                buffer = buffer[0].Split('.');
                buffer = buffer[0].Split('[');
                setArray = buffer[0];

                dInfo = new FileInfo(strOffsetDirectory + "offset.o");
                if (dInfo.Exists)
                {
                    StreamReader str = new StreamReader(strOffsetDirectory + "offset.o", System.Text.Encoding.Default);
                    // Loops until a "_main:" line is seen; without one nothing is written.
                    while ((count == 0) && (readLine != null))
                    {
                        readLine = str.ReadLine();
                        if (readLine == "_main:")
                        {
                            count = 1;
                        }
                    }
                    if (readLine == null)
                    {
                        str.Close();
                        return;
                    }
                    count = 0;
                    for (count = 0; count < BaseMember.Count; count++)
                    {
                        buffer = BaseMember[count].ToString().Split(',');
                        buffer = buffer[0].Split('.');
                        buffer = buffer[0].Split('[');
                        senBuff = buffer[0];
                        // A new group name writes the finished group's file and starts a new list.
                        // BaseMember must therefore list each group's members together, in the
                        // order their lines appear in offset.o, because reading never goes back.
                        if (setArray != senBuff)
                        {
                            OutMemberOffsetData(setArray, OffsetArray);
                            setArray = senBuff;
                            OffsetArray = new ArrayList();
                        }
                        do
                        {
                            readLine = str.ReadLine();
                            buffer = Regex.Split(readLine, senBuff);
                        } while (buffer.Length == 1);
                        //-------------------------------
                        //構造体
                        // 8        8        8        8
                        //ivect    baud     flag     offset
                        //-------------------------------
                        //     movw   #__TOP_rigid+0+1+0,r1
                        //2147476530+ 2+32+   8-2147483648+ 4+ 0+   1-2147476530         
                        //-------------------------------
                        //ポインタ型
                        // 8        8        8        8        8
                        //saddr    area0    area1    area2    area3
                        //-------------------------------
                        //     movw   #__TOP_saddr+0+4+0,r1  area1
                        //65532+png8+4 +    016          0xffff8410 baud
                        //65532+  0 +4 +    016          0xffff8420 flag
                        //65532+  0 +4 +    016       
                        //offset = _a_area1 - 2147476530 = 356
                        //-------------------------------
                        strOffsetValue = GetOffsetValue(buffer[1]);
                        // Each record is the BaseMember text, then ",", then the offset text.
                        OffsetArray.Add(BaseMember[count] + "," + strOffsetValue);
                    }
                    OutMemberOffsetData(setArray, OffsetArray);
                    str.Close();
                }
                else
                {
                    dInfo = new FileInfo(strOffsetDirectory + "err.txt");
                    if (dInfo.Exists)
                    {
                        Process pFr = new Process();
                        // Fields 0 and 1 of the tool info are joined to form the editor path;
                        // notepad.exe from the system directory is used when that file does not
                        // exist.
                        frBuff = DBMparentForm.stToolInfoArry[0].ToString();
                        senBuff = DBMparentForm.stToolInfoArry[1].ToString();
                        dInfo = new FileInfo(frBuff + senBuff);
                        if (dInfo.Exists)
                        {
                            // The argument's backslashes are changed to the platform's directory
                            // separator before it is passed to the editor.
                            pFr = Process.Start(frBuff + senBuff, (strOffsetDirectory + "err.txt").Replace('\\', Path.DirectorySeparatorChar));
                            pFr.EnableRaisingEvents = true;
                        }
                        else
                        {
                            try
                            {
                                pFr = Process.Start(Environment.SystemDirectory + "\\notepad.exe", strOffsetDirectory + "err.txt");
                                pFr.EnableRaisingEvents = true;
                            }
                            catch
                            {
                                MessageBox.Show(frBuff + senBuff + "が起動出来ません。",
                                    "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one group's records to &lt;name&gt;.struni, replacing any earlier file.
        /// </summary>
        private void OutMemberOffsetData(string trMemberArray, ArrayList MemberData)
        {
            int iLength = 0;
            StreamWriter wrMemStream;
            wrMemStream = new StreamWriter(DBMparentForm.stDebugPath + trMemberArray + ".struni", false, System.Text.Encoding.Default);
            for (iLength = 0; iLength < MemberData.Count; iLength++)
            {
                wrMemStream.WriteLine(MemberData[iLength].ToString());
            }
            wrMemStream.Close();
        }

        /// <summary>
        /// Takes the text before the first ',' and returns its piece after the first '+'. For
        /// example, "+12+0,r1" splits into "", "12" and "0" and gives "12"; empty text before the
        /// comma gives "0".
        /// </summary>
        private string GetOffsetValue(string argSource)
        {
            string stOffsetValue = "0";
            string[] strbufffer;
            strbufffer = argSource.Split(',');
            if (strbufffer[0] != "")
            {
                strbufffer = strbufffer[0].Split('+');
                stOffsetValue = strbufffer[1];           //=実機写したオフセット値
            }
            return stOffsetValue;
        }

        /// <summary>
        /// Writes the whole image to __Target.bin, replacing the previous file.
        /// </summary>
        private void SaveBinaryMachineCode()
        {
            int iLength = (int)DBMparentForm.MnemonicByteArray.LongLength;
            FileStream fs = new FileStream(DBMparentForm.stDebugPath + "__Target.bin", FileMode.Create);
            fs.Write(DBMparentForm.MnemonicByteArray, 0, iLength);
            fs.Close();
        }

        /// <summary>
        /// Writes the AsmAddressArray lines to __MotAddr.info, replacing the previous file.
        /// </summary>
        private void SaveMotAddress()
        {
            int i = 0;
            StreamWriter wtStream = new StreamWriter(DBMparentForm.stDebugPath + "__MotAddr.info", false, System.Text.Encoding.Default);
            for (i = 0; i < AsmAddressArray.Count; i++)
            {
                wtStream.WriteLine(AsmAddressArray[i].ToString());
            }
            wtStream.Close();
        }
        //デバックインタラプト0,割り込みベクター群routine_vectors.o
        public void GetRXInteMachineSize()
        {
            // Builds RX interrupt data from binary dumps made of records of the form "4-byte
            // address, 4-byte length, bytes". The fixed-vector dump yields 32 vector entries. The
            // program dump is split into const and code parts, each rebased, then joined and read
            // for 256 variable vectors. The handler sizes and the raw variable vector table are
            // then written to __InterruptFuncSize.bin and __VariablVectorAddress.bin. Nothing runs
            // when stVectorAddress is "FFFFFF80" in any letter case.
            FileInfo dInfo;
            string exInte, exFunc;
            byte[] exArray;
            byte[] mnemonicArray;
            byte[] constArray;
            int itop_address = -1;
            // Room for 1152 bytes, which is 288 four-byte records: the 32 fixed vectors plus the
            // 256 variable vectors.
            byte[] FuncLength = new byte[128 * 9];
            ArrayList invectAddress = new ArrayList();

            if (DBMparentForm.stVectorAddress.ToUpper() != "FFFFFF80")//デバックインタラプト1と2以外
            {
                exInte = DBMparentForm.stDebugPath + "__FixVectAddr.bin";
                DBMparentForm.GetLinkerScriptAddres();
                dInfo = new FileInfo(exInte);
                if (dInfo.Exists)
                {
                    exArray = ReadMnemonicFile(exInte);
                    itop_address = MakeRXBinary(0, ref exArray);
                    if (itop_address != -1)
                    {
                        // Fixed vectors use type 0; their raw table is not kept, so a scratch
                        // buffer receives it.
                        byte[] dummy = new byte[32 * 32];
                        GetRXInteFuncAddress(0, itop_address, DBMparentForm.stVectorAddress, exArray, 32, ref invectAddress,ref dummy);
                    }
                }
                //リンクスクリプトでプログラムセクションを抜き出したバイナリー
                exFunc = DBMparentForm.stDebugPath + "Mnemonic.bin";
                DBMparentForm.GetLinkerScriptAddres();
                dInfo = new FileInfo(exFunc);
                if (dInfo.Exists)
                {//ニーモニックを定数部分とオペコード部分に分離する
                    mnemonicArray = ReadMnemonicFile(exFunc);
                    constArray = new byte[0];
                    ConstDataSeparated(ref mnemonicArray,ref constArray);
                    if (constArray.Length != 0)
                    {
                        // The const part is rebased on its own first address; the base address
                        // returned here is replaced by the code part's base on the next line.
                        itop_address = MakeRXBinary(-1, ref constArray);
                    }
                    // The const part and the code part are rebased on their own. The joined array
                    // starts with the const part, so the vector table is placed from the code base
                    // less its length.
                    itop_address = MakeRXBinary(1, ref mnemonicArray);
                    exArray = new byte[constArray.Length + mnemonicArray.Length];
                    Array.Copy(constArray, exArray, constArray.Length);
                    Array.Copy(mnemonicArray, 0, exArray, constArray.Length, mnemonicArray.Length);

                    mnemonicArray = new byte[exArray.Length];
                    Array.Copy(exArray, mnemonicArray, exArray.Length);

                    if (itop_address != -1)
                    {
                        byte[] variablVector = new byte[32 * 32];
                        // 256 vectors are read, and the 1024-byte raw table is copied into
                        // variablVector before the handler sizes are computed.
                        GetRXInteFuncAddress(1, itop_address - constArray.Length, DBMparentForm.stVariablVectorAddress, mnemonicArray, 256, ref invectAddress, ref variablVector);
                        GetRXFuncSize(ref invectAddress, ref FuncLength);

                        string stFile = DBMparentForm.stDebugPath + "__InterruptFuncSize.bin";
                        FileStream fs = new FileStream(stFile, FileMode.OpenOrCreate, FileAccess.Write);
                        BinaryWriter w = new BinaryWriter(fs);
                        try
                        {
                            w.Write(FuncLength, 0, FuncLength.Length);
                        }
                        finally
                        {
                            if (w != null)
                            {
                                w.Close();
                            }
                            if (fs != null)
                            {
                                fs.Close();
                            }
                        }

                        stFile = DBMparentForm.stDebugPath + "__VariablVectorAddress.bin";
                        fs = new FileStream(stFile, FileMode.OpenOrCreate, FileAccess.Write);
                        w = new BinaryWriter(fs);
                        try
                        {
                            w.Write(variablVector, 0, variablVector.Length);
                        }
                        finally
                        {
                            if (w != null)
                            {
                                w.Close();
                            }
                            if (fs != null)
                            {
                                fs.Close();
                            }
                        }
                    }
                }

                // Shown when itop_address is still -1, for example when neither dump file exists.
                if (itop_address == -1)
                {
                    MessageBox.Show("バイナリーファイルが有りません。ビルドして下さい。",
                                    "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// Walks records from the start while their address is below the text start; the bytes
        /// walked become constArray, and the rest stays in MnemonicArray. For example, one record
        /// at 0x100 with 8 data bytes before a record at the text start gives a 16-byte const part
        /// (4 + 4 + 8). When there are no such leading records, the const part is empty and
        /// MnemonicArray is left as it was.
        /// </summary>
        private void ConstDataSeparated(ref byte[] MnemonicArray,ref byte[] constArray)
        {
            byte[] buffer;
            int count = 0;
            uint addr = 0;
            int size = 0;
            while (true)
            {
                addr = BitConverter.ToUInt32(MnemonicArray, count);
                if (DBMparentForm.ulTextStartAddress <= addr)
                {
                    break;
                }
                count += 4;                                 //address
                size = BitConverter.ToInt32(MnemonicArray, count);
                count += (4 + size);                        //length and machine code
            }
            if (count != 0)
            {
                constArray = new byte[count];
                Array.Copy(MnemonicArray, 0, constArray, 0, count);

                buffer = new byte[MnemonicArray.Length - count];
                Array.Copy(MnemonicArray,count,buffer,0,buffer.Length);

                MnemonicArray = new byte[buffer.Length];
                Array.Copy(buffer, MnemonicArray, buffer.Length);
            }
            else
            {
                constArray = new byte[0];
            }
        }

        /// <summary>
        /// Writes one 4-byte record for each resolved vector: a type byte, a vector-number byte and
        /// a 2-byte handler size. A vector that shares the previously written address copies that
        /// record with its own number, and fixed vector 31 gets size 0. Other vectors look up their
        /// address in the parent form's table and scan forward to the first entry with macro number
        /// 25 or 41. Vectors whose address is not found write nothing.
        /// </summary>
        private void GetRXFuncSize(ref ArrayList VectorAddress, ref byte[] byteFuncLength)
        {
            byte[] arrayShort;
            string[] InfoArray;
            int i = 0,j=0;
            int iWritePos = 0;
            int iEntryAddress = 0,iEndAddress=0;
            short shHandlerSize = 0;
            string stIndex = "";


            for (i = 0; i < VectorAddress.Count; i++)
            {
                InfoArray = VectorAddress[i].ToString().Split(',');
                InfoArray[0] = InfoArray[0].ToLower();

                if (stIndex == InfoArray[0])
                {
                    // Copies the previous 4-byte record and overwrites byte 1 with this vector's
                    // number.
                    Array.Copy(byteFuncLength, iWritePos - 4, byteFuncLength, iWritePos, 4);
                    byteFuncLength[iWritePos + 1] = (byte)short.Parse(InfoArray[2]);//最大デバックインタラプト31
                    iWritePos += 4;
                }
                else if ((short.Parse(InfoArray[1]) == 0) && (short.Parse(InfoArray[2]) == 31))
                {
                    byteFuncLength[iWritePos++] = (byte)short.Parse(InfoArray[1]);
                    byteFuncLength[iWritePos++] = (byte)short.Parse(InfoArray[2]);
                    shHandlerSize = 0;//デバックインタラプトは処理サイズを0を書く
                    arrayShort = BitConverter.GetBytes(shHandlerSize);
                    Array.Copy(arrayShort, 0, byteFuncLength, iWritePos, arrayShort.Length);
                    iWritePos += arrayShort.Length;
                    stIndex = InfoArray[0];
                }
                else
                {
                    for (j = 0; j < DBMparentForm.strctTextA2L.Length; j++)
                    {
                        if (DBMparentForm.strctTextA2L[j].stAddrerss==InfoArray[0])//見つけた割り込みベクターはITOPアドレス上にあるか？
                        {
                            for (; j < DBMparentForm.strctTextA2L.Length; j++)
                            {
                                if ((DBMparentForm.strctTextA2L[j].shMacroNo == 25) || (DBMparentForm.strctTextA2L[j].shMacroNo==41))  //Braと"rct ret"
                                {
                                    iEntryAddress = Convert.ToInt32(InfoArray[0], 16);
                                    iEndAddress = Convert.ToInt32(DBMparentForm.strctTextA2L[j].stAddrerss, 16);
                                    // The size runs from the entry address to the end entry plus 2
                                    // bytes; entry 0x1000 and end 0x1020 give 0x22, which is 34.
                                    shHandlerSize = (short)(iEndAddress - iEntryAddress + 2);

                                    byteFuncLength[iWritePos++] = (byte)short.Parse(InfoArray[1]);
                                    byteFuncLength[iWritePos++] = (byte)short.Parse(InfoArray[2]);
                                    // BitConverter writes the size in the host's byte order.
                                    arrayShort = BitConverter.GetBytes(shHandlerSize);
                                    Array.Copy(arrayShort, 0, byteFuncLength, iWritePos, arrayShort.Length);
                                    iWritePos += arrayShort.Length;
                                    stIndex = InfoArray[0];
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Reads count vectors from the rebased image, starting at the vector address less the
        /// image base; for example, base 0x1000 and vector address "1400" start at offset 0x400.
        /// Each 4-byte value becomes an 8-digit hex string in an entry "address,vectType,i"
        /// appended to VectorArray. Type 1 first copies the raw table, as many bytes as
        /// VariablVector holds.
        /// </summary>
        private ArrayList GetRXInteFuncAddress(int vectType, int itop_address, string vectAddress, byte[] MnemonicArray,int count, ref  ArrayList VectorArray, ref byte[] VariablVector)
        {
            string address = "";
            int i = 0;
            byte[] buffer = new byte[4];
            // The vector address and the image base are both read as Int32, so addresses at or
            // above 0x80000000 become negative, and their difference still gives the offset.
            int iTopPointr = Convert.ToInt32(vectAddress, 16) - itop_address;
            if (vectType==1)
            {
                Array.Copy(MnemonicArray, iTopPointr,VariablVector,0, VariablVector.Length );
            }
            for (i = 0; i < count; i++)
            {
                Array.Copy(MnemonicArray, iTopPointr, buffer, 0, 4);
                iTopPointr += 4;
                int conv = BitConverter.ToInt32(buffer, 0);
                address = conv.ToString("X");
                //このアドレスは下位10Bitにデバックインタラプトベクター番号が入っている
                address = DBMparentForm.AddStringForeZero(address, 8);
                VectorArray.Add(address + "," + vectType + "," + i);//CPU工科大作成アドレスリーディングルーチンにより開始アドレスの上位10ビットマスクが作成されている
            }
            return VectorArray;
        }

        /// <summary>
        /// Rebases a record dump into a flat image. Each record is placed at its address minus the
        /// first record's address, in a buffer as long as the input, and the result keeps the first
        /// (bytes consumed − 8) bytes of that buffer. If a record cannot be placed, the fallback
        /// appends the records in order from the failing one, fills gaps with 0xFF, saves that
        /// image to __romlib.bin and returns it. Any earlier __romlib.bin is deleted first, and the
        /// return value is the first record's address.
        /// </summary>
        private int MakeRXBinary(int interrMode, ref byte[] MnemonicArray)
        {
            byte[] binBuffer;
            int offset_address = 0;
            uint mnemonic_offset=0;
            uint pos_address = UInt32.MaxValue;
            int iDataOffset = 0;
            int movingPointer = 0;
            int iRecordLength = 0;
            bool bErr=false;
            byte[] buffer = new byte[MnemonicArray.Length];
            UInt64 ulLibSectAddress = Convert.ToUInt32(DBMparentForm.ROM_Array_info[0,1], 16);
            try
            {
                // The first record's address is the base that every other record is rebased on,
                // and the value the method returns.
                offset_address = BitConverter.ToInt32(MnemonicArray, 0);
                do
                {
                    //開始アドレスをゼロリセットし格納しているバイナリーファイルの
                    //サイズを取得しBufferに書き込む
                    iDataOffset = BitConverter.ToInt32(MnemonicArray, movingPointer) - offset_address;
                    movingPointer += 4;
                    iRecordLength = BitConverter.ToInt32(MnemonicArray, movingPointer);
                    movingPointer += 4;
                    // iRecordLength past the buffer end throws, which starts the fallback path.
                    Array.Copy(MnemonicArray, movingPointer, buffer, iDataOffset, iRecordLength);
                    movingPointer += iRecordLength;
                } while (movingPointer < MnemonicArray.Length);
            }
            catch
            {
                //初期化開始アドレスからファイルにあるデーターまでのビットを
                //埋めて書き出す(初期化領域)→CPU工科大作成アドレスリーディングルーチンからここに
                //くるのはcatchしたところだけ
                bErr = true;
            }
            // Steps back over the header of the record that failed, so the fallback restarts at
            // its address field; after a full pass this step only trims the length.
            movingPointer -= 8;
            binBuffer = new byte[movingPointer];
            Array.Copy(buffer, binBuffer, movingPointer);
            string stFilePath = DBMparentForm.stDebugPath + "__romlib.bin";
            FileInfo fileInfo = new FileInfo(stFilePath);
            if (fileInfo.Exists)
            {
                fileInfo.Delete();//初期化
            }

            if (bErr)
            {
                try
                {
                    iRecordLength = MnemonicArray.Length - movingPointer;
                    buffer = new byte[iRecordLength];
                    iDataOffset = 0;
                    iRecordLength = 4;
                    // The fallback image starts with the failing record's 4-byte address.
                    Array.Copy(MnemonicArray, movingPointer, buffer, iDataOffset, iRecordLength);
                    iDataOffset = 4;
                    do
                    {
                        mnemonic_offset = BitConverter.ToUInt32(MnemonicArray, movingPointer);
                        movingPointer += 4;
                        if (pos_address < mnemonic_offset)
                        {
                            iRecordLength = (int)(mnemonic_offset - pos_address);
                            while (iRecordLength > 0)
                            {
                                buffer[iDataOffset] = 0xff;
                                iDataOffset++;
                                iRecordLength--;
                            }
                        }
                        iRecordLength = BitConverter.ToInt32(MnemonicArray, movingPointer);
                        movingPointer += 4;
                        Array.Copy(MnemonicArray, movingPointer, buffer, iDataOffset, iRecordLength);
                        iDataOffset += iRecordLength;
                        movingPointer += iRecordLength;
                        pos_address = mnemonic_offset + (uint)iRecordLength;
                        // Gaps are filled only between records once a record has ended at or past
                        // ROM_Array_info[0,1]. A record that ends below it resets pos_address, so
                        // the next record is appended without padding.
                        if (ulLibSectAddress > pos_address)//ライブラリー領域の開始アドレスに到着した
                        {
                            pos_address = UInt32.MaxValue;
                        }
                    } while (movingPointer < MnemonicArray.Length);

                    binBuffer = new byte[iDataOffset];
                    Array.Copy(buffer, binBuffer, iDataOffset);
                    RomLibSaveMnemonicBin(binBuffer);
                }
                catch
                {
                    // On any error during the fallback, the whole buffer is saved instead.
                    binBuffer = new byte[iDataOffset];
                    Array.Copy(buffer, binBuffer, iDataOffset);
                    RomLibSaveMnemonicBin(buffer);

                }
            }

            MnemonicArray = binBuffer;
            return offset_address;
        }

        /// <summary>
        /// Appends to __romlib.bin, creating it if needed.
        /// </summary>
        static private void RomLibSaveMnemonicBin(byte[] byteArray)
        {
            string stFilePath = DBMparentForm.stDebugPath + "__romlib.bin";
            FileStream fs = new FileStream(stFilePath, FileMode.Append, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(byteArray, 0, byteArray.Length);
            if (w != null)
            {
                w.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
        }
        
        //バイナリーでニーモニックを読み込む
        public byte[] ReadMnemonicFile(string fileName)
        {
            // Reads the whole file into one array sized by the file length.
            byte[] bRead;
            int iSize = 0;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fs);
            iSize = (int)fs.Length;
            bRead = new byte[iSize];
            reader.Read(bRead, 0, iSize);
            if (reader!=null)
            {
                reader.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
            return bRead;
        }
        #endregion

        /// <summary>
        /// Standard component disposal: owned components are disposed only when Dispose is called
        /// explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード 

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
