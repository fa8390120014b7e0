namespace DebugMonitor
{
    partial class DBMparentForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBMparentForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEmbedProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCompile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRomModule = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSourceList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSourceFileList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemWatch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLogging = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMemory = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMemoryWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMemoryCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMemoryDump = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBreak = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemWatchBreak = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBreakList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTraceSection = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTraceView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCoverage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDebugEnvironment = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRun = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.components = new System.ComponentModel.Container();
            this.serialTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuBuild,
            this.menuDebug,
            this.menuView,
            this.menuMemory,
            this.menuBreak,
            this.menuTrace,
            this.menuSetting});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(984, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNewProject,
            this.menuItemEmbedProject,
            this.menuItemOpenProject});
            this.menuFile.Name = "menuFile";
            this.menuFile.Text = "ファイル";
            this.menuFile.DropDownOpening += new System.EventHandler(this.menuFile_DropDownOpening);
            // 
            // menuItemNewProject
            // 
            this.menuItemNewProject.Name = "menuItemNewProject";
            this.menuItemNewProject.Text = "新規プロジェクト";
            this.menuItemNewProject.Click += new System.EventHandler(this.menuItemNewProject_Click);
            // 
            // menuItemEmbedProject
            // 
            this.menuItemEmbedProject.Enabled = false;
            this.menuItemEmbedProject.Name = "menuItemEmbedProject";
            this.menuItemEmbedProject.Text = "組込み関数プロジェクト作成";
            this.menuItemEmbedProject.Click += new System.EventHandler(this.menuItemEmbedProject_Click);
            // 
            // menuItemOpenProject
            // 
            this.menuItemOpenProject.Name = "menuItemOpenProject";
            this.menuItemOpenProject.Text = "プロジェクトを開く";
            // 
            // menuBuild
            // 
            this.menuBuild.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCompile,
            this.menuItemRomModule,
            this.menuItemInformation});
            this.menuBuild.Name = "menuBuild";
            this.menuBuild.Text = "ビルド";
            // 
            // menuItemCompile
            // 
            this.menuItemCompile.Name = "menuItemCompile";
            this.menuItemCompile.Text = "ビルド";
            this.menuItemCompile.Click += new System.EventHandler(this.menuItemCompile_Click);
            // 
            // menuItemRomModule
            // 
            this.menuItemRomModule.Name = "menuItemRomModule";
            this.menuItemRomModule.Text = "ROMモジュール指定";
            this.menuItemRomModule.Click += new System.EventHandler(this.menuItemRomModule_Click);
            // 
            // menuItemInformation
            // 
            this.menuItemInformation.Name = "menuItemInformation";
            this.menuItemInformation.Text = "情報収集（アッセンブルリスト生成）";
            this.menuItemInformation.Click += new System.EventHandler(this.menuItemInformation_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSourceList,
            this.menuItemSourceFileList,
            this.menuItemRegister,
            this.menuItemWatch,
            this.menuItemLogging});
            this.menuView.Name = "menuView";
            this.menuView.Text = "表示";
            // 
            // menuItemSourceList
            // 
            this.menuItemSourceList.Name = "menuItemSourceList";
            this.menuItemSourceList.Text = "ソースリスト";
            this.menuItemSourceList.Click += new System.EventHandler(this.menuItemSourceList_Click);
            // 
            // menuItemSourceFileList
            // 
            this.menuItemSourceFileList.Name = "menuItemSourceFileList";
            this.menuItemSourceFileList.Text = "ソースファイル一覧";
            this.menuItemSourceFileList.Click += new System.EventHandler(this.menuItemSourceFileList_Click);
            // 
            // menuItemRegister
            // 
            this.menuItemRegister.Name = "menuItemRegister";
            this.menuItemRegister.Text = "レジスタ";
            this.menuItemRegister.Click += new System.EventHandler(this.menuItemRegister_Click);
            // 
            // menuItemWatch
            // 
            this.menuItemWatch.Name = "menuItemWatch";
            this.menuItemWatch.Text = "変数ウォッチ";
            this.menuItemWatch.Click += new System.EventHandler(this.menuItemWatch_Click);
            // 
            // menuItemLogging
            // 
            this.menuItemLogging.Name = "menuItemLogging";
            this.menuItemLogging.Text = "ログ";
            this.menuItemLogging.Click += new System.EventHandler(this.menuItemLogging_Click);
            // 
            // menuMemory
            // 
            this.menuMemory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemMemoryWrite,
            this.menuItemMemoryCopy,
            this.menuItemMemoryDump});
            this.menuMemory.Name = "menuMemory";
            this.menuMemory.Text = "メモリ";
            // 
            // menuItemMemoryWrite
            // 
            this.menuItemMemoryWrite.Name = "menuItemMemoryWrite";
            this.menuItemMemoryWrite.Text = "メモリ書込み";
            this.menuItemMemoryWrite.Click += new System.EventHandler(this.menuItemMemoryWrite_Click);
            // 
            // menuItemMemoryCopy
            // 
            this.menuItemMemoryCopy.Name = "menuItemMemoryCopy";
            this.menuItemMemoryCopy.Text = "ブロックコピー/移動";
            this.menuItemMemoryCopy.Click += new System.EventHandler(this.menuItemMemoryCopy_Click);
            // 
            // menuItemMemoryDump
            // 
            this.menuItemMemoryDump.Name = "menuItemMemoryDump";
            this.menuItemMemoryDump.Text = "メモリーダンプ";
            this.menuItemMemoryDump.Click += new System.EventHandler(this.menuItemMemoryDump_Click);
            // 
            // menuBreak
            // 
            this.menuBreak.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBreakList,
            this.menuItemWatchBreak});
            this.menuBreak.Name = "menuBreak";
            this.menuBreak.Text = "ブレーク";
            // 
            // menuItemBreakList
            // 
            this.menuItemBreakList.Name = "menuItemBreakList";
            this.menuItemBreakList.Text = "ブレークポイント一覧";
            this.menuItemBreakList.Click += new System.EventHandler(this.menuItemBreakList_Click);
            // 
            // menuItemWatchBreak
            // 
            this.menuItemWatchBreak.Name = "menuItemWatchBreak";
            this.menuItemWatchBreak.Text = "ウォッチブレーク";
            this.menuItemWatchBreak.Click += new System.EventHandler(this.menuItemWatchBreak_Click);
            // 
            // menuTrace
            // 
            this.menuTrace.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemTraceSection,
            this.menuItemTraceView,
            this.menuItemCoverage});
            this.menuTrace.Name = "menuTrace";
            this.menuTrace.Text = "トレース";
            // 
            // menuItemTraceSection
            // 
            this.menuItemTraceSection.Name = "menuItemTraceSection";
            this.menuItemTraceSection.Text = "トレース区間";
            this.menuItemTraceSection.Click += new System.EventHandler(this.menuItemTraceSection_Click);
            // 
            // menuItemTraceView
            // 
            this.menuItemTraceView.Name = "menuItemTraceView";
            this.menuItemTraceView.Text = "トレース結果";
            this.menuItemTraceView.Click += new System.EventHandler(this.menuItemTraceView_Click);
            // 
            // menuItemCoverage
            // 
            this.menuItemCoverage.Name = "menuItemCoverage";
            this.menuItemCoverage.Text = "カバレッジ";
            this.menuItemCoverage.Click += new System.EventHandler(this.menuItemCoverage_Click);
            // 
            // menuSetting
            // 
            this.menuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDebugEnvironment});
            this.menuSetting.Name = "menuSetting";
            this.menuSetting.Text = "設定";
            // 
            // menuItemDebugEnvironment
            // 
            this.menuItemDebugEnvironment.Name = "menuItemDebugEnvironment";
            this.menuItemDebugEnvironment.Text = "デバッグ環境";
            this.menuItemDebugEnvironment.Click += new System.EventHandler(this.menuItemDebugEnvironment_Click);
            // 
            // menuDebug
            // 
            this.menuDebug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDownload,
            this.menuItemRun,
            this.menuItemStop});
            this.menuDebug.Name = "menuDebug";
            this.menuDebug.Text = "デバッグ";
            // 
            // menuItemDownload
            // 
            this.menuItemDownload.Name = "menuItemDownload";
            this.menuItemDownload.Text = "ダウンロード";
            this.menuItemDownload.Click += new System.EventHandler(this.menuItemDownload_Click);
            // 
            // menuItemRun
            // 
            this.menuItemRun.Name = "menuItemRun";
            this.menuItemRun.Text = "実行";
            this.menuItemRun.Click += new System.EventHandler(this.menuItemRun_Click);
            // 
            // menuItemStop
            // 
            this.menuItemStop.Name = "menuItemStop";
            this.menuItemStop.Text = "停止";
            this.menuItemStop.Click += new System.EventHandler(this.menuItemStop_Click);
            // 
            // serialTimer
            // 
            this.serialTimer.Enabled = true;
            this.serialTimer.Interval = 10;
            this.serialTimer.Tick += new System.EventHandler(this.serialTimer_Tick);
            // 
            // DBMparentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 681);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "DBMparentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Debug Monitor";
            this.Load += new System.EventHandler(this.DBMparentForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DBMparentForm_FormClosing);
            this.Move += new System.EventHandler(this.DBMparentForm_Move);
            this.Resize += new System.EventHandler(this.DBMparentForm_Move);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemNewProject;
        private System.Windows.Forms.ToolStripMenuItem menuItemEmbedProject;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpenProject;
        private System.Windows.Forms.ToolStripMenuItem menuBuild;
        private System.Windows.Forms.ToolStripMenuItem menuItemCompile;
        private System.Windows.Forms.ToolStripMenuItem menuItemRomModule;
        private System.Windows.Forms.ToolStripMenuItem menuItemInformation;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuItemSourceList;
        private System.Windows.Forms.ToolStripMenuItem menuItemSourceFileList;
        private System.Windows.Forms.ToolStripMenuItem menuItemRegister;
        private System.Windows.Forms.ToolStripMenuItem menuItemWatch;
        private System.Windows.Forms.ToolStripMenuItem menuItemLogging;
        private System.Windows.Forms.ToolStripMenuItem menuMemory;
        private System.Windows.Forms.ToolStripMenuItem menuItemMemoryWrite;
        private System.Windows.Forms.ToolStripMenuItem menuItemMemoryCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemMemoryDump;
        private System.Windows.Forms.ToolStripMenuItem menuBreak;
        private System.Windows.Forms.ToolStripMenuItem menuItemWatchBreak;
        private System.Windows.Forms.ToolStripMenuItem menuItemBreakList;
        private System.Windows.Forms.ToolStripMenuItem menuTrace;
        private System.Windows.Forms.ToolStripMenuItem menuItemTraceSection;
        private System.Windows.Forms.ToolStripMenuItem menuItemTraceView;
        private System.Windows.Forms.ToolStripMenuItem menuItemCoverage;
        private System.Windows.Forms.ToolStripMenuItem menuSetting;
        private System.Windows.Forms.ToolStripMenuItem menuItemDebugEnvironment;
        private System.Windows.Forms.ToolStripMenuItem menuDebug;
        private System.Windows.Forms.ToolStripMenuItem menuItemDownload;
        private System.Windows.Forms.ToolStripMenuItem menuItemRun;
        private System.Windows.Forms.ToolStripMenuItem menuItemStop;
        private System.Windows.Forms.Timer serialTimer;
    }
}
