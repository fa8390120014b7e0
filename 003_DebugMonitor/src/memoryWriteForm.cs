/*
 * Lets the user read and write a block of target memory over the parent form's serial link. An
 * address typed in hex, or picked from the SFR list, is read with an "mr" request and shown;
 * edited data is sent back with "mw" requests. Requests go to DBMparentForm.SetTransmitRequest,
 * and timerMemWrite_Tick picks up replies by polling the parent's shared static state according to
 * JobNo. A write longer than 102 bytes is split: WriteTransmitHeaderData sends the first frame and
 * SendRemainData sends one more after each reply, then the same address is read back. The element
 * size and type set by the radio buttons or an SFR entry decide how typed data is parsed into
 * memDataByteArray and how read bytes are shown.
 */
using System;
using System.Windows.Forms;

namespace DebugMonitor
{
    public partial class memoryWriteForm : Form
    {
        /// <summary>
        /// JobNo values for timerMemWrite_Tick: 0 waits for a read reply and 2 waits for a write
        /// reply. 1 and the idle value -1 both fall to the default branch, which only watches for
        /// the parent's close request.
        /// </summary>
        const int MemReadEchoBack_imm = 0;
        const int MakeViewData_imm = 1;
        const int MemWreiteEchoBack_imm = 2;
        /// <summary>
        /// Upper bound for the string length typed in stringLengthTextBox; BytesCountCheck clamps
        /// larger values to it, so 2000 becomes 1024.
        /// </summary>
        const int iMaxLength_imm = 1024;
        /// <summary>
        /// -1 means no request is outstanding.
        /// </summary>
        int JobNo = -1;
        /// <summary>
        /// Start address parsed by CheckstartAddress; SendRemainData advances it by 102 for each
        /// further write frame.
        /// </summary>
        long lstartAddress;
        int iDataType;
        /// <summary>
        /// Byte count per element sent in every request header: 1, 2, 4 or 8 from the radio
        /// buttons, the SFR size, or a string length up to iMaxLength_imm.
        /// </summary>
        int iElementByte;
        /// <summary>
        /// Offset in memDataByteArray of the chunk most recently sent; WriteTransmitHeaderData
        /// resets it to 0.
        /// </summary>
        int iCopyPos;
        System.Collections.ArrayList SFRArrayData;
        /// <summary>
        /// stSFRAddress and iSFRByteSize are indexed like comboBoxFSR's items, so the selected
        /// index gives the entry's padded address and its size.
        /// </summary>
        string[] stSFRAddress;
        int[] iSFRByteSize;
        /// <summary>
        /// Address width from the parent form; MakeAddressLength pads to iAddressLength * 2 hex
        /// digits.
        /// </summary>
        int iAddressLength;
        int iCommandNo = -1;
        /// <summary>
        /// Ticks spent waiting for a reply; IsTimeOut gives up after 100.
        /// </summary>
        ulong iTimeOutCount;
        /// <summary>
        /// Bytes of the current write still to send after the frames already queued.
        /// </summary>
        int iMoveCount;
        int viewType = (int)ViewType.Decimal;
        /// <summary>
        /// Shared buffer. It holds the last bytes read, filled from the read reply, and the bytes
        /// to write, filled by WriteDataCheck; the hex/decimal menu items redraw the read box from
        /// it.
        /// </summary>
        byte[] memDataByteArray;

        // リードデータのタイプ
        enum ViewType
        {
            Char = 0, Decimal = 1, Hex = 2
        }

