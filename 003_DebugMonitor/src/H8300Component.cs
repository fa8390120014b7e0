/*
 * Builds an address-annotated assembly listing for an H8300 target from its build outputs, and
 * formats register and break data for the debug monitor. H8300MakeTextSectionInfo drives the
 * build: it copies listings to .lstobj files, loads the instruction table files, and indexes them
 * by first byte (MakeISAM). It then reads the map file for the text-section bounds and module
 * list, loads the S-record bytes into DBMparentForm.MnemonicByteArray, and decodes them into
 * "row,address,offset" entries with a parallel address array. Each module's listing is rewritten
 * into a .temp file that replaces the .lstobj, and break-merge lines are saved. IsNopAddress and
 * RunCommandOP read the shared DBMparentForm state that this build leaves. The remaining methods
 * parse register dumps, edit register-list values and write struct member offset files.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
	/// <summary>
	/// H8Component の概要の説明です。
	/// </summary>
	public class H8300Component : System.ComponentModel.Component
	{
        /// <summary>
        /// Register-list positions for the full registers; RemakeRegisterValue treats any index
        /// below 8 as a whole register, so these map one-to-one onto entries 0 to 7.
        /// </summary>
        public const int iER0_imm = 0;
        public const int iER1_imm = 1;
        public const int iER2_imm = 2;
        public const int iER3_imm = 3;
        public const int iER4_imm = 4;
        public const int iER5_imm = 5;
        public const int iER6_imm = 6;
        public const int iER7_imm = 7;
        /// <summary>
        /// PC and CCR positions get a direct hex overwrite in RemakeRegisterValue, while the SP
        /// position is redirected there to entry 7.
        /// </summary>
        public const int iPC_imm  = 40;
        public const int iCCR_imm = 41;
        public const int iSP_imm  = 42;

        /// <summary>
        /// Width of the machine-code column in listing lines; MakeMachineCode and the blank columns
        /// in Disassembly are padded with spaces to this many characters, so at most 10 instruction
        /// bytes fit before the column grows.
        /// </summary>
        public const int iMachineCodeLength_imm = 21;
        public const int iLineNoLength_imm = 5;

        /// <summary>
        /// Suffix of the work file that Disassembly writes for each module; WorkToAsmChangeFile
        /// later swaps it in for the module's .lstobj.
        /// </summary>
        private const string stFileTemp_imm = ".temp";
        
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Registers the component with the given container so the container's disposal also
		/// reaches it.
		/// </summary>
		public H8300Component(System.ComponentModel.IContainer container)
		{
			///
			/// この宣言はデザイナ サポートに必要です。
			///
			container.Add(this);
			InitializeComponent();
		}

		public H8300Component()
		{
			///
			/// この宣言はデザイナ サポートに必要です。
			///
			InitializeComponent();
		}

        //*************************
        //* MCUの名前情報
        //*************************
        string stTargetFileName = "";
        /// <summary>
        /// Extension texts that AsmSourceTolstobj and GetTextSectionInfo compare with the
        /// lower-cased extension of each tree file to tell C sources from assembler sources.
        /// </summary>
        string SourceCExtension = "";
        string SourceAsmExtension = "";
        string stMpuType = "";
        string stDBCurrentDirectory = "";
        /// <summary>
        /// Directory paths of the project tree; index d here pairs with row d of stMparentTreeData,
        /// and a null entry marks the end of the list.
        /// </summary>
        string[] stMparentTreeDirArray;
        /// <summary>
        /// File names per directory, indexed [directory, file]; the first null in a row ends that
        /// directory's files.
        /// </summary>
        string[,] stMparentTreeData;

        /// <summary>
        /// CCR flag labels used by SetCCRStatus; position 0 matches the first character of the
        /// binary string it receives.
        /// </summary>
        string[] stCCRFlagName = {"I ","UI ","H ","U ","N ","Z ","V ","C "};

        //*************************
        //* MCUのオペレーション情報
        //*************************
        ArrayList MCUMnemonicArray;
        /// <summary>
        /// Raw text lines of the table files, kept after their header line is skipped;
        /// MCUMnemonicArray is indexed by the values in iMnemonicArray and iSubMnemonicArray.
        /// </summary>
        ArrayList MCUByteSizeArray;
        ArrayList MCUOperationArray;
        ArrayList MCUInstructionArray;

        /// <summary>
        /// Parallel arrays holding one element per instruction-table row, filled from comma fields
        /// 0 to 10 of the instruction file in GetMCUInstructionInfo.
        /// </summary>
        int[] iMnemonicArray;
        int[] iByteSizeArray;
        int[] iSousOperationArray;
        int[] iDistOperationArray;
        /// <summary>
        /// First-byte value of each row; MnemonicAnalysis walks forward from a row while this value
        /// stays equal, so rows sharing a first byte must be contiguous.
        /// </summary>
        int[] iMachineCode1Array;
        /// <summary>
        /// Mask and expected pattern compared against the instruction bytes once they are packed
        /// into a ulong, with the first byte in the most significant used position.
        /// </summary>
        ulong[] ulMaskPatternArray;
        int[] iMaskBytesArray;
        ulong[] ulMachinePatternArray;
        int[] iMachineBytesArray;
        int[] iSubMnemonicArray;
        int[] iMacroNoArray;
        /// <summary>
        /// Built by MakeISAM: IASM_Mcode lists each distinct first-byte value, and IASM_Tindex
        /// gives the first table row for it; Array.BinarySearch on IASM_Mcode needs these values in
        /// ascending order in the instruction file.
        /// </summary>
        int[] IASM_Mcode;
        int[] IASM_Tindex;

        /// <summary>
        /// Break-merge entries collected by Disassembly, one per decoded instruction line, and
        /// written out by SaveMergeBreakPoint.
        /// </summary>
        ArrayList MergeAddrArray = new ArrayList();

        //*************************
        //* Textの情報
        //*************************
        string globalLabel = "";
        /// <summary>
        /// Text-section bounds read from the map file; the ulong copies size the byte buffer and
        /// stop decoding, and ulTextStepAddress is the running address of the next instruction
        /// being decoded.
        /// </summary>
        string stTextStartAddress = "";
        string stTextEndAddress   = "";
        /// <summary>
        /// Byte offset in MnemonicByteArray of the next instruction to decode; offset 0 corresponds
        /// to ulTextStartAddress.
        /// </summary>
        int    iMnemonic_gpos;
		ulong ulTextStartAddress;
		ulong ulTextStepAddress;
		ulong ulTextEndAddress;
        /// <summary>
        /// One entry per module in the form "startAddressHex,listingPath.lstobj,sourceExtension",
        /// filled from the map file and sorted so that entry i+1 holds the next module's start.
        /// </summary>
        ArrayList AsmModuleNmae;

        //*************************
        //*  SourceCodeの情報
        //*************************
        int iMnemonicCount;
        /// <summary>
        /// Symbol name to address text, loaded from __allsect_.nm by MakeHashTabel and used by
        /// Disassembly to give label lines an address.
        /// </summary>
        Hashtable SelctionHash;

        //*************************
        //*動的ディスアセンブル
        //*************************
        long  lMnemonicMovePos;
        
		#region コンポーネント デザイナ生成コード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only on an explicit dispose;
			// base.Dispose still runs on both paths.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		#region "プログラムを作るための専用" 


		/// <summary>
		/// 冪等式を使ってテキスト領域のアドレス情報を作る
		/// </summary>
		/// <returns>
		/// true  : 結果は正しい
		/// false : 結果は正しからず
		/// </returns>
        public bool H8300MakeTextSectionInfo()
        {
			int i;
			int iCount = 0;
			bool bResult = true;

            // Replaces the shared results with tiny placeholders before rebuilding, so a run that
            // stops early does not leave decode data from an earlier target.
            DBMparentForm.BinSearchMnemoAddress = new ulong[1];
            DBMparentForm.arrayMnemonicAddrInfo = new ArrayList();
            DBMparentForm.MnemonicByteArray     = new byte[1];

            // Forces a collection so the previous, possibly large, byte and address arrays are
            // reclaimed before new ones of text-section size are allocated.
            GC.Collect();
            GC.GetTotalMemory(false);

            stTargetFileName     = DBMparentForm.ToTargetFileName();
            stMparentTreeDirArray  = DBMparentForm.ToTreeDirData();
            stMparentTreeData      = DBMparentForm.ToTreeFileData();

            //*** ソースコードの拡張子を取得
            DBMparentForm.GetSourceExtension();
            SourceCExtension   = DBMparentForm.GetSourceCExtension();
            SourceAsmExtension = DBMparentForm.GetSourceAsmExtension();

            //*** MPUの名前を取得
            stMpuType = DBMparentForm.ToMpuData();

            //*** FSPDBのカレントディレクトリリを取得
            stDBCurrentDirectory = DBMparentForm.ToDBCurrentDirectory();

            //*** 'lst'→'lstobj'に変換する ***
            AsmSourceTolstobj();

            //*** MPU情報を取得する 
            string[] stMcuInfo = stMpuType.Split(',');
            // Fields 4 to 7 of the comma-separated MPU string name the instruction, mnemonic,
            // byte-size and operation tables under the MCU data directory; the instruction table
            // must load first because MakeISAM reads its first-byte column.
            GetMCUInstructionInfo(stDBCurrentDirectory + DBMparentForm.stMCUDataDirNmae + stMcuInfo[4]); // Instruction
            GetMCUMnemonicInfo(stDBCurrentDirectory + DBMparentForm.stMCUDataDirNmae + stMcuInfo[5]); // Mnemonic
            GetMCUByteSizeInfo(stDBCurrentDirectory + DBMparentForm.stMCUDataDirNmae + stMcuInfo[6]); // ByteSize
            GetMCUOperationInfo(stDBCurrentDirectory + DBMparentForm.stMCUDataDirNmae + stMcuInfo[7]); // Operation

            //*** 検索用の情報作成
            MakeISAM();

            //*** Textセクション情報を設定する ***
            stTextStartAddress = "";
            stTextEndAddress = "";
            // GetTextSectionInfo fills AsmModuleNmae and both text bounds; MackMotByteArray and
            // Disassembly depend on those values.
            if (GetTextSectionInfo())
            {
                //**** Mapファイルより、Textセクション情報を作成し配列にいれる。
                //***  (Textセクション情報格納変数　stTextAddress)

                iMnemonicCount = 0;

                //**** 機械語ファイルを使い、モーとローラ表に設定変更。
                string[] stMotType = stTargetFileName.Split('.');
                // Only the text before the first dot of the target name is kept, e.g. "app.abs"
                // becomes "app.mot".
                stMotType[0] = stMotType[0] + ".mot";

                if (File.Exists(DBMparentForm.stTargetPath + stMotType[0]) == true)
                {
                    MackMotByteArray(stMotType[0]);

                    //**** ディスアセンブル開始 ****
                    MergeAddrArray = new ArrayList();
                    iCount = AsmModuleNmae.Count;
                    for (i = 0; i < iCount; i++)
                    {
                        // Disassembly as shown always returns true, so every module entry is
                        // processed in turn.
                        bResult = Disassembly(i);
                        if (bResult == false) break;
                    }
                    //*** ソースコードとアッセンブラソースコードを一体化する
                    WorkToAsmChangeFile();

                    //*** マージソース行データ作成 ***
                    SaveMergeBreakPoint();
                }
            }
            else
            {
                bResult = false;
            }

            // Disposes this component at the end of every run, whether it succeeded or not.
            Dispose();
    
            return bResult;
        }

        /// <summary>
        /// Loads the text-section bytes of the .mot file, decodes them into instruction entries,
        /// and builds the lookup structures that Disassembly uses. The buffer is sized from the map
        /// bounds; for example, start 0x1000 and end 0x3000 give 8192 bytes.
        /// </summary>
        public void MackMotByteArray(string motFile)
        {
            int iTextCount = 0;

    
    		iTextCount = (int)(ulTextEndAddress - ulTextStartAddress);
            DBMparentForm.MnemonicByteArray = new byte[iTextCount];
            lMnemonicMovePos = 0;

            StreamReader sreader = new StreamReader(DBMparentForm.stTargetPath + motFile, Encoding.Default);
            // SaveMotText returns false once a record no longer fits the buffer, which stops
            // reading the remaining records.
            while (sreader.Peek() > -1) 	// 1.2ストリームの終了探索
            {
                if (SaveMotText(sreader.ReadLine()) == false)               // 2.1行ずつ取り込む
                {
                    break;
                }
            }
            sreader.Close();

            //** 解析作業の事前処理
            iMnemonic_gpos = 0;
            ulTextStepAddress = ulTextStartAddress;
            //****
            iMnemonicCount = DBMparentForm.MnemonicByteArray.Length;
            // MnemonicAnalysis returns a negative value at the end address or on an unknown byte
            // pattern, and either one ends the decode.
            while (iMnemonic_gpos < iMnemonicCount)
            {
                if (MnemonicAnalysis() < 0)
                {
                    break;
                }
            }
            //**** 検索情報を作る
            MakeMnemonicAddressISAM();
            // ********** ニィモニック情報が取得できた **********

            //** ソースコードの名前と、アドレスの対応表を検索する

            MakeHashTabel();
        }

        /// <summary>
        /// Prepares the .lis and .lstobj files that GetTextSectionInfo and Disassembly read. An
        /// assembler source is copied to a .lis file beside it. For a C source, the compiler's .lis
        /// file in the debug path is copied to a .lstobj file beside the source. Existing targets
        /// are overwritten.
        /// </summary>
        private void AsmSourceTolstobj()
        {
            string[] stChangeType;
            string  stAs = "";
            string  stRs = "";
            int iDirIndex = 0;
            int iFileIndex = 0;
            // Length of a two-dimensional array counts every element, so the inner loop depends on
            // a null file entry to stop within a row.
            int iDirCount  = stMparentTreeDirArray.Length;
            int iFileCount = stMparentTreeData.Length;
    
            for(iDirIndex = 0; iDirIndex < iDirCount; iDirIndex++)
            {
                // A null directory marks the end of the tree, so the whole method returns at that
                // point.
                if(stMparentTreeDirArray[iDirIndex] == null)
                {
                    return;
                }

                for(iFileIndex =0; iFileIndex < iFileCount; iFileIndex++)
                {
                    if(stMparentTreeData[iDirIndex,iFileIndex] == null)
                    {
                        break;
                    }

                    stRs = "";

                    // Only the text between the first and second dots is compared, e.g. "Main.C"
                    // yields "c".
                    stChangeType = stMparentTreeData[iDirIndex,iFileIndex].Split('.');
                    stChangeType[1] = stChangeType[1].ToLower();

                    //アセンブラソース→'lis'にコピーする
                    if(stChangeType[1] == SourceAsmExtension)
                    {
                        stRs = stMparentTreeDirArray[iDirIndex] + stMparentTreeData[iDirIndex,iFileIndex];
                        stAs = stMparentTreeDirArray[iDirIndex] + stChangeType[0] + ".lis";
                    }

                    //'lis'→'lstobj'に変換する
                    if(stChangeType[1] == SourceCExtension)
                    {
                        stRs = DBMparentForm.stDebugPath + stChangeType[0] + ".lis";
                        stAs = stMparentTreeDirArray[iDirIndex] + stChangeType[0] + ".lstobj";
                        //** 壊れたソースコードをコンパイルした時(リンク×)
                        //** デバック環境パスに元のサーソースコードが残っている。 
                    }

                    // For files that are neither C nor assembler, stRs stays empty and FileInfo
                    // rejects the empty path; the empty catch swallows that and any copy failure,
                    // so such files are skipped without notice.
                    try 
                    {
                        FileInfo fileInfo = new FileInfo(stRs);

                        if(fileInfo.Exists == true)
                        {
                            fileInfo.CopyTo(stAs, true);
                        }
                    }
                    catch 
                    {
                    } 
                }
            }
        }

        /// <summary>
        /// Loads the symbol file into SelctionHash. Each line has the form "address,type,name". A
        /// line is kept only when its type letter is T, B, D or N in either case, and its name is
        /// non-empty and does not begin with '.'.
        /// </summary>
        private void MakeHashTabel()
        {
            string[] stWorkArray1;
            string   stWork;
            bool     bAct = false;
            
            SelctionHash = new Hashtable(); 

            // **** ( 全情報を一気に格納 )
            StreamReader sr = new StreamReader(DBMparentForm.stDebugPath + "__allsect_.nm", Encoding.Default);  
            while(sr.Peek() > -1) 	                        // ストリームの終了探索
            {
                string s = sr.ReadLine();	                // 1行ずつ取り込む
                stWorkArray1 = s.Split(',');

                switch(stWorkArray1[1])
                {
                    case "T":
                    case "t":
                    case "B":
                    case "b":
                    case "D":
                    case "d":
                    case "N":
                    case "n":
                        bAct = true;
                    
                        if(stWorkArray1[2] == "")
                        {
                            bAct = false;
                        }
                        else
                        {
                            stWork = stWorkArray1[2].Substring(0, 1);
                            if(stWork == ".")
                            {
                                bAct = false;
                            }
                        }
                        break;
                    default:
                        bAct = false;
                        break; 
                }
        
                if(bAct == true)
                {
                    try 
                    {
                        // Hashtable.Add throws on a key that already exists; the catch ignores it,
                        // so the first address seen for a name wins.
                        SelctionHash.Add(stWorkArray1[2],stWorkArray1[0]);
                    }
                    catch
                    {
                    }
                }
            }

            sr.Close();
        }

        /// <summary>
        /// Overwrites __AsmBreakMerge_.a2l in the debug path with one line per merge entry, in the
        /// order Disassembly added them.
        /// </summary>
        private void SaveMergeBreakPoint()
        {
            int iIndex = 0;
            int iCount = MergeAddrArray.Count;
            StreamWriter fw;
            fw = new StreamWriter(DBMparentForm.stDebugPath + "__AsmBreakMerge_.a2l", false, Encoding.Default);
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                fw.WriteLine(MergeAddrArray[iIndex].ToString());
            }
            fw.Close();
        }
	

        /*********************************
        ********* 一体化処理の開始 *********
        *********************************/
        private void WorkToAsmChangeFile()
        {
            string[] OutpputFileType;
            string[] TurnDir;
            int i = 0;
            string stFileWork = "";
            int iCount = AsmModuleNmae.Count;
    
            for (i = 0; i < iCount; i++) 
            {
                try
                {
                    TurnDir = AsmModuleNmae[i].ToString().Split(',');
                    stFileWork = TurnDir[1];

                    // The .temp name is built from the text before the first dot of the listing
                    // path, matching how Disassembly named it.
                    OutpputFileType = TurnDir[1].Split('.');
                    FileInfo fileInfo = new FileInfo(OutpputFileType[0] + stFileTemp_imm);
                    if(fileInfo.Exists == true)
                    {
                        fileInfo = new FileInfo(stFileWork);
                        fileInfo.Delete();
                        fileInfo = new FileInfo(OutpputFileType[0] + stFileTemp_imm);
                        fileInfo.MoveTo(stFileWork);
                    } 
                }
                catch 
                {
                } 
            }
        }
    
		/// <summary>
		/// Reads the .map file to find the text start address, one module entry per source file and
		/// the text end address. The source files are gathered in tree order, and the nth module
		/// line in the map is paired by position with the nth gathered source, whose extension is
		/// then recorded. It returns false only when the map file does not exist.
		/// </summary>
		private bool GetTextSectionInfo()  
        {
            string[] TokenArray;
            string stBuff = "";
            string TextWork;
            string FileName = "";
            string[] FileArray;
            bool bAct = false;
            int iWorkIndex = 0;
            int iWorkCount = 0;
            int iTreeDirCount  = stMparentTreeDirArray.Length;
            int iTreeDataCount = stMparentTreeData.Length;
            int iTreeDirIndex  = 0;
            int iTreeDataIndex = 0;
            StreamReader sr;
            FileInfo fileInfo;

            ArrayList ListingFileArray = new ArrayList();
            string stHexPrefix = "0x";

			AsmModuleNmae = new ArrayList();
            string[] stMap = stTargetFileName.Split('.');
            stMap[0] = DBMparentForm.stTargetPath + stMap[0] + ".map";

            if (File.Exists(stMap[0]) == true)
            {
                //*** 'Mapファイル'は存在する ***

                iTreeDirCount  = stMparentTreeDirArray.Length;
                iTreeDataCount = stMparentTreeData.Length;
                // Collects the full paths of C and assembler sources; only their extensions are
                // used later, and their count limits how many module lines are taken from the map.
                for (iTreeDirIndex = 0; iTreeDirIndex < iTreeDirCount; iTreeDirIndex++)
                {    
                    if (stMparentTreeDirArray[iTreeDirIndex] == null)break;

                    for (iTreeDataIndex = 0; iTreeDataIndex < iTreeDataCount; iTreeDataIndex++)
                    {    
                        if (stMparentTreeData[iTreeDirIndex,iTreeDataIndex] == null)break;

                        string[] ChekType = stMparentTreeData[iTreeDirIndex,iTreeDataIndex].Split('.');
                        ChekType[1] = ChekType[1].ToLower();
                        if(ChekType[1] == SourceCExtension ||
                            ChekType[1] == SourceAsmExtension)
                        {
                            //** ソースコードの行データ保存
                            ListingFileArray.Add(stMparentTreeDirArray[iTreeDirIndex] + stMparentTreeData[iTreeDirIndex,iTreeDataIndex]);
                        }
                    }
                }
                iWorkCount = ListingFileArray.Count; // 原始プログラムの総数
            	iWorkIndex = 0;

                sr = new StreamReader(stMap[0], Encoding.Default);  
                while(sr.Peek() > -1) 	                        // ストリームの終了探索
                {
                    stBuff = sr.ReadLine();	                // 1行ずつ取り込む

                    //*** 原始ソースの数だけ実施
                    if (iWorkIndex < iWorkCount)
                    {
                        // *** 共通前処理 ***
                        TokenArray = System.Text.RegularExpressions.Regex.Split(stBuff, ".text");  // '.text ' 検索
                        if(TokenArray.Length != 1)
                        {
                            // The first matching line supplies the section start: the text after
                            // "0x" is trimmed and parsed as hex, e.g. " 0x00001000" gives 0x1000.
                            if(stTextStartAddress == "")
                            {
                                //*** Textセクションの先頭を検索
                                TokenArray = System.Text.RegularExpressions.Regex.Split(TokenArray[1], stHexPrefix);
                                stTextStartAddress = TokenArray[1].Trim();
                                ulTextStartAddress = Convert.ToUInt32(stTextStartAddress,16);
                                // Blanking the remainder stops the start line itself from being
                                // read as a module line, since it no longer contains '/'.
                                TokenArray[1] = " ";
                            }

                            stBuff = TokenArray[1];
                            TokenArray = stBuff.Split('/');
                            // A line containing '/' is a module line. For example, " 0x00001000
                            // 0x200 obj/main.o" splits on "0x" into ["", "00001000 ", "200
                            // obj/main.o"]. That gives FileName "00001000", and the last token
                            // becomes "<target>obj\main" in lower case.
                            if(TokenArray.Length != 1)
                            {
                                TokenArray = System.Text.RegularExpressions.Regex.Split(stBuff, stHexPrefix);   // '0x'検索
                                FileName = TokenArray[1].Trim();

                                TextWork = TokenArray[2];
                                TokenArray = TextWork.Split(' ');
                                TextWork = TokenArray[TokenArray.Length-1];
                                TextWork = TextWork.Replace("/", "\\");
                                TextWork = DBMparentForm.stTargetPath + TextWork;
                                TokenArray = TextWork.Split('.');
                                TextWork = TokenArray[0].ToLower();

                                FileArray = ListingFileArray[iWorkIndex].ToString().Split('.');
                                FileArray[0] = FileArray[0].ToLower();
                                FileArray[1] = FileArray[1].ToLower();

                                // The stored entry takes the form
                                // "00001000,<target>obj\main.lstobj,c", i.e. start address,
                                // listing path and source extension.
                                AsmModuleNmae.Add(FileName + "," + TextWork + ".lstobj," + FileArray[1]);

                                //**** ASMソースをサーチするための加工処理。
                                //**** 目印 :  ***".lis" → ".lstobj""に拡張子を変更する。
                                //**** 'lstobj'→'.lstobj' 変換
                                if(FileArray[1] == SourceAsmExtension)
                                {
                                    fileInfo = new FileInfo(TextWork + ".lstobj");
                                    fileInfo.Delete();
                                    fileInfo = new FileInfo(TextWork + ".lis");
                                    fileInfo.MoveTo(TextWork + ".lstobj");
                                }
                                //***
                                iWorkIndex++;
                            }
                        }
                    }

                    // *** 共通後処理 ***
                    TokenArray = System.Text.RegularExpressions.Regex.Split(stBuff, "_strings_begin");
                    if (TokenArray.Length == 2)
                    {
                        //** _strings_beginを検出して終了処理
                        TokenArray[0] = (TokenArray[0].Replace('\t', ' ')).Trim();
                        TokenArray = System.Text.RegularExpressions.Regex.Split(TokenArray[0], stHexPrefix);
                        stTextEndAddress = TokenArray[1].Substring(TokenArray[1].Length - (DBMparentForm.iAddressLength << 1),(DBMparentForm.iAddressLength << 1));
						ulTextEndAddress = Convert.ToUInt32(stTextEndAddress,16);
                        break;
                    }
                }
                sr.Close();
                // Disassembly reads entry i+1 as the next module's start, so this string sort is
                // what puts modules in address order, compared by their leading hex text.
                AsmModuleNmae.Sort();
                bAct = true;
            }
            return bAct;
        }

        /// <summary>
        /// Handles one S-record line. The first two characters give the type, and the next two (the
        /// count) are skipped. For S1, S2 and S3 records, the 4-, 6- or 8-digit address is read;
        /// for example, "S1130100..." has address "0100". Any other record type leaves the buffer
        /// unchanged and returns true.
        /// </summary>
        private bool SaveMotText(string motData)
        {
            string buffer;
            string stAddress = "";
            int iMove = 0;
            string stMotTextAddress;
            ulong uiMotTextAddress;
            int iDataLength = 0;
            bool bData = false;
            bool bAct = true;
    
            buffer = motData.Substring(iMove, 2);
            iMove += 2;
            motData.Substring(iMove, 2);
            iMove += 2;
    
            if (buffer.CompareTo("S1") == 0) 
            {
                iDataLength += 4;
                bData = true;
            }
            if (buffer.CompareTo("S2") == 0) 
            {
                iDataLength += 6;
                bData = true;
            }
            if (buffer.CompareTo("S3") == 0) 
            {
                iDataLength += 8;
                bData = true;
            }
    
            if (bData) 
            {
                stMotTextAddress = motData.Substring(iMove, iDataLength);
                iMove += iDataLength;
    			uiMotTextAddress = Convert.ToUInt32(stMotTextAddress, 16);
                // Records below the text start are ignored. The data between the address and the
                // 2-character checksum is appended at the current write position, whatever the
                // record's address, so text records must appear in ascending, gap-free order.
                if(ulTextStartAddress <= uiMotTextAddress)
                {
                    stAddress = motData.Substring(iMove, motData.Length - iMove - 2);
                    MakeBinMnemonic(stAddress);
                    // A failed copy sets the write position to -1, and returning false then stops
                    // MackMotByteArray from reading further lines.
                    if(lMnemonicMovePos == -1)
                    {
                        bAct = false;
                    }
                }
            }
            return bAct;
        }

        /// <summary>
        /// Parses the hex address and returns false only when it lies above the text end address;
        /// no lower bound is checked.
        /// </summary>
        private bool IsTextAddress(string stAddress, int addlen)
        {
            bool bAct = true;
            ulong uiTextAddress;

            uiTextAddress = Convert.ToUInt32(stAddress, 16);
           
            if (ulTextEndAddress < uiTextAddress)
            {
                bAct = false;
            }
            return bAct;
        }

        /// <summary>
        /// Encodes the record's data text as bytes and converts them with
        /// DBMparentForm.AsciiNumericBytesToBin. The result is then copied into the text buffer at
        /// the current write position.
        /// </summary>
        private void MakeBinMnemonic(string data)
        {
            Byte[] binData = Encoding.Default.GetBytes(data);
            binData = DBMparentForm.AsciiNumericBytesToBin(binData);

            try
            {
                // Array.Copy throws when the destination is too short, e.g. 16 bytes at position
                // 8180 of an 8192-byte buffer; the catch turns that into the -1 sentinel.
                Array.Copy(binData, 0, DBMparentForm.MnemonicByteArray, lMnemonicMovePos, binData.Length);
                lMnemonicMovePos = lMnemonicMovePos + binData.Length;
            }
            catch
            {
                lMnemonicMovePos = -1;
            }
        }

		/// <summary>
		/// Decodes one instruction at iMnemonic_gpos. It finds candidate table rows by first byte,
		/// then tests each row's mask and pattern against the following bytes. On a match it
		/// records "row,address,offset" and advances the position and address by that row's byte
		/// length. It returns a row index, or -1 to stop decoding, and callers test only the sign.
		/// </summary>
		private int MnemonicAnalysis()
        {
            byte[] stWorkData = new byte[8];

            bool lJob = false;
            ulong ulWork = 0;
            ulong ulFormula;
            string dispBuf;

            int iMcuCodeIndex = 0;
            int iMemonicPos   = 0;
            int iMuneCodeIndex = -1;
            int iWorkIndex;
    
            iWorkIndex = iMnemonic_gpos;
            iMemonicPos = DBMparentForm.MnemonicByteArray[iWorkIndex];

            //**** 2.MCU機械語がMCU内部の機械語情報に該当するか
            //***** すんなり一致したMACHINE CODEを取って来れない
            iMuneCodeIndex = Array.BinarySearch(IASM_Mcode, iMemonicPos);

            if (iMuneCodeIndex < 0)
            {
                iMemonicPos &= 0xf0;
                iMuneCodeIndex = Array.BinarySearch(IASM_Mcode, iMemonicPos);
            }

            if(iMuneCodeIndex > -1)
            {
                iMuneCodeIndex = IASM_Tindex[iMuneCodeIndex];
                do
                {
                    stWorkData = new byte[8];
                    // Reads the row's mask-length bytes in reverse into stWorkData, so the
                    // little-endian ToUInt64 yields the big-endian value; for example, bytes 0x12
                    // 0x34 with length 2 become 0x1234.
                    iWorkIndex = iMnemonic_gpos + iMaskBytesArray[iMuneCodeIndex] - 1;
                    for (iMcuCodeIndex = 0; iMcuCodeIndex < iMaskBytesArray[iMuneCodeIndex]; iMcuCodeIndex++)
                    {
                        stWorkData[iMcuCodeIndex] = DBMparentForm.MnemonicByteArray[iWorkIndex];
                        iWorkIndex--;
                    }
//**** 無命令 ****
                    if (iMuneCodeIndex == 0)
                    {
                        if(stWorkData[0] != 0)
                        {
                            ulTextStepAddress += 4;
                            iMnemonic_gpos += 4;
                            iMuneCodeIndex = 0;
                            lJob = true;
                            break;
                        }
                    }
          
                    ulWork   = BitConverter.ToUInt64(stWorkData, 0); 
                    ulFormula = ulWork & ulMaskPatternArray[iMuneCodeIndex];

                    // The match is recorded in DBMparentForm.arrayMnemonicAddrInfo as
                    // "row,address(decimal),bufferOffset", the format that MakeAddress,
                    // MakeMachineCode and IsMnemonicLine parse.
                    if(ulFormula == ulMachinePatternArray[iMuneCodeIndex])
                    {
                        DBMparentForm.arrayMnemonicAddrInfo.Add(iMuneCodeIndex.ToString() + "," + ulTextStepAddress.ToString() + "," + iMnemonic_gpos.ToString());

                        ulTextStepAddress = ulTextStepAddress + (uint)iMachineBytesArray[iMuneCodeIndex];
                        iMnemonic_gpos = iMnemonic_gpos + iMachineBytesArray[iMuneCodeIndex];

                        // Setting -1 makes the while test fail against the table's first-byte
                        // values, so the loop ends after the first matching row.
                        iMemonicPos = -1;
                        lJob = true;
                    }
                    else
                    {
                        // Tries the next row, and the loop continues only while that row has the
                        // same (possibly nibble-masked) first byte.
                        iMuneCodeIndex++;
                    }
                }
                while (iMachineCode1Array[iMuneCodeIndex] == iMemonicPos);
            }

            //***** ｱﾄﾞﾚｽ範囲以外になったら処理終了 *****
            if (ulTextStepAddress >= ulTextEndAddress)
            {
                iMuneCodeIndex = -1;
            }
            //***** ETCなコードはファイルを共有するので勝手に処理を打ち切る*****
            if (lJob == false)
            {
                dispBuf = ulWork.ToString("X");
                MessageBox.Show("[" + dispBuf + "]の機械語は有りません。\nオペーレション記述は規定通りですか。例えばビット幅を指定していない。\n例:\n    BTST r2l, @0x01\n    BTST r2l, @0x01:8 ← :8のビット幅を付ける\n", "Debug Monitor",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                iMuneCodeIndex = -1;
            }
            return iMuneCodeIndex;
        }


        /// <summary>
        /// Copies the address field of each decoded entry into BinSearchMnemoAddress at the same
        /// index. The running address only grows during decoding, so the array is ascending, and
        /// Array.BinarySearch results index straight back into arrayMnemonicAddrInfo.
        /// </summary>
        private void MakeMnemonicAddressISAM()
        {
            string[] locateArray;
            int iWorkIndex;
            int iWorkCount;
    
            iWorkCount = DBMparentForm.arrayMnemonicAddrInfo.Count;
            DBMparentForm.BinSearchMnemoAddress = new ulong[iWorkCount];

            for (iWorkIndex = 0; iWorkIndex < iWorkCount; iWorkIndex++)
            {
                locateArray = DBMparentForm.arrayMnemonicAddrInfo[iWorkIndex].ToString().Split(',');
                DBMparentForm.BinSearchMnemoAddress[iWorkIndex] = ulong.Parse(locateArray[1]);
            }
        }

        /// <summary>
        /// Compresses the first-byte column into one pair per run of equal values. For example,
        /// first bytes [1,1,10,10,10,16] give IASM_Mcode {1,10,16} and IASM_Tindex {0,2,5}. A value
        /// that reappears after a different one gets a second pair.
        /// </summary>
        public void MakeISAM()
        {
            int iWorkIndex;
            int iMuneCodeCount;
            int iPrevFirstCode;
            ArrayList InfoArray = new ArrayList();
            string[] InfoArray2;

            iPrevFirstCode = -1;
            iMuneCodeCount = iMachineCode1Array.Length;
    
            for (iWorkIndex = 0; iWorkIndex < iMuneCodeCount; iWorkIndex++)
            {
                if (iPrevFirstCode != iMachineCode1Array[iWorkIndex])
                {
                    InfoArray.Add(iMachineCode1Array[iWorkIndex].ToString() + "," + iWorkIndex.ToString());
                    iPrevFirstCode = iMachineCode1Array[iWorkIndex];
                }
            }

            iMuneCodeCount = InfoArray.Count;
            IASM_Mcode  = new int[iMuneCodeCount];
            IASM_Tindex = new int[iMuneCodeCount];

            for (iWorkIndex = 0; iWorkIndex < iMuneCodeCount; iWorkIndex++)
            {
                InfoArray2 = InfoArray[iWorkIndex].ToString().Split(',');
                IASM_Mcode[iWorkIndex] = int.Parse(InfoArray2[0]);
                IASM_Tindex[iWorkIndex] = int.Parse(InfoArray2[1]);
            }
        }

        /// <summary>
        /// Returns true when the module's listing file was last written before its .lnkobj file.
        /// For a missing file, LastWriteTime reports a fixed earliest time, so a missing .lnkobj
        /// gives false.
        /// </summary>
        private bool IsNewModdule(int iModuleIndex)
        {
            string[] stWork;
            string stModule = "";
            string stModuleOb = "";

            bool bAct = false;

            stWork = AsmModuleNmae[iModuleIndex].ToString().Split(',');
            stModule = stWork[1];
            stWork = stWork[1].Split('.');
            stModuleOb = stWork[0] + ".lnkobj";

            FileInfo fileInfo = new FileInfo(stModule);
            DateTime dtModuleAction = fileInfo.LastWriteTime;
            FileInfo fileInfoOb = new FileInfo(stModuleOb);
            DateTime dtModuleObAction = fileInfoOb.LastWriteTime;

            if (dtModuleAction < dtModuleObAction)
            {
                bAct = true;
            }
            return bAct;

        }

        /// <summary>
        /// Rewrites one module's listing into "&lt;listing&gt;.temp". Each kept line gets an
        /// address column, a machine-code column and a line number ahead of the original text.
        /// Mnemonic lines consume decoded instructions in order, starting at the one whose address
        /// equals the module's start, and each also adds a merge entry. Output stops at end of
        /// file, at the ".section .debug_line" line, when decoded instructions run out, or, for C
        /// modules, at the next module's start address.
        /// </summary>
        private bool Disassembly(int iModuleIndex)
        {
            string[] stWorkArray;
            string[] TokenArray;

		    const string LF_sectionLine = ".section"; 	// セクションのはじめを示す行
		    const string LF_debug_line  = ".debug_line"; // デバッグ行情報セクション
            string readLinebuffer = "";
            string outputLine = "";
            int outPutLine = 0;
            string readLine = "";
            string modifyLine  = "";

            int i = 0;
            int lineCount = 0;
            int pointLine = 0;
            int NoTextCountLine = 0;
            bool bActLabel;

            string addressColumn = "";
            string machineCodeColumn = "";
    
            // Blank address width is the hex digits plus one trailing space, e.g. iAddressLength 4
            // gives 9 characters, matching MakeAddress(i) + " ".
            int iAddrZero  = (DBMparentForm.iAddressLength << 1) + 1;
            int iArrayCount = DBMparentForm.arrayMnemonicAddrInfo.Count;
            ulong ulNextAddress = 0;
            bool bJob = true;
            string outtemp = "";
            string stSearch = "";
            string AsmWokeFile;
            string LabelWork;
            string FilWork;
            string Filtyp;
    
            //******************************************
            //** 次のモジュールのアドレスを読み範囲を取る
            //******************************************

            stWorkArray = AsmModuleNmae[iModuleIndex].ToString().Split(',');
            FilWork = stWorkArray[0];
            AsmWokeFile = stWorkArray[1];
            Filtyp = stWorkArray[2].ToLower();

            stWorkArray = AsmWokeFile.Split('.');
            // Builds the path of the file read for source text by swapping the listing's extension
            // for the source extension, e.g. "x\main.lstobj" with "c" becomes "x\main.c".
            LabelWork = stWorkArray[0] + "." + Filtyp;

            // Marks the merge entry's source kind: "a" for assembler modules, "o" for the others.
            if (SourceAsmExtension == Filtyp)
            {
                outtemp = "a";
            }
            else
            {
                outtemp = "o";
            }
    		
    		// The last module has no following entry; the resulting out-of-range exception sets
    		// the bound to UInt64.MaxValue, so only the listing's own end stops it.
    		try
    		{
    	    	stWorkArray = AsmModuleNmae[iModuleIndex + 1].ToString().Split(',');
    			ulNextAddress = Convert.ToUInt64(stWorkArray[0],16);
    		}
    		catch 
    		{
    			ulNextAddress = UInt64.MaxValue;
    		}
    
    //*** 原始ファイルを開く
            const int OUTLINELENGTH = 1024;
    
    		// The module start must exactly equal a decoded instruction address; otherwise the
    		// module is skipped, no .temp file is written, and its .lstobj is left as it was.
    		i = MnemonicIndexDecision(FilWork);
            if (i > -1)	
            {
                outPutLine = 1;
                pointLine = 1;
                FileStream inFile = null;
                FileStream lineAsmFile = null;
                StreamWriter outFile = null;
                try 
                {
					// The listing is opened with default sharing and the source file with shared
					// read and write access. If either open fails, the catch closes whatever did
					// open and tells the user the file is in use.
					inFile      = new FileStream(AsmWokeFile,System.IO.FileMode.Open);
					lineAsmFile  = new FileStream(LabelWork,System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
    				stWorkArray = AsmWokeFile.Split('.');
        			outFile = new StreamWriter(stWorkArray[0] + stFileTemp_imm, false, System.Text.Encoding.Default);
                    outFile.WriteLine("; Debug Moniter Assembly List");
                    outFile.WriteLine("; Date: " + System.DateTime.Now);

                    //********************************
                    //** 原始ファイルを開く
                    //********************************
                    while (iArrayCount > i)
                    {

                        readLine = DBMparentForm.LineRead(inFile, OUTLINELENGTH);
                        readLinebuffer = readLine;					

                        //*** ﾌｧｲﾙの終わりチェック ***
                        if(readLinebuffer == "\0")
                        {
                            break;
					    }

                        //** データセクション以降は関係ないのでスルーさせる
                        //** データセクション以降は/Dを入れることを止めた
                        //** ただし先頭行はハンマするのでチェック続行
                        //** KariKSTART:                             ; basic block(1) head,
                        stWorkArray = System.Text.RegularExpressions.Regex.Split(readLinebuffer, LF_sectionLine);
                        if (stWorkArray.Length == 2)
                        {
                            stWorkArray[1] = (stWorkArray[1].Replace('\t', ' ')).Trim();
                            stWorkArray = System.Text.RegularExpressions.Regex.Split(stWorkArray[1], LF_debug_line);
                            if ((stWorkArray.Length == 2) && (stWorkArray[0] == "") && (stWorkArray[1] == ""))
                            {
                                break;
                            }
                        }

                        //************************
                        //* アセンブラーは以下完成済
                        //************************

                        //** 最後から2行目にある"Basick Block i\"の時は終了させる                        
                        if(SourceAsmExtension != Filtyp && IsEndAddress(i, ulNextAddress) == true)
                        {
                            if(IsLastCommentLine(readLinebuffer) == false)
                            {
                                break;
                            }
                            addressColumn = "";

                            //** アドレスを1桁に編集
                            addressColumn = AddRearColumn(addressColumn, iAddrZero, " ");
    	    
                            machineCodeColumn = "";
                            machineCodeColumn = AddRearColumn(machineCodeColumn, iMachineCodeLength_imm, " ");

                            //** 行番号を入れて、５桁に編集
                            modifyLine = MakeLineNo(pointLine) + " ";
                            //*** コマンド後行コメントのための処理
                            if(IsLastCommentLine(readLinebuffer) == true)
                            {
                                TokenArray = readLinebuffer.Split(':');
                                NoTextCountLine = ushort.Parse(TokenArray[1]);

                                //*** ソース行数カウント値まで、データを読み捨てる ***
                                do
                                {
                                    readLinebuffer = DBMparentForm.LineRead(lineAsmFile,OUTLINELENGTH);
                                    lineCount++;
                                }
                                while (lineCount < NoTextCountLine);

                                //*** コメント後行置き換え作戦 ***
                                readLinebuffer = ";# " + TokenArray[1] + ": " + RemakeSourceLine(readLinebuffer);
                            }
	    
	                        outputLine = addressColumn + machineCodeColumn + modifyLine + readLinebuffer;
	                        outFile.WriteLine(outputLine);

                            break;
                        }

                        // The trimmed copy is used only for the blank-line test; the untrimmed
                        // line is what gets written.
                        outputLine = readLinebuffer.Replace('\t', ' ');
                        outputLine = outputLine.Trim();

                        //****
                        if(outputLine == "")
                        {
                            addressColumn = "";
                            addressColumn = AddRearColumn(addressColumn, iAddrZero, " ");

                            machineCodeColumn = "";
                            machineCodeColumn = AddRearColumn(machineCodeColumn, iMachineCodeLength_imm, " ");

                            modifyLine = MakeLineNo(pointLine) + " ";
                        }
                        //** コメント行のﾁｪｯｸ
                        else if(IsCommentLine(readLinebuffer) == true )
                        {
                            addressColumn = "";
                            addressColumn = AddRearColumn(addressColumn, iAddrZero, " ");

                            machineCodeColumn = "";
                            machineCodeColumn = AddRearColumn(machineCodeColumn, iMachineCodeLength_imm, " ");
                            modifyLine = MakeLineNo(pointLine) + " ";

                            //*** コマンド後行コメントのための処理
                            if(IsLastCommentLine(readLinebuffer) == true)
                            {
                                TokenArray = readLinebuffer.Split(':');
                                NoTextCountLine = ushort.Parse(TokenArray[1]);
                                //*** ソース行数カウント値まで、データを読み捨てる ***
                                do
                                {
                                    readLinebuffer = DBMparentForm.LineRead(lineAsmFile,OUTLINELENGTH);
                                    lineCount++;
                                }
                                while (lineCount < NoTextCountLine);
		        
                                //*** コメント後行置き換え作戦 ***
                                readLinebuffer = ";# " + NoTextCountLine.ToString() + ": " + RemakeSourceLine(readLinebuffer);
                            }
                            else
                            {
                                TokenArray = System.Text.RegularExpressions.Regex.Split(readLinebuffer, ";# basic block");
                                TokenArray[0] = (TokenArray[0].Replace('\t', ' ')).Trim();
                                if(TokenArray[0] == "")
                                {
                                    modifyLine = "";
                                }
                            }
                        }
                        //** 'LABEL' ﾁｪｯｸ L0002:
                        else if(isLabelLine(readLinebuffer) == true )
                        {
                            bActLabel = false;
                            TokenArray = System.Text.RegularExpressions.Regex.Split(readLinebuffer, ".LM");
                            if (TokenArray[0] == "")
                            {
                                bActLabel = true;
                            }
                            TokenArray = System.Text.RegularExpressions.Regex.Split(readLinebuffer, ".LF");
                            if (TokenArray[0] == "")
                            {
                                bActLabel = true;
                            }
                            TokenArray = System.Text.RegularExpressions.Regex.Split(readLinebuffer, ".LB");
                            if (TokenArray[0] == "")
                            {
                                bActLabel = true;
                            }

                            if (bActLabel)
                            {
                                modifyLine = "";
                                outPutLine--;
                            }
                            else
                            {
        				        TokenArray = readLinebuffer.Split(':');
                                TokenArray[0] = (TokenArray[0].Replace('\t', ' ')).Trim();
        				        try
        				        {
        					        addressColumn = SelctionHash[TokenArray[0]].ToString();
        				        }
        				        catch
        				        {
            					    addressColumn = MakeAddress(i);
        				        }

                                addressColumn = addressColumn + " ";
                                machineCodeColumn = "";
                                machineCodeColumn = AddRearColumn(machineCodeColumn, iMachineCodeLength_imm, " ");
                                modifyLine = MakeLineNo(pointLine) + " ";
                            }
                        }
                        //***** ﾆｨﾓﾆｯｸ命令ﾁｪｯｸ(i番目のARRAYで確認) *****
                        else if(IsMnemonicLine(readLinebuffer, i) == true )
                        {
                            addressColumn = MakeAddress(i) + " ";
                            machineCodeColumn = MakeMachineCode(i);
                            modifyLine = MakeLineNo(pointLine) + " ";
                            stWorkArray = machineCodeColumn.Split(',');
                            machineCodeColumn = stWorkArray[0];
                            i++;

                            addressColumn = addressColumn.ToLower();
                            // The table row comes from the ",row" suffix of MakeMachineCode and
                            // selects this instruction's macro number.
                            stSearch = addressColumn.Trim() + ",t," + addressColumn.Trim() + "," + globalLabel + "," + AsmWokeFile + "," + pointLine.ToString() + "," + outtemp + "," + iMacroNoArray[Int16.Parse(stWorkArray[1])].ToString();
                            MergeAddrArray.Add(stSearch);
                        }
                        //***** ｺﾝﾄﾛｰﾙ命令ﾁｪｯｸ*****
                        else if(IsControlLine(readLinebuffer) == true)
                        {
                            addressColumn = "";
                            addressColumn = AddRearColumn(addressColumn, iAddrZero, " ");

                            machineCodeColumn = "";
                            machineCodeColumn = AddRearColumn(machineCodeColumn, iMachineCodeLength_imm, " ");

                            modifyLine = MakeLineNo(pointLine) + " ";
                        }

                        // A line that matches none of the branches above keeps the column values
                        // and modifyLine from the previous line, and any line is written only
                        // while modifyLine is non-empty. pointLine counts written lines, so
                        // numbers stay consecutive in the output.
                        if(modifyLine != "")
                        {
                            addressColumn = addressColumn.ToUpper();
                            outputLine = addressColumn + machineCodeColumn + modifyLine + readLinebuffer;
                            outFile.WriteLine(outputLine);
                            pointLine++;    
                            outPutLine++;
                        }
                    }
                    inFile.Close();
                    lineAsmFile.Close();
                    outFile.Close();
                }
                catch
                {
                    if (inFile != null) inFile.Close();
                    if (lineAsmFile != null) lineAsmFile.Close();
                    if (outFile != null) outFile.Close();
        			MessageBox.Show(LabelWork+ "を使用しています。\n閉じて再度\"コンパイル&ダウンロード\"をするか\n\"アッセンブルリスト生成\"" + "をして下さい。", "Debug Monitor",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            return bJob;
        }

        /// <summary>
        /// Drops leading bytes at or below 0x20 (spaces, tabs and control codes) from the encoded
        /// line, e.g. "\t  x = 1;" becomes "x = 1;"; a line made only of such bytes becomes empty.
        /// </summary>
        private string RemakeSourceLine(string argBuff)
        {
            byte[] ByteData;
            byte[] ByteData2;

            string stBuff = argBuff;
            int iCount = 0;
            int iCount2 = 0;

            ByteData2 = Encoding.Default.GetBytes(stBuff);
            for (iCount = 0; iCount < ByteData2.Length; iCount++)
            {
                if (ByteData2[iCount] > 0x20)
                {
                    break;
                }
            }

            iCount2 = ByteData2.Length - iCount;
            ByteData = new byte[iCount2];
            Array.Copy(ByteData2, iCount, ByteData, 0, iCount2);
            stBuff = Encoding.Default.GetString(ByteData);
            return stBuff;
        }

        /// <summary>
        /// True when the line contains ";#", the text after it contains '/', and the part after the
        /// last '/' has a ':' followed by a number that short.Parse accepts. For example, ";#
        /// x/main.c:44" yields "main.c" and "44".
        /// </summary>
        private bool IsLastCommentLine(string data)
        {
            string[] tokenarray;
            bool bact = false;

            tokenarray = System.Text.RegularExpressions.Regex.Split(data, ";#");
            if(tokenarray.Length != 1)
            {
                tokenarray = tokenarray[1].Split('/');
                if(tokenarray.Length != 1)
                {
                    //STR_50:  .SDATA2 /* "LABEL"         */
                    //LF_SRCLINE_44: ;
                    tokenarray = tokenarray[tokenarray.Length - 1].Split(':');
                    try 
                    {
                        short.Parse(tokenarray[1]);
                        bact = true;
                    }
                    catch
                    {
                    }
                }
            }
            return bact;
        }

        /// <summary>
        /// True when the decoded instruction at index starts at or beyond the next module's start,
        /// e.g. next start 0x1200 and an instruction at 0x1200.
        /// </summary>
        private bool IsEndAddress(int index, ulong ulNextAddress)
        {
            string[] stWork;
            ulong ulInstructionAddress = 0;
            bool bAct = false;

            stWork = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            ulInstructionAddress = ulong.Parse(stWork[1]);
            if(ulNextAddress <= ulInstructionAddress)
            {
                bAct = true;
            }
            return bAct;

        }

        /// <summary>
        /// Parses the hex module start and looks it up among the decoded addresses; a negative
        /// result means no instruction begins exactly there.
        /// </summary>
        private int MnemonicIndexDecision(string stAddress)
        {
    		int iMnemonicIndex = 0;
    		ulong ulWork = 0;
    		ulWork = Convert.ToUInt64(stAddress,16);
    		iMnemonicIndex = Array.BinarySearch(DBMparentForm.BinSearchMnemoAddress,ulWork);
            return iMnemonicIndex;		
        }
        
        //*****************************
        //* IsMnemonicLine
        //*****************************
        private bool IsMnemonicLine(string buff, int index)
        {
            string[] stWorkArray;
            int count    = 0;
            int iTokenIndex = 0;
            int iMnemonicDecide = 0;
            string strtoken = "";
            bool bMatched = false;
            string strtokenBef = "";

            stWorkArray = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            iMnemonicDecide = short.Parse(stWorkArray[0]);
            ulong.Parse(stWorkArray[1]);
            count = int.Parse(stWorkArray[2]);
    		
            //**** アドレスの合致情報を1行読んでもらう ****
            //**** 原始ファイルから1行持ち込む
            
    		iTokenIndex = iMnemonicArray[iMnemonicDecide];
            strtoken = MCUMnemonicArray[iTokenIndex].ToString().ToLower();

            strtokenBef = strtoken;
            count = buff.IndexOf(strtoken);
            if (count > -1)
            {
                bMatched = true;
            }
            else
            {
                iTokenIndex = iSubMnemonicArray[iMnemonicDecide];
                strtoken = MCUMnemonicArray[iTokenIndex].ToString().ToLower();
                count = buff.IndexOf(strtoken);
                if (count > -1)
                {
                    bMatched = true;
                }
                else if (strtokenBef == "bra")
                {
                    count = buff.IndexOf("jmp");
                    if (count > -1)
                    {
                        bMatched = true;
                    }
                }
            }

            return bMatched;
        }

        /// <summary>
        /// Accepts "name:" with nothing after the colon, or "name:" followed only by a comment.
        /// Text after the first colon that starts with a digit, or that holds other code, is
        /// rejected. For an accepted line the raw text before the colon, e.g. "L0002", becomes
        /// globalLabel.
        /// </summary>
        private bool isLabelLine(string buff)
        {
            string[] tokenarray;
            byte[] serchbytes;
            bool bact = false;

            tokenarray = buff.Split(':');
            if(tokenarray.Length != 1)
            {
                if(tokenarray[1] != "")
                {
                    serchbytes = Encoding.Default.GetBytes(tokenarray[1]);
                    if(serchbytes[0] >= (byte)'0' && serchbytes[0] <= (byte)'9')
                    {
                        bact = false;
                    }
                    else
                    {
                        if(IsCommentLine(tokenarray[1]) == true)
                        {
                            bact = true;
                        }
                    }
                }
                else
                {
                    if(tokenarray[0] != "")
                    {
                        bact = true;
                    }
                }
            }

            if(bact == true)
            {
                globalLabel =  tokenarray[0];
            }
            return bact;
        }

        /// <summary>
        /// True when the line contains ';' and only spaces or tabs come before the first one; e.g.
        /// "\t; note" is true and "mov r0,r1 ; note" is false.
        /// </summary>
        private bool IsCommentLine(string buff)
        {
            string[] comline;
            bool bact = false;

            comline = buff.Split(';');
            if(comline.Length != 1)
            {
                bact = true;
                if(comline[0] != "")
                {
                    comline[0] = comline[0].Replace('\t', ' ');
                    comline[0] = comline[0].Trim();
                    if(comline[0] != "")
                    {
                        bact = false;
                    }
                }
            }
            return bact;
        }    

        /// <summary>
        /// Treats a line as a directive when the text after its first '.' is non-empty, unless the
        /// first word of that text is byte, word, long or ascii. For example, "\t.section .text" is
        /// a directive and "\t.byte 1" is not.
        /// </summary>
        private bool IsControlLine(string buff)
        {    
            string[] stWorkArray;
            string buffer;
            bool IsControlLines;

            IsControlLines = false;
            buffer = buff;
            stWorkArray = buffer.Split('.');

            if(stWorkArray.Length != 1)
            {
                if(stWorkArray[1] != "")
                {
                    IsControlLines = true;

                    stWorkArray[1] = stWorkArray[1].Replace('\t', ' ');
                    stWorkArray = stWorkArray[1].Split(' ');

                    if( stWorkArray[0].CompareTo("byte") == 0)
                    {
                        IsControlLines = false;
                    }
                    if( stWorkArray[0].CompareTo("word") == 0)
                    {
                        IsControlLines = false;
                    }
                    if( stWorkArray[0].CompareTo("long") == 0)
                    {
                        IsControlLines = false;
                    }
                    if( stWorkArray[0].CompareTo("ascii") == 0)
                    {
                        IsControlLines = false;
                    }
                }
            }
            return IsControlLines;
        }    

		/// <summary>
		/// Formats the decimal address of decoded entry index as upper-case hex, zero-padded to
		/// iAddressLength*2 digits, e.g. 4096 with length 4 gives "00001000"; longer values are not
		/// cut.
		/// </summary>
		private string MakeAddress(int index)
        {
            string[] stWorkArray;
            string stAddress = "";
            int iAddressLength = 0;
            ulong ulWork;

            stWorkArray = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            ulWork = ulong.Parse(stWorkArray[1]);

    		stAddress = ulWork.ToString("X"); 
            iAddressLength = DBMparentForm.iAddressLength << 1;
            stAddress = AddForeColumn(stAddress, iAddressLength, "0");
            stAddress = stAddress.ToUpper();
            return stAddress;
        }
    	
        /// <summary>
        /// Returns the instruction's bytes as hex text padded to the column width, plus ",row". For
        /// example, bytes 0x0D 0x01 in row 5 give "0D01" followed by 17 spaces and ",5", and the
        /// caller splits off the row.
        /// </summary>
        private string MakeMachineCode(int index)
    	{
            byte[] bData;
            string[] stWorkArray;

            int iTableRow = 0;
            int iMnemonicCodeCount = 0;
            int iSetMnemonic = 0;
            string sData = "";
            int iWorkIndex;

            stWorkArray = DBMparentForm.arrayMnemonicAddrInfo[index].ToString().Split(',');
            iTableRow = short.Parse(stWorkArray[0].ToString());
            ulong ulWork = ulong.Parse(stWorkArray[1]);
            iSetMnemonic = int.Parse(stWorkArray[2]);

            bData = new byte[iMachineBytesArray[iTableRow] << 1];
            iWorkIndex = 0;

            iMnemonicCodeCount = 0;
            for (iMnemonicCodeCount = 0; iMnemonicCodeCount < iMachineBytesArray[iTableRow]; iMnemonicCodeCount++)
            {
                bData[iWorkIndex] = BinToHex((byte)(DBMparentForm.MnemonicByteArray[iSetMnemonic] >> 4));
                iWorkIndex++;
                bData[iWorkIndex] = BinToHex((byte)(DBMparentForm.MnemonicByteArray[iSetMnemonic] & 0x0f));
                iWorkIndex++;
                iSetMnemonic++;
            }

            sData = Encoding.Default.GetString(bData);
            sData = AddRearColumn(sData, iMachineCodeLength_imm, " ");
            sData = sData + "," + iTableRow.ToString();
        
            return sData;
        }

        //** 16進数を使って表示をさせる
        public byte BinToHex(byte data)
        {
            byte work = 0;

            if(data < 10)
            {
                work = (byte)(0x30 + data);
            }
            else
            {
                work = (byte)(0x40 + data - 9);
            }
            return work;
        }
    
		private string MakeLineNo(int line)
        {
            string stLine = "";
    
    		stLine = line.ToString();
    		stLine = AddForeColumn(stLine, iLineNoLength_imm, " ");
            return stLine;
        }
    
		/// <summary>
		/// Left-pads with the filler until the string reaches length; a string already that long or
		/// longer is returned unchanged.
		/// </summary>
		private string AddForeColumn(string data, int length, string buries)
        {
            string newData = data;
            int iIndex= 0;
            int iCount = 0;
    
            iCount = length - data.Length;
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                newData = buries + newData;
            }
            return newData;
        }
    
		/// <summary>
		/// Right-pads with the filler until the string reaches length; when the string is already
		/// at least that long the count is zero or negative, and nothing is added.
		/// </summary>
		private string AddRearColumn(string data, int length, string buries)
        {
            string newData = data;
            int iIndex = 0;
            int iCount = 0;
    
            iCount = length - data.Length;
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                newData = newData + buries;
            }
            return newData;
        }

        /// <summary>
        /// Scans strctTextA2L linearly for an exact address-text match and returns that entry's
        /// label, or an empty string when none matches.
        /// </summary>
        private string SearchAddress(string stAddress)
        {
            string dispBuf = "";
            int iWorkIndex = 0;
            int iCount = DBMparentForm.strctTextA2L.Length;
    
            for (iWorkIndex = 0; iWorkIndex < iCount; iWorkIndex++)
            {
                if (DBMparentForm.strctTextA2L[iWorkIndex].stAddrerss.CompareTo(stAddress) == 0)
                {
                    dispBuf = DBMparentForm.strctTextA2L[iWorkIndex].stLabel;
                    break;
                }
            }
            return dispBuf;
        }

		#endregion

          #region "プログラムを解析する専用"
        
        /// <summary>
        /// H8情報取得
        /// </summary>
        /// <param name="stFile"></param>
        public void GetMCUInstructionInfo(string stFile)
        {
            string[] stWork;
            int iInstructionCount = 0;
            int iWorkIndex = 0;

            //**** Instructionﾌｧｲﾙを取りこみ         1 ****
            MCUInstructionArray = new ArrayList();

            try
            {
                StreamReader sr = new StreamReader(stFile, Encoding.Default);  
                sr.ReadLine(); //最初の行飛ばし
                while(sr.Peek() > -1) 	        // ストリームの終了探索
                {
                    MCUInstructionArray.Add(sr.ReadLine()); 	// 1行ずつ取り込む
                }
                sr.Close();
                //------------------
    		    iInstructionCount = MCUInstructionArray.Count;
                iMnemonicArray = new int[iInstructionCount];
                iByteSizeArray = new int[iInstructionCount];
                iSousOperationArray = new int[iInstructionCount];
                iDistOperationArray = new int[iInstructionCount];
                iMachineCode1Array = new int[iInstructionCount];
                ulMaskPatternArray = new ulong[iInstructionCount];
                iMaskBytesArray = new int[iInstructionCount];
                ulMachinePatternArray = new ulong[iInstructionCount];
                iMachineBytesArray = new int[iInstructionCount];
                iSubMnemonicArray = new int[iInstructionCount];
                iMacroNoArray = new int[iInstructionCount];

                // Field order per line: mnemonic index, byte size, source and destination
                // operations, first byte, mask, mask byte count, pattern, instruction byte count,
                // sub-mnemonic index and macro number.
                for (iWorkIndex = 0; iWorkIndex < iInstructionCount; iWorkIndex++)
                {
                    stWork = MCUInstructionArray[iWorkIndex].ToString().Split(',');
                    iMnemonicArray[iWorkIndex] = int.Parse(stWork[0]);
                    iByteSizeArray[iWorkIndex] = int.Parse(stWork[1]);
                    iSousOperationArray[iWorkIndex] = int.Parse(stWork[2]);
                    iDistOperationArray[iWorkIndex] = int.Parse(stWork[3]);
                    iMachineCode1Array[iWorkIndex] = int.Parse(stWork[4]);
                    ulMaskPatternArray[iWorkIndex] = ulong.Parse(stWork[5]);
                    iMaskBytesArray[iWorkIndex] = int.Parse(stWork[6]);
                    ulMachinePatternArray[iWorkIndex] = ulong.Parse(stWork[7]);
                    iMachineBytesArray[iWorkIndex] = int.Parse(stWork[8]);
                    iSubMnemonicArray[iWorkIndex] = int.Parse(stWork[9]);
                    iMacroNoArray[iWorkIndex] = int.Parse(stWork[10]);
                }
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です", "Debug Monitor",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }



        /// <summary>
        /// H8Mnemonic情報取得
        /// </summary>
        /// <param name="stFile"></param>
        public void GetMCUMnemonicInfo(string stFile)
        {
            MCUMnemonicArray = new ArrayList();
            try
            {
                StreamReader sr = new StreamReader(stFile, Encoding.Default);
                sr.ReadLine(); //最初の行飛ばし
                while(sr.Peek() > -1) 	        // ストリームの終了探索
                {
                    MCUMnemonicArray.Add(sr.ReadLine()); 	// 1行ずつ取り込む
                }
                sr.Close();
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// H8 Byt情報取得
        /// </summary>
        /// <param name="stFile"></param>
        public void GetMCUByteSizeInfo(string stFile)
        {
            MCUByteSizeArray = new ArrayList();
            try
            {
                StreamReader sr = new StreamReader(stFile, Encoding.Default);
                sr.ReadLine(); //最初の行飛ばし
                while(sr.Peek() > -1) 	        // ストリームの終了探索
                {
                    MCUByteSizeArray.Add(sr.ReadLine()); 	// 1行ずつ取り込む
                }
                sr.Close();
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です", "Debug Monitor",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// H8オープレーション情報取得
        /// </summary>
        /// <param name="stFile"></param>
        public void GetMCUOperationInfo(string stFile)
        {
            MCUOperationArray = new ArrayList();
            try
            {
                StreamReader sr = new StreamReader(stFile, Encoding.Default);
                sr.ReadLine(); //最初の行飛ばし
                while(sr.Peek() > -1) 	        // ストリームの終了探索
                {
                    MCUOperationArray.Add(sr.ReadLine()); 	// 1行ずつ取り込む
                }
                sr.Close();
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です", "Debug Monitor",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// SFR情報取得
        /// </summary>
        /// <param name="stFile"></param>
        public void GetSFRInfo(string stFile)
        {
            ArrayList sfrArray = new ArrayList();
            try
            {
                StreamReader sr = new StreamReader(stFile, Encoding.Default);
                sr.ReadLine(); //最初の行飛ばし
                while(sr.Peek() > -1) 	        // ストリームの終了探索
                {
                    sfrArray.Add(sr.ReadLine()); 	// 1行ずつ取り込む
                }
                sr.Close();
                DBMparentForm.SaveSFR(sfrArray);
            }
            catch
            {
                MessageBox.Show(stFile + "が無いかファイルが異常です", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        /// <summary>
        /// RegisterName情報取得
        /// </summary>
        /// <param name="regFile"></param>
        public void GetRegisterInfo(string regFile)
        {
            string readLine = "";
            string outMessage = "";
            ArrayList InfoArrayList = new ArrayList();
    		
            try
            {
                StreamReader sr = new StreamReader(regFile, Encoding.Default);
                readLine = sr.ReadLine();

                while(sr.Peek() != -1) 	        // ストリームの終了探索
                {
                    readLine = sr.ReadLine(); 	// 1行ずつ取り込む
		            outMessage = InitRegType(readLine);
                    InfoArrayList.Add(readLine + "," + outMessage);
                }
                sr.Close();
                DBMparentForm.SaveRegisterNmaeInfo(InfoArrayList);
            }
            catch
            {
                MessageBox.Show(regFile + "が無いかファイルが異常です", "Debug Monitor",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    
        /// <summary>
        /// Maps the byte count in field 2 to twice as many zero digits for 1, 2, 4 and 8 bytes; any
        /// other count gets "00".
        /// </summary>
        private string InitRegType(string data)
        {
            string[] TokenArray;
            string stZero   = "";
            int iByte;
    
            TokenArray = data.Split(',');
            iByte = short.Parse(TokenArray[2]);

            switch(iByte)
            {
                case 1:
                    stZero = "00";
                    break;
                case 2:
                    stZero = "0000";
                    break;
                case 4:
                    stZero = "00000000";
                    break;
                case 8:
                    stZero = "0000000000000000";
                    break;
                default:
                    stZero = "00";
                    break;
            }
            return stZero;
        }

        /// <summary>
        /// RegisterByteに切り替える
        /// </summary>
        /// <param name="reg_data"></param>
        /// <returns></returns>
        public byte[,] GetRegisterByte(byte[] reg_data)
        {
            byte[,] reg_data2 = new byte[10,4];
            int iIndex = 0;
            int iIndex2 = 0;
            int iOffset = 0;

            //******************
            //** BYTEサイズをここで判断させる
            //********************

            for(iIndex = 0; iIndex < 9; iIndex++)
            {
                for(iIndex2 = 0; iIndex2 < 4; iIndex2++)
                {
                    reg_data2[iIndex, iIndex2] = reg_data[iOffset];
                    iOffset++;
                }
            }
            reg_data2[iIndex, 0] = reg_data[iOffset];
            return reg_data2;
        }

        /// <summary>
        /// レジスタ情報を切り取る
        /// </summary>
        /// <returns></returns>
        public uint[] GetRegisterData(byte[] reg_data)
        {
            byte[] bData = new byte[4];
            uint[] uiData = new uint[11];
            int iIndex = 0;
            int iOffset = 0;
            int iOffset2;

            //******************
            //** BYTEサイズをここで判断させる
            //********************

            for(iIndex = 0; iIndex < 9; iIndex++)
            {
                for(iOffset2 = 3; iOffset2 > -1; iOffset2--)
                {
                    bData[iOffset2] = reg_data[iOffset];
                    iOffset++;
                }
                uiData[iIndex] = BitConverter.ToUInt32(bData, 0); 
            }
            uiData[iIndex] = reg_data[iOffset];
            iIndex++;
            iOffset++;
            uiData[iIndex] = (uint)iOffset;
            return uiData;
        }

        //**************************************
        //* CCRの各フラグを文字に変換する
        //**************************************
        public string SetCCRStatus(string data)
        {
            string message = "";
            char[] workByte = new char[2];

            for (int i = 0; i < 8; i++)
            {
                data.CopyTo(i, workByte, 0, 1);
                if (workByte[0] == '1')
                {
                    message = message + stCCRFlagName[i];
                }
                else
                {
                    message = message + ".";
                }
            }
            return message;
        }

        //*********************************
        //* アドレスのブレークのやり取りを行う
        //*********************************
        /// <summary>
        /// アドレスの合致性チェック
        /// </summary>
        /// <returns></returns>
        public bool RunCommandOP(byte[] Address, byte[] regData, bool bSourceCodeTyep)
        {
            uint[] updata;
            int iIndex = 0;
            bool bAct = true;
            string stLineRef = "";
            string stLineNo = "";
        
            updata = GetRegisterData(regData);
            DBMparentForm.stContinuAddress = Convert.ToString(updata[8], 16);
            // Element 10 is replaced by the low 32 bits of the 8-byte address; ToUInt64 needs at
            // least 8 bytes in Address.
            updata[10] = (uint)BitConverter.ToUInt64(Address, 0); 

            //**** エントリの作業領域を検索し、近似レベルを判断 ****
            if(DBMparentForm.bCompelStopRun == true)
            {
			    // 強制停止は原始ソースでは表示させない
                iIndex = DBMparentForm.IsAgreeAddress(false, updata[8]);
            }
            else
            {
                iIndex = DBMparentForm.IsAgreeAddress(bSourceCodeTyep, updata[8]);
            }

            if(iIndex > -1)
            {
                int intCount = DBMparentForm.iTextA2LLine;
			    DBMparentForm.SetBreakCursor(DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stModule, DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].iLineNo);

                //UpData ＝ レジスタ
                DBMparentForm.stBreakReg = "";

		        //****  関数・行数 ****
			    stLineRef = DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].stModule + ",";
    		    stLineRef += DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].iLineNo.ToString();
    		    DBMparentForm.stBreakReg += " " + DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].stModule;
    		    DBMparentForm.stBreakReg += " " + DBMparentForm.strctTextA2L[DBMparentForm.iBefBreakLineIndex].iLineNo.ToString(); 
			    DBMparentForm.stBreakReg += "\r\n";
                DBMparentForm.stbefBreakAddress = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stAddrerss; 
			    DBMparentForm.stbefFuncName = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stFunc;

			    DBMparentForm.iBefBreakLineIndex = DBMparentForm.iTextA2Lindex;

			    //*********************
			    //** ブレーク確認用
			    //*********************
			    DBMparentForm.stBreakReg += MakeRegString(updata);
			    DBMparentForm.stBreakReg += "  " + DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stModule + " " + DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].iLineNo.ToString();
    		    DBMparentForm.stBreakReg += "\r\n";
			    DBMparentForm.staftBreakAddress = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stAddrerss;
			    DBMparentForm.staftFuncName = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stFunc;  

			    stLineNo = DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].stModule + ",";
    		    stLineNo += DBMparentForm.strctTextA2L[DBMparentForm.iTextA2Lindex].iLineNo.ToString();
			    // A "d," line for the previous position is queued only when it differs from the
			    // current module and line; an "i," line for the current position is always queued.
			    if (stLineRef.CompareTo(stLineNo) != 0)
                {
                    stLineRef = "d," + stLineRef;
                    AddBreakLine(stLineRef);
                }

                stLineNo = "i," + stLineNo;
                AddBreakLine(stLineNo);
            }
            else
            {
                bAct = false;
            }
            return bAct;
        }

        /// <summary>
        /// Queues a cursor line in DBMparentForm.iBefBreakLineInfo and resets the view wait counter
        /// to 0.
        /// </summary>
        private void AddBreakLine(string line)
	    {
    		int iIndex = DBMparentForm.ViewSourceArry.Count;
    		
            DBMparentForm.iBefBreakLineInfo.Add(line);

            DBMparentForm.ibCursorViewWaitCount = 0;
        }

        //***** レジスタ情報を、並びかたを変更し送るする *****
        public string MakeRegString(uint[] regInfo)
        {
    		byte[] stData;
            string dispBuf="";
            string stReg;
            
    		stReg = DBMparentForm.DecimalToHex(regInfo[8], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  PC=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[9], 2);
    		dispBuf += "  CCR=" + stReg + ":";
    		stData = new byte[1];
    		stData[0] = (byte)regInfo[9];
    		stReg = DBMparentForm.CharToBinary(stData);
            dispBuf += SetCCRStatus(stReg);
    		stReg = DBMparentForm.DecimalToHex(regInfo[7], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  SP=" + stReg + "\r\n";

    		stReg = DBMparentForm.DecimalToHex(regInfo[0], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER0=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[1], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER1=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[2], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER2=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[3], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER3=" + stReg + "\r\n";
    		stReg = DBMparentForm.DecimalToHex(regInfo[4], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER4=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[5], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER5=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[6], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER6=" + stReg;
    		stReg = DBMparentForm.DecimalToHex(regInfo[7], (DBMparentForm.iAddressLength << 1));
    		dispBuf += "  ER7=" + stReg + "\r\n";
            return dispBuf;
        }

		/// <summary>
		/// Returns true only when the address starts a decoded instruction whose first two bytes
		/// are not both zero; it returns false when the address is not found.
		/// </summary>
		public bool IsNopAddress(ulong ulAddress)
	    {
    		int iMnemonicIndex = -1;
			string[] stWork;
			int iPosition = 0;
            bool bAct = false;
    		
    		//*** ブレークアドレス(algAdress)をTextAddressの情報から探す
    		iMnemonicIndex = Array.BinarySearch(DBMparentForm.BinSearchMnemoAddress,ulAddress);
    		if (iMnemonicIndex > -1)
    		{
                bAct = true;
        		stWork = DBMparentForm.arrayMnemonicAddrInfo[iMnemonicIndex].ToString().Split(',');
                iPosition = int.Parse(stWork[2]);
		        if (DBMparentForm.MnemonicByteArray[iPosition] == 0 && DBMparentForm.MnemonicByteArray[iPosition + 1] == 0)
                {
                    bAct = false;
                }
            }
            return bAct;
        }

        //****** レジスタを加減データを対応すべきレジスタに足し込む ******
        public ArrayList RemakeRegisterValue(int argIndex, ArrayList RegisterNmaeArray, string argData)
	    {
    		string[] registerFields;
            //**
    		int iRegisterNumber = 0;
    		//
    		ulong ulRegister = 0;
    		ulong ulWork1 = 0; 
    		ulong ulWork2 = 0;
    		string strRegister = "";
    		int iHexDigits;
    		int iWorkIndex = argIndex;

            ArrayList arrayWorkRegister = RegisterNmaeArray;
    		if (iWorkIndex == iPC_imm || iWorkIndex == iCCR_imm)
	    	{
	    		registerFields = arrayWorkRegister[iWorkIndex].ToString().Split(',');
    			ulRegister = Convert.ToUInt64(argData, 16);
                iHexDigits = (Int16.Parse(registerFields[2]) << 1);
                strRegister = DBMparentForm.DecimalToHex(ulRegister, iHexDigits).ToUpper();
                arrayWorkRegister[iWorkIndex] = registerFields[0] + "," + registerFields[1] + "," + registerFields[2]  + "," + strRegister;
    		}
    		else
	    	{
        		if (iWorkIndex == iSP_imm)
	        	{
    		    	iWorkIndex = 7;
    		    }
    		    
    			if (iWorkIndex < 8)
    			{
    				iRegisterNumber = iWorkIndex;
    			}
    			else
    			{
    		    	// Any index of 8 or more edits full register index % 8, e.g. 18 edits ER2. For
    		    	// indexes below 8 the old value cancels out, so argData simply replaces the
    		    	// register.
    		    	iRegisterNumber = iWorkIndex % 8;
    			}

    			registerFields = arrayWorkRegister[iRegisterNumber].ToString().Split(',');
    			ulRegister = Convert.ToUInt64(registerFields[3], 16);
    			iHexDigits = (Int16.Parse(registerFields[2]) << 1);

    			registerFields = arrayWorkRegister[iWorkIndex].ToString().Split(',');
    			ulWork1 = Convert.ToUInt64(registerFields[3], 16);
    			ulWork2 = Convert.ToUInt64(argData, 16);

                if (iWorkIndex > 7 && iWorkIndex < 16)
	    		{
                    ulWork1 = ulWork1 << 16;
                    ulWork2 = ulWork2 << 16;
                }

                if(iWorkIndex > 23 && iWorkIndex < 32)
	    		{
		    	    ulWork1 = ulWork1 << 8;
		    	    ulWork2 = ulWork2 << 8;
                }

                ulRegister = ulRegister - ulWork1 + ulWork2;
	    	
                strRegister = DBMparentForm.DecimalToHex(ulRegister, iHexDigits).ToUpper();
    			registerFields = arrayWorkRegister[iRegisterNumber].ToString().Split(',');
    			arrayWorkRegister[iRegisterNumber] = registerFields[0] + "," + registerFields[1] + "," + registerFields[2] + "," + strRegister;
    		}
            return arrayWorkRegister;
        }

        //****** BaseMemberだけしか入ってない
		//**
		//**: 解析には、i.FUNC_INFO.Struni"アドレス"で
		//**  検索し値を検出する
		//******
		public void MakeOffsetValue(string strOffsetDirectory, ArrayList BaseMember)
        {
    		string[] TokenArray;
    		string sWorkName  = "";
    		string stBaseName = "";
    		string stOffsetLine   = "";
    		string stData   = "";
            ArrayList OtherMember = new ArrayList();
    		int iIndex    = 0;

            if (BaseMember.Count != 0)
            {
                TokenArray = BaseMember[0].ToString().Split(',');
                TokenArray = TokenArray[0].Split('.');
                TokenArray = TokenArray[0].Split('[');
                stBaseName = TokenArray[0];

                StreamReader offSetData = new StreamReader(strOffsetDirectory + "offset.o", Encoding.Default);

                for (iIndex = 0; iIndex < BaseMember.Count; iIndex++)
                {
                    TokenArray = BaseMember[iIndex].ToString().Split(',');
                    TokenArray = TokenArray[0].Split('.');
                    TokenArray = TokenArray[0].Split('[');
                    sWorkName = TokenArray[0];

                    // A new base name closes the current group: array members are renamed, the
                    // file is written, and a new group starts.
                    if (stBaseName != sWorkName)
                    {
                        OtherMember = AddCherMemberArray(OtherMember);

                        OutMemberOffsetData(stBaseName, OtherMember);
                        stBaseName = sWorkName;
                        OtherMember = new ArrayList();
                    }

                    do
                    {
                        stOffsetLine = offSetData.ReadLine();
                        TokenArray = System.Text.RegularExpressions.Regex.Split(stOffsetLine, sWorkName);

                    }
                    while (TokenArray.Length == 1);

                    //*** オフセット情報を取得
                    stData = GetOffsetValue(TokenArray[1]);
                    OtherMember.Add(BaseMember[iIndex] + "," + stData);
                }

                OtherMember = AddCherMemberArray(OtherMember);
                OutMemberOffsetData(stBaseName, OtherMember);
                offSetData.Close();
            }
        }

        /// <summary>
        /// For type 0 or 1 with a dimension other than 1, appends "[dims]" to the name and rebuilds
        /// the line from fields 0 to 5. For example, "arr,0,2,4,x,8" becomes "arr[4],0,2,4,x,8",
        /// and any fields after the sixth are dropped.
        /// </summary>
        private ArrayList AddCherMemberArray(ArrayList argData)
        {
            string[] stWorkArray;
            int iMemberType = 0;
            int iDimensions = 0;
            int index;
            ArrayList arrayData = new ArrayList();

            for (index = 0; index < argData.Count; index++)
            {
                stWorkArray = argData[index].ToString().Split(',');
                iMemberType = short.Parse(stWorkArray[1]); 

                if (iMemberType == 0 | iMemberType == 1)
                {
                    iDimensions = short.Parse(stWorkArray[3]); 

                    if (iDimensions != 1)
                    {
                        stWorkArray[0] = stWorkArray[0] + "[" + stWorkArray[3] + "]";
                        arrayData.Add(stWorkArray[0] + "," + stWorkArray[1] + "," + stWorkArray[2] + "," + stWorkArray[3] + "," + stWorkArray[4] + "," + stWorkArray[5]);
                    }
                    else
                    {
                        arrayData.Add(argData[index].ToString());
                    }
                }
                else
                {
                    arrayData.Add(argData[index].ToString());    
                }
            }
            return arrayData;
        }

        /// <summary>
        /// Overwrites the named .struni file in the debug path with one line per member.
        /// </summary>
        private void OutMemberOffsetData(string trMemberArray, ArrayList MemberData)
        {
            int iIndex = 0;
            StreamWriter fw;
            fw = new StreamWriter(DBMparentForm.stDebugPath + trMemberArray + ".struni", false, Encoding.Default);
            for (iIndex = 0; iIndex < MemberData.Count; iIndex++)
            {
                fw.WriteLine(MemberData[iIndex].ToString());
            }
            fw.Close();
        }

        /// <summary>
        /// Returns the number after '+' in the text before the first comma, e.g. "+12" gives "12";
        /// when that text is empty the offset is "0".
        /// </summary>
        private string GetOffsetValue(string argSource)
        {
            string[] stWorkArray;
            string stValue = "0";

            stWorkArray = argSource.Split(',');
            if (stWorkArray[0] != "")
            {
                stWorkArray = stWorkArray[0].Split('+');
                stValue = stWorkArray[1];

            }
            return stValue;
        }


        #endregion    
    }
}
