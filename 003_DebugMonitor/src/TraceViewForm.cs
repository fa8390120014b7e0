/*
 * Renders a binary trace capture as a three-column list of source line, line number and trace
 * history, and can save that list as tab-separated text. Load resolves register sizes, address
 * width and label tables through DBMparentForm, then MainTraceView rebuilds the whole list.
 * MainTraceView reads "__Traceview_.info" as fixed-size records: a header parsed by MakeTraceData,
 * then a payload of register bytes followed by watch entries. For each record, GetSourceInfo maps
 * the trace address to a source or listing line and adds its row, and MainTraceView then adds grey
 * rows for registers or watch values. The header struct, file handles and loaded source images are
 * static, so every instance shares them and a redraw overwrites the previous state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DebugMonitor
{
    public partial class TraceViewForm : Form
    {
        /// <summary>
        /// Static trace file handles; MainTraceView opens them and closes them at its end, and
        /// FormClosed closes them again if they are still set.
        /// </summary>
        private static FileStream fs;
        private static BinaryReader br;
        private static int JobNo = -1;

        /// <summary>
        /// Register byte sizes, one per register, with the total register block size in the last
        /// slot; that total is where watch data starts in each payload.
        /// </summary>
        private uint[] regInfo;
        private InstComponent RegComponent = new InstComponent();

        /// <summary>
        /// Header of the record being decoded; its arrays are allocated by SerialDataHeadrClear and
        /// then overwritten in place by MakeTraceData for each record.
        /// </summary>
        private static DBMparentForm.SerialDataHeadrStrct SerialReceiveHeadr;
        /// <summary>
        /// Lines of the currently loaded source file, indexed by line number minus one; replaced
        /// whenever StoreSourceImage loads another module.
        /// </summary>
        private static ArrayList cSouceImageArray;
        /// <summary>
        /// Lines of the ".lstobj" listing that belongs to the loaded source file, read by
        /// ASMSelectSourceImage.
        /// </summary>
        private static ArrayList AsmImageArray;
        /// <summary>
        /// Starts at header length for the first read, then MainTraceView swaps it for a buffer of
        /// one whole record.
        /// </summary>
        private static byte[] traceHeadData = new byte[DBMparentForm.TransmitHeadLength_imm];
        private static int iAddressLength = 0;
        /// <summary>
        /// 0 shows source lines with watch values, 1 shows the mixed view with listing and register
        /// rows; it only toggles while bSourceCodeTyep is set.
        /// </summary>
        private static int bMixingListFlag = 0;
        /// <summary>
        /// Path of the file whose lines sit in cSouceImageArray, compared with each record's module
        /// to skip reloading the same file.
        /// </summary>
        private static string stSouceFileName = "";
        /// <summary>
        /// Bytes left and current read offset inside the watch area of the current payload,
        /// advanced by GetTraceWatchAddress and after each watch entry.
        /// </summary>
        private static int iWatchLength = 0;
        private static int iWatchPos = 0;
        /// <summary>
        /// Value format passed to MakeViewValue: 0 character, 1 decimal, 2 hex, 3 binary, matching
        /// the four menu items.
        /// </summary>
        private int iViewType = 2;
        /// <summary>
        /// Label addresses indexed in parallel with strctLabelA2L, so GetMemberLabel needs one
        /// entry per label.
        /// </summary>
        private ulong[] ulLabelAddress;

        public TraceViewForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the lookup tables the renderer needs, draws the trace once, restores the saved
        /// window placement and closes the form when no row was produced.
        /// </summary>
        private void TraceViewForm_Load(object sender, EventArgs e)
        {
            string[] strregisterInfo;

            JobNo = -1;
            // Field 3 of the comma-separated MPU type string names the register description file
            // under the MCU data "DAT" folder.
            strregisterInfo = DBMparentForm.stMpuTypeInfo.Split(',');
            RegComponent.GetRegisterInfo(DBMparentForm.stDBCurrentDirectory + DBMparentForm.stMCUDataDirNmae + @"DAT\" + strregisterInfo[3]);
            int i = 0;
            switch (DBMparentForm.MCUno[0])
            {
                case DBMparentForm.MCU_TYPE_9:
                    // H8 registers are decoded per record in MainTraceView.
                    break;
                case DBMparentForm.MCU_TYPE_11:
                    // One extra slot holds the sum of all register sizes; for example sizes 4, 4
                    // and 2 give {4, 4, 2, 10}.
                    regInfo = new uint[DBMparentForm.RegisterNmaeArray.Count + 1];
                    regInfo[regInfo.Length - 1] = 0;
                    for (i = 0; i < DBMparentForm.RegisterNmaeArray.Count; i++)
                    {
                        strregisterInfo = DBMparentForm.RegisterNmaeArray[i].ToString().Split(',');
                        // Field 2 of each register entry is its byte size, parsed as ushort so a
                        // non-numeric or negative field throws here.
                        regInfo[i] = ushort.Parse(strregisterInfo[2]);
                        regInfo[regInfo.Length - 1] += regInfo[i];
                    }
                    break;
            }

            // Address width and label/text tables must be loaded before MainTraceView, which uses
            // them for source lookup and watch decoding.
            iAddressLength = DBMparentForm.GetAddressType();
            DBMparentForm.GetLabelA2L();
            DBMparentForm.GetTextA2L();
            // Passed by ref so the conversion can replace this placeholder with one numeric
            // address per label.
            ulLabelAddress = new ulong[1];
            DBMparentForm.AddressConvertNumericalValue(ref ulLabelAddress);
            DBMparentForm.strStructUnionFileName = Directory.GetFiles(DBMparentForm.stDebugPath, "*.struni.txt", SearchOption.AllDirectories);
            // Allocates the header arrays; MakeTraceData writes into them and would fail on null
            // arrays if this ran later.
            SerialDataHeadrClear();
            bMixingListFlag = 0;
            timerTraceView.Enabled = true;

            // Hex is the default format, and SetViewTypeCheck marks the matching menu item before
            // the first draw.
            iViewType = 2;
            SetViewTypeCheck();

            MainTraceView();

            // The stored string is "x,y,w,h"; the literal sentinel means no placement was saved,
            // and a width of 0 or less keeps the designer size.
            if (DBMparentForm.strTraceViewFormViewPoint != "0, 0, -1, -1")
            {
                string[] difinedMemberValue = DBMparentForm.strTraceViewFormViewPoint.Split(',');
                Location = new Point(int.Parse(difinedMemberValue[0]), int.Parse(difinedMemberValue[1]));
                if (int.Parse(difinedMemberValue[2]) > 0)
                {
                    Size = new Size(int.Parse(difinedMemberValue[2]), int.Parse(difinedMemberValue[3]));
                }
            }

            // No rows means no record hit a known source address, so the form closes instead of
            // showing an empty list.
            if (listViewTrace.Items.Count == 0)
            {
                Close();
            }
        }

        /// <summary>
        /// A left double-click toggles the mixed view (only in source mode) and redraws; in module
        /// mode it just redraws.
        /// </summary>
        private void listViewTrace_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (e.Clicks == 2)
                    {
                        if (DBMparentForm.bSourceCodeTyep)
                        {
                            bMixingListFlag ^= 1;
                        }
                        timerTraceView.Enabled = true;
                        MainTraceView();
                    }
                    break;
            }
        }

        /// <summary>
        /// Polls every tick and closes and disposes this form once the parent raises its close
        /// request flag.
        /// </summary>
        private void timerTraceView_Tick(object sender, EventArgs e)
        {
            if (DBMparentForm.bFormClosedRequestFlag)
            {
                Close();
                Dispose();
            }
        }

        /// <summary>
        /// Tells the parent the view is no longer open and releases any trace file handles still
        /// held.
        /// </summary>
        private void TraceViewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DBMparentForm.bTraceViewFormViewStat = false;
            if (br != null)
            {
                br.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Saving happens in saveFileDialog_FileOk, so the dialog result is not checked here;
        /// cancelling simply writes nothing.
        /// </summary>
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string stOpenFile = DBMparentForm.stTargetPath;
            saveFileDialog.InitialDirectory = stOpenFile;
            saveFileDialog.ShowDialog();
        }

        private void 閉じるToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs only when the user confirms a file name, and writes the current list contents to
        /// it.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            string saveFileNmae = saveFileDialog.FileName;
            TraceImageOut(saveFileNmae);
        }

        /// <summary>
        /// Rebuilds the whole list from the trace file, so every view change, double-click or
        /// mixing toggle goes through here.
        /// </summary>
        private void MainTraceView()
        {
            byte[] b;
            byte[] valueBytes;
            string strMessage = "";
            string[] difinedMemberValue;
            int iDataType = 0;
            int iLength = 0;
            int msix1key = 0;
            string stStringBuffer = "";
            string stWatchAddress = "";
            string stMemberInfo = "";
            int iStructUnionIndex = 0;
            bool TextInfo;
            int k = 0;
            int m = 0;
            int iDataPos = 0;
            int iMessageLength = 0;
            int sourceIndex = -1;
            ArrayList alMemberBuffer = new ArrayList();
            string stLabelName = "";
            int iTypeInfoLength = 0;
            bool bMemberInfo = false;

            SetStandardTitle();

            // The trace file must already exist in the debug folder; a missing file throws out of
            // this method and its caller.
            fs = new FileStream(DBMparentForm.stDebugPath + "__Traceview_.info", FileMode.Open, FileAccess.Read);
            br = new BinaryReader(fs);

            // The first header is read only to learn the payload length, which is the same for
            // every record.
            br.Read(traceHeadData, 0, DBMparentForm.TransmitHeadLength_imm);
            MakeTraceData(traceHeadData);
            // btDataLength has already been byte-swapped by MakeTraceData, so BitConverter reads
            // it as the payload size.
            iMessageLength = (int)BitConverter.ToUInt16(SerialReceiveHeadr.btDataLength, 0);

            long size = fs.Length;
            // Each record is header plus payload, for example 18 + 82 = 100 bytes when the payload
            // length is 82 and the header length is 18.
            int recordSize = DBMparentForm.TransmitHeadLength_imm + iMessageLength;
            // Integer division drops a partial trailing record; a 1050-byte file with 100-byte
            // records yields 10 records.
            int cnt = (int)size / recordSize;

            // Reallocated to a full record; because the field is static, the next redraw reads its
            // first header into this larger buffer.
            traceHeadData = new byte[recordSize];
            SerialReceiveHeadr.btVariableData = new byte[iMessageLength];
            // Rewinds so the first record, whose header was already read, is decoded again inside
            // the loop.
            fs.Seek(0, SeekOrigin.Begin);
            for (int i = 0; i < cnt; i++)
            {
                br.Read(traceHeadData, 0, recordSize);
                MakeTraceData(traceHeadData);

                // The payload starts right after the header inside the record buffer.
                Array.Copy(traceHeadData, DBMparentForm.TransmitHeadLength_imm, SerialReceiveHeadr.btVariableData, 0, iMessageLength);

                // Adds the source or listing row for this record and reports whether watch values
                // should follow it; a negative sourceIndex means the address is not in the source
                // table.
                TextInfo = GetSourceInfo(ref sourceIndex);
                if (sourceIndex > -1)
                {
                    switch (DBMparentForm.MCUno[0])
                    {
                        case DBMparentForm.MCU_TYPE_9:
                            regInfo = RegComponent.GetRegisterData(SerialReceiveHeadr.btVariableData);
                            break;
                        case DBMparentForm.MCU_TYPE_11:
                            DBMparentForm.SaveBuffer2Registr(SerialReceiveHeadr.btVariableData);
                            DBMparentForm.MakeRXRegister(ref strMessage);
                            break;
                    }

                    // Register rows appear in module mode or in the mixed view; watch values
                    // appear only in the plain source view.
                    if (DBMparentForm.bSourceCodeTyep == false || bMixingListFlag == 1)
                    {
                        switch (DBMparentForm.MCUno[0])
                        {
                            case DBMparentForm.MCU_TYPE_9:
                                strMessage = RegComponent.MakeRegString(regInfo);
                                // Register text lines are split on CRLF and exactly three register
                                // rows are shown for this MCU type.
                                strMessage = strMessage.Replace("\r\n", "\0");
                                difinedMemberValue = strMessage.Split('\0');
                                TraceViewStandard(true, " ", " ", "　　　　　　　　　　　　　　　　" + difinedMemberValue[0]);
                                TraceViewStandard(true, " ", " ", "　　　　　　　　　　　　　　　　" + difinedMemberValue[1]);
                                TraceViewStandard(true, " ", " ", "　　　　　　　　　　　　　　　　" + difinedMemberValue[2]);
                                break;
                            case DBMparentForm.MCU_TYPE_11:
                                // CRLF becomes a comma so register pairs and lines split
                                // uniformly; with 10 parts, parts 0 to 6 come from the loop and 7
                                // and 8 from the two rows after it, and part 9 is not shown.
                                strMessage = strMessage.Replace("\r\n", ",");
                                difinedMemberValue = strMessage.Split(',');
                                for (k = 0; k < difinedMemberValue.Length - 3; k++)
                                {
                                    TraceViewStandard(true, " ", " ", "　　　　　　　　　　　　　　　　" + difinedMemberValue[k]);
                                }
                                TraceViewStandard(true, " ", " ", "  　　　　　　　　　　　　　　　　" + difinedMemberValue[k]);
                                k++;
                                TraceViewStandard(true, " ", " ", "  　　　　　　　　　　　　　　　　" + difinedMemberValue[k]);
                                break;
                        }
                    }
                    else
                    {
                        // On the last record, watch values are always shown, and trailing rows
                        // with a blank first column are removed first so they attach to the last
                        // source row.
                        if (i == (cnt - 1))
                        {
                            TextInfo = true;
                            if (listViewTrace.Items.Count != 0)
                            {
                                k = listViewTrace.Items.Count - 1;
                                while (true)
                                {
                                    stMemberInfo = listViewTrace.Items[k].SubItems[0].Text.Trim();
                                    if (stMemberInfo == "")
                                    {
                                        listViewTrace.Items.RemoveAt(k);
                                        k--;
                                        continue;
                                    }
                                    break;
                                }
                            }
                        }
                        if (TextInfo)
                        {
                            // Watch data begins after the register block, whose total size is the
                            // last element of regInfo.
                            iWatchPos = (int)regInfo[regInfo.Length - 1];
                            iWatchLength = SerialReceiveHeadr.btVariableData.Length - (int)regInfo[regInfo.Length - 1];
                            // The four final payload bytes are excluded from the watch area.
                            iWatchLength -= 4;
                            while (iWatchLength > 0)
                            {
                                // Reads a 4- or 8-byte watch address and advances the watch offset
                                // past it.
                                if ((b = GetTraceWatchAddress()) == null)
                                {
                                    break;
                                }

                                switch (DBMparentForm.MCUno[0])
                                {
                                    case DBMparentForm.MCU_TYPE_11:
                                        // For this MCU type the address bytes are reordered before
                                        // turning them into the hex string used for lookups.
                                        b = DBMparentForm.LittleEndianConvert(b);
                                        break;
                                    case DBMparentForm.MCU_TYPE_9:
                                        break;
                                }

                                // Forms an unseparated hex string, e.g. bytes 00 01 20 00 become
                                // "00012000".
                                stWatchAddress = BitConverter.ToString(b).Replace("-", string.Empty);

                                // First tries the address as a whole labelled variable; -1 means
                                // it matched no label.
                                iStructUnionIndex = DBMparentForm.GetTraceWatchIndex(stWatchAddress, ulLabelAddress);
                                if (iStructUnionIndex == -1)
                                {
                                    alMemberBuffer = new ArrayList();
                                    // Clears the top bit of the first address byte (e.g. 0x8F
                                    // becomes 0x0F) before retrying the address as a structure
                                    // member.
                                    b[0] = (byte)(b[0] & 0x7f);
                                    stWatchAddress = BitConverter.ToString(b).Replace("-", string.Empty);
                                    // Fills alMemberBuffer with the member entries at that
                                    // address, after a placeholder at index 0; iStructUnionIndex
                                    // stays -1 when nothing matches, which ends watch decoding for
                                    // this record.
                                    GetMemberLabel(stWatchAddress, ref iStructUnionIndex, ref alMemberBuffer);
                                    if (iStructUnionIndex == -1)
                                    {
                                        break;
                                    }
                                    iDataType = DBMparentForm.strctLabelA2L[iStructUnionIndex].iDataType;
                                    // The watch area advances by the size of the first matched
                                    // member rather than the whole structure.
                                    difinedMemberValue = alMemberBuffer[1].ToString().Split(',');
                                    iTypeInfoLength = short.Parse(difinedMemberValue[3]);
                                    bMemberInfo = true;
                                }
                                else
                                {
                                    stLabelName = DBMparentForm.strctLabelA2L[iStructUnionIndex].stLabel;
                                    // Labels carry one leading character that is stripped before
                                    // the member lookup.
                                    stLabelName = stLabelName.Substring(1, stLabelName.Length - 1);
                                    iDataType = DBMparentForm.strctLabelA2L[iStructUnionIndex].iDataType;
                                    iTypeInfoLength = DBMparentForm.strctLabelA2L[iStructUnionIndex].iLength;
                                    alMemberBuffer = new ArrayList();
                                    // Member entries of a whole label carry their own offsets
                                    // (field 8), which are added to the watch position below.
                                    DBMparentForm.GetDetailMember(stLabelName, ref alMemberBuffer);
                                    bMemberInfo = false;
                                }

                                // Types 10 and 11 are decoded member by member with bitfield
                                // handling; other types take the plain path below.
                                if (iDataType == 10 || iDataType == 11)
                                {
                                    iStructUnionIndex = 1;
                                    for (; ; )
                                    {
                                        if (iStructUnionIndex >= alMemberBuffer.Count)
                                        {
                                            break;
                                        }

                                        // Member fields used: 0 name, 1 data type, 3 byte length,
                                        // 7 bit position or -1, 8 offset inside the parent.
                                        difinedMemberValue = alMemberBuffer[iStructUnionIndex].ToString().Split(',');
                                        iDataType = int.Parse(difinedMemberValue[1]);
                                        iLength = int.Parse(difinedMemberValue[3]);
                                        msix1key = int.Parse(difinedMemberValue[6]);
                                        m = int.Parse(difinedMemberValue[7]);
                                        k = int.Parse(difinedMemberValue[8]);

                                        iDataPos = iWatchPos;
                                        // Only whole-label entries add the member offset; a member
                                        // address already points at that member's data.
                                        if (bMemberInfo == false)
                                        {
                                            iDataPos += k;
                                        }
                                        // Bitfield members copy their bytes into an 8-byte buffer
                                        // that MakeBitMemberValue reduces to the field value.
                                        if (m != -1)
                                        {
                                            valueBytes = new byte[8];
                                            Array.Copy(SerialReceiveHeadr.btVariableData, iDataPos, valueBytes, 0, iLength);
                                            DBMparentForm.MakeBitMemberValue(difinedMemberValue[0], iDataType, iLength, m, ref valueBytes);
                                        }
                                        else
                                        {
                                            valueBytes = new byte[iLength];
                                            Array.Copy(SerialReceiveHeadr.btVariableData, iDataPos, valueBytes, 0, iLength);
                                        }

                                        stStringBuffer = "";
                                        DBMparentForm.MakeViewValue(iViewType, iDataType, iLength, valueBytes, ref stStringBuffer);
                                        TraceViewStandard(true, " ", " ", "          " + difinedMemberValue[0] + " = " + stStringBuffer);

                                        iStructUnionIndex++;
                                    }
                                }
                                else
                                {
                                    iStructUnionIndex = 1;
                                    for (; ; )
                                    {
                                        if (iStructUnionIndex >= alMemberBuffer.Count)
                                        {
                                            break;
                                        }
                                        difinedMemberValue = alMemberBuffer[iStructUnionIndex].ToString().Split(',');
                                        iDataType = int.Parse(difinedMemberValue[1]);
                                        iLength = int.Parse(difinedMemberValue[3]);
                                        msix1key = int.Parse(difinedMemberValue[6]);
                                        m = int.Parse(difinedMemberValue[7]);
                                        k = int.Parse(difinedMemberValue[8]);

                                        iDataPos = iWatchPos;
                                        if (bMemberInfo == false)
                                        {
                                            iDataPos += k;
                                        }

                                        valueBytes = new byte[iLength];
                                        Array.Copy(SerialReceiveHeadr.btVariableData, iDataPos, valueBytes, 0, iLength);

                                        stStringBuffer = "";
                                        // Character format only applies to types 0, 1 and 17; any
                                        // other type switches the field itself to decimal, so the
                                        // rest of this draw uses decimal and SetViewTypeCheck
                                        // afterwards checks the decimal item.
                                        if (iViewType == 0)
                                        {
                                            switch (iDataType)
                                            {
                                                case 0: //通常の変数
                                                case 1: //Struct
                                                case 17: //Array
                                                    break;
                                                default:
                                                    iViewType = 1;
                                                    break;
                                            }
                                        }
                                        DBMparentForm.MakeViewValue(iViewType, iDataType, iLength, valueBytes, ref stStringBuffer);
                                        TraceViewStandard(true, " ", " ", "          " + difinedMemberValue[0] + " = " + stStringBuffer);

                                        iStructUnionIndex++;
                                    }
                                }
                                // Skips past the whole watched object so the next iteration reads
                                // the next watch address.
                                iWatchLength -= iTypeInfoLength;
                                iWatchPos += iTypeInfoLength;
                            }
                        }
                    }
                }
            }

            // Closing here lets the file be reopened on the next redraw; FormClosed repeats the
            // close if the handles are still set.
            if (br != null)
            {
                br.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Takes the next watch address from the payload, 8 bytes when the parent's address length
        /// is 8 and 4 otherwise.
        /// </summary>
        byte[] GetTraceWatchAddress()
        {
            byte[] address;
            int pointersize = 0;
            if (DBMparentForm.iAddressLength == 8)
            {
                pointersize = 8;
            }
            else
            {
                pointersize = 4;
            }
            address = new byte[pointersize];
            // If the copy throws, the offset and remaining length are left unchanged and the
            // freshly allocated array is returned.
            try
            {
                Array.Copy(SerialReceiveHeadr.btVariableData, iWatchPos, address, 0, pointersize);
                iWatchPos += pointersize;
                iWatchLength -= pointersize;
            }
            catch
            {
            }
            return address;
        }

        /// <summary>
        /// Allocates every header array at its fixed size and fills it with 0xFF, so MakeTraceData
        /// can write into existing arrays.
        /// </summary>
        private void SerialDataHeadrClear()
        {
            int k = 0;
            SerialReceiveHeadr.btCommand = new byte[2];
            SerialReceiveHeadr.btCommand[0] = 0xff;
            SerialReceiveHeadr.btCommand[1] = 0xff;
            SerialReceiveHeadr.btCommandNo = 0xff;
            SerialReceiveHeadr.btAddressType = 0xff;
            SerialReceiveHeadr.btAddress = new byte[8];
            for (k = 0; k < 8; k++)
            {
                SerialReceiveHeadr.btAddress[k] = (byte)0xff;
            }
            SerialReceiveHeadr.btLength = new byte[2];
            SerialReceiveHeadr.btLength[0] = (byte)0xff;
            SerialReceiveHeadr.btLength[1] = (byte)0xff;
            SerialReceiveHeadr.btDataType = new byte[2];
            SerialReceiveHeadr.btDataType[0] = (byte)0xff;
            SerialReceiveHeadr.btDataType[1] = (byte)0xff;
            SerialReceiveHeadr.btDataLength = new byte[2];
            SerialReceiveHeadr.btDataLength[0] = (byte)0xff;
            SerialReceiveHeadr.btDataLength[1] = (byte)0xff;
        }

        /// <summary>
        /// Clears rows and columns and recreates the three columns; the first column reads
        /// "Function" in source mode and "Module" otherwise.
        /// </summary>
        void SetStandardTitle()
        {
            listViewTrace.Items.Clear();
            listViewTrace.Columns.Clear();

            ColumnHeader header1 = new ColumnHeader();
            if (DBMparentForm.bSourceCodeTyep)
            {
                header1.Text = "Function";
            }
            else
            {
                header1.Text = "Module";
            }
            header1.Width = 100;
            header1.TextAlign = HorizontalAlignment.Center;
            listViewTrace.Columns.Add(header1);

            ColumnHeader header2 = new ColumnHeader();
            header2.Text = "Line";
            header2.Width = 50;
            header2.TextAlign = HorizontalAlignment.Center;
            listViewTrace.Columns.Add(header2);

            ColumnHeader header3 = new ColumnHeader();
            header3.Text = "Trace History";
            header3.Width = 700;
            header3.TextAlign = HorizontalAlignment.Left;
            listViewTrace.Columns.Add(header3);
        }

        /// <summary>
        /// Appends one row; type true marks secondary rows (registers, watches, listing lines under
        /// C lines) drawn in grey instead of white.
        /// </summary>
        void TraceViewStandard(bool type, string stFunc, string stline, string stSource)
        {
            int itm;
            ListViewItem listViewItem = new ListViewItem();
            Font font = new Font("ＭＳ ゴシック", 10, FontStyle.Regular);
            Color ForeCol = Color.White;
            if (type == true)
            {
                ForeCol = Color.Gray;
            }
            Color BackCol = Color.MidnightBlue;

            listViewItem.ForeColor = ForeCol;
            listViewItem.BackColor = BackCol;
            listViewItem.Font = font;

            listViewItem.Text = stFunc;
            listViewItem.SubItems.Add(stline, ForeCol, BackCol, font);
            // Tabs become four spaces so listing columns line up in the list.
            stSource = stSource.Replace("\t", "    ");
            listViewItem.SubItems.Add(stSource, ForeCol, BackCol, font);
            listViewTrace.Items.Add(listViewItem);
            itm = listViewTrace.Items.Count - 1;
            // Without this the item style would override the per-subitem colours and font set
            // above.
            listViewTrace.Items[itm].UseItemStyleForSubItems = false;
        }

        /// <summary>
        /// Unpacks one 18-byte header: 2 command, 1 command number, 1 address type, 8 address, 2
        /// length, 2 data type, 2 data length.
        /// </summary>
        public void MakeTraceData(byte[] strmBuff)
        {
            int Index = 0;

            SerialReceiveHeadr.btCommand[0] = strmBuff[Index++];
            SerialReceiveHeadr.btCommand[1] = strmBuff[Index++];
            SerialReceiveHeadr.btCommandNo = strmBuff[Index++];
            SerialReceiveHeadr.btAddressType = strmBuff[Index++];

            for (int i = 0; i < 8; i++)
            {
                SerialReceiveHeadr.btAddress[i] = strmBuff[Index++];
            }
            // The address array is replaced by the converted array, which later calls then fill in
            // place.
            SerialReceiveHeadr.btAddress = DBMparentForm.ConvertEndian(SerialReceiveHeadr.btAddress);

            SerialReceiveHeadr.btLength[0] = strmBuff[Index++];
            SerialReceiveHeadr.btLength[1] = strmBuff[Index++];
            SerialReceiveHeadr.btDataType[0] = strmBuff[Index++];
            SerialReceiveHeadr.btDataType[1] = strmBuff[Index++];
            SerialReceiveHeadr.btDataLength[0] = strmBuff[Index++];
            SerialReceiveHeadr.btDataLength[1] = strmBuff[Index++];
            // Only address and data length are byte-swapped; command, length and data type stay as
            // read.
            SerialReceiveHeadr.btDataLength = DBMparentForm.ConvertEndian(SerialReceiveHeadr.btDataLength);
        }

        /// <summary>
        /// Maps the record address to a source line, adds its row and returns true only for a
        /// source-mode line that watch values should follow.
        /// </summary>
        bool GetSourceInfo(ref int sourceIndex)
        {
            bool flg = false;
            string[] difinedMemberValue;
            string extent = "";
            string strHAddress = "";
            uint HAddress = 0;
            string strLAddress = "";
            uint LAddress = 0;
            string stTemp;
            string strFunc = "";

            int index = 0;

            // Only the upper 32-bit half of the 64-bit address is used for the lookup.
            DBMparentForm.Make64to32x2_Address(SerialReceiveHeadr.btAddress, ref strHAddress, ref HAddress, ref strLAddress, ref LAddress);
            // BinarySearch needs iSourceAddress sorted ascending; an address that is not in the
            // table gives a negative index and no row.
            sourceIndex = Array.BinarySearch(DBMparentForm.iSourceAddress, (ulong)HAddress);
            if (sourceIndex > -1)
            {
                // A nonzero C source index wins; otherwise the assembler index for the same
                // address is used.
                if (DBMparentForm.iCSourceIndex[sourceIndex] != 0)
                {
                    index = DBMparentForm.iCSourceIndex[sourceIndex];
                }
                else
                {
                    index = DBMparentForm.iASourceIndex[sourceIndex];
                }

                if (DBMparentForm.bSourceCodeTyep)
                {
                    if (bMixingListFlag == 0)
                    {
                        // In the plain source view, C lines with macro number 99 and lines of type
                        // "o" are skipped and return false, so no watch rows follow them.
                        if (DBMparentForm.strctTextA2L[index].stSourceType == "c" && DBMparentForm.strctTextA2L[index].shMacroNo == 99)
                        {
                            return (flg);
                        }
                        else if (DBMparentForm.strctTextA2L[index].stSourceType == "o")
                        {
                            return (flg);
                        }

                        // The source file is reloaded only when the module differs from the one
                        // already in memory.
                        if (stSouceFileName.CompareTo(DBMparentForm.strctTextA2L[index].stModule) != 0)
                        {
                            if (DBMparentForm.strctTextA2L[index].stSourceType == "a")
                            {
                                extent = DBMparentForm.stAExtension;
                            }
                            else
                            {
                                extent = DBMparentForm.strctTextA2L[index].stSourceType;
                            }
                            StoreSourceImage(DBMparentForm.strctTextA2L[index].stModule, extent);
                        }

                        // SelectSourceImage returns "text\bline", so part 0 is the source text and
                        // part 1 the line number.
                        difinedMemberValue = SelectSourceImage(index).Split('\b');
                        strFunc = DBMparentForm.strctTextA2L[index].stFunc;
                        // Drops the leading character of the stored function name for display.
                        strFunc = strFunc.Substring(1, strFunc.Length - 1);
                        TraceViewStandard(false, strFunc, difinedMemberValue[1], difinedMemberValue[0]);
                        flg = true;
                    }
                    else
                    {
                        // Mixed view: "a" shows the listing line, "c" shows the C line plus a grey
                        // listing line, "o" shows only a grey listing line.
                        if (stSouceFileName.CompareTo(DBMparentForm.strctTextA2L[index].stModule) != 0)
                        {
                            StoreSourceImage(DBMparentForm.strctTextA2L[index].stModule, DBMparentForm.strctTextA2L[index].stSourceType);
                        }
                        switch (DBMparentForm.strctTextA2L[index].stSourceType)
                        {
                            case "a":
                                difinedMemberValue = ASMSelectSourceImage(index).Split('\b');
                                strFunc = DBMparentForm.strctTextA2L[index].stFunc.Replace("_", "");
                                difinedMemberValue[0] = AsmRemake(difinedMemberValue[0]);
                                TraceViewStandard(false, strFunc, difinedMemberValue[1], difinedMemberValue[0]);
                                break;
                            // Looks up the C entry and the assembler entry separately for the same
                            // address through the two index tables.
                            case "c":
                                index = DBMparentForm.iCSourceIndex[sourceIndex];
                                difinedMemberValue = SelectSourceImage(index).Split('\b');
                                difinedMemberValue[0] = CsourceRemake(difinedMemberValue[0]);
                                TraceViewStandard(false, DBMparentForm.strctTextA2L[index].stFunc, difinedMemberValue[1], difinedMemberValue[0]);
                                // Reloads the C module so AsmImageArray holds its listing before
                                // the assembler line is read.
                                StoreSourceImage(DBMparentForm.strctTextA2L[index].stModule, DBMparentForm.strctTextA2L[index].stSourceType);
                                index = DBMparentForm.iASourceIndex[sourceIndex];
                                difinedMemberValue = ASMSelectSourceImage(index).Split('\b');
                                difinedMemberValue[0] = AsmRemake(difinedMemberValue[0]);
                                TraceViewStandard(true, " ", " ", difinedMemberValue[0]);
                                break;
                            case "o":
                                index = DBMparentForm.iASourceIndex[sourceIndex];
                                difinedMemberValue = ASMSelectSourceImage(index).Split('\b');
                                strFunc = DBMparentForm.strctTextA2L[index].stFunc.Replace("_", "");
                                difinedMemberValue[0] = AsmRemake(difinedMemberValue[0]);
                                TraceViewStandard(true, " ", " ", difinedMemberValue[0]);
                                break;
                        }
                    }
                }
                else
                {
                    // Module mode shows only "a" and "o" lines, with the module file name in the
                    // first column.
                    if (DBMparentForm.strctTextA2L[index].stSourceType == "a" || DBMparentForm.strctTextA2L[index].stSourceType == "o")
                    {
                        if (stSouceFileName.CompareTo(DBMparentForm.strctTextA2L[index].stModule) != 0)
                        {
                            StoreSourceImage(DBMparentForm.strctTextA2L[index].stModule, DBMparentForm.strctTextA2L[index].stSourceType);
                        }
                        difinedMemberValue = ASMSelectSourceImage(index).Split('\b');
                        difinedMemberValue[0] = AsmRemake(difinedMemberValue[0]);
                        strFunc = DBMparentForm.strctTextA2L[index].stModule;
                        // Keeps the part after the last backslash and before the first dot, e.g.
                        // "src\main.s" gives "main".
                        stTemp = strFunc.Split('\\')[(strFunc.Split('\\')).Length - 1];
                        strFunc = stTemp.Split('.')[0];
                        TraceViewStandard(false, strFunc, difinedMemberValue[1], difinedMemberValue[0]);
                    }
                }
            }
            return (flg);
        }

        /// <summary>
        /// Pads a C line on the left so its code starts in the same column as code in listing
        /// lines.
        /// </summary>
        string CsourceRemake(string stSourceImage)
        {
            string stReSourceImage;
            int initpoint;
            int k;

            // With an address length of 4: 4 × 2 + 1 = 9, plus 21 gives 30 leading spaces.
            initpoint = (DBMparentForm.iAddressLength << 1) + 1; //ｱﾄﾞﾚｽ16進桁数 + "h"
            initpoint += 21; // [addr:]AAAAAAAAh 00000   variable++;
            stReSourceImage = stSourceImage;
            for (k = 0; k < initpoint; k++)
            {
                stReSourceImage = " " + stReSourceImage;
            }

            return (stReSourceImage);
        }

        /// <summary>
        /// Loads a source file and its matching ".lstobj" listing into the shared line arrays; any
        /// I/O failure is swallowed and leaves earlier arrays in place.
        /// </summary>
        void StoreSourceImage(string file, string exet)
        {
            string stBuffer = "";
            string[] buff1;
            string strstObjInfo = "";

            try
            {
                // For extension "s", the text after the first dot of the path is replaced with
                // "s".
                if (exet == "s")
                {
                    buff1 = file.Split('.');
                    file = buff1[0] + "." + exet;
                }

                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader tr = new StreamReader(fs, Encoding.Default);

                // Listing-type sources ("a" or "o") have two header lines skipped, so array index
                // still equals line number minus one.
                if (exet == "a" || exet == "o")
                {
                    tr.ReadLine(); //a51のアセンブル出力に対応
                    tr.ReadLine(); //a51のアセンブル出力に対応
                }
                // Recorded before reading completes, so cache checks compare module names against
                // this path.
                stSouceFileName = file;
                cSouceImageArray = new ArrayList();
                while ((stBuffer = tr.ReadLine()) != null)
                {
                    cSouceImageArray.Add(stBuffer);
                }
                if (fs != null)
                {
                    fs.Close();
                }
                if (tr != null)
                {
                    tr.Close();
                }

                // The listing path is the part before the first dot plus ".lstobj"; its two header
                // lines are skipped as well.
                buff1 = file.Split('.');
                strstObjInfo = buff1[0] + ".lstobj";

                fs = new FileStream(strstObjInfo, FileMode.Open, FileAccess.Read, FileShare.Read);
                tr = new StreamReader(fs, Encoding.Default);
                tr.ReadLine(); //a51のアセンブル出力に対応
                tr.ReadLine(); //a51のアセンブル出力に対応
                AsmImageArray = new ArrayList();
                while ((stBuffer = tr.ReadLine()) != null)
                {
                    AsmImageArray.Add(stBuffer);
                }

                if (fs != null)
                {
                    fs.Close();
                }
                if (tr != null)
                {
                    tr.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the source text and its 1-based line number joined by '\b', for callers to
        /// split.
        /// </summary>
        string SelectSourceImage(int index)
        {
            int lineNo = 0;
            string strsource = "";

            if (DBMparentForm.strctTextA2L[index].stSourceType == "c")
            {
                lineNo = DBMparentForm.strctTextA2L[index].iLineNo - 1;
                if (cSouceImageArray[lineNo].ToString() == "{")
                {
                    lineNo--;
                }
            }
            else
            {
                lineNo = DBMparentForm.strctTextA2L[index].iLineNo - 1;
            }

            strsource = cSouceImageArray[lineNo].ToString();

            return (strsource + '\b' + (lineNo + 1));
        }
        /// <summary>
        /// Same "text\bline" result as SelectSourceImage, read from the listing lines without the
        /// brace adjustment.
        /// </summary>
        string ASMSelectSourceImage(int index)
        {
            int lineNo = 0;
            string strsource = "";

            lineNo = DBMparentForm.strctTextA2L[index].iLineNo - 1;
            strsource = AsmImageArray[lineNo].ToString();

            return (strsource + '\b' + (lineNo + 1));
        }

        /// <summary>
        /// Writes the current rows as tab-separated text after three "#" header lines; with no rows
        /// no file is created.
        /// </summary>
        void TraceImageOut(string argFileName)
        {
            string strBuffer = "";
            int i;

            int maxi = listViewTrace.Items.Count;

            try
            {
                if (maxi != 0)
                {
                    // Restores item styling on the last row before export.
                    listViewTrace.Items[maxi - 1].UseItemStyleForSubItems = true;

                    StreamWriter file = new StreamWriter(argFileName, false, System.Text.Encoding.Default);
                    file.Write("#\r\n");
                    strBuffer = "#\t";
                    if (DBMparentForm.bSourceCodeTyep)
                    {
                        strBuffer += "Function";
                    }
                    else
                    {
                        strBuffer += "Module";
                    }
                    strBuffer += "\t\tLine\t\tTrace History\r\n";
                    file.Write(strBuffer);
                    file.Write("#\r\n");

                    // Each row is written as tab, function, tab, line, tab, text, tab, CRLF.
                    for (i = 0; i < maxi; i++)
                    {
                        strBuffer = "\t";
                        strBuffer += listViewTrace.Items[i].SubItems[0].Text;
                        strBuffer += "\t";
                        strBuffer += listViewTrace.Items[i].SubItems[1].Text;
                        strBuffer += "\t";
                        strBuffer += listViewTrace.Items[i].SubItems[2].Text;
                        strBuffer += "\t";
                        strBuffer += "\r\n";
                        file.Write(strBuffer);
                    }
                    file.Close();
                }
            }
            catch
            {
                // Any write failure is reported as a request to close the named file.
                MessageBox.Show(argFileName + "を閉じて下さい。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Keeps the address and line-number prefix of a listing line and drops the opcode field
        /// after it.
        /// </summary>
        public string AsmRemake(string stSourceImage)
        {
            string stReSourceImage = "";
            string stAssemblyCode = "";
            int uppostion = 0;
            int initpoint;

            initpoint = (DBMparentForm.iAddressLength << 1) + 1; //ｱﾄﾞﾚｽ16進桁数 + "h"
            initpoint += 21; // [addr:]AAAAAAAAh 00000   sjmp $+83
            // The cut skips 5 opcode characters plus one space; with address length 4, characters
            // 0 to 29 are kept and 36 onward appended.
            uppostion = initpoint + 5 + 1;  //初期位置＋ARMオペコード桁数＋スペース
            // A listing line shorter than the computed prefix makes Substring throw.
            stReSourceImage = stSourceImage.Substring(0, initpoint);
            stAssemblyCode = stSourceImage.Substring(uppostion);

            return (stReSourceImage + stAssemblyCode);
        }

        /// <summary>
        /// Each move or resize stores the window placement in the parent so Load can restore it
        /// next time.
        /// </summary>
        private void TraceViewForm_Move(object sender, EventArgs e)
        {
            GetLocation_Size(ref DBMparentForm.strTraceViewFormViewPoint);
        }

        private void TraceViewForm_Resize(object sender, EventArgs e)
        {
            GetLocation_Size(ref DBMparentForm.strTraceViewFormViewPoint);
        }

        /// <summary>
        /// Builds "x,y,w,h" and lets the parent adjust it; if the parent form is not open, the
        /// exception is ignored and the raw string stays.
        /// </summary>
        void GetLocation_Size(ref string data)
        {
            data = Location.X.ToString() + "," + Location.Y.ToString() + "," + Size.Width.ToString() + "," + Size.Height.ToString();
            try
            {
                ((DBMparentForm)Application.OpenForms["DBMparentForm"]).PositionalCalculation(ref data);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each format item sets iViewType, returns to the plain source view, redraws and then
        /// updates the menu checks.
        /// </summary>
        private void ToolStripMenuItem文字_Click(object sender, EventArgs e)
        {
            iViewType = 0;
            bMixingListFlag = 0;
            MainTraceView();
            SetViewTypeCheck();
        }

        private void toolStripMenuItem10進_Click(object sender, EventArgs e)
        {
            iViewType = 1;
            bMixingListFlag = 0;
            MainTraceView();
            SetViewTypeCheck();
        }

        private void ToolStripMenuItem16進_Click(object sender, EventArgs e)
        {
            iViewType = 2;
            bMixingListFlag = 0;
            MainTraceView();
            SetViewTypeCheck();
        }

        private void ToolStripMenuItem2進_Click(object sender, EventArgs e)
        {
            iViewType = 3;
            bMixingListFlag = 0;
            MainTraceView();
            SetViewTypeCheck();
        }

        /// <summary>
        /// In source mode this toggles the mixed view and swaps the item text between the two view
        /// labels; in module mode it only redraws.
        /// </summary>
        private void 表示形式toolStripTextBox_Click(object sender, EventArgs e)
        {
            if (DBMparentForm.bSourceCodeTyep)
            {
                bMixingListFlag ^= 1;
                if (bMixingListFlag == 0)
                {
                    表示形式toolStripTextBox.Text = "アッセンブル(&V)";
                }
                else
                {
                    表示形式toolStripTextBox.Text = "ソース(&V)";
                }
            }
            timerTraceView.Enabled = true;
            MainTraceView();
        }
        /// <summary>
        /// Finds the label whose range holds strAddress and returns, after a placeholder entry,
        /// every consecutive member entry with exactly that address.
        /// </summary>
        void GetMemberLabel(string strAddress, ref int iA2LIndex, ref ArrayList DetailMemberArray)
        {
            string[] buff;
            int n = 0;
            int k = 0;
            string OutStructureName;
            // The hex address is parsed as 32-bit, so more than eight significant hex digits
            // throws.
            ulong processingAddress = Convert.ToUInt32(strAddress, 16);
            ArrayList DetailBuffer = new ArrayList();
            string DetailMember;
            int iSelectedMemberStructureIndex = -1;

            // Upper-casing lets the address match member address strings in field 5 exactly.
            strAddress = strAddress.ToUpper();

            DetailMemberArray = new ArrayList();
            // Scans ulLabelAddress, assumed ascending, for the label at or just below the address;
            // past the last label the last one is chosen.
            for (n = 0; n < DBMparentForm.strctLabelA2L.Length; n++)
            {
                if (processingAddress == ulLabelAddress[n])
                {
                    iSelectedMemberStructureIndex = n;
                }
                else if (processingAddress < ulLabelAddress[n])
                {
                    // The first label above the address means the previous label is the containing
                    // one.
                    iSelectedMemberStructureIndex = n - 1;
                }
                else if (n == (DBMparentForm.strctLabelA2L.Length - 1))
                {
                    iSelectedMemberStructureIndex = DBMparentForm.strctLabelA2L.Length - 1;
                }

                if (iSelectedMemberStructureIndex != -1)
                {
                    OutStructureName = DBMparentForm.strctLabelA2L[iSelectedMemberStructureIndex].stLabel;
                    OutStructureName = OutStructureName.Substring(1, OutStructureName.Length - 1);
                    DBMparentForm.GetDetailMember(OutStructureName, ref DetailBuffer);
                    for (k = 1; k < DetailBuffer.Count; k++)
                    {
                        DetailMember = DetailBuffer[k].ToString();
                        buff = DetailMember.Split(',');
                        // Collects the run of entries sharing this address, such as several
                        // bitfields at one address, and sets iA2LIndex only on a match.
                        if (strAddress == buff[5])
                        {
                            iA2LIndex = iSelectedMemberStructureIndex;
                            for (; k < DetailBuffer.Count; k++)
                            {
                                DetailMember = DetailBuffer[k].ToString();
                                buff = DetailMember.Split(',');
                                if (strAddress != buff[5])
                                {
                                    break;
                                }
                                DetailMemberArray.Add(DetailBuffer[k].ToString());
                            }
                            break;
                        }
                    }
                    break;
                }
                else if (DetailMemberArray.Count != 0)
                {
                    break;
                }
            }
            // The placeholder at index 0 makes entries start at 1, matching the loops and the
            // alMemberBuffer[1] read in MainTraceView.
            DetailMemberArray.Insert(0, " ");
        }
        /// <summary>
        /// Unchecks all format items and checks the one for iViewType; values outside 0 to 3 leave
        /// none checked.
        /// </summary>
        void SetViewTypeCheck()
        {
            ToolStripMenuItem文字.Checked = false;
            toolStripMenuItem10進.Checked = false;
            ToolStripMenuItem16進.Checked = false;
            ToolStripMenuItem2進.Checked = false;

            switch (iViewType)
            {
                default:
                    break;
                case 0:
                    ToolStripMenuItem文字.Checked = true;
                    break;
                case 1:
                    toolStripMenuItem10進.Checked = true;
                    break;
                case 2:
                    ToolStripMenuItem16進.Checked = true;
                    break;
                case 3:
                    ToolStripMenuItem2進.Checked = true;
                    break;
            }
        }
    }
}
