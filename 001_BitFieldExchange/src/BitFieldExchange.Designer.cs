namespace BitFieldExchange
{
    partial class BitFieldExchange
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.sourceComboBox = new System.Windows.Forms.ComboBox();
            this.destinationComboBox = new System.Windows.Forms.ComboBox();
            this.sourceButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.destinationButton = new System.Windows.Forms.Button();
            this.convStartButton = new System.Windows.Forms.Button();
            this.CcheckBox = new System.Windows.Forms.CheckBox();
            this.HcheckBox = new System.Windows.Forms.CheckBox();
            this.ALLcheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.endListBox = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sourceComboBox
            // 
            this.sourceComboBox.AllowDrop = true;
            this.sourceComboBox.FormattingEnabled = true;
            this.sourceComboBox.Location = new System.Drawing.Point(86, 21);
            this.sourceComboBox.Name = "sourceComboBox";
            this.sourceComboBox.Size = new System.Drawing.Size(257, 20);
            this.sourceComboBox.TabIndex = 1;
            this.sourceComboBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.sourceComboBox_DragDrop);
            this.sourceComboBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.sourceComboBox_DragEnter);
            // 
            // destinationComboBox
            // 
            this.destinationComboBox.AllowDrop = true;
            this.destinationComboBox.FormattingEnabled = true;
            this.destinationComboBox.Location = new System.Drawing.Point(86, 61);
            this.destinationComboBox.Name = "destinationComboBox";
            this.destinationComboBox.Size = new System.Drawing.Size(257, 20);
            this.destinationComboBox.TabIndex = 2;
            this.destinationComboBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.destinationComboBox_DragDrop);
            this.destinationComboBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.destinationComboBox_DragEnter);
            // 
            // sourceButton
            // 
            this.sourceButton.Location = new System.Drawing.Point(20, 20);
            this.sourceButton.Name = "sourceButton";
            this.sourceButton.Size = new System.Drawing.Size(56, 23);
            this.sourceButton.TabIndex = 3;
            this.sourceButton.Text = "Source";
            this.sourceButton.UseVisualStyleBackColor = true;
            this.sourceButton.Click += new System.EventHandler(this.sourceButton_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.ReadOnlyChecked = true;
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.ShowReadOnly = true;
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // destinationButton
            // 
            this.destinationButton.Location = new System.Drawing.Point(19, 60);
            this.destinationButton.Name = "destinationButton";
            this.destinationButton.Size = new System.Drawing.Size(56, 23);
            this.destinationButton.TabIndex = 4;
            this.destinationButton.Text = "DestDir";
            this.destinationButton.UseVisualStyleBackColor = true;
            this.destinationButton.Click += new System.EventHandler(this.destinationButton_Click);
            // 
            // convStartButton
            // 
            this.convStartButton.Location = new System.Drawing.Point(287, 113);
            this.convStartButton.Name = "convStartButton";
            this.convStartButton.Size = new System.Drawing.Size(56, 23);
            this.convStartButton.TabIndex = 5;
            this.convStartButton.Text = "Start\n";
            this.convStartButton.UseVisualStyleBackColor = true;
            this.convStartButton.Click += new System.EventHandler(this.convStartButton_Click);
            // 
            // CcheckBox
            // 
            this.CcheckBox.AutoSize = true;
            this.CcheckBox.Location = new System.Drawing.Point(21, 15);
            this.CcheckBox.Name = "CcheckBox";
            this.CcheckBox.Size = new System.Drawing.Size(50, 16);
            this.CcheckBox.TabIndex = 6;
            this.CcheckBox.Text = "c,cpp";
            this.CcheckBox.UseVisualStyleBackColor = true;
            this.CcheckBox.CheckedChanged += new System.EventHandler(this.CcheckBox_CheckedChanged);
            // 
            // HcheckBox
            // 
            this.HcheckBox.AutoSize = true;
            this.HcheckBox.Location = new System.Drawing.Point(95, 15);
            this.HcheckBox.Name = "HcheckBox";
            this.HcheckBox.Size = new System.Drawing.Size(30, 16);
            this.HcheckBox.TabIndex = 7;
            this.HcheckBox.Text = "h";
            this.HcheckBox.UseVisualStyleBackColor = true;
            this.HcheckBox.CheckedChanged += new System.EventHandler(this.HcheckBox_CheckedChanged);
            // 
            // ALLcheckBox
            // 
            this.ALLcheckBox.AutoSize = true;
            this.ALLcheckBox.Location = new System.Drawing.Point(151, 15);
            this.ALLcheckBox.Name = "ALLcheckBox";
            this.ALLcheckBox.Size = new System.Drawing.Size(44, 16);
            this.ALLcheckBox.TabIndex = 8;
            this.ALLcheckBox.Text = "ALL";
            this.ALLcheckBox.UseVisualStyleBackColor = true;
            this.ALLcheckBox.CheckedChanged += new System.EventHandler(this.ALLcheckBox_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CcheckBox);
            this.groupBox1.Controls.Add(this.ALLcheckBox);
            this.groupBox1.Controls.Add(this.HcheckBox);
            this.groupBox1.Location = new System.Drawing.Point(32, 102);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 37);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "対象拡張子";
            // 
            // endListBox
            // 
            this.endListBox.ItemHeight = 12;
            this.endListBox.Location = new System.Drawing.Point(20, 155);
            this.endListBox.Name = "endListBox";
            this.endListBox.ScrollAlwaysVisible = true;
            this.endListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.endListBox.Size = new System.Drawing.Size(323, 160);
            this.endListBox.TabIndex = 11;
            // 
            // BitFieldExchange
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 336);
            this.Controls.Add(this.endListBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.convStartButton);
            this.Controls.Add(this.destinationButton);
            this.Controls.Add(this.sourceButton);
            this.Controls.Add(this.destinationComboBox);
            this.Controls.Add(this.sourceComboBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BitFieldExchange";
            this.ShowIcon = false;
            this.Text = "ビット定義メンバー入替え";
            this.Load += new System.EventHandler(this.BitFieldExchange_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion

        private System.Windows.Forms.ComboBox sourceComboBox;
        private System.Windows.Forms.ComboBox destinationComboBox;
        private System.Windows.Forms.Button sourceButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button destinationButton;
        private System.Windows.Forms.Button convStartButton;
        private System.Windows.Forms.CheckBox CcheckBox;
        private System.Windows.Forms.CheckBox HcheckBox;
        private System.Windows.Forms.CheckBox ALLcheckBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ListBox endListBox;
    }
}
