/*
 * After a debug build, runs a fixed chain of generators: the disassembled program list, merged
 * break addresses, the text and label address tables, label classification, the struct and union
 * file and a detail file. It then loads the register file and, when the MCU record names one, the
 * SFR file. The menu handler runs the chain only if the debug folder holds __usertext_.a2l, and
 * shows a wait cursor while it works.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    public partial class DBMparentForm
    {
        #region 情報収集
        /// <summary>
        /// 情報収集（アッセンブルリスト生成）: デバッグビルドの後に、逆アセンブルしたリスト（.lstobj）と
        /// ブレーク表・ラベル表・構造体メンバ表を作り、MCU のレジスタ・SFR 情報を読む
        /// </summary>
        public static void InformationCollection()
        {
            // MCU 情報: [3] レジスタ、[8] SFR のファイル（DAT フォルダ）
            string[] mpuInfo = stMpuTypeInfo.Split(',');

            new InstComponent().MakeASMProguramList();
            new Addr2LineComponent().MergeBreakAddress();
            GetTextA2L();
            GetLabelA2L();
            new Addr2LineComponent().BssLabelConstDecision();
            new StructUnionComponent().MakeStructUnionFile();
            MakeDetailFile();

            ReadRegisterFile();
            // Index 8 needs at least nine comma fields in the MCU record; with fewer, the SFR
            // table is not loaded and no error is shown.
            if (mpuInfo.Length > 8)
            {
                new InstComponent().GetSFRInfo(strTargetInfoPath + @"DAT\" + mpuInfo[8]);
            }
        }

        private void menuItemInformation_Click(object sender, EventArgs e)
        {
            // デバッグビルドのアドレス情報（__usertext_.a2l）から作る
            if (stDebugPath == "" || !File.Exists(stDebugPath + "__usertext_.a2l"))
            {
                MessageBox.Show("ラベル情報のファイルが有りません。\nデバッグでビルドして下さい。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor = Cursors.WaitCursor;
            InformationCollection();
            Cursor = Cursors.Default;
            LogWrite("情報収集終了\r\n");
        }
        #endregion
    }
}
