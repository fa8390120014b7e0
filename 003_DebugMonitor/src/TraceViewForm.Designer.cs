namespace DebugMonitor
{
    partial class TraceViewForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceViewForm));
            this.listViewTrace = new System.Windows.Forms.ListView();
            this.timerTraceView = new System.Windows.Forms.Timer(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.閉じるToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示形式toolStripTextBox = new System.Windows.Forms.ToolStripMenuItem();
            this.表示形式toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem文字 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10進 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem16進 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem2進 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewTrace
            // 
            this.listViewTrace.BackColor = System.Drawing.Color.MidnightBlue;
            this.listViewTrace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewTrace.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listViewTrace.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listViewTrace.Location = new System.Drawing.Point(0, 28);
            this.listViewTrace.Name = "listViewTrace";
            this.listViewTrace.Size = new System.Drawing.Size(899, 579);
            this.listViewTrace.TabIndex = 0;
            this.listViewTrace.UseCompatibleStateImageBehavior = false;
            this.listViewTrace.View = System.Windows.Forms.View.Details;
            this.listViewTrace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewTrace_MouseDown);
            // 
            // timerTraceView
            // 
            this.timerTraceView.Enabled = true;
            this.timerTraceView.Interval = 1;
            this.timerTraceView.Tick += new System.EventHandler(this.timerTraceView_Tick);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.表示形式toolStripTextBox,
            this.表示形式toolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(899, 28);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存ToolStripMenuItem,
            this.toolStripSeparator1,
            this.閉じるToolStripMenuItem});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(92, 24);
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.保存ToolStripMenuItem.Text = "保存(&S)";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // 閉じるToolStripMenuItem
            // 
            this.閉じるToolStripMenuItem.Name = "閉じるToolStripMenuItem";
            this.閉じるToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.閉じるToolStripMenuItem.Text = "閉じる(&X)";
            this.閉じるToolStripMenuItem.Click += new System.EventHandler(this.閉じるToolStripMenuItem_Click);
            // 
            // 表示形式toolStripTextBox
            // 
            this.表示形式toolStripTextBox.Name = "表示形式toolStripTextBox";
            this.表示形式toolStripTextBox.Size = new System.Drawing.Size(120, 24);
            this.表示形式toolStripTextBox.Text = "アッセンブル(&V)";
            this.表示形式toolStripTextBox.Click += new System.EventHandler(this.表示形式toolStripTextBox_Click);
            // 
            // 表示形式toolStripMenuItem
            // 
            this.表示形式toolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem文字,
            this.toolStripMenuItem10進,
            this.ToolStripMenuItem16進,
            this.ToolStripMenuItem2進});
            this.表示形式toolStripMenuItem.Name = "表示形式toolStripMenuItem";
            this.表示形式toolStripMenuItem.Size = new System.Drawing.Size(96, 24);
            this.表示形式toolStripMenuItem.Text = "表示形式(&M)";
            // 
            // ToolStripMenuItem文字
            // 
            this.ToolStripMenuItem文字.Name = "ToolStripMenuItem文字";
            this.ToolStripMenuItem文字.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.ToolStripMenuItem文字.Size = new System.Drawing.Size(158, 24);
            this.ToolStripMenuItem文字.Text = "文字";
            this.ToolStripMenuItem文字.Click += new System.EventHandler(this.ToolStripMenuItem文字_Click);
            // 
            // toolStripMenuItem10進
            // 
            this.toolStripMenuItem10進.Name = "toolStripMenuItem10進";
            this.toolStripMenuItem10進.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.toolStripMenuItem10進.Size = new System.Drawing.Size(158, 24);
            this.toolStripMenuItem10進.Text = "10進";
            this.toolStripMenuItem10進.Click += new System.EventHandler(this.toolStripMenuItem10進_Click);
            // 
            // ToolStripMenuItem16進
            // 
            this.ToolStripMenuItem16進.Name = "ToolStripMenuItem16進";
            this.ToolStripMenuItem16進.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.ToolStripMenuItem16進.Size = new System.Drawing.Size(158, 24);
            this.ToolStripMenuItem16進.Text = "16進";
            this.ToolStripMenuItem16進.Click += new System.EventHandler(this.ToolStripMenuItem16進_Click);
            // 
            // ToolStripMenuItem2進
            // 
            this.ToolStripMenuItem2進.Name = "ToolStripMenuItem2進";
            this.ToolStripMenuItem2進.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.ToolStripMenuItem2進.Size = new System.Drawing.Size(158, 24);
            this.ToolStripMenuItem2進.Text = "2進";
            this.ToolStripMenuItem2進.Click += new System.EventHandler(this.ToolStripMenuItem2進_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileName = "Trace";
            this.saveFileDialog.Filter = "*.trace|*.trace|全てのファイル|*.*";
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // TraceViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 607);
            this.Controls.Add(this.listViewTrace);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "TraceViewForm";
            this.Text = "トレース結果";
            this.Load += new System.EventHandler(this.TraceViewForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TraceViewForm_FormClosed);
            this.Move += new System.EventHandler(this.TraceViewForm_Move);
            this.Resize += new System.EventHandler(this.TraceViewForm_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listViewTrace;
        private System.Windows.Forms.Timer timerTraceView;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 閉じるToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 表示形式toolStripTextBox;
        private System.Windows.Forms.ToolStripMenuItem 表示形式toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem文字;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10進;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem16進;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem2進;
    }
}
