/*
 * Builds and queues a block copy or move request for memory, then waits for its reply, from a
 * small Windows Forms dialog. The user gives a source range, as a start address with either an end
 * address or a byte count, and a destination start address. CheckStartAddress, CheckEndAddress and
 * CheckDataSize keep the address and length boxes consistent with each other, using strStartHex,
 * strEndHex and iAddressErrorNo as shared scratch state. The start button sends an "mp" request
 * through DBMparentForm. The timer then polls the parent's received command number until the
 * matching reply arrives. The window position and size are saved to, and restored from, a string
 * held on DBMparentForm.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


namespace DebugMonitor
{
    public class memoryCopyForm : Form
    {
        /// <summary>
        /// Largest byte count one request may carry; IsMaxLength clamps to it and the start button
        /// rejects anything above it.
        /// </summary>
        private const uint iLengthMax_imm = (65535);
        /// <summary>
        /// Mode values passed to MakeTransHead: 0 asks for a copy and 1 for a move.
        /// </summary>
        private const byte byCopyMode_imm = (0);
        private const byte byMoveMode_imm = (1);

        private System.ComponentModel.IContainer components;
        private Label label3;
        private TextBox sourceEndAddressTextBox;
        private Label label2;
        private Label label1;
        private TextBox LengthTextBox;
        private TextBox sourceStartAddressTextBox;
        private RadioButton copyRadioButton;
        private RadioButton MoveRadioButton;
        private Button 開始button;
        private Button 戻るbutton;
        private GroupBox sourceGgroupBox;
        private GroupBox destinationGroupBox;
        private TextBox distStartAddressTextBox;
        private TextBox distEndAddressTextBox;
        private Label label4;
        private Label label5;
        private GroupBox modeGroupBox;
        private Timer timer;
        private Label EmbedLabel;
        private TextBox EmbedTextBox;

        /// <summary>
        /// Scratch addresses that the check methods overwrite on each call; no value carries over
        /// between handlers.
        /// </summary>
        private long lstartAddress;
        private long lendAddress;
        /// <summary>
        /// Result of the last check: 0 means no error, and each check method sets its own negative
        /// code. The start button uses 1 for its own validation failures.
        /// </summary>
        private int iAddressErrorNo;
        /// <summary>
        /// Prefix-free hex text shared between the handlers and the check methods: the checks
        /// rewrite these fields and the callers copy them back into the boxes.
        /// </summary>
        private string strStartHex = "";
        private string strEndHex = "";
        /// <summary>
        /// Command number for "mp" replies, taken at load and compared with the parent's received
        /// number in IsCommmandNo.
        /// </summary>
        private int iCommandNo = -1;
        /// <summary>
        /// Timer job state: -1 is idle, 0 is waiting for the reply, and 1 means the reply has
        /// arrived and completion is reported on the next tick.
        /// </summary>
        private int JobNo = -1;
        /// <summary>
        /// Fill byte parsed from the hex box and written into the request header.
        /// </summary>
        private byte EmbedBayt; 

        //==============================       
        //		初期化・終了処理
        //==============================
        public memoryCopyForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is null until InitializeComponent has run, so it is checked before it is
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires their events. The timer is created enabled, so it ticks
        /// from creation onward but does nothing while JobNo is -1. The fill-byte label and box
        /// start hidden, and the destination end box is read-only because it is always computed
        /// from the destination start and the length.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(memoryCopyForm));
            this.label3 = new Label();
            this.sourceEndAddressTextBox = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.LengthTextBox = new TextBox();
            this.sourceStartAddressTextBox = new TextBox();
            this.copyRadioButton = new RadioButton();
            this.MoveRadioButton = new RadioButton();
            this.開始button = new Button();
            this.戻るbutton = new Button();
            this.sourceGgroupBox = new GroupBox();
            this.destinationGroupBox = new GroupBox();
            this.distStartAddressTextBox = new TextBox();
            this.distEndAddressTextBox = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.modeGroupBox = new GroupBox();
            this.timer = new Timer(this.components);
            this.EmbedLabel = new Label();
            this.EmbedTextBox = new TextBox();
            this.sourceGgroupBox.SuspendLayout();
            this.destinationGroupBox.SuspendLayout();
            this.modeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(208, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "終了アドレス";
            // 
            // sourceEndAddressTextBox
            // 
            this.sourceEndAddressTextBox.Location = new Point(180, 35);
            this.sourceEndAddressTextBox.Name = "sourceEndAddressTextBox";
            this.sourceEndAddressTextBox.Size = new Size(122, 19);
            this.sourceEndAddressTextBox.TabIndex = 34;
            this.sourceEndAddressTextBox.TextChanged += new EventHandler(this.sourceEndAddressTextBox_TextChanged);
            this.sourceEndAddressTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.sourceEndAddressTextBox_PreviewKeyDown);
            this.sourceEndAddressTextBox.Leave += new EventHandler(this.sourceEndAddressTextBox_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(37, 204);
            this.label2.Name = "label2";
            this.label2.Size = new Size(44, 12);
            this.label2.TabIndex = 33;
            this.label2.Text = "バイト数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(60, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "開始アドレス";
            // 
            // LengthTextBox
            // 
            this.LengthTextBox.Location = new Point(88, 201);
            this.LengthTextBox.Name = "LengthTextBox";
            this.LengthTextBox.Size = new Size(66, 19);
            this.LengthTextBox.TabIndex = 31;
            this.LengthTextBox.TextChanged += new EventHandler(this.LengthTextBox_TextChanged);
            this.LengthTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.LengthTextBox_PreviewKeyDown);
            this.LengthTextBox.Leave += new EventHandler(this.LengthTextBox_Leave);
            // 
            // sourceStartAddressTextBox
            // 
            this.sourceStartAddressTextBox.Location = new Point(31, 35);
            this.sourceStartAddressTextBox.Name = "sourceStartAddressTextBox";
            this.sourceStartAddressTextBox.Size = new Size(122, 19);
            this.sourceStartAddressTextBox.TabIndex = 30;
            this.sourceStartAddressTextBox.TextChanged += new EventHandler(this.sourceStartAddressTextBox_TextChanged);
            this.sourceStartAddressTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.sourceStartAddressTextBox_PreviewKeyDown);
            this.sourceStartAddressTextBox.Leave += new EventHandler(this.sourceStartAddressTextBox_Leave);
            // 
            // copyRadioButton
            // 
            this.copyRadioButton.AutoSize = true;
            this.copyRadioButton.Location = new Point(27, 21);
            this.copyRadioButton.Name = "copyRadioButton";
            this.copyRadioButton.Size = new Size(50, 16);
            this.copyRadioButton.TabIndex = 37;
            this.copyRadioButton.TabStop = true;
            this.copyRadioButton.Text = "コピー";
            this.copyRadioButton.UseVisualStyleBackColor = true;
            // 
            // MoveRadioButton
            // 
            this.MoveRadioButton.AutoSize = true;
            this.MoveRadioButton.Location = new Point(109, 21);
            this.MoveRadioButton.Name = "MoveRadioButton";
            this.MoveRadioButton.Size = new Size(47, 16);
            this.MoveRadioButton.TabIndex = 38;
            this.MoveRadioButton.TabStop = true;
            this.MoveRadioButton.Text = "移動";
            this.MoveRadioButton.UseVisualStyleBackColor = true;
            this.MoveRadioButton.CheckedChanged += new EventHandler(this.MoveRadioButton_CheckedChanged);
            // 
            // 開始button
            // 
            this.開始button.Location = new Point(196, 262);
            this.開始button.Name = "開始button";
            this.開始button.Size = new Size(66, 21);
            this.開始button.TabIndex = 39;
            this.開始button.Text = "開始";
            this.開始button.UseVisualStyleBackColor = true;
            this.開始button.Click += new EventHandler(this.開始button_Click);
            // 
            // 戻るbutton
            // 
            this.戻るbutton.Location = new Point(294, 262);
            this.戻るbutton.Name = "戻るbutton";
            this.戻るbutton.Size = new Size(66, 21);
            this.戻るbutton.TabIndex = 40;
            this.戻るbutton.Text = "終了";
            this.戻るbutton.UseVisualStyleBackColor = true;
            this.戻るbutton.Click += new EventHandler(this.戻るbutton_Click);
            // 
            // sourceGgroupBox
            // 
            this.sourceGgroupBox.Controls.Add(this.sourceStartAddressTextBox);
            this.sourceGgroupBox.Controls.Add(this.sourceEndAddressTextBox);
            this.sourceGgroupBox.Controls.Add(this.label1);
            this.sourceGgroupBox.Controls.Add(this.label3);
            this.sourceGgroupBox.Location = new Point(28, 20);
            this.sourceGgroupBox.Name = "sourceGgroupBox";
            this.sourceGgroupBox.Size = new Size(333, 74);
            this.sourceGgroupBox.TabIndex = 43;
            this.sourceGgroupBox.TabStop = false;
            this.sourceGgroupBox.Text = "コピー/移動元";
            // 
            // destinationGroupBox
            // 
            this.destinationGroupBox.Controls.Add(this.distStartAddressTextBox);
            this.destinationGroupBox.Controls.Add(this.distEndAddressTextBox);
            this.destinationGroupBox.Controls.Add(this.label4);
            this.destinationGroupBox.Controls.Add(this.label5);
            this.destinationGroupBox.Location = new Point(28, 107);
            this.destinationGroupBox.Name = "destinationGroupBox";
            this.destinationGroupBox.Size = new Size(333, 74);
            this.destinationGroupBox.TabIndex = 44;
            this.destinationGroupBox.TabStop = false;
            this.destinationGroupBox.Text = "コピー/移動先";
            // 
            // distStartAddressTextBox
            // 
            this.distStartAddressTextBox.Location = new Point(31, 35);
            this.distStartAddressTextBox.Name = "distStartAddressTextBox";
            this.distStartAddressTextBox.Size = new Size(122, 19);
            this.distStartAddressTextBox.TabIndex = 30;
            this.distStartAddressTextBox.TextChanged += new EventHandler(this.distStartAddressTextBox_TextChanged);
            this.distStartAddressTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.distStartAddressTextBox_PreviewKeyDown);
            this.distStartAddressTextBox.Leave += new EventHandler(this.distStartAddressTextBox_Leave);
            // 
            // distEndAddressTextBox
            // 
            this.distEndAddressTextBox.Location = new Point(180, 35);
            this.distEndAddressTextBox.Name = "distEndAddressTextBox";
            this.distEndAddressTextBox.ReadOnly = true;
            this.distEndAddressTextBox.Size = new Size(122, 19);
            this.distEndAddressTextBox.TabIndex = 34;
            this.distEndAddressTextBox.Leave += new EventHandler(this.distEndAddressTextBox_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(60, 20);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 12);
            this.label4.TabIndex = 32;
            this.label4.Text = "開始アドレス";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(208, 20);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 12);
            this.label5.TabIndex = 35;
            this.label5.Text = "終了アドレス";
            // 
            // modeGroupBox
            // 
            this.modeGroupBox.Controls.Add(this.copyRadioButton);
            this.modeGroupBox.Controls.Add(this.MoveRadioButton);
            this.modeGroupBox.Location = new Point(178, 195);
            this.modeGroupBox.Name = "modeGroupBox";
            this.modeGroupBox.Size = new Size(183, 51);
            this.modeGroupBox.TabIndex = 45;
            this.modeGroupBox.TabStop = false;
            this.modeGroupBox.Text = "モード";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // EmbedLabel
            // 
            this.EmbedLabel.AutoSize = true;
            this.EmbedLabel.Location = new Point(9, 228);
            this.EmbedLabel.Name = "EmbedLabel";
            this.EmbedLabel.Size = new Size(77, 12);
            this.EmbedLabel.TabIndex = 48;
            this.EmbedLabel.Text = "埋込16進文字";
            this.EmbedLabel.Visible = false;
            // 
            // EmbedTextBox
            // 
            this.EmbedTextBox.Location = new Point(88, 225);
            this.EmbedTextBox.Name = "EmbedTextBox";
            this.EmbedTextBox.Size = new Size(66, 19);
            this.EmbedTextBox.TabIndex = 47;
            this.EmbedTextBox.Visible = false;
            this.EmbedTextBox.KeyDown += new KeyEventHandler(this.EmbedTextBox_KeyDown);
            // 
            // memoryCopyForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(388, 302);
            this.Controls.Add(this.EmbedLabel);
            this.Controls.Add(this.EmbedTextBox);
            this.Controls.Add(this.modeGroupBox);
            this.Controls.Add(this.destinationGroupBox);
            this.Controls.Add(this.sourceGgroupBox);
            this.Controls.Add(this.戻るbutton);
            this.Controls.Add(this.開始button);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LengthTextBox);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "memoryCopyForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "ブロック コピー/移動";
            this.Load += new EventHandler(this.memoryCopyForm_Load);
            this.Move += new EventHandler(this.memoryCopyForm_Move);
            this.FormClosing += new FormClosingEventHandler(this.memoryCopyForm_FormClosing);
            this.Resize += new EventHandler(this.memoryCopyForm_Resize);
            this.sourceGgroupBox.ResumeLayout(false);
            this.sourceGgroupBox.PerformLayout();
            this.destinationGroupBox.ResumeLayout(false);
            this.destinationGroupBox.PerformLayout();
            this.modeGroupBox.ResumeLayout(false);
            this.modeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void memoryCopyForm_Load(object sender, EventArgs e)
        {

            //受信コマンド番号の取得
            iCommandNo = DBMparentForm.AnalyzeReceiveCommand("mp");

            //データクリア
            copyRadioButton.Checked = true;               //コピーモード     
            // Resetting JobNo keeps a leftover state from driving the timer.
            JobNo = -1;
            //前の位置
            if( DBMparentForm.memoryCopyMoveFormViewPoint != "0, 0, -1, -1")
            {
                // The saved string has the form "x,y,w,h", for example "100,200,400,340".
                // Int32.Parse accepts the spaces that follow the commas in the default value.
                string strBuf = DBMparentForm.memoryCopyMoveFormViewPoint;
                string[] s;
                char[] delimiter = { ',' };
                s = strBuf.Split(delimiter);
                Location = new Point(Int32.Parse(s[0]), Int32.Parse(s[1]));
                // Size is only restored when a positive width was saved, so a saved width of -1
                // keeps the designer size.
                if (Int32.Parse(s[2]) > 0)
                {
                    Size = new Size(Int32.Parse(s[2]), Int32.Parse(s[3]));
                }
            }
        }

        /// <summary>
        /// Validates the inputs, then builds and queues the request. Each failed check overwrites
        /// strMessage, so only the last failing check's message is shown, but any failure stops the
        /// send.
        /// </summary>
        private void 開始button_Click(object sender, EventArgs e)
        {
            byte[] byTrans;
            string strMessage="";
            int by_Length;
            int iMode;
            string strHexSource;
            string strHexDist;

            //エラーチェック 省略不可

            iAddressErrorNo = 0;
            if (sourceStartAddressTextBox.Text == "")
            {
                strMessage = "コピー/移動元の開始アドレスを指定して下さい。";
                iAddressErrorNo = 1;
            }
            if (sourceEndAddressTextBox.Text == "")
            {
                strMessage = "コピー/移動元の終了アドレスかバイト数を指定して下さい。";
                iAddressErrorNo = 1;
            }
            if (distStartAddressTextBox.Text == "")
            {
                strMessage = "コピー/移動先の開始アドレスを指定して下さい。";
                iAddressErrorNo = 1;
            }
            if (LengthTextBox.Text == "")
            {
                strMessage = "コピー/移動元の終了アドレスかバイト数を指定して下さい。";
                iAddressErrorNo = 1;
            }
            else
            {
                by_Length = Int32.Parse(LengthTextBox.Text);
                // A count such as 70000 is refused here, even though the length box itself clamps
                // to 65535 on its own events.
                if (by_Length > iLengthMax_imm)
                {
                    strMessage = "コピー/移動元の64Kバイト以下を指定して下さい。";
                    iAddressErrorNo = 1;
                }
            }

            if (iAddressErrorNo == 0)
            {
                // Both addresses are padded to 8 characters. The destination comes first in the
                // text passed to MakeTransHead, followed by the source.
                strHexSource = DBMparentForm.AddStringForeZero(sourceStartAddressTextBox.Text, 8); //テキストをコマンド用文字列に
                strHexDist = DBMparentForm.AddStringForeZero(distStartAddressTextBox.Text, 8); //テキストをコマンド用文字列に

                by_Length = Int32.Parse(LengthTextBox.Text);
                if (copyRadioButton.Checked)
                {
                    iMode = byCopyMode_imm;        //0x00
                }
                else
                {
                    iMode = byMoveMode_imm;        //0x01
                }
                // The fill byte (hex 0 to ff) is checked in move mode only; the box is hidden in
                // copy mode.
                if (copyRadioButton.Checked || EmbedTextConv(EmbedTextBox.Text, ref EmbedBayt))
                {
                    // The fill byte is written over element 3 of the header after it is built. In
                    // copy mode the short-circuit skips the conversion, so EmbedBayt keeps the
                    // value it was last given.
                    byTrans = DBMparentForm.MakeTransHead("mp", strHexDist + strHexSource, by_Length, iMode, 0x00);
                    byTrans[3] = EmbedBayt;
                    DBMparentForm.SetTransmitRequest(byTrans);
                    strMessage = "";
                    // Starts the wait: the timer moves from job 0 to job 1 once a reply carrying
                    // iCommandNo is seen.
                    JobNo = 0;
                    timer.Enabled = true;
                }
                else
                {
                    strMessage = "埋込文字番号は0～255までです。";
                }
            }

            if (strMessage != "")
            {
                MessageBox.Show(strMessage, "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void 戻るbutton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void sourceStartAddressTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke passes through CheckHexKeyData. The caret is then moved to the end so
            // that typing continues after the rewritten text.
            sourceStartAddressTextBox.Text = DBMparentForm.CheckHexKeyData(sourceStartAddressTextBox.Text);
            sourceStartAddressTextBox.SelectionStart = sourceStartAddressTextBox.Text.Length;
        }

        /// <summary>
        /// Enter and focus loss run the same normalisation: strip "0x", check the start, and write
        /// the cleaned start back. The end is written back only when one was typed.
        /// </summary>
        private void sourceStartAddressTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter and focus loss run the same normalisation.
            if (e.KeyValue == (int)Keys.Return)
            {
                strStartHex = CutHexPrefix(sourceStartAddressTextBox.Text);
                strEndHex = CutHexPrefix(sourceEndAddressTextBox.Text);
                CheckStartAddress(strStartHex, strEndHex);
                // On error the boxes keep the text the user typed; CheckStartAddress has already
                // shown the message.
                if ((iAddressErrorNo == 0) && (strStartHex != ""))
                {
                    sourceStartAddressTextBox.Text = strStartHex;
                    if (strEndHex != "")
                    {
                        sourceEndAddressTextBox.Text = strEndHex;
                    }
                }
            }
        }


        private void sourceStartAddressTextBox_Leave(object sender, EventArgs e)
        {
            strStartHex = CutHexPrefix(sourceStartAddressTextBox.Text);
            strEndHex = CutHexPrefix(sourceEndAddressTextBox.Text);
            CheckStartAddress(strStartHex, strEndHex);
            if ((iAddressErrorNo == 0) && (strStartHex != ""))
            {
                sourceStartAddressTextBox.Text = strStartHex;
                if (strEndHex != "")
                {
                    sourceEndAddressTextBox.Text = strEndHex;
                }
            }
        }

        private void sourceEndAddressTextBox_TextChanged(object sender, EventArgs e)
        {
            sourceEndAddressTextBox.Text = DBMparentForm.CheckHexKeyData(sourceEndAddressTextBox.Text);
            sourceEndAddressTextBox.SelectionStart = sourceEndAddressTextBox.Text.Length;
        }

        /// <summary>
        /// Recomputes the start or the length from the end. When the end is invalid or empty, the
        /// end falls back to the start and the length becomes 1.
        /// </summary>
        private void sourceEndAddressTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                strStartHex = CutHexPrefix(sourceStartAddressTextBox.Text);
                strEndHex = CutHexPrefix(sourceEndAddressTextBox.Text);
                CheckEndAddress(strStartHex, strEndHex);
                if ((iAddressErrorNo == 0) && (strEndHex != ""))
                {
                    if (strStartHex != "")
                    {
                        sourceStartAddressTextBox.Text = strStartHex;
                    }
                    sourceEndAddressTextBox.Text = strEndHex;
                }
                else
                {
                    // Fallback case: with start "1000" and an invalid end, the range becomes
                    // 1000..1000 with a length of 1.
                    sourceEndAddressTextBox.Text = strStartHex;
                    LengthTextBox.Text = "1";
                }
            }
        }

        private void sourceEndAddressTextBox_Leave(object sender, EventArgs e)
        {
            strStartHex = CutHexPrefix(sourceStartAddressTextBox.Text);
            strEndHex = CutHexPrefix(sourceEndAddressTextBox.Text);
            CheckEndAddress(strStartHex, strEndHex);
            if ((iAddressErrorNo == 0)&&(strEndHex!=""))
            {
                if (strStartHex != "")
                {
                    sourceStartAddressTextBox.Text = strStartHex;
                }
                sourceEndAddressTextBox.Text = strEndHex;
            }
            else
            {
                sourceEndAddressTextBox.Text = strStartHex;
                LengthTextBox.Text = "1";
            }
        }

        private void distStartAddressTextBox_TextChanged(object sender, EventArgs e)
        {
            distStartAddressTextBox.Text = DBMparentForm.CheckHexKeyData(distStartAddressTextBox.Text);
            distStartAddressTextBox.SelectionStart = distStartAddressTextBox.Text.Length;
        }

        /// <summary>
        /// Passing an empty end makes CheckStartAddress derive the end from the length box. For
        /// example, start "3000" with length 16 puts "3000" in the start box and "300f" in the end
        /// box.
        /// </summary>
        private void distStartAddressTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                strStartHex = CutHexPrefix(distStartAddressTextBox.Text);
                strEndHex = "";
                CheckStartAddress(strStartHex, strEndHex);
                if ((iAddressErrorNo == 0) && (strStartHex != ""))
                {
                    distStartAddressTextBox.Text = strStartHex;
                    distEndAddressTextBox.Text = strEndHex;
                }
            }
        }


        private void distStartAddressTextBox_Leave(object sender, EventArgs e)
        {
            strStartHex = CutHexPrefix(distStartAddressTextBox.Text);
            strEndHex = "";

            CheckStartAddress(strStartHex, strEndHex);
            if ((iAddressErrorNo == 0) && (strStartHex != ""))
            {
                distStartAddressTextBox.Text = strStartHex;
                distEndAddressTextBox.Text = strEndHex;
            }
        }

        /// <summary>
        /// The read-only end box recomputes from the destination start when it loses focus, so it
        /// always matches the current length.
        /// </summary>
        private void distEndAddressTextBox_Leave(object sender, EventArgs e)
        {
            strStartHex = CutHexPrefix(distStartAddressTextBox.Text);
            strEndHex = "";
            CheckStartAddress(strStartHex, strEndHex);
            if ((iAddressErrorNo == 0) && (strStartHex != ""))
            {
                distStartAddressTextBox.Text = strStartHex;
                distEndAddressTextBox.Text = strEndHex;
            }
        }






        private void LengthTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                // Unlike the other handlers, the raw box text is passed here, without the "0x"
                // prefix being removed first.
                CheckDataSize(sourceStartAddressTextBox.Text, sourceEndAddressTextBox.Text);
            }
        }

        private void LengthTextBox_TextChanged(object sender, EventArgs e)
        {
            // A cleared box stays empty while a new number is typed; Enter and Leave check it.
            if (LengthTextBox.Text == "")
            {
                return;
            }
            strStartHex = CutHexPrefix(sourceStartAddressTextBox.Text);
            strEndHex = CutHexPrefix(sourceEndAddressTextBox.Text);
            // Writing the clamped length back into the box raises TextChanged again only if the
            // text changed, for example when "0" becomes "1".
            CheckDataSize(strStartHex, strEndHex);
        }

        private void LengthTextBox_Leave(object sender, EventArgs e)
        {
            strStartHex = CutHexPrefix(sourceStartAddressTextBox.Text);
            strEndHex = CutHexPrefix(sourceEndAddressTextBox.Text);
            CheckDataSize(strStartHex, strEndHex);
        }
        //==========================
        //タイマーイベント
        //==========================
        private void timer_Tick(object sender, EventArgs e)
        {
            // Polling steps: case 0 waits for the reply, and case 1 reports the result one tick
            // later and stops the timer. JobNo -1 falls through and does nothing.
            switch (JobNo)
            {
                case 0:
                    if (IsCommmandNo())
                    {
                        JobNo = 1;
                    } 
                    break;
                case 1:
                    // JobNo is cleared before the modal MessageBox, so ticks that fire while the
                    // box is open do not report twice.
                    JobNo = -1;
                    MessageBox.Show("コピー/移動を終了しました。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    timer.Enabled = false;

                    break;
            }
        }

        //=================================
        //      子画面を閉じる
        //=================================
        public void MemoryCopyFormClose() 
        {
            this.Close();
            this.Dispose();
            
        }
        //===============================================
        //					内部処理
        //===============================================
        private void CheckStartAddress(string strStartAddress, string strEndAddress)
        {// 開始地アドレスのチェック

            long lLength = 0;

            iAddressErrorNo = 0;
            // IsAddress returns -1 for text it rejects, and that -1 is the only failure value
            // tested.
            long lStart = DBMparentForm.IsAddress(strStartAddress);     //共通メソッドの使用
            if (lStart != -1)
            {
                strStartHex = strStartAddress.ToLower();
                if (strEndAddress == "")
                {
                    // An empty or unparsable length box counts as 1 here, by way of IsMaxLength.
                    lLength = IsMaxLength(LengthTextBox.Text);
                    lendAddress = lStart + lLength - 1;
                    strEndHex = lendAddress.ToString("X");
                    strEndHex = strEndHex.ToLower();
                    if (DBMparentForm.IsAddress(strEndHex) != -1)
                    {
                        LengthTextBox.Text = lLength.ToString("D");
                    }
                    else
                    {
                        MessageBox.Show("最大アドレスを超えています", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        iAddressErrorNo = -2;
                    }
                    
                }
                else
                {
                    lLength = DBMparentForm.IsAddress(strEndAddress) - lStart + 1;
                    // An end below the start, such as start 1000 with end 0fff, gives a length of
                    // 0 or less. The range then collapses to the start with a length of 1 instead
                    // of being reported as an error.
                    if (lLength <= 0)
                    {
                        strEndHex = strStartHex;
                        LengthTextBox.Text = "1";
                    }
                    else
                    {
                        LengthTextBox.Text = lLength.ToString("D");
                        // The return value is discarded, so an oversized count stays in the box.
                        // The start button's limit check catches it later.
                        IsMaxLength(LengthTextBox.Text);
                    }
                }
            }
            else
            {
                MessageBox.Show(strStartAddress + "は異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iAddressErrorNo = -1;
            }
        }

        /// <summary>
        /// Validates an end address and derives the other value. With no start given, the start is
        /// computed as end - length + 1; for example, end "200f" with length 16 gives start "2000".
        /// With a start given, the length is computed and must fall between 0 and 65535.
        /// </summary>
        private void CheckEndAddress(string strStartAddress, string strEndAddress)
        {// 終了アドレスのチェック１

            long lLength = 0;

            iAddressErrorNo = 0;
            long lEnd = DBMparentForm.IsAddress(strEndAddress);         //共通メソッドの使用
            if (lEnd != -1)
            {
                lendAddress = lEnd;
                if (strStartAddress == "")
                {
                    lLength = IsMaxLength(LengthTextBox.Text);
                    lstartAddress = lendAddress - lLength + 1;
                    strStartHex = lstartAddress.ToString("X");
                    strStartHex = strStartHex.ToLower();
                    LengthTextBox.Text = lLength.ToString("D");
                }
                else
                {
                    lstartAddress = DBMparentForm.IsAddress(strStartAddress);
                    lLength = lendAddress - lstartAddress + 1;
                    LengthTextBox.Text = lLength.ToString("D");
                    IsMaxLength(LengthTextBox.Text);
                    // Both the negative lengths and the lengths over 65535 computed from the two
                    // addresses end up here with code -3, after the length box has already been
                    // updated.
                    if ((lLength < 0) || (lLength > iLengthMax_imm))
                    {
                        MessageBox.Show(strEndAddress + "指定アドレスが異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        iAddressErrorNo = -3;
                    }
                }
            }
            else
            {
                MessageBox.Show("最大アドレスを超えています", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iAddressErrorNo = -4;
            }
        }


        /// <summary>
        /// Recomputes both end addresses from the current length. For example, source start 1000
        /// with length "300" gives end "12B" in upper case because of the "X" format. Any exception
        /// from the address arithmetic or the box updates is reported as a bad length with code -6.
        /// </summary>
        private void CheckDataSize(string strStartAddress, string strEndAddress)
        {// バイト数の範囲（1以上でByteMAX以下で  エラー処理

            uint iLength = 0;

            try
            {
                if (strStartAddress == "")
                {
                    lstartAddress = 0;
                }
                iLength = IsMaxLength(LengthTextBox.Text);

                lendAddress = DBMparentForm.IsAddress(sourceStartAddressTextBox.Text) + iLength - 1;
                sourceEndAddressTextBox.Text = lendAddress.ToString("X");
                LengthTextBox.Text = iLength.ToString();

                if (distStartAddressTextBox.Text != "")
                {
                    lendAddress = DBMparentForm.IsAddress(distStartAddressTextBox.Text) + iLength - 1;
                    distEndAddressTextBox.Text = lendAddress.ToString("X");
                }
            }
            catch
            {
                MessageBox.Show(LengthTextBox.Text + "は異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iAddressErrorNo = -6;
            }
        }


        /// <summary>
        /// Parses a byte count and clamps it to 1..65535. For example, "70000" gives 65535 and "0"
        /// gives 1, while "abc" or "-5" fail to parse and also give 1.
        /// </summary>
        private uint IsMaxLength(string strLength)
        {// バイト数の範囲（1以上でmax以下

            uint iLength = 0;

            //overflowエラー対策：
            try
            {
                iLength = UInt32.Parse(strLength);
            }
            catch
            {
                iLength = 1;
            }

            if (iLength < 1)
            {
                iLength = 1;
            }
            if (iLength > iLengthMax_imm)
            {
                iLength = iLengthMax_imm;
            }
            return (iLength);
        }

        /// <summary>
        /// Removes a leading lower-case "0x", so "0x1A" becomes "1A". "0X1A", single characters and
        /// empty text come back unchanged.
        /// </summary>
        private string CutHexPrefix(string argStr)
        {// 16進数のプレフィックスカット処理

            string strData=argStr;

            if (strData != "")
            {
                if (argStr.Length < 2)
                {
                    strData = argStr;
                }
                else
                {
                    strData = argStr.Substring(0, 2);
                    if (strData == "0x")
                    {
                        strData = argStr.Substring(2, argStr.Length-2);
                    }
                    else
                    {
                        strData = argStr;
                    }
                }
            }
            return(strData);
        }


        /// <summary>
        /// A match consumes the reply by resetting the parent's number to -1, so one reply
        /// completes exactly one job.
        /// </summary>
        private bool IsCommmandNo()
        {//受信コマンド番号のチェック

            bool bReceiveFlag = false;
            if (iCommandNo == DBMparentForm.iReceiveCommandNo)
            {
                bReceiveFlag = true;
                DBMparentForm.iReceiveCommandNo = -1;
            }
            return (bReceiveFlag);
        }

        private void memoryCopyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DBMparentForm.memoryCopyMoveFormViewStat = false;
        }

        private void memoryCopyForm_Move(object sender, EventArgs e)
        {
            // Each move or resize overwrites the saved string, so the last position and size are
            // what the next load restores.
            GetLocation_Size(ref DBMparentForm.memoryCopyMoveFormViewPoint);        //条件位置の取得
        }

        private void memoryCopyForm_Resize(object sender, EventArgs e)
        {
            GetLocation_Size(ref DBMparentForm.memoryCopyMoveFormViewPoint);        //条件位置の取得
        }

        private void GetLocation_Size(ref string data)
        {//条件位置の取得
            // Produces "x,y,w,h" with no spaces, which is the format memoryCopyForm_Load splits.
            data =  Location.X.ToString()+","+ Location.Y.ToString()+","+ Size.Width.ToString()+","+ Size.Height.ToString();

            //位置ポイントの計算
            try
            {
                ((DBMparentForm)(Application.OpenForms["DBMparentForm"])).PositionalCalculation(ref data);
            }
            catch
            {
            }
        }



        /// <summary>
        /// Only move mode uses a fill byte, so its label and box are shown only while move mode is
        /// selected.
        /// </summary>
        private void MoveRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (MoveRadioButton.Checked)        //移動モード
            {
               
                EmbedLabel.Visible = true;
                EmbedTextBox.Visible = true;
            }
            else
            {
                EmbedLabel.Visible = false;
                EmbedTextBox.Visible = false;
            }
        }


        private void EmbedTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                // The fill byte is reset before parsing; if parsing fails it stays 0 until a valid
                // value is entered.
                EmbedBayt = 0x00;
                if(!EmbedTextConv(EmbedTextBox.Text,ref EmbedBayt))        //整数型チェック
                {
                    MessageBox.Show("埋込文字番号は0～255までです。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
        }

        /// <summary>
        /// Parses hex text into a single byte and returns false when the text is empty or the value
        /// is above 255. For example, "ff" gives 255 and true, "100" gives 256 and false, and "zz"
        /// fails to parse, maps to 65535 and returns false. On false, Embedbyte is left unchanged.
        /// </summary>
        private bool EmbedTextConv(string data,ref byte Embedbyte)      //string文字をコード化する。           
        {
            byte[] byData;
            ushort usValue=65535;
            bool check=true;

            if (data == "")
            {
                check =false;
            }
            else
            {
                try
                {
                    // Convert.ToUInt16 with base 16 accepts an optional "0x" prefix. Values over
                    // 16 bits or bad digits throw and fall into the out-of-range value.
                    usValue = Convert.ToUInt16(data, 16);//16進数で変換
                }
                catch
                {
                    usValue = 65535;
                }
            }
            if (usValue > 255)
            {
                check =false;
            }
            else
            {
                // usValue is at most 255 here, so element 0 holds the whole value on little-endian
                // Windows.
                byData =  BitConverter.GetBytes(usValue);
                Embedbyte = byData[0];
            }
            return (check);
        }

    }
}
