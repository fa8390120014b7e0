/*
 * Builds a per-board copy of the H8300Monitor.mot S-record file. The user picks an MCU and a clock
 * in two radio-button groups, and the Make button writes a new .mot file in which one record
 * carries the matching two-byte code. makeButton_Click drives the flow: it checks that the monitor
 * file exists in the startup folder, then calls GetMCUName and GetClockType to fill the name and
 * code fields. It then shows the save dialog, whose FileOk handler stores the chosen path in
 * MOTFileName. MakeMotFile copies the monitor file record by record, patches the eighteenth record
 * and recomputes its checksum through CheckSUMCal and Chr2Hex; any S2 or S3 record stops the copy
 * and is reported as not S1 type.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;   //バージョンの取得
using System.Threading;

namespace MakeMCUMotFile
{
    public partial class MakeMCUMotFile : Form
    {
        //バージョン番号
        private const string stVersion_imm      = "Ver ";

        /// <summary>
        /// Only builds the controls; the folder path, the default selections and the version text
        /// are set later in the Load handler.
        /// </summary>
        public MakeMCUMotFile()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each of these names is appended to stDBCurrentDirectory, which ends with a backslash, so
        /// all three are looked for in the program's own folder rather than the working directory.
        /// </summary>
        private const string strMakeMCUMotFile_imm          = "MakeMCUMotFile.exe";
        private const string strH8300MonitorFile_imm        = "H8300Monitor.mot";
        private const string stHelpFaileName_imm            = @"HelpFile\デバッグモニタMOTファイル作成.chm";

        //----------------------------------------------------
        //変数宣言
        //  "stDBCurrentDirectory"  プログラムの有るフォルダ
        //  "strMCUNo"              作成するMCUデータ名
        //  "strMCUName"            作成したMOTファイル名
        //  "strClockTypeNo"        選択したクロック番号
        //  "strClockTypeName"      選択したクロック名
        //  "MOTFileName"           保存するMOTファイル名
        //----------------------------------------------------
        private string stDBCurrentDirectory = "";
        /// <summary>
        /// Two hex digits, 00 to 05, set by GetMCUName and spliced into the patched record.
        /// </summary>
        private string strMCUNo = "";
        /// <summary>
        /// Radio-button text such as 3048, used only to build the suggested save file name.
        /// </summary>
        private string strMCUName = "";
        /// <summary>
        /// Two hex digits, 00 to 10, set by GetClockType and spliced right after strMCUNo in the
        /// patched record.
        /// </summary>
        private string strClockTypeNo = "";
        private string strClockTypeName = "";
        /// <summary>
        /// Read by MakeMotFile as the output path; after a successful write, its folder becomes the
        /// dialog's next InitialDirectory.
        /// </summary>
        private string MOTFileName = "";

        //----------------------------------------------------
        //フォームLoadイベント
        //  "MakeMCUMotFile_Load"
        //----------------------------------------------------
        private void MakeMCUMotFile_Load(object sender, EventArgs e)
        {
            string[] stVersion;

            //----------------------------------------------
            //アプリケーションのカレントデレクトリを読み込む
            //----------------------------------------------
            stDBCurrentDirectory = System.Windows.Forms.Application.StartupPath + "\\";

            //----------------------------------------------
            //保存ファイルの初期値
            //----------------------------------------------
            saveFileDialog.InitialDirectory = this.stDBCurrentDirectory;

            //--------------------------------------
            //MCUと動作周波数のラジオボタンを初期化する
            //--------------------------------------
            radioButton3048.Checked = true;
            // Checking one button in each group here means GetMCUName and GetClockType find a
            // selection even if the user changes nothing.
            radioButton25MHz.Checked = true;


            //----------------------------------
            //表示するバージョンを取得する
            //----------------------------------
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(stDBCurrentDirectory + strMakeMCUMotFile_imm);
            string strVersion = ver.FileVersion;

            //----------------------------------
            //バージョン表示
            //----------------------------------
            stVersion = strVersion.Split('.');
            stVersion[0] += ".";
            stVersion[0] = stVersion[0] + stVersion[1];
            stVersion[0] = stVersion[0] + stVersion[2];
            stVersion[0] = stVersion[0] + stVersion[3];
            VersionLabel.Text = stVersion_imm + stVersion[0];
        }

        //----------------------------------------------------
        //ファイルを作成する
        //  "makeButton_Click"
        //----------------------------------------------------
        private void makeButton_Click(object sender, EventArgs e)
        {
            //--------------------------------------------
            //H8マイコンデバッグモニタファイルの存在確認
            //--------------------------------------------
            FileInfo fileInfo = new FileInfo(stDBCurrentDirectory + strH8300MonitorFile_imm);
            // Default message, shown unchanged when the monitor file is missing.
            string strMessage = "H8300Monitor.motが有りません";

            if (fileInfo.Exists == true)
            {
                //-----------------------
                //MCUネームを取得
                //-----------------------
                GetMCUName();

                //-----------------------
                //クロックを取得
                //-----------------------
                GetClockType();
                //-----------------------
                //MOTファイル名を取得
                //-----------------------
                MOTFileName = "";
                // The suggested name comes from the selections: 3048 with 25MHz gives
                // H83048_25MHz.mot.
                saveFileDialog.FileName = "H8" + strMCUName + "_" + strClockTypeName + ".mot";
                // MOTFileName is cleared above and set only by FileOk; a cancelled dialog ends quietly.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                //--------------------------------
                //ファイルを作成する
                //--------------------------------
                if (MOTFileName != "")
                {
                    // False means an S2 or S3 record was met; the output file has still been
                    // created and holds the records copied before that record.
                    if (MakeMotFile())
                    {
                        // The next save dialog then opens in the folder just written to.
                        saveFileDialog.InitialDirectory = Path.GetDirectoryName(MOTFileName);
                        strMessage = "MOTファイルを作成しました。";
                    }
                    else
                    {
                        strMessage = "S1タイプでは有りません。";
                    }
                }
            }
            //--------------------------------
            //エラー処理
            //--------------------------------
            MessageBox.Show(strMessage, "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        //----------------------------------------------------
        //保存ファイルオープンイベント
        //  "saveFileDialog_FileOk"
        //----------------------------------------------------
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Runs inside ShowDialog once the user confirms a name, so MOTFileName is already set
            // by the time ShowDialog returns OK.
            MOTFileName = saveFileDialog.FileName;
        }

        //----------------------------------------------------
        //MCUネームを取得する
        //  "GetMCUName"
        //----------------------------------------------------
        private void GetMCUName()
        {
            // Codes rise with the buttons' on-screen order from the top: 3048 = 00, 3052 = 01,
            // 3062 = 02, 3067 = 03, 3068 = 04 and 3069 = 05.
            int MCUValue = 0;

            if (radioButton3048.Checked == true)
            {
                MCUValue = 0x00;
                strMCUName = radioButton3048.Text;
            }
            if (radioButton3052.Checked == true)
            {
                MCUValue = 0x01;
                strMCUName = radioButton3052.Text;
            }
            if (radioButton3062.Checked == true)
            {
                MCUValue = 0x02;
                strMCUName = radioButton3062.Text;
            }
            if (radioButton3067.Checked == true)
            {
                MCUValue = 0x03;
                strMCUName = radioButton3067.Text;
            }
            if (radioButton3068.Checked == true)
            {
                MCUValue = 0x04;
                strMCUName = radioButton3068.Text;
            }
            if (radioButton3069.Checked == true)
            {
                MCUValue = 0x05;
                strMCUName = radioButton3069.Text;
            }
            // X2 pads to two uppercase hex digits, so 3067 gives 3 and then 03.
            strMCUNo = MCUValue.ToString("X2");
        }

        //----------------------------------------------------
        //クロックを取得する
        //  "GetClockType"
        //----------------------------------------------------
        private void GetClockType()
        {
            // Codes run in ascending frequency from 2MHz = 00 to 25MHz = 10 hex. There is no 11MHz
            // button, so 12MHz takes 09 right after 10MHz = 08.
            int ClockType = -1;

            if (radioButton2MHz.Checked == true)
            {
                ClockType = 0x00;
                strClockTypeName = radioButton2MHz.Text;
            }
            if (radioButton3MHz.Checked == true)
            {
                ClockType = 0x01;
                strClockTypeName = radioButton3MHz.Text;
            }
            if (radioButton4MHz.Checked == true)
            {
                ClockType = 0x02;
                strClockTypeName = radioButton4MHz.Text;
            }
            if (radioButton5MHz.Checked == true)
            {
                ClockType = 0x03;
                strClockTypeName = radioButton5MHz.Text;
            }
            if (radioButton6MHz.Checked == true)
            {
                ClockType = 0x04;
                strClockTypeName = radioButton6MHz.Text;
            }
            if (radioButton7MHz.Checked == true)
            {
                ClockType = 0x05;
                strClockTypeName = radioButton7MHz.Text;
            }
            if (radioButton8MHz.Checked == true)
            {
                ClockType = 0x06;
                strClockTypeName = radioButton8MHz.Text;
            }
            if (radioButton9MHz.Checked == true)
            {
                ClockType = 0x07;
                strClockTypeName = radioButton9MHz.Text;

            }
            if (radioButton10MHz.Checked == true)
            {
                ClockType = 0x08;
                strClockTypeName = radioButton10MHz.Text;
            }
            if (radioButton12MHz.Checked == true)
            {
                ClockType = 0x09;
                strClockTypeName = radioButton12MHz.Text;

            }
            if (radioButton13MHz.Checked == true)
            {
                ClockType = 0x0A;
                strClockTypeName = radioButton13MHz.Text;
            }
            if (radioButton14MHz.Checked == true)
            {
                ClockType = 0x0B;
                strClockTypeName = radioButton14MHz.Text;
            }
            if (radioButton15MHz.Checked == true)
            {
                ClockType = 0x0C;
                strClockTypeName = radioButton15MHz.Text;
            }
            if (radioButton16MHz.Checked == true)
            {
                ClockType = 0x0D;
                strClockTypeName = radioButton16MHz.Text;
            }
            if (radioButton18MHz.Checked == true)
            {
                ClockType = 0x0E;
                strClockTypeName = radioButton18MHz.Text;
            }
            if (radioButton20MHz.Checked == true)
            {
                ClockType = 0x0F;
                strClockTypeName = radioButton20MHz.Text;
            }
            if (radioButton25MHz.Checked == true)
            {
                ClockType = 0x10;
                strClockTypeName = radioButton25MHz.Text;
            }
            // With 25MHz checked, ClockType 0x10 becomes 10; with 9MHz checked, 0x07 becomes 07.
            strClockTypeNo = ClockType.ToString("X2");
        }

        //----------------------------------------------------
        //ファイルを作成する
        //  "MakeMotFile"
        //----------------------------------------------------
        private bool MakeMotFile()
        {
            // Reads the monitor file with the system default encoding and writes the copy to
            // MOTFileName. Returns true only if no S2 or S3 record is met before the end of the
            // input.
            string stRecodeData = "";

            //-----------------------
            //S1データ変換用
            //-----------------------
            string stStartCode = "";
            string stCountData = "";
            string stAddress = "";
            string stMCUAddress = "";
            string stAddressS = "";
            int nRecodeLength = 0;
            int nRecod = 0;
            string stSubRecodeData = "";
            string stCheckSum = "";
            bool blMotS1FileType = true;

            //-----------------------
            //モニタファイルを開く
            //-----------------------
            StreamReader sr = new StreamReader(stDBCurrentDirectory + strH8300MonitorFile_imm, System.Text.Encoding.Default);
            // false truncates an existing file. The records are written in plain ASCII, with no
            // byte-order mark before the first record.
            StreamWriter sw = new StreamWriter(MOTFileName, false, System.Text.Encoding.ASCII);

            // The first 17 records are copied unchanged; together with the ReadLine that follows,
            // this expects the monitor file to hold at least 18 lines.
            for (nRecod = 0; nRecod < 17; nRecod++)
            {
                stRecodeData = sr.ReadLine();
                // Only the two-character type field is checked. An S2 or S3 record, which carries
                // a 24- or 32-bit address, marks the file as not S1 type, and nothing more is
                // written.
                stStartCode = stRecodeData.Substring(0, 2);
                //S1タイプでは無い
                if ((stStartCode) == "S2" || (stStartCode) == "S3")
                {
                    blMotS1FileType = false;
                    break;
                }

                sw.WriteLine(stRecodeData);
            }

            if (blMotS1FileType)
            {
                // The 18th record is the one that receives the MCU and clock codes.
                stRecodeData = sr.ReadLine();
                //-----------------------------
                //S1レコードデータ作成と保存
                //-----------------------------
                //-----------------------------
                //1レコードの文字数
                //-----------------------------
                nRecodeLength = stRecodeData.Length;
                nRecod = 0;
                //"S1"
                stStartCode = stRecodeData.Substring(nRecod, 2);
                nRecod += 2;

                //"22"
                stCountData = stRecodeData.Substring(nRecod, 2);
                nRecod += 2;

                //"0014"
                stAddress = stRecodeData.Substring(nRecod, 4);
                nRecod += 4;

                // These four hex characters (two bytes) are dropped and replaced by strMCUNo
                // followed by strClockTypeNo.
                stAddressS = stRecodeData.Substring(nRecod, 4);
                nRecod += 4;

                //レコードの全文字数の再計算
                nRecodeLength = nRecodeLength - nRecod;
                //"00000180FFFFC000C000FFFFFFFF0000FFFFFFFFFFFF06EE";
                stSubRecodeData = stRecodeData.Substring(nRecod, (nRecodeLength - 2));

                // The rest after the first 12 characters, minus the old two-character checksum, is
                // the remaining data. Two bytes are replaced by two bytes, so the count field is
                // reused unchanged. The S1 type is left out because the S-record checksum covers
                // only count, address and data.
                stMCUAddress = stCountData + stAddress + strMCUNo + strClockTypeNo + stSubRecodeData;

                //-----------------------------
                //CHECK SUM Calculation
                //-----------------------------
                stCheckSum = CheckSUMCal(stMCUAddress);
                // The new checksum goes last, giving S1, then count, address, MCU code, clock
                // code, data and checksum.
                stRecodeData = stStartCode + stMCUAddress + stCheckSum;

                sw.WriteLine(stRecodeData);

                // The remaining records are copied until the end of the stream or the first S2 or
                // S3 record.
                while (sr.Peek() > -1)
                {
                    stRecodeData = sr.ReadLine();
                    stStartCode = stRecodeData.Substring(0, 2);
                    //-----------------------
                    //S1タイプでは無い
                    //-----------------------
                    if ((stStartCode) == "S2" || (stStartCode) == "S3")
                    {
                        blMotS1FileType = false;
                        break;
                    }

                    sw.WriteLine(stRecodeData);
                }
            }

            //StreamReaderを閉じる。
            sr.Close();
            //閉じる
            sw.Close();

            // Both streams are closed before this return, whichever value it has.
            return blMotS1FileType;
        }

        //----------------------------------------------------
        //CHECKSUM CALCURATION
        //  "CheckSUMCal"
        //----------------------------------------------------
        private string CheckSUMCal(string data)
        {
            // Takes hex text without the type prefix and returns the S-record checksum as two
            // uppercase hex digits: the byte sum modulo 256, then its ones' complement.
            byte[] Binerdata;
            int LengthData = 0;
            int i;
            int j = 0;
            byte chk_data_sum = 0;
            byte chk_data = 0;
            String chk_result;

            //------------------------------------------
            //16進ASCII to 2進 byte
            //------------------------------------------
            Binerdata = System.Text.Encoding.Default.GetBytes(data);
            // Each pair of characters makes one byte, and an odd trailing character is ignored.
            LengthData = data.Length / 2;

            // chk_data_sum is a byte, so each addition wraps at 256 and only the low byte of the
            // total is kept.
            for (i = 0; i < LengthData; i++)
            {
                // The high nibble comes from the first character and the low nibble from the
                // second: 'A' then '7' give 0xA7.
                chk_data = (byte)(Chr2Hex(Binerdata[j]) << 4);
                j++;
                chk_data += Chr2Hex(Binerdata[j]);
                j++;

                //------------------------------------------
                //CHECK SUM
                //------------------------------------------
                chk_data_sum += chk_data;
            }

            chk_data = 0xff;
            // 0xFF minus the sum equals its bitwise complement. For example, 0300AA sums to 0xAD,
            // and 0xFF - 0xAD = 0x52, which is returned as 52.
            chk_data_sum = (byte)(chk_data - chk_data_sum);
            chk_result = chk_data_sum.ToString("X2");

            return chk_result;
        }

        //----------------------------------------------------
        //ASCII to HEX CHANGE
        //  "Chr2Hex"
        //----------------------------------------------------
        private byte Chr2Hex(byte data)
        {
            byte Hexdata;

            // Anything above '9' (0x39) is treated as a letter, and its low nibble plus 9 maps 'A'
            // (0x41) to 10 and 'F' (0x46) to 15. Lowercase 'a' to 'f' share those low nibbles and
            // map the same way.
            if (data > 0x39)
            {
                Hexdata = (byte)((data & 0x0f) + 0x09);
            }
            else
            {
                // Digits '0' to '9' are 0x30 to 0x39, so the low nibble is already the value.
                Hexdata = (byte)(data & 0x0f);
            }

            return Hexdata;
        }

        private void MakeMCUMotFile_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            //------------------------------
            //HELPファイルを開く
            //------------------------------
            string strTmp = stDBCurrentDirectory + stHelpFaileName_imm;
            // Opens the compiled help file from the HelpFile subfolder of the program folder.
            System.Windows.Forms.Help.ShowHelp(this, strTmp);
            // The help is shown, so the form does not also enter "?" help mode.
            e.Cancel = true;
        }
    }
}
