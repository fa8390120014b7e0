/*
 * Maintains a window for registering program breakpoints on a debug target. The left side is a
 * sorted list of source labels built from the parent form's label-to-address table. The right side
 * is a checked list of registered breakpoints, where a check mark means enabled. Each registered
 * breakpoint is also kept as a text entry "label,address,True|False,L|A" in BreakLabelArry,
 * index-aligned with the checked list, and BaseLabelArry holds "display,address" for each
 * unregistered label, index-aligned with the left list. Changes are handed to DBMparentForm
 * through NoticeBreakChange and queued as "bs", "br" or "bd" commands by HeaderDataTransmit. A
 * timer polls the parent's change flag and receive status and, through JobNo, rebuilds or deletes
 * entries on a later tick; most of this state is static, so it outlives a single instance of the
 * form.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace DebugMonitor {
	/// <summary>
	/// Most user handlers first check DBMparentForm.bTargetRunStatus and do nothing while it is
	/// true, so breakpoints are edited only while the target is not running.
	/// </summary>
	public class breakAddressForm:Form {
		/// <summary>
		/// Upper limit on registered breakpoints: SetLabelText and SetAddressText refuse a new one
		/// once the checked list holds 32 items.
		/// </summary>
		private const byte BreakNumFull = 32;
		/// <summary>
		/// JobNo values read by the timer: SetJobNo rebuilds the break box on the next tick,
		/// NoCheckJobNo just returns to idle, FreeBreakJobNo (-1) is idle and runs the polling, and
		/// FormCloseJobNo closes the form. FreeBreakJobNo also serves as the "no change" code in
		/// the parent's flag and as the "no selection" index.
		/// </summary>
		private const int SetJobNo = 0;
		private const int NoCheckJobNo = 1;
		private const int FreeBreakJobNo = -1;
		private const int FormCloseJobNo = 1000;
		/// <summary>
		/// Change code in the parent's flag that makes SetBreakBox delete one entry instead of
		/// rebuilding the whole list.
		/// </summary>
		private const int BreakDeleteCode = 3;

		/// <summary>
		/// Debug directory from DBMparentForm.ToDebugDirectory; file names are appended directly,
		/// so it must end with a path separator.
		/// </summary>
		static string									stDebugPath = "";							//パス情報
		/// <summary>
		/// Holds "display,address" for each label not yet registered, sorted so that index n
		/// matches item n of the sorted addressListBox. SetLabelText and IsDoubleRec index one by
		/// the other.
		/// </summary>
		static ArrayList								BaseLabelArry = new ArrayList();
		/// <summary>
		/// Holds one "label,address,True|False,L|A" string per registered breakpoint, in the same
		/// order as breakCheckedListBox. The third field means enabled only when it is exactly
		/// "True"; the fourth is L for a label and A for a raw address.
		/// </summary>
		static ArrayList								BreakLabelArry = new ArrayList();
		/// <summary>
		/// Hex bounds of the text area, read by GetBaseAddress; SetAddressText accepts addresses
		/// between them, both ends included.
		/// </summary>
		static string									TextTopAddress = "";
		static string									TextBottomAddress = "";
		/// <summary>
		/// True while addressTextBox has focus, so the register actions take the typed address
		/// instead of the selected label.
		/// </summary>
		static bool										bAddressFlag = false;
		static DBMparentForm.BreakStrct[]				strctPorgBreak;								//プログラムポインターハーダー構造体
		static DBMparentForm.SerialDataHeadrStrct 		SerialReceiveHeadr;							//受信ハーダー構造体
		static int										iLineCount = 0;
		/// <summary>
		/// Code, label and lowercased address last read from the parent's change flag by
		/// CheckBreakChange; SetBreakBox consumes them.
		/// </summary>
		static int										iChangeCode = FreeBreakJobNo;
		static string									stChangeLabel = "";
		static string									stChangeAddress = "";
		/// <summary>
		/// While this is 1, HeaderDataTransmit sends nothing. SetBreakBox sets it around a delete
		/// requested by the parent, so that delete is not sent back out as a "bd" command.
		/// </summary>
		static int										ipBreakSetFormNo = 0;						//ブレークポイント送信状態(0:通常)
		static int										JobNo = FreeBreakJobNo;
		/// <summary>
		/// Set around every change of check marks made by code, because SetItemChecked also raises
		/// breakCheckedListBox_ItemCheck; with the flag set, only user clicks toggle entries.
		/// </summary>
		bool											bCheckFlag;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox addressTextBox;
		private System.Windows.Forms.Button ImportButton;
		private System.Windows.Forms.Button BreakOnButton;
		private System.Windows.Forms.Button BreakOffbutton;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.Button AllReleasebutton;
		private System.Windows.Forms.Button ReleaseButton;
		private System.Windows.Forms.Button SetButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox breakCheckedListBox;
		private System.Windows.Forms.Timer breakAddressTimer;
		private System.Windows.Forms.ListBox addressListBox;
		private System.Windows.Forms.Button BreakHelpButton;

		/// <summary>
		/// When the parent is already asking to close, the timer is armed with a 1 ms interval so
		/// that the form is closed and disposed on its first tick.
		/// </summary>
		public breakAddressForm() {
			this.InitializeComponent();
			if(DBMparentForm.bFormClosedRequestFlag) {
				JobNo = FormCloseJobNo;
				breakAddressTimer.Interval = 1;
				breakAddressTimer.Enabled = true;
			}
		}
		/// <summary>
		/// ブレークアドレスフォームロード処理
		/// </summary>
		private void breakAddressForm_Load(object sender, EventArgs e) {
			JobNo = FreeBreakJobNo;
			stDebugPath = DBMparentForm.ToDebugDirectory();
			// Order matters here. GetAddressLabel fills the label list and BaseLabelArry, which
			// SetBreakBox then prunes of labels already registered, and GetBaseAddress supplies
			// the range that SetAddressText checks.
			GetAddressLabel();										/// ラベル情報からアドレス、ラベルを取得
			GetBaseAddress();										/// Debugディレクトリ配下の__Usertext_.nmファイルの内容テキスト部のアドレス配置を取得
			SetBreakBox();											/// ブレークポイント構造体のセット
			ipBreakSetFormNo = 0;									//ブレークポイントフォーム外面部フラグを通常にセット(0)
			breakAddressTimer.Enabled = true;						/// ブレークアドレスのタイマー割込開始
		}
		/// <summary>
		/// ブレイクポイント登録ボタンクリック処理
		/// </summary>
		private void SetButton_Click(object sender, EventArgs e) {
			if(!DBMparentForm.bTargetRunStatus) {
				bCheckFlag = true;
				// Registers the typed address when the text box has focus; otherwise it registers
				// the label selected on the left.
				if(!bAddressFlag) {
					SetLabelText();									/// ラベルブレークポイント登録ボタンクリック処理
				} else {
					SetAddressText();								/// アドレスブレークポイント登録ボタンクリック処理
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		/// ブレイクポイント削除ボタンクリック処理
		/// </summary>
		private void ReleaseButton_Click(object sender, EventArgs e) {
			if(!DBMparentForm.bTargetRunStatus) {
				DelteBreakLabe();									/// ブレークポイント削除処理
			}
		}
		/// <summary>
		///ブレークポイント全削除ボタンクリック処理
		/// </summary>
		private void AllReleasebutton_Click(object sender, EventArgs e) {
			bCheckFlag = true;
			if(!DBMparentForm.bTargetRunStatus) {
				try {
					int i	= 0;
					int nTotal	= breakCheckedListBox.Items.Count;
					// Deletes from the top: item 0 is selected and removed nTotal times, so the
					// index never runs past the shrinking list.
					for(i = 0; i < nTotal; i++) {
						breakCheckedListBox.SelectedIndex = 0;
						ReleaseButton_Click(sender, e);				/// 全ブレークポイント削除処理
					}
				}
				catch(Exception exp) {
					MessageBox.Show(exp.ToString(), "Debug Monitor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		/// ブレークポイント全有効ボタンクリック処理
		/// </summary>
		private void BreakOnButton_Click(object sender, EventArgs e) {
			bCheckFlag = true;
			if(!DBMparentForm.bTargetRunStatus) {
				try {
					int i	= 0;
					var nTotal	= breakCheckedListBox.Items.Count;
					for(i = 0; i < nTotal; ++i) {
						// Only disabled entries change. Each one gets its third field rewritten,
						// is checked, and is sent as its own "bs" command; for example
						// "_init,00001000,False,L" becomes "_init,00001000,True,L".
						if(!breakCheckedListBox.GetItemChecked(i)) {
							string[] stItem = BreakLabelArry[i].ToString().Split(',');
							BreakLabelArry[i] = stItem[0] + "," + stItem[1] + ",True," + stItem[3];
							breakCheckedListBox.SetItemChecked(i, true);
							NoticeBreakChange();
							HeaderDataTransmit(i, "bs");				/// ブレークポイント設定コマンド送信処理
						}
					}
				}
				catch {
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		/// ブレークポイント全無効ボタンクリック処理
		/// </summary>
		private void BreakOffbutton_Click(object sender, EventArgs e) {
			bCheckFlag = true;
			if(!DBMparentForm.bTargetRunStatus) {
				try {
					int i = 0;
					int nTotal	= breakCheckedListBox.Items.Count;
					for(i = 0; i < nTotal; ++i) {
						if(breakCheckedListBox.GetItemChecked(i)) {
							string[] stItem = BreakLabelArry[i].ToString().Split(',');
							// Writes lowercase "false". Because only the exact text "True" reads
							// as enabled elsewhere, the entry still counts as disabled.
							BreakLabelArry[i] = stItem[0] + "," + stItem[1] + ",false," + stItem[3];
							breakCheckedListBox.SetItemChecked(i, false);
							NoticeBreakChange();
							HeaderDataTransmit(i, "bs");				/// ブレークポイント設定コマンド送信処理
						}
					}
				}
				catch {
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		///保存ボタンクリック処理
		/// </summary>
		private void SaveButton_Click(object sender, EventArgs e) {
			// Writes BreakLabelArry one entry per line to __break_.info in the debug directory,
			// using the system default encoding and replacing any earlier file. GetAftBreakLabel
			// reads it back in the same format, and nothing is written when the list is empty.
			if(!DBMparentForm.bTargetRunStatus && breakCheckedListBox.Items.Count != 0) {
				bCheckFlag = true;
				try {
					string		stFname = "__break_.info";														// ファイル情報
					int			i		= 0;																	/// ループカウンタ
					int			intCnt	= BreakLabelArry.Count;													/// ブレークポイント配列数
					StreamWriter sw	= new StreamWriter(stDebugPath + stFname, false, Encoding.Default);			/// ブレークポイントファイルのオープン
					for(i = 0; i < intCnt; ++i) {																/// ブレークポイント配列数分繰り返し
						sw.WriteLine(BreakLabelArry[i]);														/// ブレークポイントファイルへのポイント情報書込み
					}
					sw.Close();																					/// ブレークポイントファイルのクローズ
				}
				catch(Exception exp) {
					MessageBox.Show(exp.ToString(), "Debug Monitor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		/// 前回状態取得ボタンクリック処理
		/// </summary>
		private void ImportButton_Click(object sender, EventArgs e) {
			if(!DBMparentForm.bTargetRunStatus) {
				try{
					// Clears all breakpoints, rebuilds the label lists from the parent's table,
					// reloads the saved file, and then drops or re-checks entries against the
					// parent's breakpoint array.
					AllReleasebutton_Click(sender, e);			/// ブレークポイント全削除処理
					bCheckFlag = true;
					addressListBox.Items.Clear();				/// アドレスリストボックスのクリア
					breakCheckedListBox.Items.Clear();			/// ブレークポイントボックスのクリア
					GetAddressLabel();							/// ラベル情報からアドレス、ラベルを取得
					GetAftBreakLabel();							/// 保存したブレークポイント情報の読込
					ResetBreakCheck();							/// ブレークポイントチェック状態の再設定
				}
				catch{
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		/// ブレークポイントチェック項目ダブルクリック処理
		/// </summary>
		private void breakCheckedListBox_DoubleClick(object sender, EventArgs e) {
			string stBstat="";									/// ブレークポイントフラグ
			if(!DBMparentForm.bTargetRunStatus) {
				bCheckFlag = true;
				try {
					int i = breakCheckedListBox.SelectedIndex;
					string[] stItem = BreakLabelArry[i].ToString().Split(',');
					// By the time of the double click the check mark already shows its new state;
					// that state is copied into the entry's third field and sent.
					if(breakCheckedListBox.GetItemChecked(i)) {
						stBstat = ",True,";							/// ブレークポイント設定フラグ
					} else {
						stBstat = ",False,";						/// ブレークポイント設定フラグ
					}
					BreakLabelArry[i] = stItem[0] + "," + stItem[1] + stBstat + stItem[3];
					NoticeBreakChange();
					HeaderDataTransmit(i, "bs");					/// ブレークポイント設定コマンド送信処理
				}
				catch{
				}
				bCheckFlag = false;
			}
		}
		/// <summary>
		/// ブレークポイントチェック項目チェック処理
		/// </summary>
		private void breakCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e) {
			if(!DBMparentForm.bTargetRunStatus)
			{
				// Ignored while bCheckFlag is set, so only user clicks act here. The entry toggled
				// is the selected one, and its third field flips between "True" and "False"; the
				// replacement strings carry their own commas, so "_init,00001000,True,L" becomes
				// "_init,00001000,False,L".
				if(!bCheckFlag) {
					int i = breakCheckedListBox.SelectedIndex;
					string[] stItem = BreakLabelArry[i].ToString().Split(',');
					if(stItem[2].CompareTo("True")==0) {
						stItem[2] = ",False,";
					} else {
						stItem[2] = ",True,";
					}
					BreakLabelArry[i] = stItem[0] + "," + stItem[1] + stItem[2] + stItem[3];
					NoticeBreakChange();
					HeaderDataTransmit(i, "bs");					/// ブレークポイント設定コマンド送信処理
				}
			}
		}
		/// <summary>
		/// アドレス設定ボックスの入力許可処理
		/// </summary>
		private void addressTextBox_Enter(object sender, EventArgs e) {
			if(!DBMparentForm.bTargetRunStatus) {
				bAddressFlag = true;
			}
		}
		/// <summary>
		/// アドレス設定ボックスの入力拒否処理
		/// </summary>
		private void addressTextBox_Leave(object sender, EventArgs e) {
			if(!DBMparentForm.bTargetRunStatus) {
				// Leaving the text box registers its address while bAddressFlag is still true,
				// then returns to label mode.
				SetButton_Click(sender, e);	/// ブレークポイント登録処理
				bAddressFlag = false;
			}
		}
		/// <summary>
		/// ブレークポイントボックスのマウス操作処理
		/// </summary>
		private void breakCheckedListBox_MouseWheel(object sender, MouseEventArgs e) {
			int i = breakCheckedListBox.SelectedIndex;
			int j = e.Delta/(-120);
			if(j>0) {
				if(i < (iLineCount - 1)) {	i++; }
			}else{
				if(i > 0) { i--; }
			}
		}
		/// <summary>
		/// ブレークポイントボックスのマウス操作処理
		/// </summary>
		private void breakCheckedListBox_MouseDown(object sender, MouseEventArgs e) {
			// The right button opens the property dialog for the selected breakpoint.
			if((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right) {
				if(!DBMparentForm.bTargetRunStatus)
				{
					SetBreakProperty();	/// ブレークポイントプロパティ設定ダイアログ表示呼出し
				}
			}
		}
		/// <summary>
		/// ブレークアドレスフォームをクローズ(ブレークポイントセットフォームクリア処理)
		/// </summary>
		private void breakAddressForm_FormClosed(object sender, FormClosedEventArgs e) {
			// Tells the parent form that this window is gone.
			DBMparentForm.progbreakFormClear();		/// ブレークポイントセットフォームクリア処理
		}	
		/// <summary>
		/// アドレスボックスのマウス操作処理
		/// </summary>
		private void addressListBox_MouseDown(object sender, MouseEventArgs e) {
			switch(e.Button) {
				case MouseButtons.Left:
					// A double left click registers the selected label, or the typed address in
					// address mode; other buttons are ignored.
					if(e.Clicks == 2) {
						if(!DBMparentForm.bTargetRunStatus)
						{
							bCheckFlag = true;
							if(!bAddressFlag)
							{
								SetLabelText();					/// ブレークラベルセット処理
							} else {
								SetAddressText();				/// ブレークアドレスセット処理
							}
							bCheckFlag = false;
						}
					}
					break;
				case MouseButtons.Right:
					break;
				case MouseButtons.Middle:
					break;
				case MouseButtons.XButton1:
					break;
				case MouseButtons.XButton2:
					break;
				default:
					break;
			}

		}
		/// <summary>
		/// ブレークポイント削除処理
		/// </summary>
		private void DelteBreakLabe() {
			// Removes the selected breakpoint. A label entry goes back to the left list, the
			// target gets a "bd" command, and the entry leaves both BreakLabelArry and the checked
			// list.
			bCheckFlag = true;
			string[] stBrkItem;										//ブレーク配列
			string stLabelAddrerss = "";
			string Address = "";
			int intCnt = 0;
			int gnt = 0;
			try {
				int i = breakCheckedListBox.SelectedIndex;			/// ブレークポイントボックスの選択リスト取得
				int j = addressListBox.Items.Count;
				string[] stItem = BreakLabelArry[i].ToString().Split(',');
				stLabelAddrerss = stItem[0] + "," + stItem[1].ToLower();
				// Only label breakpoints return to the left side. The checked-list text is the
				// display string, so BaseLabelArry regains "display,address" and is re-sorted to
				// stay aligned with the sorted list box; address entries just disappear.
				if(stItem[3] == "L") {
					Address = breakCheckedListBox.SelectedItem.ToString();
					BaseLabelArry.Add(Address + "," + stItem[1]);
					BaseLabelArry.Sort();
					addressListBox.Items.Add(Address);
				}
				intCnt = BreakLabelArry.Count;
				// Finds the same breakpoint by "label,address" with the address lowercased; gnt
				// ends equal to the count if nothing matches.
				for(gnt = 0; gnt < intCnt; gnt++) {
					stBrkItem = BreakLabelArry[gnt].ToString().Split(',');
					Address = stBrkItem[0] + "," + stBrkItem[1].ToLower();
					if(Address.CompareTo(stLabelAddrerss) == 0) {//BreakLabelArryからブレークポイントへのインデックス検索
						break;
					}
				}
				SourceListForm SLF = new SourceListForm();			//ソースリストフォームのクラスメソッドを展開
				SLF.RecordDeleteAddress(stLabelAddrerss); 			//ブレークポイントボックスで選択した項目の行色をクリア
				// Sent before the entry is removed, while index i still points at it in the array
				// that HeaderDataTransmit reads.
				HeaderDataTransmit(i, "bd");							/// ブレークポイント削除コマンド送信処理
				BreakLabelArry.RemoveAt(gnt);							/// BreakLabelArrayからブレークポイントの項目を削除
				breakCheckedListBox.Items.RemoveAt(i);					/// ブレークポイントボックスから対象の項目を削除
				NoticeBreakChange();							/// ブレーク情報変更通知処理
				// After the last item is removed, index i is out of range and the setter throws,
				// so the previous row is selected instead. On an empty list that index is -1,
				// which leaves nothing selected.
				try{
					breakCheckedListBox.SelectedIndex = i;				/// ブレークポイントボックスの選択リストを対象リスト行へ戻す
				}
				catch{
					breakCheckedListBox.SelectedIndex = i-1;			/// ブレークポイントボックスの選択リストを前リストへ戻す
				}
			}
			catch{
			}
			bCheckFlag = false;
		}
		/// <summary>
		/// ラベル情報からアドレス、ラベルを取得
		/// </summary>
		public void GetAddressLabel() {
			string[] stItem;
			string stItemName;
			string stWork = "";		/// 作業用文字列
			string stLabel = "";	/// ラベル
			int iLength = 0;		/// ラベル文字数
			int i = 0;
			// Rebuilds both label lists from the first iTextA2LCount entries of the parent's label
			// table; any registered breakpoints in BreakLabelArry are discarded here.
			BaseLabelArry = new ArrayList();	//ラベル情報クラスのアレイを取得
			BreakLabelArry = new ArrayList();
			for (i = 0; i < DBMparentForm.iTextA2LCount; i++) { /// ソース行番号構造体のデータ件数まで繰り返し
				stItem = DBMparentForm.strctTextA2L[i].stModule.Split('\\');
				stItemName = stItem[stItem.Length - 1];
				stLabel = DBMparentForm.strctTextA2L[i].stLabel;
				iLength = stLabel.Length;
				// A leading underscore is dropped except for source type "a"; SetLabelText puts it
				// back when a label is registered.
				if (DBMparentForm.strctTextA2L[i].stSourceType != "a" && iLength != 0) {
					stWork = stLabel.Substring(0, 1);
					if (stWork == "_") {
						stLabel = stLabel.Substring(1, iLength - 1);
					}
				}
				stWork = stItemName + "、" + stLabel + " " + DBMparentForm.strctTextA2L[i].iLineNo.ToString() + "行";
				BaseLabelArry.Add(stWork + "," + DBMparentForm.strctTextA2L[i].stAddrerss);
				BreakLabelArry.Add(stWork);
			}
			BaseLabelArry.Sort();
			addressListBox.Items.Clear();
			// BreakLabelArry briefly holds the display strings only to fill the list box, and is
			// emptied afterwards.
			for (i = 0; i < BreakLabelArry.Count; i++) {
				stLabel = (string)BreakLabelArry[i];
				addressListBox.Items.Add(stLabel);
			}
			BreakLabelArry = new ArrayList();
			if (addressListBox.Items.Count > 0) {
				addressListBox.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// 保存したブレークポイント情報の読込処理
		/// </summary>
		private void GetAftBreakLabel() {
			int intCnt		= 0;				/// intCnt:BreakLabelArry配列数
			int i			= 0;
			string stLine	= "";				/// stLine:ファイル読込用
			string[] stItem	= null;
			bool bBstat		= false;			/// BreakLabelArry項目チェック
			string stFname	= "__break_.info";
			try {
				// Each saved line is appended to BreakLabelArry as it is; a missing or unreadable
				// file ends in the catch, and the lists stay as they are.
				StreamReader sr = new StreamReader(stDebugPath+stFname, Encoding.Default);									/// Debugディレクトリ配下の__break_.infoファイルのオープン
				while (sr.Peek() > -1) {																		/// __break_.infoファイルが終了でなかったら繰り返し
					stLine = sr.ReadLine();																	/// __break_.infoファイルから1行読み込む
					BreakLabelArry.Add(stLine);																/// BreakLabelArry配列に読込んだデータを格納
					intCnt++;																					/// BreakLabelArry配列数をインクリメント
				}
				sr.Close();																						/// Debugディレクトリ配下の__break_.infoファイルのクローズ
				// SetLabelText registers the label currently selected on the left.
				SetLabelText();																					/// ブレークポイント設定
				for (i = 0; i < intCnt; i++) {																	/// BreakLabelArry配列数分繰り返し
					stItem = BreakLabelArry[i].ToString().Split(',');									/// stItem:BreakLabelArry配列の移動先領域
					NoticeBreakChange();																	/// ブレーク情報変更通知
					HeaderDataTransmit(i, "bs");															/// ブレークポイント設定コマンド送信処理
					// For each loaded entry, the code sends it, drops "field0,field1" from
					// BaseLabelArry, adds field 0 to the checked list with its saved state, and
					// removes field 0 from the left list.
					stLine = stItem[0] + "," + stItem[1];													/// BaseLabelArry配列からBreakLabelArry配列の同じデータを削除
					BaseLabelArry.Remove(stLine);
					if (stItem[2].CompareTo("True")==0) { bBstat = true; } else { bBstat = false; }			/// BreakLabelArry配列のブレークポイント設定ならば
					breakCheckedListBox.Items.Add(stItem[0]);												/// BreakLabelArry配列のラベルをブレークポイントボックスに入力
					breakCheckedListBox.SetItemChecked(i, bBstat);											/// BreakLabelArry配列のブレークポイント項目ステータスを反映
					addressListBox.Items.Remove(stItem[0]);													/// アドレスリストボックスから削除
				}
			}
			catch{
			}
		}
		/// <summary>
		/// ブレークポイント全削除後のブレークポイントリセットチェック処理
		/// </summary>
		private void ResetBreakCheck() {
			try {
				int i = 0, gnt = 0;
				string stLabel = "";											/// BreakLabelArry配列のラベルのクリア
				string stBreakList = "";										/// BreakLabelArry配列格納用
				strctPorgBreak = DBMparentForm.ToPorgBreak();					//プログラムポインターハーダー構造体参照
				string[] stItem;
				int intCnt = breakCheckedListBox.Items.Count;
				// Runs from the last item down, so RemoveAt(i) never shifts an item that has not
				// been visited yet.
				for (i = intCnt-1; i > -1; i--) {								/// ブレークポイント数カウント分繰り返し
					breakCheckedListBox.SelectedIndex = i;						/// ブレークポイント数カウント位置参照
					stLabel = (string)breakCheckedListBox.SelectedItem;			/// ブレークポイント数カウント位置参照
					stBreakList = BreakLabelArry[i].ToString();					/// ブレークポイント数カウント位置参照
					stItem = stBreakList.ToString().Split(',');			/// stItem:プログラムポインターのラベル取得
					// Scans the parent's breakpoint array up to the first entry with an empty
					// label, which acts as the terminator. If no label has matched by then, the
					// item is removed; a match sets its check mark from the saved third field.
					// Without such an entry the index runs past the array and the outer catch ends
					// the whole pass.
					for (gnt = 0; ; gnt++) {
						if (String.IsNullOrEmpty(strctPorgBreak[gnt].stLabel)){		/// ブレークポイントからラベル記述がなくなったら
							BreakLabelArry.RemoveAt(i);					/// BreakLabelArry配列の該当項目を削除
							breakCheckedListBox.Items.RemoveAt(i);		/// ブレークポイントボックスからラベル文字列を削除
							break;											/// 繰り返し中断
						}
						if(stLabel == strctPorgBreak[gnt].stLabel){			/// ブレークポイントのラベルとブレークポイントボックスのラベルが一致したら
							if (stItem[2].CompareTo("True")==0) {		/// 有効ならば
								breakCheckedListBox.SetItemChecked(i, true);				/// チェックする
								break;										/// 繰り返し中断
							}
							breakCheckedListBox.SetItemChecked(i, false);				/// チェックを外す
							break;											/// 繰り返し中断
						}
					}
				}
			}
			catch{
			}
		}
		/// <summary>
		/// ブレークポイント編集ボックスのベースアドレスの取得処理
		/// </summary>
		private void GetBaseAddress() {
			// The first and last lines of __Usertext_.nm give the top and bottom of the text area,
			// each taken from the field before the first comma; with a single line both get the
			// same value. An empty or missing file throws into the catch, and the old values
			// remain.
			try {
				string[] stItem;
				StreamReader sr = new StreamReader(stDebugPath + "__Usertext_.nm", Encoding.Default);/// Debugディレクトリ配下の__Usertext_.nmファイルのオープン
				string stLine = sr.ReadLine().ToString();					/// __Usertext_.nmファイルの読取り
				stItem = stLine.Split(',');								/// __Usertext_.nmファイルの記述内容先頭アドレスをstItem[0]へ代入
				TextTopAddress = stItem[0];									/// stItem[0]をテキスト領域先頭アドレスへコピー
				while (sr.Peek() > -1) {									/// __Usertext_.nmファイルの記述内容をファイル終了まで繰返し
					stLine = sr.ReadLine().ToString();						/// __Usertext_.nmファイルの読込
					stItem = stLine.Split(',');							/// stItem:テキスト領域最終行アドレスをstItem[0]へ代入
				}
				TextBottomAddress = stItem[0];								/// stItem[0]をテキスト領域最終行アドレスへコピー
				sr.Close();													/// __Usertext_.nmファイルのクローズ
			}
			catch {
			}
		}
		/// <summary>
		/// ラベルブレークポイント編集ボックスの設定処理
		/// </summary>
		/// <returns>bBreakset</returns>
		private bool SetLabelText() {
			// Registers the label selected in addressListBox, at most one per call, and returns
			// true if it did. The base entry is taken apart to rebuild the raw label: "main.c、init
			// 12行,00001000" splits into display and address, the display into "main.c" and "init
			// 12行", the module into "main" and ".c", and the rest into "init" and "12行".
			string[]	stItem, stItemSUB;
			int			index	= -1;								/// index:選択行番号
			int			breakNo	= 0;								/// breakNo:インデックス用No.
			string		stLabel	= "";								/// stLabel:ブレークシンボル
			int			breakSetMax = BreakNumFull;						/// breakSetMax:プログラムブレークポイント数
			int			brkCnt = breakCheckedListBox.Items.Count;			/// brkCnt:ブレークボックスのアイテム数
			int[]		breakNoArray = new int[BreakNumFull];				/// breakNoArray:アドレスリストボックスのアイテム格納
			bool		bBreakset = false;									/// bBreakset:ブレークポイント設定済
			bool		bDobuleFlag = false;								/// bDobuleFlag:ブレークポイント有効
			try {
				if (brkCnt >= breakSetMax) {											/// ブレークポイント数がプログラムブレークポイント数以上になった
					MessageBox.Show("ブレークポイントが満杯です。", "Debug Monitor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				} else {													/// ブレークポイント数がプログラムブレークポイント数未満だったら
					index = addressListBox.SelectedIndex;					/// index:ブレークポイントへ移動選択したリストボックスのインデックス番号を参照
					if (index != -1) {										/// ブレークポイントへ移動選択したリストボックスにインデックスが設定されていたら
						stItem = BaseLabelArry[index].ToString().Split(',');/// stItem:BaseLabelArryの同エントリー格納
						breakCheckedListBox.Items.Add(stItem[0]);			/// stItem:BaseLabelArryの同エントリーをブレークリストボックスに格納
						stLabel = stItem[1];								/// stLabel:アドレスをstLabelに格納
						stItem = stItem[0].Split('、');					/// stItem:項目を「、」で分割し配列stItem[]へ格納
						stItemSUB = stItem[0].Split('.');			/// stItem[0]:拡張子分ラベルを項目分割しstItemSUB[0],stItemSUB[1]へ格納
						stItemSUB[1] = "." + stItemSUB[1];					/// stItemSUB[1]に"."を記述
						stItem = stItem[1].Split(' ');						/// stItem:stItem[0]にラベルをstItem[1]に行番号格納
						// An underscore is prefixed unless the module extension is ".lstobj" or
						// the label starts with '.', which gives "_init,00001000,True,L" for the
						// example.
						if ((stItemSUB[1].CompareTo(".lstobj") != 0) && (stItem[0].Substring(0, 1) != ".")) {/// 拡張子が.lstobjでなく、最初の文字が.でなければ
							stItem[0] = "_" + stItem[0];/// stItem:stItem[0]にラベルを記述
						}
						BreakLabelArry.Add(stItem[0] + "," + stLabel + ",True,L");/// BreakLabelArryに追加
						breakNoArray[breakNo] = index;						/// breakNoArray[breakNo]にリストボックスのインデックスへ格納
						breakNo++;											/// breakNoインクリメント
						brkCnt++;											/// brkCntインクリメント
						bBreakset = true;									/// ブレークポイント設定済
					}
				}
				// Finds the first entry with the same address (stLabel holds the address here),
				// sets its check mark from that entry, and sends it with the "br" command.
				if (bBreakset == true) {									/// ブレークポイント設定済ならば
					for (index = 0; index < brkCnt; index++) {				/// ブレークポイント数繰り返し
						stItem = BreakLabelArry[index].ToString().Split(',');/// stItem:BreakLabelArryのエントリー数格納
						if (stLabel.CompareTo(stItem[1]) == 0) {			/// stItem:stLabelとそのエントリーが同じならば
							if (stItem[2].CompareTo("True")==0) { bDobuleFlag = true; } else { bDobuleFlag = false; }
							breakCheckedListBox.SetItemChecked(index, bDobuleFlag);					/// ブレークカウント数のインデックスチェック処理
							NoticeBreakChange();													/// ブレーク情報変更通知
							HeaderDataTransmit(index, "br");
							break;
						}
					}
					// Removes the registered label from BaseLabelArry and from the list box at the
					// same index; going backwards keeps earlier indices valid.
					for (index = breakNo - 1; index > -1; index--) {									/// 登録したブレークポイント数繰り返し
						BaseLabelArry.RemoveAt(breakNoArray[index]);							/// BaseLabelArryの指定位置の配列を削除
						addressListBox.Items.RemoveAt(breakNoArray[index]);						/// addressListBoxの指定位置の配列を削除
					}
				}
			} catch {
			}
			return bBreakset;
		}
		/// <summary>
		/// アドレスブレークポイント編集ボックスクリック時の設定処理
		/// </summary>
		/// <returns>bAddressset</returns>
		private bool SetAddressText() {
			// Registers the hex address typed in addressTextBox and clears the box in every case.
			// Text that is not hex or does not fit in 32 bits makes Convert throw, which ends in
			// the "アドレス異常" message; an unset text range does the same.
			bool bAddressset = false;								/// bAddressset:ブレークポイント設定済
			try {
				int	 breakSetMax = BreakNumFull;						/// プログラムブレークポイント数
				int brkCnt = breakCheckedListBox.Items.Count;		/// brkCnt:ブレークボックスのアイテム数			
				int intCnt = 0;										/// intCnt:BreakLabelArryのエントリー数格納	
				string stMassage = "";								/// stMassage:メッセージ用
				string stAddress = addressTextBox.Text;			/// アドレスエディットボックス文字参照処理
				if(addressTextBox.Text!="") {						//アドレスボックスが空でないならば
					uint BPAddress	= Convert.ToUInt32(stAddress,16);		/// アドレスボックスに入力したアドレスを16進数に変換
					uint topadr  = Convert.ToUInt32(TextTopAddress, 16);	/// テキスト領域先頭アドレスを16進数に変換
					uint boadr   = Convert.ToUInt32(TextBottomAddress, 16);	/// テキスト領域最終行アドレスを16進数に変換
					// Odd addresses are refused, as are addresses outside TextTopAddress to
					// TextBottomAddress.
					uint remaind = BPAddress %2 ;							/// アドレス偶奇数設定
					if (brkCnt >= breakSetMax) {						/// ブレークポイント数がプログラムブレークポイント数以上になった
						MessageBox.Show("ブレークポイントフル" + "　　　　", "Debug Monitor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					} else {											/// ブレークポイント数がプログラムブレークポイント数未満だったら
						if (remaind == 0) {								/// アドレス偶奇数設定が偶数ならば
							if( (BPAddress >= topadr) && (BPAddress <= boadr)) {/// アドレスがテキスト先頭アドレスからテキスト最終行アドレスの範囲内なら
								// The address is left-padded to 8 digits so it compares with the
								// stored address text; for example "1a0" becomes "000001a0".
								while (stAddress.Length < 8) {								/// 8桁まで0パディング
									stAddress = "0" + stAddress;
								}
								// Case 0 adds a new address breakpoint such as
								// "000001a0,000001a0,True,A". Case 1 means the address belongs to
								// a label, which IsDoubleRec has just selected, so it is
								// registered as a label breakpoint. Case 2 means it is already
								// registered, and nothing happens, with no message.
								switch(IsDoubleRec(stAddress)) {
								case 0:																/// 登録済でもラベルでもない
									breakCheckedListBox.Items.Add(stAddress);					/// ブレークポイント編集ボックスにブレーク情報を記述
									breakCheckedListBox.SelectedItem = stAddress;				/// ブレークポイント編集ボックスの選択ブレークラベルをstAddressへ代入
									intCnt = breakCheckedListBox.SelectedIndex;					/// ブレークポイント編集ボックスの選択ブレークラベルのインデックス番号intCntへ代入
									breakCheckedListBox.SetItemChecked(intCnt, true);			/// ブレークポイント編集ボックスの選択項目をチェック
									BreakLabelArry.Add(stAddress + "," + stAddress + ",True,A");/// 項目間にカンマを挿入してBreakLabelArryの配列へ格納
									NoticeBreakChange();										/// ブレーク情報変更通知
									intCnt = BreakLabelArry.Count - 1;							/// BreakLabelArray配列の最終インデックス番号をintCntへ代入
									HeaderDataTransmit(intCnt, "bs");							/// ブレークポイント設定コマンド送信処理
									bAddressset = true;											/// ブレークポイント設定完了
									break;
								case 1:																/// ラベル一覧に同じアドレスがある場合
									bAddressset = SetLabelText();											/// ブレークポイント作成処理
									break;
								default:
									break;
								}
							} else {																/// アドレスがテキスト領域内になかったら
								stMassage = "プログラムアドレス外です。" + "　　　";
							}
						} else {																	/// アドレス偶奇数設定が奇数ならば
							stMassage = "偶数アドレスにして下さい。" + "　　　";
						}
						if(stMassage != "") {
							MessageBox.Show(stMassage, "Debug Monitor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
				}
			}
			catch {
				MessageBox.Show("アドレス異常" + "　　　　", "Debug Monitor",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
			addressTextBox.Text="";
			return bAddressset;
		}
		/// <summary>
		/// アドレスブレークポイント:2度目の編集ボックスのアドレス決定検索処理
		/// </summary>
		/// <param name="stAddress"></param>
		/// <returns>IsDoubleRec</returns>
		private int IsDoubleRec(string stAddress) {
			// Returns 2 if a registered entry already has this address, and 1 if an unregistered
			// label has it, after selecting and focusing that row of the left list through the
			// index alignment. Otherwise it returns 0. Matching is exact and case-sensitive.
			int intCnt = 0;							//作業データカウント
			int intMaxAdr = BreakLabelArry.Count;	//作業データ最大件数
			string[] stItem;							//作業データ用
			int IsDouble = 0;						//アドレス採否結果反映用
			for(intCnt=0; intCnt<intMaxAdr; intCnt++) {/// BreakLabelArryから検索
				stItem = BreakLabelArry[intCnt].ToString().Split(',');/// stItem:BreakLabelArryからstItemを参照
				if(stItem[1].ToString().CompareTo(stAddress) == 0) {/// BreakLabelArryとstAddressが同じだったら
					IsDouble = 2;					/// 戻り値2
					break;							/// 配列検索中断
				}
			}
			if(IsDouble == 0) {						/// BreakLabelArryに記述がなかったら
				intMaxAdr = BaseLabelArry.Count;	/// 作業データ最大件数にBaseLabelArryカウントを代入
				for(intCnt=0; intCnt<intMaxAdr; intCnt++) {	/// BaseLabelArryから検索
					stItem = BaseLabelArry[intCnt].ToString().Split(',');/// stItem:BaseLabelArryからstItemを参照
					if(stItem[1].ToString().CompareTo(stAddress) == 0) {/// BaseLabelArryとstAddressが同じだったら検索した項目を選択状態にしてアドレスリストボックスをアクティブにする
						addressListBox.SelectedIndex = intCnt;			/// stItemのインデックス番号を代入
						addressListBox.Focus();							/// アドレスリストボックスをアクティブにする
						IsDouble = 1;									/// 戻り値1
						break;											/// 配列検索中断
					}
				}
			}
			return IsDouble;				/// 検索結果を返す
		}
		/// <summary>
		/// アドレスに対応するBreakLabelArryのインデックス検索処理
		/// </summary>
		private int IsAddresIndex(string stAddress) {
			// Returns the index of the first entry whose address field equals stAddress, or the
			// list count, not -1, when none does.
			int intMaxAdr = BreakLabelArry.Count;	/// BreakLabelArrayのカウント数を格納
			int intCnt = -1;
			string[] stItem;
			for(intCnt=0 ; intCnt<intMaxAdr ; intCnt++) {/// BreakLabelArrayのカウント数分繰り返し
				stItem = BreakLabelArry[intCnt].ToString().Split(',');/// stItemにBreakLabelArrayの項目を代入
				if (stItem[1].ToString().CompareTo(stAddress) == 0) {/// BreakLabelArrayのアドレスとstAddressが同じだったら
					break;							/// 繰り返し中断
				}
			}
			return intCnt;
		}
		/// <summary>
		/// ブレークポイントボックスのチェック処理
		/// </summary>
		private void SetBreakBox() {
			// Applies a change the parent posted through its change flag. Code 3 deletes the entry
			// matching stChangeLabel and stChangeAddress; any other code discards BreakLabelArry
			// and the checked list and rebuilds both from the parent's breakpoint array. Either
			// way the flag is reset to "-1,," so CheckBreakChange does not pick up the same
			// request again.
			string[] stPath, stItem;
			string stDispLabel = "";
			string stLabel = "";
			string stBreakList = "";
			int intMaxCnt = 0;
			int intCnt = 0;
			int gnt = 0;
			int intBaseCnt = 0;
			bool bEditFileOnly = false;
			bCheckFlag = true;
			if (iChangeCode == BreakDeleteCode){	/// ブレークポイント削除要求だったら
				ipBreakSetFormNo = 1;									///削除コマンドの送信を抑止
				intMaxCnt = BreakLabelArry.Count;							/// BreakLabelArrayのカウント数をintMaxCntへ書き込み
				for (intCnt = 0; (intMaxCnt > intCnt); intCnt++) {		/// BreakLabelArrayの書き込み数分繰り返し
					stLabel = stChangeLabel + "," + stChangeAddress;		/// stLabelに項目間をカンマで区切ってstChangeLabelとstChangeAddressを代入
					stItem = BreakLabelArry[intCnt].ToString().Split(',');/// BreakLabelArrayから取得してstItemに詰替
					// Compared as "label,address" with the address lowercased on both sides.
					stItem[1] = stItem[1].ToLower();						/// stItem[1]の文字を全部小文字に統一
					stItem[0] = stItem[0] + "," + stItem[1];				/// 項目間にカンマを挿入
					if (stLabel.CompareTo(stItem[0]) == 0) {				/// stLabelとstItemが同じだったら
						breakCheckedListBox.SelectedIndex = intCnt;			/// 該当インデックスをbreakCheckedListBoxへ代入
						DelteBreakLabe();									/// ブレークポイント削除
						break;												/// stLabelとstItemの比較終了
					}
				}
				DBMparentForm.SetBreakAddressChange(FreeBreakJobNo.ToString() + ",,");		/// ブレークポイントフォームフラグへ(-1+カンマ+カンマを送信)
				ipBreakSetFormNo = 0;
			}
			else{
				strctPorgBreak = DBMparentForm.ToPorgBreak();		/// プログラムポインターハーダー構造体参照
				intMaxCnt = strctPorgBreak.Length;
				BreakLabelArry = new ArrayList();
				breakCheckedListBox.Items.Clear();
				for(intCnt=0; intCnt<intMaxCnt; intCnt++) {	/// プログラムポインターハーダー構造体の件数分繰り返し
					// The first entry with no address marks the end of the array.
					if(strctPorgBreak[intCnt].stAddrerss == null || strctPorgBreak[intCnt].stAddrerss == "") { break; }/// アドレスが記述されていなかったら繰り返し中断
					stBreakList = strctPorgBreak[intCnt].stLabel + ","+ strctPorgBreak[intCnt].stAddrerss ;/// stLabelとstAddrerssを項目間にカンマを挿入して文字列としてstBreakListへ代入
					if (strctPorgBreak[intCnt].bStat == true) { stBreakList += ",True"; } else { stBreakList += ",False"; }
					if (strctPorgBreak[intCnt].iLineNo == 0) { stBreakList += ",A"; } else { stBreakList += ",L"; }
					BreakLabelArry.Add(stBreakList);					/// BreakLabelArrayへブレークポイント格納
					stPath = strctPorgBreak[intCnt].stModule.Split('\\');
					stLabel = strctPorgBreak[intCnt].stLabel.Substring(0,1);
					if (stLabel == "_") {/// ラベルが_で始まっていたら
						stLabel = strctPorgBreak[intCnt].stLabel.Substring(1, (strctPorgBreak[intCnt].stLabel.Length - 1 ));
					} else {
						stLabel = strctPorgBreak[intCnt].stLabel;
					}
					stDispLabel = stPath[stPath.Length - 1] + "、" + stLabel + " " + strctPorgBreak[intCnt].iLineNo.ToString() + "行";
					breakCheckedListBox.Items.Add(stDispLabel);					/// ブレークポイントボックスにstDispLabelを記述
					gnt = breakCheckedListBox.Items.Count - 1;					/// gntへブレークポイントボックスの最終インデックスを代入
					breakCheckedListBox.SetItemChecked(gnt, strctPorgBreak[intCnt].bStat);/// 有効状態を反映
					breakCheckedListBox.SelectedIndex = intCnt;
				}
				DBMparentForm.SetBreakAddressChange(FreeBreakJobNo.ToString() + ",,");		/// ブレークポイントフォームフラグへ(-1+カンマ+カンマを送信)
				// Label breakpoints are removed from the left side. The base entry text is rebuilt
				// the same way as in GetAddressLabel, and the first exact match in BaseLabelArry
				// is removed together with the list box item at the same index.
				for (intCnt=0; intCnt < intMaxCnt; intCnt++) {/// プログラムポインターハーダー構造体のチェック
					if(strctPorgBreak[intCnt].stAddrerss == null || strctPorgBreak[intCnt].stAddrerss == "") { break; }				/// アドレスが記述されていなかったら繰り返し中断
					bEditFileOnly = false;
					if (strctPorgBreak[intCnt].iLineNo == 0) { bEditFileOnly = true; }
					if (!bEditFileOnly) {										/// アドレスブレークでないならば
						intBaseCnt = BaseLabelArry.Count;	/// BaseLabelArryの件数を格納
						for (gnt=0; gnt < intBaseCnt; gnt++) {				///　ブレークラベル分繰り返し
							stDispLabel = strctPorgBreak[intCnt].stLabel;
							stLabel = stDispLabel.Substring(0,1);
							if (stLabel == "_") {
								stDispLabel = stDispLabel.Substring(1, (stDispLabel.Length - 1 ));
							}
							stItem = strctPorgBreak[intCnt].stModule.Split('\\');
							stLabel = stItem[stItem.Length - 1] + "、";
							stLabel = stLabel + stDispLabel + " ";
							stLabel = stLabel + strctPorgBreak[intCnt].iLineNo.ToString() + "行,";
							stLabel += strctPorgBreak[intCnt].stAddrerss;	/// Strct.stAddrerssの文字列を追加
							if (stLabel.CompareTo(BaseLabelArry[gnt].ToString()) == 0) {	/// stLabelとBaseLabelArryの文字列が一致したら
								BaseLabelArry.RemoveAt(gnt);					/// BaseLabelArrayから該当項目を削除
								addressListBox.Items.RemoveAt(gnt);			/// addressListBoxのボックスから該当項目を削除
								break;
							}
						}
					}
				}
			}
			bCheckFlag = false;
		}
		/// <summary>
		/// ブレーク情報変更通知処理
		/// </summary>
		private void NoticeBreakChange() {
			// Hands the current BreakLabelArry to the parent and raises the parent's change flag;
			// most paths call this just before HeaderDataTransmit.
			DBMparentForm.SetBreakAddrPoint(BreakLabelArry);	/// ブレークアドレスフォームコード情報BreakLabelArryのポインタ設定処理
			DBMparentForm.SetBreakFormChange(true);				/// ブレークボックスフォームコード情報チェック
		}
		/// <summary>
		/// ブレーク情報送信処理
		/// </summary>
		public void HeaderDataTransmit(int index, string command) {
			// Builds one command and queues it through SetTransmitRequest, with address and data
			// type taken from entry index of the array returned by ToPorgBreak. For "bs", the
			// header from MakeTransHead is followed by a 5-byte payload. The hit count sits at the
			// header length and the break occurrence two bytes later, both read from
			// DBMparentForm.strctPorgBreak and passed through ConvertEndian, and the last byte is
			// 1 or 0 for enabled. Other commands carry no payload.
			byte[] stHeader, stSend;
			byte[] stArry = new byte[2];
			int plus = 0;								/// 配列数をずらす
			if(ipBreakSetFormNo == 0) {
				strctPorgBreak = DBMparentForm.ToPorgBreak();
				if(command.CompareTo("bs") == 0) {
					stHeader = DBMparentForm.MakeTransHead(command, strctPorgBreak[index].stAddrerss, 0, strctPorgBreak[index].iDataType, 5);/// 送信するヘッダー(ペイロード5バイト)
					stSend = new byte[stHeader.Length + 5];
					stHeader.CopyTo(stSend, 0);									/// stSendの領域にstHeaderを追加
					stArry = BitConverter.GetBytes(DBMparentForm.strctPorgBreak[index].uiHitCount);/// uiHitCountをバイト配列に変換
					stArry = DBMparentForm.ConvertEndian(stArry);				/// バイトオーダーを変更
					plus = stHeader.Length;										/// plus:ヘッダー長
					stArry.CopyTo(stSend, plus);
					plus += 2;
					stArry = BitConverter.GetBytes(DBMparentForm.strctPorgBreak[index].uiBreakOccurrence);/// uiBreakOccurrenceをバイト配列に変換
					stArry = DBMparentForm.ConvertEndian(stArry);				/// バイトオーダーを変更
					stArry.CopyTo(stSend, plus);
					plus += 2;
					if(DBMparentForm.strctPorgBreak[index].bStat) {
						stSend[plus] = 1;
					} else {
						stSend[plus] = 0;
					}
				} else {
					stSend = DBMparentForm.MakeTransHead(command, strctPorgBreak[index].stAddrerss, 0, strctPorgBreak[index].iDataType, 0);/// ペイロードなしのコマンド
				}
				DBMparentForm.SetTransmitRequest(stSend);	/// 送信情報を送信予定データにセット
			}
		}
		/// <summary>
		/// ブレークアドレス情報取得タイマー割込処理
		/// </summary>
		private void breakAddressTimer_Tick(object sender, EventArgs e) {
			// Ticks every 100 ms, the default interval, unless the constructor changed it. The
			// idle state polls for work, and SetJobNo is set only by CheckBreakChange.
			switch (JobNo) {
			case SetJobNo:						//ブレークポイントボックスの再設定
				SetBreakBox();
				JobNo = FreeBreakJobNo;														/// ブレーク番号に-1を代入
				break;
			case NoCheckJobNo:
				JobNo = FreeBreakJobNo;														/// ブレーク番号に-1を代入
				break;
			case FormCloseJobNo:
				Close();
				Dispose();
				break;
			default:									//ブレーク変更情報・受信コマンドのチェック
				CheckBreakChange();				/// アドレスブレークポイント情報取得
				IsCommmandNo();
				break;
			}
		}
		/// <summary>
		/// ブレークプロパティ設定ダイアログ表示,ブレークポイントボックス呼出し
		/// </summary>
		private void SetBreakProperty() {
			// The selected index reaches the dialog through DBMparentForm.BreakPropertyIndex. With
			// no selection it is -1 and no dialog opens; after the modal dialog returns, the entry
			// is sent again with "bs".
			try {
				int intCnt = breakCheckedListBox.Items.Count;
				if (intCnt != 0) {
					strctPorgBreak = DBMparentForm.ToPorgBreak();				/// プログラムポインターハーダー構造体参照
					DBMparentForm.BreakPropertyIndex = breakCheckedListBox.SelectedIndex;/// BreakPropertyIndex:選択したインデックス数を設定
					if (DBMparentForm.BreakPropertyIndex != FreeBreakJobNo) {				/// BreakPropertyIndex:-1でなければ
						breakPropertyForm BPW = new breakPropertyForm();
						BPW.ShowDialog();									/// ブレークポイントプロパティ設定ダイアログ表示
						HeaderDataTransmit(DBMparentForm.BreakPropertyIndex, "bs");	/// ブレークポイント設定コマンド送信処理
					}
				}
			}
			catch {
			}
		}
		/// <summary>
		/// ブレークアドレスフォーム情報取得
		/// </summary>
		private void CheckBreakChange() {
			// The parent's flag has the form "code,label,address", and anything without exactly
			// three fields is ignored. short.Parse needs a decimal code in the first field. A code
			// other than -1 stores the label and the lowercased address and sets SetJobNo, so
			// SetBreakBox runs on the next tick.
			string stMulti = DBMparentForm.BreakAddrChangeFlag;				/// stMulti:ブレークアドレスフォームモード情報参照
			string[] stItem = stMulti.Split(',');							/// stItemへカンマで区切った配列を参照
			if (stItem.Length == 3) {
				iChangeCode = short.Parse(stItem[0]);										/// stItem[0]を数値認識させる
				if (iChangeCode != FreeBreakJobNo) {										/// -1でなければ
					stChangeLabel = stItem[1];					/// 変更対象のラベル
					stChangeAddress = stItem[2].ToLower();					/// 変更対象のアドレス
					JobNo = SetJobNo;										/// ブレーク番号に0を代入
				}
			}
		}
		/// <summary>
		/// 現在処理中のものを把握
		/// </summary>
		private void IsCommmandNo() {
			// Compares the received command number with the status values for "bs" and "bd". On a
			// match the received command is cleared, the receive header is kept in
			// SerialReceiveHeadr, and the timer returns to idle.
			int intOldFlag = DBMparentForm.AnalyzeReceiveCommand("bs");	/// ブレークセットコマンドのステータスをチェック
			int intDeleteFlag = DBMparentForm.AnalyzeReceiveCommand("bd");	/// ブレークデリートコマンドのステータスをチェック
			int intFileFlag = DBMparentForm.GetReceiveCommand();			/// 受信コマンドをチェック
			if(intOldFlag == intFileFlag || intDeleteFlag == intFileFlag) {/// 受信コマンドがブレークセット又はデリートと一致したら
				DBMparentForm.ClearReceiveCommand();					/// 受信コマンドをクリア
				SerialReceiveHeadr = DBMparentForm.GetReceiveStrctData();	/// 受信ヘッダーを格納
				JobNo = FreeBreakJobNo;									/// ブレーク番号に-1を代入
			}
		}
    	private void BreakHelpButton_Click(object sender, EventArgs e) {
			// The help file path is built from the parent's current directory, which must end with
			// a path separator.
			string stHelpFile = DBMparentForm.stDBCurrentDirectory + "HelpFile\\プログラムブレーク.chm";
			Help.ShowHelp(this, stHelpFile);
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Several controls start hidden: the address text box, its label, and the import, all-on,
		/// all-off, save and all-delete buttons. addressListBox sorts its items, an order that
		/// BaseLabelArry must match, and the timer starts enabled at its default interval.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(breakAddressForm));
			this.label3 = new System.Windows.Forms.Label();
			this.addressTextBox = new System.Windows.Forms.TextBox();
			this.ImportButton = new System.Windows.Forms.Button();
			this.BreakOnButton = new System.Windows.Forms.Button();
			this.BreakOffbutton = new System.Windows.Forms.Button();
			this.SaveButton = new System.Windows.Forms.Button();
			this.AllReleasebutton = new System.Windows.Forms.Button();
			this.ReleaseButton = new System.Windows.Forms.Button();
			this.SetButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.breakCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.breakAddressTimer = new System.Windows.Forms.Timer(this.components);
			this.addressListBox = new System.Windows.Forms.ListBox();
			this.BreakHelpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label3.Location = new System.Drawing.Point(316, 292);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 13);
			this.label3.TabIndex = 29;
			this.label3.Text = "アドレス";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label3.Visible = false;
			// 
			// addressTextBox
			// 
			this.addressTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
			this.addressTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.addressTextBox.Location = new System.Drawing.Point(365, 292);
			this.addressTextBox.MaxLength = 10;
			this.addressTextBox.Name = "addressTextBox";
			this.addressTextBox.Size = new System.Drawing.Size(251, 20);
			this.addressTextBox.TabIndex = 24;
			this.addressTextBox.Visible = false;
			this.addressTextBox.Leave += new System.EventHandler(this.addressTextBox_Leave);
			this.addressTextBox.Enter += new System.EventHandler(this.addressTextBox_Enter);
			// 
			// ImportButton
			// 
			this.ImportButton.Enabled = false;
			this.ImportButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ImportButton.Location = new System.Drawing.Point(281, 258);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(72, 31);
			this.ImportButton.TabIndex = 22;
			this.ImportButton.Text = "前回状態>";
			this.ImportButton.Visible = false;
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// BreakOnButton
			// 
			this.BreakOnButton.Enabled = false;
			this.BreakOnButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.BreakOnButton.Location = new System.Drawing.Point(281, 258);
			this.BreakOnButton.Name = "BreakOnButton";
			this.BreakOnButton.Size = new System.Drawing.Size(72, 31);
			this.BreakOnButton.TabIndex = 20;
			this.BreakOnButton.Text = "全有効>";
			this.BreakOnButton.Visible = false;
			this.BreakOnButton.Click += new System.EventHandler(this.BreakOnButton_Click);
			// 
			// BreakOffbutton
			// 
			this.BreakOffbutton.Enabled = false;
			this.BreakOffbutton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.BreakOffbutton.Location = new System.Drawing.Point(281, 258);
			this.BreakOffbutton.Name = "BreakOffbutton";
			this.BreakOffbutton.Size = new System.Drawing.Size(72, 31);
			this.BreakOffbutton.TabIndex = 21;
			this.BreakOffbutton.Text = "全無効>";
			this.BreakOffbutton.Visible = false;
			this.BreakOffbutton.Click += new System.EventHandler(this.BreakOffbutton_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.Enabled = false;
			this.SaveButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SaveButton.Location = new System.Drawing.Point(281, 258);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(72, 31);
			this.SaveButton.TabIndex = 23;
			this.SaveButton.Text = "保存>";
			this.SaveButton.Visible = false;
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// AllReleasebutton
			// 
			this.AllReleasebutton.Enabled = false;
			this.AllReleasebutton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.AllReleasebutton.Location = new System.Drawing.Point(281, 258);
			this.AllReleasebutton.Name = "AllReleasebutton";
			this.AllReleasebutton.Size = new System.Drawing.Size(72, 31);
			this.AllReleasebutton.TabIndex = 19;
			this.AllReleasebutton.Text = "≪全削除";
			this.AllReleasebutton.Visible = false;
			this.AllReleasebutton.Click += new System.EventHandler(this.AllReleasebutton_Click);
			// 
			// ReleaseButton
			// 
			this.ReleaseButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ReleaseButton.Location = new System.Drawing.Point(281, 135);
			this.ReleaseButton.Name = "ReleaseButton";
			this.ReleaseButton.Size = new System.Drawing.Size(72, 24);
			this.ReleaseButton.TabIndex = 18;
			this.ReleaseButton.Text = " <<削除";
			this.ReleaseButton.Click += new System.EventHandler(this.ReleaseButton_Click);
			// 
			// SetButton
			// 
			this.SetButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SetButton.Location = new System.Drawing.Point(281, 92);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new System.Drawing.Size(72, 24);
			this.SetButton.TabIndex = 16;
			this.SetButton.Text = "登録≫";
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.Location = new System.Drawing.Point(418, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(145, 15);
			this.label2.TabIndex = 28;
			this.label2.Text = "登録ブレーク・ポイント";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(68, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 15);
			this.label1.TabIndex = 27;
			this.label1.Text = "ソース　ラベル　行 ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// breakCheckedListBox
			// 
			this.breakCheckedListBox.Location = new System.Drawing.Point(365, 28);
			this.breakCheckedListBox.Name = "breakCheckedListBox";
			this.breakCheckedListBox.Size = new System.Drawing.Size(251, 284);
			this.breakCheckedListBox.TabIndex = 26;
			this.breakCheckedListBox.TabStop = false;
			this.breakCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.breakCheckedListBox_ItemCheck);
			this.breakCheckedListBox.DoubleClick += new System.EventHandler(this.breakCheckedListBox_DoubleClick);
			this.breakCheckedListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.breakCheckedListBox_MouseDown);
			// 
			// breakAddressTimer
			// 
			this.breakAddressTimer.Enabled = true;
			this.breakAddressTimer.Tick += new System.EventHandler(this.breakAddressTimer_Tick);
			// 
			// addressListBox
			// 
			this.addressListBox.FormattingEnabled = true;
			this.addressListBox.ItemHeight = 12;
			this.addressListBox.Location = new System.Drawing.Point(23, 28);
			this.addressListBox.Name = "addressListBox";
			this.addressListBox.Size = new System.Drawing.Size(241, 280);
			this.addressListBox.Sorted = true;
			this.addressListBox.TabIndex = 30;
			this.addressListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.addressListBox_MouseDown);
			// 
			// BreakHelpButton
			// 
			this.BreakHelpButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.BreakHelpButton.Location = new System.Drawing.Point(281, 281);
			this.BreakHelpButton.Name = "BreakHelpButton";
			this.BreakHelpButton.Size = new System.Drawing.Size(72, 24);
			this.BreakHelpButton.TabIndex = 31;
			this.BreakHelpButton.Text = "ヘルプ";
			this.BreakHelpButton.Click += new System.EventHandler(this.BreakHelpButton_Click);
			// 
			// breakAddressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(635, 331);
			this.Controls.Add(this.BreakHelpButton);
			this.Controls.Add(this.addressListBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.addressTextBox);
			this.Controls.Add(this.ImportButton);
			this.Controls.Add(this.BreakOnButton);
			this.Controls.Add(this.BreakOffbutton);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.AllReleasebutton);
			this.Controls.Add(this.ReleaseButton);
			this.Controls.Add(this.SetButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.breakCheckedListBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "breakAddressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ブレイクアドレス";
			this.Load += new System.EventHandler(this.breakAddressForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.breakAddressForm_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
