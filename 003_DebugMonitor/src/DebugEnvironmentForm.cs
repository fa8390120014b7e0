/*
 * Lets the user pick the debug settings: code view (source or assembler), run mode,
 * interrupt-function handling and the stop buzzer. The values live in static fields on
 * DBMparentForm. Load copies those fields into the radio buttons. Each CheckedChanged handler then
 * writes its value straight back, so the parent's settings change while the dialog is still open.
 * OK persists them with SaveDbugInfo. Any other way of closing leaves bSaved false, and FormClosed
 * then calls ReadDbugInfo to reload the stored settings over the unsaved edits.
 */
using System;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// デバッグ環境設定の保存・保持するフォーム
    /// </summary>
    public partial class DebugEnvironmentForm : Form
    {
        /// <summary>
        /// Starts false and only buttonOk_Click sets it true, so closing from the title bar counts
        /// the same as Cancel.
        /// </summary>
        bool bSaved;

        public DebugEnvironmentForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 親フォームで保持しているデバッグ環境設定を読み込み、各設定を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DebugEnvironmentForm_Load(object sender, EventArgs e)
        {

            // True selects the source-code view and false selects the assembler view.
            if (DBMparentForm.bSourceCodeTyep == true) {
                radioButtonSource.Checked = true;
                radioButtonAsm.Checked = false;
            }
            else {
                radioButtonSource.Checked = false;
                radioButtonAsm.Checked = true;
            }

            // Zero selects interpreter run and any other value selects system run. Setting Checked
            // here raises the CheckedChanged handlers. Those handlers also show or hide
            // groupBoxInternalInterrupt, so the group's visibility follows the stored mode from
            // the moment the form opens.
            if (DBMparentForm.byTargetRunMode == 0) {
                radioButtonInterpreter.Checked = true;
                radioButtonSystemRun.Checked = false;
            }
            else {
                radioButtonInterpreter.Checked = false;
                radioButtonSystemRun.Checked = true;
            }

            // Interrupt mode values are 0 = analyse, 1 = run only and 2 = neither, each tested on
            // its own. A value outside 0 to 2 leaves all three buttons unchecked. For example, 3
            // unchecks radioButtonFuncAnalysis, radioButtonFuncOnly and radioButtonFuncNon in
            // turn.
            if (DBMparentForm.byInternalInterruptMode == 0) {
                radioButtonFuncAnalysis.Checked = true;
            }
            else {
                radioButtonFuncAnalysis.Checked = false;
            }

            if (DBMparentForm.byInternalInterruptMode == 1) {
                radioButtonFuncOnly.Checked = true;
            }
            else {
                radioButtonFuncOnly.Checked = false;
            }

            if (DBMparentForm.byInternalInterruptMode == 2) {
                radioButtonFuncNon.Checked = true;
            }
            else {
                radioButtonFuncNon.Checked = false;
            }

            // Only 1 turns the buzzer on. Zero or any other value shows it as off.
            if (DBMparentForm.iBeep == 1) {
                radioButtonBeepON.Checked = true;
                radioButtonBeepOFF.Checked = false;
            }
            else {
                radioButtonBeepON.Checked = false;
                radioButtonBeepOFF.Checked = true;
            }
        }

        /// <summary>
        /// ソースコードの設定を true にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonSource_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.bSourceCodeTyep = true;
        }

        /// <summary>
        /// ソースコードの設定を false (アッセンブラコード) にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonAsm_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.bSourceCodeTyep = false;
        }

        /// <summary>
        /// ターゲットプログラムの実行方式をインタープリター実行にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonInterpreter_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.byTargetRunMode = 0;
            // The interrupt options are shown only under interpreter run. The system-run handler
            // hides them, but the stored interrupt mode stays as it was.
            groupBoxInternalInterrupt.Visible = true;
        }
        
        /// <summary>
        /// ターゲットプログラムの実行方式をシステム実行にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonSystemRun_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.byTargetRunMode = 1;
            groupBoxInternalInterrupt.Visible = false;
        }

        /// <summary>
        /// インタープリター実行の時に割り込み関数の解析を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonFuncAnalysis_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.byInternalInterruptMode = 0;
        }

        /// <summary>
        /// インタープリター実行の時に割り込み関数の実行のみを行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonFuncOnly_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.byInternalInterruptMode = 1;
        }

        /// <summary>
        /// インタープリター実行の時に割り込み関数の解析を行いません。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonFuncNon_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.byInternalInterruptMode = 2;
        }

        /// <summary>
        /// 実行停止時ブザーを「オン」 にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonBeepON_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.iBeep = 1;
        }

        /// <summary>
        /// 実行停止時ブザーを「オフ」 にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonBeepOFF_CheckedChanged(object sender, EventArgs e)
        {
            DBMparentForm.iBeep = 0;
        }

        /// <summary>
        /// 設定したデバッグ環境をファイルに保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // bSaved must be set before Close. Close raises FormClosed, which would otherwise
            // reload the stored settings and undo the edits just saved.
            DBMparentForm.SaveDbugInfo();
            bSaved = true;
            this.Close();
        }

        /// <summary>
        /// フォームを閉じます。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing itself. The live edits are undone only by the reload in
            // DebugEnvironmentForm_FormClosed.
            bSaved = false;
            this.Close();
        }

        /// <summary>
        /// 親フォーム(DebugMonitor)で保持しているデバッグ環境変数の復元を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DebugEnvironmentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the form closes. Without this reload, choices made in a cancelled
            // dialog would remain in DBMparentForm's fields even though they were never saved.
            if (bSaved == false) {
                DBMparentForm.ReadDbugInfo();
            }
        }
    }
}
