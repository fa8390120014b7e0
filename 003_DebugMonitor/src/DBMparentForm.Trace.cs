/*
 * Runs the target one instruction at a time and records the steps between the trace ON and OFF
 * addresses. TraceRunStart sends the first "ss" request. Each step response then reaches
 * TraceStep, which appends the frame while recording, finds the next instruction with
 * Array.BinarySearch in BinSearchMnemoAddress and sends the next "ss". The chain ends at a
 * breakpoint, at the end of that table or on a stop request. The static flags carry state from one
 * response to the next, and only TraceRunStart sets the ON and OFF addresses.
 */
using System;
using System.IO;

namespace DebugMonitor
{
    /// <summary>
    /// インタープリター実行のトレース: トレース区間があれば 1 命令ずつ "ss" で実行させ、
    /// ON の位置から OFF の位置までの各ステップの応答（アドレス＝PC、データ＝37 バイトのレジスタ＋
    /// トレース変数の [アドレス][値] ＋未使用 4 バイト）を __Traceview_.info に書く
    /// </summary>
    public partial class DBMparentForm
    {
        /// <summary>
        /// 1 ステップ実行中
        /// </summary>
        private static bool bTraceRun = false;
        /// <summary>
        /// 今のステップが最初（実行を始めたアドレス。そこのブレークでは止めない）
        /// </summary>
        private static bool bTraceFirstStep = false;
        /// <summary>
        /// ON の位置を通ってから OFF の位置を通るまで（記録中）
        /// </summary>
        private static bool bTraceRecord = false;
        private static ulong ulTraceOnAddress = 0;
        private static ulong ulTraceOffAddress = 0;

        /// <summary>
        /// インタープリター実行でトレース区間が登録されていれば、address から 1 ステップずつの実行を始めて true。
        /// 区間の外から始める実行はトレースデータを新しくする（区間の中で止まった後の実行は続けて書く）
        /// </summary>
        private bool TraceRunStart(string address)
        {
            // In any other run mode, or when the trace section status is not 2, it returns false
            // and this run is not handled here.
            if (byTargetRunMode != 0 || iTraceOnOffStatus != 2)
            {
                return false;
            }
            if (BinSearchMnemoAddress.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("命令のアドレスが有りません。\n情報収集を実行して下さい。", "Debug Monitor",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                // Returns true after the warning, so the run counts as handled although nothing is
                // sent.
                return true;
            }
            ulTraceOnAddress = Convert.ToUInt64(strctTextA2L[iTraceONInfo].stAddrerss, 16);
            ulTraceOffAddress = Convert.ToUInt64(strctTextA2L[iTraceOFFInfo].stAddrerss, 16);
            // Recording carries over only when it was already on and the start address lies within
            // ON..OFF inclusive; e.g. with ON 1000 and OFF 1040, resuming at 1020 keeps appending,
            // while starting at 2000 deletes the file.
            bTraceRecord = bTraceRecord && Convert.ToUInt64(address, 16) >= ulTraceOnAddress && Convert.ToUInt64(address, 16) <= ulTraceOffAddress;
            if (!bTraceRecord)
            {
                File.Delete(stDebugPath + stTraceViewFile_imm);
            }
            SetTransmitRequest(MakeTransHead("ss", address, 0, 0, 0));
            bTraceRun = true;
            // Lets the first response skip the breakpoint check, so a run that starts on a
            // breakpoint can step off it.
            bTraceFirstStep = true;
            bCompelStopRun = false;
            bTargetRunStatus = true;
            LogWrite("トレース実行 " + address + "\r\n");
            return true;
        }

        /// <summary>
        /// 1 ステップの応答: 区間の中なら記録し、ブレーク（有効なブレークポイント）かプログラムの終わりなら停止を表示、
        /// そうでなければ次の命令のアドレスへ進める。停止要求中は進めない（st の応答が停止を報告する）
        /// </summary>
        private void TraceStep(SerialDataHeadrStrct headr)
        {
            ulong pc = BitConverter.ToUInt64(headr.btAddress, 0);
            if (pc == ulTraceOnAddress)
            {
                // ON is set before the write and OFF is cleared after it, so the ON step and the
                // OFF step are both recorded.
                bTraceRecord = true;
            }
            if (bTraceRecord)
            {
                WriteTraceRecord(headr);
            }
            if (pc == ulTraceOffAddress)
            {
                bTraceRecord = false;
            }
            bool first = bTraceFirstStep;
            bTraceFirstStep = false;
            // A stop request ends the chain here without sending another step.
            if (!bTraceRun || bCompelStopRun)
            {
                bTraceRun = false;
                return;
            }
            int index = Array.BinarySearch(BinSearchMnemoAddress, pc);
            // An exact hit moves to the next slot, and a miss gives ~index, the first larger
            // address; e.g. with table {100,104,108}, pc 104 gives 108, and pc 106 (result -3)
            // also gives 108.
            index = (index < 0) ? ~index : index + 1;
            // When pc is at or past the last instruction, index equals Length and the run stops
            // with a break report.
            if ((!first && IsBreakAddress(pc)) || index >= BinSearchMnemoAddress.Length)
            {
                bTraceRun = false;
                BreakReport(headr);
                return;
            }
            SetTransmitRequest(MakeTransHead("ss", BinSearchMnemoAddress[index].ToString("X"), 0, 0, 0));
        }

        /// <summary>
        /// ダイアログで選んだファイル名を、プロジェクトフォルダの下ならソースツリー・行情報のモジュール名と同じ \ 区切りにする
        /// （Mono のダイアログは / で返す）。それ以外はそのまま
        /// </summary>
        public static string ToA2LModuleName(string fileName)
        {
            // Compares in / form and is case-sensitive; e.g. stTargetPath C:\proj\ with fileName
            // C:/proj/src/a.c gives C:\proj\src\a.c.
            string target = stTargetPath.Replace('\\', '/');
            if (target != "" && fileName.StartsWith(target))
            {
                return stTargetPath + fileName.Substring(target.Length).Replace('/', '\\');
            }
            return fileName;
        }

        /// <summary>
        /// address に有効なブレークポイントがあれば true
        /// </summary>
        private static bool IsBreakAddress(ulong address)
        {
            foreach (BreakStrct entry in strctPorgBreak)
            {
                // Scans the whole table, unused default slots included; entries with an empty
                // address are skipped before parsing.
                if (entry.bStat && !string.IsNullOrEmpty(entry.stAddrerss) && Convert.ToUInt64(entry.stAddrerss, 16) == address)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 受信フレームを送受信の並び（アドレスとデータ長をターゲットの並びに戻す）でトレースデータの終わりに書く
        /// </summary>
        private static void WriteTraceRecord(SerialDataHeadrStrct headr)
        {
            // Append creates the file when it does not exist.
            using (FileStream fs = new FileStream(stDebugPath + stTraceViewFile_imm, FileMode.Append, FileAccess.Write))
            {
                // Header fields are written with the fixed sizes 2,1,1,8,2,2,2 (18 bytes),
                // followed by all of the variable data.
                fs.Write(headr.btCommand, 0, 2);
                fs.WriteByte(headr.btCommandNo);
                fs.WriteByte(headr.btAddressType);
                fs.Write(ConvertEndian(headr.btAddress), 0, 8);
                fs.Write(headr.btLength, 0, 2);
                fs.Write(headr.btDataType, 0, 2);
                fs.Write(ConvertEndian(headr.btDataLength), 0, 2);
                fs.Write(headr.btVariableData, 0, headr.btVariableData.Length);
            }
        }
    }
}
