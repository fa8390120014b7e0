/*
 * Converts between hex text, ASCII hex digit bytes, bit strings and byte arrays, and handles byte
 * order, addresses, file line reading, comment stripping and array element names for the debug
 * monitor. A typical value path turns ASCII hex digits into bytes with AsciiNumericBytesToBin,
 * reverses them in NumericBytesToBin so the low byte comes first, and then passes them through
 * ConvertEndian, which reverses them again only when the form's stDataEndianType is "BIG". The
 * conversions are static and keep no state of their own; ConvertEndian reads the class's endian
 * setting, and GetElementByte and GetDataType read its type tables.
 */
using System;
using System.IO;
using System.Text;

namespace DebugMonitor
{
    /// <summary>
    /// 共通の変換処理（16進・10進、エンディアン、アドレス、文字列）
    /// </summary>
    public partial class DBMparentForm
    {
        private const string stBigEndian_imm = "BIG";

        /// <summary>
        /// 数値を 16 進文字列（大文字）にし、digits 桁まで前に 0 を付ける（切り詰めない）
        /// </summary>
        public static string DecimalToHex(ulong value, int digits)
        {
            // "X" gives uppercase hex with no leading zeros, and PadLeft never truncates, so
            // 0x1234 with digits 2 stays "1234" and with digits 6 becomes "001234".
            return AddStringForeZero(value.ToString("X"), digits);
        }

        /// <summary>
        /// 文字列の前に 0 を付けて width 桁にする
        /// </summary>
        public static string AddStringForeZero(string data, int width)
        {
            return data.PadLeft(width, '0');
        }

        /// <summary>
        /// 文字列の後ろに空白を付けて width 桁にする
        /// </summary>
        public void AddAftSpace(ref string data, int width)
        {
            data = data.PadRight(width);
        }

        /// <summary>
        /// "12AB" → {0x12, 0xAB}（奇数桁は先頭に 0 を補う）
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            // The low bit tests for odd length, so "ABC" becomes "0ABC" and gives {0x0A, 0xBC};
            // without this the last Substring would run past the end.
            if ((hex.Length & 1) != 0)
            {
                hex = "0" + hex;
            }
            byte[] data = new byte[hex.Length >> 1];
            for (int i = 0; i < data.Length; i++)
            {
                // Convert.ToByte throws FormatException if either of the two characters is not a
                // hex digit.
                data[i] = Convert.ToByte(hex.Substring(i << 1, 2), 16);
            }
            return data;
        }

        /// <summary>
        /// 16 進数字 1 文字（ASCII）を値にする
        /// </summary>
        private static byte AsciiToBin(byte ascii)
        {
            // Accepts upper and lower case; any other character throws FormatException.
            return Convert.ToByte(((char)ascii).ToString(), 16);
        }

        /// <summary>
        /// ASCII の 16 進数字列を下位バイトから並べたバイト列にする（DBMDownload の BytesToBin と同じ）。
        /// "1234" → {0x34, 0x12}。送信時は ConvertEndian でターゲットの並びにする。
        /// </summary>
        public static byte[] NumericBytesToBin(byte[] data)
        {
            byte[] bin = AsciiNumericBytesToBin(data);
            Array.Reverse(bin);
            return bin;
        }

        /// <summary>
        /// ASCII の 16 進数字 2 文字ずつを同じ並びのバイト列にする。"AABB" → {0xAA, 0xBB}
        /// </summary>
        public static byte[] AsciiNumericBytesToBin(byte[] data)
        {
            // With an odd length the last digit is dropped, so "ABC" gives {0xAB}, unlike
            // HexStringToByteArray, which pads the front.
            byte[] bin = new byte[data.Length >> 1];
            for (int i = 0; i < bin.Length; i++)
            {
                // The even-index digit is the high nibble, e.g. '3','4' gives 0x34.
                bin[i] = (byte)((AsciiToBin(data[i << 1]) << 4) | AsciiToBin(data[(i << 1) + 1]));
            }
            return bin;
        }

