namespace DebugMonitor
{
    partial class TraceSectionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceSectionForm));
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ソース開くOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.終了XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxOnAddress = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxOffAddress = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonON = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOFF = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRec = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelOn = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelOff = new System.Windows.Forms.ToolStripStatusLabel();
            this.listViewSource = new System.Windows.Forms.ListView();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(777, 28);
            this.menuStrip.TabIndex = 4;
            this.menuStrip.Text = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ソース開くOToolStripMenuItem,
            this.toolStripSeparator1,
            this.終了XToolStripMenuItem});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(92, 24);
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // ソース開くOToolStripMenuItem
            // 
            this.ソース開くOToolStripMenuItem.Name = "ソース開くOToolStripMenuItem";
            this.ソース開くOToolStripMenuItem.Size = new System.Drawing.Size(165, 24);
            this.ソース開くOToolStripMenuItem.Text = "リスト表示(&O)";
            this.ソース開くOToolStripMenuItem.Click += new System.EventHandler(this.ソース開くOToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(162, 6);
            // 
            // 終了XToolStripMenuItem
            // 
            this.終了XToolStripMenuItem.Name = "終了XToolStripMenuItem";
            this.終了XToolStripMenuItem.Size = new System.Drawing.Size(165, 24);
            this.終了XToolStripMenuItem.Text = "終了(&X)";
            this.終了XToolStripMenuItem.Click += new System.EventHandler(this.終了XToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBoxOnAddress,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.toolStripTextBoxOffAddress,
            this.toolStripSeparator3,
            this.toolStripButtonON,
            this.toolStripSeparator6,
            this.toolStripButtonOFF,
            this.toolStripSeparator5,
            this.toolStripButtonRec,
            this.toolStripSeparator4,
            this.toolStripButtonDel,
            this.toolStripSeparator7});
            this.toolStrip.Location = new System.Drawing.Point(0, 28);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(777, 27);
            this.toolStrip.TabIndex = 5;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(81, 24);
            this.toolStripLabel1.Text = "ONアドレス";
            // 
            // toolStripTextBoxOnAddress
            // 
            this.toolStripTextBoxOnAddress.Name = "toolStripTextBoxOnAddress";
            this.toolStripTextBoxOnAddress.ReadOnly = true;
            this.toolStripTextBoxOnAddress.Size = new System.Drawing.Size(100, 27);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(85, 24);
            this.toolStripLabel2.Text = "OFFアドレス";
            // 
            // toolStripTextBoxOffAddress
            // 
            this.toolStripTextBoxOffAddress.Name = "toolStripTextBoxOffAddress";
            this.toolStripTextBoxOffAddress.ReadOnly = true;
            this.toolStripTextBoxOffAddress.Size = new System.Drawing.Size(100, 27);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonON
            // 
            this.toolStripButtonON.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonON.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonON.Image")));
            this.toolStripButtonON.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonON.Name = "toolStripButtonON";
            this.toolStripButtonON.Size = new System.Drawing.Size(33, 24);
            this.toolStripButtonON.Text = "ON";
            this.toolStripButtonON.Click += new System.EventHandler(this.toolStripButtonON_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonOFF
            // 
            this.toolStripButtonOFF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonOFF.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOFF.Image")));
            this.toolStripButtonOFF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOFF.Name = "toolStripButtonOFF";
            this.toolStripButtonOFF.Size = new System.Drawing.Size(37, 24);
            this.toolStripButtonOFF.Text = "OFF";
            this.toolStripButtonOFF.Click += new System.EventHandler(this.toolStripButtonOFF_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonRec
            // 
            this.toolStripButtonRec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRec.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRec.Image")));
            this.toolStripButtonRec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRec.Name = "toolStripButtonRec";
            this.toolStripButtonRec.Size = new System.Drawing.Size(23, 24);
            this.toolStripButtonRec.Text = "登録";
            this.toolStripButtonRec.Click += new System.EventHandler(this.toolStripButtonRec_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonDel
            // 
            this.toolStripButtonDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDel.Image")));
            this.toolStripButtonDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDel.Name = "toolStripButtonDel";
            this.toolStripButtonDel.Size = new System.Drawing.Size(23, 24);
            this.toolStripButtonDel.Text = "解除";
            this.toolStripButtonDel.Click += new System.EventHandler(this.toolStripButtonDel_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 27);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelOn,
            this.toolStripStatusLabelOff});
            this.statusStrip.Location = new System.Drawing.Point(0, 503);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(777, 29);
            this.statusStrip.TabIndex = 7;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabelOn
            // 
            this.toolStripStatusLabelOn.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelOn.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabelOn.Name = "toolStripStatusLabelOn";
            this.toolStripStatusLabelOn.Size = new System.Drawing.Size(33, 24);
            this.toolStripStatusLabelOn.Text = "ON";
            this.toolStripStatusLabelOn.Click += new System.EventHandler(this.toolStripStatusLabelOn_Click);
            // 
            // toolStripStatusLabelOff
            // 
            this.toolStripStatusLabelOff.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelOff.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabelOff.Name = "toolStripStatusLabelOff";
            this.toolStripStatusLabelOff.Size = new System.Drawing.Size(37, 24);
            this.toolStripStatusLabelOff.Text = "OFF";
            this.toolStripStatusLabelOff.Click += new System.EventHandler(this.toolStripStatusLabelOff_Click);
            // 
            // listViewSource
            // 
            this.listViewSource.AllowDrop = true;
            this.listViewSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSource.BackColor = System.Drawing.Color.MidnightBlue;
            this.listViewSource.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listViewSource.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listViewSource.FullRowSelect = true;
            this.listViewSource.Location = new System.Drawing.Point(0, 47);
            this.listViewSource.Margin = new System.Windows.Forms.Padding(4);
            this.listViewSource.Name = "listViewSource";
            this.listViewSource.Size = new System.Drawing.Size(777, 459);
            this.listViewSource.TabIndex = 31;
            this.listViewSource.UseCompatibleStateImageBehavior = false;
            this.listViewSource.View = System.Windows.Forms.View.Details;
            this.listViewSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewSource_DragDrop);
            this.listViewSource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewSource_MouseDown);
            this.listViewSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewSource_DragEnter);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // TraceSectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 532);
            this.Controls.Add(this.listViewSource);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TraceSectionForm";
            this.Text = "トレース区間設定";
            this.Load += new System.EventHandler(this.TraceForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TraceSectionForm_FormClosed);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ソース開くOToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 終了XToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxOnAddress;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxOffAddress;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonON;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButtonOFF;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRec;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonDel;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelOn;
        private System.Windows.Forms.ListView listViewSource;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelOff;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    }
}
