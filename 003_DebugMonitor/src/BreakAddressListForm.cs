/*
 * Shows the debugger's breakpoints in a list window and keeps three parties in step: the
 * breakpoint table and flags held as static members of DBMparentForm, the target (through packets
 * queued with MakeTransHead and SetTransmitRequest, or sent with BreakDataTransmit), and the
 * source view. The source view learns of each change through a comma-separated info string, a
 * status flag and a call to its BreakChangeRequest. DispBreakAddressItem rebuilds the whole list
 * by formatting one table entry at a time into shared scratch fields and appending a row.
 * SetBeeakAddressList applies single changes posted from the source view. Delete, enable/disable
 * and property edits act on the focused row, whose index is stored in iBreakListIndex before the
 * table or list is touched, and the window's geometry is saved to a shared string on every move or
 * resize.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DebugMonitor {
	/// <summary>
	/// Breakpoint list window; apart from its controls and scratch fields, all state it reads and
	/// writes lives in static members of DBMparentForm.
	/// </summary>
	public class BreakAddressListForm : Form {
		/// <summary>
		/// Owns the timer and context menu, so disposing it in Dispose releases both.
		/// </summary>
		private IContainer components = null;
		private ListView breakAddresslistView;
		/// <summary>
		/// Polls every 200 ms for a close request from the parent form.
		/// </summary>
		private Timer timer;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem toolStripMenuItem全削除;
		private ToolStripMenuItem toolStripMenuItem有効_無効;
		private ToolStripMenuItem toolStripMenuItem削除;
		private ToolStripMenuItem toolStripMenuItemプロパティ設定;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem コード表示ToolStripMenuItem;
		/// <summary>
		/// Pass count of the breakpoint last formatted by OneItemBreakAddress, shown in the sixth
		/// column.
		/// </summary>
		private ushort BreakPassCount;

		/// <summary>
		/// Scratch fields that OneItemBreakAddress fills for one breakpoint and
		/// BreakAddressItemView or SetBeeakAddressList then read, so they only ever hold the most
		/// recently formatted entry.
		/// </summary>
		private string strBreakMark = "";
		private string stAddress = "";
		private string stModule = "";
		private string LineNo = "";
		private string HitCount = "";
		private string CountClearStat = "";
		private string strviewExtension = "";

		private int JobNo = -1;


		/// <summary>
		/// Disposes the container's components, the timer and context menu, before the base form.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the list view, enables the 200 ms timer, fills the context menu and wires all
		/// events; the manual start position lets Load restore a saved location.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreakAddressListForm));
			this.breakAddresslistView = new System.Windows.Forms.ListView();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem全削除 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem削除 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem有効_無効 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemプロパティ設定 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.コード表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// breakAddresslistView
			// 
			this.breakAddresslistView.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.breakAddresslistView.BackColor = System.Drawing.Color.OldLace;
			this.breakAddresslistView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.breakAddresslistView.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.breakAddresslistView.FullRowSelect = true;
			this.breakAddresslistView.HoverSelection = true;
			this.breakAddresslistView.Location = new System.Drawing.Point(0, 0);
			this.breakAddresslistView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.breakAddresslistView.Name = "breakAddresslistView";
			this.breakAddresslistView.Size = new System.Drawing.Size(788, 220);
			this.breakAddresslistView.TabIndex = 0;
			this.breakAddresslistView.UseCompatibleStateImageBehavior = false;
			this.breakAddresslistView.View = System.Windows.Forms.View.Details;
			this.breakAddresslistView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.breakAddresslistView_MouseDown);
			this.breakAddresslistView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.breakAddresslistView_KeyDown);
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 200;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem全削除,
            this.toolStripMenuItem削除,
            this.toolStripMenuItem有効_無効,
            this.toolStripSeparator2,
            this.toolStripMenuItemプロパティ設定,
            this.toolStripSeparator1,
            this.コード表示ToolStripMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(173, 126);
			this.contextMenuStrip.Text = "ブレーク設定";
			// 
			// toolStripMenuItem全削除
			// 
			this.toolStripMenuItem全削除.Name = "toolStripMenuItem全削除";
			this.toolStripMenuItem全削除.Size = new System.Drawing.Size(172, 22);
			this.toolStripMenuItem全削除.Text = "全て削除";
			this.toolStripMenuItem全削除.Click += new System.EventHandler(this.toolStripMenuItem全削除_Click);
			// 
			// toolStripMenuItem削除
			// 
			this.toolStripMenuItem削除.Name = "toolStripMenuItem削除";
			this.toolStripMenuItem削除.Size = new System.Drawing.Size(172, 22);
			this.toolStripMenuItem削除.Text = "削除";
			this.toolStripMenuItem削除.Click += new System.EventHandler(this.toolStripMenuItem削除_Click);
			// 
			// toolStripMenuItem有効_無効
			// 
			this.toolStripMenuItem有効_無効.Name = "toolStripMenuItem有効_無効";
			this.toolStripMenuItem有効_無効.Size = new System.Drawing.Size(172, 22);
			this.toolStripMenuItem有効_無効.Text = "無効/有効";
			this.toolStripMenuItem有効_無効.Click += new System.EventHandler(this.toolStripMenuItem有効_無効_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(169, 6);
			// 
			// toolStripMenuItemプロパティ設定
			// 
			this.toolStripMenuItemプロパティ設定.Name = "toolStripMenuItemプロパティ設定";
			this.toolStripMenuItemプロパティ設定.Size = new System.Drawing.Size(172, 22);
			this.toolStripMenuItemプロパティ設定.Text = "プロパティ設定";
			this.toolStripMenuItemプロパティ設定.Click += new System.EventHandler(this.toolStripMenuItemプロパティ設定_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
			// 
			// コード表示ToolStripMenuItem
			// 
			this.コード表示ToolStripMenuItem.Name = "コード表示ToolStripMenuItem";
			this.コード表示ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.コード表示ToolStripMenuItem.Text = "ソースコード表示";
			this.コード表示ToolStripMenuItem.Click += new System.EventHandler(this.コード表示ToolStripMenuItem_Click);
			// 
			// BreakAddressListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(788, 220);
			this.Controls.Add(this.breakAddresslistView);
			this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BreakAddressListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ブレークポイント";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.BreakAddressListForm_Load);
			this.Move += new System.EventHandler(this.BreakAddressListForm_Move);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BreakAddressListForm_FormClosing);
			this.Resize += new System.EventHandler(this.BreakAddressListForm_Resize);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Only builds the controls; the list is filled when Load runs.
		/// </summary>
		public BreakAddressListForm() {
			this.InitializeComponent();
		}


		//******************************************
		// Load
		//******************************************
		private void BreakAddressListForm_Load(object sender, EventArgs e) {
			JobNo = -1;
			// Minus one is the value SetBeeakAddressList also writes when it takes a change, so no
			// source-side change is pending when the window opens.
			DBMparentForm.breakSourceChangeStatusSLVF = -1;

			// Fills the list from the first iBreakPointCount entries of the shared table.
			DispBreakAddressItem();

			// The saved geometry is "x,y,width,height"; for "100,50,800,300" the form goes to
			// (100,50) and is sized 800 by 300, while a width of zero or less keeps the designer
			// size.
			if (DBMparentForm.strProgBreakFormViewPoint != "0, 0, -1, -1") {
				string[] stData = DBMparentForm.strProgBreakFormViewPoint.Split(',');
				Location = new Point(int.Parse(stData[0]), int.Parse(stData[1]));
				if (int.Parse(stData[2]) > 0) {
					Size = new Size(int.Parse(stData[2]), int.Parse(stData[3]));
				}
			} 
			// The Move handler saves and snaps only while this flag is true; it is set here, after
			// the restore, and cleared on closing.
			DBMparentForm.bProgBreakFormViewStat = true;
			// Clamps the position to non-negative values and writes the current geometry back to
			// the shared string.
			GetLocation_Size(ref DBMparentForm.strProgBreakFormViewPoint);
		}


		/// <summary>
		/// When the parent raises its close request, clears the visible flag and closes this
		/// window.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e) {
			if (DBMparentForm.bFormClosedRequestFlag) {
				DBMparentForm.bProgBreakFormViewStat = false;
				this.Close();
				Dispose();
			}
		}

		//******************************************
		// 全削除
		//******************************************
		private void toolStripMenuItem全削除_Click(object sender, EventArgs e) {
			if (MessageBox.Show("全てのブレークポイントを削除しますか。", "Debug Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {

				// Queues a "bc" packet built with an address field of all F digits, then resets
				// the table to a fresh 64-entry array with a count of zero.
				byte[] pushData = DBMparentForm.MakeTransHead("bc", "FFFFFFFFFFFFFFFF", 0, 0, 0);
				DBMparentForm.SetTransmitRequest(pushData);
				DBMparentForm.strctPorgBreak = new DBMparentForm.BreakStrct[64];
				DBMparentForm.iBreakPointCount = 0;
				// With the count now zero this leaves breakArrayList empty, while still capturing
				// the selected row's address for the info string below.
				RemakeBreakPointInfo();
				breakAddresslistView.Items.Clear();

				// Mode 0 carries only the address, so the file and extra fields stay empty: an
				// address "1a00" gives "0,1A00,,".
				DBMparentForm.strBreakListChangeInfo = "0" + "," + DBMparentForm.strBreakListAddress.ToUpper() + ",,";
				DBMparentForm.breakListChangeStatusBALF = 0;

				// OpenForms returns null when the source view is closed; the catch then releases the
				// list's change flag itself.
				try {
				SourceListForm SLTfm = (SourceListForm)System.Windows.Forms.Application.OpenForms["SourceListForm"];
				SLTfm.BreakChangeRequest();
				}
				catch { DBMparentForm.breakListChangeStatusBALF = -1; }
			}
		}

		//******************************************
		// ブレーク削除
		//******************************************
		private void toolStripMenuItem削除_Click(object sender, EventArgs e) {
			if (MessageBox.Show("ブレークポイントを削除しますか。", "Debug Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
				// Deleting is ignored while the target is running.
				if (DBMparentForm.bTargetRunStatus == false) {
					// DelaetBreak removes the row and queues the "bd" packet, but the count is
					// decremented here by the caller.
					DelaetBreak();
					DBMparentForm.iBreakPointCount--;

					// Mode 1 info, for example "1,1A00,main.c,Delete", built from the address and
					// module columns captured before the row was removed.
					DBMparentForm.strBreakListChangeInfo = "1" + "," + DBMparentForm.strBreakListAddress.ToUpper() + "," + DBMparentForm.strBreakListFileName.ToLower() + "," + "Delete";
					DBMparentForm.breakListChangeStatusBALF = 1;
					try {
						SourceListForm SLTfm = (SourceListForm)System.Windows.Forms.Application.OpenForms["SourceListForm"];
						SLTfm.BreakChangeRequest();
					}
					catch { DBMparentForm.breakListChangeStatusBALF = -1; }
				}
			}
		}


		//******************************************
		// 有効/無効
		//******************************************
		private void toolStripMenuItem有効_無効_Click(object sender, EventArgs e) {
			// Toggles the focused breakpoint; SetBreakEnable ignores any failure, including no
			// focused row.
			SetBreakEnable();
		}

		//******************************************
		// プロパティ設定
		//******************************************
		private void toolStripMenuItemプロパティ設定_Click(object sender, EventArgs e) {
			if (breakAddresslistView.FocusedItem == null) {
				return;
			}

			// The timer closes this window whenever this flag is set, so it is cleared before the
			// modal dialog opens.
			DBMparentForm.bFormClosedRequestFlag = false;
			// Both shared indexes point at the focused row; the retransmit below uses
			// BreakPropertyIndex.
			DBMparentForm.iBreakListIndex = breakAddresslistView.FocusedItem.Index;
			DBMparentForm.BreakPropertyIndex = DBMparentForm.iBreakListIndex;

			breakPropertyForm bPropForm = new breakPropertyForm();
			// The dialog result is not checked, so the entry is sent again and the list rebuilt
			// however the dialog is closed.
			bPropForm.ShowDialog();
			// 変えた回数・状態をターゲットへ送り直し、一覧に出す
			DBMparentForm.BreakDataTransmit(DBMparentForm.BreakPropertyIndex, "bs");
			DispBreakAddressItem();
		}

		//******************************************
		// ソースコード表示
		//******************************************
		private void コード表示ToolStripMenuItem_Click(object sender, EventArgs e) {
			if (breakAddresslistView.FocusedItem == null) {
				return;
			}
			int index = breakAddresslistView.FocusedItem.Index;

			// Takes the address from the second column and sets the move request before calling
			// the source view.
			DBMparentForm.moveListCursorAddress = breakAddresslistView.Items[index].SubItems[1].Text;
			DBMparentForm.bBreakSourceMoveReq = true;

			try {
				SourceListForm SLTfm = (SourceListForm)System.Windows.Forms.Application.OpenForms["SourceListForm"];
				// With no source view open the call fails and the exception is ignored, leaving
				// bBreakSourceMoveReq set.
				SLTfm.CursorDisplayProcess(false, DBMparentForm.moveListCursorAddress);
			}
			catch { }
		}



		/// <summary>
		/// Same steps as the menu delete but without confirmation, and only for the Delete key
		/// while the target is stopped.
		/// </summary>
		private void breakAddresslistView_KeyDown(object sender, KeyEventArgs e) {
			if (DBMparentForm.bTargetRunStatus == false) {
				if (e.KeyData == Keys.Delete) {

					DelaetBreak();
					DBMparentForm.iBreakPointCount--;
					DBMparentForm.strBreakListChangeInfo = "1" + "," + DBMparentForm.strBreakListAddress.ToUpper() + "," + DBMparentForm.strBreakListFileName.ToLower() + "," + "Delete";
					DBMparentForm.breakListChangeStatusBALF = 1;

					try {
						SourceListForm SLTfm = (SourceListForm)System.Windows.Forms.Application.OpenForms["SourceListForm"];
						SLTfm.BreakChangeRequest();
					}
					catch { DBMparentForm.breakListChangeStatusBALF = -1; }
				}
			}
		}

		/// <summary>
		/// Nothing happens here while the target is running, so the context menu cannot be opened
		/// then either.
		/// </summary>
		private void breakAddresslistView_MouseDown(object sender, MouseEventArgs e) {

			if(DBMparentForm.bTargetRunStatus == false) {
				// Reads the live button state from Control.MouseButtons rather than e.Button.
				if ((System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left) {
					if (e.Clicks == 2) {
						// A double click toggles only when no list change is waiting for the
						// source view (flag at -1).
						if (DBMparentForm.breakListChangeStatusBALF == -1) {
							SetBreakEnable();
						}
					}
				}

				if ((System.Windows.Forms.Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right) {
					Point cPos = Control.MousePosition;
					contextMenuStrip.Show(cPos);
				}
			}
		}

		//******************************************
		// FormClosing
		//******************************************
		private void BreakAddressListForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Clearing the flag stops the Move handler from saving geometry.
			DBMparentForm.bProgBreakFormViewStat = false;
		}





		//******************************************
		// ブレークアドレスリスト見出し表示 
		//******************************************
		private void SetListViewTitle() {

			// Clears rows and columns, then adds seven columns whose order fixes the sub-item
			// indexes used elsewhere: 1 address, 2 module, 4 hit count, 5 pass count, 6 after-stop
			// setting.
			breakAddresslistView.Items.Clear();
			breakAddresslistView.Columns.Clear();

			ColumnHeader column1 = new ColumnHeader();
			column1.Text = "ST";
			column1.TextAlign = HorizontalAlignment.Center;
			breakAddresslistView.Columns.Add(column1);

			ColumnHeader column2 = new ColumnHeader();
			column2.Text = " アドレス ";
			column2.TextAlign = HorizontalAlignment.Center;
			breakAddresslistView.Columns.Add(column2);

			ColumnHeader column3 = new ColumnHeader();
			column3.Text = "モジュール名";
			column3.TextAlign = HorizontalAlignment.Left;
			breakAddresslistView.Columns.Add(column3);

			ColumnHeader column4 = new ColumnHeader();
			column4.Text = "行";
			column4.TextAlign = HorizontalAlignment.Left;
			breakAddresslistView.Columns.Add(column4);

			ColumnHeader column5 = new ColumnHeader();
			column5.Text = "ヒット回数";
			column5.TextAlign = HorizontalAlignment.Left;
			breakAddresslistView.Columns.Add(column5);

			ColumnHeader column6 = new ColumnHeader();
			column6.Text = "通過回数";
			column6.TextAlign = HorizontalAlignment.Left;
			breakAddresslistView.Columns.Add(column6);

			ColumnHeader column7 = new ColumnHeader();
			column7.Text = "停止後";
			column7.TextAlign = HorizontalAlignment.Left;
			breakAddresslistView.Columns.Add(column7);


			foreach(ColumnHeader ch in breakAddresslistView.Columns) {
				// Width -2 sizes each column to its header text, and the last one fills the
				// remaining width.
				ch.Width = -2;
			}
		}

		/// <summary>
		/// Appends one row from the scratch fields; index only selects the row whose sub-item
		/// styling is enabled, so it matches the new row only when it equals the row count before
		/// the add.
		/// </summary>
		private void BreakAddressItemView(int index) {

			Font CFont = new Font("ＭＳ ゴシック", 10, FontStyle.Regular);
			Color mForeColor = Color.Black;
			Color mBackColor = Color.OldLace;

			ListViewItem mlistitem = new ListViewItem();

			// The mark column is drawn in maroon; the other cells keep their own black text and
			// font because item styling is switched off for the row below.
			mlistitem.ForeColor = Color.Maroon;
			mlistitem.BackColor = mBackColor;

			mlistitem.Text = strBreakMark;
			mlistitem.SubItems.Add(stAddress, mForeColor, mBackColor, CFont);
			mlistitem.SubItems.Add(stModule, mForeColor, mBackColor, CFont);
			mlistitem.SubItems.Add(LineNo, mForeColor, mBackColor, CFont);
			mlistitem.SubItems.Add(HitCount, mForeColor, mBackColor, CFont);
			mlistitem.SubItems.Add(BreakPassCount.ToString(), mForeColor, mBackColor, CFont);
			mlistitem.SubItems.Add(CountClearStat, mForeColor, mBackColor, CFont);

			breakAddresslistView.Items.Add(mlistitem);

			//行指定して、背景色を指定する用
			breakAddresslistView.Items[index].UseItemStyleForSubItems = false;

			// Sizes the columns again after each row so they fit the new content.
			foreach (ColumnHeader ch in breakAddresslistView.Columns) {
				ch.Width = -2;
			}
		}

		//******************************************
		// ブレークポイントアドレス表示
		//****************************************** 
		public void DispBreakAddressItem() {
			int index = 0;

			//*** listview 更新開始 ******
			breakAddresslistView.BeginUpdate();
			// ListView.Clear also drops the column headers, which is why SetListViewTitle runs
			// next.
			breakAddresslistView.Clear();   //*** Clearで見出しも消える。

			//*** 見出し表示処理 ******
			SetListViewTitle();

			// With a count of zero only the headers are shown.
			if (DBMparentForm.iBreakPointCount != 0) {
				for (index = 0; index < DBMparentForm.iBreakPointCount; index++) {
					// Must run before BreakAddressItemView because the row is built from the
					// fields it fills.
					OneItemBreakAddress(index);
					BreakAddressItemView(index);
				}
				//リストビューの宣言と同じ数より表示数が少ないと エラーになるための処理
				try {
					breakAddresslistView.EnsureVisible(0);
				}
				catch { }
			}

			breakAddresslistView.EndUpdate();
		}


		//******************************************
		// 1つのブレークポイントの情報を表示する。
		//****************************************** 
		private void OneItemBreakAddress(int index) {

			// Formats table entry index into the scratch fields: mark, upper-case address, module
			// with configured extension, line, hit rule, clear rule and pass count.
			string[] module;

			// A filled circle marks an enabled breakpoint and an empty circle a disabled one.
			if (DBMparentForm.strctPorgBreak[index].bStat == true) {
				strBreakMark = "●";
			} else {
				strBreakMark = "○";
			}

			stAddress = DBMparentForm.strctPorgBreak[index].stAddrerss.ToUpper();
			// Keeps only the part before the first dot and adds the extension configured for the
			// source type: with stCExtension "c", "main.lstobj" becomes "main.c" and the view
			// extension "o"; an entry whose type is not "a" needs at least one dot here.
			module = DBMparentForm.strctPorgBreak[index].stModule.Split('.');
			if (DBMparentForm.strctPorgBreak[index].stSourceType == "a") {
				stModule = module[0].Trim() + "." + DBMparentForm.stAExtension;
				strviewExtension = DBMparentForm.stAExtension;
			} else {
				stModule = module[0].Trim() + "." + DBMparentForm.stCExtension;
				if (module[1] == "lstobj") {
					strviewExtension = "o";
				} else {
					strviewExtension = DBMparentForm.stCExtension;
				}
			}

			LineNo = DBMparentForm.strctPorgBreak[index].iLineNo.ToString();

			// A hit count of 0 shows the always-stop text; 5 shows as "5で停止".
			if (DBMparentForm.strctPorgBreak[index].uiHitCount == 0) {
				HitCount = "常に停止";
			} else {
				HitCount = DBMparentForm.strctPorgBreak[index].uiHitCount.ToString() + "で停止";
			}

			// 0 shows the keep setting, any other value the clear setting.
			if (DBMparentForm.strctPorgBreak[index].byCountClearStat == 0) {
				CountClearStat = "保　持";
			} else {
				CountClearStat = "クリア";
			}

			BreakPassCount = DBMparentForm.strctPorgBreak[index].uiBreakOccurrence;
		}


		//******************************************
		// メモリ上に持つブレーク情報を組みなおす。
		//****************************************** 
		private void RemakeBreakPointInfo() {

			// Rebuilds breakArrayList with one "ADDRESS,module.ext,line" string per counted entry,
			// for example "1A00,main.c,42", using the same module naming as OneItemBreakAddress.
			string[] moduleData;
			int index = 0;
			string strAddress = "";
			string strModuleName = "";
			string strLineNo = "";

			DBMparentForm.breakArrayList = new System.Collections.ArrayList();

			for (index = 0; index < DBMparentForm.iBreakPointCount; index++) {
				strAddress = DBMparentForm.strctPorgBreak[index].stAddrerss.ToUpper();
				moduleData = DBMparentForm.strctPorgBreak[index].stModule.Split('.');
				if (DBMparentForm.strctPorgBreak[index].stSourceType == "a") {
					strModuleName = moduleData[0].Trim() + "." + DBMparentForm.stAExtension;
				} else {
					strModuleName = moduleData[0].Trim() + "." + DBMparentForm.stCExtension;
				}
				strLineNo = DBMparentForm.strctPorgBreak[index].iLineNo.ToString();
				DBMparentForm.breakArrayList.Add(strAddress + "," + strModuleName + "," + strLineNo);
			}

			// This reads the row at iBreakListIndex, so it must run while that row still exists.
			// Callers rely on it running before the row is removed or the list cleared.
			// 全削除では選んだ行が無いこともある（空の一覧、最後の行を消した後の位置）。
			if (DBMparentForm.iBreakListIndex < breakAddresslistView.Items.Count) {
				DBMparentForm.strBreakListAddress = breakAddresslistView.Items[DBMparentForm.iBreakListIndex].SubItems[1].Text.ToUpper();
				DBMparentForm.strBreakListFileName = breakAddresslistView.Items[DBMparentForm.iBreakListIndex].SubItems[2].Text.ToLower();
			}
		}

		//******************************************
		// ブレークポイント解除
		//  メモリ上に持つブレーク情報も再構築する。
		//****************************************** 
		private void DelaetBreak() {
			// Needs a focused row; its index and address are captured before the table and list
			// change.
			byte[] pushData;
			string stDataAddress = "";

			DBMparentForm.iBreakListIndex = breakAddresslistView.FocusedItem.Index;
			stDataAddress = breakAddresslistView.Items[DBMparentForm.iBreakListIndex].SubItems[1].Text;

			// The count is not yet decremented, so breakArrayList still includes the breakpoint
			// being deleted.
			RemakeBreakPointInfo();

			// The parent updates its table at this index before the matching row is removed from
			// the list.
			DBMparentForm.MoveBreakPoint(DBMparentForm.iBreakListIndex);

			breakAddresslistView.BeginUpdate();
			breakAddresslistView.Items.RemoveAt(DBMparentForm.iBreakListIndex);
			breakAddresslistView.EndUpdate();

			// If no source view is open the notify call fails and the flag goes back to -1.
			DBMparentForm.breakListChangeStatusBALF = 1;

			try {
				SourceListForm SLTfm = (SourceListForm)System.Windows.Forms.Application.OpenForms["SourceListForm"];
				SLTfm.BreakChangeRequest();
			}
			catch { DBMparentForm.breakListChangeStatusBALF = -1; }
			// The "bd" packet carries the address read from the row before it was removed.
			pushData = DBMparentForm.MakeTransHead("bd", stDataAddress, 0, 0, 0);
			DBMparentForm.SetTransmitRequest(pushData);
		}

		//******************************************
		// フォーム移動
		//******************************************
		private void BreakAddressListForm_Move(object sender, EventArgs e) {
			// Saves geometry and snaps to neighbours only after Load has marked the window
			// visible.
			if (DBMparentForm.bProgBreakFormViewStat == true) {
				GetLocation_Size(ref DBMparentForm.strProgBreakFormViewPoint);
				FormMoveMouseUp();
			}
		}

		//******************************************
		// サイズ変更
		//******************************************
		private void BreakAddressListForm_Resize(object sender, EventArgs e) {
			// Unlike Move, saves the geometry on every resize regardless of the visible flag.
			GetLocation_Size(ref DBMparentForm.strProgBreakFormViewPoint);
		}


		/// <summary>
		/// Pulls a window that is partly off the top or left edge back to 0 and writes
		/// "x,y,width,height"; at (-5,30) with size 788 by 220 the form moves to (0,30) and data
		/// becomes "0,30,788,220". The parent form may then adjust the string, and failure to find
		/// it is ignored.
		/// </summary>
		private void GetLocation_Size(ref string data) {

			int moveX, moveY;

			moveX = Location.X;
			moveY = Location.Y;

			// 位置
			if (moveX < 0) {
				moveX = 0;
			}
			if (moveY < 0) {
				moveY = 0;
			}
			Location = new System.Drawing.Point(moveX, moveY);
			data = moveX.ToString() + "," + moveY.ToString() + "," + Size.Width.ToString() + "," + Size.Height.ToString();

			try {
				DBMparentForm parentFrm = (DBMparentForm)System.Windows.Forms.Application.OpenForms["DBMparentForm"];
				parentFrm.PositionalCalculation(ref data);
			}
			catch { }



		}


		/// <summary>
		/// Asks the parent, with this window's id 3, for a snapped position; if one is given, the
		/// form moves, saves, then grows by the size change the parent returns and saves again, so
		/// the size query sees the new position.
		/// </summary>
		private void FormMoveMouseUp() {
			int tmpMoveX = 0;
			int tmpMoveY = 0;
			int tmpLeft = Left;
			int tmpTop = Top;

			try {
				DBMparentForm parentFrm = (DBMparentForm)System.Windows.Forms.Application.OpenForms["DBMparentForm"];
				if (parentFrm.NeighborMovePoint(3, DBMparentForm.strProgBreakFormViewPoint, ref tmpLeft, ref tmpTop)) {
					Left = tmpLeft;
					Top = tmpTop;
					GetLocation_Size(ref DBMparentForm.strProgBreakFormViewPoint);

					parentFrm.GetChangeFormSize(3, DBMparentForm.strProgBreakFormViewPoint, ref tmpMoveX, ref tmpMoveY);
					this.Width += tmpMoveX;
					this.Height += tmpMoveY;
					GetLocation_Size(ref DBMparentForm.strProgBreakFormViewPoint);

				}
			}
			catch {
			}
		}

		/// <summary>
		/// Toggles the focused entry's enabled state in the table and the mark cell, sends it with
		/// "bs" and posts mode 2 info such as "2,1A00,main.c,False"; any failure, including no
		/// focused row, is ignored.
		/// </summary>
		private void SetBreakEnable() {
			string stBreakStat = "";

			try {
				DBMparentForm.iBreakListIndex = breakAddresslistView.FocusedItem.Index;
				if (DBMparentForm.strctPorgBreak[DBMparentForm.iBreakListIndex].bStat == true) {
					DBMparentForm.strctPorgBreak[DBMparentForm.iBreakListIndex].bStat = false;
					stBreakStat = "False";
					breakAddresslistView.Items[DBMparentForm.iBreakListIndex].SubItems[0].Text = "○";
				} else {
					DBMparentForm.strctPorgBreak[DBMparentForm.iBreakListIndex].bStat = true;
					stBreakStat = "True";
					breakAddresslistView.Items[DBMparentForm.iBreakListIndex].SubItems[0].Text = "●";
				}

				// Refreshes breakArrayList and the selected row's address and file name, which the
				// info string below uses.
				RemakeBreakPointInfo();
				DBMparentForm.BreakDataTransmit(DBMparentForm.iBreakListIndex, "bs");

				DBMparentForm.strBreakListChangeInfo = "2" + "," + DBMparentForm.strBreakListAddress.ToUpper() + "," + DBMparentForm.strBreakListFileName.ToLower() + "," + stBreakStat;
				DBMparentForm.breakListChangeStatusBALF = 2;

				try {
					SourceListForm SLTfm = (SourceListForm)System.Windows.Forms.Application.OpenForms["SourceListForm"];
					SLTfm.BreakChangeRequest();
				}
				catch { DBMparentForm.breakListChangeStatusBALF = -1; }
			}
			catch { }

		}

		//******************************************
		// ソースからの変更受け
		//******************************************
		public void SetBeeakAddressList() {

			// Takes one change posted by the source view as "mode,index,..."; the pending flag is
			// cleared first, and a non-numeric mode or index makes int.Parse throw.
			string[] breakInfo;
			int iChangeMoad = -1;
			int itDataIndex = -1;

			DBMparentForm.breakSourceChangeStatusSLVF = -1;

			breakInfo = DBMparentForm.strBreakSourceChangeInfo.Split(',');
			iChangeMoad = int.Parse(breakInfo[0]);
			itDataIndex = int.Parse(breakInfo[1]);

			switch (iChangeMoad) {
				case 0:		// 初期化
				// Modes 0 and 1 refresh the mark and the hit, pass and clear cells of an existing
				// row but leave its address, module and line as they were.
				case 1:		// リスト追加
					if (DBMparentForm.strctPorgBreak[itDataIndex].bStat == true) {
						breakAddresslistView.Items[itDataIndex].Text = "●";
					} else {
						breakAddresslistView.Items[itDataIndex].Text = "○";
					}
					OneItemBreakAddress(itDataIndex);
					breakAddresslistView.Items[itDataIndex].SubItems[4].Text = HitCount;
					breakAddresslistView.Items[itDataIndex].SubItems[5].Text = BreakPassCount.ToString();
					breakAddresslistView.Items[itDataIndex].SubItems[6].Text = CountClearStat;
					break;
				case 2:		// 表示更新
					// Mode 2 appends a new row built from the entry at the given index.
					OneItemBreakAddress(itDataIndex);
					BreakAddressItemView(itDataIndex);
					break;
				case 3:		// 削除
					// Mode 3 removes the row at the index, so "3,2" deletes the third row; any
					// other mode does nothing.
					breakAddresslistView.Items.RemoveAt(itDataIndex);
					break;
			}
		}


	}
}