        public memoryWriteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets state on each load, with 4-byte Long as the default type. The first byte of the
        /// MCU model number shows or hides the 8-byte button, and other models keep the designer's
        /// setting. The window position saved as "X,Y,W,H" in strMemWriteFormViewPoint is restored
        /// unless it still holds the initial value.
        /// </summary>
        private void memoryWriteForm_Load(object sender, EventArgs e)
        {
            JobNo = -1;
            iAddressLength = DBMparentForm.GetAddressType();
            addressTextBox.Clear();
            StringVisibleOff();
            SetSFRAddress();
            radioButtonusInt.Checked = true;
            iDataType = (int)DataType.Long;
            iElementByte = 4;
            viewType = (int)ViewType.Decimal;
            DecimalToolStripMenuItem.Checked = true;
            HexToolStripMenuItem.Checked = false;
            byte[] MCUModelNo = DBMparentForm.GetMCUModelNo();
            switch (MCUModelNo[0])
            {
                case (byte)DBMparentForm.ModelNo.k104:
                    radioButtonDlong.Visible = false;
                    break;
                case (byte)DBMparentForm.ModelNo.S12:
                    radioButtonDlong.Visible = true;
                    break;
                default:
                    break;
            }
            if (DBMparentForm.strMemWriteFormViewPoint != "0, 0, -1, -1")
            {
                string[] stsplit = DBMparentForm.strMemWriteFormViewPoint.Split(',');
                this.Location = new System.Drawing.Point(int.Parse(stsplit[0]), int.Parse(stsplit[1]));
                // A saved width of 0 or less means no size was stored, so only the location is
                // applied.
                if (int.Parse(stsplit[2]) > 0)
                {
                    this.Size = new System.Drawing.Size(int.Parse(stsplit[2]), int.Parse(stsplit[3]));
                }
            }
        }

        private void memoryWriteForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DBMparentForm.bMemWriteFormViewStat = false;
        }

        /// <summary>
        /// Runs the typed address through CheckHexKeyData and shows it in upper case. Replacing
        /// Text moves the caret to the start, so it is put back at the end and typing can continue.
        /// </summary>
        private void addressTextBox_TextChanged(object sender, EventArgs e)
        {
            int iStrlength = 0;
            string stStart = DBMparentForm.CheckHexKeyData(addressTextBox.Text);
            addressTextBox.Text = stStart.ToUpper();
            iStrlength = addressTextBox.Text.Length;
            addressTextBox.SelectionStart = iStrlength;
        }

