/*
 * Lets the user pick a variable from a tree built from DBMparentForm's label table, choose a
 * comparison operator and a break value, and register watch-break conditions. Each condition is
 * sent through DBMparentForm.WatchBreakTransmitHeaderData and stored in
 * DBMparentForm.TraceWatchBreakInfo. Each stored entry is a BaseMember record with four fields
 * appended at positions 9 to 12: operator index, break value, check state and input type. The rows
 * of the checked list box match that list index for index. On load, saved entries are moved to
 * WatchBreakArryTemp and re-registered one at a time by a timer-driven state machine that waits on
 * DBMparentForm.WatchBreakRecStat between steps.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Management;

namespace DebugMonitor
{
	//=============================================================
	//【変数ウォッチブレーク設定 】
	//追加箇所名：WatchbreakForm.cs
	//作成年月日：2007/1/31
	//概要：変数ウォッチ実行時のブレーク条件を設定する機能を提供します。
	//=============================================================
	public class WatchBreakForm : Form
	{
		private System.ComponentModel.IContainer components;
		private Label label11;
		private ComboBox 演算条件ComboBox;
		private TextBox ブレークデータTextBox;
		private Label dataTypeLabel;
		private Button 削除Button;
		private Button 登録Button;
		private Label label10;
		private Label label2;
		private Label dataLengthLabel;
		private Label dataArrangementLabel;
		/// <summary>
		/// Enabled in InitializeComponent, so it ticks at the WinForms default interval from
		/// creation and drives timer_Tick's re-registration steps and the close request check.
		/// </summary>
		private Timer timer;
		/// <summary>
		/// Current step of the timer_Tick state machine; -1 means idle, and the step constants
		/// below are the other values it takes.
		/// </summary>
		private int JobNo = -1;
		private CheckedListBox 登録変数checkedListBox;
		//分析変数ツリー表示
		private TreeView LabelTreeView;
		private Label ビットサイズLabel;
		private Label ビット開始位置Label;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label BITSIZElabel;
		private Label OFFSETlabel;
		private Label CandidateLabel;
		//A2L全変数情報格納用構造体
		private ArrayList WatchLabelInfo = new ArrayList();
		//分析の根となる情報を格納する
		private ArrayList BaseMember = new ArrayList();

		/// <summary>
		/// Used both as off/on flags (check state, iEnableStat) and as input-type codes:
		/// iCompInputType is 0 for a string value, 1 for decimal and Enable_imm + 1 (2) for
		/// hexadecimal.
		/// </summary>
		private const int Disable_imm = 0, Enable_imm = 1;
		/// <summary>
		/// Re-registration steps 0 to 4 for JobNo: register one saved entry, wait, re-check it,
		/// wait, then drop it from WatchBreakArryTemp.
		/// </summary>
		private const int iReregistr_imm = 0, iReregistrWait_imm = 1;
		private const int iBreckSTatRereg_imm=2,iBreckSTatReregWait_imm =3;
		private const	int WatchBreaDel_imm=4;
		private Label label1;
		//選択中の変数のBaseMember内インデックス
		private int SelectNodeindex;
		//演算条件文字列スカラ配列
		private string[] stOPType_imm ={ "==", "!=", "<", "<=", ">", ">="};
		/// <summary>
		/// Mirrors the operator combo's selected index; it is -1 until the first selection change.
		/// </summary>
		private int iOperationConditionIndex = -1;
		//プルダウン入力値
		private string SelectNodeName = "";
		//実行中に変更された条件を再設定する際の状態
		private int iEnableStat = Enable_imm;
		//入力された変数の16進10進でのブレーク値と判定用
		private int iCompInputType = Enable_imm;
//-----------------------------------------------------------
//		【変数ウォッチブレークフォーム】
//		機能：コンストラクタ
//-----------------------------------------------------------
		public WatchBreakForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WatchBreakForm));
			this.label11 = new System.Windows.Forms.Label();
			this.演算条件ComboBox = new System.Windows.Forms.ComboBox();
			this.ブレークデータTextBox = new System.Windows.Forms.TextBox();
			this.dataTypeLabel = new System.Windows.Forms.Label();
			this.削除Button = new System.Windows.Forms.Button();
			this.登録Button = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dataLengthLabel = new System.Windows.Forms.Label();
			this.dataArrangementLabel = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.登録変数checkedListBox = new System.Windows.Forms.CheckedListBox();
			this.LabelTreeView = new System.Windows.Forms.TreeView();
			this.ビットサイズLabel = new System.Windows.Forms.Label();
			this.ビット開始位置Label = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.BITSIZElabel = new System.Windows.Forms.Label();
			this.OFFSETlabel = new System.Windows.Forms.Label();
			this.CandidateLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label11.Location = new System.Drawing.Point(503, 131);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(100, 16);
			this.label11.TabIndex = 96;
			this.label11.Text = "ブレーク値";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// 演算条件ComboBox
			// 
			this.演算条件ComboBox.DropDownHeight = 300;
			this.演算条件ComboBox.IntegralHeight = false;
			this.演算条件ComboBox.Location = new System.Drawing.Point(424, 150);
			this.演算条件ComboBox.MaxDropDownItems = 3;
			this.演算条件ComboBox.Name = "演算条件ComboBox";
			this.演算条件ComboBox.Size = new System.Drawing.Size(46, 20);
			this.演算条件ComboBox.TabIndex = 2;
			this.演算条件ComboBox.SelectedIndexChanged += new System.EventHandler(this.演算条件ComboBox_SelectedIndexChanged);
			// 
			// ブレークデータTextBox
			// 
			this.ブレークデータTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ブレークデータTextBox.Location = new System.Drawing.Point(485, 149);
			this.ブレークデータTextBox.Name = "ブレークデータTextBox";
			this.ブレークデータTextBox.Size = new System.Drawing.Size(137, 20);
			this.ブレークデータTextBox.TabIndex = 3;
			this.ブレークデータTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ブレークデータTextBox_KeyUp);
			// 
			// dataTypeLabel
			// 
			this.dataTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataTypeLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.dataTypeLabel.Location = new System.Drawing.Point(504, 28);
			this.dataTypeLabel.Name = "dataTypeLabel";
			this.dataTypeLabel.Size = new System.Drawing.Size(118, 19);
			this.dataTypeLabel.TabIndex = 92;
			this.dataTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dataTypeLabel.UseWaitCursor = true;
			this.dataTypeLabel.TextChanged += new System.EventHandler(this.dataTypeLabel_TextChanged);
			// 
			// 削除Button
			// 
			this.削除Button.Location = new System.Drawing.Point(441, 185);
			this.削除Button.Name = "削除Button";
			this.削除Button.Size = new System.Drawing.Size(63, 24);
			this.削除Button.TabIndex = 8;
			this.削除Button.Text = "削除";
			this.削除Button.Click += new System.EventHandler(this.削除Button_Click);
			// 
			// 登録Button
			// 
			this.登録Button.Location = new System.Drawing.Point(541, 185);
			this.登録Button.Name = "登録Button";
			this.登録Button.Size = new System.Drawing.Size(63, 24);
			this.登録Button.TabIndex = 4;
			this.登録Button.Text = "登録";
			this.登録Button.Click += new System.EventHandler(this.登録Button_Click);
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label10.Location = new System.Drawing.Point(405, 131);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(89, 17);
			this.label10.TabIndex = 94;
			this.label10.Text = "演算条件";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.Location = new System.Drawing.Point(13, 130);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(395, 18);
			this.label2.TabIndex = 101;
			this.label2.Text = "登録状態";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dataLengthLabel
			// 
			this.dataLengthLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataLengthLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.dataLengthLabel.Location = new System.Drawing.Point(504, 46);
			this.dataLengthLabel.Name = "dataLengthLabel";
			this.dataLengthLabel.Size = new System.Drawing.Size(118, 19);
			this.dataLengthLabel.TabIndex = 102;
			this.dataLengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dataLengthLabel.UseWaitCursor = true;
			// 
			// dataArrangementLabel
			// 
			this.dataArrangementLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataArrangementLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.dataArrangementLabel.Location = new System.Drawing.Point(504, 64);
			this.dataArrangementLabel.Name = "dataArrangementLabel";
			this.dataArrangementLabel.Size = new System.Drawing.Size(118, 19);
			this.dataArrangementLabel.TabIndex = 103;
			this.dataArrangementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dataArrangementLabel.UseWaitCursor = true;
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// 登録変数checkedListBox
			// 
			this.登録変数checkedListBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.登録変数checkedListBox.FormattingEnabled = true;
			this.登録変数checkedListBox.HorizontalScrollbar = true;
			this.登録変数checkedListBox.Location = new System.Drawing.Point(13, 149);
			this.登録変数checkedListBox.Name = "登録変数checkedListBox";
			this.登録変数checkedListBox.Size = new System.Drawing.Size(395, 64);
			this.登録変数checkedListBox.TabIndex = 106;
			this.登録変数checkedListBox.SelectedIndexChanged += new System.EventHandler(this.登録変数checkedListBox_SelectedIndexChanged);
			this.登録変数checkedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.登録変数checkedListBox_ItemCheck);
			this.登録変数checkedListBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.登録変数checkedListBox_KeyUp);
			// 
			// LabelTreeView
			// 
			this.LabelTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LabelTreeView.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.LabelTreeView.Location = new System.Drawing.Point(13, 23);
			this.LabelTreeView.Name = "LabelTreeView";
			this.LabelTreeView.Size = new System.Drawing.Size(395, 106);
			this.LabelTreeView.TabIndex = 107;
			this.LabelTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.LabelTreeView_AfterSelect);
			this.LabelTreeView.Click += new System.EventHandler(this.LabelTreeView_Click);
			// 
			// ビットサイズLabel
			// 
			this.ビットサイズLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ビットサイズLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ビットサイズLabel.Location = new System.Drawing.Point(504, 82);
			this.ビットサイズLabel.Name = "ビットサイズLabel";
			this.ビットサイズLabel.Size = new System.Drawing.Size(118, 19);
			this.ビットサイズLabel.TabIndex = 109;
			this.ビットサイズLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ビットサイズLabel.UseWaitCursor = true;
			// 
			// ビット開始位置Label
			// 
			this.ビット開始位置Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ビット開始位置Label.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ビット開始位置Label.Location = new System.Drawing.Point(504, 100);
			this.ビット開始位置Label.Name = "ビット開始位置Label";
			this.ビット開始位置Label.Size = new System.Drawing.Size(118, 19);
			this.ビット開始位置Label.TabIndex = 110;
			this.ビット開始位置Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ビット開始位置Label.UseWaitCursor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label3.Location = new System.Drawing.Point(468, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(33, 12);
			this.label3.TabIndex = 111;
			this.label3.Text = "TYPE";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label4.Location = new System.Drawing.Point(439, 51);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 12);
			this.label4.TabIndex = 112;
			this.label4.Text = "BYTE SIZE";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label5.Location = new System.Drawing.Point(444, 70);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 12);
			this.label5.TabIndex = 113;
			this.label5.Text = "ADDRESS";
			// 
			// BITSIZElabel
			// 
			this.BITSIZElabel.AutoSize = true;
			this.BITSIZElabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.BITSIZElabel.Location = new System.Drawing.Point(449, 87);
			this.BITSIZElabel.Name = "BITSIZElabel";
			this.BITSIZElabel.Size = new System.Drawing.Size(51, 12);
			this.BITSIZElabel.TabIndex = 114;
			this.BITSIZElabel.Text = "BIT SIZE";
			// 
			// OFFSETlabel
			// 
			this.OFFSETlabel.AutoSize = true;
			this.OFFSETlabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.OFFSETlabel.Location = new System.Drawing.Point(451, 104);
			this.OFFSETlabel.Name = "OFFSETlabel";
			this.OFFSETlabel.Size = new System.Drawing.Size(48, 12);
			this.OFFSETlabel.TabIndex = 115;
			this.OFFSETlabel.Text = "OFFSET";
			// 
			// CandidateLabel
			// 
			this.CandidateLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.CandidateLabel.Location = new System.Drawing.Point(80, 2);
			this.CandidateLabel.Name = "CandidateLabel";
			this.CandidateLabel.Size = new System.Drawing.Size(542, 19);
			this.CandidateLabel.TabIndex = 116;
			this.CandidateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.CandidateLabel.UseWaitCursor = true;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(13, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 18);
			this.label1.TabIndex = 108;
			this.label1.Text = "変数名称";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WatchBreakForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 225);
			this.Controls.Add(this.CandidateLabel);
			this.Controls.Add(this.OFFSETlabel);
			this.Controls.Add(this.BITSIZElabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ビット開始位置Label);
			this.Controls.Add(this.ビットサイズLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LabelTreeView);
			this.Controls.Add(this.登録変数checkedListBox);
			this.Controls.Add(this.dataArrangementLabel);
			this.Controls.Add(this.dataLengthLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.削除Button);
			this.Controls.Add(this.登録Button);
			this.Controls.Add(this.dataTypeLabel);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.演算条件ComboBox);
			this.Controls.Add(this.ブレークデータTextBox);
			this.Controls.Add(this.label10);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WatchBreakForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "変数ウォッチブレーク";
			this.Load += new System.EventHandler(this.WatchBreakForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WatchBreakForm_FormClosed);
			this.Move += new System.EventHandler(this.WatchBreakForm_Move);
			this.Resize += new System.EventHandler(this.WatchBreakForm_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
//*******************2007.08.23変更
//-----------------------------------------------------------
//		【ブレークフォームロード】
//		機能：ブレークフォームがロードされる前に行う処理
//-----------------------------------------------------------
		private void WatchBreakForm_Load(object sender, EventArgs e)
		{
			//ブレーク位置の格納スカラから格納値を分割するためのスカラ
			string[] splri;
			// Restores the saved position and size, builds the operator list and the variable
			// tree, then starts re-registration if any conditions exist. Example: a saved point of
			// "100,50,640,225" places the form at (100,50) and sizes it 640x225 before the bounds
			// check below.
			int i = 0;
			bool WatchBreakRecStat = false;
			JobNo = -1;
			// The literal "0, 0, -1, -1" is treated as "no saved position", so the designer
			// location and size are kept.
			if (DBMparentForm.strTraceBreakFormViewPoint !="0, 0, -1, -1")
			{
				splri = DBMparentForm.strTraceBreakFormViewPoint.Split(',');
				Location = new Point(Int32.Parse(splri[0]), Int32.Parse(splri[1]));
				// A width of 0 or less leaves the size untouched and skips the bounds check
				// against the parent view point.
				if (Int32.Parse(splri[2])>0)
				{
					Size = new Size(Int32.Parse(splri[2]), Int32.Parse(splri[3]));
					// Fields 2 and 3 of the parent's view point string are used as limits. A
					// restored X or Y at or beyond them resets the form to (0,0) so it cannot open
					// out of reach.
					splri = DBMparentForm.strDBMparentViewPoint.Split(',');
					int x_move = Int32.Parse(splri[2]);
					int y_move = Int32.Parse(splri[3]);
					if(x_move <= Location.X ||
						y_move <= Location.Y)
					{
						Location = new Point(0, 0);
					}
				}
			}
// 2007/08/30追加
			SetOperationConditions();
			// Must run before any GetNodeInformation call, because it fills BaseMember and sorts
			// it for the binary search used there.
			SetA2LvariableName();
			try
			{
				// Entries still in WatchBreakArryTemp are reused as they are. Otherwise the
				// current TraceWatchBreakInfo entries are copied in, so both sources feed the same
				// re-registration path.
				if (DBMparentForm.WatchBreakArryTemp.Count != 0)
				{//データが残っている
					WatchBreakRecStat = true;
				}
				else if(DBMparentForm.TraceWatchBreakInfo.Count!=0)
				{//TraceWatchBreakInfo情報を、fromparentの方から持ってくる
					for (i = 0; i < DBMparentForm.TraceWatchBreakInfo.Count; i++)
					{
						DBMparentForm.WatchBreakArryTemp.Add(DBMparentForm.TraceWatchBreakInfo[i].ToString());
					}
					WatchBreakRecStat = true;
				}
				if(WatchBreakRecStat)
				{
					// TraceWatchBreakInfo is emptied because Break_Rerecord adds each entry back
					// one by one as it re-sends it.
					DBMparentForm.TraceWatchBreakInfo = new ArrayList();
					// List box painting is suspended until timer_Tick step 0 finds
					// WatchBreakArryTemp empty and calls EndUpdate.
					登録変数checkedListBox.BeginUpdate();
					// Starting at step 0 hands the work to timer_Tick; any exception above leaves
					// JobNo at -1 and nothing is re-registered.
					JobNo = iReregistr_imm;
				}
			}
			catch { }
			SelectNodeName = "";
			SelectNodeindex = 0;
			演算条件ComboBox.SelectedIndex = 0;
// 2007/08/31キー入力移動中断対策トライ
			DBMparentForm.bWatchBreakFormViewStat = true;
			// Clamps negative coordinates and writes the final position back to the shared view
			// point string.
			GetLocation_Size(ref DBMparentForm.strTraceBreakFormViewPoint);
		}

		//演算条件ﾌﾟﾙﾀﾞｳﾝメニュー入力設定（定義しないとキー送信内容とcmbにある内容がズレる為）
		//2007/08/20
		private void 演算条件ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps the last chosen operator index so 演算条件ComboBox_KeyUp can restore it.
			iOperationConditionIndex = 演算条件ComboBox.SelectedIndex;
		}

		//2007/09/11プルダウンを矢印で変更
		private void 演算条件ComboBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Puts the combo back to the index stored by the selection handler.
			演算条件ComboBox.SelectedIndex = iOperationConditionIndex;
		}
//------------------------------------------------------------
//		【ブレークデータテキスト変更】
//		機能：ブレークデータのテキスト変更を検出し、変更時の処理を行う
//		引数：キー送信内容
//------------------------------------------------------------
//2007/10/19	Enter入力を条件追加
		private void ブレークデータTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Any key sets the input type to -1 (Disable_imm - 1). BreakDataCheck assigns it again
			// from the variable type and the value's prefix.
			iCompInputType = Disable_imm-1;
			//ブレーク値適性判定Enter値入力キーのｖ加
			if (e.KeyData == Keys.Return && SelectNodeName != "")
			{
				// Only Enter with a variable selected triggers validation; BreakDataCheck also
				// rewrites the text box, for example adding an upper-case "0x" form for hex input.
				if (BreakDataCheck(SelectNodeindex) == false)
				{
					MessageBox.Show("ブレーク値が異常です。\r\nCHAR型は8バイトまでです。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
//------------------------------------------------------------
//		【登録ボタンクリック】
//		機能：登録ボタンクリック時の処理を行う
//------------------------------------------------------------
		//登録ﾎﾞﾀﾝｸﾘｯｸで登録
		private void 登録Button_Click(object sender, EventArgs e)
		{										//ﾁｪｯｸ状態はもともとなしで登録だけをする
			// SelectNodeindex is -1 when GetNodeInformation could not find the chosen name, so
			// nothing is registered.
			if (SelectNodeindex != -1)
			{
				// -1 tells Break_Record_Change this is a register action, not a check box change.
				Break_Record_Change(-1);										//保存する
			}
		}
//------------------------------------------------------------
//		【削除ボタンクリック】
//		機能：削除ボタンクリック時の処理を行う
//------------------------------------------------------------
		private void 削除Button_Click(object sender, EventArgs e)
		{
			string[] splrec;
			string strMemberTemp = "";
			int iListViewindex = 0;
			int iDataIndex = 0;
			// Conditions can only be removed while DBMparentForm.bTargetRunStatus is false.
			if (DBMparentForm.bTargetRunStatus == false)
			{
				if (DBMparentForm.TraceWatchBreakInfo.Count != 0)
				{										//削除したいのは選択しているインデックスの内容
					iListViewindex = 登録変数checkedListBox.SelectedIndex;
					if (iListViewindex > -1)
					{
						// The row text is "name operator value", so splrec[1] is the operator, and
						// its position in the combo gives the operator index sent with the delete
						// request.
						splrec = 登録変数checkedListBox.Items[iListViewindex].ToString().Split(' ');
						登録変数checkedListBox.Items.RemoveAt(iListViewindex);
						// The row and the stored entry share an index, so both are removed at the
						// same position to keep them aligned.
						DBMparentForm.TraceWatchBreakInfo.RemoveAt(iListViewindex);
						iDataIndex = iListViewindex;
						// The text box value goes by reference, and the value the parent leaves in
						// it is written back to the text box afterwards.
						strMemberTemp = ブレークデータTextBox.Text;
						//2007.09.03削除するインデックスを指定
						DBMparentForm.WatchBreakTransmitHeaderData(0/*削除*/, ref strMemberTemp /*A*/,
						演算条件ComboBox.Items.IndexOf(splrec[1])/*B*/,
						  BaseMember[SelectNodeindex].ToString() /*C*/, Disable_imm, iDataIndex/*D*/, iCompInputType);
						ブレークデータTextBox.Text = strMemberTemp;
					}
				}
			}
		}
