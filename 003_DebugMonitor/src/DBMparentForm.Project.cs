/*
 * Manages the current project as shared static fields. It reads the MCU type list, tool settings
 * and project menu from disk, turns one project file into the current path, MCU, endianness and
 * source-tree state, and offers file helpers for project templates. ReadProjectFile clears the
 * previous project before applying the MCU record through MoveMpuType and SetAddressType and
 * rebuilding the source tree. The File menu rebuilds its project submenu from __project.menu each
 * time it opens. The New and Embed dialogs report success only through a non-empty
 * stTargetFileName; otherwise a project file is read again.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// プロジェクトの作成・呼出し、マイコン種別の一覧、ツール設定
    /// </summary>
    public partial class DBMparentForm
    {
        #region マイコン種別・品名
        /// <summary>
        /// 種別名（位置が MCUno[0]。DBMDownload の MUCNo と同じ並び: 9 H8, 11 RX）
        /// </summary>
        public static readonly string[] strMCUType_imm = {
            "SH1", "SH2", "SH3", "SH4", "M16C", "M32C", "M32R", "ARM7", "AMD64", "H8", "H8SX", "RX", "H8S",
        };

        /// <summary>
        /// H8 の品名（位置が MCUno[1]）
        /// </summary>
        public static readonly string[] H8_MCUModel_imm = { "3048", "3052", "3062", "3067", "3068", "3069" };

        /// <summary>
        /// RX の品名（位置が MCUno[1]。2 は 3 の、7 は 6 のテンプレートを使う）
        /// </summary>
        public static readonly string[] RX_MCUModel_imm = { "RX610", "RX62T", "RX621", "RX62N", "RX630", "RX210", "RX63N", "RX631" };

        /// <summary>
        /// 組込み関数テンプレート（MonitorEmbed\）の中のフォルダ（末尾 \）とその C ソース
        /// </summary>
        public const string stEmbedFunction_imm = "EmbedFunction\\";
        public const string stCEmbedFunction_imm = "EmbedFunction.c";

        /// <summary>
        /// プロジェクトのソース（テンプレートの写し）を書く文字コード: Encoding.Default から BOM を除いたもの
        /// （Mono の UTF-8 の Encoding.Default は BOM を書き、クロスツールはそれを受け付けない）
        /// </summary>
        public static readonly System.Text.Encoding SourceTextEncoding =
            (System.Text.Encoding.Default.CodePage == 65001) ? new System.Text.UTF8Encoding(false) : System.Text.Encoding.Default;

        private const string stMpuTypeFile_imm = "__MpuType_.info";
        private const string stToolInfoFile_imm = "__ToolInfo_.info";
        private const string stProjectDirectory_imm = "project\\";
        private const string stProjectMenuFile_imm = "__project.menu";
        private const string stFastDefineFile_imm = "Interrupt\\FAST_INTERRUPT_NO.h";
        #endregion

        #region プロジェクト
        /// <summary>
        /// マイコン種別の一覧（"種別/品名,アドレス長,BIG|LITTLE|BI2,レジスタ,命令,ニーモニック,バイトサイズ,オペレーション[,…]"）
        /// </summary>
        public static ArrayList mpuTypeDataArry = new ArrayList();
        /// <summary>
        /// GetDirFiles only appends, so entries from several folders build up until a caller
        /// replaces the list.
        /// </summary>
        public static ArrayList FileArray = new ArrayList();
        /// <summary>
        /// __project.menu のプロジェクトファイル名
        /// </summary>
        public static ArrayList projectNameArray = new ArrayList();
        /// <summary>
        /// 開いているプロジェクトファイル（フルパス）
        /// </summary>
        public static string projectName = "";
        public static string strNewProjectName = "";
        /// <summary>
        /// 1 新規の親プロジェクト、それ以外は組込み関数プロジェクト（EmbedProjectFlag と合わせる）
        /// </summary>
        public static int iMakeProjectStatStat = 1;
        public static bool EmbedProjectFlag = false;
        public static string stdistMCUTypeFile = "";
        public static string strFastInterruptDataFile = "";
        public static string stCodeEndianType = "BIG";
        public static string stEmbedFunctionDir = "";

        /// <summary>
        /// マイコン種別の一覧をアプリケーションフォルダから読む（空行は飛ばす）
        /// </summary>
        public static void GetMpuType()
        {
            // A fresh list is made on each call, so a missing file leaves the list empty rather
            // than holding old entries.
            mpuTypeDataArry = new ArrayList();
            if (File.Exists(stDBCurrentDirectory + stMpuTypeFile_imm))
            {
                foreach (string line in File.ReadAllLines(stDBCurrentDirectory + stMpuTypeFile_imm, System.Text.Encoding.Default))
                {
                    // Each stored line is trimmed, and lines that are blank after trimming are
                    // skipped.
                    if (line.Trim() != "") mpuTypeDataArry.Add(line.Trim());
                }
            }
        }

        /// <summary>
        /// ツール設定（1 行 1 項目: 0 エディタのフォルダ, 1 エディタ, 4 ツールのフォルダ, 6 ツールの接頭辞）を
        /// アプリケーションフォルダから読む（起動時）
        /// </summary>
        public static void GetToolInfo()
        {
            string fileName = Application.StartupPath + "\\" + stToolInfoFile_imm;
            if (File.Exists(fileName))
            {
                // Lines are kept untrimmed and blank lines stay, so each item's position matches
                // its line number; when the file is missing the earlier list is kept.
                stToolInfoArry = new ArrayList(File.ReadAllLines(fileName, System.Text.Encoding.Default));
            }
        }

        /// <summary>
        /// __project.menu を projectNameArray に読む
        /// </summary>
        public static void GetProjectMenu()
        {
            projectNameArray = new ArrayList();
            // The path is built from stDBCurrentDirectory, not from the startup folder that
            // GetToolInfo uses.
            string fileName = stDBCurrentDirectory + stProjectDirectory_imm + stProjectMenuFile_imm;
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName, System.Text.Encoding.Default))
                {
                    if (line.Trim() != "") projectNameArray.Add(line.Trim());
                }
            }
        }

        /// <summary>
        /// 開いているプロジェクトの情報を消す（マイコンの選択・エンディアン・アドレス長は残す）
        /// </summary>
        public static void NewProjectClear()
        {
            projectName = "";
            stTargetPath = "";
            stTargetFileName = "";
            stDebugPath = "";
            stMpuTypeInfo = "";
            stdistMCUTypeFile = "";
            strFastInterruptDataFile = "";
            stEmbedFunctionDir = "";
            sourceTreeDirArray = new string[0];
            sourceTreeData = new string[0, 0];
            RecordSourceNameArray = new ArrayList();
            RecordSourceDateArray = new ArrayList();
            strctLabelA2L = new LabelA2LStrct[0];
            strctTextA2L = new TextA2LStrct[0];
            iTextA2LCount = 0;
            // The break table is replaced by default entries of the same length, so its capacity
            // stays while every entry returns to default values.
            strctPorgBreak = new BreakStrct[strctPorgBreak.Length];
            iBreakPointCount = 0;
        }

        /// <summary>
        /// マイコン種別のレコードを今のマイコンにする（種別・品名・その番号・テンプレートと DAT のフォルダ）
        /// </summary>
        public static void MoveMpuType(string mpuType)
        {
            stMpuTypeInfo = mpuType;
            // The first comma field holds type and model separated by '/': for "RX/RX62N,..."
            // stMCUName is "RX" and stMpuModelType is "RX62N". A first field without '/' throws
            // IndexOutOfRangeException.
            string[] name = mpuType.Split(',')[0].Split('/');
            stMCUName = name[0];
            stMpuModelType = name[1];
            stMCUDataDirNmae = stMCUName + "\\";
            strTargetInfoPath = stDBCurrentDirectory + stMCUDataDirNmae;

            // An unknown type name leaves MCUno[0] at its previous value; "RX" sets it to 11.
            int index = Array.IndexOf(strMCUType_imm, stMCUName);
            if (index >= 0) MCUno[0] = (byte)index;
            // The model list is chosen from the MCUno[0] just set: the H8 list when it equals H8S,
            // otherwise the RX list. "RX62N" gives MCUno[1] = 3, and an unknown model leaves
            // MCUno[1] unchanged.
            index = Array.IndexOf((MCUno[0] == H8S) ? H8_MCUModel_imm : RX_MCUModel_imm, stMpuModelType);
            if (index >= 0) MCUno[1] = (byte)index;
        }

        /// <summary>
        /// アドレス長（バイト数。レコードの 1 番目）
        /// </summary>
        public static void SetAddressType(string length)
        {
            // Surrounding spaces are allowed; any other non-numeric text throws FormatException.
            iAddressLength = int.Parse(length.Trim());
        }

        public static void MakeDebugDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// 高速割込みの番号を Interrupt\FAST_INTERRUPT_NO.h に書く（0 = 使わない）
        /// </summary>
        public static void MakeFastDefineNo(int number)
        {
            // The file is rewritten whole. For number 5 it holds the single line
            // "#define\tFAST_INTERRUPT_NO\t\t(5)", with no BOM when the default encoding is UTF-8.
            // The Interrupt folder must already exist under stTargetPath.
            File.WriteAllText(stTargetPath + stFastDefineFile_imm,
                "#define\tFAST_INTERRUPT_NO\t\t(" + number.ToString() + ")\n", SourceTextEncoding);
        }

        /// <summary>
        /// フォルダ（末尾 \）のファイルを名前順に FileArray に加える。フォルダが無ければ何もしない
        /// </summary>
        public static void GetDirFiles(string directory)
        {
            if (!Directory.Exists(directory)) return;
            string[] files = Directory.GetFiles(directory);
            // Bare names are sorted with ordinal comparison, so order is by character code and
            // case-sensitive ("B.c" comes before "a.c"). The directory prefix is then put back,
            // which needs its trailing separator.
            for (int i = 0; i < files.Length; i++) files[i] = Path.GetFileName(files[i]);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files) FileArray.Add(directory + file);
        }

        /// <summary>
        /// フォルダ（末尾 \）を中のフォルダごと写す。overWrite が false のときは有るファイルを残す
        /// </summary>
        public static void CopyDirectory(string source, string destination, bool overWrite)
        {
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source))
            {
                string target = destination + Path.GetFileName(file);
                // With overWrite false an existing target file is left alone; otherwise File.Copy
                // replaces it.
                if (overWrite || !File.Exists(target)) File.Copy(file, target, true);
            }
            foreach (string directory in Directory.GetDirectories(source))
            {
                // Subfolder names get a trailing "\\" so the recursive call receives folders in
                // the same form as its caller.
                string name = Path.GetFileName(directory) + "\\";
                CopyDirectory(source + name, destination + name, overWrite);
            }
        }

        /// <summary>
        /// プロジェクトファイル（表題, プロジェクトフォルダ, 出力ファイル, マイコン種別のレコード）を読み、今のプロジェクトにする
        /// </summary>
        public static string ReadProjectFile(string fileName)
        {
            // At least four lines are required. A shorter file throws IndexOutOfRangeException
            // after NewProjectClear has already emptied the previous project.
            string[] line = File.ReadAllLines(fileName, System.Text.Encoding.Default);
            NewProjectClear();
            projectName = fileName;
            stTargetPath = line[1];
            stTargetFileName = line[2];
            // Debug output always goes to the fixed __Debug_ folder under the project folder.
            stDebugPath = stTargetPath + "__Debug_\\";

            // ProjectForm のマイコン選択と同じ規則（BI2 は LITTLE、コードのエンディアンは 10 項目のときだけ）
            string[] mpu = line[3].Split(',');
            MoveMpuType(line[3]);
            SetAddressType(mpu[1]);
            // For example, a record "RX/RX62N,4,BI2,..." gives iAddressLength 4 and
            // stDataEndianType "LITTLE".
            stDataEndianType = (mpu[2] == "BI2") ? "LITTLE" : mpu[2];
            stCodeEndianType = (mpu.Length == 10) ? mpu[9] : "BIG";
            // An eleventh field names the fast interrupt data file. With eleven or more fields the
            // code endian stays "BIG", because the test above matches exactly ten.
            if (mpu.Length > 10)
            {
                strFastInterruptDataFile = mpu[10];
            }

            // The source tree is rebuilt for the newly loaded project, and the first line is
            // returned as the window title.
            sourceTreeDirArray = ToTreeDirData();
            sourceTreeData = ToTreeFileData();
            return line[0];
        }

        /// <summary>
        /// 表題にプロジェクト名を出し、プロジェクトの一覧を読み直す
        /// </summary>
        private void SetProjectTitle(string title)
        {
            // Backslashes become '/' so the file name can be split out on runtimes whose Path uses
            // '/', such as Mono. A path ending "project\demo.prj" gives the title "Debug Monitor -
            // demo".
            Text = title + " - " + Path.GetFileNameWithoutExtension(projectName.Replace('\\', '/'));
            GetProjectMenu();
        }

        private void menuFile_DropDownOpening(object sender, EventArgs e)
        {
            // An embedded-function project can be created only while a parent project is open.
            menuItemEmbedProject.Enabled = (projectName != "");

            GetProjectMenu();
            menuItemOpenProject.DropDownItems.Clear();
            foreach (object name in projectNameArray)
            {
                // Each item's text is the project file name; menuItemProjectName_Click reads it
                // back from the sender to build the path.
                menuItemOpenProject.DropDownItems.Add(name.ToString(), null, menuItemProjectName_Click);
            }
            // The submenu is disabled when __project.menu is missing or holds only blank lines.
            menuItemOpenProject.Enabled = (projectNameArray.Count != 0);
        }

        private void menuItemNewProject_Click(object sender, EventArgs e)
        {
            // The open project is kept so that a cancelled or rejected dialog can reload it.
            string previous = projectName;
            iMakeProjectStatStat = 1;
            EmbedProjectFlag = false;
            using (ProjectForm form = new ProjectForm())
            {
                form.ShowDialog(this);
            }

            // ProjectForm signals success only through a non-empty stTargetFileName.
            if (stTargetFileName != "")
            {
                projectName = stDBCurrentDirectory + stProjectDirectory_imm + strNewProjectName;
                sourceTreeDirArray = ToTreeDirData();
                sourceTreeData = ToTreeFileData();
                SetProjectTitle("Debug Monitor");
                LogWrite("プロジェクト " + strNewProjectName + " を " + stTargetPath + " に作成しました。\r\n");
            }
            else if (previous != "")
            {
                // 取消しはプロジェクトの出力ファイル名を消し、拒まれた入力はプロジェクトごと消すので読み直す
                ReadProjectFile(previous);
            }
        }

        private void menuItemEmbedProject_Click(object sender, EventArgs e)
        {
            // Both mode flags are set before the dialog and put back to new-project mode after it,
            // whatever the outcome.
            iMakeProjectStatStat = 0;
            EmbedProjectFlag = true;
            using (ProjectForm form = new ProjectForm())
            {
                form.ShowDialog(this);
            }
            iMakeProjectStatStat = 1;
            EmbedProjectFlag = false;

            // The else branch rereads projectName, which is non-empty whenever this menu item was
            // enabled by menuFile_DropDownOpening.
            if (stTargetFileName != "")
            {
                LogWrite("組込み関数プロジェクトを " + stEmbedFunctionDir + " に作成しました。\r\n");
            }
            else
            {
                // 取消しは親プロジェクトの出力ファイル名を消すので読み直す
                ReadProjectFile(projectName);
            }
        }

        private void menuItemProjectName_Click(object sender, EventArgs e)
        {
            string name = ((ToolStripItem)sender).Text;
            try
            {
                // Any failure, such as a missing file or a malformed MCU record, is shown in a
                // message box. A failure after NewProjectClear leaves no project open.
                SetProjectTitle(ReadProjectFile(stDBCurrentDirectory + stProjectDirectory_imm + name));
                LogWrite("プロジェクト " + name + " を開きました。（" + stTargetPath + "）\r\n");
            }
            catch (Exception exp)
            {
                MessageBox.Show(name + " を開けません。" + exp.Message, "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion
    }
}
