namespace DebugMonitor
{
    partial class RegisterForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterForm));
            this.listViewRegister = new System.Windows.Forms.ListView();
            this.timerReg = new System.Windows.Forms.Timer(this.components);
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // listViewRegister
            // 
            this.listViewRegister.BackColor = System.Drawing.SystemColors.Window;
            this.listViewRegister.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewRegister.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listViewRegister.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listViewRegister.FullRowSelect = true;
            this.listViewRegister.GridLines = true;
            this.listViewRegister.Location = new System.Drawing.Point(0, 0);
            this.listViewRegister.Name = "listViewRegister";
            this.listViewRegister.Size = new System.Drawing.Size(201, 472);
            this.listViewRegister.TabIndex = 0;
            this.listViewRegister.UseCompatibleStateImageBehavior = false;
            this.listViewRegister.View = System.Windows.Forms.View.Details;
            this.listViewRegister.Resize += new System.EventHandler(this.listViewRegister_Resize);
            this.listViewRegister.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewRegister_MouseDown);
            // 
            // timerReg
            // 
            this.timerReg.Enabled = true;
            this.timerReg.Tick += new System.EventHandler(this.timerReg_Tick);
            // 
            // textBoxValue
            // 
            this.textBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxValue.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxValue.Location = new System.Drawing.Point(70, 12);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(105, 13);
            this.textBoxValue.TabIndex = 1;
            this.textBoxValue.Text = "0000000000000000";
            this.textBoxValue.Visible = false;
            this.textBoxValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxValue_KeyDown);
            this.textBoxValue.Leave += new System.EventHandler(this.textBoxValue_Leave);
            // 
            // RegisterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(201, 472);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.listViewRegister);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "レジスター";
            this.Load += new System.EventHandler(this.RegisterForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RegisterForm_FormClosed);
            this.Move += new System.EventHandler(this.RegisterForm_Move);
            this.Resize += new System.EventHandler(this.RegisterForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ListView listViewRegister;
        private System.Windows.Forms.Timer timerReg;
        private System.Windows.Forms.TextBox textBoxValue;

    }
}
