/*
 * Opens the memory dump request window after marking it as shown, and loads MCU register
 * definitions from the DAT folder file named in the current MCU record.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// メモリーダンプとレジスタ表示のメニュー
    /// </summary>
    public partial class DBMparentForm
    {
        #region メモリーダンプ
        public static bool bDumpDemandFormViewStat = false;
        public static string strDumpDemandFormViewPoint = "0, 0, -1, -1";
        /// <summary>
        /// 開いているダンプの設定 "start,end,length,byteType,addressLength"（10進）
        /// </summary>
        public static ArrayList DumpFormAddressInfo = new ArrayList();

        private void menuItemMemoryDump_Click(object sender, EventArgs e)
        {
            // The shown flag is raised before the child window is created.
            bDumpDemandFormViewStat = true;
            ShowChild(new dumpDemandForm());
        }
        #endregion

        #region レジスタ
        /// <summary>
        /// MCU のレジスタファイル（MCU 情報の 4 番目の項目、DAT フォルダ）からレジスタ情報を読む
        /// </summary>
        private static void ReadRegisterFile()
        {
            string[] mpuInfo = stMpuTypeInfo.Split(',');
            // Index 3 needs at least four comma fields, so an empty or shorter stMpuTypeInfo
            // leaves the register info unread.
            if (mpuInfo.Length > 3)
            {
                new InstComponent().GetRegisterInfo(strTargetInfoPath + @"DAT\" + mpuInfo[3]);
            }
        }
        #endregion
    }
}
