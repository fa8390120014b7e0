namespace MakeMCUMotFile
{
    partial class MakeMCUMotFile
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージュ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MakeMCUMotFile));
            this.VersionLabel = new System.Windows.Forms.Label();
            this.makeButton = new System.Windows.Forms.Button();
            this.groupBoxMCU = new System.Windows.Forms.GroupBox();
            this.radioButton3048 = new System.Windows.Forms.RadioButton();
            this.radioButton3062 = new System.Windows.Forms.RadioButton();
            this.radioButton3052 = new System.Windows.Forms.RadioButton();
            this.radioButton3069 = new System.Windows.Forms.RadioButton();
            this.radioButton3068 = new System.Windows.Forms.RadioButton();
            this.radioButton3067 = new System.Windows.Forms.RadioButton();
            this.groupBoxCLOCK = new System.Windows.Forms.GroupBox();
            this.radioButton2MHz = new System.Windows.Forms.RadioButton();
            this.radioButton25MHz = new System.Windows.Forms.RadioButton();
            this.radioButton3MHz = new System.Windows.Forms.RadioButton();
            this.radioButton16MHz = new System.Windows.Forms.RadioButton();
            this.radioButton4MHz = new System.Windows.Forms.RadioButton();
            this.radioButton18MHz = new System.Windows.Forms.RadioButton();
            this.radioButton5MHz = new System.Windows.Forms.RadioButton();
            this.radioButton20MHz = new System.Windows.Forms.RadioButton();
            this.radioButton6MHz = new System.Windows.Forms.RadioButton();
            this.radioButton15MHz = new System.Windows.Forms.RadioButton();
            this.radioButton9MHz = new System.Windows.Forms.RadioButton();
            this.radioButton14MHz = new System.Windows.Forms.RadioButton();
            this.radioButton8MHz = new System.Windows.Forms.RadioButton();
            this.radioButton13MHz = new System.Windows.Forms.RadioButton();
            this.radioButton7MHz = new System.Windows.Forms.RadioButton();
            this.radioButton12MHz = new System.Windows.Forms.RadioButton();
            this.radioButton10MHz = new System.Windows.Forms.RadioButton();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxMCU.SuspendLayout();
            this.groupBoxCLOCK.SuspendLayout();
            this.SuspendLayout();
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(355, 264);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(53, 12);
            this.VersionLabel.TabIndex = 35;
            this.VersionLabel.Text = "Ver 1.000";
            // 
            // makeButton
            // 
            this.makeButton.Location = new System.Drawing.Point(186, 253);
            this.makeButton.Name = "makeButton";
            this.makeButton.Size = new System.Drawing.Size(75, 23);
            this.makeButton.TabIndex = 34;
            this.makeButton.Text = "作成";
            this.makeButton.UseVisualStyleBackColor = true;
            this.makeButton.Click += new System.EventHandler(this.makeButton_Click);
            // 
            // groupBoxMCU
            // 
            this.groupBoxMCU.Controls.Add(this.radioButton3048);
            this.groupBoxMCU.Controls.Add(this.radioButton3062);
            this.groupBoxMCU.Controls.Add(this.radioButton3052);
            this.groupBoxMCU.Controls.Add(this.radioButton3069);
            this.groupBoxMCU.Controls.Add(this.radioButton3068);
            this.groupBoxMCU.Controls.Add(this.radioButton3067);
            this.groupBoxMCU.Location = new System.Drawing.Point(25, 19);
            this.groupBoxMCU.Name = "groupBoxMCU";
            this.groupBoxMCU.Size = new System.Drawing.Size(105, 170);
            this.groupBoxMCU.TabIndex = 33;
            this.groupBoxMCU.TabStop = false;
            this.groupBoxMCU.Text = " MCUグループ";
            // 
            // radioButton3048
            // 
            this.radioButton3048.AutoSize = true;
            this.radioButton3048.Location = new System.Drawing.Point(27, 22);
            this.radioButton3048.Name = "radioButton3048";
            this.radioButton3048.Size = new System.Drawing.Size(47, 16);
            this.radioButton3048.TabIndex = 7;
            this.radioButton3048.TabStop = true;
            this.radioButton3048.Text = "3048";
            this.radioButton3048.UseVisualStyleBackColor = true;
            // 
            // radioButton3062
            // 
            this.radioButton3062.AutoSize = true;
            this.radioButton3062.Location = new System.Drawing.Point(27, 66);
            this.radioButton3062.Name = "radioButton3062";
            this.radioButton3062.Size = new System.Drawing.Size(47, 16);
            this.radioButton3062.TabIndex = 5;
            this.radioButton3062.TabStop = true;
            this.radioButton3062.Text = "3062";
            this.radioButton3062.UseVisualStyleBackColor = true;
            // 
            // radioButton3052
            // 
            this.radioButton3052.AutoSize = true;
            this.radioButton3052.Location = new System.Drawing.Point(27, 44);
            this.radioButton3052.Name = "radioButton3052";
            this.radioButton3052.Size = new System.Drawing.Size(47, 16);
            this.radioButton3052.TabIndex = 6;
            this.radioButton3052.TabStop = true;
            this.radioButton3052.Text = "3052";
            this.radioButton3052.UseVisualStyleBackColor = true;
            // 
            // radioButton3069
            // 
            this.radioButton3069.AutoSize = true;
            this.radioButton3069.Location = new System.Drawing.Point(27, 132);
            this.radioButton3069.Name = "radioButton3069";
            this.radioButton3069.Size = new System.Drawing.Size(47, 16);
            this.radioButton3069.TabIndex = 2;
            this.radioButton3069.TabStop = true;
            this.radioButton3069.Text = "3069";
            this.radioButton3069.UseVisualStyleBackColor = true;
            // 
            // radioButton3068
            // 
            this.radioButton3068.AutoSize = true;
            this.radioButton3068.Location = new System.Drawing.Point(27, 110);
            this.radioButton3068.Name = "radioButton3068";
            this.radioButton3068.Size = new System.Drawing.Size(47, 16);
            this.radioButton3068.TabIndex = 3;
            this.radioButton3068.TabStop = true;
            this.radioButton3068.Text = "3068";
            this.radioButton3068.UseVisualStyleBackColor = true;
            // 
            // radioButton3067
            // 
            this.radioButton3067.AutoSize = true;
            this.radioButton3067.Location = new System.Drawing.Point(27, 88);
            this.radioButton3067.Name = "radioButton3067";
            this.radioButton3067.Size = new System.Drawing.Size(47, 16);
            this.radioButton3067.TabIndex = 4;
            this.radioButton3067.TabStop = true;
            this.radioButton3067.Text = "3067";
            this.radioButton3067.UseVisualStyleBackColor = true;
            // 
            // groupBoxCLOCK
            // 
            this.groupBoxCLOCK.Controls.Add(this.radioButton2MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton25MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton3MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton16MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton4MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton18MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton5MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton20MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton6MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton15MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton9MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton14MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton8MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton13MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton7MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton12MHz);
            this.groupBoxCLOCK.Controls.Add(this.radioButton10MHz);
            this.groupBoxCLOCK.Location = new System.Drawing.Point(159, 19);
            this.groupBoxCLOCK.Name = "groupBoxCLOCK";
            this.groupBoxCLOCK.Size = new System.Drawing.Size(263, 209);
            this.groupBoxCLOCK.TabIndex = 32;
            this.groupBoxCLOCK.TabStop = false;
            this.groupBoxCLOCK.Text = "動作周波数";
            // 
            // radioButton2MHz
            // 
            this.radioButton2MHz.AutoSize = true;
            this.radioButton2MHz.Location = new System.Drawing.Point(26, 22);
            this.radioButton2MHz.Name = "radioButton2MHz";
            this.radioButton2MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton2MHz.TabIndex = 1;
            this.radioButton2MHz.TabStop = true;
            this.radioButton2MHz.Text = "2MHz";
            this.radioButton2MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton25MHz
            // 
            this.radioButton25MHz.AutoSize = true;
            this.radioButton25MHz.Location = new System.Drawing.Point(180, 22);
            this.radioButton25MHz.Name = "radioButton25MHz";
            this.radioButton25MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton25MHz.TabIndex = 27;
            this.radioButton25MHz.TabStop = true;
            this.radioButton25MHz.Text = "25MHz";
            this.radioButton25MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton3MHz
            // 
            this.radioButton3MHz.AutoSize = true;
            this.radioButton3MHz.Location = new System.Drawing.Point(26, 44);
            this.radioButton3MHz.Name = "radioButton3MHz";
            this.radioButton3MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton3MHz.TabIndex = 7;
            this.radioButton3MHz.TabStop = true;
            this.radioButton3MHz.Text = "3MHz";
            this.radioButton3MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton16MHz
            // 
            this.radioButton16MHz.AutoSize = true;
            this.radioButton16MHz.Location = new System.Drawing.Point(103, 132);
            this.radioButton16MHz.Name = "radioButton16MHz";
            this.radioButton16MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton16MHz.TabIndex = 26;
            this.radioButton16MHz.TabStop = true;
            this.radioButton16MHz.Text = "16MHz";
            this.radioButton16MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton4MHz
            // 
            this.radioButton4MHz.AutoSize = true;
            this.radioButton4MHz.Location = new System.Drawing.Point(26, 66);
            this.radioButton4MHz.Name = "radioButton4MHz";
            this.radioButton4MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton4MHz.TabIndex = 8;
            this.radioButton4MHz.TabStop = true;
            this.radioButton4MHz.Text = "4MHz";
            this.radioButton4MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton18MHz
            // 
            this.radioButton18MHz.AutoSize = true;
            this.radioButton18MHz.Location = new System.Drawing.Point(103, 154);
            this.radioButton18MHz.Name = "radioButton18MHz";
            this.radioButton18MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton18MHz.TabIndex = 25;
            this.radioButton18MHz.TabStop = true;
            this.radioButton18MHz.Text = "18MHz";
            this.radioButton18MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton5MHz
            // 
            this.radioButton5MHz.AutoSize = true;
            this.radioButton5MHz.Location = new System.Drawing.Point(26, 88);
            this.radioButton5MHz.Name = "radioButton5MHz";
            this.radioButton5MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton5MHz.TabIndex = 9;
            this.radioButton5MHz.TabStop = true;
            this.radioButton5MHz.Text = "5MHz";
            this.radioButton5MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton20MHz
            // 
            this.radioButton20MHz.AutoSize = true;
            this.radioButton20MHz.Location = new System.Drawing.Point(103, 176);
            this.radioButton20MHz.Name = "radioButton20MHz";
            this.radioButton20MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton20MHz.TabIndex = 24;
            this.radioButton20MHz.TabStop = true;
            this.radioButton20MHz.Text = "20MHz";
            this.radioButton20MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton6MHz
            // 
            this.radioButton6MHz.AutoSize = true;
            this.radioButton6MHz.Location = new System.Drawing.Point(26, 110);
            this.radioButton6MHz.Name = "radioButton6MHz";
            this.radioButton6MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton6MHz.TabIndex = 10;
            this.radioButton6MHz.TabStop = true;
            this.radioButton6MHz.Text = "6MHz";
            this.radioButton6MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton15MHz
            // 
            this.radioButton15MHz.AutoSize = true;
            this.radioButton15MHz.Location = new System.Drawing.Point(103, 110);
            this.radioButton15MHz.Name = "radioButton15MHz";
            this.radioButton15MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton15MHz.TabIndex = 23;
            this.radioButton15MHz.TabStop = true;
            this.radioButton15MHz.Text = "15MHz";
            this.radioButton15MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton9MHz
            // 
            this.radioButton9MHz.AutoSize = true;
            this.radioButton9MHz.Location = new System.Drawing.Point(26, 176);
            this.radioButton9MHz.Name = "radioButton9MHz";
            this.radioButton9MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton9MHz.TabIndex = 16;
            this.radioButton9MHz.TabStop = true;
            this.radioButton9MHz.Text = "9MHz";
            this.radioButton9MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton14MHz
            // 
            this.radioButton14MHz.AutoSize = true;
            this.radioButton14MHz.Location = new System.Drawing.Point(103, 88);
            this.radioButton14MHz.Name = "radioButton14MHz";
            this.radioButton14MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton14MHz.TabIndex = 22;
            this.radioButton14MHz.TabStop = true;
            this.radioButton14MHz.Text = "14MHz";
            this.radioButton14MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton8MHz
            // 
            this.radioButton8MHz.AutoSize = true;
            this.radioButton8MHz.Location = new System.Drawing.Point(26, 154);
            this.radioButton8MHz.Name = "radioButton8MHz";
            this.radioButton8MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton8MHz.TabIndex = 17;
            this.radioButton8MHz.TabStop = true;
            this.radioButton8MHz.Text = "8MHz";
            this.radioButton8MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton13MHz
            // 
            this.radioButton13MHz.AutoSize = true;
            this.radioButton13MHz.Location = new System.Drawing.Point(103, 66);
            this.radioButton13MHz.Name = "radioButton13MHz";
            this.radioButton13MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton13MHz.TabIndex = 21;
            this.radioButton13MHz.TabStop = true;
            this.radioButton13MHz.Text = "13MHz";
            this.radioButton13MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton7MHz
            // 
            this.radioButton7MHz.AutoSize = true;
            this.radioButton7MHz.Location = new System.Drawing.Point(26, 132);
            this.radioButton7MHz.Name = "radioButton7MHz";
            this.radioButton7MHz.Size = new System.Drawing.Size(51, 16);
            this.radioButton7MHz.TabIndex = 18;
            this.radioButton7MHz.TabStop = true;
            this.radioButton7MHz.Text = "7MHz";
            this.radioButton7MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton12MHz
            // 
            this.radioButton12MHz.AutoSize = true;
            this.radioButton12MHz.Location = new System.Drawing.Point(103, 44);
            this.radioButton12MHz.Name = "radioButton12MHz";
            this.radioButton12MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton12MHz.TabIndex = 20;
            this.radioButton12MHz.TabStop = true;
            this.radioButton12MHz.Text = "12MHz";
            this.radioButton12MHz.UseVisualStyleBackColor = true;
            // 
            // radioButton10MHz
            // 
            this.radioButton10MHz.AutoSize = true;
            this.radioButton10MHz.Location = new System.Drawing.Point(103, 22);
            this.radioButton10MHz.Name = "radioButton10MHz";
            this.radioButton10MHz.Size = new System.Drawing.Size(57, 16);
            this.radioButton10MHz.TabIndex = 19;
            this.radioButton10MHz.TabStop = true;
            this.radioButton10MHz.Text = "10MHz";
            this.radioButton10MHz.UseVisualStyleBackColor = true;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "MOTファイル|*.MOT";
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // MakeMCUMotFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 295);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.makeButton);
            this.Controls.Add(this.groupBoxMCU);
            this.Controls.Add(this.groupBoxCLOCK);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MakeMCUMotFile";
            this.Text = "デバッグモニタ MCU MOTファイル作成";
            this.Load += new System.EventHandler(this.MakeMCUMotFile_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MakeMCUMotFile_HelpButtonClicked);
            this.groupBoxMCU.ResumeLayout(false);
            this.groupBoxMCU.PerformLayout();
            this.groupBoxCLOCK.ResumeLayout(false);
            this.groupBoxCLOCK.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Button makeButton;
        private System.Windows.Forms.GroupBox groupBoxMCU;
        private System.Windows.Forms.RadioButton radioButton3048;
        private System.Windows.Forms.RadioButton radioButton3062;
        private System.Windows.Forms.RadioButton radioButton3052;
        private System.Windows.Forms.RadioButton radioButton3069;
        private System.Windows.Forms.RadioButton radioButton3068;
        private System.Windows.Forms.RadioButton radioButton3067;
        private System.Windows.Forms.GroupBox groupBoxCLOCK;
        private System.Windows.Forms.RadioButton radioButton2MHz;
        private System.Windows.Forms.RadioButton radioButton25MHz;
        private System.Windows.Forms.RadioButton radioButton3MHz;
        private System.Windows.Forms.RadioButton radioButton16MHz;
        private System.Windows.Forms.RadioButton radioButton4MHz;
        private System.Windows.Forms.RadioButton radioButton18MHz;
        private System.Windows.Forms.RadioButton radioButton5MHz;
        private System.Windows.Forms.RadioButton radioButton20MHz;
        private System.Windows.Forms.RadioButton radioButton6MHz;
        private System.Windows.Forms.RadioButton radioButton15MHz;
        private System.Windows.Forms.RadioButton radioButton9MHz;
        private System.Windows.Forms.RadioButton radioButton14MHz;
        private System.Windows.Forms.RadioButton radioButton8MHz;
        private System.Windows.Forms.RadioButton radioButton13MHz;
        private System.Windows.Forms.RadioButton radioButton7MHz;
        private System.Windows.Forms.RadioButton radioButton12MHz;
        private System.Windows.Forms.RadioButton radioButton10MHz;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