//------------------------------------------------------------
//		【登録変数キーアップ】
//		機能：Deleteキーで登録変数を削除する
//		引数：キー入力情報
//------------------------------------------------------------
		//2007/08/23登録変数内でdeleteキーを指定(確認ﾒｯｾｰｼﾞ(Y)で削除)
		private void 登録変数checkedListBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Delete works only while the target is not running, and only after a Yes in the
			// confirmation box.
			if (DBMparentForm.bTargetRunStatus == false)
			{
				if (e.KeyData == Keys.Delete)
				{
					DialogResult result = MessageBox.Show(
						"登録変数を削除しますか。", "Debug Monitor",
						MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if (result == DialogResult.Yes)
					{
						// Reuses the delete button path, which removes the selected row.
						削除Button_Click(sender, e);
					}
				}
			}
		}
//------------------------------------------------------------
//		【タイムイベントハンドラ】
//		機能：タイムイベントハンドラ時の処理を行う
//------------------------------------------------------------
		private void timer_Tick(object sender, EventArgs e)
		{
			// Re-registration state machine. Step 0 sends one saved entry; step 1 waits while
			// WatchBreakRecStat stays true. Step 2 checks the new row if the entry was enabled;
			// step 3 waits again; step 4 removes the entry from WatchBreakArryTemp and returns to
			// step 0. Example with two saved entries, both enabled: 0,1,2,3,4,0,1,2,3,4,0, and
			// then idle.
			switch (JobNo)
			{									///////////ｳｫｯﾁﾌﾞﾚｰｸ再構成関係
				case iReregistr_imm:					//再構成する。。iReregistr_imm:0
					//CountでTempArryの中身が残っているのを判定
					if (DBMparentForm.WatchBreakArryTemp.Count != 0)
					{//有であれば再構築の文字列分割まで
						// Break_Rerecord adds the row and sets WatchBreakRecStat to true; step 1
						// waits until that flag is cleared.
						Break_Rerecord();
						JobNo = iReregistrWait_imm;
						return;
					}
					else
					{						//1行目を選択した状態にする
						// With nothing left to restore, the first row is selected and painting
						// resumed, matching the BeginUpdate in WatchBreakForm_Load.
						登録変数checkedListBox.SelectedIndex = 0;
//２００８／１／３１ﾌｫｰｶｽ開放問題対策
						登録変数checkedListBox.Focus();
						登録変数checkedListBox.EndUpdate();
						//再構成終了
						DBMparentForm.ProjInitStat = false;
					}					//終了
					JobNo = -1;  return;
				// Stays in this step on each tick while DBMparentForm.WatchBreakRecStat remains
				// true.
				case iReregistrWait_imm:						//再構成後の処理...iReregistrWait_imm:１
					if (DBMparentForm.WatchBreakRecStat != true)
					{
						JobNo = iBreckSTatRereg_imm;
						return;
					}
					break;
				// Entries saved as disabled are left unchecked and go straight to removal from the
				// temporary list.
				case iBreckSTatRereg_imm://再構成のﾌﾞﾚｰｸｽﾃｰﾀｽ再指定...iBreckSTatRereg_imm:2
					//再構成時のﾁｪｯｸ状態の変更
					if (iEnableStat == Disable_imm)
					{
						JobNo = WatchBreaDel_imm;
						return;
					}
					// Checking the last row raises ItemCheck, which resends the condition as
					// enabled through Break_Record_Change; WatchBreakRecStat is then set so step 3
					// waits for that to be handled.
					登録変数checkedListBox.SetItemChecked(登録変数checkedListBox.Items.Count - 1, true);
					DBMparentForm.WatchBreakRecStat = true;
					JobNo = iBreckSTatReregWait_imm;
					break;
				case iBreckSTatReregWait_imm://再構成のﾌﾞﾚｰｸｽﾃｰﾀｽ再指定完了
					if (DBMparentForm.WatchBreakRecStat != true)
					{				//データ消去へ
						JobNo = WatchBreaDel_imm;
						return;
					}
					break;
				// Removing index 0 advances the queue, so step 0 then takes the next saved entry.
				case WatchBreaDel_imm://再構成の再表示完了でﾃﾞｰﾀ消去
					DBMparentForm.WatchBreakArryTemp.RemoveAt(0);
					JobNo = iReregistr_imm;  return;
				// Idle state: the timer only watches for a close request from the parent form.
				default:
					if (DBMparentForm.bFormClosedRequestFlag == true)
					{									//ｳｨﾝﾄﾞｳ終了
						this.Close();
						base.Dispose();
					}
					break;
			}
		}
