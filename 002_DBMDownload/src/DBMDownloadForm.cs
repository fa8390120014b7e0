/*
 * Downloads a program image to a target board over a serial port, using command-line arguments and
 * files in the project's debug folder. Load reads the project file and the serial settings, opens
 * the port and sends a connect frame. Each reply is collected in ReceiveBuff until its 18-byte
 * header and payload are complete, then dispatched on its command number: a connect reply triggers
 * the stack-register frame, that reply starts sending Mnemonic.bin records, and each memory-write
 * reply sends the next record until the file runs out. The timer polls the port, resends the
 * connect frame when no reply comes, and turns JobNo error codes into a message box before
 * closing. JobNo is the shared state: 1 waits for a reply, 2 closes the form, -1 idles, and 8, 9
 * and 10 report a missing project file, an unusable port or a missing program file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

namespace DBMDownload
{
    public partial class DBMDownloadForm : Form
    {
        #region ○Constant definition (immutable values)の宣言（Start）

        /// <summary>
        /// Prefix of the version label; Load appends the executable's file version to it.
        /// </summary>
        private const string stVersion_imm = "Ver ";
        private const string stVersionNo_imm = "1.0.0.4";

        /// --- Command Set ---------------------------------
        private const string MemoryWriteCommand_imm = "mw";
        /// <summary>
        /// Each command is a two-character code plus a number; the number goes into header byte 2,
        /// and replies are dispatched on the number the target sends back in the same byte.
        /// </summary>
        private const int iMemoryWriteCommand_imm = 6;
        private const string stConnectCommand_imm = "cs";
        private const int iConnectCommandNo_imm = 24;
        private const string InterruptMachineSize_imm = "im";
        private const int iInterruptMachineSize_imm = 27;
        private const string stStackRegister_imm = "sp";
        private const int iStackRegister_imm = 28;

        /// <summary>
        /// Holds one reply, header plus payload. A reply is read into it at offset
        /// iTotalReceivelCount, so the whole reply must fit in 512 bytes.
        /// </summary>
        private const int iReceiveBuffSize_imm = 512;
        /// <summary>
        /// Every frame and reply starts with this 18-byte header, built by MakeTransHead.
        /// </summary>
        private const int TransmitHeadLength_imm = 18;
        /// <summary>
        /// Header bytes 16–17 hold the payload length, which RecievedManager reads to know how many
        /// bytes follow the header.
        /// </summary>
        private const int TransmitVariablePos_imm = 16;

        /// --- Constant ---
        private const string stMessageCaption_imm = "Debug Monitor";
        /// <summary>
        /// These names are appended directly to stProjectPath, so the project folder line must end
        /// with a path separator. For example, "C:\proj\" gives "C:\proj\__Debug_\__Serial_.debug".
        /// </summary>
        private const string stDebugDirectory_imm = "__Debug_\\";
        private const string stMotFileExt_imm = ".mot";
        private const string stDownLoadInfo_imm = "downloadinfo_DOWN_";
        private const string stSerialFile_imm = "__Serial_.debug";

        /// <summary>
        /// ConvertEndian compares only against stBigEndian_imm; any other endian text leaves byte
        /// order unchanged.
        /// </summary>
        private const string stLittleEndian_imm = "LITTLE";
        private const string stBigEndian_imm = "BIG";
        private const string stBi2Endian_imm = "BI2";
        private const int iAddressLength8_imm = 8;

        /// <summary>
        /// Sent as the data-type byte (header byte 15) of the connect and stack-register frames.
        /// </summary>
        private const int Echo_Transmit_imm = 1;
        private const int End_Transmit_imm = 2;

        /// <summary>
        /// Error values for JobNo; Load sets them and the timer shows the matching message once.
        /// </summary>
        private const int NonProjectFile_imm = 8;
        private const int NonSerialOpen_imm = 9;
        private const int NonProgramFile_imm = 10;

        /// <summary>
        /// Ticks allowed without a reply. The designer leaves the timer at the default 100 ms
        /// interval, so this is about one second.
        /// </summary>
        private const int iTimeOut_imm = 10;
        /// <summary>
        /// Number of connect resends after timeouts before the download is abandoned.
        /// </summary>
        private const int RetryCount_imm = 3;
        #endregion   ○Constant definition (immutable values)の宣言（Finish)

        #region ●Enumerate type CPU "機能名をアルファベットの小文字で表記" →enum stDataType

        /// <summary>
        /// Values are compared with the integer in argument 5; the send methods act only on H8_imm
        /// (9) and RX_imm (11).
        /// </summary>
        public enum MUCNo
        {
            SH1_imm = 0,
            SH2_imm,
            SH3_imm,
            SH4_imm,
            M16C_imm,
            M32C_imm,
            M32R_imm,
            ARM7_imm,
            AMD64_imm,
            H8_imm,
            H8SX_imm,
            RX_imm,
            H8S_imm,
        }
        #endregion  ●Enumerate type CPU "機能名をアルファベットの小文字で表記" →enum stDataType

        #region ○Definition of structure types "構造体の型名をアルファベットの小文字で表記"
        /// <summary>
        /// One string per line of the serial settings file, in file order: port, baud rate, data
        /// bits, stop bits, parity.
        /// </summary>
        struct SerialStrct
        {
            public string stPortName;
            public string stBaudRate;
            public string stDataBit;
            public string stStopBit;
            public string stParity;
        }
        #endregion ○Definition of structure types "構造体の型名をアルファベットの小文字で表記"

        #region ●Declaration of control (component)
        private IContainer components;
        private ProgressBar progressBar;
        private Button buttonCancel;
        private Label labelAddress;
        private Timer timerDownload;
        private SerialPort serialPort;
        private Label SCINolabel;
        private Label VersionLabel;
        #endregion ●Declaration of control (component)

        #region ○Variable definition "変数名をアルファベットの小文字で表記"

        /// <summary>
        /// Cleared by NextHeaderReceive before each expected reply, so one reply's bytes never mix
        /// with the next.
        /// </summary>
        private byte[] ReceiveBuff = new byte[iReceiveBuffSize_imm];
        int iTotalReceivelCount = 0;
        int iReceiveVariableCount = 0;
        /// <summary>
        /// 0 while the header is still being collected; 1 once the header is in and the payload is
        /// still arriving.
        /// </summary>
        int NextReceiveFlag = 0;
        private int iAddressLength = 0;
        /// <summary>
        /// Drives the timer switch: -1 does nothing, 1 counts timeouts, 2 closes the form, and 8–10
        /// show an error and then move to 2.
        /// </summary>
        private int JobNo = -1;
        SerialStrct strctSelial;
        /// <summary>
        /// Ticks since the last send or completed reply; it is reset whenever a frame goes out or a
        /// reply completes.
        /// </summary>
        private int iTimeOutCount = 0;
        private string stProject = "";
        private string stProjectPath = "";
        private string stDownloadNmae = "";
        private string stEndianType = "";
        private StreamWriter wtStream;
        private string stCommand = "";
        private string stCommandNo = "";
        private string stVectorAddress = "";
        private string stStackAddress = "";
        /// <summary>
        /// Taken from arguments 5 and 6 and sent just after the connect header.
        /// </summary>
        byte[] MCUno = new byte[2];
        byte bEmbedFunction = 0;
        private string stInterruptStackAddress = "";

        /// <summary>
        /// Whole contents of Mnemonic.bin. iMnemonicGetPos is the read cursor into it, and
        /// bEOFMnemonic is set once the cursor reaches iMnemonicAllLength.
        /// </summary>
        byte[] MnemonicArray;
        byte[] byteAddress;
        byte[] byteLength;
        byte[] byteMnemonic;
        byte[] byteSendMnemonicData;
        bool bEOFMnemonic = false;
        private int iMnemonicAllLength = 0;
        private int iMnemonicGetPos = 0;

        /// <summary>
        /// Hex text of the current record's address, used both as the frame address and as the
        /// label text.
        /// </summary>
        string strAddress = "";
        string[] strAgr;
        int iRetryCount = 0;
        /// <summary>
        /// RX connect payload; SendConnectCommand replaces it with a 26-byte array before filling
        /// it.
        /// </summary>
        byte[] argTextAddress = new byte[16];
        #endregion ○Variable definition "変数名をアルファベットの小文字で表記"

        #region ●Constructor
        /// <summary>
        /// Copies the arguments so MoveArgs and the send methods can index them later; at least
        /// eight are needed, and the RX path reads up to index 14.
        /// </summary>
        public DBMDownloadForm(string[] args)
        {
            strAgr = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                strAgr[i] = args[i];
            }
            InitializeComponent();
        }
        #endregion ●Constructor

        #region ●DBMDownloadForm

        #region ●読込み時
        /// <summary>
        /// Runs the startup sequence: copy the arguments, show the version, read the project, open
        /// the port, and send the first connect frame.
        /// </summary>
        private void DBMDownloadForm_Load(object sender, EventArgs e)
        {
            string _stDirectory = "";

            MoveArgs();

            _stDirectory = Application.StartupPath + @"\";

            /// バージョンは、表示に関係なく出力
            FileVersionInfo _FileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(_stDirectory + "DBMDownload.exe");
            string _String = _FileVersionInfo.FileVersion;
            string[] _ReadString;
            char[] _SplitKey = new char[] { '.' };

            _ReadString = _String.Split(_SplitKey);

            _ReadString[0] = _ReadString[0] + ".";
            _ReadString[0] = _ReadString[0] + _ReadString[1];
            _ReadString[0] = _ReadString[0] + _ReadString[2];
            _ReadString[0] = _ReadString[0] + _ReadString[3];

            VersionLabel.Text = stVersion_imm + _ReadString[0];


            // A false result means the project file could not be read or parsed, and JobNo 8
            // reports it on the next tick.
            if (GetProjectInfo() == true)
            {
                /// プロジェクトファイルがある場合
                /// シリアルポートをオープンし、ターゲットにコネクトコマンドを送信
                SerialInit();

                SCINolabel.Text = strctSelial.stPortName;

                // Starts with an empty buffer before the first reply is expected.
                ReceiveBuff = new byte[iReceiveBuffSize_imm];

                try
                {
                    FileInfo _file = new FileInfo(stProjectPath + stDownloadNmae);
                    if (_file.Exists)
                    {
                        // SerialPortOpen swallows its own errors, so an unopened port shows up
                        // here: writing to a closed port throws, and the catch turns that into
                        // JobNo 9.
                        SendConnectCommand();
                        iTimeOutCount = 0;
                        NextHeaderReceive();
                        // The retry count is set to zero only here, so the three resends are
                        // shared by the whole session.
                        iRetryCount = 0;

                        JobNo = 1;//プログレスバーに入る
                    }
                    else
                    {
                        /// ダウンロードするファイルが無い場合
                        JobNo = NonProgramFile_imm;
                    }
                }
                catch
                {
                    /// シリアルポートが使用出来ない場合
                    JobNo = NonSerialOpen_imm;
                }
            }
            else
            {
                JobNo = NonProjectFile_imm;
            }
        }
        #endregion ●読込み時

        #region ●中断ボタン
        /// <summary>
        /// Records the cancel before JobNo 2 closes the form on the next tick.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            
            WriteEndMessage("can");

            JobNo = 2;
        }
        #endregion ●中断ボタン

        #region ●タイマ（１００ｍｓｅｃ）
        private void timerDownload_Tick(object sender, EventArgs e)
        {
            // Mono never raises DataReceived, so waiting bytes are handed to the same handler here.
            if (serialPort.IsOpen && serialPort.BytesToRead > 0) serialPort_DataReceived(serialPort, null);

            // The error cases clear JobNo first so they run only once.
            switch (JobNo)
            {
                case 1:// ●プログレスバーの処理
                    // Each tick in state 1 adds one; a completed reply resets the count, so this
                    // only runs out when the target stays silent.
                    if (iTimeOutCount < iTimeOut_imm)
                    {
                        iTimeOutCount++;
                    }
                    else
                    {
                        // With the limit at 3, the connect frame is resent three times; the fourth
                        // timeout gives up.
                        if (iRetryCount >= RetryCount_imm)
                        {
                            WriteEndMessage("can");

                            // MessageBox.Show is modal, but timer ticks still arrive while it is
                            // open. Setting -1 makes those ticks fall through the switch so the
                            // message is not shown again, and 2 afterwards closes the form.
                            JobNo = -1;
                            MessageBox.Show("ターゲットからの応答が有りません。"
                                            , stMessageCaption_imm
                                            , MessageBoxButtons.OK
                                            , MessageBoxIcon.Error);
                            JobNo = 2;
                        }
                        else
                        {
                            // A resend starts the whole handshake again, with a cleared receive
                            // buffer and a fresh timeout count.
                            SendConnectCommand();
                            iTimeOutCount = 0;
                            NextHeaderReceive();
                            iRetryCount++;
                        }
                    }
                    break;

                case 2:// ●ダウンロード終了（ダイアログ終了）
                    this.Close();//ダイアログの終了
                    break;

                case NonProjectFile_imm:// ●".rct ファイルが存在しない場合のエラー「非プロジェクトファイル指定あるいはデータファイルの不正形式」
                    SCINolabel.Text = "PN";

                    WriteEndMessage("can");

                    JobNo = -1;
                    MessageBox.Show(stProject + "が在りません。"
                                    , stMessageCaption_imm
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Error);
                    JobNo = 2;
                    break;

                case NonSerialOpen_imm:// ●シリアルポートのオープンエラー
                    SCINolabel.Text = "SO";

                    WriteEndMessage("can");

                    JobNo = -1;
                    MessageBox.Show("シリアルポートが使用出来ません。"
                                    , stMessageCaption_imm
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Error);
                    JobNo = 2;
                    break;

                case NonProgramFile_imm:// ●ダウンロードされるファイルがないことを示すエラー
                    SCINolabel.Text = "NT";

                    WriteEndMessage("can");

                    JobNo = -1;
                    MessageBox.Show(stProjectPath + stDownloadNmae + "が在りません。"
                                    , stMessageCaption_imm
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Error);
                    JobNo = 2;
                    break;
            }
        }
        #endregion ●タイマ（１００ｍｓｅｃ）

        #endregion ●DBMDownloadForm

        /// <summary>
        /// Loads the settings first, because SerialPortOpen applies them to the port before opening
        /// it.
        /// </summary>
        private void SerialInit()
        {
            /// ファイルからシリアルポートを読み込む
            GetSerialInfo(); 
            
            /// ポートをオープン
            SerialPortOpen();
        }

        /// <summary>
        /// Opens the port only when it is not already open, then discards stale bytes in both
        /// directions and clears the receive state. Any exception is caught and ignored, so the
        /// port can stay closed.
        /// </summary>
        private void SerialPortOpen()
        {
            try
            {
                if (serialPort.IsOpen == false)
                {
                    SetSerialInfo();
                    serialPort.Open();

                    serialPort.DiscardOutBuffer();
                    serialPort.DiscardInBuffer();

                    NextHeaderReceive();
                }
            }
            catch (Exception ex)
            {
                string _stMessage = ex.Message;
            }
        }
        /// <summary>
        /// Reads five lines from the serial settings file in the debug folder. If the file is
        /// missing or cannot be read, it falls back to COM1, 38400, 8, 1, None. A short file gives
        /// null lines, and parsing them in SetSerialInfo throws inside SerialPortOpen's catch.
        /// </summary>
        private void GetSerialInfo()
        {
            try
            {
                string _stFileName = stProjectPath + stDebugDirectory_imm + stSerialFile_imm;
                StreamReader _readStream = new StreamReader(_stFileName, System.Text.Encoding.Default);

                strctSelial.stPortName = _readStream.ReadLine();
                strctSelial.stBaudRate = _readStream.ReadLine();
                strctSelial.stDataBit = _readStream.ReadLine();
                strctSelial.stStopBit = _readStream.ReadLine();
                strctSelial.stParity = _readStream.ReadLine();
                _readStream.Close();
            }
            catch
            {
                strctSelial.stPortName = "COM1";
                strctSelial.stBaudRate = "38400";
                strctSelial.stDataBit = "8";
                strctSelial.stStopBit = "1";
                strctSelial.stParity = "None";
            }
        }

        /// <summary>
        /// Parity and stop-bit texts other than those listed leave the port's existing setting
        /// unchanged. The numeric texts must parse, or the exception leaves the port unopened.
        /// </summary>
        private void SetSerialInfo()
        {
            serialPort.PortName = strctSelial.stPortName;
            serialPort.BaudRate = Int32.Parse(strctSelial.stBaudRate);

            switch (strctSelial.stParity)
            {
                case "Odd":
                    serialPort.Parity = System.IO.Ports.Parity.Odd;
                    break;
                case "Even":
                    serialPort.Parity = System.IO.Ports.Parity.Even;
                    break;
                case "None":
                    serialPort.Parity = System.IO.Ports.Parity.None;
                    break;
            }

            serialPort.DataBits = Int16.Parse(strctSelial.stDataBit);

            switch (strctSelial.stStopBit)
            {
                case "1":
                    serialPort.StopBits = System.IO.Ports.StopBits.One;
                    break;
                case "2":
                    serialPort.StopBits = System.IO.Ports.StopBits.Two;
                    break;
            }

            serialPort.Handshake = Handshake.None;
            serialPort.Encoding = System.Text.Encoding.Default;
        }

        /// <summary>
        /// Builds the 18-byte header: bytes 0–1 are the command text, 2 the command number, 3 the
        /// address length, 4–11 the address, 12–13 the data length, 14 zero, 15 the data type, and
        /// 16–17 the payload length the receiver uses.
        /// </summary>
        public byte[] MakeTransHead(string stCommando,
                                     int iCommandoNo,
                                     string stAddress,
                                     int ibyteLength,
                                     int iDataType,
                                     int iTotalLength)
        {
            byte[] byteData;
            byte[] _byteTransmitHead = new byte[TransmitHeadLength_imm];
            int _iIndex = 0, _iLen = 0;
            ushort _wData = 0;
            int _iAddrPad;
            string _stAddr;
            long _lAddr;

            /// アドレスを16桁に揃える
            _iAddrPad = 16 - stAddress.Length;

            // 送信するデータを作る
            _stAddr = stAddress;
            // Left-pads the hex address to 16 digits. For example, "FFA0" becomes twelve zeros
            // followed by FFA0. A longer address gives a negative pad count, so the loop does not
            // run.
            for (int i = 0; i < _iAddrPad; i++)
            {
                _stAddr = "0" + _stAddr;
            }

            /// ヘッダ作成
            _iIndex = 0;

            /// Command文字コード（2byte）
            byteData = System.Text.Encoding.Default.GetBytes(stCommando);

            // Command texts are two characters, so this fills bytes 0–1.
            byteData.CopyTo(_byteTransmitHead, _iIndex);
            /// コマンド番号（1byte）
            _iIndex = 2;

            // Only the low byte of the command number is kept, so numbers above 255 would be
            // truncated.
            byteData = BitConverter.GetBytes(iCommandoNo);

            _byteTransmitHead[_iIndex] = byteData[0];

            /// アドレス長（1byte）
            _iIndex++;

            // Uses the iAddressLength field read from the project file, not a parameter.
            byteData = BitConverter.GetBytes(iAddressLength);

            _byteTransmitHead[_iIndex] = byteData[0];

            /// アドレス（8byte）
            _iIndex++;

            // The 16 hex digits become a 64-bit value. On a little-endian host, 0xFFA0 gives bytes
            // A0 FF 00 00 00 00 00 00; with "BIG" endian they are reversed to 00 … FF A0.
            _lAddr = Convert.ToInt64(_stAddr, 16);
            byteData = BitConverter.GetBytes(_lAddr);
            byteData = ConvertEndian(byteData);

            byteData.CopyTo(_byteTransmitHead, _iIndex);

            /// データ長
            _iIndex += 8;
            // Truncated to 16 bits and written at bytes 12–13 in target byte order.
            _wData = (ushort)ibyteLength;
            byteData = BitConverter.GetBytes(_wData);
            byteData = ConvertEndian(byteData);

            byteData.CopyTo(_byteTransmitHead, _iIndex);

            /// データタイプ
            _iIndex += 2;

            byteData = BitConverter.GetBytes(iDataType);

            // Byte 14 is zero and byte 15 holds the low byte of the data type, so the type is
            // stored as a 16-bit value with its high byte zero.
            _byteTransmitHead[_iIndex] = 0;
            _iIndex++;
            _byteTransmitHead[_iIndex] = byteData[0];

            /// ヘッダ＋データの長さ（2byte）
            _iIndex++;
            // Payload length at bytes 16–17, the same position RecievedManager reads from replies.
            _wData = (ushort)iTotalLength;
            byteData = BitConverter.GetBytes(_wData);
            byteData = ConvertEndian(byteData);

            byteData.CopyTo(_byteTransmitHead, _iIndex);

            /// 共通部ここまで
            return _byteTransmitHead;
        }


        #region ●Recieve Serial
        /// <summary>
        /// Moves waiting bytes into ReceiveBuff and then hands processing to RecievedManager on the
        /// UI thread. That thread owns the form's controls and the download state.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte _DATA = 0;

            int iReceive;

            try
            {
                // The timer calls this handler too (Mono raises no DataReceived), so reads must not interleave.
                lock (serialPort)
                {
                    iReceive = serialPort.BytesToRead;
                    // Appends at the current fill position, so bytes that arrive in pieces build
                    // up into one reply.
                    iReceive = serialPort.Read(ReceiveBuff, iTotalReceivelCount, iReceive);
                    iTotalReceivelCount += iReceive;
                }
            }
            catch (Exception ex)
            {
                string _stWork = ex.Message;
            }

            try
            {
                // Invoke runs RecievedManager on the thread that created the label. Exceptions
                // from it, including ones raised while sending the next frame, are ignored here.
                this.labelAddress.Invoke(new RecievedManagerDelegate(RecievedManager),
                                         new object[] { _DATA });
            }
            catch
            {
            }
        }

        private delegate void RecievedManagerDelegate(byte data);

        /// <summary>
        /// Waits until the 18 header bytes are in, then reads the payload length and lets
        /// ReceiveVariableOP decide whether the reply is complete. Once the header has been seen,
        /// it goes straight to the completion check.
        /// </summary>
        private void RecievedManager(byte data)
        {
            byte[] byteWork = new byte[2];

            if (NextReceiveFlag == 0)
            {
                if (iTotalReceivelCount >= TransmitHeadLength_imm)
                {
                    byteWork[0] = ReceiveBuff[TransmitVariablePos_imm];
                    byteWork[1] = ReceiveBuff[TransmitVariablePos_imm + 1];
                    byteWork = ConvertEndian(byteWork);
                    // For example, bytes 00 03 with "BIG" endian are reversed to 03 00 and read as
                    // 3, so the reply is complete at 21 bytes.
                    iReceiveVariableCount = BitConverter.ToInt16(byteWork, 0);

                    if (iReceiveVariableCount == 0)
                    {
                        ReceiveVariableOP();
                        NextHeaderReceive();
                    }
                    else
                    {
                        ReceiveVariableOP();
                    }
                }
            }
            else
            {
                ReceiveVariableOP();
            }
        }

        private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }
        /// <summary>
        /// Resets the assembly state for the next reply and replaces the buffer with a fresh zeroed
        /// one.
        /// </summary>
        private void NextHeaderReceive()
        {
            iReceiveVariableCount = 0;
            NextReceiveFlag = 0;
            iTotalReceivelCount = 0;
            ReceiveBuff = new byte[iReceiveBuffSize_imm];
        }

        /// <summary>
        /// Checks whether the header plus payload has fully arrived. If so, it resets the timeout
        /// and advances the handshake according to the command number in byte 2.
        /// </summary>
        private void ReceiveVariableOP()
        {
            int basyteCommandNo;

            // For example, with a payload length of 3 and 20 bytes received, 20 < 21, so it keeps
            // waiting; the 21st byte completes the reply.
            if (iTotalReceivelCount < (iReceiveVariableCount + TransmitHeadLength_imm))
            {
                /// データ取得中
                NextReceiveFlag = 1;
            }
            else
            {
                /// 受信完了
                iTimeOutCount = 0;

                basyteCommandNo = ReceiveBuff[2];
                switch (basyteCommandNo)
                {
                    // Connect reply: the next step is the stack-register frame.
                    case iConnectCommandNo_imm:
                        // After cancel JobNo is 2, so a late reply does not restart the download.
                        if (JobNo != 2)
                        {
                            SendStackRegister();
                        }
                        break;
                    case iStackRegister_imm:
                        // Stack-register reply: loads Mnemonic.bin and sends its first record.
                        if (JobNo != 2)
                        {
                            MakeDownLoadInit();
                            iTimeOutCount = 0;
                            NextHeaderReceive();

                            JobNo = 1;//プログレスバーに入る
                        }
                        break;
                    case iMemoryWriteCommand_imm:

                        // Memory-write reply: sends the next record. Once the cursor has passed
                        // the last record, it records "end" and closes instead.
                        if (JobNo != 2)
                        {
                            MakeDownLoad();

                            if (bEOFMnemonic)
                            {
                                WriteEndMessage("end");

                                JobNo = 2;
                            }
                            else
                            {
                                // The cursor counts bytes read from the file, and the bar's
                                // maximum is the file length, so the bar shows the byte share sent
                                // so far.
                                progressBar.Value = iMnemonicGetPos;
                                labelAddress.Text = strAddress;
                                JobNo = 1;//プログレスバーに入る
                            }
                        }
                        break;
                }
                // Command numbers not matched above are dropped here, and the buffer is cleared
                // for the next reply.
                NextHeaderReceive();
            }
        }
        #endregion ●Recieve Serial

        /// <summary>
        /// Converts one uppercase hex digit character to its value: '7' (55) gives 7 and 'A' (65)
        /// gives 10.
        /// </summary>
        private byte AsciiToBin(byte ascii)
        {
            byte _bRet;

            if (ascii < 65)
            {
                _bRet = (byte)(ascii - 48);
            }
            else
            {
                _bRet = (byte)(ascii - 65 + 10);
            }
            return _bRet;
        }

        /// <summary>
        /// Turns a string of hex digit bytes into binary with the first pair placed last. For
        /// example, "12AB" gives { 0xAB, 0x12 }. The input must have an even length.
        /// </summary>
        public byte[] BytesToBin(byte[] data)
        {
            int _iCopyIndex;
            int _iLength, _iCount;
            byte _bResult;

            _iCopyIndex = data.Length >> 1;

            byte[] _ConvertData = new byte[_iCopyIndex];
            _iCopyIndex--;

            _iLength = data.Length;

            for (_iCount = 0; _iCount < _iLength; _iCount += 2)
            {
                _bResult = AsciiToBin(data[_iCount]);
                _ConvertData[_iCopyIndex] = (byte)(_bResult << 4);

                _ConvertData[_iCopyIndex] |= AsciiToBin(data[_iCount + 1]);

                _iCopyIndex--;
            }

            return _ConvertData;
        }

        /// <summary>
        /// エンディアンを変換します。</summary>
        /// <param name="data">変換するデータを指定してください。</param>
        public byte[] ConvertEndian(byte[] data)
        {
            int _DataLength = data.Length;
            int _iCount = 0;
            int _iCopy = _DataLength - 1;
            byte[] _ConvertData = new byte[_DataLength];

            // When the endian type is "BIG", the bytes are reversed into a new array, so { 01, 02
            // } becomes { 02, 01 }. Any other type returns the same array that was passed in.
            if (stEndianType.CompareTo(stBigEndian_imm) == 0)
            {
                for (_iCount = 0; _iCount < _DataLength; _iCount++)
                {
                    if (_iCopy >= 0)
                    {
                        _ConvertData[_iCopy] = data[_iCount];
                    }
                    _iCopy--;
                }
            }
            else
            {
                _ConvertData = data;
            }
            return _ConvertData;
        }

        #region ●取得関連の処理
        private bool GetProjectInfo()
        {
            bool _boRet = true;

            try
            {
                string[] _ReadString;

                StreamReader _readStream = new StreamReader(stProject, System.Text.Encoding.Default);

                _readStream.ReadLine();// header
                stProjectPath = _readStream.ReadLine();// project folder

                string _String = _readStream.ReadLine();// output_file name
                char[] _SplitKey = new char[] { '.' };

                _ReadString = _String.Split(_SplitKey);
                // Only the text before the first dot is kept. For example, "prog.abs" becomes
                // "prog.mot", which Load looks for in the project folder.
                stDownloadNmae = _ReadString[0]; stDownloadNmae += stMotFileExt_imm;

                string _String3 = _readStream.ReadLine();// choice_cpu
                char[] _SplitKey2 = new char[] { ',' };

                _ReadString = _String3.Split(_SplitKey2);

                // Fields 1 and 2 of the CPU line give the address length and the endian type. For
                // example, "X,8,BIG" gives 8 and "BIG". The line needs at least three fields.
                iAddressLength = Int16.Parse(_ReadString[1]);// address length

                stEndianType = _ReadString[2];

                _readStream.Close();
            }
            catch
            {
                _boRet = false;
            }

            return _boRet;
        }

        /// <summary>
        /// Overwrites the outcome file in the debug folder with a single line such as "end" or
        /// "can". Write errors are ignored.
        /// </summary>
        private void WriteEndMessage(string Message)
        {
            try
            {
                string _stWorkFile = stProjectPath + stDebugDirectory_imm + stDownLoadInfo_imm;

                wtStream = new StreamWriter(_stWorkFile, false, System.Text.Encoding.Default);

                wtStream.Write(Message);
                wtStream.Write("\n");
                wtStream.Close();

            }
            catch
            {
            }
        }
        #endregion ●取得関連の処理

        #region ●送信関連の処理

        /// <summary>
        /// 引 数：なし
        /// 
        /// 戻り値：なし
        /// </summary>
        private void SendConnectCommand()
        {
            // Builds the connect frame for the target named by argument 5. H8 sends an 18-byte
            // header plus three bytes; RX sends the header plus a 30-byte payload with stack and
            // argument addresses.
            byte[] byteHeaderData;
            byte[] byteSendData = new byte[21];
            int _basyteLength = 0;
            int _iIndex = 0;

            /// 引数からターゲット種類の情報を取得する
            switch (Int32.Parse(strAgr[5]))
            {
                case (int)MUCNo.H8_imm:
                    // Eight zeros are prefixed to argument 3, so argument 3 may hold at most eight
                    // hex digits to stay within the 16-digit address.
                    stVectorAddress = "00000000" + strAgr[3];

                    byteHeaderData = MakeTransHead(stConnectCommand_imm,
                                                    iConnectCommandNo_imm,
                                                    stVectorAddress,
                                                    _basyteLength,
                                                    Echo_Transmit_imm,
                                                    3);// "b0(0x03)+MachineNo(2)

                    // 18 header bytes plus MCU numbers and the embed-function byte make 21 bytes,
                    // matching the payload length of 3 given to the header.
                    byteSendData = new byte[byteHeaderData.Length + 3];
                    Array.Copy(byteHeaderData, 0, byteSendData, 0, byteHeaderData.Length);

                    byteSendData[byteSendData.Length - 3] = MCUno[0];
                    byteSendData[byteSendData.Length - 2] = MCUno[1];

                    byteSendData[byteSendData.Length - 1] = bEmbedFunction;
                    break;

                case (int)MUCNo.RX_imm:

                    // Arguments 8 and 3 are concatenated into one hex address, so together they
                    // must stay within 16 digits.
                    stVectorAddress = strAgr[8] + strAgr[3];

                    strAgr[4] = strAgr[4].ToUpper();
                    stInterruptStackAddress = strAgr[9].ToUpper();
                    argTextAddress = new byte[26];// アドレス(4) + アドレス(5*4) + offset(2byte)
                    argTextAddressConv(ref argTextAddress);
                    // 26 address bytes plus MCU numbers (2), the embed-function byte (1) and a
                    // zero byte (1) make 30, so the frame is 48 bytes.
                    _basyteLength = argTextAddress.Length + 4;///MCUno(2)+embFunc(1)+0
                    byteHeaderData = MakeTransHead(stConnectCommand_imm, iConnectCommandNo_imm, stVectorAddress, 0, Echo_Transmit_imm, _basyteLength);

                    byteSendData = new byte[byteHeaderData.Length + _basyteLength];

                    Array.Copy(byteHeaderData, 0, byteSendData, 0, byteHeaderData.Length);
                    _iIndex = byteHeaderData.Length;

                    byteSendData[_iIndex++] = MCUno[0];
                    byteSendData[_iIndex++] = MCUno[1];

                    byteSendData[_iIndex++] = bEmbedFunction;
                    byteSendData[_iIndex++] = 0;

                    Array.Copy(argTextAddress, 0, byteSendData, _iIndex, argTextAddress.Length);
                    break;
            }
            // Throws if the port is not open; Load and the timer resend rely on this to surface
            // port failures.
            serialPort.Write(byteSendData, 0, byteSendData.Length);
        }
        /// <summary>
        /// Sends a header-only frame carrying the stack address: argument 4 for H8, or arguments 4
        /// and 9 joined for RX. It then clears receive state and returns to waiting in state 1.
        /// </summary>
        private void SendStackRegister()
        {
            byte[] byteSendData;
            string stAddress="";

            /// 引数からターゲット種類の情報を取得する
            switch (Int32.Parse(strAgr[5]))
            {
                case (int)MUCNo.H8_imm:
                    stAddress = strAgr[4].ToUpper();
                    break;

                case (int)MUCNo.RX_imm:
                    stAddress = strAgr[4].ToUpper() + strAgr[9].ToUpper();
                    break;
            }
            byteSendData = MakeTransHead(stStackRegister_imm,
                                            iStackRegister_imm,
                                            stAddress,
                                            0,
                                            Echo_Transmit_imm,
                                            0);

            serialPort.Write(byteSendData, 0, byteSendData.Length);

            iTimeOutCount = 0;
            NextHeaderReceive();

            JobNo = 1;//プログレスバーに入る
        }

        /// <summary>
        /// Loads the record file from the debug folder and sets the progress range to its length
        /// before sending the first record.
        /// </summary>
        private void MakeDownLoadInit()
        {
            iMnemonicGetPos = 0;
            MnemonicArray = ReadMnemonicFile(stProjectPath + stDebugDirectory_imm + @"Mnemonic.bin");

            progressBar.Minimum = 0;
            progressBar.Maximum = iMnemonicAllLength;

            MakeDownLoad();
        }
        /// <summary>
        /// Sends the record at the cursor. Each record is a 4-byte address, a 4-byte length and
        /// that many data bytes, read in host byte order. Only the data bytes go out after the
        /// header.
        /// </summary>
        private void MakeDownLoad()
        {
            byte[] byteHeaderData;
            int _iWork = 0;
            int _iLength;

            if (iMnemonicGetPos < iMnemonicAllLength)
            {
                byteAddress = new byte[4];
                Array.Copy(MnemonicArray, iMnemonicGetPos, byteAddress, 0, 4);
                iMnemonicGetPos += 4;

                byteLength = new byte[4];
                Array.Copy(MnemonicArray, iMnemonicGetPos, byteLength, 0, 4);
                iMnemonicGetPos += 4;

                // For example, record 00 10 00 00 | 04 00 00 00 | four data bytes gives address
                // 0x1000 ("1000") and length 4. The cursor advances 12 bytes and the frame is 22
                // bytes.
                _iLength = BitConverter.ToInt32(byteLength, 0);
                byteMnemonic = new byte[_iLength];
                Array.Copy(MnemonicArray, iMnemonicGetPos, byteMnemonic, 0, _iLength);
                iMnemonicGetPos += _iLength;

                /// 表示用アドレス

                _iWork = BitConverter.ToInt32(byteAddress, 0);
                strAddress = _iWork.ToString("X");

                _iLength = byteMnemonic.Length;

                /// 送信するデータを作る
                byteHeaderData = MakeTransHead(MemoryWriteCommand_imm,
                                                iMemoryWriteCommand_imm,
                                                strAddress,
                                                0,
                                                0,
                                                _iLength);

                byteSendMnemonicData = new byte[byteHeaderData.Length + _iLength];

                Array.Copy(byteHeaderData, byteSendMnemonicData, byteHeaderData.Length);
                Array.Copy(byteMnemonic, 0, byteSendMnemonicData, byteHeaderData.Length, _iLength);

                serialPort.Write(byteSendMnemonicData, 0, byteSendMnemonicData.Length);
                // Cleared on each send; the end is only detected on the call after the last
                // record, when the cursor equals the file length.
                bEOFMnemonic = false;
            }
            else
            {
                bEOFMnemonic = true;
            }
        }

        /// <summary>
        /// Returns the whole file and records its length in iMnemonicAllLength. If the file is
        /// missing, it returns an empty array and leaves the length as last set (0 at start), so
        /// MakeDownLoad finds the end at once.
        /// </summary>
        public byte[] ReadMnemonicFile(string fileName)
        {
            byte[] response = new byte[0];

            FileInfo _FILE = new FileInfo(fileName);

            if (_FILE.Exists == true)
            {
                FileStream input_stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binReader = new BinaryReader(input_stream);

                iMnemonicAllLength = (Int32)input_stream.Length;

                response = new byte[iMnemonicAllLength];
                binReader.Read(response, 0, iMnemonicAllLength);

                if (binReader != null)
                {
                    binReader.Close();
                }
                if (input_stream != null)
                {
                    input_stream.Close();
                }
            }
            return response;
        }
        #endregion ●送信関連の処理

        /// <summary>
        /// Copies the fixed argument positions 0–7 into fields; arguments 5–7 are parsed as decimal
        /// and kept as their low bytes.
        /// </summary>
        private void MoveArgs()
        {
            stProject = strAgr[0];
            stCommand = strAgr[1];
            stCommandNo = strAgr[2];
            stVectorAddress = strAgr[3].ToUpper();
            stStackAddress = strAgr[4].ToUpper();
            MCUno[0] = (byte)Int32.Parse(strAgr[5]);
            MCUno[1] = (byte)Int32.Parse(strAgr[6]);
            bEmbedFunction = (byte)Int32.Parse(strAgr[7]);
        }

        /// <summary>
        /// Closes the port when the form closes so it is released for other programs.
        /// </summary>
        private void DBMDownloadForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            serialPort.Close();
            this.Dispose();
        }

        /// <summary>
        /// Fills the 26-byte RX payload: argument 4 and arguments 9–13 as 32-bit hex values in
        /// target byte order, then two bytes of the decimal offset in argument 14.
        /// </summary>
        private void argTextAddressConv(ref byte[] byteAddress)
        {
            byte[] _byteAddress;
            uint uiAddress;
            int _iIndex = 0;
            int _iCopyIndex = 0;
            int _iData;

            /// スタックアドレス
            uiAddress = Convert.ToUInt32(strAgr[4], 16);
            _byteAddress = BitConverter.GetBytes(uiAddress);
            _byteAddress = ConvertEndian(_byteAddress);
            Array.Copy(_byteAddress, 0, byteAddress, _iCopyIndex, 4);
            _iCopyIndex += 4;

            /// 引数のアドレス（5個）
            for (_iIndex = 9; _iIndex < 14; _iIndex++)
            {
                uiAddress = Convert.ToUInt32(strAgr[_iIndex], 16);
                _byteAddress = BitConverter.GetBytes(uiAddress);
                _byteAddress = ConvertEndian(_byteAddress);
                Array.Copy(_byteAddress, 0, byteAddress, _iCopyIndex, 4);
                _iCopyIndex += 4;
            }
            /// offset
            _iData = Int32.Parse(strAgr[_iIndex]);
            // The offset is not passed through ConvertEndian; on a little-endian host, 300 gives
            // bytes 2C 01.
            _byteAddress = BitConverter.GetBytes(_iData);
            Array.Copy(_byteAddress, 0, byteAddress, _iCopyIndex, 2);
        }


    }
}
