/*
 * Lets the user pick the ON and OFF points of a trace section by marking rows of a source or
 * assemble listing, keeping the choice in static fields of DBMparentForm. A listing arrives
 * through the open dialog or a drop onto the list. SourceTracePointView or TraceSourceView then
 * rebuilds the columns, adds one row per file line through SourceView, and writes "ON" or "OFF"
 * into the first column of the rows whose strctTextA2L entries TraceOnOffInfo points at.
 * SetOnAddress and SetOffAddress map the selected row to a strctTextA2L index through
 * SearchTextInfo. The register button copies the pair into iTraceONInfo and iTraceOFFInfo; the
 * release button resets it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace DebugMonitor
{
    public partial class TraceSectionForm : Form
    {
        /// <summary>
        /// Path of the listing shown, or "" when none. SetOnAddress and SetOffAddress overwrite it
        /// with the recorded module path once a point exists, so it also decides which module later
        /// row lookups use.
        /// </summary>
        private string fileName = "";
        public TraceSectionForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// TraceSourceView reads TraceOnOffInfo as left by an earlier visit or registration, so a
        /// section set before reopening the form is shown again at load.
        /// </summary>
        private void TraceForm_Load(object sender, EventArgs e)
        {
            // ソースリストをメモリからファイル記録しておく
            DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();
            // トレース区間情報あれば表示
            TraceSourceView();
        }
        //ファイル開く
        private void ソース開くOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // fileName is cleared before the dialog opens so the check below can tell a chosen
            // file from a cancel; only FileOk fills it in.
            this.openFileDialog.InitialDirectory = DBMparentForm.stTargetPath;
            // Three filter pairs; the assemble entry offers .lstobj directly, which is the same
            // form SouceOpen converts assemble sources to.
            this.openFileDialog.Filter = "ソースリスト|*.c;*.cpp;*.s;*.asm|アッセンブルリスト|*.lstobj|全てのファイル|*.*";
            openFileDialog.FileName = "";
            fileName = "";
            this.openFileDialog.ShowDialog();
            if (this.fileName != "")
            {
                // 対象ファイルを表示
                SourceTracePointView();
            }
        }
        //閉じる
        private void 終了XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        //ONアドレス設定
        private void toolStripButtonON_Click(object sender, EventArgs e)
        {
            SetOnAddress();
        }
        //OFFアドレス設定
        private void toolStripButtonOFF_Click(object sender, EventArgs e)
        {
            SetOffAddress();
        }
        //トレース区間登録
        private void toolStripButtonRec_Click(object sender, EventArgs e)
        {
            // Registration needs both address boxes filled, meaning both an ON and an OFF point
            // exist. Otherwise the click does nothing and the form stays open. Status 2 and the
            // two copied indices are the registered section; TraceOnOffInfo stays as the working
            // copy.
            if(toolStripTextBoxOnAddress.Text != "" && toolStripTextBoxOffAddress.Text != "")
            {
                DBMparentForm.iTraceOnOffStatus = 2;
                DBMparentForm.iTraceONInfo = DBMparentForm.TraceOnOffInfo[0];
                DBMparentForm.iTraceOFFInfo = DBMparentForm.TraceOnOffInfo[1];
                Close();
            }
        }
        //トレース区間区間解除
        private void toolStripButtonDel_Click(object sender, EventArgs e)
        {
            // -1 in both indices with status 0 means no trace section is set. The working points
            // are released too, so the next open shows none.
            DBMparentForm.iTraceOnOffStatus = 0;
            DBMparentForm.iTraceONInfo = -1;
            DBMparentForm.iTraceOFFInfo = -1;
            DBMparentForm.TraceOnOffInfo[0] = -1;
            DBMparentForm.TraceOnOffInfo[1] = -1;
            // "ON" and "OFF" are the sentinel module names that SetOnAddress, SetOffAddress and
            // the status label handlers compare against to mean that no module is recorded.
            DBMparentForm.OnOffModule[0] = "ON";
            DBMparentForm.OnOffModule[1] = "OFF";
            Close();
        }
        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // The path keeps its case for opening; it is lower-cased where it is compared with the
            // module names. A cancelled dialog does not raise FileOk, so fileName stays empty.
            this.fileName = DBMparentForm.ToA2LModuleName(this.openFileDialog.FileName);
        }

        // マウスイベント（リストビュー）
        private void listViewSource_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the second press of a double-click acts: left toggles the ON point and right
            // toggles the OFF point, both on the currently selected row. Single clicks just
            // select.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if(e.Clicks==2)
                    {   // ON登録
                        SetOnAddress();
                    }
                    break;
                case MouseButtons.Right:
                    if(e.Clicks==2)
                    {   // OFF登録
                        SetOffAddress();
                    }
                    break;
            }
        }

        private void TraceSectionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        /// <summary>
        /// The timer is enabled in the designer with no interval set, so it polls the shared close
        /// flag at the WinForms default of 100 ms. It closes and disposes the form as soon as the
        /// main monitor asks.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // デバッガモニタがクローズ
            if (DBMparentForm.bFormClosedRequestFlag == true)
            {   // 処理中断
                this.Close();
                this.Dispose();
            }

        }
        // ステータスラベルON（クリック）
        private void toolStripStatusLabelOn_Click(object sender, EventArgs e)
        {
            // The listing of the ON module is reloaded only when an ON point is recorded and a
            // different file is shown. TraceSourceView then also marks OFF if both points are in
            // that module.
            if(DBMparentForm.OnOffModule[0] != "ON" && fileName != DBMparentForm.OnOffModule[0])
            {
                TraceSourceView();
            }
        }
        // ステータスラベルOFF（クリック）
        private void toolStripStatusLabelOff_Click(object sender, EventArgs e)
        {
            int orgOnOffInfo = 0;
            string stModule = "";
            if (DBMparentForm.OnOffModule[1] != "OFF" && fileName != DBMparentForm.OnOffModule[1])
            {   // ON位置表示を削除し１回分ソース表示
                orgOnOffInfo = DBMparentForm.TraceOnOffInfo[0];
                stModule = DBMparentForm.OnOffModule[0];
                DBMparentForm.TraceOnOffInfo[0] = -1;
                // 対象ソースをリストビューに表示
                TraceSourceView();
                //復旧させる
                DBMparentForm.TraceOnOffInfo[0] = orgOnOffInfo;
                DBMparentForm.OnOffModule[0] = stModule;
            }
        }

        // 対象ソースをリストビューに表示
        private void TraceSourceView()
        {
            string str1 = "";
            int lno = 0;
            // タイトル部分の描画
            SetTitleView();
            // 　ON、OFF位置情報あれば表示
            if (DBMparentForm.TraceOnOffInfo[0] != -1)
            {   // ON位置情報あり
                SourceView(DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule);
                lno = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].iLineNo - 1;
                if (lno < listViewSource.Items.Count)
                    listViewSource.Items[lno].SubItems[0].Text = "ON";
                // OFF is marked in this listing only when its module string equals the ON module
                // exactly. A point in another file shows only in the status bar.
                if (DBMparentForm.TraceOnOffInfo[1] != -1 && DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule == DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule && DBMparentForm.TraceOnOffInfo[1] != -1)
                {   // 同一ソースでON,OFF位置情報あり
                    lno = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].iLineNo - 1;
                    if (lno < listViewSource.Items.Count)
                        listViewSource.Items[lno].SubItems[0].Text = "OFF";
                }
            }
            else if (DBMparentForm.TraceOnOffInfo[1] != -1)
            {   // ON位置情報なし、OFF位置情報あり
                SourceView(DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule);
                lno = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].iLineNo - 1;
                if (lno < listViewSource.Items.Count)
                    listViewSource.Items[lno].SubItems[0].Text = "OFF";
            }
            // OnOffModule keeps the full module path for later comparisons, while the label gets
            // the short name built by GetModeuleName.
            if (DBMparentForm.TraceOnOffInfo[0] != -1)
            {   // ONステータスラベル表示
                str1 = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule;
                DBMparentForm.OnOffModule[0] = str1;
                GetModeuleName(DBMparentForm.TraceOnOffInfo[0],ref str1);
                this.toolStripStatusLabelOn.Text = str1;
                // オンアドレス表示
                this.toolStripTextBoxOnAddress.Text = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stAddrerss;
                this.toolStripStatusLabelOn.BackColor = Color.Yellow;
            }
            if (DBMparentForm.TraceOnOffInfo[1] != -1)
            {   // OFFステータスラベル表示
                str1 = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule;
                DBMparentForm.OnOffModule[1] = str1;
                GetModeuleName(DBMparentForm.TraceOnOffInfo[1],ref str1);
                this.toolStripStatusLabelOff.Text = str1;
                // オフアドレス表示
                this.toolStripTextBoxOffAddress.Text = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stAddrerss;
                this.toolStripStatusLabelOff.BackColor = Color.YellowGreen;
            }
        }
        /// <summary>
        /// Builds a short display name. It takes the last '\\' segment, keeps the text before its
        /// first '.', and appends an extension chosen by the entry's stSourceType: "a" uses
        /// stAExtension, and "c" and "o" both use stCExtension. Any other type leaves strModule
        /// unchanged. For example, "D:\\prj\\main.lstobj" of type "o" with stCExtension "c" becomes
        /// "main.c".
        /// </summary>
        void GetModeuleName(int index, ref string strModule)
        {
            string str1 = strModule;
            string[] words = str1.Split('\\');
            string str2 = words[words.Length - 1];
            words = str2.Split('.');
            if(DBMparentForm.strctTextA2L[index].stSourceType == "a")
            {   // アセンブルファイル
                strModule = words[0]+"."+DBMparentForm.stAExtension;
            }
            if(DBMparentForm.strctTextA2L[index].stSourceType == "c")
            {   // Cファイル
                strModule = words[0]+"."+DBMparentForm.stCExtension;
            }
            if(DBMparentForm.strctTextA2L[index].stSourceType == "o")
            {   // オブジェクトファイル
                strModule = words[0]+"."+DBMparentForm.stCExtension;
            }
        }
        // ONアドレス設定
        private void SetOnAddress()
        {
            string[] words;
            int i, SelectIndex;
            string stModule = "";

            int info_index = 0;
            try
            {
                // With no selected row this indexer throws, and the empty catch ends the method
                // with nothing changed. The same happens for any later exception.
                SelectIndex = listViewSource.SelectedItems[0].Index;
                // Once an ON module is recorded, row lookups use that module's path rather than
                // the last opened file.
                if (DBMparentForm.OnOffModule[0] != "ON")
                {
                    fileName = DBMparentForm.OnOffModule[0];
                }
                if (fileName != "")
                {   // 対象ファイル情報あり
                    // Row index plus one is the one-based line number that strctTextA2L entries
                    // carry. A row with no matching entry yields -1 and is ignored.
                    info_index = SearchTextInfo(fileName, (SelectIndex + 1));
                    if (info_index != -1)
                    {   // 行情報あり
                        // The selected row acts as a toggle. A blank row becomes the ON point only
                        // when no ON address is set yet. A row already showing "ON" is cleared. A
                        // blank row while another ON exists does nothing, so the old point must be
                        // cleared first.
                        if (listViewSource.Items[SelectIndex].SubItems[0].Text == "")
                        {   // 未登録行
                            if (toolStripTextBoxOnAddress.Text == "")
                            {
                                DBMparentForm.TraceOnOffInfo[0] = info_index;
                                DBMparentForm.OnOffModule[0] = DBMparentForm.strctTextA2L[info_index].stModule;
                                toolStripTextBoxOnAddress.Text = DBMparentForm.strctTextA2L[info_index].stAddrerss;
                                // ONを登録
                                listViewSource.Items[SelectIndex].SubItems[0].Text = "ON";
                                // ステータスバー表示
                                words = fileName.Split('\\');
                                // Passing the array element by ref lets GetModeuleName rewrite the
                                // last path segment in place. The assignment to i keeps that index
                                // for the next line.
                                GetModeuleName(info_index,ref words[i = (words.Length - 1)]);
                                // ON位置のモジュール名称取得
                                this.toolStripStatusLabelOn.Text = words[i = (words.Length - 1)];
                                this.toolStripStatusLabelOn.BackColor = Color.Yellow;
                            }
                        }
                        else if(listViewSource.Items[SelectIndex].SubItems[0].Text == "ON")
                        {
                            DBMparentForm.TraceOnOffInfo[0] = -1;
                            DBMparentForm.OnOffModule[0] = "ON";
                            toolStripTextBoxOnAddress.Text = "";
                            listViewSource.Items[SelectIndex].SubItems[0].Text = "";
                            this.toolStripStatusLabelOn.Text = "ON";
                        }
                        // The OFF label is refreshed after every handled row, whichever branch ran
                        // above, so it keeps showing the OFF point's short name.
                        if (DBMparentForm.TraceOnOffInfo[1] != -1)
                        {
                            stModule = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule;
                            GetModeuleName(DBMparentForm.TraceOnOffInfo[1],ref stModule);
                            this.toolStripStatusLabelOff.Text = stModule;
                        }
                    }
                }
            }
            catch { }
        }
        // OFFアドレス設定
        private void SetOffAddress()
        {
            // Mirror of SetOnAddress for index 1, the OFF text box and the "OFF" mark, with the
            // same toggle rules and the same silent exit when no row is selected.
            string[] words;
            int info_index, SelectIndex;
            string stModule;
            try
            {
                SelectIndex = listViewSource.SelectedItems[0].Index;
                if (DBMparentForm.OnOffModule[1] != "OFF")
                {
                    fileName = DBMparentForm.OnOffModule[1];
                }
                if (fileName != "")
                {   // 対象ファイル情報あり
                    info_index = SearchTextInfo(fileName, (SelectIndex + 1));
                    if (info_index != -1)
                    {   // 行情報あり
                        if (listViewSource.Items[SelectIndex].SubItems[0].Text == "")
                        {   // 未登録行
                            if (toolStripTextBoxOffAddress.Text == "")
                            {
                                DBMparentForm.TraceOnOffInfo[1] = info_index;
                                DBMparentForm.OnOffModule[1] = DBMparentForm.strctTextA2L[info_index].stModule;
                                toolStripTextBoxOffAddress.Text = DBMparentForm.strctTextA2L[info_index].stAddrerss;
                                // OFFを登録
                                listViewSource.Items[SelectIndex].SubItems[0].Text = "OFF";
                                // ステータスバー表示
                                words = fileName.Split('\\');
                                GetModeuleName(info_index,ref words[words.Length - 1]);
                                this.toolStripStatusLabelOff.Text = words[words.Length - 1];
                                this.toolStripStatusLabelOff.BackColor = Color.YellowGreen;
                            }
                        }
                        else if (listViewSource.Items[SelectIndex].SubItems[0].Text == "OFF")
                        {
                            DBMparentForm.TraceOnOffInfo[1] = -1;
                            DBMparentForm.OnOffModule[1] = "OFF";
                            toolStripTextBoxOffAddress.Text = "";
                            listViewSource.Items[SelectIndex].SubItems[0].Text = "";
                            this.toolStripStatusLabelOff.Text = "OFF";
                        }
                        if (DBMparentForm.TraceOnOffInfo[0] != -1)
                        {
                            stModule = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule;
                            GetModeuleName(DBMparentForm.TraceOnOffInfo[0],ref stModule);
                            this.toolStripStatusLabelOn.Text = stModule;
                        }
                    }
                }
            }
            catch { }
        }
        // アドレスコンバートテキスト情報取得
        private int SearchTextInfo(string argModuleName, int argLineNo)
        {
            int i, size;
            int returns = -1;
            // 行番号情報取得
            argModuleName = argModuleName.ToLower();
            size = DBMparentForm.strctTextA2L.Length;
            for (i = 0; i < size; i++)
            {
                if (argModuleName == DBMparentForm.strctTextA2L[i].stModule.ToLower())
                {   // モジュール名一致
                    if (DBMparentForm.strctTextA2L[i].iLineNo == argLineNo)
                    {   // 行番号情報一致
                        returns = i;    //登録用配列位置取得
                        break;
                    }
                }
            }
            return returns;
        }

        // タイトルビュー表示
        private void SetTitleView()
        {
            // 一度クリアしてから各欄のタイトル設定
            listViewSource.Items.Clear();
            // Items and columns are both cleared so repeated calls do not stack extra columns. The
            // first column ("ST") is SubItems[0], where the ON/OFF marks go. The wide third column
            // keeps long source lines from being cut off.
            listViewSource.Columns.Clear();
            // 各欄のタイトル設定
            System.Windows.Forms.ColumnHeader title1 = new System.Windows.Forms.ColumnHeader();
            title1.Text = "ST";
            title1.Width = 40;  // 欄サイズ
            title1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            listViewSource.Columns.Add(title1);
            System.Windows.Forms.ColumnHeader title2 = new System.Windows.Forms.ColumnHeader();
            title2.Text = "行";
            title2.Width = 60;  // 欄サイズ
            title2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            listViewSource.Columns.Add(title2);
            System.Windows.Forms.ColumnHeader title3 = new System.Windows.Forms.ColumnHeader();
            title3.Text = "ソース";
            title3.Width = 2000;  // 欄サイズ
            title3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            listViewSource.Columns.Add(title3);
        }

        //リストビュー表示（ソース部分）
        private void SourceDataView(string srgOnOff, string argLine, string argSource)
        {
            // 一行リスト作成
            System.Windows.Forms.ListViewItem dataList = new System.Windows.Forms.ListViewItem();   // リストビューの各項目
            // Each row gets its own font and colours, matching the list's MidnightBlue background.
            System.Drawing.Font font = new System.Drawing.Font("ＭＳ ゴシック", 10, System.Drawing.FontStyle.Regular);
            System.Drawing.Color fcolor = System.Drawing.Color.White;
            System.Drawing.Color backColor = System.Drawing.Color.MidnightBlue;

            dataList.ForeColor = fcolor;
            dataList.BackColor = backColor;
            dataList.Font = font;

            // The item's Text is SubItems[0], the ST column. It starts as "" here, which is the
            // "unregistered row" state that SetOnAddress and SetOffAddress test.
            dataList.Text = srgOnOff;
            dataList.SubItems.Add(argLine, fcolor, backColor, font);
            dataList.SubItems.Add(argSource, fcolor, backColor, font);

            // リストビューorg行に1行追加
            listViewSource.Items.Add(dataList);
            // Scrolling back to row 0 after every add keeps the view at the top of the file while
            // it fills.
            listViewSource.EnsureVisible(0);
        }

        // ソースにトレースポイントがあるか？
        private void SourceTracePointView()
        {
            int lno;
            string[] words;

            // SouceOpen must run first. It may rewrite fileName to the .lstobj listing, and both
            // SourceView and the module comparisons below use the rewritten path.
            SouceOpen();
            // タイトル部分の描画
            SetTitleView();
            // ONアドレス、ON行の情報消去
            this.toolStripTextBoxOnAddress.Text = "";
            this.toolStripTextBoxOffAddress.Text = "";
            // 対象ソースをリストビューに表示
            SourceView(fileName);
            // 　ON位置情報あれば表示
            if (DBMparentForm.TraceOnOffInfo[0] != -1)
            {
                // The status bar always shows the recorded point's module, even when another file
                // is listed. The row mark is drawn only when the listed file is that module,
                // compared without regard to case.
                this.toolStripTextBoxOnAddress.Text = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stAddrerss;
                words = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule.Split('\\');
                GetModeuleName(DBMparentForm.TraceOnOffInfo[0],ref words[words.Length - 1]);
                this.toolStripStatusLabelOn.Text = words[words.Length - 1];
                this.toolStripStatusLabelOn.BackColor = Color.Yellow;
                if (fileName.ToLower() == DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule.ToLower())
                {
                    lno = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].iLineNo - 1;
                    listViewSource.Items[lno].SubItems[0].Text = "ON";
                }
                DBMparentForm.OnOffModule[0] = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[0]].stModule;
            }
            // 　OFF位置情報あれば表示
            if (DBMparentForm.TraceOnOffInfo[1] != -1)
            {
                this.toolStripTextBoxOffAddress.Text = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stAddrerss;
                words = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule.Split('\\');
                GetModeuleName(DBMparentForm.TraceOnOffInfo[1],ref words[words.Length - 1]);
                this.toolStripStatusLabelOff.Text = words[words.Length - 1];
                this.toolStripStatusLabelOff.BackColor = Color.YellowGreen;
                if (fileName.ToLower() == DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule.ToLower())
                {
                    lno = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].iLineNo - 1;
                    listViewSource.Items[lno].SubItems[0].Text = "OFF";
                }
                DBMparentForm.OnOffModule[1] = DBMparentForm.strctTextA2L[DBMparentForm.TraceOnOffInfo[1]].stModule;
            }
        }
        /// <summary>
        /// An assemble source is swapped for its listing. If the extension equals stAExtension,
        /// ignoring case, everything after the last '.' is replaced: "prog.s" with stAExtension "s"
        /// becomes "prog.lstobj". Other files keep their path.
        /// </summary>
        private void SouceOpen()
        {
            string[] words;
            string stExt = "";
            FileInfo FI = new FileInfo(fileName);
            stExt = FI.Extension.ToLower();
            words = fileName.Split('.');    //ファイルパスに“.”がないか確認する
            if ((words.Length != 1) && (stExt == "." + DBMparentForm.stAExtension.ToLower()))
            {   //ファイルパスに“.”があるか？ AND　拡張子がアセンブルファイルの拡張子の場合
                this.fileName = fileName.Substring(0, fileName.LastIndexOf('.')) + ".lstobj";
            }
        }
        // ソースファイル表示
        public void SourceView(string ModuleName)
        {
            // Reads the file as text with Encoding.Default and adds one row per line in order,
            // which is why row index n-1 holds line n. Any exception, such as a missing file, is
            // swallowed, and the list keeps whatever rows were already added.
            string str = "";    //１行文字列
            String strExt;      //(.＊)拡張子
            int i = 0;
            int j = 0;
            int lineno = 1;
            String lineStr = "";

            bool flag = true;

            //ソースファイルを開く
            try
            {
                StreamReader sr = new StreamReader(ModuleName, Encoding.Default);
                FileInfo FI = new FileInfo(ModuleName);
                strExt = FI.Extension.ToLower();
                if (strExt.CompareTo(".lstobj") == 0)
                {   //.lstobj　ならファイルの最初の２行はAssembleファイルの情報なので捨てる
                    // A .lstobj file loses its first two lines. The loop stops early when the end
                    // of the file is reached, so a file of two lines or fewer shows no rows at
                    // all.
                    for (j = 0; j < 2; j++)
                    {
                        str = sr.ReadLine();
                        if (sr.Peek() == -1)
                        {
                            flag = false;   // 最初の２行でファイル終了
                            break;
                        }
                    }
                }
                if (flag == true)
                {
                    while (sr.Peek() > -1)
                    {
                        str = sr.ReadLine();
                        // Each tab becomes four spaces, not padding to a tab stop, so column
                        // alignment in the source can shift.
                        str = str.Replace("\t", "    ");
                        if (strExt.CompareTo(".lstobj") == 0)
                        {   //.lstobj　ならビューに行番号表示しない
                            SourceDataView("", "", str);
                        }
                        else
                        {   //.c or .s　ならビューに行番号表示
                            // Line numbers are left-padded with spaces until they are longer than
                            // four characters: "7" becomes "    7" and "12345" stays as it is.
                            lineStr = lineno.ToString();
                            while (true)
                            {
                                i = lineStr.Length;
                                if (i > 4)
                                {
                                    break;
                                }
                                lineStr = " " + lineStr;
                            }
                            SourceDataView("", lineStr, str);
                        }
                        lineno++;
                    }
                }
                sr.Close();
            }
            catch  {
            }
        }
        //ドラッグアンドドロップ
        private void listViewSource_DragDrop(object sender, DragEventArgs e)
        {
            string[] recordFields;
            string[] filelist;
            int i, j;

            // Only a dropped path that equals, ignoring case, the first comma field of a
            // RecordSourceNameArray entry is shown. The first such file wins and the other dropped
            // files are ignored. Unlike the dialog, the path is used as dropped, without
            // ToA2LModuleName.
            filelist = (string[])e.Data.GetData(DataFormats.FileDrop, false);  // ドラッグされたデータ取得
            for (i = 0; i < filelist.Length; i++)
            {
                for (j = 0; j < DBMparentForm.RecordSourceNameArray.Count; j++)
                {
                    recordFields = DBMparentForm.RecordSourceNameArray[j].ToString().Split(',');
                    if (filelist[i].ToLower() == recordFields[0].ToLower())
                    {
                        fileName = filelist[i];
                        // 対象ファイルを表示
                        SourceTracePointView();
                        // Setting i past the end together with break leaves both loops after the
                        // first match.
                        i = filelist.Length;  //for文より抜けるため
                        break;
                    }
                }
            }
        }
        private void listViewSource_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect. Any other data is refused, so DragDrop never
            // sees it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
    }
}