//------------------------------------------------------------
//		【登録変数列内項目選択クリック（UNCHECKBOX）】
//		機能：登録変数列内項目選択時の処理を行う
//		引数：項目
//------------------------------------------------------------
		private void 登録変数checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the new state is applied, so GetItemChecked returns the old
			// state: an unchecked row reports 1 (being checked), a checked row reports 0.
			int iCHKstat = 0;
			// Text is that of the selected row. The row's name is looked up first so that
			// Break_Record_Change works on the matching BaseMember record.
			if (登録変数checkedListBox.Text != "")
			{
				if (登録変数checkedListBox.GetItemChecked(e.Index) == false)
				{
					iCHKstat = 1;
				}								//チェックした
				else
				{
					iCHKstat = Disable_imm;
				} 								//解除した
				GetNodeInformation(登録変数checkedListBox.Text);
				Break_Record_Change(iCHKstat);
			}
		}
//-----------------------------------------------------------
//		【登録変数項目選択イベント】
//		機能：登録変数列内項目選択時の処理を行う
//		引数：項目
//------------------------------------------------------------
		private void 登録変数checkedListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selecting a registered row loads its operator, value and variable details into the
			// edit controls.
			if (登録変数checkedListBox.Text != "")
			{
				GetNodeInformation(登録変数checkedListBox.Text);
			}
		}
