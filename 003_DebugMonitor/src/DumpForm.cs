/*
 * Shows a read-only hex dump of one target memory range chosen in dumpDemandForm. Load takes the
 * "start,end" key from ToDumpAddress, looks up the start, length, element size and address width
 * with ToReviewDumpInfo, and queues one "mr" request through DBMparentForm. The timer then polls
 * DBMparentForm for a reply carrying the recorded command number, formats its variable data with
 * MakeDumpText, or gives up after TimeOutCount_imm ticks. On close the same key is passed back to
 * dumpDemandForm.DeleteInfo.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// メモリーダンプ表示。dumpDemandForm が記録した "start,end,length,byteType,addressLength" の範囲を
    /// メモリ読込み（mr）で読み、指定の要素サイズ（1, 2, 4, 8 バイト）で 16 進表示する。
    /// </summary>
    public class DumpForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// JobNo value while a read reply is awaited; -1 means idle, where the timer only watches
        /// the parent's close request.
        /// </summary>
        const int DumpReadEchoBack_imm = 0;
        /// <summary>
        /// Ticks before giving up on a reply; with the Timer's default 100 ms interval this is
        /// about 10 seconds.
        /// </summary>
        const int TimeOutCount_imm = 100;
        const int LineByte_imm = 16;

        private int JobNo = -1;
        private int iCommandNo = -1;
        private int iTimeOutCount;
        private dumpDemandForm demandForm;
        private string stDumpAddress = "";      // "start,end"（dumpDemandForm の検索キー）
        private long lstartAddress;
        private int idataLength;
        private int byteType = 1;
        private int iAddressLength;
        private System.Windows.Forms.TextBox dumpTextBox;
        private System.Windows.Forms.Timer timerDump;
        private System.ComponentModel.IContainer components;

        public DumpForm()
        {
            InitializeComponent();
            // 設定フォームと同じくメインウィンドウの子ウィンドウにする
            MdiParent = (Form)Application.OpenForms["DBMparentForm"];
        }

        private void DumpForm_Load(object sender, System.EventArgs e)
        {
            string[] dataArray;

            demandForm = (dumpDemandForm)Application.OpenForms["dumpDemandForm"];
            dataArray = demandForm.ToDumpAddress().Split(',');
            // Only the first two fields form the key passed to ToReviewDumpInfo and later to
            // DeleteInfo.
            stDumpAddress = dataArray[0] + "," + dataArray[1];

            // 開けるダンプ表示は iDumpFormCount_imm 個まで
            if (DBMparentForm.DumpFormAddressInfo.Count > dumpDemandForm.iDumpFormCount_imm)
            {
                MessageBox.Show("メモリーダンプは" + dumpDemandForm.iDumpFormCount_imm.ToString() + "個までです。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // Fields of the stored record: 0 start, 1 end (used only in the title), 2 length, 3
            // element size, 4 address width in bytes, shown as twice as many hex digits.
            dataArray = demandForm.ToReviewDumpInfo(stDumpAddress).Split(',');
            lstartAddress = long.Parse(dataArray[0]);
            idataLength = int.Parse(dataArray[2]);
            byteType = int.Parse(dataArray[3]);
            iAddressLength = int.Parse(dataArray[4]);
            Text = "メモリーダンプ " + DBMparentForm.AddStringForeZero(lstartAddress.ToString("X"), iAddressLength * 2)
                + " - " + DBMparentForm.AddStringForeZero(long.Parse(dataArray[1]).ToString("X"), iAddressLength * 2);

            ReadTransmitHeaderData();
        }

        private void DumpForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            demandForm.DeleteInfo(stDumpAddress);
        }

        /// <summary>
        /// 範囲を要素サイズの倍数に切り上げて 1 回の mr で読む（最大 2048 バイト）
        /// </summary>
        private void ReadTransmitHeaderData()
        {
            // Rounds the length up to whole elements: length 10 with 4-byte elements gives (10 +
            // 3) / 4 * 4 = 12.
            int iReadLength = (idataLength + byteType - 1) / byteType * byteType;
            int iDataType = (int)DataType.Char;

            // Sizes other than 2, 4 and 8, including 1, keep the Char type.
            switch (byteType)
            {
                case 2:
                    iDataType = (int)DataType.uShort;
                    break;
                case 4:
                    iDataType = (int)DataType.Long;
                    break;
                case 8:
                    iDataType = (int)DataType.Dlong;
                    break;
            }
            // The command number is taken before the request is queued so the timer can recognise
            // the matching reply.
            iCommandNo = DBMparentForm.AnalyzeReceiveCommand("mr");
            DBMparentForm.SetTransmitRequest(DBMparentForm.MakeTransHead("mr", lstartAddress.ToString("X"), iReadLength, iDataType, 0));
            iTimeOutCount = 0;
            JobNo = DumpReadEchoBack_imm;
        }

        private void timerDump_Tick(object sender, System.EventArgs e)
        {
            switch (JobNo)
            {
                case DumpReadEchoBack_imm:
                    // A reply counts only when its command number matches the one recorded for
                    // "mr".
                    if (DBMparentForm.GetReceiveCommand() == iCommandNo)
                    {
                        DBMparentForm.ClearReceiveCommand();
                        dumpTextBox.Text = MakeDumpText(DBMparentForm.GetReceiveStrctData().btVariableData);
                        JobNo = -1;
                    }
                    else if (++iTimeOutCount > TimeOutCount_imm)
                    {
                        // Each tick without a match adds one; past the limit the box shows that
                        // there was no response and the job stops.
                        dumpTextBox.Text = "応答が有りません。";
                        JobNo = -1;
                    }
                    break;
                default:
                    // After the reply or the timeout the timer keeps running here and closes this
                    // window once the parent raises its close flag.
                    if (DBMparentForm.bFormClosedRequestFlag)
                    {
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// 1 行 16 バイト: "アドレス  要素 要素 …"。要素はターゲットの並びから上位バイトを先にして表示
        /// </summary>
        private string MakeDumpText(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            byte[] element = new byte[byteType];

            for (int line = 0; line < data.Length; line += LineByte_imm)
            {
                sb.Append(DBMparentForm.AddStringForeZero((lstartAddress + line).ToString("X"), iAddressLength * 2) + " ");
                // Stops at the line end or when a whole element no longer fits: with 8-byte
                // elements a 12-byte reply shows one element and drops the last 4 bytes.
                for (int pos = line; (pos < line + LineByte_imm) && (pos + byteType <= data.Length); pos += byteType)
                {
                    Array.Copy(data, pos, element, 0, byteType);
                    // value goes by ref to DataFransformation only for elements wider than one
                    // byte; single bytes print as read.
                    byte[] value = element;
                    if (byteType > 1)
                    {
                        DBMparentForm.DataFransformation(ref value);
                    }
                    sb.Append(" " + BitConverter.ToString(value).Replace("-", string.Empty));
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DumpForm));
            this.dumpTextBox = new System.Windows.Forms.TextBox();
            this.timerDump = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // dumpTextBox
            // 
            this.dumpTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dumpTextBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.dumpTextBox.Multiline = true;
            this.dumpTextBox.Name = "dumpTextBox";
            this.dumpTextBox.ReadOnly = true;
            this.dumpTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.dumpTextBox.TabIndex = 0;
            this.dumpTextBox.WordWrap = false;
            // 
            // timerDump
            // 
            this.timerDump.Enabled = true;
            this.timerDump.Tick += new System.EventHandler(this.timerDump_Tick);
            // 
            // DumpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 260);
            this.Controls.Add(this.dumpTextBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DumpForm";
            this.Text = "メモリーダンプ";
            this.Load += new System.EventHandler(this.DumpForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DumpForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