        /// <summary>
        /// Enter in the address box checks the address and, if it parses, starts a read of that
        /// location.
        /// </summary>
        private void addressTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                if (CheckstartAddress())
                {
                    ReadMemory();
                }
            }
        }

        /// <summary>
        /// Enter in the data box only parses and checks the value into memDataByteArray; nothing is
        /// sent until the write button is pressed.
        /// </summary>
        private void writeDataTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                WriteDataCheck(writeDataTextBox.Text);
            }
        }

        /// <summary>
        /// Enter in the length box updates iElementByte from it.
        /// </summary>
        private void writeLength_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return)
            {
                BytesCountCheck();
            }
        }

        /// <summary>
        /// Queues the first mw frame, marks a write reply as pending and sets the timer to its
        /// shortest interval so the reply is polled promptly. The tick waits for bmemoryWriteFlag
        /// to become false before going on.
        /// </summary>
        private void writeButton_Click(object sender, EventArgs e)
        {
            WriteTransmitHeaderData();
            DBMparentForm.bmemoryWriteFlag = true;
            iTimeOutCount = 0;
            timerMemWrite.Interval = 1;
            JobNo = MemWreiteEchoBack_imm;
        }

        /// <summary>
        /// Polling state machine for replies. Each tick acts on JobNo: it consumes a reply, sends
        /// the next frame, or counts toward the timeout.
        /// </summary>
        private void timerMemWrite_Tick(object sender, EventArgs e)
        {
            switch (JobNo)
            {
                case MemReadEchoBack_imm:
                    if (IsCommmandNo())
                    {
                        if (DBMparentForm.SerialReceiveHeadr.btVariableData.Length != 0)
                        {
                            // The payload is copied into a new array, so memDataByteArray does not
                            // share the parent's received array.
                            memDataByteArray = new byte[DBMparentForm.SerialReceiveHeadr.btVariableData.Length];
                            Array.Copy(DBMparentForm.SerialReceiveHeadr.btVariableData, memDataByteArray, memDataByteArray.Length);
                            readTextBox.Text = ViewReadData(memDataByteArray);
                            // The write box starts from the value just read, in decimal view, so
                            // it can be edited and written back.
                            writeDataTextBox.Text = readTextBox.Text;
                            viewType = (int)ViewType.Decimal;
                            DecimalToolStripMenuItem.Checked = true;
                            HexToolStripMenuItem.Checked = false;
                        }
                        // The job also ends on an empty payload, and the displays are then left
                        // unchanged.
                        JobNo = -1;
                    }
                    else
                    {
                        IsTimeOut();
                    }
                    break;

                case MemWreiteEchoBack_imm:
                    if (!DBMparentForm.bmemoryWriteFlag)
                    {
                        // The mw reply is taken through the flag; its number is cleared as well so
                        // that it does not hold back the next reply.
                        if (DBMparentForm.GetReceiveCommand() == DBMparentForm.AnalyzeReceiveCommand("mw"))
                        {
                            DBMparentForm.ClearReceiveCommand();
                        }
                        // Bytes remain, so the next chunk is queued and the flag is set again to
                        // wait for its reply; this repeats on later ticks until iMoveCount reaches
                        // 0.
                        if (iMoveCount != 0)
                        {
                            SendRemainData();
                            DBMparentForm.bmemoryWriteFlag = true;
                        }
                        else
                        {
                            // All chunks are answered, so the address is read back with mr and the
                            // read box shows what the target now holds.
                            iCommandNo = DBMparentForm.AnalyzeReceiveCommand("mr");
                            ReadTransmitHeaderData("mr");
                            JobNo = MemReadEchoBack_imm;
                        }
                    }
                    else
                    {
                        IsTimeOut();
                    }
                    break;

                case MakeViewData_imm:
                default:
                    // This branch runs while JobNo is -1 or 1, so a close requested by the parent
                    // is carried out only when no read or write is waiting.
                    if (DBMparentForm.bFormClosedRequestFlag)
                    {
                        this.Close();
                        this.Dispose();
                    }
                    break;
            }
        }

        /// <summary>
        /// Queues the next write frame of at most 102 bytes. Every frame before the last is exactly
        /// 102 bytes, so stepping the address and copy position by 102 lands on the next chunk.
        /// Example for 250 bytes: the first frame sent bytes 0-101 and left 148. Here the next
        /// sends 102-203 at start+102 and leaves 46, then 204-249 at start+204 and leaves 0.
        /// </summary>
        private void SendRemainData()
        {
            byte[] bTrans;
            byte[] bHeader;
            int iSendbyte = 0;
            String stAddress = "";
            if (iMoveCount <= 102)
            {
                iSendbyte = iMoveCount;
                iMoveCount = 0;
            }
            else
            {
                iSendbyte = 102;
                iMoveCount -= 102;
            }
            lstartAddress += 102;//アドレスを送信データサイズ分増やす
            // The address is rebuilt as hex text and passed through AddStringForeZero with
            // iAddressLength * 4, the same form WriteTransmitHeaderData uses for the first frame.
            stAddress = lstartAddress.ToString("X");
            stAddress = DBMparentForm.AddStringForeZero(stAddress, DBMparentForm.iAddressLength * 4);
            byte[] VariableData = new byte[iSendbyte];
            iCopyPos += 102;
            Array.Copy(memDataByteArray, iCopyPos, VariableData, 0, iSendbyte);//変数データの中から残りの変数データをコピー
            // Frame layout: a header of TransmitHeadLength_imm bytes from MakeTransHead, followed
            // by the chunk's data.
            bTrans = new byte[DBMparentForm.TransmitHeadLength_imm + iSendbyte];
            bHeader = DBMparentForm.MakeTransHead("mw", stAddress, iElementByte, iDataType, iSendbyte);
            bHeader.CopyTo(bTrans, 0);
            VariableData.CopyTo(bTrans, DBMparentForm.TransmitHeadLength_imm);
            DBMparentForm.SetTransmitRequest(bTrans);
        }

        // アドレスチェック
        private bool CheckstartAddress()
        {
            // Parses the address box with DBMparentForm.IsAddress, which yields -1 for an address
            // it rejects. On rejection the user is told, the box is emptied and focused, and false
            // is returned. It runs before every read and write and refreshes lstartAddress each
            // time.
            bool bIsCorrect = false;
            lstartAddress = DBMparentForm.IsAddress(addressTextBox.Text);
            if (lstartAddress != -1)
            {
                bIsCorrect = true;
            }
            else
            {
                MessageBox.Show(addressTextBox.Text + "は異常です。",
                    "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                addressTextBox.Clear();
                addressTextBox.Focus();
            }
            return bIsCorrect;
        }

        // メモリ領域を読み込む
        private void ReadMemory()
        {
            // The string length is read again first, so the mr header asks for the current element
            // size.
            BytesCountCheck();
            iCommandNo = DBMparentForm.AnalyzeReceiveCommand("mr");
            if (ReadTransmitHeaderData("mr"))
            {
                writeDataTextBox.Text = "";
                // A read uses only the JobNo and IsCommmandNo path, so the write flag is cleared
                // and no chunks are left pending.
                DBMparentForm.bmemoryWriteFlag = false;
                iTimeOutCount = 0;
                timerMemWrite.Interval = 1;
                JobNo = MemReadEchoBack_imm;
                iMoveCount = 0;
            }
        }

        /// <summary>
        /// Returns the controls to non-string mode: the string button is unchecked and the length
        /// box is emptied and hidden.
        /// </summary>
        private void StringVisibleOff()
        {
            radioButtonString.Checked = false;
            stringLengthTextBox.Text = "";
            stringLengthTextBox.Visible = false;
            byteLabel.Visible = false;
        }

        //
        // iDataTypeにあわせて書き込みデータをByte型に変換
        //
        private bool WriteDataCheck(string ArgStr)
        {
            // Parses the write box into memDataByteArray in the layout of iDataType and reports
            // whether it succeeded. Text that does not parse, or a value too big for the type such
            // as 70000 as a 2-byte value, throws; the throw is caught and gives false.
            bool bIsCorrect = true;
            string stDataSource = "";
            ushort iBuf = 0;
            uint iData = 0;
            ulong ilong = 0;
            bool bHexPrefix = false;
            try
            {
                // A leading "0x" makes the number hex; otherwise it is read in the view's radix
                // (decimal or hex), the form the read box shows. ConvertEndian then puts the host's
                // bytes into the project's order: 0x1234 becomes 12 34 on H8 (big), 34 12 on RX.
                if (writeDataTextBox.Text.StartsWith("0x", StringComparison.Ordinal))
                {
                    bHexPrefix = true;
                }
                if (bHexPrefix)
                {
                    // For Char, the whole text, prefix included, is encoded with the system
                    // default code page and must fit in iElementByte bytes.
                    switch (iDataType)
                    {
                        case (int)DataType.Char:
                            byte[] bytes = System.Text.Encoding.Default.GetBytes(writeDataTextBox.Text);
                            if (bytes.Length <= iElementByte)
                                memDataByteArray = System.Text.Encoding.Default.GetBytes(writeDataTextBox.Text);
                            else
                                bIsCorrect = false;
                            break;
                        case (int)DataType.uShort:
                            iBuf = Convert.ToUInt16(writeDataTextBox.Text, 16);
                            memDataByteArray = DBMparentForm.ConvertEndian(BitConverter.GetBytes(iBuf));
                            break;
                        case (int)DataType.Long:
                            iData = Convert.ToUInt32(writeDataTextBox.Text, 16);
                            memDataByteArray = DBMparentForm.ConvertEndian(BitConverter.GetBytes(iData));
                            break;
                        case (int)DataType.Dlong:
                            ilong = Convert.ToUInt64(writeDataTextBox.Text, 16);
                            memDataByteArray = DBMparentForm.ConvertEndian(BitConverter.GetBytes(ilong));
                            break;
                    }
                }
                else
                {
                    stDataSource = writeDataTextBox.Text;
                    int iRadix = (viewType == (int)ViewType.Hex) ? 16 : 10;
                    switch (iDataType)
                    {
                        case (int)DataType.Char:
                            // Without a prefix, Char data is read as hex byte pairs with spaces
                            // removed, the form the hex string view shows ("41 42" gives bytes 41
                            // and 42). It must fit in iElementByte bytes.
                            stDataSource = stDataSource.Replace(" ", string.Empty);
                            byte[] Bytes = DBMparentForm.HexStringToByteArray(stDataSource);
                            if (Bytes.Length <= iElementByte)
                                memDataByteArray = DBMparentForm.HexStringToByteArray(stDataSource);

                            else
                                bIsCorrect = false;
                            break;
                        case (int)DataType.uShort:
                            iBuf = Convert.ToUInt16(stDataSource, iRadix);
                            memDataByteArray = DBMparentForm.ConvertEndian(BitConverter.GetBytes(iBuf));
                            break;
                        case (int)DataType.Long:
                            iData = Convert.ToUInt32(stDataSource, iRadix);
                            memDataByteArray = DBMparentForm.ConvertEndian(BitConverter.GetBytes(iData));
                            break;
                        case (int)DataType.Dlong:
                            ilong = Convert.ToUInt64(stDataSource, iRadix);
                            memDataByteArray = DBMparentForm.ConvertEndian(BitConverter.GetBytes(ilong));
                            break;
                    }
                }
            }
            catch
            {
                bIsCorrect = false;
            }
            // On failure the edit is replaced by the displayed read value; memDataByteArray is not
            // assigned on these paths and keeps its previous bytes.
            if (!bIsCorrect)
            {
                MessageBox.Show("データが異常です。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                writeDataTextBox.Text = readTextBox.Text;
            }

            return bIsCorrect;
        }

        /// <summary>
        /// Returns the 2 bytes of the length when the text parses as a UInt16 (0 to 65535), and an
        /// empty array otherwise. BytesCountCheck uses only the result's length to tell a valid
        /// count from an invalid one.
        /// </summary>
        private byte[] CheckCharCount(string text)
        {
            byte[] bByte;
            ushort sByteCount = 0;
            try
            {
                sByteCount = UInt16.Parse(text);
                bByte = BitConverter.GetBytes(sByteCount);
            }
            catch
            {
                bByte = new byte[0];
            }
            return bByte;
        }

        // 読み込みコマンドを送信
        public bool ReadTransmitHeaderData(string stCommand)
        {
            // Sends a header-only request (data length 0) for iElementByte bytes at the address
            // exactly as typed. If the address does not parse, CheckstartAddress shows its error
            // and false is returned.
            byte[] bHeader;
            bool bIsCorrect = false;
            bIsCorrect = CheckstartAddress();
            if (bIsCorrect)
            {
                bHeader = DBMparentForm.MakeTransHead(stCommand, addressTextBox.Text, iElementByte, iDataType, 0);
                DBMparentForm.SetTransmitRequest(bHeader);
            }
            return bIsCorrect;
        }

        // 書き込みコマンドを送信
        public void WriteTransmitHeaderData()
        {
            // Checks the address and the data, then queues the first mw frame with up to 102 bytes
            // of memDataByteArray and records the rest in iMoveCount for SendRemainData. Example:
            // 4 bytes go in one frame with iMoveCount 0; 250 bytes send 102 now and leave 148.
            byte[] bHeader;
            byte[] bTrans;
            byte[] VariableData;
            bool bIsCorrect = false;
            string stAddress = "";
            string preStAddress = "";
            int iSendBytes = 0;
            bIsCorrect = CheckstartAddress();
            if (bIsCorrect)
            {
                if (!WriteDataCheck(writeDataTextBox.Text))
                {
                    // With bad data the job is reset; WriteDataCheck has already shown its error
                    // message.
                    JobNo = -1;
                    return;
                }
                stAddress = lstartAddress.ToString("X");
                preStAddress = DBMparentForm.AddStringForeZero(stAddress, DBMparentForm.iAddressLength * 4);
                iCopyPos = 0;
                if (memDataByteArray.Length <= 102)
                {
                    VariableData = new byte[memDataByteArray.Length];
                    Array.Copy(memDataByteArray, VariableData, memDataByteArray.Length);
                    iMoveCount = 0;
                }
                else
                {
                    VariableData = new byte[102];
                    Array.Copy(memDataByteArray, VariableData, 102);
                    iMoveCount = memDataByteArray.Length - 102;
                }
                iSendBytes = VariableData.Length;

                bTrans = new byte[DBMparentForm.TransmitHeadLength_imm + iSendBytes];
                bHeader = DBMparentForm.MakeTransHead("mw", preStAddress, iElementByte, iDataType, iSendBytes);
                bHeader.CopyTo(bTrans, 0);
                VariableData.CopyTo(bTrans, DBMparentForm.TransmitHeadLength_imm);
                DBMparentForm.SetTransmitRequest(bTrans);
            }
            else
            {
                MessageBox.Show("アドレスを指定して下さい。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                JobNo = -1;
            }
        }

        /// <summary>
        /// Turns read bytes into display text. Strings are decoded with the default code page, and
        /// EscCodeToPeriod turns control codes into periods. Numbers go through ConvertEndian and
        /// are printed in decimal: 0x1234 arrives as 34 12 from RX or 12 34 from H8 and shows as
        /// 4660. Numeric types need at least 2, 4 or 8 bytes, or BitConverter throws.
        /// </summary>
        private string ViewReadData(byte[] byteData)
        {
            string stViewData = "";
            UInt16 UiData = 0;
            UInt32 ULdata = 0;
            UInt64 UCdata = 0;

            stViewData = BitConverter.ToString(memDataByteArray).Replace("-", string.Empty);

            switch (iDataType)
            {
                case (int)DataType.Non:
                case (int)DataType.Char:
                    stViewData = System.Text.Encoding.Default.GetString(byteData);
                    stViewData = DBMparentForm.EscCodeToPeriod(stViewData);
                    break;
                case (int)DataType.uShort:
                    UiData = BitConverter.ToUInt16(DBMparentForm.ConvertEndian(byteData), 0);
                    stViewData = UiData.ToString();
                    break;
                case (int)DataType.Long:
                    ULdata = BitConverter.ToUInt32(DBMparentForm.ConvertEndian(byteData), 0);
                    stViewData = ULdata.ToString();
                    break;
                case (int)DataType.Dlong:
                    UCdata = BitConverter.ToUInt64(DBMparentForm.ConvertEndian(byteData), 0);
                    stViewData = UCdata.ToString();
                    break;
                default:
                    // Any other type code gives an empty display.
                    stViewData = "";
                    break;
            }
            return stViewData;
        }

        private byte[] VariableConvertEndian(byte[] argbyteArray)
        {
            // Gives the byte order the hex view shows. String data is copied unchanged; for
            // numeric types the fresh array is dropped and the caller's own array is passed to
            // DataFransformation by reference.
            byte[] ByteTemp = new byte[argbyteArray.Length];
            switch (iDataType)
            {
                case (int)DataType.Non:
                case (int)DataType.Char:
                    Array.Copy(argbyteArray, ByteTemp, argbyteArray.Length);
                    break;
                default:
                    // DataFransformation puts the board's bytes (the project's order) upper byte
                    // first: 34 12 on RX and 12 34 on H8 are shown as "1234", which
                    // WriteDataCheck parses back as 0x1234.
                    ByteTemp = argbyteArray;
                    DBMparentForm.DataFransformation(ref ByteTemp);
                    break;
            }
            return ByteTemp;
        }

        /// <summary>
        /// Works only in string mode: a length that does not parse as 0 to 65535 gives 1 byte, and
        /// a larger one is capped at iMaxLength_imm. For example "abc" gives 1 and "2000" gives
        /// 1024. Outside string mode iElementByte keeps the size set by the radio button or SFR
        /// entry.
        /// </summary>
        private void BytesCountCheck()
        {
            if (radioButtonString.Checked)
            {
                byte[] bCharCountByte = CheckCharCount(stringLengthTextBox.Text);
                if (bCharCountByte.Length == 0)
                {
                    iElementByte = 1;
                    return;
                }
                else
                {
                    iElementByte = int.Parse(stringLengthTextBox.Text);
                    if (iElementByte > iMaxLength_imm)
                        iElementByte = iMaxLength_imm;
                    if (iElementByte < 0)
                        iElementByte = 1;
                }
            }
        }

        private void SetSFRAddress()
        {
            // Fills the SFR combo box from the parent's list, splitting each entry on commas into
            // address, byte size, name and a fourth field. The address is zero-padded by
            // MakeAddressLength, the name is passed to AddAftSpace with 12, and the item text is
            // the name plus the fourth field.
            int iCount = 0;
            int iMax = 0;
            SFRArrayData = DBMparentForm.GetSFR();
            iMax = SFRArrayData.Count;
            stSFRAddress = new string[iMax];
            iSFRByteSize = new int[iMax];
            string[] stsplit;
            string stSFRName;
            addressTextBox.Clear();
            for (iCount = 0; iCount < iMax; iCount++)
            {
                stsplit = SFRArrayData[iCount].ToString().Split(',');
                stSFRAddress[iCount] = MakeAddressLength(stsplit[0]);
                iSFRByteSize[iCount] = Int16.Parse(stsplit[1]);
                stSFRName = stsplit[2];
                // If the parent form is not found in OpenForms, the cast or call throws and the
                // name is used as it is.
                try
                {
                    ((DBMparentForm)System.Windows.Forms.Application.OpenForms["DBMparentForm"]).AddAftSpace(ref stSFRName, 12);
                }
                catch
                { }
                comboBoxFSR.Items.Add(stSFRName + stsplit[3]);
            }
        }

        /// <summary>
        /// Left-pads the address with zeros to iAddressLength * 2 characters and keeps longer text
        /// as is. Example: with iAddressLength 2, "FF" becomes "00FF".
        /// </summary>
        private string MakeAddressLength(string address)
        {
            string stAddress = address;
            int length = iAddressLength * 2;
            while (stAddress.Length < length)
            {
                stAddress = "0" + stAddress;
            }
            return stAddress;
        }

        /// <summary>
        /// Selecting an SFR sets its element size and type, puts its address in the address box
        /// (which runs the hex filter), and reads it at once.
        /// </summary>
        private void comboBoxFSR_SelectedIndexChanged(object sender, EventArgs e)
        {
            int position = comboBoxFSR.SelectedIndex;
            iElementByte = iSFRByteSize[position];
            SetSFRButton(iElementByte);
            addressTextBox.Text = stSFRAddress[position];
            ReadMemory();
        }

        /// <summary>
        /// Maps an SFR size to a data type and radio button. Size 1 and any unlisted size become
        /// Char under the string button, relabelled "Byte"; 2 and 4 check their own buttons; 8 sets
        /// Dlong without checking a button. The relabelled text is not restored here.
        /// </summary>
        private void SetSFRButton(int size)
        {
            radioButtonsShort.Checked = false;
            radioButtonusInt.Checked = false;
            switch (size)
            {
                case 1:
                    radioButtonString.Checked = true;
                    radioButtonString.Text = "Byte";
                    iDataType = (int)DataType.Char;
                    break;
                case 2:
                    radioButtonsShort.Checked = true;
                    iDataType = (int)DataType.uShort;
                    break;
                case 4:
                    radioButtonusInt.Checked = true;
                    iDataType = (int)DataType.Long;
                    break;
                case 8:
                    iDataType = (int)DataType.Dlong;
                    break;
                default:
                    radioButtonString.Checked = true;
                    radioButtonString.Text = "Byte";
                    iDataType = (int)DataType.Char;
                    break;
            }
        }

        // タイムアウト
        private void IsTimeOut()
        {
            // Counts waiting ticks. On the 101st call with no reply, JobNo is set to -1 and the
            // tick falls back to its idle branch.
            if (iTimeOutCount < 100)
            {
                iTimeOutCount++;
                return;
            }
            JobNo = -1;
        }

        // 受信データ解析
        private bool IsCommmandNo()
        {
            // Reports whether the parent's last received command number is 5. If so, it resets the
            // number to -1, so the same reply is not handled again on a later tick.
            bool isCommandNo = false;
            if (DBMparentForm.iReceiveCommandNo == 5)
            {
                DBMparentForm.iReceiveCommandNo = -1;
                isCommandNo = true;
            }
            return isCommandNo;
        }

        // 移動
        private void memoryWriteForm_Move(object sender, EventArgs e)
        {
            // Moving or resizing saves the window's place, so memoryWriteForm_Load can restore it
            // next time.
            GetLocation_Size(ref DBMparentForm.strMemWriteFormViewPoint);
        }

        // リサイズ
        private void memoryWriteForm_Resize(object sender, EventArgs e)
        {
            GetLocation_Size(ref DBMparentForm.strMemWriteFormViewPoint);
        }

        // 見える位置を取得
        private void GetLocation_Size(ref string data)
        {
            // Writes "X,Y,W,H" into the given string, the format memoryWriteForm_Load splits on
            // commas, then lets the parent's PositionalCalculation adjust it. If the parent is not
            // open the exception is swallowed and the raw values stay.
            data = this.Location.X.ToString() + "," + this.Location.Y.ToString() + ","
                + this.Size.Width.ToString() + "," + this.Size.Height.ToString();
            try
            {
                ((DBMparentForm)System.Windows.Forms.Application.OpenForms["DBMparentForm"]).PositionalCalculation(ref data);
            }
            catch
            { }
        }

        /// <summary>
        /// Switches the read box to decimal or text. String data is decoded again from
        /// memDataByteArray. Numeric text is taken as the hex shown by HexToolStripMenuItem and
        /// converted back, so "1234" becomes "4660". The write box follows, so a later write parses
        /// in decimal.
        /// </summary>
        private void DecimalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UInt64 ViewData = 0;
            string stView = "";
            // Before anything has been read there is nothing to show, and the view and the menu
            // checks stay as they were.
            if (viewType != (int)ViewType.Decimal && memDataByteArray != null)
            {
                if (radioButtonString.Checked)
                {
                    stView = System.Text.Encoding.Default.GetString(memDataByteArray);
                    readTextBox.Text = DBMparentForm.EscCodeToPeriod(stView);
                }
                else
                {
                    ViewData = Convert.ToUInt64(readTextBox.Text, 16);
                    readTextBox.Text = ViewData.ToString();
                }
                writeDataTextBox.Text = readTextBox.Text;
                viewType = (int)ViewType.Decimal;
                DecimalToolStripMenuItem.Checked = true;
                HexToolStripMenuItem.Checked = false;
            }
        }

        /// <summary>
        /// Switches the read box to hex: string data as byte pairs separated by spaces ("41 42"),
        /// numbers as digits upper byte first with no separators. If nothing has been read,
        /// BitConverter throws on the null array and the catch leaves the view and menu checks as
        /// they were.
        /// </summary>
        private void HexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (viewType != (int)ViewType.Hex)
                {
                    if (radioButtonString.Checked)
                    {
                        readTextBox.Text = BitConverter.ToString(memDataByteArray).Replace("-", " ");
                    }
                    else
                    {
                        byte[] byteTemp = VariableConvertEndian(memDataByteArray);
                        readTextBox.Text = BitConverter.ToString(byteTemp).Replace("-", string.Empty);
                    }
                    writeDataTextBox.Text = readTextBox.Text;
                    viewType = (int)ViewType.Hex;
                    DecimalToolStripMenuItem.Checked = false;
                    HexToolStripMenuItem.Checked = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// String mode shows the length box and uses 1-byte elements until a length is confirmed
        /// with Enter or taken up by a read.
        /// </summary>
        private void radioButtonChar_Click(object sender, EventArgs e)
        {
            stringLengthTextBox.Visible = true;
            byteLabel.Visible = true;
            iDataType = (int)DataType.Char;
            iElementByte = 1;
            viewType = (int)ViewType.Char;
        }

        /// <summary>
        /// Each fixed-size button leaves string mode and sets its element width, with values shown
        /// in decimal.
        /// </summary>
        private void radioButtonsShort_Click(object sender, EventArgs e)
        {
            StringVisibleOff();
            iDataType = (int)DataType.uShort;
            iElementByte = 2;
            viewType = (int)ViewType.Decimal;
        }

        private void radioButtonusInt_Click(object sender, EventArgs e)
        {
            StringVisibleOff();
            iDataType = (int)DataType.Long;
            iElementByte = 4;
            viewType = (int)ViewType.Decimal;
        }

        private void radioButtonDlong_Click(object sender, EventArgs e)
        {
            StringVisibleOff();
            iDataType = (int)DataType.Dlong;
            iElementByte = 8;
            viewType = (int)ViewType.Decimal;
        }
    }
}