//-----------------------------------------------------------
//		【ツリーVIEW項目クリック】
//		機能：選択ノードの情報を表示する
//		引数：項目
//------------------------------------------------------------
		private void LabelTreeView_Click(object sender, EventArgs e)
		{
			// Child nodes are passed with their parent's text so the full "parent.child" name can
			// be built; top-level nodes pass an empty parent.
			string strNodeName = "";
			if (DBMparentForm.bTargetRunStatus == false)
			{
				if (LabelTreeView.SelectedNode != null)
				{
					if (LabelTreeView.SelectedNode.Level > 0)
						strNodeName = LabelTreeView.SelectedNode.Parent.Text;
					// TreeNode.ToString() gives "TreeNode: " plus the node text, which
					// LabelTree_Change splits on ':'.
					LabelTree_Change(strNodeName, LabelTreeView.SelectedNode.ToString(),
					LabelTreeView.SelectedNode.Level);
				}
			}
		}
// 2007/08/21
//------------------------------------------------------------
//		【ツリー表示アフターセレクト(ツリーVIEW選択後）】
//		機能：ツリー表示アフターセレクト
//		引数：項目
//------------------------------------------------------------
		private void LabelTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Does the same work as LabelTreeView_Click, so both keyboard selection and clicks
			// update the details.
			string strNodeName = "";
			if (DBMparentForm.bTargetRunStatus == false)
			{
				if (LabelTreeView.SelectedNode != null)
				{
					if (LabelTreeView.SelectedNode.Level > 0)
						strNodeName = LabelTreeView.SelectedNode.Parent.Text;
					LabelTree_Change(strNodeName, LabelTreeView.SelectedNode.ToString(),
					LabelTreeView.SelectedNode.Level);
				}
			}
		}
//-----------------------------------------------------------
//		【ウィンドウズ移動関係】
//------------------------------------------------------------
		private void WatchBreakForm_Move(object sender, EventArgs e)
		{
			// bWatchBreakFormViewStat is true only between the end of Load and FormClosed, so
			// moves made while loading do not save or snap.
			if (DBMparentForm.bWatchBreakFormViewStat == true)
			{								//ﾌｫｰﾑが表示されているｽﾃｰﾀｽならMove
				GetLocation_Size(ref DBMparentForm.strTraceBreakFormViewPoint);
				// Runs after saving the position, because FormMoveMouseUp passes the saved view
				// point string to the parent form.
				FormMoveMouseUp();
			}
		}
//-----------------------------------------------------------
//		【ウィンドウズリサイズ関係】
//------------------------------------------------------------
		private void WatchBreakForm_Resize(object sender, EventArgs e)
		{
			// Saves position and size on every resize, with no snapping.
			GetLocation_Size(ref DBMparentForm.strTraceBreakFormViewPoint);
		}
//-----------------------------------------------------------
//		【変数タイプラベル変更時関係】
//------------------------------------------------------------
		private void dataTypeLabel_TextChanged(object sender, EventArgs e)
		{
			// Rebuilds the operator list whenever a different variable type is shown.
			SetOperationConditions();
		}
		private void WatchBreakForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stops WatchBreakForm_Move from saving or snapping once the form is closed.
			DBMparentForm.bWatchBreakFormViewStat = false;
		}

//------------------------------------------------------------
//		【ラベルツリー変更時処理】
//		引数：項目
//------------------------------------------------------------
		private void LabelTree_Change(string strNode0, string strNodeName, int NodeLevel)
		{
			// Clears any list selection so that the tree choice, not a registered row, sets the
			// current variable.
			string[] strArryTemp;
			//登録変数選択データを消去する
			登録変数checkedListBox.SelectedItems.Clear();
			// Example: "TreeNode: a" splits to "a"; with parent "st" the lookup name becomes
			// "st.a", while CandidateLabel shows only "a".
			strArryTemp = strNodeName.Split(':');
			strArryTemp[1] = strArryTemp[1].Trim();
			CandidateLabel.Text = strArryTemp[1];
			if (strNode0 != "")
			{
				//先頭要素の場合は連結し直さない
				strArryTemp[1] = strNode0 + "." + strArryTemp[1].TrimStart();
			}
			// Fills the detail labels and sets SelectNodeName and SelectNodeindex for later
			// register or validate calls.
			GetNodeInformation(strArryTemp[1]);
			LabelTreeView.Focus();
		}
//------------------------------------------------------------
//		【アイテム設定関係】
//------------------------------------------------------------
		private void SetOperationConditions()
		{										//演算条件選択項目設定プルダウンｱｲﾃﾑを形成
			int i = 0;
			// The combo is emptied first, so repeated calls do not duplicate the six operators.
			演算条件ComboBox.Items.Clear();
			for (i = 0; i < stOPType_imm.Length; i++)
			{
				演算条件ComboBox.Items.Add(stOPType_imm[i]);
			}
		}
//機能：条件変数を設定する
		//------------------------------------------------------------
//		【評価変数設定更新】
//------------------------------------------------------------
		public void SetA2LvariableName()
		{
			// Clears the tree and adds one top-level node per entry of
			// DBMparentForm.strctLabelA2L. BaseMember is not cleared here, so each call appends
			// records to it.
			int i = 0;
			LabelTreeView.Nodes.Clear();
			for (i = 0; i < DBMparentForm.strctLabelA2L.Length; i++)
			{										//一階層分のリストを作成
				SaveMemberName(i);
			}
		}
//機能：ブレークデータの演算結果を確認
		//------------------------------------------------------------
