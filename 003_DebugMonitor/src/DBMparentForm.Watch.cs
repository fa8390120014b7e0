/*
 * Holds the static state shared by the variable watch forms and builds per-variable detail files
 * from the label table. Watch rows and their hex values sit in parallel lists, and the
 * value-change dialog exchanges its row, value and result through the strWatchLabelInfo group of
 * fields. GetLabelIndex and GetLabelAddress find a label by address or by name. MakeDetailFile
 * writes one name.detail file for each entry of strctLabelA2L. The watch menu opens WatchForm only
 * when that table is loaded.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// 変数ウォッチ（WatchForm・WatchChangeValueForm）の情報
    /// </summary>
    public partial class DBMparentForm
    {
        #region 変数ウォッチ
        /// <summary>
        /// ウォッチの行（14 項目: 名前, アドレス, ラベル番号, 表示形式, トレース, 印, 名前, 値, アドレス, 型名, バイト数, ビット数, ビット位置, 親の中の位置）
        /// </summary>
        public static ArrayList viewLabelArray = new ArrayList();
        /// <summary>
        /// 行の値（16 進文字列、viewLabelArray と同じ並び）
        /// </summary>
        public static ArrayList BaselValueArray = new ArrayList();
        /// <summary>
        /// "名前,アドレス" → "登録数,ラベル番号,登録番号"
        /// </summary>
        public static Hashtable WatchLabelTable = new Hashtable();
        public static bool bWatchFormViewStat = false;
        public static string strWatchFormViewPoint = "0, 0, -1, -1";
        /// <summary>
        /// 停止したので全ウォッチを読み直す（WatchForm が読み終えて消す）
        /// </summary>
        public static bool bWatchRefreshReq = false;
        /// <summary>
        /// "tw" を送って応答を待っている間 true（受信で消す）
        /// </summary>
        public static bool TraceWatchRecStat = false;
        public static bool bVariableChangeState = false;
        public static bool WatchChangeStat = false;
        /// <summary>
        /// 値変更の入出力: 行、値（OK で新しい値）、初めの文字列、OK なら true
        /// </summary>
        public static string strWatchLabelInfo = "";
        public static byte[] byteWatchLabelValue = new byte[0];
        public static string strWatchChangeValue = "";
        public static bool WatchChangeFlag = false;
        public static int iMemberBitCount = -1;
        public static int iBitStartPos = -1;
        public static Color SystemActiveColor = Color.Wheat;
        public static Color SystemNonActiveColor = SystemColors.Control;

        /// <summary>
        /// アドレスが一致するデータラベルの索引。無ければ -1
        /// </summary>
        public static int GetLabelIndex(string hexAddress)
        {
            ulong[] address = null;
            AddressConvertNumericalValue(ref address);
            // GetTraceWatchIndex searches the numeric address array that
            // AddressConvertNumericalValue fills through ref.
            return GetTraceWatchIndex(hexAddress, address);
        }

        /// <summary>
        /// 変数名（先頭の _ なし）のアドレスとラベルの索引。無ければ "" と -1
        /// </summary>
        public static void GetLabelAddress(string name, ref string hexAddress, ref int index)
        {
            // Set first, so a name with no match leaves "" and -1.
            hexAddress = "";
            index = -1;
            for (int i = 0; i < strctLabelA2L.Length; i++)
            {
                // Drops the first character of the label, and the first matching entry wins.
                if (strctLabelA2L[i].stLabel.Substring(1) == name)
                {
                    hexAddress = strctLabelA2L[i].stAddrerss;
                    index = i;
                    return;
                }
            }
        }

        /// <summary>
        /// 行の値の表示文字列（viewType 0 文字, 1 10進, 2 16進, 3 2進）
        /// </summary>
        public static string EditWatchValue(int dataType, int length, byte[] value, int viewType)
        {
            string text = "";
            MakeViewValue(viewType, dataType, length, value, ref text);
            return text;
        }

        /// <summary>
        /// 変数ごとの詳細（名前.detail）を書く。1 行目は変数そのもの、続いて要素またはメンバ
        /// "名前,型,位置,バイト数,要素数,アドレス,ビット幅,ビット開始,変数の中の位置"（ビットでないとき幅と開始は -1）。
        /// 構造体・共用体のメンバは 名前.struni.txt（名前,型,位置,要素バイト数,全バイト数,位置,ビット幅,ビット開始）から
        /// </summary>
        public static void MakeDetailFile()
        {
            foreach (LabelA2LStrct label in strctLabelA2L)
            {
                string name = label.stLabel.Substring(1);
                ulong address = Convert.ToUInt64(label.stAddrerss, 16);
                // 要素数は次元の積（"[3][4]" は 12）
                int count = 1;
                // Replace and Split turn "[3][4]" into "", "3 " and "4 "; blank pieces are
                // skipped, so a label with no dimensions keeps count 1.
                foreach (string dim in label.stArrangement.Replace(']', ' ').Split('['))
                {
                    if (dim.Trim() != "") count *= int.Parse(dim.Trim());
                }
                ArrayList detail = new ArrayList();
                // The first line covers the whole variable at offset 0, with both bit fields -1.
                detail.Add(DetailEntry(name, label.iDataType, 0, label.iLength, count, address, "-1", "-1", 0));
                if (label.iDataType == 10 || label.iDataType == 11)
                {
                    string struni = stDebugPath + name + ".struni.txt";
                    // Without a struni file, only the first line is written.
                    string[] member = File.Exists(struni) ? File.ReadAllLines(struni, System.Text.Encoding.Default) : new string[0];
                    foreach (string line in member)
                    {
                        // TrimStart removes a byte-order mark on the first line, and lines with
                        // fewer than 8 fields are skipped.
                        string[] item = line.TrimStart('\uFEFF').Split(',');
                        if (item.Length < 8) continue;
                        // A member's count is total divided by element size, e.g. 12/4 = 3, or 1
                        // when the element size is 0; its address is the variable address plus
                        // item[5].
                        int total = int.Parse(item[4]);
                        int offset = int.Parse(item[5]);
                        int element = int.Parse(item[3]);
                        detail.Add(DetailEntry(item[0], int.Parse(item[1]), int.Parse(item[2]), total,
                            (element > 0) ? total / element : 1, address + (ulong)offset, item[6], item[7], offset));
                    }
                }
                else
                {
                    // 配列は要素ごと、それ以外は変数そのもの
                    string[] element = MakeElementNo(label.stArrangement.Replace(']', ' ').Split('['), name, label.iDataType, count);
                    // Each element gets an equal share; e.g. iLength 24 over 12 elements gives 2
                    // bytes, so element 5 sits at offset 10.
                    int size = label.iLength / element.Length;
                    for (int i = 0; i < element.Length; i++)
                    {
                        // A single entry keeps the full count, and split elements each count 1.
                        detail.Add(DetailEntry(element[i], label.iDataType, 0, size, (element.Length == 1) ? count : 1,
                            address + (ulong)(i * size), "-1", "-1", i * size));
                    }
                }
                // Written in the system default encoding, replacing any earlier file of the same
                // name.
                File.WriteAllLines(stDebugPath + name + ".detail", (string[])detail.ToArray(typeof(string)), System.Text.Encoding.Default);
            }
        }

        private static string DetailEntry(string name, int dataType, int place, int size, int count, ulong address, string bitSize, string bitStart, int offset)
        {
            // The address goes to DecimalToHex with a width of iAddressLength << 1, and the bit
            // strings are trimmed.
            return name + "," + dataType + "," + place + "," + size + "," + count + ","
                + DecimalToHex(address, iAddressLength << 1) + "," + bitSize.Trim() + "," + bitStart.Trim() + "," + offset;
        }
        #endregion

        private void menuItemWatch_Click(object sender, EventArgs e)
        {
            // 変数の一覧はラベル表（情報収集で読む）から作る
            if (strctLabelA2L.Length == 0)
            {
                // Returns before any form is created.
                MessageBox.Show("ラベル情報が有りません。\n情報収集をして下さい。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            WatchForm form = new WatchForm();
            // Mono は子フォームの MenuStrip を親のメニューに統合する（.NET は MainMenuStrip だけ）。ウォッチの操作欄は子に残す
            foreach (Control control in form.Controls)
            {
                if (control is MenuStrip)
                {
                    ((MenuStrip)control).AllowMerge = false;
                }
            }
            // ShowChild brings an already open watch form to the front and disposes this new one.
            ShowChild(form);
        }
    }
}
