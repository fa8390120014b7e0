/*
 * Shared static state and helpers for the debug monitor's parent form. Project paths are set
 * first; the readers then build the source tree, the symbol tables and the linker-script addresses
 * from files under those paths. GetLabelA2L and GetTextA2L fill the arrays that IsAgreeAddress,
 * SetBreakLinePoint and GetTraceWatchIndex search. The value-display and watch-break helpers move
 * numbers between text and target-order bytes through ConvertEndian. Almost every member is public
 * static, so each form that uses this partial class reads and writes one shared copy.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// プロジェクト・シンボル・ブレーク・ウォッチ・トレースの情報と設定
    /// </summary>
    public partial class DBMparentForm
    {
        #region マイコン種別
        // MCUno[0] の値（DBMDownload の MUCNo と同じ並び: H8 = 9, RX = 11）
        public const byte SH2 = 1;
        public const byte M16C = 4;
        public const byte H8S = 9;
        public const byte H85 = 10;
        public const byte RX = 11;
        public const byte SH2F = 13;
        public const byte M64M = 14;
        public const byte M64C = 15;
        public const byte FR = 16;
        public const byte PIC = 17;
        public const byte R8C = 18;
        public const byte V850 = 19;
        public const byte dsPIC = 20;
        /// <summary>
        /// These int aliases carry the same values as H8S and RX, so they can be compared with int
        /// values without a byte cast.
        /// </summary>
        public const int MCU_TYPE_9 = H8S;
        public const int MCU_TYPE_11 = RX;

        /// <summary>
        /// メモリ書込みが区別する機種（GetMCUModelNo()[0] と比べる）
        /// </summary>
        public enum ModelNo : byte
        {
            /// <summary>
            /// k104 takes the value of H8S and S12 the value of RX, so casting MCUno[0] to ModelNo
            /// compares directly with these members.
            /// </summary>
            k104 = H8S,
            S12 = RX,
        }

        /// <summary>
        /// [0] 種別（9 H8, 11 RX）、[1] 品名番号
        /// </summary>
        public static byte[] MCUno = new byte[2];

        /// <summary>
        /// Returns a copy, so changing the returned array leaves MCUno alone; writing MCUno itself
        /// still changes the shared value.
        /// </summary>
        public static byte[] GetMCUModelNo()
        {
            return (byte[])MCUno.Clone();
        }

        /// <summary>
        /// 組込み型名（位置が型番号）。10 struct, 11 union, 12/22 ポインタ, 16 入れ子の構造体
        /// </summary>
        public static readonly string[] stTypedefType_imm = {
            "char", "unsigned char", "short", "int", "unsigned int",
            "unsigned short", "unsigned long", "enum", "float", "double",
            "struct", "union", "*", "long long", "unsigned long long",
            "void", "nest", "signed char", "signed short", "signed int",
            "long", "signed long", "**", "_Bool", "long double",
        };

        /// <summary>
        /// stTypedefType_imm の 1 要素のバイト数（0 = 不明・集合型。double はサイズ欄から取る）
        /// </summary>
        private static readonly int[] iTypedefByte_imm = {
            1, 1, 2, 4, 4,
            2, 4, 4, 4, 0,
            0, 0, 4, 8, 8,
            0, 0, 1, 2, 4,
            4, 4, 4, 1, 8,
        };
        #endregion

        #region プロジェクト・ソース
        /// <summary>
        /// Both names are appended directly to a directory string: the tree file to stDebugPath,
        /// the info file to stDBCurrentDirectory. Those strings must therefore already end with a
        /// path separator.
        /// </summary>
        public const string stTreeSourceFile_imm = "__Soucetree_.debug";
        public const string stDebugInfoFile_imm = "__DebugEnv_.info";

        /// <summary>
        /// stDBCurrentDirectory prefixes the debug-environment, font and colour files. stDebugPath
        /// prefixes the tree, .a2l, .detail and ROM module files. Both stay empty until assigned,
        /// and then the files resolve against the working directory.
        /// </summary>
        public static string stDBCurrentDirectory = "";
        /// <summary>
        /// LinkerScriptName builds stTargetPath + "config\" + stMpuModelType + ".lds". Both fields
        /// must be set before any linker-script reader runs.
        /// </summary>
        public static string stTargetPath = "";
        public static string stTargetFileName = "";
        public static string stDebugPath = "";
        public static string stMCUDataDirNmae = "";
        public static string strTargetInfoPath = "";
        public static string stMpuTypeInfo = "";
        public static string stMCUName = "";
        public static string stMpuModelType = "";
        public static ArrayList stToolInfoArry = new ArrayList();
        public static string[] sourceTreeDirArray = new string[0];
        public static string[,] sourceTreeData = new string[0, 0];
        public static ArrayList RecordSourceNameArray = new ArrayList();
        public static ArrayList RecordSourceDateArray = new ArrayList();
        public static ArrayList SourceUpdatArray = new ArrayList();
        public static bool SourceUpdatastat = false;
        public static string stCExtension = "";
        public static string stAExtension = "";
        public static string stHExtension = "";
        public static string stLExtension = "";
        public static int iCompilStatus = 0;
        /// <summary>
        /// 0xFFFFFFFF means no LibraryROM region was found; GetLIBAddress resets the field to this
        /// value before each scan.
        /// </summary>
        public static uint uiLIB_Top_Address = 0xFFFFFFFF;
        /// <summary>
        /// GetLinkerScriptAddres writes only element [0, 1], and only from a LibraryROM line.
        /// </summary>
        public static string[,] ROM_Array_info = new string[1, 2];
        /// <summary>
        /// Both vector fields receive the ORIGIN value of the matching linker-script line, in the
        /// form GetOrigin returns.
        /// </summary>
        public static string stVectorAddress = "";
        public static string stVariablVectorAddress = "";
        public static string[] strViewSourceModuleName = new string[0];
        public static ArrayList SFRArray = new ArrayList();

        /// <summary>
        /// These accessors return the shared strings as they stand; each is empty until its field
        /// is assigned.
        /// </summary>
        public static string ToDBCurrentDirectory()
        {
            return stDBCurrentDirectory;
        }

        public static string ToDebugDirectory()
        {
            return stDebugPath;
        }

        public static string ToTargetFileName()
        {
            return stTargetFileName;
        }

        public static string ToMpuData()
        {
            return stMpuTypeInfo;
        }

        /// <summary>
        /// ソースツリー（グループ番号・フォルダ・ファイル名の 3 行ずつ）を読む
        /// </summary>
        private static ArrayList ReadTreeFile()
        {
            ArrayList tree = new ArrayList();
            string fileName = stDebugPath + stTreeSourceFile_imm;
            if (File.Exists(fileName))
            {
                using (StreamReader read = new StreamReader(fileName, System.Text.Encoding.Default))
                {
                    string no;
                    // Reading stops at end of file or at the first line that is empty after
                    // trimming, so a blank line ends the tree even if records follow it.
                    while ((no = read.ReadLine()) != null && no.Trim() != "")
                    {
                        // Each record takes the next two lines as folder and file name without
                        // trimming them. If the file ends part-way through a record, the missing
                        // entries are null.
                        tree.Add(new string[] { no.Trim(), read.ReadLine(), read.ReadLine() });
                    }
                }
            }
            return tree;
        }

        /// <summary>
        /// ソースツリーのフォルダ（末尾 \ 付き、グループ番号の位置。空きは null）
        /// </summary>
        public static string[] ToTreeDirData()
        {
            ArrayList tree = ReadTreeFile();
            // max ends as one more than the highest group number. The array gets max + 1 slots,
            // one spare. Example: groups 0 and 2 give max 3 and a length of 4, with dir[1] and
            // dir[3] null. An empty tree gives one null slot.
            int max = 0;
            foreach (string[] item in tree)
            {
                max = Math.Max(max, int.Parse(item[0]) + 1);
            }
            string[] dir = new string[max + 1];
            foreach (string[] item in tree)
            {
                // When a group number appears more than once, the folder from the last record
                // wins. A group field that is not an integer makes int.Parse throw.
                dir[int.Parse(item[0])] = item[1];
            }
            return dir;
        }

        /// <summary>
        /// ソースツリーのファイル名 [グループ, n]（各行の最後は null）
        /// </summary>
        public static string[,] ToTreeFileData()
        {
            ArrayList tree = ReadTreeFile();
            // dir is used only for its length, so both arrays cover the same range of group
            // numbers.
            string[] dir = ToTreeDirData();
            int[] count = new int[dir.Length];
            int max = 0;
            foreach (string[] item in tree)
            {
                // The first pass counts files per group and keeps the largest count as the column
                // size.
                max = Math.Max(max, ++count[int.Parse(item[0])]);
            }
            // One column more than the largest count guarantees a trailing null in every row.
            // Example: group 0 with files a and b and group 2 with file c give [4, 3], with row 0
            // {a, b, null} and row 2 {c, null, null}.
            string[,] file = new string[dir.Length, max + 1];
            // The counters are reset and reused as each group's next free column, so files keep
            // their order in the tree file.
            count = new int[dir.Length];
            foreach (string[] item in tree)
            {
                int no = int.Parse(item[0]);
                file[no, count[no]++] = item[2];
            }
            return file;
        }

        /// <summary>
        /// プロジェクトの全ファイルのフルパス
        /// </summary>
        public static ArrayList MakeSourceFile()
        {
            ArrayList source = new ArrayList();
            foreach (string[] item in ReadTreeFile())
            {
                // The full path is the folder and file name joined with nothing between them, so
                // each folder must already end with a backslash.
                source.Add(item[1] + item[2]);
            }
            return source;
        }

        /// <summary>
        /// ソースファイルの "パス,更新日時" を記録
        /// </summary>
        public static void SaveSourceFileDate()
        {
            // The list is rebuilt from RecordSourceNameArray, so that list must be filled first.
            // Each entry becomes "path,time".
            RecordSourceDateArray = new ArrayList();
            foreach (object name in RecordSourceNameArray)
            {
                // The time uses the current culture's DateTime.ToString format. Any comparison
                // with these strings must use the same culture. For a missing file,
                // GetLastWriteTime returns a fixed early date instead of throwing.
                RecordSourceDateArray.Add(name.ToString() + "," + File.GetLastWriteTime(name.ToString()).ToString());
            }
        }

        /// <summary>
        /// ソースの拡張子（小文字、ドットなし）
        /// </summary>
        public static void GetSourceExtension()
        {
            stCExtension = "c";
            stAExtension = "s";
            stHExtension = "h";
            stLExtension = "lds";
        }

        /// <summary>
        /// Both getters call GetSourceExtension first, so they return the fixed extensions even if
        /// nothing else has set the fields.
        /// </summary>
        public static string GetSourceCExtension()
        {
            GetSourceExtension();
            return stCExtension;
        }

        public static string GetSourceAsmExtension()
        {
            GetSourceExtension();
            return stAExtension;
        }

        /// <summary>
        /// リンカスクリプトの大きさ（数値またはシンボル）を値にする。"0x100", "256", "4K", "1M" または = で定義したシンボル
        /// </summary>
        public static int CalculateSymbolConfirm(string size)
        {
            // Spaces and a trailing ';' are removed before the unit is checked, so linker text
            // such as " 4K; " is accepted.
            size = size.Trim().TrimEnd(';').Trim();
            int scale = 1;
            // A K or M suffix only sets the multiplier; the rest is parsed as hex or decimal.
            // Example: "0x10K" gives 16 * 1024 = 16384.
            if (size.EndsWith("K") || size.EndsWith("k")) { scale = 1024; size = size.Substring(0, size.Length - 1); }
            else if (size.EndsWith("M") || size.EndsWith("m")) { scale = 1024 * 1024; size = size.Substring(0, size.Length - 1); }
            if (size.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                // The digits after 0x are read in base 16. Convert.ToInt32 reads 0x80000000 and
                // above as negative numbers.
                return Convert.ToInt32(size.Substring(2), 16) * scale;
            }
            int value;
            // A plain decimal string is taken as it is. Example: "4K" leaves "4", which gives 4 *
            // 1024 = 4096.
            if (int.TryParse(size, out value))
            {
                return value * scale;
            }
            // シンボルはリンカスクリプトの "symbol = value;" から探す
            foreach (string line in File.ReadAllLines(LinkerScriptName(), System.Text.Encoding.Default))
            {
                // Only lines that split into exactly two parts on '=' are treated as definitions;
                // lines with "==" or several assignments are skipped.
                string[] item = line.Split('=');
                if (item.Length == 2 && item[0].Trim() == size)
                {
                    // The right side is evaluated by the same rules, so a symbol can point to a
                    // number or to another symbol. Example: "__stack_size = 0x400;" gives 1024
                    // times the outer scale.
                    return CalculateSymbolConfirm(item[1]) * scale;
                }
            }
            // Text that is neither a number nor a defined symbol ends in FormatException, with the
            // remaining text as the message.
            throw new FormatException(size);
        }

        private static string LinkerScriptName()
        {
            return stTargetPath + @"config\" + stMpuModelType + ".lds";
        }

        /// <summary>
        /// リンカスクリプトから固定・可変ベクタのアドレス（8 桁の 16 進）と ROM ライブラリの先頭を読む
        /// </summary>
        public static void GetLinkerScriptAddres()
        {
            // Each line with an ORIGIN assignment is checked against the region names. A later
            // matching line overwrites an earlier one.
            foreach (string line in File.ReadAllLines(LinkerScriptName(), System.Text.Encoding.Default))
            {
                string origin = GetOrigin(line);
                if (origin == null) continue;
                // FIXEDVECT is tested before VECT because "FIXEDVECT" also contains "VECT". In the
                // reverse order, the fixed vector line would fill the variable vector field.
                if (line.Contains("FIXEDVECT")) stVectorAddress = origin;
                else if (line.Contains("VECT")) stVariablVectorAddress = origin;
                else if (line.Contains("LibraryROM")) ROM_Array_info[0, 1] = origin;
            }
        }

        /// <summary>
        /// MEMORY 行の ORIGIN の値（8 桁の 16 進）。無ければ null
        /// </summary>
        private static string GetOrigin(string line)
        {
            int index = line.IndexOf("ORIGIN");
            // ORIGIN(name) の参照（"_stack = ORIGIN(userstack);"）は MEMORY 行ではない
            if (index == -1 || !line.Substring(index).Contains("=")) return null;
            // The value is the text between the first '=' after ORIGIN and the next comma.
            // Example: "ORIGIN = 0x1000, LENGTH = 0x400" splits to " 0x1000, LENGTH ", then to "
            // 0x1000", then trims to "0x1000".
            string value = line.Substring(index).Split('=')[1].Split(',')[0].Trim();
            // The prefix is removed case-insensitively, and the digits are upper-cased and handed
            // to AddStringForeZero with width 8. In the example this gives the digits "1000".
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) value = value.Substring(2);
            return AddStringForeZero(value.ToUpper(), 8);
        }

        /// <summary>
        /// ROM ライブラリの先頭アドレス（LibraryROM の ORIGIN）を uiLIB_Top_Address に設定。無ければ 0xFFFFFFFF
        /// </summary>
        public void GetLIBAddress()
        {
            // The reset comes before the scan, so a script with no LibraryROM line leaves the "not
            // found" value instead of a stale address.
            uiLIB_Top_Address = 0xFFFFFFFF;
            foreach (string line in File.ReadAllLines(LinkerScriptName(), System.Text.Encoding.Default))
            {
                if (line.Contains("LibraryROM") && GetOrigin(line) != null)
                {
                    // When several LibraryROM lines carry ORIGIN, the last one wins. The hex
                    // string from GetOrigin is parsed in base 16 as an unsigned value.
                    uiLIB_Top_Address = Convert.ToUInt32(GetOrigin(line), 16);
                }
            }
        }

        private const string stRomModuleFile_imm = "__RomModule_.info";

        /// <summary>
        /// "フラグ,パス" の ROM モジュール指定を読む
        /// </summary>
        public void GetRomModuleName(ref ArrayList module)
        {
            // The caller's list is always replaced, even when the file is missing. Lines are kept
            // unparsed, and only blank ones are dropped.
            module = new ArrayList();
            string fileName = stDebugPath + stRomModuleFile_imm;
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName, System.Text.Encoding.Default))
                {
                    if (line.Trim() != "") module.Add(line);
                }
            }
        }

        /// <summary>
        /// ROM ライブラリにするモジュールが指定されているとき true
        /// </summary>
        public bool IsLibraryDesignation()
        {
            ArrayList module = null;
            GetRomModuleName(ref module);
            foreach (object item in module)
            {
                // Only a first field that is exactly "1", with no spaces, counts. Example:
                // "1,C:\src\a.c" returns true; " 1,..." and "0,..." do not.
                if (item.ToString().Split(',')[0] == "1") return true;
            }
            return false;
        }

        public static void SaveSFR(ArrayList sfr)
        {
            // Only the reference is stored, so later changes the caller makes to the list are seen
            // through GetSFR.
            SFRArray = sfr;
        }

        public static ArrayList GetSFR()
        {
            return SFRArray;
        }
        #endregion

        #region シンボル
        /// <summary>
        /// データラベル（__bss_label_.a2l）
        /// </summary>
        public struct LabelA2LStrct
        {
            /// <summary>
            /// GetLabelA2L fills these fields from .a2l columns: 0 address (lower-cased), 2 label,
            /// 8 type, 9 length, 10 element bytes, 11, 12, and every column from 13 on joined with
            /// tabs.
            /// </summary>
            public string stAddrerss;
            public string stLabel;
            public string stArrangement;
            public string stMemberPar;
            public string stStructName;
            public int iLength;
            public int iElementByte;
            public int iDataType;
            /// <summary>
            /// GetLabelA2L allocates bValue as iLength zero bytes, ready to hold the value read
            /// from the target.
            /// </summary>
            public byte[] bValue;
        }

        /// <summary>
        /// ソース行とアドレス（__usertext_.a2l）
        /// </summary>
        public struct TextA2LStrct
        {
            /// <summary>
            /// GetTextA2L fills these fields from columns 0 address (lower-cased), 3 label and
            /// function, 4 module, 5 line, 6 source type and 7 macro number. A source type of "c"
            /// marks a C line; any other value is treated as assembler.
            /// </summary>
            public string stAddrerss;
            public string stLabel;
            public string stModule;
            public string stFunc;
            public string stSourceType;
            public int iLineNo;
            public short shMacroNo;
        }

        public static LabelA2LStrct[] strctLabelA2L = new LabelA2LStrct[0];
        public static TextA2LStrct[] strctTextA2L = new TextA2LStrct[0];
        /// <summary>
        /// Equals strctTextA2L.Length after GetTextA2L.
        /// </summary>
        public static int iTextA2LCount = 0;
        /// <summary>
        /// Holds the last result of IsAgreeAddress, or -1 when that call found no row.
        /// </summary>
        public static int iTextA2Lindex = -1;
        public static int iTextA2LLine = 0;
        /// <summary>
        /// These three arrays run in parallel, sorted by ascending address: for each address, the
        /// row in strctTextA2L of its C line and of its assembler line.
        /// </summary>
        public static ulong[] iSourceAddress = new ulong[0];
        public static int[] iCSourceIndex = new int[0];
        public static int[] iASourceIndex = new int[0];
        public static string[] strStructUnionFileName = new string[0];
        public static byte[] MnemonicByteArray = new byte[0];
        public static byte[] libraryMnemonicByteArray = new byte[0];
        public static ArrayList arrayMnemonicAddrInfo = new ArrayList();
        public static ulong[] BinSearchMnemoAddress = new ulong[0];
        public static string stTextStartAddress = "";
        public static string stTextEndAddress = "";
        public static ulong ulTextStartAddress = 0;
        public static ulong ulTextEndAddress = 0;
        public static ulong ulTextStepAddress = 0;

        private static string[] ReadA2L(string name)
        {
            string fileName = stDebugPath + name;
            // A missing file gives an empty array, so the loaders produce empty tables instead of
            // throwing.
            return File.Exists(fileName) ? File.ReadAllLines(fileName, System.Text.Encoding.Default) : new string[0];
        }

        /// <summary>
        /// データラベルをアドレス順に読む
        /// </summary>
        public static void GetLabelA2L()
        {
            ArrayList label = new ArrayList();
            foreach (string line in ReadA2L("__bss_label_.a2l"))
            {
                string[] item = line.Split(',');
                // Rows with fewer than 13 fields are skipped. A malformed number in a kept row
                // makes int.Parse throw and stops the whole load.
                if (item.Length < 13) continue;
                LabelA2LStrct data = new LabelA2LStrct();
                data.stAddrerss = item[0].ToLower();
                data.stLabel = item[2];
                data.iDataType = int.Parse(item[8]);
                data.iLength = int.Parse(item[9]);
                data.iElementByte = int.Parse(item[10]);
                data.stArrangement = item[11];
                data.stStructName = item[12];
                // With exactly 13 fields the join count is 0, so stMemberPar becomes an empty
                // string.
                data.stMemberPar = string.Join("\t", item, 13, item.Length - 13);
                data.bValue = new byte[data.iLength];
                label.Add(data);
            }
            strctLabelA2L = (LabelA2LStrct[])label.ToArray(typeof(LabelA2LStrct));
            ulong[] key = new ulong[strctLabelA2L.Length];
            // The sort keys are the numeric addresses, not the strings, so hex of different widths
            // orders correctly. Example: "ff" comes before "100".
            for (int i = 0; i < key.Length; i++) key[i] = Convert.ToUInt64(strctLabelA2L[i].stAddrerss, 16);
            // Array.Sort(keys, items) reorders the labels along with the keys. GetTraceWatchIndex
            // depends on this ascending order for its binary search. Labels that share an address
            // may end in either order.
            Array.Sort(key, strctLabelA2L);
        }

        /// <summary>
        /// ソース行とアドレスの表を読み、アドレス順の索引（C 行・アセンブラ行）を作る
        /// </summary>
        public static void GetTextA2L()
        {
            ArrayList text = new ArrayList();
            foreach (string line in ReadA2L("__usertext_.a2l"))
            {
                string[] item = line.Split(',');
                // Rows with fewer than 8 fields are skipped; int.Parse and short.Parse throw on
                // bad numbers in the rows that are kept.
                if (item.Length < 8) continue;
                TextA2LStrct data = new TextA2LStrct();
                data.stAddrerss = item[0].ToLower();
                data.stLabel = item[3];
                data.stFunc = item[3];
                data.stModule = item[4];
                data.iLineNo = int.Parse(item[5]);
                data.stSourceType = item[6];
                data.shMacroNo = short.Parse(item[7]);
                text.Add(data);
            }
            strctTextA2L = (TextA2LStrct[])text.ToArray(typeof(TextA2LStrct));
            iTextA2LCount = strctTextA2L.Length;

            // SortedList keys are the numeric addresses, so enumerating it by index yields
            // ascending addresses.
            SortedList address = new SortedList();
            for (int i = 0; i < strctTextA2L.Length; i++)
            {
                ulong key = Convert.ToUInt64(strctTextA2L[i].stAddrerss, 16);
                // Each address gets one int[2] slot: [0] is the C row and [1] the assembler row.
                // Later rows of the same kind at the same address overwrite earlier ones, and a
                // kind with no row stays 0.
                int[] index = (int[])address[key] ?? new int[2];
                index[strctTextA2L[i].stSourceType == "c" ? 0 : 1] = i;
                address[key] = index;
            }
            iSourceAddress = new ulong[address.Count];
            iCSourceIndex = new int[address.Count];
            iASourceIndex = new int[address.Count];
            // Example: rows 0 "1000,c", 1 "1000,a" and 2 "0ff0,a" give iSourceAddress {0xff0,
            // 0x1000}, iCSourceIndex {0, 0} and iASourceIndex {2, 1}.
            for (int i = 0; i < address.Count; i++)
            {
                iSourceAddress[i] = (ulong)address.GetKey(i);
                iCSourceIndex[i] = ((int[])address.GetByIndex(i))[0];
                iASourceIndex[i] = ((int[])address.GetByIndex(i))[1];
            }
        }

        /// <summary>
        /// pc の行（sourceMode で C 行、それ以外はアセンブラ行）の索引。無ければ -1
        /// </summary>
        public static int IsAgreeAddress(bool sourceMode, ulong pc)
        {
            // While bCompelStopRun is set, the search looks for assembler rows whatever the caller
            // asked for.
            if (bCompelStopRun) sourceMode = false;
            // The shared field is cleared first, so a failed search leaves -1 in it as well as in
            // the return value.
            iTextA2Lindex = -1;
            // The scan is linear in file order and stops at the first row whose address and kind
            // both match.
            for (int i = 0; i < strctTextA2L.Length; i++)
            {
                if (Convert.ToUInt64(strctTextA2L[i].stAddrerss, 16) == pc
                    && (strctTextA2L[i].stSourceType == "c") == sourceMode)
                {
                    iTextA2Lindex = i;
                    break;
                }
            }
            return iTextA2Lindex;
        }

        /// <summary>
        /// データラベルのアドレス（昇順）
        /// </summary>
        public static void AddressConvertNumericalValue(ref ulong[] address)
        {
            // Because GetLabelA2L sorted strctLabelA2L, the array built here is ascending and can
            // be passed to GetTraceWatchIndex.
            address = new ulong[strctLabelA2L.Length];
            for (int i = 0; i < address.Length; i++)
            {
                address[i] = Convert.ToUInt64(strctLabelA2L[i].stAddrerss, 16);
            }
        }

        /// <summary>
        /// アドレスが一致するラベルの索引。無ければ -1
        /// </summary>
        public static int GetTraceWatchIndex(string hexAddress, ulong[] labelAddress)
        {
            // Array.BinarySearch needs an ascending array and returns a negative value when the
            // key is absent. That value is folded to -1, so callers test only for -1.
            int index = Array.BinarySearch(labelAddress, Convert.ToUInt64(hexAddress, 16));
            return index < 0 ? -1 : index;
        }

        /// <summary>
        /// 変数の詳細（stDebugPath + 名前 + ".detail"、1 行 1 メンバ）を読む
        /// </summary>
        public static void GetDetailMember(string name, ref ArrayList member)
        {
            // The file is stDebugPath + name + ".detail". A missing file gives an empty list, and
            // every line is kept as it is.
            member = new ArrayList(ReadA2L(name + ".detail"));
        }

        /// <summary>
        /// "x", "s.m", "a[2]" が詳細にあれば true とその行
        /// </summary>
        public static bool IsConfirmedPresenceVariable(string name, ref string entry)
        {
            ArrayList member = null;
            // Only the text before the first '.' or '[' names the detail file. Example: "s.m"
            // reads "s.detail" and then looks for a line whose first comma field is exactly "s.m".
            // On a miss, entry is left unchanged.
            GetDetailMember(name.Split('.', '[')[0], ref member);
            foreach (object item in member)
            {
                if (item.ToString().Split(',')[0] == name)
                {
                    entry = item.ToString();
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 値の表示
        /// <summary>
        /// ターゲットの並びの値を表示文字列にする（viewType 0 文字, 1 10進, 2 16進, 3 2進）
        /// </summary>
        public static void MakeViewValue(int viewType, int dataType, int length, byte[] value, ref string text)
        {
            // The working buffer is exactly length bytes. A shorter value is padded with zeros and
            // a longer one is truncated.
            byte[] data = new byte[length];
            Array.Copy(value, data, Math.Min(length, value.Length));
            if (viewType == 0)
            {
                // Character view decodes the bytes in the order given, without ConvertEndian, in
                // the system's default code page.
                text = EscCodeToPeriod(System.Text.Encoding.Default.GetString(data));
                return;
            }
            byte[] host = (byte[])ConvertEndian(data).Clone();
            byte[] word = new byte[8];
            Array.Copy(host, word, Math.Min(8, host.Length));
            // Only the first 8 bytes count. BitConverter reads them in host order, so the first
            // byte of ConvertEndian's result is the least significant on a little-endian host.
            ulong number = BitConverter.ToUInt64(word, 0);
            switch (viewType)
            {
                // float and double apply only when both the type and the byte count match;
                // everything else is shown as an integer. Signed types are sign-extended by
                // shifts. Example: length 2 and value 0xFFFE, shifted left 48 and then
                // arithmetically right 48, gives -2.
                case 1:
                    if (dataType == 8 && length == 4) text = BitConverter.ToSingle(word, 0).ToString();
                    else if (dataType == 9 && length == 8) text = BitConverter.ToDouble(word, 0).ToString();
                    // 符号付きの型（char, short, int, enum, long long, signed …, long）は符号を付ける
                    else if (length <= 8 && Array.IndexOf(new int[] { 0, 2, 3, 7, 13, 17, 18, 19, 20, 21 }, dataType) != -1) text = ((long)(number << (64 - length * 8)) >> (64 - length * 8)).ToString();
                    else text = number.ToString();
                    break;
                case 2:
                    // DecimalToHex is asked for length * 2 digits, two per byte.
                    text = "0x" + DecimalToHex(number, length * 2);
                    break;
                default:
                    // The binary text is padded to length * 8 digits. A value with the top bit of
                    // a 64-bit word set already prints all 64 digits.
                    text = Convert.ToString((long)number, 2).PadLeft(length * 8, '0');
                    break;
            }
        }

        /// <summary>
        /// ビットフィールドの値を取り出す（幅はメンバ名 "名前:幅" から。幅が無ければ型の残り全部）
        /// </summary>
        public static void MakeBitMemberValue(string memberName, int dataType, int length, int bitStart, ref byte[] value)
        {
            byte[] data = new byte[length];
            // value must hold at least length bytes, or Array.Copy throws.
            Array.Copy(value, data, length);
            byte[] word = new byte[8];
            Array.Copy(ConvertEndian(data), word, Math.Min(8, length));
            // The field's low bit is moved to bit 0 before masking.
            ulong number = BitConverter.ToUInt64(word, 0) >> bitStart;
            string[] name = memberName.Split(':');
            // Example: a number of 0xB4 after ConvertEndian, bitStart 2 and member "f:3" give
            // width 3 and (0xB4 >> 2) & 7 = 45 & 7 = 5.
            int width = (name.Length == 2) ? int.Parse(name[1].Trim()) : length * 8 - bitStart;
            // The mask is skipped at width 64 because C# masks shift counts to 6 bits: 1UL << 64
            // would equal 1, and the mask would clear every bit.
            if (width < 64)
            {
                number &= (1UL << width) - 1;
            }
            byte[] result = BitConverter.GetBytes(number);
            // The result is cut back to the member's byte count and passed through ConvertEndian
            // again, and the caller's array is replaced rather than written into.
            Array.Resize(ref result, length);
            value = ConvertEndian(result);
        }

        /// <summary>
        /// 浮動小数点の入力（型 8 float, 9 double）をバイト列（ターゲットの並び）にする。正しくなければ false
        /// </summary>
        public static bool DecimalPointToBytes(ref string text, int dataType, int length, ref byte[] bytes, int inputType)
        {
            double value;
            // The input is parsed with the current culture, so the decimal separator follows the
            // system settings.
            if (!double.TryParse(text, out value))
            {
                return false;
            }
            // For length 4 the value is narrowed to float; any other length is stored as an 8-byte
            // double.
            byte[] data = (length == 4) ? BitConverter.GetBytes((float)value) : BitConverter.GetBytes(value);
            bytes = ConvertEndian(data);
            // The text is rewritten in the parsed double's own format, so "1.50" returns as "1.5".
            text = value.ToString();
            return true;
        }
        #endregion

        #region ブレーク・ソース表示
        /// <summary>
        /// プログラムブレークの情報
        /// </summary>
        public struct BreakStrct
        {
            /// <summary>
            /// stAddrerss is kept lower-case to match the .a2l addresses. An empty or null address
            /// marks a free slot in strctPorgBreak.
            /// </summary>
            public string stLabel;
            public string stAddrerss;
            public string stModule;
            public int iLineNo;
            public bool bStat;
            public int iDataType;
            public ushort uiHitCount;
            public ushort uiBreakOccurrence;
            public string stSourceType;
            public byte byCountClearStat;
        }

        /// <summary>
        /// The table has 64 fixed slots. SetBreakAddrPoint keeps the same length, and
        /// SetBreakLinePoint reports "-1,," when no slot is free.
        /// </summary>
        public static BreakStrct[] strctPorgBreak = new BreakStrct[64];
        public static int BreakPropertyIndex = -1;
        /// <summary>
        /// The default follows the "state,label,address" form that SetBreakLinePoint returns, with
        /// state -1.
        /// </summary>
        public static string BreakAddrChangeFlag = "-1,,";
        public static bool bBreakFormChange = false;
        public static ArrayList ViewSourceArry = new ArrayList();
        public static int iBreakSourceLine = -1;
        public static string stBreakSourceFileName = "";
        public static ArrayList iBefBreakLineInfo = new ArrayList();
        public static int iBefBreakLineIndex = 0;
        public static bool bCursorMoveStatus = false;
        public static int ibCursorViewWaitCount = 0;
        public static bool bCompelStopRun = false;
        public static string stBreakReg = "";
        public static string stContinuAddress = "";
        public static string stbefBreakAddress = "";
        public static string staftBreakAddress = "";
        public static string stbefFuncName = "";
        public static string staftFuncName = "";

        public static BreakStrct[] ToPorgBreak()
        {
            return strctPorgBreak;
        }

        /// <summary>
        /// "ラベル,アドレス,True/False,L/A" の並びでブレーク表を作り直す（同じアドレスの回数は残す）
        /// </summary>
        public static void SetBreakAddrPoint(ArrayList breakLabel)
        {
            // A fresh table of the same length is built. Slots past the entries in breakLabel stay
            // empty, which removes breaks that are no longer listed.
            BreakStrct[] table = new BreakStrct[strctPorgBreak.Length];
            for (int i = 0; i < breakLabel.Count && i < table.Length; i++)
            {
                string[] item = breakLabel[i].ToString().Split(',');
                // An old entry with the same address is copied first, so its counters, module and
                // line survive. The new label, address, state and kind are then written over it.
                // If several old entries match, the last one wins.
                foreach (BreakStrct old in strctPorgBreak)
                {
                    if (old.stAddrerss == item[1].ToLower()) table[i] = old;
                }
                table[i].stLabel = item[0];
                table[i].stAddrerss = item[1].ToLower();
                table[i].bStat = bool.Parse(item[2]);
                // Example: "main,0000FF00,True,L" gives address "0000ff00", bStat true and kind
                // "c". Only "A" maps to assembler.
                table[i].stSourceType = (item[3] == "A") ? "a" : "c";
            }
            strctPorgBreak = table;
        }

        public static void SetBreakFormChange(bool change)
        {
            bBreakFormChange = change;
        }

        public static bool IsBreakFormChange()
        {
            return bBreakFormChange;
        }

        public static void SetBreakAddressChange(string change)
        {
            BreakAddrChangeFlag = change;
        }

        /// <summary>
        /// ソース行（1 から）のブレークを左ボタンで記録・削除、右ボタンで有効/無効にする。
        /// 戻り値 "状態,ラベル,アドレス"（0 無効, 1 有効, 2 記録, 3 削除, -1 満杯）
        /// </summary>
        public static string SetBreakLinePoint(string viewName, int line, string button)
        {
            int text = -1;
            // The first row whose module matches without regard to case and whose line number
            // matches is used. A line with no code throws instead of returning a state.
            for (int i = 0; i < strctTextA2L.Length && text == -1; i++)
            {
                if (strctTextA2L[i].stModule.ToLower() == viewName.ToLower() && strctTextA2L[i].iLineNo == line)
                {
                    text = i;
                }
            }
            if (text == -1)
            {
                throw new ArgumentException("no code at line " + line);
            }
            TextA2LStrct code = strctTextA2L[text];
            int free = -1;
            // One pass both looks for an existing break at the address and remembers the first
            // free slot. An existing break returns inside the loop, so it wins even if a free slot
            // came first.
            for (int i = 0; i < strctPorgBreak.Length; i++)
            {
                if (strctPorgBreak[i].stAddrerss == code.stAddrerss)
                {
                    if (button == "LEFT")
                    {
                        // A left click on an existing break removes it through MoveBreakPoint and
                        // decreases iBreakPointCount. Any other button value only toggles bStat.
                        MoveBreakPoint(i);
                        iBreakPointCount--;
                        return "3," + code.stLabel + "," + code.stAddrerss;
                    }
                    strctPorgBreak[i].bStat = !strctPorgBreak[i].bStat;
                    return (strctPorgBreak[i].bStat ? "1," : "0,") + code.stLabel + "," + code.stAddrerss;
                }
                if (free == -1 && string.IsNullOrEmpty(strctPorgBreak[i].stAddrerss)) free = i;
            }
            if (free == -1)
            {
                return "-1,,";
            }
            // A new break is stored enabled, with the line number given by the caller. Example
            // result: "2,main,0000ff00".
            strctPorgBreak[free].stLabel = code.stLabel;
            strctPorgBreak[free].stAddrerss = code.stAddrerss;
            strctPorgBreak[free].stModule = code.stModule;
            strctPorgBreak[free].iLineNo = line;
            strctPorgBreak[free].bStat = true;
            strctPorgBreak[free].stSourceType = code.stSourceType;
            iBreakPointCount++;
            return "2," + code.stLabel + "," + code.stAddrerss;
        }

        /// <summary>
        /// 停止位置のカーソル表示を要求する
        /// </summary>
        public static void SetBreakReq()
        {
            ((DBMparentForm)Application.OpenForms["DBMparentForm"]).ShowBreakSource();
        }

        /// <summary>
        /// 停止位置（モジュール、1 からの行）にカーソルを置く
        /// </summary>
        public static void SetBreakCursor(string module, int line)
        {
            stBreakSourceFileName = module;
            iBreakSourceLine = line - 1;
        }

        public static string GetParentName()
        {
            // Matches the key that SetBreakReq uses to find the parent form in
            // Application.OpenForms.
            return "DBMparentForm";
        }

        public static void ActivateWindow(string name)
        {
            // OpenForms returns null for a name that is not open, so an absent window is simply
            // skipped.
            Form form = Application.OpenForms[name];
            if (form != null)
            {
                form.Activate();
            }
        }
        #endregion

        #region ウォッチブレーク・トレース
        public static ArrayList TraceWatchBreakInfo = new ArrayList();
        public static ArrayList WatchBreakArryTemp = new ArrayList();
        public static bool WatchBreakRecStat = false;
        public static int[] TraceOnOffInfo = { -1, -1 };
        public static string[] OnOffModule = { "ON", "OFF" };
        public static int iTraceOnOffStatus = 0;
        public static int iTraceONInfo = -1;
        public static int iTraceOFFInfo = -1;

        /// <summary>
        /// ウォッチブレーク条件を送る（mode 0 削除, 1 設定）。
        /// ヘッダ（変数アドレス, サイズ, 型, 6+サイズ）＋ {mode, 演算子, 有効, 番号, ビットサイズ, ビット開始} ＋ 値（ターゲットの並び）
        /// </summary>
        public static void WatchBreakTransmitHeaderData(int mode, ref string value, int operation, string member, int enable, int index, int inputType)
        {
            // The member string's comma fields used here are [1] passed to MakeTransHead, [3] byte
            // size, [5] passed to MakeTransHead, [6] bit size and [7] bit start.
            string[] item = member.Split(',');
            int size = int.Parse(item[3]);
            byte[] data = new byte[size];
            // In delete mode the value is ignored and the data field stays all zeros.
            if (mode != 0)
            {
                switch (inputType)
                {
                    case 0:     // 文字
                        // Character input is copied from the start of the buffer. Text that
                        // encodes to more than size bytes makes CopyTo throw.
                        System.Text.Encoding.Default.GetBytes(value).CopyTo(data, 0);
                        break;
                    case 2:     // 16進
                        data = ValueToBytes(Convert.ToUInt64(value, 16), size);
                        break;
                    default:    // 10進
                        // Decimal input is parsed as long and cast, so negatives become two's
                        // complement. Example: -1 with size 2 gives two 0xFF bytes before
                        // ConvertEndian.
                        data = ValueToBytes((ulong)long.Parse(value), size);
                        break;
                }
            }
            // The header's length field is 6 + size: the six control bytes plus the value.
            byte[] head = MakeTransHead("wb", item[5], size, int.Parse(item[1]), 6 + size);
            byte[] frame = new byte[head.Length + 6 + size];
            head.CopyTo(frame, 0);
            // The control bytes are written at fixed offsets from TransmitHeadLength_imm, so the
            // header from MakeTransHead must be exactly that long. Each value is truncated to one
            // byte.
            frame[TransmitHeadLength_imm] = (byte)mode;
            frame[TransmitHeadLength_imm + 1] = (byte)operation;
            frame[TransmitHeadLength_imm + 2] = (byte)enable;
            frame[TransmitHeadLength_imm + 3] = (byte)index;
            frame[TransmitHeadLength_imm + 4] = (byte)int.Parse(item[6]);
            frame[TransmitHeadLength_imm + 5] = (byte)int.Parse(item[7]);
            data.CopyTo(frame, TransmitHeadLength_imm + 6);
            SetTransmitRequest(frame);
        }

        /// <summary>
        /// 値を size バイトのターゲットの並びにする
        /// </summary>
        private static byte[] ValueToBytes(ulong value, int size)
        {
            // BitConverter gives 8 bytes in host order. Resize keeps the first size bytes and pads
            // with zeros past 8. Example: 0x12345678 with size 2 gives {0x78, 0x56} on a
            // little-endian host before ConvertEndian.
            byte[] data = BitConverter.GetBytes(value);
            Array.Resize(ref data, size);
            return ConvertEndian(data);
        }
        #endregion

        #region 設定・フォント・色
        public static bool bSourceCodeTyep = true;
        public static byte byTargetRunMode = 0;
        public static byte byInternalInterruptMode = 0;
        public static int iBeep = 1;

        public static string stFontName = "";
        public static float fFontSize = 9F;
        public static FontStyle ParentfStyle = FontStyle.Regular;
        public static GraphicsUnit gFontUnit = GraphicsUnit.Point;
        public static byte byGdiCharSet = 1;

        /// <summary>
        /// デバッグ環境（ソース/アセンブラ表示、実行モード、割込み、ブザー）を保存
        /// </summary>
        public static void SaveDbugInfo()
        {
            // The four values are written one per line in a fixed order that ReadDbugInfo reads
            // back by position.
            File.WriteAllLines(stDBCurrentDirectory + stDebugInfoFile_imm, new string[] {
                bSourceCodeTyep.ToString(), byTargetRunMode.ToString(), byInternalInterruptMode.ToString(), iBeep.ToString() });
        }

        /// <summary>
        /// デバッグ環境を読む（無ければ今の値のまま）
        /// </summary>
        public static void ReadDbugInfo()
        {
            string fileName = stDBCurrentDirectory + stDebugInfoFile_imm;
            if (File.Exists(fileName))
            {
                // Each line is parsed by position. A short or malformed file throws part-way
                // through and leaves the earlier fields already changed.
                string[] line = File.ReadAllLines(fileName);
                bSourceCodeTyep = bool.Parse(line[0]);
                byTargetRunMode = byte.Parse(line[1]);
                byInternalInterruptMode = byte.Parse(line[2]);
                iBeep = int.Parse(line[3]);
            }
        }

        /// <summary>
        /// フォント情報（アプリケーションフォルダからの相対パス）を読む。無ければ font の値
        /// </summary>
        public static void GetFontInfo(Font font, string fileName)
        {
            // The passed font's values are set first, so a missing file leaves exactly those
            // values in place.
            stFontName = font.Name;
            fFontSize = font.Size;
            ParentfStyle = font.Style;
            gFontUnit = font.Unit;
            byGdiCharSet = font.GdiCharSet;
            if (File.Exists(stDBCurrentDirectory + fileName))
            {
                string[] line = File.ReadAllLines(stDBCurrentDirectory + fileName, System.Text.Encoding.Default);
                stFontName = line[0];
                // The size is read in the invariant culture, as MakeFontInfo writes it, so a value
                // such as 9.75 survives in cultures that use a comma separator.
                fFontSize = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
                // Style and unit are stored as their enum integers and cast back without range
                // checks.
                ParentfStyle = (FontStyle)int.Parse(line[2]);
                gFontUnit = (GraphicsUnit)int.Parse(line[3]);
                byGdiCharSet = byte.Parse(line[4]);
            }
        }

        /// <summary>
        /// フォントダイアログで選んだフォントを保存する
        /// </summary>
        public static void MakeFontInfo(Font font, Color color, string fileName)
        {
            using (FontDialog dialog = new FontDialog())
            {
                dialog.Font = font;
                dialog.Color = color;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Font f = dialog.Font;
                    // The folder is created first because fileName may include a subfolder under
                    // stDBCurrentDirectory. Cancelling the dialog writes nothing.
                    Directory.CreateDirectory(Path.GetDirectoryName(stDBCurrentDirectory + fileName));
                    File.WriteAllLines(stDBCurrentDirectory + fileName, new string[] {
                        f.Name, f.Size.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        ((int)f.Style).ToString(), ((int)f.Unit).ToString(), f.GdiCharSet.ToString() },
                        System.Text.Encoding.Default);
                }
            }
        }

        /// <summary>
        /// 色情報を読む。{A, R, G, B, 1}、無ければ {0, 0, 0, 0, 0}
        /// </summary>
        public static byte[] GetColorInfo(string fileName)
        {
            // Byte [4] records whether a colour was read: 1 after a successful read, 0 otherwise.
            // Callers can use it to tell a saved black colour from no saved colour.
            byte[] color = new byte[5];
            if (File.Exists(stDBCurrentDirectory + fileName))
            {
                string[] item = File.ReadAllText(stDBCurrentDirectory + fileName).Trim().Split(',');
                // The first four comma fields are read as A, R, G and B, the order MakeColorInfo
                // writes them. Fewer fields, or a value above 255, throw.
                for (int i = 0; i < 4; i++) color[i] = byte.Parse(item[i]);
                color[4] = 1;
            }
            return color;
        }

        /// <summary>
        /// 色ダイアログで選んだ色を保存して返す。{A, R, G, B, 1}（取消のときは color のまま）
        /// </summary>
        public static byte[] MakeColorInfo(Color color, string fileName)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    color = dialog.Color;
                    Directory.CreateDirectory(Path.GetDirectoryName(stDBCurrentDirectory + fileName));
                    File.WriteAllText(stDBCurrentDirectory + fileName, color.A + "," + color.R + "," + color.G + "," + color.B);
                }
            }
            // The flag byte is 1 even after a cancel, so the caller always receives the colour it
            // passed in or the one chosen.
            return new byte[] { color.A, color.R, color.G, color.B, 1 };
        }
        #endregion

        #region 子フォームの状態と位置
        public static int ClientTopX = 0;
        public static int ClientTopY = 0;
        public static bool bSourcePointReCalculReq = false;
        /// <summary>
        /// Each view-point string holds four comma-separated numbers as text and starts as "0, 0,
        /// -1, -1".
        /// </summary>
        public static string strDBMparentViewPoint = "0, 0, -1, -1";
        public static bool bLoggingFormViewStat = false;
        public static string strLoggingFormViewPoint = "0, 0, -1, -1";
        public static bool bWatchBreakFormViewStat = false;
        public static string strTraceBreakFormViewPoint = "0, 0, -1, -1";
        public static bool bCoverageFormViewStat = false;
        public static string strCoverageFormViewPoint = "0, 0, -1, -1";
        public static bool bTraceViewFormViewStat = false;
        public static string strTraceViewFormViewPoint = "0, 0, -1, -1";
        public static bool bRegisterReadFormViewStat = false;
        public static string strRegisterReadFormViewPoint = "0, 0, -1, -1";
        public static Size iRegisterFormSizeHeight = new Size(0, 0);
        public static sbyte bRegisterFormMoveStat = -1;
        public static bool bPswFormStat = false;
        public static bool bMemWriteFormViewStat = false;
        public static string strMemWriteFormViewPoint = "0, 0, -1, -1";
        public static bool memoryCopyMoveFormViewStat = false;
        public static string memoryCopyMoveFormViewPoint = "0, 0, -1, -1";
        #endregion
    }
}