//		【ブレークデータの演算結果を確認】
//		引数：項目
//------------------------------------------------------------
		private bool BreakDataCheck(int index)
		{
			// Returns true only if the BaseMember record at index parses and the text box value
			// fits its type. Example: for a numeric type, "0x1a" sets input type 2, checks "1a" as
			// hex and leaves "0x1A" in the text box. "12" is checked as decimal, and "0s" marks a
			// string value that needs no numeric parse.
			string[] strArry;
			string strChkData = "";	//TextBoxにある0x等のFormat形態
			int iDomainInput = 0;
			int iDataType = 0;
			int iDataSize = 0;
			int iTextLength = 0;//入力文字数
			int iBitBlck = Disable_imm;
			bool bConvResult = true;
			bool bHasPrefix = true;
			try
			{
				// Fields used below: 1 type code, 3 size, 4 element count and 8 bit flag (1 for a
				// bit field).
				strArry = BaseMember[index].ToString().Split(',');
				//格納スカラの要素
				//  0  :名称
				//  1  :ﾃﾞｰﾀﾀｲﾌﾟ
				//  3  :ｻｲｽﾞ
				//  4  :要素数
				//  5  :Address
				//  6  :ビットサイズ
				//  7  :ビット開始位置
				//  8  :0:通常/1:ビット
				iDataType = Int16.Parse(strArry[1]);
				// For the string type codes 0, 1 and 0x11 that are not bit fields, the size used
				// for checking is replaced by the element count from field 4.
				iDataSize = Int16.Parse(strArry[3]);
				iBitBlck = Int16.Parse(strArry[8]);
				//2007/12/04対象が文字列型の場合
				if (iDataType == 0 || iDataType == 1 || iDataType == 0x11)
				{
					iCompInputType = Disable_imm;
					if (iBitBlck == Disable_imm)
					{
						iDataSize = Int16.Parse(strArry[4]);//サイズ
					}
				}
				else
				{
					iCompInputType = Enable_imm;
				}
				// A prefix is read only when the text has at least two characters; a single
				// character such as "5" is checked as it stands.
				if (ブレークデータTextBox.Text.Length > 0)
				{
					if (ブレークデータTextBox.Text.Length > 1)
					{
						strChkData = ブレークデータTextBox.Text.Substring(0, 2);
					}
				}
				// A prefix overrides the type-based input type: "0x" means hex (2), "0s" string
				// (0), "0d" decimal (1).
				if (strChkData == "0x")
				{
					iCompInputType = Enable_imm + 1;
				}
				else if (strChkData == "0s")
				{
					iCompInputType = Disable_imm;
				}
				else if (strChkData == "0d")
				{
					iCompInputType = Enable_imm;//１：DEC
				}
				else
				{				//文字が0x等のﾌﾟﾚﾌｨｯｸｽでない場合
					strChkData = ブレークデータTextBox.Text;
					bHasPrefix = false;
				}
				if (bHasPrefix == true)
				{
					iTextLength = ブレークデータTextBox.Text.Length;
					strChkData = ブレークデータTextBox.Text.Substring(2,
					iTextLength - 2);
				}
				// Any exception here, such as a bad record index or a failed parse inside
				// DataLimitCheck, is caught below and gives false.
				bConvResult = DataLimitCheck(strChkData, iDataType, iDataSize,
				iCompInputType);
				// The text box keeps the value without its prefix, except hex, which is written
				// back with "0x" and upper-case digits.
				ブレークデータTextBox.Text = strChkData;
				if (iCompInputType == Enable_imm + 1)
				{
					ブレークデータTextBox.Text = "0x" + strChkData.ToUpper();
				}
			}
			catch
			{
				bConvResult = false;
			}
			return bConvResult;
		}
//機能：登録アイテムのTextBox入力制約（ブレーク設定時に活用）
		//------------------------------------------------------------
//		【登録アイテムのTextBox入力制約（ブレーク設定時に活用）】
//------------------------------------------------------------
		private bool DataLimitCheck(string strdata, int iDataType, int iElementByte, int inputType)
		{
			// Checks a value by parsing it with the .NET type that matches the type code and byte
			// size; the parsed result is discarded. A format or overflow exception gives false.
			// Example: type 4 with decimal "40000" exceeds Int16 and fails, while "7FFF" parsed as
			// hex passes.
			bool bChkSts = true;
			// Only filled by the floating-point case, which converts the text into this many
			// bytes.
			byte[] convertedBytes = new byte[iElementByte];
			try
			{
				// Type codes with no case leave the result true, so their values are not checked.
				switch (iDataType)
				{
					case 0://Int_8/Val_8入力制約
					case 0x11:
						// More than eight characters is rejected; string input (type 0) is
						// length-checked only.
						if (strdata.Length > 8)
						{										//8文字まで
							bChkSts = false;
						}
						else if (inputType == Enable_imm)
						{
							Int16.Parse(strdata);					//Int_8/Val入力制約
						}//10
						else if (inputType == Enable_imm + 1)
						{
							Convert.ToInt16(strdata, 16);			//16文字列→16進整数
						}
						break;
					case 1://Uint_8/Val_8.入力制約
						if (strdata.Length > 8)
						{
							bChkSts = false;
						}										//Uint8
						else if (inputType == Enable_imm)
						{
							UInt16.Parse(strdata);					//10
						}
						else if (inputType == Enable_imm + 1)
						{
							Convert.ToUInt16(strdata, 16);			//16
						}
						break;
					// For type 2 in hex mode, both sizes are checked as Int32.
					case 2://Int_16/Int_32入力制約
						if (inputType == Enable_imm)
						{									//　　　2→16bit
							if (iElementByte == 2)
							{
								Int16.Parse(strdata);
							}
							else
							{
								Int32.Parse(strdata);
							}
						}
						else if (iElementByte == 2)
						{
							Convert.ToInt32(strdata, 16);
						}
						else
						{//16
							Convert.ToInt32(strdata, 16);
						}//16進入力制約
						break;
					case 3:								//Uint_16/Uint_32入力制約
						if (inputType == Enable_imm)
						{									//2→16bit
							if (iElementByte == 2)
							{
								UInt16.Parse(strdata);
							}
							else
							{
								UInt32.Parse(strdata);
							}
						}
						else if (iElementByte == 2)
						{
							Convert.ToUInt16(strdata, 16);
						}
						else
						{//16
							Convert.ToUInt32(strdata, 16);
						}
						break;//16進入力制約
					// Input types other than decimal are parsed as hex here, including string
					// input 0 and the -1 left by a key press.
					case 4:
						if (inputType == Enable_imm)
						{									//Int16入力制約4
							Int16.Parse(strdata);
						}//10
						else
						{
							Convert.ToInt16(strdata, 16);
						} 				//16
						break;
					case 5:
						if (inputType == Enable_imm)
						{									//Uint16入力制約5
							UInt16.Parse(strdata);
						}//10
						else
						{
							Convert.ToUInt16(strdata, 16);
						} 				//16
						break;
					case 6:								//Int_32
						if (inputType == Enable_imm)
						{
							if (iElementByte == 4)
							{
								Int32.Parse(strdata);
							}
							else
							{
								Int64.Parse(strdata);
							}
						}
						else if (iElementByte == 4)
						{
							Convert.ToInt32(strdata, 16);
						}
						else
						{
							Convert.ToInt64(strdata, 16);
						}
						break;
					case 7://Uint_32
						if (inputType == Enable_imm)
						{
							if (iElementByte == 4)
							{
								UInt32.Parse(strdata);
							}
							else
							{
								UInt64.Parse(strdata);
							}
						}
						else if (iElementByte == 4)
						{
							Convert.ToUInt32(strdata, 16);
						}
						else
						{
							Convert.ToUInt64(strdata, 16);
						}
						break;
					case 8:
					case 9://Float/Double
						// Floating-point checking is delegated to
						// DBMparentForm.DecimalPointToBytes, whose return value is the result.
						bChkSts = DBMparentForm.DecimalPointToBytes(ref strdata, iDataType,
						iElementByte, ref convertedBytes, inputType);
						break;
					// Like Uint_32, a 4-byte size is checked as UInt32 and any other size as
					// UInt64.
					case 0x0C://Ulonglong_64
						if (inputType == Enable_imm)
						{
							if (iElementByte == 4)
							{
								UInt32.Parse(strdata);
							}
							else
							{
								UInt64.Parse(strdata);
							}
						}
						else if (iElementByte == 4)
						{
							Convert.ToUInt32(strdata, 16);
						}
						else
						{
							Convert.ToUInt64(strdata, 16);
						}
						break;
					// Both signed 64-bit and unsigned 64-bit (below) ignore the byte size.
					case 0x0D:							//Slong_64
						if (inputType == Enable_imm)
						{
							Int64.Parse(strdata);     		//10
						}
						else
						{
							Convert.ToInt64(strdata, 16);    //16
						}
						break;
					case 0x0E:							//Ulonglong_64
						if (inputType == Enable_imm)
						{
							UInt64.Parse(strdata);     		//10
						}
						else
						{
							Convert.ToUInt64(strdata, 16);    //16
						}
						break;
				}
			}
			catch
			{
				bChkSts = false;
			}
			return bChkSts;
		}
