/*
 * Shows the eight PSW fields of DBMparentForm.RX_PSW in a two-row strip under the register form,
 * with captions on top and values below. Double-clicking a caption toggles that flag, or for IPL
 * opens its value box for editing, and writes the result straight back into RX_PSW. The form works
 * with the rest of the monitor only through static fields on DBMparentForm. A timer polls
 * bRegisterFormMoveStat, where 0 means reposition and 2 means reload the values, and resets it to
 * -1. The form sets that field to 3 after any edit, and closes itself once
 * bRegisterReadFormViewStat goes false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// Form with no control box whose designer positions are replaced at load time by positions
    /// computed from the controls' own widths.
    /// </summary>
    public class PswForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Caption boxes. They are read-only, and their double-click handlers toggle or edit the
        /// matching field.
        /// </summary>
        private System.Windows.Forms.TextBox IPLtextBox;
        private System.Windows.Forms.TextBox PMtextBox;
        private System.Windows.Forms.TextBox UtextBox;
        private System.Windows.Forms.TextBox ItextBox;
        private System.Windows.Forms.TextBox OtextBox;
        private System.Windows.Forms.TextBox StextBox;
        private System.Windows.Forms.TextBox ZtextBox;
        private System.Windows.Forms.TextBox CtextBox;
        /// <summary>
        /// Value boxes, one under each caption, filled from RX_PSW by SetPSWFlag; only
        /// IPLValueTextBox is ever made editable.
        /// </summary>
        private System.Windows.Forms.TextBox CFlagTextBox;
        private System.Windows.Forms.TextBox ZFlagTextBox;
        private System.Windows.Forms.TextBox SFlagTextBox;
        private System.Windows.Forms.TextBox OFlagTextBox;
        private System.Windows.Forms.TextBox IFlagTextBox;
        private System.Windows.Forms.TextBox UFlagTextBox;
        private System.Windows.Forms.TextBox PMFlagTextBox;
        private System.Windows.Forms.TextBox IPLValueTextBox;
        /// <summary>
        /// Enabled during construction with the default 100 ms interval, so polling of the shared
        /// state starts as soon as the form exists.
        /// </summary>
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// The timer was created inside components, so disposing the container also stops and
        /// releases the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup; the Location values set here are only a first layout, because
        /// PswForm_Load recomputes every position.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.IPLtextBox = new System.Windows.Forms.TextBox();
            this.PMtextBox = new System.Windows.Forms.TextBox();
            this.UtextBox = new System.Windows.Forms.TextBox();
            this.ItextBox = new System.Windows.Forms.TextBox();
            this.OtextBox = new System.Windows.Forms.TextBox();
            this.StextBox = new System.Windows.Forms.TextBox();
            this.ZtextBox = new System.Windows.Forms.TextBox();
            this.CtextBox = new System.Windows.Forms.TextBox();
            this.CFlagTextBox = new System.Windows.Forms.TextBox();
            this.ZFlagTextBox = new System.Windows.Forms.TextBox();
            this.SFlagTextBox = new System.Windows.Forms.TextBox();
            this.OFlagTextBox = new System.Windows.Forms.TextBox();
            this.IFlagTextBox = new System.Windows.Forms.TextBox();
            this.UFlagTextBox = new System.Windows.Forms.TextBox();
            this.PMFlagTextBox = new System.Windows.Forms.TextBox();
            this.IPLValueTextBox = new System.Windows.Forms.TextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // IPLtextBox
            // 
            this.IPLtextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.IPLtextBox.Location = new System.Drawing.Point(12, 0);
            this.IPLtextBox.Name = "IPLtextBox";
            this.IPLtextBox.ReadOnly = true;
            this.IPLtextBox.Size = new System.Drawing.Size(26, 20);
            this.IPLtextBox.TabIndex = 0;
            this.IPLtextBox.Text = "IPL";
            this.IPLtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.IPLtextBox.DoubleClick += new System.EventHandler(this.IPLtextBox_DoubleClick);
            // 
            // PMtextBox
            // 
            this.PMtextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.PMtextBox.Location = new System.Drawing.Point(38, 0);
            this.PMtextBox.Name = "PMtextBox";
            this.PMtextBox.ReadOnly = true;
            this.PMtextBox.Size = new System.Drawing.Size(24, 20);
            this.PMtextBox.TabIndex = 1;
            this.PMtextBox.Text = "PM";
            this.PMtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PMtextBox.DoubleClick += new System.EventHandler(this.PMtextBox_DoubleClick);
            // 
            // UtextBox
            // 
            this.UtextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.UtextBox.Location = new System.Drawing.Point(62, 0);
            this.UtextBox.Name = "UtextBox";
            this.UtextBox.ReadOnly = true;
            this.UtextBox.Size = new System.Drawing.Size(18, 20);
            this.UtextBox.TabIndex = 2;
            this.UtextBox.Text = "U";
            this.UtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UtextBox.DoubleClick += new System.EventHandler(this.UtextBox_DoubleClick);
            // 
            // ItextBox
            // 
            this.ItextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.ItextBox.Location = new System.Drawing.Point(81, 0);
            this.ItextBox.Name = "ItextBox";
            this.ItextBox.ReadOnly = true;
            this.ItextBox.Size = new System.Drawing.Size(18, 20);
            this.ItextBox.TabIndex = 4;
            this.ItextBox.Text = "I";
            this.ItextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ItextBox.DoubleClick += new System.EventHandler(this.ItextBox_DoubleClick);
            // 
            // OtextBox
            // 
            this.OtextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OtextBox.Location = new System.Drawing.Point(100, 0);
            this.OtextBox.Name = "OtextBox";
            this.OtextBox.ReadOnly = true;
            this.OtextBox.Size = new System.Drawing.Size(18, 20);
            this.OtextBox.TabIndex = 5;
            this.OtextBox.Text = "O";
            this.OtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OtextBox.DoubleClick += new System.EventHandler(this.OtextBox_DoubleClick);
            // 
            // StextBox
            // 
            this.StextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.StextBox.Location = new System.Drawing.Point(118, 0);
            this.StextBox.Name = "StextBox";
            this.StextBox.ReadOnly = true;
            this.StextBox.Size = new System.Drawing.Size(18, 20);
            this.StextBox.TabIndex = 6;
            this.StextBox.Text = "S";
            this.StextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.StextBox.DoubleClick += new System.EventHandler(this.StextBox_DoubleClick);
            // 
            // ZtextBox
            // 
            this.ZtextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.ZtextBox.Location = new System.Drawing.Point(137, 0);
            this.ZtextBox.Name = "ZtextBox";
            this.ZtextBox.ReadOnly = true;
            this.ZtextBox.Size = new System.Drawing.Size(18, 20);
            this.ZtextBox.TabIndex = 7;
            this.ZtextBox.Text = "Z";
            this.ZtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ZtextBox.DoubleClick += new System.EventHandler(this.ZtextBox_DoubleClick);
            // 
            // CtextBox
            // 
            this.CtextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.CtextBox.Location = new System.Drawing.Point(157, 0);
            this.CtextBox.Name = "CtextBox";
            this.CtextBox.ReadOnly = true;
            this.CtextBox.Size = new System.Drawing.Size(18, 20);
            this.CtextBox.TabIndex = 8;
            this.CtextBox.Text = "C";
            this.CtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.CtextBox.DoubleClick += new System.EventHandler(this.CtextBox_DoubleClick);
            // 
            // CFlagTextBox
            // 
            this.CFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.CFlagTextBox.Location = new System.Drawing.Point(157, 20);
            this.CFlagTextBox.Name = "CFlagTextBox";
            this.CFlagTextBox.ReadOnly = true;
            this.CFlagTextBox.Size = new System.Drawing.Size(18, 20);
            this.CFlagTextBox.TabIndex = 16;
            this.CFlagTextBox.Text = "0";
            this.CFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ZFlagTextBox
            // 
            this.ZFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.ZFlagTextBox.Location = new System.Drawing.Point(137, 20);
            this.ZFlagTextBox.Name = "ZFlagTextBox";
            this.ZFlagTextBox.ReadOnly = true;
            this.ZFlagTextBox.Size = new System.Drawing.Size(18, 20);
            this.ZFlagTextBox.TabIndex = 15;
            this.ZFlagTextBox.Text = "0";
            this.ZFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SFlagTextBox
            // 
            this.SFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.SFlagTextBox.Location = new System.Drawing.Point(118, 20);
            this.SFlagTextBox.Name = "SFlagTextBox";
            this.SFlagTextBox.ReadOnly = true;
            this.SFlagTextBox.Size = new System.Drawing.Size(18, 20);
            this.SFlagTextBox.TabIndex = 14;
            this.SFlagTextBox.Text = "0";
            this.SFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // OFlagTextBox
            // 
            this.OFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OFlagTextBox.Location = new System.Drawing.Point(100, 20);
            this.OFlagTextBox.Name = "OFlagTextBox";
            this.OFlagTextBox.ReadOnly = true;
            this.OFlagTextBox.Size = new System.Drawing.Size(18, 20);
            this.OFlagTextBox.TabIndex = 13;
            this.OFlagTextBox.Text = "0";
            this.OFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // IFlagTextBox
            // 
            this.IFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.IFlagTextBox.Location = new System.Drawing.Point(81, 20);
            this.IFlagTextBox.Name = "IFlagTextBox";
            this.IFlagTextBox.ReadOnly = true;
            this.IFlagTextBox.Size = new System.Drawing.Size(18, 20);
            this.IFlagTextBox.TabIndex = 12;
            this.IFlagTextBox.Text = "0";
            this.IFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // UFlagTextBox
            // 
            this.UFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.UFlagTextBox.Location = new System.Drawing.Point(62, 20);
            this.UFlagTextBox.Name = "UFlagTextBox";
            this.UFlagTextBox.ReadOnly = true;
            this.UFlagTextBox.Size = new System.Drawing.Size(18, 20);
            this.UFlagTextBox.TabIndex = 11;
            this.UFlagTextBox.Text = "0";
            this.UFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PMFlagTextBox
            // 
            this.PMFlagTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.PMFlagTextBox.Location = new System.Drawing.Point(38, 20);
            this.PMFlagTextBox.Name = "PMFlagTextBox";
            this.PMFlagTextBox.ReadOnly = true;
            this.PMFlagTextBox.Size = new System.Drawing.Size(24, 20);
            this.PMFlagTextBox.TabIndex = 10;
            this.PMFlagTextBox.Text = "0";
            this.PMFlagTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // IPLValueTextBox
            // 
            this.IPLValueTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
            this.IPLValueTextBox.Location = new System.Drawing.Point(12, 20);
            this.IPLValueTextBox.Name = "IPLValueTextBox";
            this.IPLValueTextBox.ReadOnly = true;
            this.IPLValueTextBox.Size = new System.Drawing.Size(26, 20);
            this.IPLValueTextBox.TabIndex = 9;
            this.IPLValueTextBox.Text = "0";
            this.IPLValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.IPLValueTextBox.Leave += new System.EventHandler(this.IPLValueTextBox_Leave);
            this.IPLValueTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IPLValueTextBox_KeyUp);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // PswForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(254, 41);
            this.ControlBox = false;
            this.Controls.Add(this.CFlagTextBox);
            this.Controls.Add(this.ZFlagTextBox);
            this.Controls.Add(this.SFlagTextBox);
            this.Controls.Add(this.OFlagTextBox);
            this.Controls.Add(this.IFlagTextBox);
            this.Controls.Add(this.UFlagTextBox);
            this.Controls.Add(this.PMFlagTextBox);
            this.Controls.Add(this.IPLValueTextBox);
            this.Controls.Add(this.CtextBox);
            this.Controls.Add(this.ZtextBox);
            this.Controls.Add(this.StextBox);
            this.Controls.Add(this.OtextBox);
            this.Controls.Add(this.ItextBox);
            this.Controls.Add(this.UtextBox);
            this.Controls.Add(this.PMtextBox);
            this.Controls.Add(this.IPLtextBox);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PswForm";
            this.Load += new System.EventHandler(this.PswForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PswForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public PswForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays both rows out edge to edge from measured widths. With the designer widths 26, 24,
        /// 18, 18, 18, 18, 18, the captions land at x = 0, 26, 50, 68, 86, 104, 122, 140.
        /// </summary>
        private void PswForm_Load(object sender, EventArgs e)
        {
            int iOffsetX = 0;
            int iOffsetY = 0;

            IPLtextBox.Location = new Point(0, 0);
            iOffsetX = IPLtextBox.Size.Width;
            PMtextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += PMtextBox.Size.Width;
            UtextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += UtextBox.Size.Width;
            ItextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += ItextBox.Size.Width;
            OtextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += OtextBox.Size.Width;
            StextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += StextBox.Size.Width;
            ZtextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += ZtextBox.Size.Width;
            CtextBox.Location = new Point(iOffsetX, iOffsetY);

            // The value row starts at the caption row's height and advances by the caption widths,
            // with only IPLValueTextBox using its own width, so each value sits under its caption
            // while the paired widths match.
            iOffsetX = IPLtextBox.Location.X;
            iOffsetY = IPLtextBox.Size.Height;
            IPLValueTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += IPLValueTextBox.Size.Width;
            PMFlagTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += PMtextBox.Size.Width;
            UFlagTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += UtextBox.Size.Width;
            IFlagTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += ItextBox.Size.Width;
            OFlagTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += OtextBox.Size.Width;
            SFlagTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += StextBox.Size.Width;
            ZFlagTextBox.Location = new Point(iOffsetX, iOffsetY);
            iOffsetX += ZtextBox.Size.Width;
            CFlagTextBox.Location = new Point(iOffsetX, iOffsetY);

            // The border is switched before FollowRegisterForm runs, because that method derives
            // the non-client height from the form's current size.
            this.FormBorderStyle = FormBorderStyle.Fixed3D;

            //基準となるレジスタフォームのサイズ調整
            SetPSWFlag();
            FollowRegisterForm();

            // Marks the PSW form as open; timer_Tick clears this flag before closing the form.
            DebugMonitor.DBMparentForm.bPswFormStat = true;
        }

        /// <summary>
        /// The three checks are independent, so a single tick can both reposition the form and
        /// close it.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            //レジスタフォームの移動追従
            if (DebugMonitor.DBMparentForm.bRegisterFormMoveStat == 0)
            {
                FollowRegisterForm();

                // Resetting to -1 consumes the request, so the form moves once per signal rather
                // than on every tick.
                DebugMonitor.DBMparentForm.bRegisterFormMoveStat =(sbyte)-1;
            }

            //Ver4.0.0.1 レジスタフォームがCLOSEしたらこのフォームも閉じる
            if (DebugMonitor.DBMparentForm.bRegisterReadFormViewStat == false)
            {
                DebugMonitor.DBMparentForm.bPswFormStat = false;		//この子ウィンドウは消す

                // Close raises FormClosed, whose handler disposes the form and with it the timer.
                this.Close();
            }
            //外部プロセスからレジスタフォーム表示指定があったらバックグラウンド表示
            if (DebugMonitor.DBMparentForm.bRegisterFormMoveStat==2) 
            {
                // Consumes the refresh request, then reloads all eight values from RX_PSW to pick
                // up changes made outside this form.
                DebugMonitor.DBMparentForm.bRegisterFormMoveStat=(sbyte)-1;

                SetPSWFlag();
            }
        }

        private void PswForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //フォームクローズ
            this.Dispose();
        }

        /// <summary>
        /// Only unlocks the IPL box; the new value is committed by Enter or by leaving the box,
        /// both through IPLValueCheck.
        /// </summary>
        private void IPLtextBox_DoubleClick(object sender, EventArgs e)
        {
            IPLValueTextBox.ReadOnly = false;
            IPLValueTextBox.Focus();
        }

        private void PMtextBox_DoubleClick(object sender, EventArgs e)
        {
            // XOR with 1 flips the stored flag, 0 to 1 or 1 to 0, and the value box is then
            // rewritten from RX_PSW so it shows what was stored.
            DebugMonitor.DBMparentForm.RX_PSW.PSW_PM ^= 1;
            PMFlagTextBox.Text =Convert.ToString( DebugMonitor.DBMparentForm.RX_PSW.PSW_PM);

            // 3 signals an edit made here; this form's timer acts only on 0 and 2, so it never
            // consumes this value itself.
            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        /// <summary>
        /// Same toggle-and-signal steps as PM, applied to the U field.
        /// </summary>
        private void UtextBox_DoubleClick(object sender, EventArgs e)
        {
            DebugMonitor.DBMparentForm.RX_PSW.PSW_U ^= 1;
            UFlagTextBox.Text =Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_U);

            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        private void ItextBox_DoubleClick(object sender, EventArgs e)
        {
            DebugMonitor.DBMparentForm.RX_PSW.PSW_I ^= 1;
            IFlagTextBox.Text =Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_I);

            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        private void OtextBox_DoubleClick(object sender, EventArgs e)
        {
            DebugMonitor.DBMparentForm.RX_PSW.PSW_O ^= 1;
            OFlagTextBox.Text =Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_O);

            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        private void StextBox_DoubleClick(object sender, EventArgs e)
        {
            DebugMonitor.DBMparentForm.RX_PSW.PSW_S ^= 1;
            SFlagTextBox.Text =Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_S);

            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        private void ZtextBox_DoubleClick(object sender, EventArgs e)
        {
            DebugMonitor.DBMparentForm.RX_PSW.PSW_Z ^= 1;
            ZFlagTextBox.Text =Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_Z);

            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        private void CtextBox_DoubleClick(object sender, EventArgs e)
        {
            DebugMonitor.DBMparentForm.RX_PSW.PSW_C ^= 1;
            CFlagTextBox.Text =Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_C);

            DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
        }

        /// <summary>
        /// Enter commits only while the box is unlocked, so pressing Enter in the read-only state
        /// does nothing.
        /// </summary>
        private void IPLValueTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // ENTERキーチェック
            if (e.KeyData == Keys.Return)
            {
                if (IPLValueTextBox.ReadOnly == false)
                {
                    IPLValueCheck();
                }
            }        
        }

        /// <summary>
        /// The box is relocked after the check whatever its outcome, so rejected text stays shown
        /// until SetPSWFlag next runs.
        /// </summary>
        private void IPLValueTextBox_Leave(object sender, EventArgs e)
        {
            IPLValueCheck();
            IPLValueTextBox.ReadOnly = true;
        }

        /// <summary>
        /// Copies every RX_PSW field into its value box as decimal text; RX_PSW is only read here,
        /// not written.
        /// </summary>
        private void SetPSWFlag()
        {
            IPLValueTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_IPL);

            PMFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_PM);

            UFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_U);

            IFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_I);

            OFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_O);

            SFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_S);

            ZFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_Z);

            CFlagTextBox.Text = Convert.ToString(DebugMonitor.DBMparentForm.RX_PSW.PSW_C);
        }

        /// <summary>
        /// Accepts whole numbers 0 to 15. "7" stores 7, relocks the box and moves focus to the PM
        /// caption. "16" or "-1" parse, but the range check drops them without any change.
        /// Non-numeric text makes int.Parse throw, and focus returns to the box.
        /// </summary>
        private void IPLValueCheck()
        {
            int value = 0;

            try
            {
                value = int.Parse(IPLValueTextBox.Text);
                if ((value > -1) && (value < 16))
                {
                    DebugMonitor.DBMparentForm.RX_PSW.PSW_IPL = (byte)value;
                    IPLValueTextBox.ReadOnly = true;
                    PMtextBox.Focus();

                    DebugMonitor.DBMparentForm.bRegisterFormMoveStat = 3;
                }
            }
            catch
            {
                IPLValueTextBox.Focus();
            }
        }
        /// <summary>
        /// Places this form under the register form and matches its width. The position string is
        /// split on commas: field 0 minus 1 gives X, and fields 1 and 3 summed give Y, so
        /// "100,200,300,150" puts the form at (99, 350). The string needs at least four integer
        /// fields, or the indexing or conversion throws. With a 20-pixel PM box and 29 pixels of
        /// border and title, the height becomes 20 * 2 + 29 = 69.
        /// </summary>
        private void FollowRegisterForm()
        {
            string[] strOutputRegister;
            int iTargetheight = 0;
            int iDebugMonitorHeight = this.Size.Height;

            //レジスタ・フォームの表示位置取得 //Ver4.0.0.1
            strOutputRegister = DebugMonitor.DBMparentForm.strRegisterReadFormViewPoint.Split(',');
            iTargetheight = System.Convert.ToInt16(strOutputRegister[3]);

            // Width follows the register form and the client height is two rows of text boxes,
            // one for the captions and one for the values, below the caption and border.
            this.Size = new Size(DebugMonitor.DBMparentForm.iRegisterFormSizeHeight.Width,
               this.PMtextBox.Size.Height * 2 + this.Size.Height - this.ClientSize.Height);
            strOutputRegister = DebugMonitor.DBMparentForm.strRegisterReadFormViewPoint.Split(',');
            this.Location = new Point( System.Convert.ToInt32(strOutputRegister[0])-1,
            System.Convert.ToInt32(strOutputRegister[1]) + iTargetheight);
        }
        /// <summary>
        /// Returns the outer height, border and title included, as last set by FollowRegisterForm.
        /// </summary>
        public int GetPSWFormHeight()
        {
            return this.Size.Height;
        }
    }
}