        /// <summary>
        /// 1 バイトを "0"/"1" の 8 文字（上位ビットから）にする。0x81 → "10000001"
        /// </summary>
        public static string CharToBinary(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                // Each byte adds exactly 8 characters, so {0x81, 0x02} gives "1000000100000010",
                // and an empty array gives "".
                sb.Append(Convert.ToString(b, 2).PadLeft(8, '0'));
            }
            return sb.ToString();
        }

        /// <summary>
        /// エンディアンを変換します。stDataEndianType が "BIG" のときだけ逆順にします（DBMDownload と同じ）。
        /// それ以外は渡された配列をそのまま返します。
        /// </summary>
        public static byte[] ConvertEndian(byte[] data)
        {
            // Only an exact, case-sensitive "BIG" reverses; any other value returns the caller's
            // own array, not a copy.
            if (stDataEndianType.CompareTo(stBigEndian_imm) != 0)
            {
                return data;
            }
            return LittleEndianConvert(data);
        }

        /// <summary>
        /// バイト列を逆順にした新しい配列を返す（リトルエンディアンの値を上位から並べる）
        /// </summary>
        public static byte[] LittleEndianConvert(byte[] data)
        {
            // Cloning keeps the caller's array in its original order.
            byte[] convert = (byte[])data.Clone();
            Array.Reverse(convert);
            return convert;
        }

        /// <summary>
        /// 8 バイトのアドレス（受信フレームと同じホストの並び）を下位 32 ビット（1 組目: ターゲットのアドレス）と
        /// 上位 32 ビット（2 組目）に分ける
        /// </summary>
        public static void Make64to32x2_Address(byte[] address, ref string hexLow, ref uint low, ref string hexHigh, ref uint high)
        {
            // BitConverter reads in host byte order, so on a little-endian host bytes
            // {0x78,0x56,0x34,0x12,…} give low 0x12345678 and hexLow "12345678"; the array needs
            // at least 8 bytes or it throws.
            low = BitConverter.ToUInt32(address, 0);
            high = BitConverter.ToUInt32(address, 4);
            hexLow = low.ToString("X8");
            hexHigh = high.ToString("X8");
        }

        /// <summary>
        /// 16 進のアドレス文字列（0～FFFFFFFF）を値にする。正しくなければ -1
        /// </summary>
        public static long IsAddress(string hex)
        {
            // CheckHexKeyData keeps only hex digits, so any other character makes the result
            // differ; at most 8 digits keeps the value within 0xFFFFFFFF, and a long return lets
            // -1 stand apart from every valid address. "1F00" gives 7936, "1G" gives -1.
            if (hex.Length == 0 || hex.Length > 8 || CheckHexKeyData(hex) != hex)
            {
                return -1;
            }
            return Convert.ToInt64(hex, 16);
        }

        /// <summary>
        /// 16 進数字だけを残す（1 文字なら 16 進でないとき ""）
        /// </summary>
        public static string CheckHexKeyData(string data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in data)
            {
                if (Uri.IsHexDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 制御文字を "." にする
        /// </summary>
        public static string EscCodeToPeriod(string data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in data)
            {
                // char.IsControl also matches tab, CR and LF, so each becomes a single period.
                sb.Append(char.IsControl(c) ? '.' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// ストリームの現在位置から 1 行（CR/LF を除く、最大 maxLength バイト）を読む。ファイルの終わりは "\0"
        /// </summary>
        public static string LineRead(FileStream stream, int maxLength)
        {
            // Bytes beyond maxLength are still consumed up to the newline but dropped, so the next
            // call starts on the following line.
            byte[] buffer = new byte[maxLength];
            int length = 0;
            int data = stream.ReadByte();
            // "\0" is returned only when the stream is already at its end; an empty line returns
            // "", so callers can tell the two apart.
            if (data == -1)
            {
                return "\0";
            }
            while (data != -1 && data != '\n')
            {
                if (data != '\r' && length < maxLength)
                {
                    buffer[length++] = (byte)data;
                }
                data = stream.ReadByte();
            }
            // The bytes are decoded with the platform's default encoding, so multi-byte text
            // depends on that setting.
            return Encoding.Default.GetString(buffer, 0, length);
        }

        /// <summary>
        /// 行からタブと空白を取り除く
        /// </summary>
        public void TabSpaceDelet(ref string data)
        {
            data = data.Replace("\t", string.Empty).Replace(" ", string.Empty);
        }

        /// <summary>
        /// 行から // 以降と /* … */ の部分を取り除く
        /// </summary>
        public void CommentDelete(ref string data)
        {
            int start;
            while ((start = data.IndexOf("/*")) != -1)
            {
                int end = data.IndexOf("*/", start + 2);
                data = (end == -1) ? data.Substring(0, start) : data.Remove(start, end + 2 - start);
            }
            start = data.IndexOf("//");
            if (start != -1)
            {
                data = data.Substring(0, start);
            }
        }

        /// <summary>
        /// 配列の要素名を行優先で作る。dims は "[2][3]" を ']'→' ' にして '[' で分けたもの（先頭は ""）
        /// 例: name, [2][3] → name[0][0], name[0][1], … name[1][2]。"[1]" は名前だけ。
        /// </summary>
        public static string[] MakeElementNo(string[] dims, string name, int dataType, int count)
        {
            // Blank pieces such as the leading "" from the split are skipped; a non-numeric piece
            // makes int.Parse throw.
            System.Collections.Generic.List<int> size = new System.Collections.Generic.List<int>();
            foreach (string dim in dims)
            {
                if (dim.Trim() != "")
                {
                    size.Add(int.Parse(dim.Trim()));
                }
            }
            // A single dimension of 1 returns the bare name regardless of count.
            if (size.Count == 1 && size[0] == 1)
            {
                return new string[] { name };
            }
            // The result always has count entries; if count exceeds the product of the sizes, the
            // indices wrap back to all zeros.
            string[] element = new string[count];
            int[] index = new int[size.Count];
            for (int n = 0; n < count; n++)
            {
                StringBuilder sb = new StringBuilder(name);
                for (int d = 0; d < size.Count; d++)
                {
                    sb.Append("[" + index[d] + "]");
                }
                element[n] = sb.ToString();
                // 最後の次元から繰り上げる
                for (int d = size.Count - 1; d >= 0; d--)
                {
                    // For [2][3], after name[0][2] the last index reaches 3, is reset to 0, and
                    // the first becomes 1, giving name[1][0].
                    if (++index[d] < size[d])
                    {
                        break;
                    }
                    index[d] = 0;
                }
            }
            return element;
        }

        /// <summary>
        /// 組込み型 1 要素のバイト数（不明・構造体などは 0）
        /// </summary>
        public static int GetElementByte(int type)
        {
            // Out-of-range type numbers give 0 instead of throwing.
            if (type < 0 || type >= iTypedefByte_imm.Length)
            {
                return 0;
            }
            return iTypedefByte_imm[type];
        }

        /// <summary>
        /// 型名から型番号（stTypedefType_imm の位置）を求める。無ければ -1
        /// </summary>
        public static int GetDataType(string typeName)
        {
            // Array.IndexOf uses exact, case-sensitive matching, so "Int" does not match "int".
            return Array.IndexOf(stTypedefType_imm, typeName);
        }
    }
}
