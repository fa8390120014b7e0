namespace DebugMonitor
{
    partial class DebugEnvironmentForm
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
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugEnvironmentForm));
            this.groupBoxCode = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonAsm = new System.Windows.Forms.RadioButton();
            this.radioButtonSource = new System.Windows.Forms.RadioButton();
            this.groupBoxRunMode = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButtonSystemRun = new System.Windows.Forms.RadioButton();
            this.radioButtonInterpreter = new System.Windows.Forms.RadioButton();
            this.groupBoxInternalInterrupt = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.radioButtonFuncNon = new System.Windows.Forms.RadioButton();
            this.radioButtonFuncOnly = new System.Windows.Forms.RadioButton();
            this.radioButtonFuncAnalysis = new System.Windows.Forms.RadioButton();
            this.groupBoxBeep = new System.Windows.Forms.GroupBox();
            this.radioButtonBeepOFF = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.radioButtonBeepON = new System.Windows.Forms.RadioButton();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxCode.SuspendLayout();
            this.groupBoxRunMode.SuspendLayout();
            this.groupBoxInternalInterrupt.SuspendLayout();
            this.groupBoxBeep.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCode
            // 
            this.groupBoxCode.Controls.Add(this.label3);
            this.groupBoxCode.Controls.Add(this.label2);
            this.groupBoxCode.Controls.Add(this.label1);
            this.groupBoxCode.Controls.Add(this.radioButtonAsm);
            this.groupBoxCode.Controls.Add(this.radioButtonSource);
            this.groupBoxCode.Location = new System.Drawing.Point(17, 15);
            this.groupBoxCode.Name = "groupBoxCode";
            this.groupBoxCode.Size = new System.Drawing.Size(325, 180);
            this.groupBoxCode.TabIndex = 0;
            this.groupBoxCode.TabStop = false;
            this.groupBoxCode.Text = "デバッグコード";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(67, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(205, 36);
            this.label3.TabIndex = 4;
            this.label3.Text = "Cソース部分をアッセンブラ展開したコードで\r\nデバッグします。\r\n詳細なデバッグが出来ます。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(67, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(216, 24);
            this.label2.TabIndex = 3;
            this.label2.Text = "記述したCソース/アッセンブラソースのコードで\r\nデバッグします。\r\n";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "デバッグソースコードの表示選択をします。\r\n";
            // 
            // radioButtonAsm
            // 
            this.radioButtonAsm.AutoSize = true;
            this.radioButtonAsm.Location = new System.Drawing.Point(44, 103);
            this.radioButtonAsm.Name = "radioButtonAsm";
            this.radioButtonAsm.Size = new System.Drawing.Size(75, 16);
            this.radioButtonAsm.TabIndex = 1;
            this.radioButtonAsm.TabStop = true;
            this.radioButtonAsm.Text = "アッセンブラ";
            this.radioButtonAsm.UseVisualStyleBackColor = true;
            this.radioButtonAsm.CheckedChanged += new System.EventHandler(this.radioButtonAsm_CheckedChanged);
            // 
            // radioButtonSource
            // 
            this.radioButtonSource.AutoSize = true;
            this.radioButtonSource.Location = new System.Drawing.Point(44, 48);
            this.radioButtonSource.Name = "radioButtonSource";
            this.radioButtonSource.Size = new System.Drawing.Size(78, 16);
            this.radioButtonSource.TabIndex = 0;
            this.radioButtonSource.TabStop = true;
            this.radioButtonSource.Text = "ソースコード";
            this.radioButtonSource.UseVisualStyleBackColor = true;
            this.radioButtonSource.CheckedChanged += new System.EventHandler(this.radioButtonSource_CheckedChanged);
            // 
            // groupBoxRunMode
            // 
            this.groupBoxRunMode.Controls.Add(this.label6);
            this.groupBoxRunMode.Controls.Add(this.label5);
            this.groupBoxRunMode.Controls.Add(this.label4);
            this.groupBoxRunMode.Controls.Add(this.radioButtonSystemRun);
            this.groupBoxRunMode.Controls.Add(this.radioButtonInterpreter);
            this.groupBoxRunMode.Location = new System.Drawing.Point(17, 208);
            this.groupBoxRunMode.Name = "groupBoxRunMode";
            this.groupBoxRunMode.Size = new System.Drawing.Size(325, 183);
            this.groupBoxRunMode.TabIndex = 1;
            this.groupBoxRunMode.TabStop = false;
            this.groupBoxRunMode.Text = "実行方式";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(67, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(201, 24);
            this.label6.TabIndex = 6;
            this.label6.Text = "ターゲットプログラムを直接実行します。\r\nほぼ実速度に近い状態で実行出来ます。";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(67, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(220, 36);
            this.label5.TabIndex = 5;
            this.label5.Text = "１ステップ毎に解析しながら実行します。\r\n解析実行したアッセンブラレベルの詳細履歴が\r\n収集出来ます。";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(42, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(264, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "解析方式か直接プログラム実行するかの選択をします。";
            // 
            // radioButtonSystemRun
            // 
            this.radioButtonSystemRun.AutoSize = true;
            this.radioButtonSystemRun.Location = new System.Drawing.Point(44, 117);
            this.radioButtonSystemRun.Name = "radioButtonSystemRun";
            this.radioButtonSystemRun.Size = new System.Drawing.Size(85, 16);
            this.radioButtonSystemRun.TabIndex = 1;
            this.radioButtonSystemRun.TabStop = true;
            this.radioButtonSystemRun.Text = "システム実行";
            this.radioButtonSystemRun.UseVisualStyleBackColor = true;
            this.radioButtonSystemRun.CheckedChanged += new System.EventHandler(this.radioButtonSystemRun_CheckedChanged);
            // 
            // radioButtonInterpreter
            // 
            this.radioButtonInterpreter.AutoSize = true;
            this.radioButtonInterpreter.Location = new System.Drawing.Point(44, 47);
            this.radioButtonInterpreter.Name = "radioButtonInterpreter";
            this.radioButtonInterpreter.Size = new System.Drawing.Size(117, 16);
            this.radioButtonInterpreter.TabIndex = 0;
            this.radioButtonInterpreter.TabStop = true;
            this.radioButtonInterpreter.Text = "インタープリター実行";
            this.radioButtonInterpreter.UseVisualStyleBackColor = true;
            this.radioButtonInterpreter.CheckedChanged += new System.EventHandler(this.radioButtonInterpreter_CheckedChanged);
            // 
            // groupBoxInternalInterrupt
            // 
            this.groupBoxInternalInterrupt.Controls.Add(this.label10);
            this.groupBoxInternalInterrupt.Controls.Add(this.label9);
            this.groupBoxInternalInterrupt.Controls.Add(this.label8);
            this.groupBoxInternalInterrupt.Controls.Add(this.label7);
            this.groupBoxInternalInterrupt.Controls.Add(this.radioButtonFuncNon);
            this.groupBoxInternalInterrupt.Controls.Add(this.radioButtonFuncOnly);
            this.groupBoxInternalInterrupt.Controls.Add(this.radioButtonFuncAnalysis);
            this.groupBoxInternalInterrupt.Location = new System.Drawing.Point(365, 15);
            this.groupBoxInternalInterrupt.Name = "groupBoxInternalInterrupt";
            this.groupBoxInternalInterrupt.Size = new System.Drawing.Size(325, 276);
            this.groupBoxInternalInterrupt.TabIndex = 2;
            this.groupBoxInternalInterrupt.TabStop = false;
            this.groupBoxInternalInterrupt.Text = "割込み関数解析";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(67, 212);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(197, 36);
            this.label10.TabIndex = 10;
            this.label10.Text = "全ての割り込み関数の実行はしません。\r\n割り込みが発生しても関数をパスします。\r\n又解析処理もしません。";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(67, 140);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(247, 36);
            this.label9.TabIndex = 9;
            this.label9.Text = "割り込み関数の実行はしますが、インタープリター\r\n実行でも解析処理はしません。\r\n割り込み関数の実行時の履歴収集は出来ません。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(67, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(220, 24);
            this.label8.TabIndex = 8;
            this.label8.Text = "インタープリタ実行の時、割り込み関数の解析\r\nをします。";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(42, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(252, 24);
            this.label7.TabIndex = 7;
            this.label7.Text = "インタプリター実行時の、割り込み関数実行と解析の\r\n選択をします。";
            // 
            // radioButtonFuncNon
            // 
            this.radioButtonFuncNon.AutoSize = true;
            this.radioButtonFuncNon.Location = new System.Drawing.Point(44, 194);
            this.radioButtonFuncNon.Name = "radioButtonFuncNon";
            this.radioButtonFuncNon.Size = new System.Drawing.Size(142, 16);
            this.radioButtonFuncNon.TabIndex = 2;
            this.radioButtonFuncNon.TabStop = true;
            this.radioButtonFuncNon.Text = "関数実行と解析はしない";
            this.radioButtonFuncNon.UseVisualStyleBackColor = true;
            this.radioButtonFuncNon.CheckedChanged += new System.EventHandler(this.radioButtonFuncNon_CheckedChanged);
            // 
            // radioButtonFuncOnly
            // 
            this.radioButtonFuncOnly.AutoSize = true;
            this.radioButtonFuncOnly.Location = new System.Drawing.Point(44, 121);
            this.radioButtonFuncOnly.Name = "radioButtonFuncOnly";
            this.radioButtonFuncOnly.Size = new System.Drawing.Size(145, 16);
            this.radioButtonFuncOnly.TabIndex = 1;
            this.radioButtonFuncOnly.TabStop = true;
            this.radioButtonFuncOnly.Text = "割り込み関数の実行のみ";
            this.radioButtonFuncOnly.UseVisualStyleBackColor = true;
            this.radioButtonFuncOnly.CheckedChanged += new System.EventHandler(this.radioButtonFuncOnly_CheckedChanged);
            // 
            // radioButtonFuncAnalysis
            // 
            this.radioButtonFuncAnalysis.AutoSize = true;
            this.radioButtonFuncAnalysis.Location = new System.Drawing.Point(44, 61);
            this.radioButtonFuncAnalysis.Name = "radioButtonFuncAnalysis";
            this.radioButtonFuncAnalysis.Size = new System.Drawing.Size(124, 16);
            this.radioButtonFuncAnalysis.TabIndex = 0;
            this.radioButtonFuncAnalysis.TabStop = true;
            this.radioButtonFuncAnalysis.Text = "割り込み関数の解析";
            this.radioButtonFuncAnalysis.UseVisualStyleBackColor = true;
            this.radioButtonFuncAnalysis.CheckedChanged += new System.EventHandler(this.radioButtonFuncAnalysis_CheckedChanged);
            // 
            // groupBoxBeep
            // 
            this.groupBoxBeep.Controls.Add(this.radioButtonBeepOFF);
            this.groupBoxBeep.Controls.Add(this.label11);
            this.groupBoxBeep.Controls.Add(this.radioButtonBeepON);
            this.groupBoxBeep.Location = new System.Drawing.Point(365, 305);
            this.groupBoxBeep.Name = "groupBoxBeep";
            this.groupBoxBeep.Size = new System.Drawing.Size(325, 86);
            this.groupBoxBeep.TabIndex = 3;
            this.groupBoxBeep.TabStop = false;
            this.groupBoxBeep.Text = "実行停止ﾌﾞｻﾞｰ";
            // 
            // radioButtonBeepOFF
            // 
            this.radioButtonBeepOFF.AutoSize = true;
            this.radioButtonBeepOFF.Location = new System.Drawing.Point(189, 47);
            this.radioButtonBeepOFF.Name = "radioButtonBeepOFF";
            this.radioButtonBeepOFF.Size = new System.Drawing.Size(40, 16);
            this.radioButtonBeepOFF.TabIndex = 12;
            this.radioButtonBeepOFF.TabStop = true;
            this.radioButtonBeepOFF.Text = "オフ";
            this.radioButtonBeepOFF.UseVisualStyleBackColor = true;
            this.radioButtonBeepOFF.CheckedChanged += new System.EventHandler(this.radioButtonBeepOFF_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(42, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(213, 12);
            this.label11.TabIndex = 11;
            this.label11.Text = "実行停止時のブザーを鳴らすか選択します。";
            // 
            // radioButtonBeepON
            // 
            this.radioButtonBeepON.AutoSize = true;
            this.radioButtonBeepON.Location = new System.Drawing.Point(96, 47);
            this.radioButtonBeepON.Name = "radioButtonBeepON";
            this.radioButtonBeepON.Size = new System.Drawing.Size(41, 16);
            this.radioButtonBeepON.TabIndex = 0;
            this.radioButtonBeepON.TabStop = true;
            this.radioButtonBeepON.Text = "オン";
            this.radioButtonBeepON.UseVisualStyleBackColor = true;
            this.radioButtonBeepON.CheckedChanged += new System.EventHandler(this.radioButtonBeepON_CheckedChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(501, 410);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(90, 25);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(600, 410);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 25);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // DebugEnvironmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 448);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBoxBeep);
            this.Controls.Add(this.groupBoxInternalInterrupt);
            this.Controls.Add(this.groupBoxRunMode);
            this.Controls.Add(this.groupBoxCode);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DebugEnvironmentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "デバッグ環境設定";
            this.Load += new System.EventHandler(this.DebugEnvironmentForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DebugEnvironmentForm_FormClosed);
            this.groupBoxCode.ResumeLayout(false);
            this.groupBoxCode.PerformLayout();
            this.groupBoxRunMode.ResumeLayout(false);
            this.groupBoxRunMode.PerformLayout();
            this.groupBoxInternalInterrupt.ResumeLayout(false);
            this.groupBoxInternalInterrupt.PerformLayout();
            this.groupBoxBeep.ResumeLayout(false);
            this.groupBoxBeep.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCode;
        private System.Windows.Forms.GroupBox groupBoxRunMode;
        private System.Windows.Forms.GroupBox groupBoxInternalInterrupt;
        private System.Windows.Forms.GroupBox groupBoxBeep;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonAsm;
        private System.Windows.Forms.RadioButton radioButtonSource;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButtonSystemRun;
        private System.Windows.Forms.RadioButton radioButtonInterpreter;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton radioButtonFuncNon;
        private System.Windows.Forms.RadioButton radioButtonFuncOnly;
        private System.Windows.Forms.RadioButton radioButtonFuncAnalysis;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton radioButtonBeepOFF;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton radioButtonBeepON;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
