namespace DebugMonitor
{
    partial class memoryWriteForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(memoryWriteForm));
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.addressTextBox = new System.Windows.Forms.TextBox();
            this.radioButtonDlong = new System.Windows.Forms.RadioButton();
            this.radioButtonusInt = new System.Windows.Forms.RadioButton();
            this.radioButtonsShort = new System.Windows.Forms.RadioButton();
            this.radioButtonString = new System.Windows.Forms.RadioButton();
            this.writeButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.writeDataTextBox = new System.Windows.Forms.TextBox();
            this.timerMemWrite = new System.Windows.Forms.Timer(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxFSR = new System.Windows.Forms.ComboBox();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DecimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stringLengthTextBox = new System.Windows.Forms.TextBox();
            this.byteLabel = new System.Windows.Forms.Label();
            this.readTextBox = new System.Windows.Forms.TextBox();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(19, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "読込データ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(37, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "アドレス";
            // 
            // addressTextBox
            // 
            this.addressTextBox.AcceptsReturn = true;
            this.addressTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.addressTextBox.Location = new System.Drawing.Point(85, 45);
            this.addressTextBox.MaxLength = 16;
            this.addressTextBox.Name = "addressTextBox";
            this.addressTextBox.Size = new System.Drawing.Size(70, 20);
            this.addressTextBox.TabIndex = 0;
            this.addressTextBox.TextChanged += new System.EventHandler(this.addressTextBox_TextChanged);
            this.addressTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.addressTextBox_PreviewKeyDown);
            // 
            // radioButtonDlong
            // 
            this.radioButtonDlong.Location = new System.Drawing.Point(366, 140);
            this.radioButtonDlong.Name = "radioButtonDlong";
            this.radioButtonDlong.Size = new System.Drawing.Size(61, 26);
            this.radioButtonDlong.TabIndex = 24;
            this.radioButtonDlong.Text = "8byte";
            this.radioButtonDlong.Click += new System.EventHandler(this.radioButtonDlong_Click);
            // 
            // radioButtonusInt
            // 
            this.radioButtonusInt.Location = new System.Drawing.Point(305, 140);
            this.radioButtonusInt.Name = "radioButtonusInt";
            this.radioButtonusInt.Size = new System.Drawing.Size(61, 26);
            this.radioButtonusInt.TabIndex = 7;
            this.radioButtonusInt.Text = "4byte";
            this.radioButtonusInt.Click += new System.EventHandler(this.radioButtonusInt_Click);
            // 
            // radioButtonsShort
            // 
            this.radioButtonsShort.Location = new System.Drawing.Point(244, 141);
            this.radioButtonsShort.Name = "radioButtonsShort";
            this.radioButtonsShort.Size = new System.Drawing.Size(61, 26);
            this.radioButtonsShort.TabIndex = 4;
            this.radioButtonsShort.Text = "2byte";
            this.radioButtonsShort.Click += new System.EventHandler(this.radioButtonsShort_Click);
            // 
            // radioButtonString
            // 
            this.radioButtonString.Location = new System.Drawing.Point(71, 142);
            this.radioButtonString.Name = "radioButtonString";
            this.radioButtonString.Size = new System.Drawing.Size(65, 24);
            this.radioButtonString.TabIndex = 2;
            this.radioButtonString.Text = "文字列";
            this.radioButtonString.Click += new System.EventHandler(this.radioButtonChar_Click);
            // 
            // writeButton
            // 
            this.writeButton.Location = new System.Drawing.Point(438, 140);
            this.writeButton.Name = "writeButton";
            this.writeButton.Size = new System.Drawing.Size(63, 26);
            this.writeButton.TabIndex = 16;
            this.writeButton.Text = "書き込み";
            this.writeButton.Click += new System.EventHandler(this.writeButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(20, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "書込データ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // writeDataTextBox
            // 
            this.writeDataTextBox.AcceptsReturn = true;
            this.writeDataTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.writeDataTextBox.Location = new System.Drawing.Point(85, 114);
            this.writeDataTextBox.Name = "writeDataTextBox";
            this.writeDataTextBox.Size = new System.Drawing.Size(433, 20);
            this.writeDataTextBox.TabIndex = 1;
            this.writeDataTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.writeDataTextBox_KeyUp);
            // 
            // timerMemWrite
            // 
            this.timerMemWrite.Enabled = true;
            this.timerMemWrite.Interval = 50;
            this.timerMemWrite.Tick += new System.EventHandler(this.timerMemWrite_Tick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(157, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 12);
            this.label4.TabIndex = 24;
            this.label4.Text = "SFR";
            // 
            // comboBoxFSR
            // 
            this.comboBoxFSR.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.comboBoxFSR.FormattingEnabled = true;
            this.comboBoxFSR.Location = new System.Drawing.Point(182, 45);
            this.comboBoxFSR.MaxDropDownItems = 10;
            this.comboBoxFSR.Name = "comboBoxFSR";
            this.comboBoxFSR.Size = new System.Drawing.Size(336, 21);
            this.comboBoxFSR.TabIndex = 25;
            this.comboBoxFSR.SelectedIndexChanged += new System.EventHandler(this.comboBoxFSR_SelectedIndexChanged);
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.LightSteelBlue;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(536, 28);
            this.menuStrip.TabIndex = 27;
            this.menuStrip.Text = "menuStrip1";
            // 
            // ViewToolStripMenuItem
            // 
            this.ViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DecimalToolStripMenuItem,
            this.HexToolStripMenuItem});
            this.ViewToolStripMenuItem.Name = "ViewToolStripMenuItem";
            this.ViewToolStripMenuItem.Size = new System.Drawing.Size(73, 24);
            this.ViewToolStripMenuItem.Text = "表示形式";
            // 
            // DecimalToolStripMenuItem
            // 
            this.DecimalToolStripMenuItem.Name = "DecimalToolStripMenuItem";
            this.DecimalToolStripMenuItem.Size = new System.Drawing.Size(141, 24);
            this.DecimalToolStripMenuItem.Text = "10進/Ascii";
            this.DecimalToolStripMenuItem.Click += new System.EventHandler(this.DecimalToolStripMenuItem_Click);
            // 
            // HexToolStripMenuItem
            // 
            this.HexToolStripMenuItem.Name = "HexToolStripMenuItem";
            this.HexToolStripMenuItem.Size = new System.Drawing.Size(141, 24);
            this.HexToolStripMenuItem.Text = "16進";
            this.HexToolStripMenuItem.Click += new System.EventHandler(this.HexToolStripMenuItem_Click);
            // 
            // stringLengthTextBox
            // 
            this.stringLengthTextBox.Location = new System.Drawing.Point(129, 144);
            this.stringLengthTextBox.Name = "stringLengthTextBox";
            this.stringLengthTextBox.Size = new System.Drawing.Size(70, 19);
            this.stringLengthTextBox.TabIndex = 28;
            this.stringLengthTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.writeLength_PreviewKeyDown);
            // 
            // byteLabel
            // 
            this.byteLabel.AutoSize = true;
            this.byteLabel.Location = new System.Drawing.Point(201, 148);
            this.byteLabel.Name = "byteLabel";
            this.byteLabel.Size = new System.Drawing.Size(27, 12);
            this.byteLabel.TabIndex = 29;
            this.byteLabel.Text = "byte";
            // 
            // readTextBox
            // 
            this.readTextBox.AcceptsReturn = true;
            this.readTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.readTextBox.Location = new System.Drawing.Point(85, 79);
            this.readTextBox.Name = "readTextBox";
            this.readTextBox.ReadOnly = true;
            this.readTextBox.Size = new System.Drawing.Size(433, 20);
            this.readTextBox.TabIndex = 30;
            // 
            // memoryWriteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 175);
            this.Controls.Add(this.readTextBox);
            this.Controls.Add(this.byteLabel);
            this.Controls.Add(this.stringLengthTextBox);
            this.Controls.Add(this.radioButtonDlong);
            this.Controls.Add(this.comboBoxFSR);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radioButtonusInt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radioButtonsShort);
            this.Controls.Add(this.writeDataTextBox);
            this.Controls.Add(this.radioButtonString);
            this.Controls.Add(this.writeButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.addressTextBox);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "memoryWriteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "メモリー書込み";
            this.Load += new System.EventHandler(this.memoryWriteForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.memoryWriteForm_FormClosed);
            this.Move += new System.EventHandler(this.memoryWriteForm_Move);
            this.Resize += new System.EventHandler(this.memoryWriteForm_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox addressTextBox;
        private System.Windows.Forms.RadioButton radioButtonString;
        private System.Windows.Forms.Button writeButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox writeDataTextBox;
        private System.Windows.Forms.RadioButton radioButtonsShort;
        private System.Windows.Forms.RadioButton radioButtonusInt;
        private System.Windows.Forms.Timer timerMemWrite;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxFSR;
        private System.Windows.Forms.RadioButton radioButtonDlong;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem ViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DecimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HexToolStripMenuItem;
        private System.Windows.Forms.TextBox stringLengthTextBox;
        private System.Windows.Forms.Label byteLabel;
        private System.Windows.Forms.TextBox readTextBox;
    }
}
