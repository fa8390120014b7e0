/*
 * Drives the target from the host. Download converts the project's S-record file into Mnemonic.bin
 * and hands the transfer to the external DBMDownload.exe, closing the serial port while it runs.
 * Run resends the break table and queues a "go" frame; Stop queues "st" and starts a timeout
 * counter. serialTimer_Tick is the polling loop: while the download process lives it only waits
 * for it to exit, otherwise it sends queued frames, parses a received frame and dispatches go, st
 * and ss replies. downloadProcess, bTargetRunStatus and iStopWaitCount keep these actions from
 * overlapping.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// ダウンロード（DBMDownload.exe）とターゲットの実行・停止
    /// </summary>
    public partial class DBMparentForm
    {
        private const string stMnemonicFile_imm = "Mnemonic.bin";
        private const string stDownLoadInfo_imm = "downloadinfo_DOWN_";
        private const string stDownLoadExe_imm = "DBMDownload.exe";
        /// <summary>
        /// Mnemonic.bin の 1 レコードの最大バイト数
        /// </summary>
        private const int iMnemonicRecordMax_imm = 256;
        /// <summary>
        /// 停止要求から停止報告を待つタイマー回数
        /// </summary>
        private const int iStopTimeOut_imm = 300;

        /// <summary>
        /// 0 未転送, 1 転送中, 2 転送終了, 3 中断
        /// </summary>
        public static int iDownloadStat = 0;
        /// <summary>
        /// This is non-null while DBMDownload.exe runs; Download, Run and serial polling all hold
        /// back until DownloadEnd clears it.
        /// </summary>
        private static Process downloadProcess = null;
        /// <summary>
        /// -1 means no stop request is pending; any other value is the number of ticks waited so
        /// far.
        /// </summary>
        private static int iStopWaitCount = -1;

        #region ダウンロード
        /// <summary>
        /// プロジェクトの .mot から Mnemonic.bin を作り、DBMDownload.exe でターゲットへ転送する
        /// </summary>
        private void menuItemDownload_Click(object sender, EventArgs e)
        {
            if (stDebugPath == "" || downloadProcess != null || bTargetRunStatus)
            {
                return;
            }
            // The .mot name is the target file name up to its first '.', so "app.abs" gives
            // "app.mot" and "my.app.abs" gives "my.mot".
            string motFile = stTargetPath + stTargetFileName.Split('.')[0] + ".mot";
            if (!File.Exists(motFile))
            {
                MessageBox.Show(motFile + "が在りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The S7/S8/S9 entry address becomes the continue address, so the first Run after a
            // download starts there.
            stContinuAddress = MakeMnemonicFile(motFile, stDebugPath + stMnemonicFile_imm);

            // ダウンロード中は DBMDownload がポートを使う
            SerialPortClose();
            // Removing the old result file keeps DownloadEnd from reading an "end" left by a
            // previous transfer.
            File.Delete(stDebugPath + stDownLoadInfo_imm);
            string stack = "0";
            try
            {
                GetLinkerScriptAddres();
                foreach (string line in File.ReadAllLines(LinkerScriptName(), System.Text.Encoding.Default))
                {
                    // The first linker script line containing both "userstack" and "ORIGIN ="
                    // supplies the stack address; a missing script leaves "0".
                    if (line.Contains("userstack") && line.Contains("ORIGIN ="))
                    {
                        stack = GetOrigin(line);
                        break;
                    }
                }
            }
            catch (IOException) { }
            string vector = (stVectorAddress == "") ? "0" : stVectorAddress;
            // The arguments are, in order: the quoted project path, two zeros, the vector address,
            // the stack address, the MCU type number, the model number and a final zero.
            string args = "\"" + projectName + "\" 0 0 " + vector + " " + stack + " "
                + MCUno[0].ToString() + " " + MCUno[1].ToString() + " 0";
            downloadProcess = Process.Start(new ProcessStartInfo(Path.Combine(Application.StartupPath, stDownLoadExe_imm), args) { UseShellExecute = false });
            iDownloadStat = 1;
            LogWrite("ダウンロード開始 " + motFile + "\r\n");
        }

        /// <summary>
        /// DBMDownload の終了後に結果（end / can）を読む
        /// </summary>
        private void DownloadEnd()
        {
            // Clearing downloadProcess lets the next tick go back to normal serial handling.
            downloadProcess.Dispose();
            downloadProcess = null;
            string result = "";
            if (File.Exists(stDebugPath + stDownLoadInfo_imm))
            {
                // The BOM, line ends and spaces are trimmed. A missing file gives "", so the
                // transfer counts as interrupted.
                result = File.ReadAllText(stDebugPath + stDownLoadInfo_imm).Trim('\uFEFF', '\r', '\n', ' ');
            }
            if (result == "end")
            {
                iDownloadStat = 2;
                // ソース行とアドレスの表を転送したプログラムのものにする
                GetTextA2L();
                LogWrite("ダウンロード終了\r\n");
            }
            else
            {
                iDownloadStat = 3;
                LogWrite("ダウンロード中断\r\n");
            }
        }

        /// <summary>
        /// S レコード（S1/S2/S3）のデータを [アドレス u32][長さ i32][データ]（リトルエンディアン）のレコードにして書く。
        /// 続いているアドレスは 1 レコードにまとめる。戻り値は S7/S8/S9 の開始アドレス（16 進）
        /// </summary>
        public static string MakeMnemonicFile(string motFile, string binFile)
        {
            // The entry address is returned once the whole file has been read.
            string entry = "";
            // next holds the address just past the bytes buffered in record, and is -1 before any
            // data line.
            long next = -1;
            MemoryStream record = new MemoryStream();
            using (BinaryWriter write = new BinaryWriter(File.Create(binFile)))
            {
                foreach (string line in File.ReadAllLines(motFile))
                {
                    if (line.Length < 4 || line[0] != 'S') continue;
                    // The type digit gives the address size: S1, S2 and S3 map to 2, 3 and 4
                    // bytes, and S7, S8 and S9 to 4, 3 and 2. S0, S4 to S6 and non-digits give 0
                    // and are skipped.
                    int addressLength = "0123456789".IndexOf(line[1]);
                    addressLength = (addressLength >= 1 && addressLength <= 3) ? addressLength + 1 : (addressLength >= 7 ? 11 - addressLength : 0);
                    if (addressLength == 0) continue;
                    // The count byte covers address, payload and checksum, so for an "S113..."
                    // line data holds 19 bytes: 2 address, 16 payload and 1 checksum.
                    byte[] data = HexStringToByteArray(line.Substring(4, Convert.ToInt32(line.Substring(2, 2), 16) * 2));
                    long address = Convert.ToInt64(line.Substring(4, addressLength * 2), 16);
                    // Start-address records only set the returned entry, in lowercase hex without
                    // leading zeros; an S9 record with address 0x1000 gives "1000".
                    if (line[1] >= '7')
                    {
                        entry = address.ToString("x");
                        continue;
                    }
                    // A new record starts when the address does not continue the run or the run
                    // would pass 256 bytes. At the first data line record is empty, so
                    // WriteMnemonicRecord writes nothing.
                    if (address != next || record.Length + data.Length - addressLength - 1 > iMnemonicRecordMax_imm)
                    {
                        // The run starts at next minus its length, since next points just past its
                        // end: next 0x1020 with 32 buffered bytes starts at 0x1000.
                        WriteMnemonicRecord(write, next - record.Length, record);
                    }
                    // Only the payload is kept; the address bytes and the trailing checksum are
                    // skipped.
                    record.Write(data, addressLength, data.Length - addressLength - 1);
                    next = address + data.Length - addressLength - 1;
                }
                // This flushes the last run after every line has been read.
                WriteMnemonicRecord(write, next - record.Length, record);
            }
            return entry;
        }

        /// <summary>
        /// BinaryWriter writes little-endian. The uint cast cuts the address to 32 bits, and
        /// SetLength(0) empties the stream for the next run.
        /// </summary>
        private static void WriteMnemonicRecord(BinaryWriter write, long address, MemoryStream record)
        {
            if (record.Length != 0)
            {
                write.Write((uint)address);
                write.Write((int)record.Length);
                write.Write(record.ToArray());
                record.SetLength(0);
            }
        }
        #endregion

        #region 実行・停止
        /// <summary>
        /// 停止位置（最初はプログラムの開始アドレス）から実行する。ターゲットはブレークポイントで停止を報告する
        /// </summary>
        private void menuItemRun_Click(object sender, EventArgs e)
        {
            // Run does nothing while the target is running, while a download is active or when
            // there is no debug folder.
            if (bTargetRunStatus || downloadProcess != null || stDebugPath == "")
            {
                return;
            }
            if (!SerialPortOpen())
            {
                MessageBox.Show("シリアルポートが使用出来ません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // ターゲットのブレーク表を送り直す（ポートが使えない間の設定も届くように）
            SetTransmitRequest(MakeTransHead("bc", "FFFFFFFFFFFFFFFF", 0, 0, 0));
            for (int i = 0; i < strctPorgBreak.Length; i++)
            {
                if (!string.IsNullOrEmpty(strctPorgBreak[i].stAddrerss))
                {
                    BreakDataTransmit(i, "bs");
                }
            }
            // An all-F address is sent when no entry address is known.
            string address = (stContinuAddress == "") ? "FFFFFFFFFFFFFFFF" : stContinuAddress;
            // インタープリター実行でトレース区間があれば 1 ステップずつ実行する（DBMparentForm.Trace.cs）
            if (TraceRunStart(address))
            {
                return;
            }
            // The go frame carries two data bytes after the 18-byte header: the run mode, then the
            // internal interrupt mode.
            byte[] head = MakeTransHead("go", address, 0, 0, 2);
            byte[] frame = new byte[head.Length + 2];
            head.CopyTo(frame, 0);
            frame[head.Length] = byTargetRunMode;
            frame[head.Length + 1] = byInternalInterruptMode;
            SetTransmitRequest(frame);
            bCompelStopRun = false;
            // The target counts as running from here until BreakReport or StopTimeOut clears the
            // flag.
            bTargetRunStatus = true;
            LogWrite("実行 " + address + "\r\n");
        }

        /// <summary>
        /// ブレーク表の index 番目を送る。"bs" はヘッダ（アドレス, 0, 型, 5）＋通過回数 u16＋発生回数 u16（ターゲットの並び）＋有効 1/無効 0、
        /// ほかのコマンドはヘッダだけ
        /// </summary>
        public static void BreakDataTransmit(int index, string command)
        {
            BreakStrct entry = strctPorgBreak[index];
            // Commands other than "bs" send the header alone, with data length 0.
            if (command != "bs")
            {
                SetTransmitRequest(MakeTransHead(command, entry.stAddrerss, 0, entry.iDataType, 0));
                return;
            }
            byte[] head = MakeTransHead(command, entry.stAddrerss, 0, entry.iDataType, 5);
            // The data bytes follow the header: offsets 18 and 19 hold the hit count, 20 and 21
            // the occurrence count, 22 the enable flag. Each count passes through ConvertEndian
            // like the header fields.
            byte[] frame = new byte[head.Length + 5];
            head.CopyTo(frame, 0);
            ConvertEndian(BitConverter.GetBytes(entry.uiHitCount)).CopyTo(frame, head.Length);
            ConvertEndian(BitConverter.GetBytes(entry.uiBreakOccurrence)).CopyTo(frame, head.Length + 2);
            frame[head.Length + 4] = (byte)(entry.bStat ? 1 : 0);
            SetTransmitRequest(frame);
        }

        /// <summary>
        /// 実行中のターゲットを止める
        /// </summary>
        private void menuItemStop_Click(object sender, EventArgs e)
        {
            // Stop is ignored when the target is not running or a stop reply is already awaited.
            if (!bTargetRunStatus || iStopWaitCount != -1)
            {
                return;
            }
            bCompelStopRun = true;
            SetTransmitRequest(MakeTransHead("st", "FFFFFFFFFFFFFFFF", 0, 0, 0));
            // StopTimeOut counts up from here until a go or st reply resets the counter to -1.
            iStopWaitCount = 0;
        }

        /// <summary>
        /// 停止報告（go / st の応答: アドレス＝停止アドレス、データ＝37 バイトのレジスタ）を表示する
        /// </summary>
        private void BreakReport(SerialDataHeadrStrct headr)
        {
            iStopWaitCount = -1;
            bTargetRunStatus = false;
            InstComponent inst = new InstComponent();
            // Full H8 decoding needs at least 37 register bytes and a true result from
            // H8_RunCommandOP; in every other case only the PC is logged.
            if (MCUno[0] == H8S && headr.btVariableData.Length >= 37
                && inst.H8_RunCommandOP(headr.btAddress, headr.btVariableData, bSourceCodeTyep))
            {
                LogWrite(stBreakReg);
                ShowBreakSource();
            }
            else
            {
                // The PC is printed with twice the address length in hex digits, so 8 digits for
                // 4-byte addresses.
                LogWrite("停止 PC=" + DecimalToHex(BitConverter.ToUInt64(headr.btAddress, 0), iAddressLength << 1) + "\r\n");
            }
            bCompelStopRun = false;
            // The register and watch views are flagged for refresh after every stop report.
            bRegusterRefreshReq = true;
            bWatchRefreshReq = true;
            // 停止のブザー（デバッグ環境の設定）
            if (iBeep == 1)
            {
                MessageBeep(0);
            }
        }

        /// <summary>
        /// 停止したソースが表示されていなければソースリストを開く（開くとカーソルを置く）
        /// </summary>
        private void ShowBreakSource()
        {
            SourceListForm.ShowSourceView(this, stBreakSourceFileName);
        }

        /// <summary>
        /// 停止要求の応答待ち
        /// </summary>
        private void StopTimeOut()
        {
            // The counter rises by one per tick. Starting from 0, the 301st tick after the stop
            // request gives up and clears the run state.
            if (iStopWaitCount != -1 && ++iStopWaitCount > iStopTimeOut_imm)
            {
                iStopWaitCount = -1;
                bTargetRunStatus = false;
                bCompelStopRun = false;
                MessageBox.Show("ターゲットからの応答が有りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// シリアルの送受信（Mono では DataReceived が起きないので、このタイマーで読む）とダウンロード・停止の待ち
        /// </summary>
        private void serialTimer_Tick(object sender, EventArgs e)
        {
            // While DBMDownload.exe runs the port is in its hands, so the tick only checks whether
            // it has exited.
            if (downloadProcess != null)
            {
                if (downloadProcess.HasExited)
                {
                    DownloadEnd();
                }
                return;
            }
            if (TransmitQueue.Count != 0 && !SerialPortOpen())
            {
                // ポートが使えない間の送信要求は捨てる（実行の前にブレークを送り直す）
                lock (TransmitQueue)
                {
                    TransmitQueue.Clear();
                }
            }
            // SerialPortOpen is tried only when frames are queued. With an empty queue and a
            // closed port, the tick returns here and StopTimeOut is not reached.
            if (!serialPort.IsOpen)
            {
                return;
            }
            SerialDataHeadrStrct headr = new SerialDataHeadrStrct();
            // Queued frames are sent before this tick's reply is read.
            SerialTransmit();
            if (SerialReceive(ref headr)
                && (headr.btCommandNo == AnalyzeReceiveCommand("go") || headr.btCommandNo == AnalyzeReceiveCommand("st")))
            {
                // Resetting iReceiveCommandNo frees the slot, so the next frame is not held back
                // for another reader.
                iReceiveCommandNo = -1;
                BreakReport(headr);
            }
            else if (headr.btCommandNo == AnalyzeReceiveCommand("ss"))
            {
                iReceiveCommandNo = -1;
                TraceStep(headr);
            }
            StopTimeOut();
        }

        private static void LogWrite(string log)
        {
            // The log window is found by form name; messages are dropped when it is not open.
            LoggingForm logForm = (LoggingForm)Application.OpenForms["LoggingForm"];
            if (logForm != null)
            {
                logForm.LogView(log);
            }
        }
    }
}