//機能：登録変数リストの表示を更新する
		//------------------------------------------------------------
//		【登録変数リスト表示】
//		引数：recStat 0:新規追加/1:変更, index 対象インデックス
//------------------------------------------------------------
		private void RecVariableView(int recStat, int index)
		{
			// Builds the row text "name operator value" from fields 0, 9 and 10 of
			// TraceWatchBreakInfo[index]. Example: fields 0 "abc", 9 "2", 10 "100" give "abc <
			// 100".
			string[] strarry;
			int iOpIndex = 0;
			string strViewTemp = "";
			strarry = DBMparentForm.TraceWatchBreakInfo[index].ToString().Split(',');
			iOpIndex = Int16.Parse(strarry[9]);
			strViewTemp = strarry[0] + " " + stOPType_imm[iOpIndex] + " " + strarry[10];
			// recStat 0 appends a new row already checked; any other value replaces the text of
			// the row at index and leaves its check state as it was.
			if (recStat == 0)
			{
				登録変数checkedListBox.Items.Add(strViewTemp, true);
				return;
			}
			登録変数checkedListBox.Items[index] = strViewTemp;
		}
//機能：変数名をツリーとメンバ一覧に格納する
		//------------------------------------------------------------
//		【変数名の格納】
//		引数：項目
//------------------------------------------------------------
		private void SaveMemberName(int index)
		{
			// Adds one label from DBMparentForm.strctLabelA2L to the tree and its member records
			// to BaseMember, then sorts BaseMember so GetNodeInformation's binary search works.
			string[] strArryTemp, strOutArryTemp;
			string[] outA2lMember;
			string _tempData = "";
			int iDataType = 0;
			ArrayList TempMember = new ArrayList();
			ArrayList OutMember = new ArrayList();
			string WatchLabelStr = "";
			int iElementNum = 0;

			string strColumnStat = "";
			//先頭の@を除く
			WatchLabelStr = DBMparentForm.strctLabelA2L[index].stLabel.Substring(1,
			 DBMparentForm.strctLabelA2L[index].stLabel.Length - 1);
			// The address is parsed as hex, so a value that is not valid hex throws out of this
			// method.
			int iLength = 0, iAddress = 0;
			iAddress = Convert.ToInt32(DBMparentForm.strctLabelA2L[index].stAddrerss, 16);
			iDataType = DBMparentForm.strctLabelA2L[index].iDataType;
			iLength = DBMparentForm.strctLabelA2L[index].iLength;
			// Types 0x0A and 0x0B list every member below the top-level node; the element count
			// comes from the first "[n]" of the arrangement text. Example: "[4]" gives 4, so the
			// node is shown as "name[4]"; "[1]" shows just the name.
			if (iDataType == 0x000A || iDataType == 0x000B)                           //2008.01.29構造体ユニオン
			{
				DBMparentForm.GetDetailMember(WatchLabelStr, ref TempMember); //再帰処理で下層に名称まで探索
				// Drops the first record from GetDetailMember's list, except for a string type
				// whose field 4 is not 1.
				IsStringType(ref TempMember);
				for (int i = 0; i < TempMember.Count; i++)
				{
					BaseMember.Add(TempMember[i].ToString());
				}
				strArryTemp = DBMparentForm.strctLabelA2L[index].stArrangement.Split('[');
				strArryTemp = strArryTemp[1].Split(']');
				iElementNum = Int16.Parse(strArryTemp[0]);
				strColumnStat = WatchLabelStr;
				//要素２以上で後ろにdim付け加え
				if (iElementNum >= 2)
				{
					strColumnStat += DBMparentForm.strctLabelA2L[index].stArrangement;
				}
				OutMember.Add(strColumnStat);				//OutMember[0]構造体名[Dim]
				for (int i = 0; i < TempMember.Count; i++)
				{
					OutMember.Add(TempMember[i].ToString());//構造体項目
				}
				変数名treeViewへ格納(OutMember);
			}
			else if ((iDataType == 0 || iDataType == 1 || iDataType == 0x11) && iLength == 1)
			{
				// A single-element string type adds only its first remaining record and shows the
				// name as a node with no children.
				DBMparentForm.GetDetailMember(WatchLabelStr, ref TempMember); //再帰処理で下層に名称まで探索
				IsStringType(ref TempMember);
				BaseMember.Add(TempMember[0].ToString());
				//	2007/08/27
				OutMember = new ArrayList();
				OutMember.Add(WatchLabelStr/*名称.*/);
				変数名treeViewへ格納(OutMember);
			}
			else
			{
				// Multiplies all dimensions. Example: "[2][3]" becomes "[2 [3 " after replacing
				// ']', splits into "", "2 ", "3 ", and yields 1*2*3 = 6.
				iElementNum = 1;
				_tempData = DBMparentForm.strctLabelA2L[index].stArrangement.Replace(']', ' ');
				strArryTemp = _tempData.Split('[');
				for (int i = 0; i < strArryTemp.Length; i++)
				{
					strArryTemp[i] = strArryTemp[i].Trim();
					if (strArryTemp[i] != "")
					{
						//要素総数
						iElementNum = iElementNum * Int16.Parse(strArryTemp[i]);
					}
				}
				DBMparentForm.GetDetailMember(WatchLabelStr, ref TempMember);
				IsStringType(ref TempMember);
				// Member names (field 0) are kept for child nodes, while the full records go into
				// BaseMember.
				outA2lMember = new string[TempMember.Count];//子要素名用スカラ
				//変数名		型 reset値サイズ　要素数 address  ビットサイズ　ビット開始位置　左ｼﾌﾄ または  右ｼﾌﾄ
				for (int i = 0; i < TempMember.Count; i++)
				{
					strOutArryTemp = TempMember[i].ToString().Split(',');
					outA2lMember[i] = strOutArryTemp[0];
					BaseMember.Add(TempMember[i].ToString());
				}//格納
				OutMember = new ArrayList();
				strOutArryTemp = DBMparentForm.strctLabelA2L[index].stArrangement.Split('[');
				strOutArryTemp = strOutArryTemp[1].Split(']');
				// The choice of showing children depends only on the first dimension: 1 gives a
				// single node, anything larger lists the member names under "name[...]".
				iElementNum = Int16.Parse(strOutArryTemp[0]);
				if (iElementNum == 1)
				{
					OutMember.Add(WatchLabelStr);
				}
				else
				{
					OutMember.Add(WatchLabelStr + DBMparentForm.strctLabelA2L[index].stArrangement);
					for (int i = 0; i < outA2lMember.Length; i++)
					{
						OutMember.Add(outA2lMember[i].ToString());
					}
					if (iDataType == 0 || iDataType == 1 || iDataType == 0x11)
					{
						// Index 0 is the parent name, so this removes the first member name for
						// string types.
						OutMember.RemoveAt(1);
					}
				}
				変数名treeViewへ格納(OutMember);
			}
			// Sorting after each label keeps BaseMember ordered, which the binary search in
			// GetNodeInformation relies on.
			BaseMember.Sort();
		}
//機能：文字列型の判定
		//------------------------------------------------------------
//		【文字列型の判定】
//		引数：項目
//------------------------------------------------------------
		private void IsStringType(ref ArrayList argTEMPMember)
		{
			// Removes the first record of the list unless it is one of the string types 0, 1 or
			// 0x11 and its field 4 is other than 1. An empty list throws here.
			string[] strArryTemp;
			int iDataType = 0;
			int iBitUseFlg = 0;
		    strArryTemp = argTEMPMember[0].ToString().Split(',');
			iDataType = Int32.Parse(strArryTemp[1]);
			if (iDataType == 0 || iDataType == 1 || iDataType == 0x11)
			{
				iBitUseFlg = Int32.Parse(strArryTemp[4]);
				if (iBitUseFlg == 1)
				{
					argTEMPMember.RemoveAt(0);
				}
			}
			else
			{
				argTEMPMember.RemoveAt(0);
			}
		}
