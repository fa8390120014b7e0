/*
 * Implements the framed serial protocol with the target. Every frame is an 18-byte header followed
 * by as many data bytes as the header's last field gives. Senders build headers with MakeTransHead
 * and queue them with SetTransmitRequest. The form's timer drains the queue with SerialTransmit
 * and calls SerialReceive, which gathers bytes across ticks, parses one complete frame into
 * SerialReceiveHeadr and publishes its number in iReceiveCommandNo until a reader clears it. Port
 * settings come from the project's debug folder, and the register helpers turn received register
 * bytes into display text and RX PSW flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace DebugMonitor
{
    /// <summary>
    /// 送受信フレーム（18 バイトのヘッダ＋データ）とレジスタ情報
    /// </summary>
    public partial class DBMparentForm
    {
        #region フレーム
        /// <summary>
        /// 送受信ヘッダ構造体（受信時は btAddress と btDataLength をホストの並びで格納）
        /// </summary>
        public struct SerialDataHeadrStrct
        {
            public byte[] btCommand;        // コマンド文字（2byte）
            public byte btCommandNo;        // コマンド番号
            public byte btAddressType;      // アドレス長
            public byte[] btAddress;        // アドレス（8byte）
            public byte[] btLength;         // データ長（2byte）
            public byte[] btDataType;       // データタイプ（2byte）
            public byte[] btDataLength;     // ヘッダに続くデータのバイト数（2byte）
            public byte[] btVariableData;   // データ
        }

        /// <summary>
        /// Header offsets: 0–1 command letters, 2 command number, 3 address length, 4–11 address,
        /// 12–13 length, 14–15 data type, 16–17 following data length.
        /// </summary>
        public const int TransmitHeadLength_imm = 18;

        /// <summary>
        /// コマンド文字とコマンド番号の対応（mr 5, mw 6, wr 11, 0x17 エラー, cs 24, im 27, sp 28, tw 30。go 8 実行・st 9 停止の応答は停止報告、
        /// ss 3 はインタープリター実行の 1 ステップ）
        /// </summary>
        private static readonly string[] stCommandTable_imm = {
            "rr,1", "rw,2", "ss,3", "mr,5", "mw,6", "mp,7", "go,8", "st,9", "wr,11", "br,12", "bs,13", "bd,14", "bc,15",
            "wb,16", "cs,24", "im,27", "sp,28", "tw,30",
        };

        /// <summary>
        /// 送信待ちフレーム（先入れ先出し。送信処理が取り出す）
        /// </summary>
        public static Queue<byte[]> TransmitQueue = new Queue<byte[]>();
        /// <summary>
        /// -1 means no received frame is waiting; any other value holds SerialReceive back from
        /// parsing the next frame.
        /// </summary>
        public static int iReceiveCommandNo = -1;
        /// <summary>
        /// This holds the last parsed frame, which stays after its command number is cleared.
        /// </summary>
        public static SerialDataHeadrStrct SerialReceiveHeadr = NewSerialDataHeadr();
        public static bool bmemoryWriteFlag = false;
        public static bool bTargetRunStatus = false;
        public static bool bFormClosedRequestFlag = false;
        public static bool ProjInitStat = false;
        public static string stDataEndianType = "";
        /// <summary>
        /// The address length in bytes, also written into byte 3 of each header.
        /// </summary>
        public static int iAddressLength = 4;

        /// <summary>
        /// The arrays are allocated at their header sizes so the Array.Copy calls in SerialReceive
        /// have targets of the right length.
        /// </summary>
        private static SerialDataHeadrStrct NewSerialDataHeadr()
        {
            SerialDataHeadrStrct headr = new SerialDataHeadrStrct();
            headr.btCommand = new byte[2];
            headr.btAddress = new byte[8];
            headr.btLength = new byte[2];
            headr.btDataType = new byte[2];
            headr.btDataLength = new byte[2];
            headr.btVariableData = new byte[0];
            return headr;
        }

        /// <summary>
        /// コマンド文字からコマンド番号を求める（未知のコマンドは -1）
        /// </summary>
        public static int AnalyzeReceiveCommand(string command)
        {
            // A linear search where the first match wins. An unknown command gives -1, which
            // MakeTransHead stores as byte 255.
            foreach (string entry in stCommandTable_imm)
            {
                string[] item = entry.Split(',');
                if (item[0] == command)
                {
                    return int.Parse(item[1]);
                }
            }
            return -1;
        }

        /// <summary>
        /// 18 バイトの送信ヘッダを作る（DBMDownload の MakeTransHead と同じ並び。コマンド番号はコマンド文字から求める）
        /// </summary>
        public static byte[] MakeTransHead(string command, string address, int length, int dataType, int dataLength)
        {
            byte[] head = new byte[TransmitHeadLength_imm];
            byte[] data;

            // Command文字コード（2byte）、コマンド番号、アドレス長
            System.Text.Encoding.Default.GetBytes(command).CopyTo(head, 0);
            head[2] = (byte)AnalyzeReceiveCommand(command);
            head[3] = (byte)iAddressLength;

            // アドレス（8byte）16桁に揃える
            data = BitConverter.GetBytes(Convert.ToInt64(AddStringForeZero(address, 16), 16));
            ConvertEndian(data).CopyTo(head, 4);

            // データ長
            ConvertEndian(BitConverter.GetBytes((ushort)length)).CopyTo(head, 12);

            // データタイプ（14 は 0、15 に下位バイト）
            head[14] = 0;
            // Only the low byte of dataType is sent.
            head[15] = (byte)dataType;

            // ヘッダに続くデータの長さ
            ConvertEndian(BitConverter.GetBytes((ushort)dataLength)).CopyTo(head, 16);
            return head;
        }

        /// <summary>
        /// 送信するフレームを送信待ちに加える
        /// </summary>
        public static void SetTransmitRequest(byte[] frame)
        {
            // The queue is shared by UI handlers, SerialTransmit and the timer's clear, so every
            // access takes this lock.
            lock (TransmitQueue)
            {
                TransmitQueue.Enqueue(frame);
            }
        }

        public static int GetReceiveCommand()
        {
            return iReceiveCommandNo;
        }

        /// <summary>
        /// 受信コマンドを消す（受信フレームは残す）
        /// </summary>
        public static void ClearReceiveCommand()
        {
            // After clearing, SerialReceive may parse the next buffered frame on its next call.
            iReceiveCommandNo = -1;
        }

        public static SerialDataHeadrStrct GetReceiveStrctData()
        {
            return SerialReceiveHeadr;
        }

        public static int GetAddressType()
        {
            return iAddressLength;
        }
        #endregion

        #region シリアルポート
        private const string stSerialFile_imm = "__Serial_.debug";
        /// <summary>
        /// 受信したフレームを受け手が取るまで待つタイマー回数（取る受け手がいない応答もある）
        /// </summary>
        private const int iReceiveHoldCount_imm = 20;
        private static SerialPort serialPort = new SerialPort();
        /// <summary>
        /// Holds bytes received but not yet parsed; they carry over from one timer tick to the
        /// next.
        /// </summary>
        private static byte[] ReceiveBuffer = new byte[0];
        /// <summary>
        /// Counts ticks spent waiting while a parsed frame is unclaimed; it resets when a new frame
        /// is published.
        /// </summary>
        private static int iReceiveHold = 0;

        /// <summary>
        /// 開いているプロジェクトの __Debug_\__Serial_.debug（ポート、ボーレート、データビット、ストップビット、パリティ）で
        /// ポートを開く（DBMDownload と同じ読み方）。開けないとき false
        /// </summary>
        public static bool SerialPortOpen()
        {
            // An open port is reused without reading the settings file again.
            if (serialPort.IsOpen)
            {
                return true;
            }
            try
            {
                string[] line = File.ReadAllLines(stDebugPath + stSerialFile_imm, System.Text.Encoding.Default);
                serialPort.PortName = line[0].Trim();
                serialPort.BaudRate = int.Parse(line[1]);
                serialPort.DataBits = int.Parse(line[2]);
                // Only "2" selects two stop bits, and only "Odd" or "Even" select a parity; any
                // other text falls back to one stop bit and no parity.
                serialPort.StopBits = (line[3].Trim() == "2") ? StopBits.Two : StopBits.One;
                serialPort.Parity = (line[4].Trim() == "Odd") ? Parity.Odd : (line[4].Trim() == "Even") ? Parity.Even : Parity.None;
                serialPort.Handshake = Handshake.None;
                serialPort.Open();
                // Stale bytes on both sides and any half-received frame are discarded on each new
                // open.
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                ReceiveBuffer = new byte[0];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SerialPortClose()
        {
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }

        /// <summary>
        /// 送信待ちのフレームを順に送る
        /// </summary>
        public static void SerialTransmit()
        {
            lock (TransmitQueue)
            {
                // The whole queue is drained in one call, in the order the frames were queued.
                while (TransmitQueue.Count != 0)
                {
                    byte[] frame = TransmitQueue.Dequeue();
                    serialPort.Write(frame, 0, frame.Length);
                }
            }
        }

        /// <summary>
        /// 受信したバイトをためて、そろった 1 フレーム（18 バイト＋データ長）を SerialReceiveHeadr に入れ、
        /// その番号を iReceiveCommandNo に出す（アドレスとデータ長はホストの並び）。前のフレームが取られていなければ待つ。
        /// Mono では DataReceived が起きないのでタイマーから呼ぶ。フレームを出したとき true
        /// </summary>
        public static bool SerialReceive(ref SerialDataHeadrStrct headr)
        {
            int count = serialPort.BytesToRead;
            if (count > 0)
            {
                byte[] data = new byte[ReceiveBuffer.Length + count];
                ReceiveBuffer.CopyTo(data, 0);
                // Read may return fewer bytes than BytesToRead, so the array is trimmed to what
                // actually arrived.
                count = serialPort.Read(data, ReceiveBuffer.Length, count);
                Array.Resize(ref data, ReceiveBuffer.Length + count);
                ReceiveBuffer = data;
            }
            // Parsing waits for a full header, and also while an earlier frame is unclaimed. The
            // hold counter advances only on ticks with a full header; on the 20th such tick the
            // new frame replaces the old one.
            if (ReceiveBuffer.Length < TransmitHeadLength_imm
                || (iReceiveCommandNo != -1 && ++iReceiveHold < iReceiveHoldCount_imm))
            {
                return false;
            }
            byte[] length = new byte[2];
            Array.Copy(ReceiveBuffer, 16, length, 0, 2);
            // The following data length comes from bytes 16 and 17 in target order; a 37-byte
            // register reply makes a 55-byte frame.
            int frameLength = TransmitHeadLength_imm + BitConverter.ToUInt16(ConvertEndian(length), 0);
            // A partial frame stays in the buffer for a later tick, and the hold counter keeps the
            // value it already reached.
            if (ReceiveBuffer.Length < frameLength)
            {
                return false;
            }
            headr = NewSerialDataHeadr();
            Array.Copy(ReceiveBuffer, 0, headr.btCommand, 0, 2);
            headr.btCommandNo = ReceiveBuffer[2];
            headr.btAddressType = ReceiveBuffer[3];
            Array.Copy(ReceiveBuffer, 4, headr.btAddress, 0, 8);
            // The address bytes are turned to host order, while btLength and btDataType keep the
            // target order.
            headr.btAddress = ConvertEndian(headr.btAddress);
            Array.Copy(ReceiveBuffer, 12, headr.btLength, 0, 2);
            Array.Copy(ReceiveBuffer, 14, headr.btDataType, 0, 2);
            headr.btDataLength = ConvertEndian(length);
            headr.btVariableData = new byte[frameLength - TransmitHeadLength_imm];
            Array.Copy(ReceiveBuffer, TransmitHeadLength_imm, headr.btVariableData, 0, headr.btVariableData.Length);
            // The consumed bytes are removed, and the bytes of any following frame remain.
            ReceiveBuffer = ShiftBuffer(ReceiveBuffer, frameLength);

            SerialReceiveHeadr = headr;
            // A "mw" reply ends the pending memory write.
            if (headr.btCommandNo == AnalyzeReceiveCommand("mw"))
            {
                bmemoryWriteFlag = false;
            }
            // ウォッチのトレース・ウォッチブレークの送信の応答
            if (headr.btCommandNo == AnalyzeReceiveCommand("tw"))
            {
                TraceWatchRecStat = false;
            }
            if (headr.btCommandNo == AnalyzeReceiveCommand("wb"))
            {
                WatchBreakRecStat = false;
            }
            iReceiveHold = 0;
            // Publishing the number makes the frame visible to GetReceiveCommand readers and
            // blocks further parsing until it is cleared or has been held too long.
            iReceiveCommandNo = headr.btCommandNo;
            return true;
        }

        /// <summary>
        /// Returns the bytes that follow the first length bytes of data.
        /// </summary>
        private static byte[] ShiftBuffer(byte[] data, int length)
        {
            byte[] rest = new byte[data.Length - length];
            Array.Copy(data, length, rest, 0, rest.Length);
            return rest;
        }
        #endregion

        #region レジスタ
        /// <summary>
        /// RX の PSW の各フラグ
        /// </summary>
        public struct RXPswStrct
        {
            public byte PSW_IPL;
            public byte PSW_PM;
            public byte PSW_U;
            public byte PSW_I;
            public byte PSW_O;
            public byte PSW_S;
            public byte PSW_Z;
            public byte PSW_C;
        }

        /// <summary>
        /// レジスタ情報 "f0,名前,バイト数,現在値,前回値"（ref で渡すのでフィールド）
        /// </summary>
        public static ArrayList RegisterNmaeArray = new ArrayList();
        /// <summary>
        /// Raw register bytes in target order, read in sequence by MakeRXRegister using the sizes
        /// in RegisterNmaeArray.
        /// </summary>
        public static byte[] RegisterBuffer = new byte[0];
        public static RXPswStrct RX_PSW;
        public static byte bRegisterStatus = 0;
        public static bool bRegisterViewFlag = false;
        public static bool bRegusterRefreshReq = false;
        public static int iInputType = 0;

        [DllImport("user32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeepUser32(int uType);

        /// <summary>
        /// 警告音を鳴らす（user32 の無い環境では System.Media の警告音）
        /// </summary>
        public static bool MessageBeep(int uType)
        {
            // On runtimes without user32.dll the call throws DllNotFoundException or
            // EntryPointNotFoundException; the system exclamation sound is then played and true is
            // returned.
            try
            {
                return MessageBeepUser32(uType);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                System.Media.SystemSounds.Exclamation.Play();
                return true;
            }
        }

        public static void SaveRegisterNmaeInfo(ArrayList registerArray)
        {
            RegisterNmaeArray = registerArray;
        }

        /// <summary>
        /// 受信したレジスタの並び（ターゲットの並び）をそのまま保存
        /// </summary>
        public static void SaveBuffer2Registr(byte[] data)
        {
            // A copy is kept so later changes to the caller's array do not alter the saved
            // registers.
            RegisterBuffer = (byte[])data.Clone();
        }

        /// <summary>
        /// 受信したレジスタ値（ターゲットの並び）を上位バイトからの表示の並びにする
        /// </summary>
        public static void DataFransformation(ref byte[] data)
        {
            // Any data endian value other than stBigEndian_imm is passed through
            // LittleEndianConvert.
            if (stDataEndianType.CompareTo(stBigEndian_imm) != 0)
            {
                data = LittleEndianConvert(data);
            }
        }

        /// <summary>
        /// 保存したレジスタの並びから RX のレジスタ表示文字列（4 個ずつ改行、最後に PSW の各フラグ）を作り、RX_PSW を更新する
        /// </summary>
        public static void MakeRXRegister(ref string text)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int pos = 0;
            for (int i = 0; i < RegisterNmaeArray.Count; i++)
            {
                string[] item = RegisterNmaeArray[i].ToString().Split(',');
                // Each entry takes item[2] bytes from RegisterBuffer in list order; the loop stops
                // at the first register that would run past the end of the buffer.
                int size = int.Parse(item[2]);
                if (pos + size > RegisterBuffer.Length)
                {
                    break;
                }
                byte[] value = new byte[size];
                Array.Copy(RegisterBuffer, pos, value, 0, size);
                pos += size;
                DataFransformation(ref value);
                string hex = BitConverter.ToString(value).Replace("-", string.Empty);
                // A line break follows every fourth register (i % 4 == 3), and a space follows the
                // others.
                sb.Append(item[1] + "=" + hex + ((i % 4 == 3) ? "\r\n" : " "));
                if (item[1].ToUpper() == "PSW")
                {
                    // PSW bits: IPL is 24–27, PM 20, U 17, I 16, O 3, S 2, Z 1, C 0. So 0x00030001
                    // gives U=1, I=1, C=1 and IPL=0. A value wider than 8 hex digits throws
                    // OverflowException.
                    uint psw = Convert.ToUInt32(hex, 16);
                    RX_PSW.PSW_IPL = (byte)((psw >> 24) & 0x0f);
                    RX_PSW.PSW_PM = (byte)((psw >> 20) & 1);
                    RX_PSW.PSW_U = (byte)((psw >> 17) & 1);
                    RX_PSW.PSW_I = (byte)((psw >> 16) & 1);
                    RX_PSW.PSW_O = (byte)((psw >> 3) & 1);
                    RX_PSW.PSW_S = (byte)((psw >> 2) & 1);
                    RX_PSW.PSW_Z = (byte)((psw >> 1) & 1);
                    RX_PSW.PSW_C = (byte)(psw & 1);
                }
            }
            // When this call found no PSW entry, RX_PSW keeps the values from the previous call.
            sb.Append("\r\nIPL=" + RX_PSW.PSW_IPL + " PM=" + RX_PSW.PSW_PM + " U=" + RX_PSW.PSW_U + " I=" + RX_PSW.PSW_I
                + " O=" + RX_PSW.PSW_O + " S=" + RX_PSW.PSW_S + " Z=" + RX_PSW.PSW_Z + " C=" + RX_PSW.PSW_C + "\r\n");
            text = sb.ToString();
        }

        /// <summary>
        /// 入力された 16 進の値を size バイト×count の値（上位バイトから）にする。16 進でないか大きすぎるとき false
        /// </summary>
        public static bool MakeWatchChangData(string data, int dataType, int size, int count, ref byte[] bytes)
        {
            data = data.Trim();
            // A 0x or 0X prefix is removed before the digits are checked.
            if (data.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                data = data.Substring(2);
            }
            // The digits must be non-empty, at most size*count*2 long, and unchanged by
            // CheckHexKeyData; for size 2 and count 1 at most 4 digits are accepted.
            if (data.Length == 0 || data.Length > size * count * 2 || CheckHexKeyData(data) != data)
            {
                return false;
            }
            // The digits are widened to the full size*count*2 width before conversion, so "1A"
            // with size 2 becomes "001A", giving bytes 00 1A.
            bytes = HexStringToByteArray(AddStringForeZero(data, size * count * 2));
            return true;
        }
        #endregion
    }
}
