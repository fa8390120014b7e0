/*
 * Dialog that collects a memory range to dump: start and end as hex addresses, an item count, and
 * an item size of 1, 2, 4 or 8 bytes. Pressing Enter in an address box or the count box, or
 * changing the size, recomputes the other fields, and IsMaxLength turns the count into a byte span
 * capped at 2048. The start button turns the range into a comma-separated record, appends it to
 * the parent form's shared DumpFormAddressInfo list and opens a DumpForm. GetFormIndex,
 * ToReviewDumpInfo and DeleteInfo find records in that list by their start and end fields. The
 * form also saves its position and size into the parent's view-point string, and closes itself
 * when the parent raises its close-request flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace DebugMonitor
{
    public class dumpDemandForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Upper bound on the dump span in bytes. IsMaxLength clamps to it, and the start button
        /// and the count-box handler reject any span above it. At 8 bytes per item this allows at
        /// most 256 items.
        /// </summary>
        public const int iLengthMax_imm = 2048;
        public const int iDumpFormCount_imm = 10;

        private System.Windows.Forms.Button startButton;
        /// <summary>
        /// Static, so every instance shares it: the last record built by the start button, which
        /// ToDumpAddress returns. Its fields are the decimal start, end and byte span, then the
        /// item size and the parent's address length.
        /// </summary>
        private static string stdumpInfo = "";
        private static int JobNo = -1;
        private byte[] startAddress;
        private byte[] endAddress;
        /// <summary>
        /// Last parsed or derived addresses. CheckDataSize reads lstartAddress as an earlier step
        /// left it rather than reparsing the start box, so the order of calls matters.
        /// </summary>
        private long lstartAddress;
        private long lendAddress;
        /// <summary>
        /// Holds the byte span after IsMaxLength, but the count-box handler reuses it for the raw
        /// count it parsed.
        /// </summary>
        private int idataLength;
        private System.Windows.Forms.RadioButton dlongRadioButton;
        private System.Windows.Forms.RadioButton longRadioButton;
        private System.Windows.Forms.RadioButton wordRadioButton;
        private System.Windows.Forms.RadioButton byteRadioButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Item size in bytes (1, 2, 4 or 8), set by the radio buttons. The count box is in items
        /// of this size, so the span in bytes is count times this.
        /// </summary>
        private int byteType = 1;
        private System.Windows.Forms.TextBox LengthTextBox;
        private System.Windows.Forms.TextBox startAddressTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox endAddressTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label allByteLabel;
        private System.Windows.Forms.Timer DumpAddressTimer;
        /// <summary>
        /// Set only while BYTE is forced back on after an address overflow. While it is set, the
        /// CheckedChanged handlers neither change byteType nor recompute.
        /// </summary>
        private bool bOverAddress;
        private System.ComponentModel.IContainer components;

        public dumpDemandForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the fields each time the form loads. Checking BYTE raises its CheckedChanged
        /// handler, which sets byteType to 1 and runs CheckDataSize; with both address boxes empty,
        /// that only moves focus to the start box.
        /// </summary>
        private void dumpDemandForm_Load(object sender, System.EventArgs e)
        {
            JobNo = -1;
            startAddressTextBox.Clear();
            endAddressTextBox.Clear();
            LengthTextBox.Text = "1";
            byteRadioButton.Checked = true;

            // The saved "x, y, w, h" string is skipped when it holds the no-position value.
            // Otherwise the location is restored, and the size only when a positive width was
            // saved; int.Parse accepts the spaces around each field.
            if (DBMparentForm.strDumpDemandFormViewPoint != "0, 0, -1, -1")
            {
                string[] dataArray_st = DBMparentForm.strDumpDemandFormViewPoint.Split(',');
                Location = new System.Drawing.Point(int.Parse(dataArray_st[0]), int.Parse(dataArray_st[1]));
                if (int.Parse(dataArray_st[2]) > 0)
                {
                    Size = new System.Drawing.Size(int.Parse(dataArray_st[2]), int.Parse(dataArray_st[3]));
                }
            }
        }

        /// <summary>
        /// Each size handler runs on every CheckedChanged, including the one raised when a button
        /// is unchecked, unless bOverAddress is set.
        /// </summary>
        private void byteRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (bOverAddress == false)
            {
                byteType = 1;
                CheckDataSize();
            }
        }

        private void wordRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (bOverAddress == false)
            {
                byteType = 2;
                CheckDataSize();
            }
        }

        private void longRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (bOverAddress == false)
            {
                byteType = 4;
                CheckDataSize();
            }
        }

        private void dlongRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (bOverAddress == false)
            {
                byteType = 8;
                CheckDataSize();
            }
        }

        private void startButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                lstartAddress = System.Convert.ToInt64(startAddressTextBox.Text, 16);
                lendAddress = System.Convert.ToInt64(endAddressTextBox.Text, 16);
                // Takes the span straight from the two hex boxes and ignores the count box.
                // Example: start 1000 and end 100f give 16 bytes and the record
                // "4096,4111,16,<size>,<address length>".
                idataLength = (int)(lendAddress - lstartAddress + 1);
                // A span of zero, a negative span or one above 2048 is refused. On success the
                // count box shows the byte span rather than items; on refusal it shows 0.
                if ((idataLength > 0) && (idataLength <= iLengthMax_imm))
                {
                    LengthTextBox.Text = idataLength.ToString();
                    stdumpInfo = lstartAddress.ToString() + ",";
                    stdumpInfo += lendAddress.ToString() + ",";
                    stdumpInfo += idataLength.ToString() + ",";
                    stdumpInfo += byteType.ToString() + ",";
                    stdumpInfo += DBMparentForm.iAddressLength.ToString();

                    // メモリーダンプフォームをリストへ格納
                    this.RecordDumpAddress(stdumpInfo);
                }
                else
                {
                    LengthTextBox.Text = "0";
                    MessageBox.Show("アドレスが異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                // Any exception while parsing, such as from empty or non-hex text, ends the click
                // silently with nothing recorded.
                return;
            }
        }

        private void dumpDemandForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Clears the parent's flag that marks this form as shown.
            DBMparentForm.bDumpDemandFormViewStat = false;
        }

        private void startAddressTextBox_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // The address is checked only on Enter, not on each keystroke.
            if (e.KeyValue == (int)Keys.Return)
            {
                CheckStartAddress();
            }
        }

        /// <summary>
        /// Filters the text through the parent's CheckHexKeyData and writes it back. Replacing Text
        /// moves the caret, so the caret is put back at the end to let typing continue.
        /// </summary>
        private void startAddressTextBox_TextChanged(object sender, System.EventArgs e)
        {
            int cursol = 0;
            string hexText;
            hexText = DBMparentForm.CheckHexKeyData(startAddressTextBox.Text);
            startAddressTextBox.Text = hexText;

            cursol = startAddressTextBox.Text.Length;
            startAddressTextBox.SelectionStart = cursol; //カーソルを文字の末尾に移動する
        }

        private void endAddressTextBox_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                CheckEndAddress();
            }
        }

        private void endAddressTextBox_TextChanged(object sender, System.EventArgs e)
        {
            int cursol = 0;
            string hexText;
            hexText = DBMparentForm.CheckHexKeyData(endAddressTextBox.Text);
            endAddressTextBox.Text = hexText;

            cursol = endAddressTextBox.Text.Length;
            endAddressTextBox.SelectionStart = cursol; //カーソルを文字の末尾に移動する
        }

        /// <summary>
        /// Runs on Enter in the start box. It rewrites the address as lowercase hex and derives the
        /// end from the current count and size. Example: start 1000 with count 4 at LONG gives 16
        /// bytes, end 100f and count 4.
        /// </summary>
        private void CheckStartAddress()
        {
            int lfDataLength = 0;
            string stStartHex = "";

            //テキスト開始アドレス入力値を16進数の数値文字列に変換する。
            lstartAddress = DBMparentForm.IsAddress(startAddressTextBox.Text);

            if (lstartAddress != -1)                //0からFFFFFFFFの範囲に収まった場合 
            {
                //変換した16進数の数値文字列をテキストの開始アドレス入力へ上書きする。
                stStartHex = lstartAddress.ToString("X");
                startAddressTextBox.Text = stStartHex.ToLower();

                //データ数からデータ長を算出する
                lfDataLength = IsMaxLength(byteType);

                // デフォルト終了アドレスを開始アドレス + データ長
                lendAddress = lstartAddress + lfDataLength - 1;

                endAddress = BitConverter.GetBytes(lendAddress);

                // 終了アドレスがアドレスの最大値を超えていないか

                if (DBMparentForm.IsAddress(lendAddress.ToString("X")) != -1)
                {
                    endAddressTextBox.Text = lendAddress.ToString("X").ToLower();
                    // Converts bytes back to items. After clamping this can be less than what was
                    // typed: 300 DLONG items become 2048 bytes, then 256 items.
                    lfDataLength = lfDataLength / byteType;
                    LengthTextBox.Text = lfDataLength.ToString("D");
                }
                else
                {
                    MessageBox.Show("最大アドレスを超えています", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // If the end would pass the maximum, the end box is left unchanged and BYTE is
                    // forced on. The guard keeps BYTE's handler from running CheckDataSize while
                    // this overflow is still being handled.
                    bOverAddress = true;
                    byteRadioButton.Checked = true;
                    bOverAddress = false;
                }
            }
            else    //0からFFFFFFFFの範囲に収まらない
            {
                // Invalid text is reported, then cleared and refocused so the user can retype it.
                MessageBox.Show(startAddressTextBox.Text + "は異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                startAddressTextBox.Clear();
                startAddressTextBox.Focus();
            }
        }

        /// <summary>
        /// Runs on Enter in the end box. With no start, it only refreshes the count from
        /// IsMaxLength. With a start, it turns end minus start plus one bytes into items.
        /// </summary>
        private void CheckEndAddress()
        {
            int lfDataLength = 0;
            long tlDataLength = 0;

            lendAddress = DBMparentForm.IsAddress(endAddressTextBox.Text);
            if (lendAddress != -1)                  //0からFFFFFFFFの範囲に収まった場合
            {
                if (startAddressTextBox.Text.Length == 0)    //開始アドレスが入力されていない場合
                {
                    tlDataLength = IsMaxLength(byteType);
                    tlDataLength = tlDataLength / byteType;
                    LengthTextBox.Text = tlDataLength.ToString("D");
                    return;
                }
                else
                {
                    //開始アドレス
                    lstartAddress = Convert.ToInt64(startAddressTextBox.Text, 16);      //16進文字列を16進数値へ変換
                    tlDataLength = lendAddress - lstartAddress + 1;

                    // Only a negative span is refused here; an end equal to the start gives a
                    // 1-byte span.
                    if (tlDataLength < 0)
                    {
                        MessageBox.Show(endAddressTextBox.Text + "は開始アドレス以下です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        endAddressTextBox.Clear();
                        endAddressTextBox.Focus();
                        return;
                    }

                    // Rounds a partial item up. Example: 10 bytes at LONG leave 2 over, 10 / 4 is
                    // 2, and the remainder lifts the count to 3.
                    lfDataLength = (int)(tlDataLength % byteType);
                    tlDataLength = tlDataLength / byteType;
                    if (lfDataLength != 0)
                    {
                        tlDataLength++;
                    }
                    LengthTextBox.Text = tlDataLength.ToString("D");

                    // IsMaxLength rereads the count just written, so this pass caps it. Example:
                    // 5000 bytes at BYTE first show 5000, then 2048. The end box itself is not
                    // changed.
                    tlDataLength = IsMaxLength(byteType);               //最大データ数の抑止
                    tlDataLength = tlDataLength / byteType;
                    LengthTextBox.Text = tlDataLength.ToString("D");
                    return;
                }
            }
            else                                   //0からFFFFFFFFの範囲に収まっていない
            {
                MessageBox.Show("最大アドレスを超えています", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                endAddressTextBox.Clear();
                endAddressTextBox.Focus();

                // Same guard as in CheckStartAddress: BYTE is forced on without its handler
                // recomputing.
                bOverAddress = true;
                byteRadioButton.Checked = true;
                bOverAddress = false;
            }
        }

        /// <summary>
        /// Runs when the item size changes. With only an end, the start is worked back from it: end
        /// 100f with 16 bytes gives start 1000. With a start, the end is worked forward and checked
        /// against the maximum, and BYTE is forced on if it overflows.
        /// </summary>
        private void CheckDataSize()
        {
            int lfDataLength = 0;
            string stStartHex = "";

            try
            {
                lfDataLength = IsMaxLength(byteType);
                if (startAddressTextBox.Text.Length == 0)
                {
                    if (endAddressTextBox.Text.Length == 0)
                    {
                        startAddressTextBox.Focus();
                    }
                    else
                    {
                        lstartAddress = lendAddress - lfDataLength + 1;
                        //デフォルトの開始アドレスを表示
                        startAddress = BitConverter.GetBytes(lstartAddress);
                        stStartHex = lstartAddress.ToString("X");
                        startAddressTextBox.Text = stStartHex.ToLower();
                        lfDataLength = lfDataLength / byteType;
                        LengthTextBox.Text = lfDataLength.ToString("D");
                    }
                }
                else
                {
                    // 終了アドレスを求める
                    lendAddress = lstartAddress + lfDataLength - 1;

                    endAddress = BitConverter.GetBytes(lendAddress);

                    // 終了アドレスがアドレスの最大値を超えていないか
                    if (DBMparentForm.IsAddress(lendAddress.ToString("X")) != -1)
                    {
                        endAddressTextBox.Text = lendAddress.ToString("X").ToLower();
                        lfDataLength = lfDataLength / byteType;
                        LengthTextBox.Text = lfDataLength.ToString("D");
                    }
                    else
                    {
                        MessageBox.Show("最大アドレスを超えています", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bOverAddress = true;
                        byteRadioButton.Checked = true;
                        bOverAddress = false;
                    }
                }
            }
            catch
            {
                // Any exception is reported against the count box, which is then cleared and
                // refocused.
                MessageBox.Show(LengthTextBox.Text + "は異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LengthTextBox.Clear();
                LengthTextBox.Focus();
            }
        }

        /// <summary>
        /// Reads the count box as items, falling back to 1 when the text does not parse, and
        /// multiplies by itype to get bytes within 1 to 2048. Example: 300 at WORD gives 600; 300
        /// at DLONG gives 2400, cut to 2048. It also stores the result in idataLength and shows it
        /// in allByteLabel.
        /// </summary>
        private int IsMaxLength(int itype)
        {
            int lfDataLength = 0;

            try
            {
                lfDataLength = Int32.Parse(LengthTextBox.Text);
            }
            catch
            {
                lfDataLength = 1;
            }

            lfDataLength *= itype;

            // A zero or negative count becomes a 1-byte span.
            if (lfDataLength < 1)
                lfDataLength = 1;

            if (lfDataLength > iLengthMax_imm)
                lfDataLength = iLengthMax_imm; //input size of dump area
            idataLength = lfDataLength;
            allByteLabel.Text = idataLength.ToString();
            return lfDataLength;
        }

        /// <summary>
        /// Adds the record to the parent's list first, then opens a new DumpForm. This form keeps
        /// no reference to that DumpForm.
        /// </summary>
        private void RecordDumpAddress(string data)
        {
            DBMparentForm.DumpFormAddressInfo.Add(data);

            DumpForm dumpForm = new DumpForm();
            dumpForm.Show();
        }

        /// <summary>
        /// Returns the static last record, so it reflects whichever instance pressed start last; it
        /// is empty until one does.
        /// </summary>
        public string ToDumpAddress()
        {
            return stdumpInfo;
        }

        /// <summary>
        /// Finds the record whose start and end match dumpAddress and returns it whole, or an empty
        /// string when none matches.
        /// </summary>
        public string ToReviewDumpInfo(string dumpAddress)
        {
            int nCurDumpFormIndex = 0;
            string dumpInfo = "";
            nCurDumpFormIndex = GetFormIndex(dumpAddress);
            if (nCurDumpFormIndex != -1)
            {
                dumpInfo = DBMparentForm.DumpFormAddressInfo[nCurDumpFormIndex].ToString();
            }
            return dumpInfo;
        }

        /// <summary>
        /// Removes only the first matching record. An empty key or no match leaves the list
        /// unchanged.
        /// </summary>
        public void DeleteInfo(string dumpAddress)
        {
            int nCurDumpFormIndex = 0;
            if (dumpAddress != "")
            {
                nCurDumpFormIndex = GetFormIndex(dumpAddress);
                if (nCurDumpFormIndex != -1)
                {
                    DBMparentForm.DumpFormAddressInfo.RemoveAt(nCurDumpFormIndex);
                }
            }
        }

        /// <summary>
        /// Joins the first two comma fields of each record as "start,end" and compares them with
        /// dumpAddress. It returns the first matching index, or -1 when none matches.
        /// </summary>
        public int GetFormIndex(string dumpAddress)
        {

            int nCurDumpFormIndex = -1;
            int iEntryCount, i;
            string tmpInfo;
            string[] dataArray;
            string curAddress = "";

            //リストの有効アドレスをすべて検索
            iEntryCount = DBMparentForm.DumpFormAddressInfo.Count;
            for (i = 0; i < iEntryCount; i++)
            {
                tmpInfo = DBMparentForm.DumpFormAddressInfo[i].ToString();

                //デリミタで各項目ごとに"文字列の配列にする"を実行
                dataArray = tmpInfo.Split(',');

                //開始アドレス取り出し
                curAddress = dataArray[0] + "," + dataArray[1];
                // The key must be in the record's decimal form: "4096,4111" matches the record
                // "4096,4111,16,...", while the hex key "1000,100f" never does.
                if (curAddress.ToString().CompareTo(dumpAddress) == 0)
                {
                    nCurDumpFormIndex = i;
                    break;
                }
            }
            return (nCurDumpFormIndex);
        }

        /// <summary>
        /// Polls the parent's close-request flag on each tick. The timer is enabled in
        /// InitializeComponent, so polling starts as soon as the form is built.
        /// </summary>
        private void DumpAddressTimer_Tick(object sender, System.EventArgs e)
        {
            if (DBMparentForm.bFormClosedRequestFlag)
            {
                Close();
                this.Dispose();
            }
        }

        private void dumpDemandForm_Move(object sender, System.EventArgs e)
        {
            // Move and Resize both keep the parent's saved view string current, and Load reads
            // that string back.
            GetLocation_Size(ref DBMparentForm.strDumpDemandFormViewPoint);
        }

        private void dumpDemandForm_Resize(object sender, System.EventArgs e)
        {
            GetLocation_Size(ref DBMparentForm.strDumpDemandFormViewPoint);
        }

        /// <summary>
        /// Builds "X,Y,Width,Height" and lets the open parent form adjust it by reference. If that
        /// form is not open, the lookup yields null, the call throws, and the exception is
        /// swallowed.
        /// </summary>
        private void GetLocation_Size(ref string data)
        {
            data = Location.X.ToString() + "," + Location.Y.ToString() + "," + Size.Width + "," + Size.Height;
            try
            {
                Form dbm = Application.OpenForms["DBMparentForm"];
                ((DBMparentForm)dbm).PositionalCalculation(ref data);
            }
            catch { }
        }

        /// <summary>
        /// On Enter in the count box, this treats the count as a byte span rather than items, and
        /// fills whichever address box it can derive.
        /// </summary>
        private void LengthTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string WorkStr = "";
            bool fg = false;
            // -1 marks no start, and 0x100000000, one past the largest 32-bit address, marks no
            // end. An idataLength of -1 marks no valid count.
            lstartAddress = -1;
            lendAddress = 0xffffffffL + 1;
            idataLength = -1;

            if (e.KeyData == System.Windows.Forms.Keys.Return)
            {

                if (startAddressTextBox.Text != "")
                {
                    lstartAddress = System.Convert.ToInt64(startAddressTextBox.Text, 16);
                }

                if (endAddressTextBox.Text != "")
                {
                    lendAddress = System.Convert.ToInt64(endAddressTextBox.Text, 16);
                }

                if (LengthTextBox.Text != "")
                {
                    // A leading "0x" means hex, so "0x10" gives 16. If the hex parse fails or
                    // there is no prefix, decimal parsing is tried, and that also fails on any
                    // text starting with "0x".
                    if (LengthTextBox.Text.Length > 2)
                    {
                        WorkStr = LengthTextBox.Text.Substring(0, 2);
                        if (WorkStr == "0x")
                        {
                            WorkStr = LengthTextBox.Text.Substring(2, LengthTextBox.Text.Length - 2);
                            try
                            {
                                idataLength = Convert.ToInt32(WorkStr, 16);
                            }
                            catch
                            {
                                idataLength = -1;
                            }
                        }
                    }

                    if (idataLength == -1)
                    {
                        try
                        {
                            idataLength = System.Int32.Parse(LengthTextBox.Text);
                        }
                        catch
                        {
                            idataLength = -1;
                            fg = false;
                        }
                    }
                }

                // Accepts 1 to iLengthMax_imm items. With a start, the end
                // follows from it: start 0x1000 and count 16 give end 0x100F. Otherwise the start
                // is worked back from the end. Either result must stay within 0 to FFFFFFFF.
                if ((idataLength > 0) && (idataLength <= iLengthMax_imm))
                {
                    if (lstartAddress > -1)
                    {
                        lendAddress = lstartAddress + idataLength - 1;
                        if (lendAddress < 0xffffffffL + 1)
                        {
                            endAddressTextBox.Text = lendAddress.ToString("X");
                            fg = true;

                        }
                    }
                    else
                    {
                        // Example: end F with count 32 gives start -16, which fails the check
                        // below, so no box changes and the error is shown.
                        if (lendAddress < 0xffffffffL + 1)
                        {
                            lstartAddress = lendAddress - idataLength + 1;
                            if (lstartAddress > -1)
                            {
                                startAddressTextBox.Text = lstartAddress.ToString("X");
                                fg = true;
                            }
                        }
                    }
                }

                // fg is set only after an address box has been filled, so a rejected count or an
                // out-of-range address leads here.
                if (fg == false)
                {
                    MessageBox.Show("データ数が異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #region Dispose
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing it here also stops the close-request
            // polling.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード 

        /// <summary>
        /// Builds the controls and wires every handler above. The count box has TabStop off and
        /// reacts only to KeyUp, so its value is processed only when Enter is pressed, not on each
        /// change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dumpDemandForm));
            this.startButton = new System.Windows.Forms.Button();
            this.dlongRadioButton = new System.Windows.Forms.RadioButton();
            this.longRadioButton = new System.Windows.Forms.RadioButton();
            this.wordRadioButton = new System.Windows.Forms.RadioButton();
            this.byteRadioButton = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LengthTextBox = new System.Windows.Forms.TextBox();
            this.startAddressTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.endAddressTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.allByteLabel = new System.Windows.Forms.Label();
            this.DumpAddressTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(464, 52);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(63, 24);
            this.startButton.TabIndex = 7;
            this.startButton.Text = "開始";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // dlongRadioButton
            // 
            this.dlongRadioButton.AutoSize = true;
            this.dlongRadioButton.Location = new System.Drawing.Point(288, 19);
            this.dlongRadioButton.Name = "dlongRadioButton";
            this.dlongRadioButton.Size = new System.Drawing.Size(65, 16);
            this.dlongRadioButton.TabIndex = 6;
            this.dlongRadioButton.Text = "D LONG";
            this.dlongRadioButton.UseVisualStyleBackColor = true;
            this.dlongRadioButton.CheckedChanged += new System.EventHandler(this.dlongRadioButton_CheckedChanged);
            // 
            // longRadioButton
            // 
            this.longRadioButton.AutoSize = true;
            this.longRadioButton.Location = new System.Drawing.Point(203, 19);
            this.longRadioButton.Name = "longRadioButton";
            this.longRadioButton.Size = new System.Drawing.Size(53, 16);
            this.longRadioButton.TabIndex = 5;
            this.longRadioButton.Text = "LONG";
            this.longRadioButton.UseVisualStyleBackColor = true;
            this.longRadioButton.CheckedChanged += new System.EventHandler(this.longRadioButton_CheckedChanged);
            // 
            // wordRadioButton
            // 
            this.wordRadioButton.AutoSize = true;
            this.wordRadioButton.Location = new System.Drawing.Point(115, 19);
            this.wordRadioButton.Name = "wordRadioButton";
            this.wordRadioButton.Size = new System.Drawing.Size(56, 16);
            this.wordRadioButton.TabIndex = 4;
            this.wordRadioButton.Text = "WORD";
            this.wordRadioButton.UseVisualStyleBackColor = true;
            this.wordRadioButton.CheckedChanged += new System.EventHandler(this.wordRadioButton_CheckedChanged);
            // 
            // byteRadioButton
            // 
            this.byteRadioButton.AutoSize = true;
            this.byteRadioButton.Location = new System.Drawing.Point(31, 19);
            this.byteRadioButton.Name = "byteRadioButton";
            this.byteRadioButton.Size = new System.Drawing.Size(52, 16);
            this.byteRadioButton.TabIndex = 3;
            this.byteRadioButton.Text = "BYTE";
            this.byteRadioButton.UseVisualStyleBackColor = true;
            this.byteRadioButton.CheckedChanged += new System.EventHandler(this.byteRadioButton_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(418, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 12);
            this.label2.TabIndex = 22;
            this.label2.Text = "データ数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "開始アドレス";
            // 
            // LengthTextBox
            // 
            this.LengthTextBox.Location = new System.Drawing.Point(464, 12);
            this.LengthTextBox.Name = "LengthTextBox";
            this.LengthTextBox.Size = new System.Drawing.Size(66, 19);
            this.LengthTextBox.TabIndex = 20;
            this.LengthTextBox.TabStop = false;
            this.LengthTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LengthTextBox_KeyUp);
            // 
            // startAddressTextBox
            // 
            this.startAddressTextBox.Location = new System.Drawing.Point(83, 12);
            this.startAddressTextBox.Name = "startAddressTextBox";
            this.startAddressTextBox.Size = new System.Drawing.Size(122, 19);
            this.startAddressTextBox.TabIndex = 1;
            this.startAddressTextBox.TextChanged += new System.EventHandler(this.startAddressTextBox_TextChanged);
            this.startAddressTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.startAddressTextBox_PreviewKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(218, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 29;
            this.label3.Text = "終了アドレス";
            // 
            // endAddressTextBox
            // 
            this.endAddressTextBox.Location = new System.Drawing.Point(283, 12);
            this.endAddressTextBox.Name = "endAddressTextBox";
            this.endAddressTextBox.Size = new System.Drawing.Size(122, 19);
            this.endAddressTextBox.TabIndex = 2;
            this.endAddressTextBox.TextChanged += new System.EventHandler(this.endAddressTextBox_TextChanged);
            this.endAddressTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.endAddressTextBox_PreviewKeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dlongRadioButton);
            this.groupBox1.Controls.Add(this.byteRadioButton);
            this.groupBox1.Controls.Add(this.wordRadioButton);
            this.groupBox1.Controls.Add(this.longRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(29, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(385, 47);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "表示形式";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(293, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 12);
            this.label4.TabIndex = 31;
            this.label4.Text = "最大2048yteまで";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(183, 91);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 12);
            this.label5.TabIndex = 32;
            this.label5.Text = "バイト";
            // 
            // allByteLabel
            // 
            this.allByteLabel.AutoSize = true;
            this.allByteLabel.Location = new System.Drawing.Point(162, 91);
            this.allByteLabel.Name = "allByteLabel";
            this.allByteLabel.Size = new System.Drawing.Size(23, 12);
            this.allByteLabel.TabIndex = 33;
            this.allByteLabel.Text = "000";
            this.allByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DumpAddressTimer
            // 
            this.DumpAddressTimer.Enabled = true;
            this.DumpAddressTimer.Tick += new System.EventHandler(this.DumpAddressTimer_Tick);
            // 
            // dumpDemandForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(548, 114);
            this.Controls.Add(this.allByteLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.endAddressTextBox);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LengthTextBox);
            this.Controls.Add(this.startAddressTextBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dumpDemandForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "メモリーダンプアドレス設定";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.dumpDemandForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.dumpDemandForm_FormClosed);
            this.Move += new System.EventHandler(this.dumpDemandForm_Move);
            this.Resize += new System.EventHandler(this.dumpDemandForm_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