//機能：フォームの位置とサイズを取得する
		//------------------------------------------------------------
//		【位置とサイズの取得】
//		引数：格納先文字列
//------------------------------------------------------------
		private void GetLocation_Size(ref string data)
		{
			// Writes "x,y,width,height" into data after clamping negative coordinates to 0.
			// Example: location (-5,20) with size 640x225 moves the form to (0,20) and gives
			// "0,20,640,225".
			int x_move, y_move;
			x_move = Location.X;
			y_move = Location.Y;
			if (x_move < 0) { x_move = 0; }
			if (y_move < 0) { y_move = 0; }
			Location = new Point(x_move, y_move);
			data = x_move.ToString() + "," + y_move.ToString() + "," + Size.Width.ToString() + "," + Size.Height.ToString();
			// The string is then passed by reference to the open DBMparentForm's
			// PositionalCalculation; if that form is not open or the call fails, the exception is
			// ignored.
			try
			{
				((DBMparentForm)Application.OpenForms["DBMparentForm"]).
				PositionalCalculation(ref data);
			}
			catch
			{
			}
		}
//機能：座標表示を更新する処理
		//------------------------------------------------------------
//		【座標表示を更新する処理】
//------------------------------------------------------------
		private void FormMoveMouseUp()
		{
			// Asks DBMparentForm whether form number 5 should snap to a neighbouring position.
			// When it answers true, moves there, saves, then applies the width and height changes
			// it returns and saves again.
			int Rec_Width = 0; int Rec_Height = 0; int x_move, y_move;
			x_move = this.Left;
			y_move = this.Top;

			try
			{
				// NeighborMovePoint gets the saved view point string and may change x_move and
				// y_move by reference; any exception leaves the form where it is.
				if (((DBMparentForm)Application.OpenForms["DBMparentForm"]).NeighborMovePoint(
				5,          //FormWidgetNumber　表示するﾌｫｰﾑ番号
				DBMparentForm.strTraceBreakFormViewPoint,//Formの左上現在位置とｻｲｽﾞ、文字連結
				ref x_move, ref y_move) == true)
				{
					this.Left = x_move;
					this.Top = y_move;
					// Saved before GetChangeFormSize so that call sees the snapped position.
					GetLocation_Size(ref DBMparentForm.strTraceBreakFormViewPoint);
					((DBMparentForm)Application.OpenForms["DBMparentForm"]).GetChangeFormSize(
					5,
					DBMparentForm.strTraceBreakFormViewPoint,
					ref Rec_Width, ref Rec_Height);
					// Rec_Width and Rec_Height are deltas added to the current size, not absolute
					// values.
					this.Width += Rec_Width;
					this.Height += Rec_Height;
					GetLocation_Size(ref DBMparentForm.strTraceBreakFormViewPoint);
				}
			}
			catch { }
		}
//機能：変数名をツリーに格納する処理
		//------------------------------------------------------------
//		【変数名をツリーに格納する処理】
//		引数： ArrayList viewData	表示用Node 変数名,子階層要素名
//------------------------------------------------------------
		private void 変数名treeViewへ格納(ArrayList viewData)
		{
			// viewData[0] is the parent label; every later entry becomes a child of the top-level
			// node just added. The list is changed, because its first entry is removed.
			string[] strArryTemp;
			int i = 0;
			string WatchLabelStrTemp = "";
			strArryTemp = viewData[0].ToString().Split(',');
			// The node text is the part before the first '.', so "st.a" adds a node "st".
			WatchLabelStrTemp = strArryTemp[0].Split('.')[0];
			LabelTreeView.Nodes.Add(new TreeNode(WatchLabelStrTemp));
			viewData.RemoveAt(0);
			for (i = 0; i < viewData.Count; i++)
			{
				strArryTemp = viewData[i].ToString().Split(',');
				// The split pattern is the parent name plus "." used as a regular expression.
				// Example: with parent "st", "st.a" splits into "", "a" and the child is "a"; a
				// name without that prefix gives one part and is added whole.
				strArryTemp = System.Text.RegularExpressions.Regex.Split(
				strArryTemp[0], WatchLabelStrTemp + ".");
				if (strArryTemp.Length == 1)
				{//親ツリーの直下の要素
					LabelTreeView.Nodes[LabelTreeView.Nodes.Count - 1].Nodes.Add(strArryTemp[0]);
				}
				else
				{
					LabelTreeView.Nodes[LabelTreeView.Nodes.Count - 1].Nodes.Add(strArryTemp[1]);
				}
			}
		}
//機能：クリックされたツリーから必要なデータを取り出す処理
		//------------------------------------------------------------
//		【クリックされたツリーから必要なデータを取り出す処理】
//		引数：項目
//------------------------------------------------------------
		private void GetNodeInformation(string SelectName)
		{
			// Finds the BaseMember record for a tree name or a registered row and shows its type,
			// size, address and bit details. SelectNodeName and SelectNodeindex are set on
			// success, or "" and -1 when the name is unknown.
			string[] strArryTemp;
			string WatchLabelStrTemp = "";	//比較用変数名
			int iDataType = 0;
			int iMemberIndex = 0;
			strArryTemp = SelectName.Split(' ');
			// Row text "name op value" has three parts, so the operator and value are also copied
			// into the edit controls; a plain tree name has one part.
			if (strArryTemp.Length != 1)
			{
				this.演算条件ComboBox.Text = strArryTemp[1];
				this.ブレークデータTextBox.Text = strArryTemp[2];
			}
			SelectNodeName = strArryTemp[0];
			// DBMparentForm.IsConfirmedPresenceVariable supplies the search key by reference;
			// BinarySearch needs BaseMember sorted and returns a negative value when there is no
			// exact match.
			if (DBMparentForm.IsConfirmedPresenceVariable(SelectNodeName, ref WatchLabelStrTemp) == true)
			{
				iMemberIndex = BaseMember.BinarySearch(WatchLabelStrTemp);
				if (iMemberIndex < 0)
				{
					SelectNodeName = ""; SelectNodeindex = -1; return;
				}
				strArryTemp = BaseMember[iMemberIndex].ToString().Split(',');
				iDataType = Int16.Parse(strArryTemp[1]);
				// Field 1 indexes DBMparentForm.stTypedefType_imm, field 3 is the size and field 5
				// the address.
				dataTypeLabel.Text = DBMparentForm.stTypedefType_imm[iDataType];
				dataLengthLabel.Text = strArryTemp[3];					//ｻｲｽﾞ
				dataArrangementLabel.Text = strArryTemp[5].ToUpper();      //Address2007/09/20
				// Field 6 "-1" marks a variable with no bit size, so the four bit labels are
				// hidden; otherwise fields 6 and 7 are shown.
				if (strArryTemp[6] == "-1")
				{	//bit
					ビットサイズLabel.Visible = false;
					ビット開始位置Label.Visible = false;
					BITSIZElabel.Visible = false;
					OFFSETlabel.Visible = false;
				}
				else
				{
					ビットサイズLabel.Text = strArryTemp[6];//bitsize
					ビット開始位置Label.Text = strArryTemp[7];//bit off set
					ビットサイズLabel.Visible = true;
					ビット開始位置Label.Visible = true;
					BITSIZElabel.Visible = true;
					OFFSETlabel.Visible = true;
				}
				SelectNodeindex = iMemberIndex;
				return;
			}
			SelectNodeName = "";
			SelectNodeindex = -1;
		}
//機能：ブレーク登録内容を追加・変更する
		//------------------------------------------------------------
