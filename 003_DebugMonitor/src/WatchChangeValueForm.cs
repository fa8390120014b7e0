/*
 * Lets the user type a new value for one watch row in that row's display format and writes it to
 * the target with an "mw" request. The row arrives as the comma-separated
 * DBMparentForm.strWatchLabelInfo; fields 1 (address), 3 (display format), 9 (type name), 10
 * (size), 11 (bit width) and 12 (bit start, -1 for none) drive the conversion. ToHexText turns the
 * text into upper-byte-first hex, MakeWatchChangData turns that into bytes, a bit field is merged
 * into the current value, and the bytes are put into target order before sending.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// 変数値の変更: WatchForm の行（DBMparentForm.strWatchLabelInfo）の値を、行の表示形式（文字・10進・16進・2進）で入力させ、
    /// MakeWatchChangData でバイト列にしてターゲットに書く（"mw"）。OK で WatchChangeFlag と byteWatchLabelValue を返す
    /// </summary>
    public class WatchChangeValueForm : Form
    {
        private Label nameLabel;
        private TextBox valueTextBox;
        private Button okButton;
        private Button cancelButton;
        private string[] strLabelInfo;

        public WatchChangeValueForm()
        {
            InitializeComponent();
        }

        private void WatchChangeValueForm_Load(object sender, EventArgs e)
        {
            // Cleared first so closing the window without OK reports no change.
            DBMparentForm.WatchChangeFlag = false;
            strLabelInfo = DBMparentForm.strWatchLabelInfo.Split(',');
            nameLabel.Text = strLabelInfo[0] + "  (" + strLabelInfo[9] + ", " + new string[] { "文字", "10進", "16進", "2進" }[int.Parse(strLabelInfo[3])] + ")";
            valueTextBox.Text = DBMparentForm.strWatchChangeValue;
            valueTextBox.SelectAll();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            int dataType = DBMparentForm.GetDataType(strLabelInfo[9]);
            int size = int.Parse(strLabelInfo[10].Trim());
            int bitSize = int.Parse(strLabelInfo[11]);
            int bitStart = int.Parse(strLabelInfo[12]);
            byte[] value = null;
            string hex = ToHexText(valueTextBox.Text, int.Parse(strLabelInfo[3]), dataType, size);
            if (hex == null || !DBMparentForm.MakeWatchChangData(hex, dataType, size, 1, ref value))
            {
                MessageBox.Show("入力値が正しくありません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // ビットフィールドは入れ物のバイト列の中のビットだけを置き換える
            if (bitStart != -1)
            {
                // For bitSize 64 the shift would wrap to 1 << 0 and give 0, so the full mask is
                // used instead.
                ulong mask = (bitSize < 64) ? (1UL << bitSize) - 1 : ulong.MaxValue;
                // The stored value is in target order; ConvertEndian then Array.Reverse apply the
                // two send steps in the opposite order to get it upper byte first.
                byte[] current = DBMparentForm.ConvertEndian((byte[])DBMparentForm.byteWatchLabelValue.Clone());
                Array.Reverse(current);
                ulong old = ToNumber(current, size);
                ulong bits = ToNumber(value, size);
                // Example with size 1, bitSize 3, bitStart 2: mask 0x07 shifted is 0x1C, and old
                // 0xFF with new 5 gives (0xFF & ~0x1C) | (5 << 2) = 0xE3 | 0x14 = 0xF7.
                value = DBMparentForm.HexStringToByteArray(DBMparentForm.DecimalToHex((old & ~(mask << bitStart)) | ((bits & mask) << bitStart), size * 2));
            }
            // 上位バイトからの値をターゲットの並びにして書く
            byte[] host = (byte[])value.Clone();
            Array.Reverse(host);
            byte[] data = DBMparentForm.ConvertEndian(host);
            // For data types 0, 1 and 17 the bytes from MakeWatchChangData or the bit merge go out
            // unchanged.
            if (dataType == 0 || dataType == 1 || dataType == 17)
            {
                data = value;
            }
            byte[] head = DBMparentForm.MakeTransHead("mw", strLabelInfo[1], size, dataType, size);
            byte[] frame = new byte[head.Length + size];
            head.CopyTo(frame, 0);
            data.CopyTo(frame, head.Length);
            DBMparentForm.SetTransmitRequest(frame);
            // Keeps the bytes just sent as the row's current value, so a later bit-field change
            // merges into them.
            DBMparentForm.byteWatchLabelValue = data;
            DBMparentForm.WatchChangeFlag = true;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DBMparentForm.WatchChangeFlag = false;
            Close();
        }

        /// <summary>
        /// 表示形式（0 文字, 1 10進, 2 16進, 3 2進）の入力を上位バイトからの 16 進文字列にする。正しくなければ null
        /// </summary>
        private static string ToHexText(string text, int viewType, int dataType, int size)
        {
            text = text.Trim();
            try
            {
                switch (viewType)
                {
                    case 0:
                        byte[] chars = new byte[size];
                        byte[] input = System.Text.Encoding.Default.GetBytes(text);
                        // Text longer than the variable is rejected; shorter text is padded with
                        // zero bytes up to size.
                        if (input.Length > size) return null;
                        input.CopyTo(chars, 0);
                        return BitConverter.ToString(chars).Replace("-", string.Empty);
                    case 1:
                        if (dataType == 8 || dataType == 9)
                        {
                            byte[] real = null;
                            if (!DBMparentForm.DecimalPointToBytes(ref text, dataType, size, ref real, 1)) return null;
                            byte[] host = DBMparentForm.ConvertEndian(real);
                            Array.Reverse(host);
                            return BitConverter.ToString(host).Replace("-", string.Empty);
                        }
                        // long.Parse throws on non-digits or out-of-range text, which the catch
                        // turns into null.
                        long number = long.Parse(text);
                        // 負の値はそのバイト数の 2 の補数
                        if (number < 0 && size < 8)
                        {
                            if (number < -(1L << (size * 8 - 1))) return null;
                            // Keeps the two's-complement bytes of the size: -1 with size 2 becomes
                            // 0xFFFF, while anything below -32768 already returned null.
                            number &= (1L << (size * 8)) - 1;
                        }
                        return DBMparentForm.DecimalToHex((ulong)number, size * 2);
                    case 3:
                        // Binary text wider than 64 bits throws OverflowException and gives null.
                        return DBMparentForm.DecimalToHex(Convert.ToUInt64(text, 2), size * 2);
                    default:
                        // Hex input (format 2) is returned as typed, only trimmed.
                        return text;
                }
            }
            catch (FormatException) { return null; }
            catch (OverflowException) { return null; }
        }

        private static ulong ToNumber(byte[] value, int size)
        {
            ulong number = 0;
            for (int i = 0; i < size && i < value.Length; i++)
            {
                // Folds bytes upper first: {0x12, 0x34} gives 0x1234; at most size bytes are used.
                number = (number << 8) | value[i];
            }
            return number;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WatchChangeValueForm));
            this.nameLabel = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // nameLabel
            this.nameLabel.Location = new System.Drawing.Point(12, 12);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(300, 18);
            // valueTextBox
            this.valueTextBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
            this.valueTextBox.Location = new System.Drawing.Point(12, 36);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(300, 20);
            this.valueTextBox.TabIndex = 0;
            // okButton
            this.okButton.Location = new System.Drawing.Point(156, 68);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // cancelButton
            this.cancelButton.Location = new System.Drawing.Point(237, 68);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // WatchChangeValueForm
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(324, 104);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WatchChangeValueForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "変数値の変更";
            this.Load += new System.EventHandler(this.WatchChangeValueForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
