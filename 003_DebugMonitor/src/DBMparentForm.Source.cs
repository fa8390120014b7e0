/*
 * Holds the static state that the breakpoint list and the source view pass to each other, and
 * opens the source files chosen in the source file list. The two views talk through paired fields:
 * one side sets a status code with a comma-separated info string, and the receiver puts the status
 * back to -1 once it has taken the change. MoveBreakPoint closes the gap left in strctPorgBreak,
 * and OpenSelectedSources empties strViewSourceModuleName after opening each name in it.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// ブレークポイント一覧とソース表示の間の受け渡し、ソースファイル一覧
    /// </summary>
    public partial class DBMparentForm
    {
        #region ブレークポイント一覧
        /// <summary>
        /// strctPorgBreak の先頭から使っている数（一覧の行数）
        /// </summary>
        public static int iBreakPointCount = 0;
        /// <summary>
        /// 一覧で選んだ行（= strctPorgBreak の位置）
        /// </summary>
        public static int iBreakListIndex = 0;
        /// <summary>
        /// 一覧からの変更（0 全削除, 1 削除, 2 有効/無効。ソース表示が受けると -1）と "モード,アドレス,ファイル,状態"
        /// </summary>
        public static int breakListChangeStatusBALF = -1;
        public static string strBreakListChangeInfo = "";
        /// <summary>
        /// ソース表示からの変更（一覧が受けると -1）と "モード,位置"
        /// </summary>
        public static int breakSourceChangeStatusSLVF = -1;
        public static string strBreakSourceChangeInfo = "-1,-1";
        /// <summary>
        /// 一覧で選んだ行のアドレス（大文字）とモジュール（小文字）、"アドレス,モジュール,行" の一覧
        /// </summary>
        public static string strBreakListAddress = "";
        public static string strBreakListFileName = "";
        public static ArrayList breakArrayList = new ArrayList();
        /// <summary>
        /// ソースコード表示の要求（一覧の行のアドレス）
        /// </summary>
        public static string moveListCursorAddress = "";
        public static bool bBreakSourceMoveReq = false;
        public static bool bProgBreakFormViewStat = false;
        public static string strProgBreakFormViewPoint = "0, 0, -1, -1";

        /// <summary>
        /// index のブレークを表から除き、後ろを前に詰める
        /// </summary>
        public static void MoveBreakPoint(int index)
        {
            // Shifts every later entry one slot down; e.g. with Length 5 and index 1, entries 2 to
            // 4 move to slots 1 to 3. iBreakPointCount is not changed here.
            for (int i = index; i < strctPorgBreak.Length - 1; i++)
            {
                strctPorgBreak[i] = strctPorgBreak[i + 1];
            }
            // The last slot gets a new default BreakStrct, so the table keeps its fixed length and
            // the old last entry is not left there twice.
            strctPorgBreak[strctPorgBreak.Length - 1] = new BreakStrct();
        }

        /// <summary>
        /// プログラムブレーク画面を閉じたとき、受け渡し中の変更を捨てる
        /// </summary>
        public static void progbreakFormClear()
        {
            BreakAddrChangeFlag = "-1,,";
        }

        private void menuItemBreakList_Click(object sender, EventArgs e)
        {
            ShowChild(new BreakAddressListForm());
        }
        #endregion

        #region ソースファイル一覧
        /// <summary>
        /// ソースファイル一覧で選んだファイルをソース表示で開く（開いているものは前面に出す）
        /// </summary>
        private void OpenSelectedSources()
        {
            foreach (string source in strViewSourceModuleName)
            {
                // アッセンブラソースはアッセンブルリストを開く（ソース表示のファイルダイアログと同じ）
                string name = source;
                // GetSourceAsmExtension gives the extension without its dot, and ToLower makes the
                // comparison ignore case.
                if (Path.GetExtension(name).ToLower() == "." + GetSourceAsmExtension())
                {
                    name = Path.ChangeExtension(name, ".lstobj");
                }
                SourceListForm.ShowSourceView(this, name).Activate();
            }
            // Emptied so that the next call does not reopen the same files.
            strViewSourceModuleName = new string[0];
        }
        #endregion
    }
}