//		【ブレーク登録変更】
//		引数：checksStat -1:登録操作/0,1:チェック状態の変更
//------------------------------------------------------------
		private void Break_Record_Change(int checksStat)
		{
			// checksStat -1 means a register action; 0 or 1 is the new check state from ItemCheck.
			// iRecViewStatus decides the outcome: -1 do nothing, 0 append a new entry, 1 update
			// the selected entry.
			string[] strarry;
			string strbrek_temp = "";
			int iCheckTemp = 0;
			int Selindex_Temp = 0;
			int iRecViewStatus = -1;
			bool bTypeParmit = false;
			int i = 0;
			int iJobStatusTemp = -1;
			// Nothing is changed while the target is running.
			if (DBMparentForm.bTargetRunStatus == false)
			{
				Selindex_Temp = 登録変数checkedListBox.SelectedIndex;
				//登録操作か、チェック変更から呼ばれたか
				if (checksStat == -1)
				{
					iRecViewStatus = Disable_imm;
					// With no row selected the button adds a new entry, unless the name is already
					// listed (do nothing) or three entries already exist (warning). Example: three
					// entries and a new name show the warning and add nothing.
					if (Selindex_Temp == -1)
					{//不定時
						for (i = 0; i < 登録変数checkedListBox.Items.Count; i++)
						{
							strarry = 登録変数checkedListBox.Items[i].ToString().Split(' ');
							if (SelectNodeName == strarry[0])
							{
								iRecViewStatus = -1; break;
							}
						}//登録済みであった
						if (iRecViewStatus == Disable_imm &&
							 DBMparentForm.TraceWatchBreakInfo.Count >= 3)
						{
							//ｳｨﾝﾄﾞｳｽﾞ再配置停止のためのｽﾃｰﾀｽ-1
							iJobStatusTemp = JobNo;
							// JobNo is set to -1 while the message box is shown, because timer
							// ticks keep running during its message loop; the saved step is
							// restored afterwards.
							JobNo = -1;
							MessageBox.Show("登録数が一杯か変数名が指定されていません。" +
							"\n\r又は、登録状態のアイテムを指定して下さい。", "Debug Monitor",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
							iRecViewStatus = -1;
							JobNo = iJobStatusTemp;		//元のｽﾃｰﾀｽに復帰させる
						}
					}
					else
					{
						// With a row selected, register updates that row instead of adding one.
						iRecViewStatus = 1;
					}
				}
				else
				{//強制変更
					iRecViewStatus = 1;
				}
				// Field 12 of the stored entry holds the input type saved with it.
				if (iRecViewStatus == 1)
				{					//登録一覧の上での入力Typeを適用する
					strarry = DBMparentForm.TraceWatchBreakInfo[Selindex_Temp].ToString().Split(',');
					iCompInputType = Int16.Parse(strarry[12]);//型の保存
				}
				if (iRecViewStatus != -1)
				{
					// A failed check shows a warning and changes neither the lists nor the target.
					bTypeParmit = BreakDataCheck(SelectNodeindex);
					if (bTypeParmit == true)
					{
						// New entries go at the end of TraceWatchBreakInfo; updates keep the
						// selected row's index.
						if (iRecViewStatus == 0) { Selindex_Temp = DBMparentForm.TraceWatchBreakInfo.Count; }
						else
						{
							Selindex_Temp = 登録変数checkedListBox.SelectedIndex; //選択在処
						}
						// New entries start enabled, check box changes use the new state, and a
						// register on an existing row keeps that row's current check state.
						if (iRecViewStatus == 0)
						{ iCheckTemp = Enable_imm; }									//新規項目;
						else if (checksStat != -1)
						{ iCheckTemp = checksStat; }
						else if (登録変数checkedListBox.GetItemChecked(Selindex_Temp) == false)
						{ iCheckTemp = Disable_imm; }
						else
						{ iCheckTemp = Enable_imm; }
						// The operator index falls back to 0 ("==") when the combo text is not one
						// of its items.
						strbrek_temp = ブレークデータTextBox.Text;
						//演算条件の確保((追加時(Reg)))
						i = 演算条件ComboBox.Items.IndexOf(演算条件ComboBox.Text);
						if (i == -1)
						{
							i = 0;  //トップ項目
						}
						// The value goes by reference, and whatever the parent leaves in it
						// becomes the new text box value.
						DBMparentForm.WatchBreakTransmitHeaderData(Enable_imm/*条件を付与*/,
						ref strbrek_temp/*A*/, i/*B*/,
						  BaseMember[SelectNodeindex].ToString() /*C*/, iCheckTemp, 0/*D*/,
						  iCompInputType/*E*/);
						ブレークデータTextBox.Text = strbrek_temp;
						// Before the entry is stored, it is built as the BaseMember record
						// followed by operator index, value, check state and input type, so these
						// land in fields 9 to 12. RecVariableView and Break_Rerecord read them
						// back from there.
						if (演算条件ComboBox.SelectedIndex == -1)
						{
							演算条件ComboBox.SelectedIndex = 0;  //トップ項目挿入
						}
						//変数リストスカラに上記の内容を格納
						strbrek_temp = BaseMember[SelectNodeindex].ToString() + "," + i.ToString() + ","
						 + ブレークデータTextBox.Text + "," + iCheckTemp.ToString() + "," + iCompInputType.ToString();
						if (iRecViewStatus == 0)
						{
							DBMparentForm.TraceWatchBreakInfo.Add(strbrek_temp);
						}
						else
						{
							DBMparentForm.TraceWatchBreakInfo[Selindex_Temp] = strbrek_temp;
						}
						//新規登録orリスト変更（登録操作時)
						RecVariableView(iRecViewStatus, Selindex_Temp);
						// The log line states whether the row is enabled; it is sent only if a
						// LoggingForm is open, and any failure is ignored.
						if (登録変数checkedListBox.GetItemChecked(Selindex_Temp) == false)
						{
							strbrek_temp = "無効 ";
						}
						else
						{
							strbrek_temp = "有効 ";
						}
						try
						{
							((LoggingForm)Application.OpenForms["LoggingForm"]).LogView(
							"変数ウォッチブレーク " + strbrek_temp + 登録変数checkedListBox.Items[Selindex_Temp] + "\r\n");
						}
						catch
						{
						}
					}
					else
					{
						MessageBox.Show("ブレーク値が異常です。\r\nCHAR型は8バイトまでです。",
						"Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}
//-----------------------------------------------------------
//		【ブレーク再登録】
//		機能：保存されたブレーク情報を1件ずつ再登録する
//------------------------------------------------------------
		private void Break_Rerecord()
		{
			string[] strarry;
			string strbrek_temp = "";
			int iCheckTemp = 0;

//再構成中
			DBMparentForm.ProjInitStat = true;
			// Re-registers WatchBreakArryTemp[0], the entry at the head of the queue, reading
			// operator (9), value (10), enabled state (11) and input type (12). Entries added
			// earlier in TraceWatchBreakInfo keep their order, so row indexes stay aligned with
			// it.
			strarry = DBMparentForm.WatchBreakArryTemp[0].ToString().Split(',');
			SelectNodeName = strarry[0];
			演算条件ComboBox.Text = stOPType_imm[Int16.Parse(strarry[9])];
			ブレークデータTextBox.Text = strarry[10];
			iEnableStat = Int16.Parse(strarry[11]);
			iCompInputType = Int16.Parse(strarry[12]);
			// Rebuilds the "name op value" form so GetNodeInformation sets SelectNodeindex for
			// this entry's BaseMember record.
			GetNodeInformation(SelectNodeName + " " + 演算条件ComboBox.Text +
			" " + ブレークデータTextBox.Text);
			DBMparentForm.TraceWatchBreakInfo.Add(DBMparentForm.WatchBreakArryTemp[0].ToString());
			strbrek_temp = ブレークデータTextBox.Text;

			DBMparentForm.WatchBreakTransmitHeaderData(Enable_imm/*More*/,
			ref strbrek_temp/*A*/, Int16.Parse(strarry[9])/*B*/, BaseMember[SelectNodeindex].ToString() /*C*/,
			iEnableStat, 0/*D*/, iCompInputType/*E*/);
			ブレークデータTextBox.Text = strbrek_temp;
			iCheckTemp = Int16.Parse(strarry[9]);
			strbrek_temp = strarry[0] + " " + stOPType_imm[iCheckTemp] + " " + strarry[10];
			// Rows are added unchecked; timer_Tick step 2 checks the row afterwards if the entry
			// was enabled.
			登録変数checkedListBox.Items.Add(strbrek_temp);
			登録変数checkedListBox.SelectedIndex = 登録変数checkedListBox.Items.Count - 1;
			// Set so timer_Tick step 1 waits until the flag is cleared before continuing.
			DBMparentForm.WatchBreakRecStat = true;
		}
	}
}
