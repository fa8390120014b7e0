/*
 * Shows which lines of a chosen source file appear in a recorded trace, by listing the file with
 * the passed lines drawn in separate colors. All work runs on a timer keyed by the static JobNo.
 * Load sets 90, so the first tick checks that the label and trace files exist. Opening a file,
 * dropping one, or redisplaying sets 0, which runs CoveragePretreatment, CoverageExtraction and
 * CoverageListView in that order. Those steps share static state: the parsed header, the open
 * trace reader, and the sorted line array. The font, colors and window position are restored at
 * load and written back through DBMparentForm helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace DebugMonitor
{
    /// <summary>
    /// フォーム
    /// </summary>
    public class CoverageForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewCoverage;
        /// <summary>
        /// Runs every 1 ms and is never disabled in this class, so an idle tick keeps checking the
        /// parent's close request.
        /// </summary>
        private System.Windows.Forms.Timer timerCoverage;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 開くToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 閉じるToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem フォントTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem フォントToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 文字色ToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog sourceOpenFileDialog;
        private System.Windows.Forms.ToolStripMenuItem 背景色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 通過ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 通過文字色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 通過背景色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 再表示VToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;

        /// <summary>
        /// MakeTraceData fills this header from each trace record. It writes into arrays allocated
        /// by SerialDataHeadrClear, so Load must run that first.
        /// </summary>
        private static DBMparentForm.SerialDataHeadrStrct SerialReceiveHeadr;
        /// <summary>
        /// One passed source line: the line counter value to match while listing, and whether that
        /// line was reached during display.
        /// </summary>
        public struct CoverageModule
        {
            /// <summary>
            /// For C sources this is the label file's line number minus one, so it equals
            /// CoverageListView's zero-based counter. For assembler it is the label line unchanged.
            /// </summary>
            public int iLine;
            /// <summary>
            /// Set by CoverageListView when the listing reaches this line.
            /// </summary>
            public bool bMark;
        }
        /// <summary>
        /// Timer job selector: 90 means the startup file check, 0 means rebuild the coverage list,
        /// and -1 or any other value means idle. It is static, so every instance of this form
        /// shares it.
        /// </summary>
        static int JobNo = -1;
        /// <summary>
        /// Holds one fixed-length record header; the record's variable payload is read separately
        /// by MakeTraceData.
        /// </summary>
        static byte[] traceHeadData = new byte[DBMparentForm.TransmitHeadLength_imm];
        string stTargetPath = "";
        string stErrMss = "";
        /// <summary>
        /// Source chosen through the dialog or by drag-drop. CoveragePretreatment splits it on '.',
        /// CoverageListView opens it as a file, and Save uses it to offer a file name.
        /// </summary>
        static string cSourceName = "";
        string strObjectName = "";
        string strSourceType = "";
        static int iDataLength = 0;
        /// <summary>
        /// Replaced in Load and by the font menu; SourceView applies it to every row.
        /// </summary>
        static Font textFont = new Font("ＭＳ ゴシック", 10, FontStyle.Regular);
        static Color fontForeColor = Color.White;
        static Color fontBackColor = Color.MidnightBlue;
        static Color throughFontForeColor = Color.Black;
        static Color throughFontBackColor = Color.Yellow;
        /// <summary>
        /// Ascending and without duplicates, as built by CoverageExtraction. An empty array means
        /// there is no coverage to show.
        /// </summary>
        public static CoverageModule[] sModuleLine;
        //ファイルの読み取りに使用
        static StreamReader rdStream;
        /// <summary>
        /// Static so MakeTraceData can read each record's payload from the same position that
        /// CoverageExtraction is walking.
        /// </summary>
        static FileStream fs = null;
        static BinaryReader br = null;
        /// <summary>
        /// Set only when the Open dialog returns OK; redisplay does nothing while it is false.
        /// </summary>
        bool bViewFlag = false;

        /// <summary>
        /// Holds "address,line" strings for trace records that match the chosen module;
        /// CoverageExtraction collapses these into sModuleLine.
        /// </summary>
        ArrayList moduleAddress;

        #region フォームが破棄される前に、後始末に使用するコードです。

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup of the component container that owns the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoverageForm));
            this.listViewCoverage = new System.Windows.Forms.ListView();
            this.timerCoverage = new System.Windows.Forms.Timer(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.閉じるToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.フォントTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.フォントToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.文字色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.背景色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.通過ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.通過文字色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.通過背景色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.再表示VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sourceOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewCoverage
            // 
            this.listViewCoverage.AllowDrop = true;
            this.listViewCoverage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.listViewCoverage.BackColor = System.Drawing.Color.MidnightBlue;
            this.listViewCoverage.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listViewCoverage.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listViewCoverage.Location = new System.Drawing.Point(0, 26);
            this.listViewCoverage.Name = "listViewCoverage";
            this.listViewCoverage.Size = new System.Drawing.Size(731, 492);
            this.listViewCoverage.TabIndex = 0;
            this.listViewCoverage.UseCompatibleStateImageBehavior = false;
            this.listViewCoverage.View = System.Windows.Forms.View.Details;
            this.listViewCoverage.Resize += new System.EventHandler(this.listViewCoverage_Resize);
            this.listViewCoverage.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewCoverage_DragEnter);
            this.listViewCoverage.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewCoverage_DragDrop);
            // 
            // timerCoverage
            // 
            this.timerCoverage.Interval = 1;
            this.timerCoverage.Tick += new System.EventHandler(this.timerCoverage_Tick);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.フォントTToolStripMenuItem,
            this.通過ToolStripMenuItem,
            this.再表示VToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(731, 28);
            this.menuStrip.TabIndex = 6;
            this.menuStrip.Text = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.開くToolStripMenuItem,
            this.保存ToolStripMenuItem,
            this.閉じるToolStripMenuItem});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(92, 24);
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // 開くToolStripMenuItem
            // 
            this.開くToolStripMenuItem.Name = "開くToolStripMenuItem";
            this.開くToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.開くToolStripMenuItem.Size = new System.Drawing.Size(167, 24);
            this.開くToolStripMenuItem.Text = "開く";
            this.開くToolStripMenuItem.Click += new System.EventHandler(this.開くToolStripMenuItem_Click);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(167, 24);
            this.保存ToolStripMenuItem.Text = "保存";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 閉じるToolStripMenuItem
            // 
            this.閉じるToolStripMenuItem.Name = "閉じるToolStripMenuItem";
            this.閉じるToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.閉じるToolStripMenuItem.Size = new System.Drawing.Size(167, 24);
            this.閉じるToolStripMenuItem.Text = "閉じる";
            this.閉じるToolStripMenuItem.Click += new System.EventHandler(this.閉じるToolStripMenuItem_Click);
            // 
            // フォントTToolStripMenuItem
            // 
            this.フォントTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.フォントToolStripMenuItem,
            this.文字色ToolStripMenuItem,
            this.背景色ToolStripMenuItem});
            this.フォントTToolStripMenuItem.Name = "フォントTToolStripMenuItem";
            this.フォントTToolStripMenuItem.Size = new System.Drawing.Size(93, 24);
            this.フォントTToolStripMenuItem.Text = "フォント(&T)";
            // 
            // フォントToolStripMenuItem
            // 
            this.フォントToolStripMenuItem.Name = "フォントToolStripMenuItem";
            this.フォントToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.フォントToolStripMenuItem.Size = new System.Drawing.Size(178, 24);
            this.フォントToolStripMenuItem.Text = "フォント";
            this.フォントToolStripMenuItem.Click += new System.EventHandler(this.フォントToolStripMenuItem_Click);
            // 
            // 文字色ToolStripMenuItem
            // 
            this.文字色ToolStripMenuItem.Name = "文字色ToolStripMenuItem";
            this.文字色ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.文字色ToolStripMenuItem.Size = new System.Drawing.Size(178, 24);
            this.文字色ToolStripMenuItem.Text = "文字色";
            this.文字色ToolStripMenuItem.Click += new System.EventHandler(this.文字色ToolStripMenuItem_Click);
            // 
            // 背景色ToolStripMenuItem
            // 
            this.背景色ToolStripMenuItem.Name = "背景色ToolStripMenuItem";
            this.背景色ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.背景色ToolStripMenuItem.Size = new System.Drawing.Size(178, 24);
            this.背景色ToolStripMenuItem.Text = "背景色";
            this.背景色ToolStripMenuItem.Click += new System.EventHandler(this.背景色ToolStripMenuItem_Click);
            // 
            // 通過ToolStripMenuItem
            // 
            this.通過ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.通過文字色ToolStripMenuItem,
            this.通過背景色ToolStripMenuItem});
            this.通過ToolStripMenuItem.Name = "通過ToolStripMenuItem";
            this.通過ToolStripMenuItem.Size = new System.Drawing.Size(106, 24);
            this.通過ToolStripMenuItem.Text = "通過行の色(&P)";
            // 
            // 通過文字色ToolStripMenuItem
            // 
            this.通過文字色ToolStripMenuItem.Name = "通過文字色ToolStripMenuItem";
            this.通過文字色ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt)
                        | System.Windows.Forms.Keys.C)));
            this.通過文字色ToolStripMenuItem.Size = new System.Drawing.Size(194, 24);
            this.通過文字色ToolStripMenuItem.Text = "文字色";
            this.通過文字色ToolStripMenuItem.Click += new System.EventHandler(this.通過文字色ToolStripMenuItem_Click);
            // 
            // 通過背景色ToolStripMenuItem
            // 
            this.通過背景色ToolStripMenuItem.Name = "通過背景色ToolStripMenuItem";
            this.通過背景色ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt)
                        | System.Windows.Forms.Keys.B)));
            this.通過背景色ToolStripMenuItem.Size = new System.Drawing.Size(194, 24);
            this.通過背景色ToolStripMenuItem.Text = "背景色";
            this.通過背景色ToolStripMenuItem.Click += new System.EventHandler(this.通過背景色ToolStripMenuItem_Click);
            // 
            // 再表示VToolStripMenuItem
            // 
            this.再表示VToolStripMenuItem.Name = "再表示VToolStripMenuItem";
            this.再表示VToolStripMenuItem.Size = new System.Drawing.Size(81, 24);
            this.再表示VToolStripMenuItem.Text = "再表示(&V)";
            this.再表示VToolStripMenuItem.Click += new System.EventHandler(this.再表示VToolStripMenuItem_Click);
            // 
            // sourceOpenFileDialog
            // 
            this.sourceOpenFileDialog.Filter = "ソース|*.c;*.cpp;*.s;*.asm|ソースファイル|*.c;*.cpp;*.s;*.asm|全てのファイル|*.*";
            this.sourceOpenFileDialog.RestoreDirectory = true;
            this.sourceOpenFileDialog.ShowReadOnly = true;
            this.sourceOpenFileDialog.Title = "ソースファイルを開く";
            this.sourceOpenFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.sourceOpenFileDialog_FileOk);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "*.cove|*.cove|全てのファイル|*.*";
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // CoverageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(731, 518);
            this.Controls.Add(this.listViewCoverage);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "CoverageForm";
            this.Text = "カバレッジ";
            this.Load += new System.EventHandler(this.CoverageForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CoverageForm_FormClosed);
            this.Move += new System.EventHandler(this.CoverageForm_Move);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Only builds the controls; fonts, colors, position and the first timer job are set up in
        /// Load.
        /// </summary>
        public CoverageForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// Prepares shared label and source data, restores saved appearance and position, and
        /// starts the timer on the file-check job.
        /// </summary>
        private void CoverageForm_Load(object sender, EventArgs e)
        {
            // Makes the first tick run IsFileExists, so the form closes at once if the label or
            // trace file is missing.
            JobNo = 90;

            // Loads the label records and sorted address tables that CoverageExtraction searches;
            // the source name list is what drag-drop accepts.
            DBMparentForm.GetTextA2L();
            DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();

            SerialDataHeadrClear();

            textFont = new Font("ＭＳ ゴシック", 12, FontStyle.Regular);

            //フォント情報初期化
            fontForeColor = Color.White;
            fontBackColor = Color.MidnightBlue;
            throughFontForeColor = Color.Black;
            throughFontBackColor = Color.Yellow;

            // Loads font settings into DBMparentForm's shared font fields, from which both the
            // list font and the row font are then rebuilt.
            DBMparentForm.GetFontInfo(listViewCoverage.Font, "color\\_coverageFont.info");
            listViewCoverage.Font = new Font
            (
                    DBMparentForm.stFontName,
                    DBMparentForm.fFontSize,
                    DBMparentForm.ParentfStyle,
                    DBMparentForm.gFontUnit,
                    DBMparentForm.byGdiCharSet,
                    false);
            textFont = new Font
            (
                    DBMparentForm.stFontName,
                    DBMparentForm.fFontSize,
                    DBMparentForm.ParentfStyle,
                    DBMparentForm.gFontUnit,
                    DBMparentForm.byGdiCharSet,
                    false);

            //文字色
            byte[] forecolor = new byte[5];
            // Byte 4 equal to 1 marks a stored color; bytes 0 to 3 are passed to Color.FromArgb as
            // alpha, red, green and blue. Otherwise the defaults set above stay.
            forecolor = DBMparentForm.GetColorInfo("color\\_coverageForeColor.col");
            if (forecolor[4] == 1)
            {
                listViewCoverage.ForeColor = Color.FromArgb(forecolor[0], forecolor[1], forecolor[2], forecolor[3]);
                fontForeColor = Color.FromArgb(forecolor[0], forecolor[1], forecolor[2], forecolor[3]);
            }

            //背景色
            byte[] backcolor = new byte[5];
            backcolor = DBMparentForm.GetColorInfo("color\\_coverageBackColor.col");
            if (backcolor[4] == 1)
            {
                listViewCoverage.BackColor = Color.FromArgb(backcolor[0], backcolor[1], backcolor[2], backcolor[3]);
                fontBackColor = Color.FromArgb(backcolor[0], backcolor[1], backcolor[2], backcolor[3]);
            }


            byte[] tforecolor = new byte[5];
            tforecolor = DBMparentForm.GetColorInfo("color\\_throughForeColor.col");
            if (tforecolor[4] == 1)
            {
                throughFontForeColor = Color.FromArgb(tforecolor[0], tforecolor[1], tforecolor[2], tforecolor[3]);
            }

            //背景色
            byte[] tbackcolor = new byte[5];
            tbackcolor = DBMparentForm.GetColorInfo("color\\_throughBackColor.col");
            if (tbackcolor[4] == 1)
            {
                throughFontBackColor = Color.FromArgb(tbackcolor[0], tbackcolor[1], tbackcolor[2], tbackcolor[3]);
            }
            timerCoverage.Enabled = true;

            // "0, 0, -1, -1" means no saved placement. Otherwise the string is "x,y,w,h": for
            // example "100,50,731,518" moves the form to (100,50) and sizes it 731 by 518. The
            // size is applied only when the width is positive.
            if (DBMparentForm.strCoverageFormViewPoint != "0, 0, -1, -1")
            {
                string[] point = DBMparentForm.strCoverageFormViewPoint.Split(',');
                Location = new System.Drawing.Point(int.Parse(point[0]), int.Parse(point[1]));
                if (int.Parse(point[2]) > 0)
                {
                    Size = new Size(int.Parse(point[2]), int.Parse(point[3]));
                }

            }

        }

        /// <summary>
        /// Each tick dispatches on JobNo and sets it back to -1 after the job, so a job runs once.
        /// </summary>
        private void timerCoverage_Tick(object sender, EventArgs e)
        {

            switch (JobNo)
            {
                case 0://開く　Analyisから
                    //Trace信号からカバレッジ情報作成
                    CoveragePretreatment();
                    // This runs even when CoveragePretreatment set JobNo to -1 for an unsupported
                    // extension; with no matching type, no trace record matches.
                    CoverageExtraction();
                    // With no coverage, CoverageExtraction has already shown a message and the
                    // current list is left as it is.
                    if (sModuleLine.Length != 0)
                    {
                        CoverageListView();
                    }
                    JobNo = -1;
                    break;

                // If both files are missing, stErrMss holds only the trace-file message, because
                // that check assigns it last.
                case 90://初期化
                    {
                        bool ret = false;

                        stErrMss = "";
                        ret = IsFileExists();
                        JobNo = -1;
                        if (ret == false)
                        {
                            MessageBox.Show(stErrMss, "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.Close();
                            this.Dispose();
                        }
                    }
                    break;

                default:
                    // Lets the parent close this form by setting a shared flag, which the running
                    // timer picks up.
                    if (DBMparentForm.bFormClosedRequestFlag)
                    {
                        this.Close();
                        this.Dispose();
                    }
                    break;
            }//switch
        }

        //コンテキストメニューから「再表示」
        private void 再表示VToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reruns the whole build, so new colors or fonts from the menu handlers are applied to
            // every row.
            if (bViewFlag)
            {
                timerCoverage.Interval = 1;
                timerCoverage.Enabled = true;
                JobNo = 0;
            }
        }


        //　コンテキストメニュー「開く」
        private void 開くToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ソースファイル選択
            stTargetPath = DBMparentForm.stTargetPath;

            sourceOpenFileDialog.InitialDirectory = stTargetPath;
            // Replaces the filter set in InitializeComponent each time the dialog opens.
            sourceOpenFileDialog.Filter = "ソースリスト|*.c;*.cpp;*.s;*.asm|全てのファイル|*.*";
            sourceOpenFileDialog.FileName = "";
            // If the dialog is cancelled, cSourceName stays empty, so Save does nothing until a
            // file is chosen, and redisplay does nothing either.
            cSourceName = "";
            bViewFlag = false;

            // sourceOpenFileDialog_FileOk has already set cSourceName before ShowDialog returns
            // OK, so the job started here sees the new name.
            if (sourceOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                bViewFlag = true;
                JobNo = 0;
                timerCoverage.Enabled = true;
            }
        }

        //フォーム終了時の処理
        private void CoverageForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Tells the parent this view is closed, then releases any trace and source readers
            // still held.
            DBMparentForm.bCoverageFormViewStat = false;
            try
            {
                if (br != null)
                {
                    br.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
                // rdStream stays null until a listing has been shown; the empty catch ignores that
                // exception and any close failure.
                rdStream.Close();
            }
            catch
            {
            }
        }

        //OpenFileDialogで決定
        private void sourceOpenFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Stores whatever ToA2LModuleName returns for the chosen path; this value, not the raw
            // dialog path, is what later steps use.
            cSourceName = DBMparentForm.ToA2LModuleName(sourceOpenFileDialog.FileName);
        }

        //コンテキストメニュー「閉じる」
        private void 閉じるToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();

        }
        //コンテキストメニュー「フォント」
        private void フォントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same info file name that Load reads. The row font is then rebuilt from
            // DBMparentForm's shared font fields.
            DBMparentForm.MakeFontInfo(textFont, fontForeColor, "color\\_coverageFont.info");
            DBMparentForm.GetFontInfo(textFont, "color\\_coverageFont.info");
            textFont = new Font
                (DBMparentForm.stFontName,
                DBMparentForm.fFontSize, 
                DBMparentForm.ParentfStyle,
                DBMparentForm.gFontUnit,
                DBMparentForm.byGdiCharSet,
                false);
            // Redisplays only when a file was opened through the dialog (bViewFlag).
            再表示VToolStripMenuItem_Click(sender, e);
        }

        //コンテキストメニュー「文字色」
        private void 文字色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte[] color = new byte[5];
            // Uses bytes 0 to 3 of the returned array as ARGB, like Load. The file name matches
            // the one Load reads, so the choice is restored on the next load.
            color = DBMparentForm.MakeColorInfo(fontForeColor, "color\\_coverageForeColor.col");
            fontForeColor = Color.FromArgb(color[0], color[1], color[2], color[3]);
            再表示VToolStripMenuItem_Click(sender, e);
        }

        //コンテキストメニュー「背景色」
        private void 背景色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte[] color = new byte[5];
            color = DBMparentForm.MakeColorInfo(fontBackColor, "color\\_coverageBackColor.col");
            fontBackColor = Color.FromArgb(color[0], color[1], color[2], color[3]);
            再表示VToolStripMenuItem_Click(sender, e);
        }

        private void 通過文字色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte[] color = new byte[5];
            color = DBMparentForm.MakeColorInfo(fontForeColor, "color\\_throughForeColor.col");
            throughFontForeColor = Color.FromArgb(color[0], color[1], color[2], color[3]);
            再表示VToolStripMenuItem_Click(sender, e);
        }

        private void 通過背景色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte[] color = new byte[5];
            color = DBMparentForm.MakeColorInfo(fontForeColor, "color\\_throughBackColor.col");
            throughFontBackColor = Color.FromArgb(color[0], color[1], color[2], color[3]);
            再表示VToolStripMenuItem_Click(sender, e);
        }

        //カバレッジデータ保存
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] token;
            string dir = "";

            // With no source chosen, no save dialog is shown.
            if (cSourceName != "")
            {
                dir = DBMparentForm.stTargetPath;
                // Suggests the bare file name: for example "C:\src\main.c" gives "main.c", then
                // "main".
                token = cSourceName.Split('\\'); //セパレータ指定
                token = token[token.Length - 1].Split('.');

                saveFileDialog.FileName = token[0];
                saveFileDialog.InitialDirectory = dir;
                // The file is written by saveFileDialog_FileOk, not after this call returns.
                saveFileDialog.ShowDialog();
            }
        }

        //ファイル保存
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            string argFileName = saveFileDialog.FileName;

            // Writes the rows now in the list, so a save before any listing produces an empty
            // file.
            OutCoverageList(argFileName);
        }

        //フォーム移動時の処理
        private void CoverageForm_Move(object sender, EventArgs e)
        {
            // The Move event and the list's Resize event both keep the parent's placement string
            // current, and Load reads that string next time.
            GetLocation_Size(ref DBMparentForm.strCoverageFormViewPoint);
        }

        //フォームのサイズ変更時の処理
        private void listViewCoverage_Resize(object sender, EventArgs e)
        {
            GetLocation_Size(ref DBMparentForm.strCoverageFormViewPoint);
        }
        //位置と大きさを再計算
        private void GetLocation_Size(ref string data)
        {
            // Builds "x,y,w,h", then lets the parent adjust it. If no open form is named
            // DBMparentForm, the exception is swallowed and the raw string is kept.
            data = Location.X.ToString() + "," + Location.Y.ToString() + "," + Size.Width.ToString() + "," + Size.Height.ToString();
            try
            {
                DBMparentForm ParentF = (DBMparentForm)Application.OpenForms["DBMparentForm"];
                ParentF.PositionalCalculation(ref data);

            }
            catch
            {
            }
        }
        //ソース情報取得
        private void CoveragePretreatment()
        {
            // Works out the source type and the module name that trace records must match, from
            // the file extension.
            moduleAddress = new ArrayList();

            strSourceType = "";
            // Expects at least one '.' in cSourceName; token[1] is the text between the first and
            // second dots.
            string[] token = cSourceName.ToLower().Split('.'); ;

            JobNo = 1;

            //コンパイル形式
            if (token[1] == DBMparentForm.stCExtension)//"c"
            {
                //C言語
                strSourceType = "c";
                // For C, the whole lower-cased name is compared with the label records' module
                // name.
                strObjectName = cSourceName.ToLower();
            }
            else if (token[1] == DBMparentForm.stAExtension)
            {
                //アセンブラ
                strSourceType = "a";
                // For assembler, the module to match is the base name plus ".lstobj": for example
                // "boot.s" becomes "boot.lstobj", if the assembler extension is "s".
                strObjectName = token[0] + ".lstobj";
                strObjectName = strObjectName.ToLower();
            }
            else
            {
                //対象外
                JobNo = -1;
            }
        }

        //トレースファイル一次取り込み
        //　モジュール＋ラインNoがキーになっている
        private void CoverageExtraction()
        {
            string[] token;

            int retsize = 0;
            int i;

            string hexAddress8 = "";
            UInt32 hexAddress = 0;
            string hexAddress8L = "";
            UInt32 hexAddressL = 0;

            int line = 0;
            int index = 0;
            int textIndex = 0;

            // Each record is a fixed header followed by a payload whose length the header gives.
            // The loop stops when Read returns zero bytes at end of file.
            fs = new FileStream(DBMparentForm.stDebugPath + "__Traceview_.info", FileMode.Open, FileAccess.Read);
            br = new BinaryReader(fs);
            while (true)
            {
                //１行よみこみ
                retsize = br.Read(traceHeadData, 0, DBMparentForm.TransmitHeadLength_imm);
                if (retsize <= 0)
                {
                    break;
                }
                //トレース情報作成
                MakeTraceData(traceHeadData);

                //１６進アドレス８桁抽出
                DBMparentForm.Make64to32x2_Address(SerialReceiveHeadr.btAddress, ref hexAddress8, ref hexAddress, ref hexAddress8L, ref hexAddressL);

                //ソースアドレスの一致を取得
                index = Array.BinarySearch(DBMparentForm.iSourceAddress, (ulong)hexAddress); //２分法

                //一致したら
                if (index > -1)
                {
                    // Array.BinarySearch needs iSourceAddress to be sorted ascending. An exact
                    // hit's index is mapped through iCSourceIndex to a label record, which must
                    // then match both the source type and the module name.
                    textIndex = DBMparentForm.iCSourceIndex[index];

                    //マイコン種類
                    if (strSourceType == DBMparentForm.strctTextA2L[textIndex].stSourceType)
                    {
                        //ModuleName=objectName
                        if (strObjectName == DBMparentForm.strctTextA2L[textIndex].stModule.ToLower())
                        {
                            line = DBMparentForm.strctTextA2L[textIndex].iLineNo;
                            if (strSourceType == "c")
                            {
                                line--;
                            }
                            //アドレスの保持
                            moduleAddress.Add(hexAddress8 + "," + line.ToString());
                        }
                    }
                }
            }

           // Closed here and again on form close; the FormClosed handler tolerates closing twice.
           if (br != null)
            {
                br.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }

            // CoverageListView needs the lines ascending, one entry per line.
            SortedList lines = new SortedList();
            for (i = 0; i < moduleAddress.Count; i++)
            {
                token = moduleAddress[i].ToString().Split(',');
                lines[int.Parse(token[1])] = token[0];
            }
            ArrayList result = new ArrayList(lines.Keys);

            //情報の表示
            if (result.Count != 0)
            {
                sModuleLine = new CoverageModule[result.Count];
                for (i = 0; i < result.Count; i++)
                {
                    // short.Parse limits a line number to 32767; a larger one throws
                    // OverflowException.
                    sModuleLine[i].iLine = short.Parse(result[i].ToString());
                }
            }
            else
            {
                // An empty array, not null, so the tick handler's Length test skips the listing.
                sModuleLine = new CoverageModule[0];
                JobNo = -1;
                MessageBox.Show("カバレッジ情報が有りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        //ライン行と比較しながらソース表示
        private void CoverageListView()
        {
            string textLine = "";
            int index = 0;
            int line;
            string[] token;
            bool b;


            // Called before reading stAExtension, which decides whether the counter starts at 0 or
            // 1.
            DBMparentForm.GetSourceExtension();
            token = cSourceName.ToLower().Split('.');
            if (DBMparentForm.stAExtension == token[token.Length-1])
            {
                line = 1;
            }
            else
            {
                line = 0;
            }

            //ファイルの読み取り(ソースリスト)
            rdStream = new StreamReader(cSourceName, System.Text.Encoding.Default);

            // Clears the old rows and columns, so each build replaces the listing.
            SetStandardTitle();  //リスト項目設定

            // Merges the file with sModuleLine by walking both in order. index advances only on an
            // exact match, so marking relies on the entries being line counter values reached in
            // ascending order.
            while (0 <= rdStream.Peek())
            {
                textLine = rdStream.ReadLine();
                b = false;

                if (index < sModuleLine.Length)
                {
                    if (sModuleLine[index].iLine == line)
                    {
                        sModuleLine[index].bMark = true;
                        b = sModuleLine[index].bMark;
                        index++;
                    }
                }
                // The number shown is the counter after incrementing. For C the first file line
                // shows as 1; for assembler it shows as 2.
                line++;
                SourceView(line, textLine, b);

            }//while
            // The reader is left assigned after closing, so the close in FormClosed is reached
            // without a null reference.
            rdStream.Close();
        }

        //シリアルデータクリア
        private void SerialDataHeadrClear()
        {
            int i;

            // Allocates the fixed-size arrays that MakeTraceData fills by index, and fills every
            // byte with 0xFF.
            SerialReceiveHeadr.btCommand = new byte[2];
            SerialReceiveHeadr.btCommand[0] = 0xFF;
            SerialReceiveHeadr.btCommand[1] = 0xFF;
            SerialReceiveHeadr.btCommandNo = 0xFF;
            SerialReceiveHeadr.btAddressType = 0xFF;
            SerialReceiveHeadr.btAddress = new byte[8];
            for (i = 0; i < 8; i++)
            {
                SerialReceiveHeadr.btAddress[i] = 0xFF;
            }
            SerialReceiveHeadr.btLength = new byte[2];
            SerialReceiveHeadr.btLength[0] = 0xFF;
            SerialReceiveHeadr.btLength[1] = 0xFF;
            SerialReceiveHeadr.btDataType = new byte[2];
            SerialReceiveHeadr.btDataType[0] = 0xFF;
            SerialReceiveHeadr.btDataType[1] = 0xFF;
            SerialReceiveHeadr.btDataLength = new byte[2];
            SerialReceiveHeadr.btDataLength[0] = 0xFF;
            SerialReceiveHeadr.btDataLength[1] = 0xFF;

        }

        //参照ファイルの存在確認
        private bool IsFileExists()
        {
            // Checks both files before any trace read, so CoverageExtraction can open the trace
            // file without a missing-file failure.
            bool ret = true;

            //ファイル無し
            if (!File.Exists(DBMparentForm.stDebugPath + "__usertext_.a2l"))
            {
                stErrMss = "ラベル情報のファイルが有りません。\n" + "メニューの情報収集を実行して下さい。";
                ret = false;
            }
            if (!File.Exists(DBMparentForm.stDebugPath + "__Traceview_.info"))
            {
                stErrMss = "トレースデータが有りません。";
                ret = false;
            }
            return ret;
        }
        //リストビュー標準見出し
        private void SetStandardTitle()
        {
            ColumnHeader hd;

            //見出し設定
            listViewCoverage.Items.Clear();
            // Column widths 60 + 665 = 725 fit inside the 731-pixel list.
            listViewCoverage.Columns.Clear();
            //見出し
            hd = new ColumnHeader();
            hd.Text = "Line";
            hd.Width = 60;
            hd.TextAlign = HorizontalAlignment.Right;
            listViewCoverage.Columns.Add(hd);

            hd = new ColumnHeader();
            hd.Text = "Coverage History";
            hd.Width = 665;
            hd.TextAlign = HorizontalAlignment.Left;
            listViewCoverage.Columns.Add(hd);

        }

        //ソース表示
        private void SourceView(int line, string source, bool bMark)
        {
            Color foreColor;
            Color backColor;

            int index = 0;
            string textLine;
            ListViewItem item1 = new ListViewItem();

            // Passed lines use the through colors and other lines the normal ones. OutCoverageList
            // later tells them apart by the second column's back color.
            if (bMark)
            {
                foreColor = throughFontForeColor;
                backColor = throughFontBackColor;
            }
            else
            {
                foreColor = fontForeColor;
                backColor = fontBackColor;
            }

            //１行目
            item1.ForeColor = foreColor;
            item1.BackColor = backColor;
            item1.Font = textFont;
            item1.Text = line.ToString();
            // Expands each tab to four spaces, so tab stops in the source are not kept.
            textLine = source.Replace("\t", "    ");	// 全ての「\t」を「    」に置き換え
            item1.SubItems.Add(textLine, foreColor, backColor, textFont);
            listViewCoverage.Items.Add(item1);
            index = listViewCoverage.Items.Count - 1;
            // Without this, the item's style would override the subitem's own colors and font.
            listViewCoverage.Items[index].UseItemStyleForSubItems = false;
        }
        
        /// <summary>
        /// Parses 20 header bytes from strmBuff in order: command (2), command number (1), address
        /// type (1), address (8), length (2), data type (2), data length (2). It then reads the
        /// payload from the shared reader, so it works only while CoverageExtraction holds br open.
        /// </summary>
        public void MakeTraceData(byte[] strmBuff)
        {
            int ptr = 0;
            int i;

            SerialReceiveHeadr.btCommand[0] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btCommand[1] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btCommandNo = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btAddressType = strmBuff[ptr];
            ptr++;
            for (i = 0; i < 8; i++)
            {
                SerialReceiveHeadr.btAddress[i] = strmBuff[ptr];
                ptr++;
            }
            // ConvertEndian's result replaces the array, so the address passed to
            // Make64to32x2_Address is the converted one.
            SerialReceiveHeadr.btAddress = DBMparentForm.ConvertEndian(SerialReceiveHeadr.btAddress);

            SerialReceiveHeadr.btLength[0] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btLength[1] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btDataType[0] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btDataType[1] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btDataLength[0] = strmBuff[ptr];
            ptr++;
            SerialReceiveHeadr.btDataLength[1] = strmBuff[ptr];
            ptr++;

            SerialReceiveHeadr.btDataLength = DBMparentForm.ConvertEndian(SerialReceiveHeadr.btDataLength);
            // Reads the two converted bytes as a UInt16 in the machine's byte order; this decides
            // how many payload bytes to skip.
            iDataLength = System.BitConverter.ToUInt16(SerialReceiveHeadr.btDataLength,0);

            SerialReceiveHeadr.btVariableData = new byte[iDataLength];
            // Consuming the payload moves the reader to the next header; the count Read returns is
            // not checked.
            br.Read(SerialReceiveHeadr.btVariableData, 0, iDataLength);
        }
        /// <summary>
        /// Writes each row's source text after a tab, with a leading "*" on passed lines.
        /// </summary>
        private void OutCoverageList(string argFileName)
        {
            Color foreColor;
            string textLine = "";
            int i;

            StreamWriter sw;

            //ファイルの書込み
            sw = new StreamWriter(argFileName, false, System.Text.Encoding.Default);

            for (i = 0; i < listViewCoverage.Items.Count; i++)
            {
                //文字列
                textLine = listViewCoverage.Items[i].SubItems[1].Text;
                // The back color is what marks a passed row; if the normal and through back colors
                // are equal, every row gets the "*".
                foreColor = listViewCoverage.Items[i].SubItems[1].BackColor;
                textLine = "\t" + textLine;
                if (throughFontBackColor == foreColor)
                {
                    textLine = "*" + textLine;
                }
                sw.WriteLine(textLine);
            }
            sw.Close();
        }

        //ドラッグアンドドロップ
        private void listViewCoverage_DragDrop(object sender, DragEventArgs e)
        {
            string[] strFullName;
            string[] token;
            int i,j;

            //ドラッグされているファイルを一つずつ処理
            strFullName = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // Accepts only a dropped path that matches the first comma field of a
            // RecordSourceNameArray entry, ignoring case; the first match wins.
            for (i = 0; i < strFullName.Length; i++)
            {
                //ソースファイルか拡張子をチェックする
                for (j = 0; j < DBMparentForm.RecordSourceNameArray.Count; j++)
                {
                    token = DBMparentForm.RecordSourceNameArray[j].ToString().Split(',');
                    if (strFullName[i].ToLower() == token[0].ToLower())
                    {
                        cSourceName = strFullName[i];
                        // Setting i to the array length ends the outer loop after the inner break.
                        // bViewFlag is not set here, so redisplay depends on an earlier dialog
                        // open.
                        i = strFullName.Length; //iをstrFullNameの要素に設定して抜ける
                        //ソースファイルを開く
                        JobNo = 0;
                        timerCoverage.Enabled = true;
                        break;
                    }
                }
            }
        }

        //ドラッグエンター処理
        private void listViewCoverage_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops show the copy cursor; anything else is refused before the drop
            // happens.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //ファイルのドラッグの場合はCopy
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                //ファイル以外はすべて受け取らない
                e.Effect = DragDropEffects.None;
            }
        }


    }
}
