/*
 * Shows one source file or assembler listing per window in a list box and lets the user set,
 * clear, enable and disable breakpoints on its lines, sending each change to the target through
 * DBMparentForm. Every displayed line starts with two one-character slots: a cursor slot (⇒ or a
 * full-width space) and a break slot (●, ○ or a full-width space). The window title holds the
 * lowercased file path, which is the key in DBMparentForm.ViewSourceArry and the value compared
 * with breakpoint module names. A timer polls state shared through DBMparentForm and this class's
 * static fields to move the break cursor, redraw marks or close the form. Those static fields are
 * shared by every open SourceListForm.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

namespace DebugMonitor
{
	/// <summary>
	/// ソースリスト表示画面クラス
	/// </summary>
	public class SourceListForm : System.Windows.Forms.Form
	{
/// <summary>
/// 定値宣言
/// </summary>
		private const string stCursorLine_imm = "⇒";
		/// <summary>
		/// The full-width space marks an empty slot; SourceView writes two of these in front of
		/// every line, and the other methods read or replace the first or second character.
		/// </summary>
		private const string stBreakSpace_imm = "　";
		private const string stBreakEnable_imm = "●";
		private const string stBreakDisenable_imm = "○";
		/// <summary>
		/// These codes are parsed from the first comma-separated field of SetBreakLinePoint's
		/// result and of BreakAddrChangeFlag.
		/// </summary>
		public const int iBreakDisenable_imm = 0; // ブレークポイント無効
		public const int iBreakEnable_imm = 1;    // ブレークポイント有効
		public const int iBreakRecode_imm = 2;    // ブレークポイント記録
		public const int iBreakDelete_imm = 3;    // ブレークポイント削除
		public const int iBreakInvalid_imm = -1;  // ブレークポイント満杯
/// <summary>
/// カーソル移動状態
/// </summary>
		private const int CursorMove_imm = 1;
/// <summary>
/// 使用変数
/// </summary>
		private string sourcelist = "";      // ソースリスト文字列
		private string stTargetPath = "";    // プロジェクトフォルダのパス
		/// <summary>
		/// All static fields below are shared by every open SourceListForm, so a value set by one
		/// window is seen by the timers of the others.
		/// </summary>
		private static string stDebugPath = "";                               // デバッグフォルダのパス
		private static string stMouseButton = "";                             // 押下されたマウスボタン
		/// <summary>
		/// Holds "module,line" strings added by RecordDeleteAddress; SetSourceBreakEnable clears
		/// the mark on that line in the window whose title matches, then removes the entry.
		/// </summary>
		private static ArrayList DeleteAddressArry = new ArrayList();         // 削除したブレーク行
		private static string SourceAsmExtension = "";                        // アッセンブラ拡張子
		/// <summary>
		/// HeaderDataTransmit sends only while this is 1; the timer sets it to 0 around its full
		/// mark redraw.
		/// </summary>
		private static int ipBreakSetFormNo = 1;                              // ブレーク転送要求制御
		/// <summary>
		/// -1 means no job, CursorMove_imm (1) moves the cursor to the break line on the next tick,
		/// and 1000 closes the form on the next tick.
		/// </summary>
		private static int JobNo = -1;                                        // ジョブ番号
		private static string fileName = "";                                  // ファイルネーム
		/// <summary>
		/// Counts timer ticks while a break line is still waiting to be shown; at 100 it restarts
		/// from 0 and asks the parent for the break again.
		/// </summary>
		private static int CursorMoveWaitCount = 0;                           // カーソル移動待ちカウンタ
		/// <summary>
		/// True while an open-error message box is up, so a failure during that time shows no
		/// second box.
		/// </summary>
		private static bool bSourceFileOpenStat = false;                      // ファイルオープンエラー表示中

/// <summary>
/// 使用オブジェクト
/// </summary>
		private System.Windows.Forms.OpenFileDialog sourceOpenFileDialog; // ファイル・オープン・ダイアログボックス
		private System.Windows.Forms.Timer SourceListTimer;               // ソースリスト再表示管理タイマー
		private System.ComponentModel.IContainer components;              // Required designer variable.
/// <summary>
/// 表示画面上のコントロール属性
/// </summary>
		public System.Windows.Forms.ListBox SourceListBox;                // ソースリスト・ソース表示用ボックス
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem 閉じるToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem フォントTToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem バックカラーBToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem フォントToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 文字色ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 編集toolStripMenuItem;
		private System.Diagnostics.Process process;
		private System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ブレークToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 設定解除ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 有効無効ToolStripMenuItem;
/// <summary>
/// 本クラスのコンストラクタが呼ばれた後に、クラス内の処理実行順を定義
/// </summary>
		public SourceListForm()
		{
//
// Windows フォーム デザイナ サポートに必要です。
//
			InitializeComponent();

			// When the parent has asked for forms to close, the new form is closed on the first 1
			// ms tick; Load sees JobNo 1000 and returns without opening a file.
			if(DBMparentForm.bFormClosedRequestFlag)
			{
				JobNo = 1000;
				SourceListTimer.Interval = 1;
				SourceListTimer.Enabled = true;
			}
		}

		/// <summary>
		/// リソースデストラクタのオーバーライド
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceListForm)); // リソース使用
			this.sourceOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SourceListTimer = new System.Windows.Forms.Timer(this.components);
			this.SourceListBox = new System.Windows.Forms.ListBox();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.閉じるToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ブレークToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.設定解除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.有効無効ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.編集toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.フォントTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.フォントToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バックカラーBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.process = new System.Diagnostics.Process();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// sourceOpenFileDialog
			// 
			this.sourceOpenFileDialog.Filter = "ソース|*.c;*.cpp;*.s;*.asm;*.h;*.lis|ソースファイル|*.c;*.cpp;*.s;*.asm;*.lis|ヘッ" +
				"ダーファイル|*.h;*.ids;*.inc|全てのファイル|*.*";
			this.sourceOpenFileDialog.ReadOnlyChecked = true;
			this.sourceOpenFileDialog.ShowReadOnly = true;
			this.sourceOpenFileDialog.Title = "ソースファイルを開く";
			this.sourceOpenFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.sourceOpenFileDialog_FileOk);
			// 
			// SourceListTimer
			// 
			this.SourceListTimer.Enabled = true;
			this.SourceListTimer.Interval = 50;
			this.SourceListTimer.Tick += new System.EventHandler(this.SourceListTimer_Tick);
			// 
			// SourceListBox
			// 
			this.SourceListBox.BackColor = System.Drawing.Color.MidnightBlue;
			this.SourceListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SourceListBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SourceListBox.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.SourceListBox.HorizontalScrollbar = true;
			this.SourceListBox.Location = new System.Drawing.Point(0,24);
			this.SourceListBox.Name = "SourceListBox";
			this.SourceListBox.Size = new System.Drawing.Size(731,498);
			this.SourceListBox.TabIndex = 2;
			this.SourceListBox.TabStop = false;
			this.SourceListBox.Enter += new System.EventHandler(this.SourceListBox_Enter);
			this.SourceListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SourceListBox_MouseDown);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.閉じるToolStripMenuItem,
						this.ブレークToolStripMenuItem,
						this.編集toolStripMenuItem,
						this.フォントTToolStripMenuItem,
						this.バックカラーBToolStripMenuItem,
						this.HelpToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0,0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(731,24);
			this.menuStrip.TabIndex = 3;
			this.menuStrip.Text = "menuStrip";
			// 
			// 閉じるToolStripMenuItem
			// 
			this.閉じるToolStripMenuItem.Name = "閉じるToolStripMenuItem";
			this.閉じるToolStripMenuItem.Size = new System.Drawing.Size(62,20);
			this.閉じるToolStripMenuItem.Text = "閉じる(&X)";
			this.閉じるToolStripMenuItem.Click += new System.EventHandler(this.閉じるToolStripMenuItem_Click);
			// 
			// ブレークToolStripMenuItem
			// 
			this.ブレークToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.設定解除ToolStripMenuItem,
						this.有効無効ToolStripMenuItem});
			this.ブレークToolStripMenuItem.Name = "ブレークToolStripMenuItem";
			this.ブレークToolStripMenuItem.Size = new System.Drawing.Size(69,20);
			this.ブレークToolStripMenuItem.Text = "ブレーク(&B)";
			// 
			// 設定解除ToolStripMenuItem
			// 
			this.設定解除ToolStripMenuItem.Name = "設定解除ToolStripMenuItem";
			this.設定解除ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F8 | System.Windows.Forms.Keys.Control)));
			this.設定解除ToolStripMenuItem.Size = new System.Drawing.Size(167,22);
			this.設定解除ToolStripMenuItem.Text = "設定・解除";
			this.設定解除ToolStripMenuItem.Click += new System.EventHandler(this.設定解除ToolStripMenuItem_Click);
			// 
			// 有効無効ToolStripMenuItem
			// 
			this.有効無効ToolStripMenuItem.Name = "有効無効ToolStripMenuItem";
			this.有効無効ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F9 | System.Windows.Forms.Keys.Control)));
			this.有効無効ToolStripMenuItem.Size = new System.Drawing.Size(167,22);
			this.有効無効ToolStripMenuItem.Text = "有効・無効";
			this.有効無効ToolStripMenuItem.Click += new System.EventHandler(this.有効無効ToolStripMenuItem_Click);
			// 
			// 編集toolStripMenuItem
			// 
			this.編集toolStripMenuItem.Name = "編集toolStripMenuItem";
			this.編集toolStripMenuItem.Size = new System.Drawing.Size(56,20);
			this.編集toolStripMenuItem.Text = "編集(&E)";
			this.編集toolStripMenuItem.Click += new System.EventHandler(this.編集toolStripMenuItem_Click);
			// 
			// フォントTToolStripMenuItem
			// 
			this.フォントTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.フォントToolStripMenuItem,
						this.文字色ToolStripMenuItem});
			this.フォントTToolStripMenuItem.Name = "フォントTToolStripMenuItem";
			this.フォントTToolStripMenuItem.Size = new System.Drawing.Size(65,20);
			this.フォントTToolStripMenuItem.Text = "フォント(&T)";
			// 
			// フォントToolStripMenuItem
			// 
			this.フォントToolStripMenuItem.Name = "フォントToolStripMenuItem";
			this.フォントToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
			this.フォントToolStripMenuItem.Size = new System.Drawing.Size(144,22);
			this.フォントToolStripMenuItem.Text = "フォント";
			this.フォントToolStripMenuItem.Click += new System.EventHandler(this.フォントToolStripMenuItem_Click);
			// 
			// 文字色ToolStripMenuItem
			// 
			this.文字色ToolStripMenuItem.Name = "文字色ToolStripMenuItem";
			this.文字色ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control)));
			this.文字色ToolStripMenuItem.Size = new System.Drawing.Size(144,22);
			this.文字色ToolStripMenuItem.Text = "文字色";
			this.文字色ToolStripMenuItem.Click += new System.EventHandler(this.文字色ToolStripMenuItem_Click);
			// 
			// バックカラーBToolStripMenuItem
			// 
			this.バックカラーBToolStripMenuItem.Name = "バックカラーBToolStripMenuItem";
			this.バックカラーBToolStripMenuItem.Size = new System.Drawing.Size(68,20);
			this.バックカラーBToolStripMenuItem.Text = "背景色(&P)";
			this.バックカラーBToolStripMenuItem.Click += new System.EventHandler(this.バックカラーBToolStripMenuItem_Click);
			// 
			// HelpToolStripMenuItem
			// 
			this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
			this.HelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.HelpToolStripMenuItem.Size = new System.Drawing.Size(67,20);
			this.HelpToolStripMenuItem.Text = "ヘルプ(F1)";
			this.HelpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItem_Click);
			// 
			// process
			// 
			this.process.EnableRaisingEvents = true;
			this.process.StartInfo.Domain = "";
			this.process.StartInfo.LoadUserProfile = false;
			this.process.StartInfo.Password = null;
			this.process.StartInfo.StandardErrorEncoding = null;
			this.process.StartInfo.StandardOutputEncoding = null;
			this.process.StartInfo.UserName = "";
			this.process.SynchronizingObject = this;
			// 
			// SourceListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F,12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(731,524);
			this.Controls.Add(this.SourceListBox);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip;
			this.Name = "SourceListForm";
			this.Load += new System.EventHandler(this.SourceListForm_Load);
			this.Activated += new System.EventHandler(this.SourceListForm_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SourceListForm_FormClosed);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
/// <summary>
/// ソースリスト 初期化処理（ソースリスト表示許可前、１回だけ実施される処理）
/// </summary>
		private void SourceListForm_Load(object sender, System.EventArgs e)
		{
// 変数初期化処理
			// コンストラクタで受けた親の終了要求（JobNo = 1000）は、ファイルを開かずに次のタイマーで閉じる
			if(JobNo == 1000)
			{
				return;
			}
			// JobNo is static, so this also drops any job another source window had pending.
			JobNo = -1;                             // ジョブ番号初期化
			CursorMoveWaitCount = 0;                // カウンタ初期化
			SourceAsmExtension = DBMparentForm.GetSourceAsmExtension();  // アッセンブラ拡張子
			stDebugPath = DBMparentForm.ToDebugDirectory();              // デバッグフォルダのパス
			stTargetPath = DBMparentForm.stTargetPath;                   // プロジェクトフォルダのパス

// ファイルオープンダイアログの表示初期化（プロジェクトフォルダを基準とした処理）
			sourceOpenFileDialog.InitialDirectory = stTargetPath;        // ダイアログ内表示フォルダ
			// The flag chooses which filter comes first, and so which filter the dialog starts on:
			// source lists or assemble lists.
			if(DBMparentForm.bSourceCodeTyep)                               // ダイアログ内ファイルフィルター
			{
				sourceOpenFileDialog.Filter = "ソースリスト|*.c;*.cpp;*.s;*.asm|アッセンブルリスト|*.lstobj|ヘッダーリスト|*.h;*.ids;*.inc|全てのファイル|*.*";
			}
			else
			{
				sourceOpenFileDialog.Filter = "アッセンブルリスト|*.lstobj;*.s;*.asm|ソースリスト|**.c;*.cpp;*.s;*.asm|ヘッダーリスト|*.h;*.ids;*.inc|全てのファイル|*.*";
			}
			sourceOpenFileDialog.FileName = "";                                               // ダイアログ内ファイル名（初期化）
			ipBreakSetFormNo = 1;                                                             // 関数SetSourceBreakEnable()の実施データ要求制御

// ブレークポイント参照・非参照の判断
			if(DBMparentForm.iBreakSourceLine == -1)                                              // ブレークポイントを含んでいないか？
			{
				// bCursorMoveStatus is true when ShowSourceView created this form; it loads the
				// file itself after Show, so no dialog is shown and the flag is only cleared here.
				if(!DBMparentForm.bCursorMoveStatus)
				{
					fileName = "";                                                                // ファイルネーム
					// ShowDialog blocks; FileOk sets fileName only when the user accepts, so on
					// cancel fileName stays empty and SouceOpen opens nothing, leaving an empty
					// window.
					sourceOpenFileDialog.ShowDialog();                                            // ダイアログ表示
					SouceOpen();
				}
				else
				{
					DBMparentForm.bCursorMoveStatus = false;
				}
			}
			else
			{
				// A break is pending: the break file is opened minimized, the timer runs at 1 ms,
				// and JobNo 1 makes the next tick select the break line and restore the window.
				WindowState = FormWindowState.Minimized;
				SourceListTimer.Interval = 1;
				fileName = DBMparentForm.stBreakSourceFileName;
				SouceOpen();
				JobNo = CursorMove_imm;
			}

// ゲームモニタで選択したフォント・カラーコードを反映させる
			DBMparentForm.GetFontInfo(SourceListBox.Font, "color\\_sourceFont.info");
			SourceListBox.Font = new Font(DBMparentForm.stFontName, DBMparentForm.fFontSize, DBMparentForm.ParentfStyle,
										DBMparentForm.gFontUnit, DBMparentForm.byGdiCharSet, false);
			byte[] FColor = DBMparentForm.GetColorInfo("color\\_sourceFont.col");
			// The stored colour is applied only when byte 4 is 1; bytes 0 to 3 go to
			// Color.FromArgb as alpha, red, green and blue.
			if(FColor[4] == 1)
			{
				SourceListBox.ForeColor = Color.FromArgb((int)FColor[0], (int)FColor[1], (int)FColor[2], (int)FColor[3]);
			}
			byte[] BColor = DBMparentForm.GetColorInfo("color\\_sourceBack.col");
			if(BColor[4] == 1)
			{
				SourceListBox.BackColor = Color.FromArgb((int)BColor[0], (int)BColor[1], (int)BColor[2], (int)BColor[3]);
			}

// ソースリスト表示許可
			SourceListTimer.Enabled = true;
		}
/// <summary>
/// ファイル・オープン・ダイアログ(OpenFileDialog)のイベント
/// </summary>
		private void sourceOpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// プロジェクトフォルダの下はソースツリー・行情報と同じ \ 区切り（Mono のダイアログは / で返す）
			fileName = DBMparentForm.ToA2LModuleName(sourceOpenFileDialog.FileName);
		}
/// <summary>
/// ソース表示用テキストファイルを開く処理
/// </summary>
		private void SouceOpen()
		{
			string[] sourceName;
			string stExtension = "";

// ソースファイル名（絶対パスで、ファイル拡張子あり）
			if(fileName != "")
			{
// ファイル拡張子の抽出
				FileInfo f = new FileInfo(fileName);
				// FileInfo.Extension includes the dot, so it is compared with "." plus the
				// assembler extension.
				stExtension = f.Extension;
				sourceName = fileName.Split('.');
				// Split counts every dot in the full path, including dots in folder names; a path
				// with no dot skips the swap. Example: "c:\proj\main.s" with assembler extension
				// "s" becomes "c:\proj\main.lstobj".
				if(sourceName.Length != 1)
				{
// ファイル拡張子→小文字変換
					stExtension = stExtension.ToLower();
// アッセンブラソース
					if(stExtension == ("." + SourceAsmExtension))
					{
						// The full path without the file's extension is kept as the base.
						// The assembler extension is swapped for .lstobj so the generated list is
						// shown.
						fileName = Path.ChangeExtension(fileName, ".lstobj");
					}
				}
// ソースリスト表示（絶対パスで）
				SourceView(fileName);
// ブレーク書き換え処理
				DBMparentForm.SetBreakFormChange(true);
			}
		}
/// <summary>
/// ソースリスト・ソース表示用ボックス⇒入り口イベント
/// </summary>
		private void SourceListBox_Enter(object sender, System.EventArgs e)
		{
			// Entering the list box redraws every breakpoint mark from the parent's break table.
			SetSourceBreakEnable();
		}
/// <summary>
/// ソースリスト・ソース表示用ボックス⇒マウスダウンイベント
/// </summary>
		private void SourceListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			string stLine = "";
			string stBreakSymbol = "";

// ターゲットが走行状態にあるときには、ブレーク系メニューの中は全てブレーク処理は行わない。
			if(!DBMparentForm.bTargetRunStatus)
			{
				// Double left-click sets or clears the breakpoint on the selected line, the same
				// as the Set/Clear menu item.
				if((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left
					&& e.Clicks > 1)
				{
					stMouseButton = "LEFT";
					SetSourceBreakMouse(stMouseButton);
				}
				// Right-click toggles enable/disable only on a line whose break slot already holds
				// ● or ○; a line with no breakpoint is left alone.
				if((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
				{
					stMouseButton = "RIGHT";
					int idx = SourceListBox.SelectedIndex;
					if(idx >= 0)
					{
						stLine = SourceListBox.Items[idx].ToString();
						// Takes the second character, the break slot, right after the
						// one-character cursor slot.
						stBreakSymbol = stLine.Substring(stCursorLine_imm.Length, stBreakSpace_imm.Length);
						if(stBreakSymbol.CompareTo(stBreakSpace_imm) != 0)
						{
							SetSourceBreakMouse(stMouseButton);
						}
					}
				}
			}
			// Middle and extra buttons only record their name in stMouseButton; no breakpoint
			// action follows.
			if((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
			{
				stMouseButton = "CENTER";
			}
			if((Control.MouseButtons & MouseButtons.XButton1) == MouseButtons.XButton1)
			{
				stMouseButton = "XLEFT";
			}
			if((Control.MouseButtons & MouseButtons.XButton2) == MouseButtons.XButton2)
			{
				stMouseButton = "XRIGHT";
			}
		}
/// <summary>
/// ソースリスト ブレーク⇒設定解除ツールストリップメニューイベント
/// </summary>
		private void 設定解除ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Menu equivalent of a double left-click; unlike the mouse handler, it does not check
			// whether the target is running.
			stMouseButton = "LEFT";
			SetSourceBreakMouse(stMouseButton);
		}
/// <summary>
/// ソースリスト ブレーク⇒有効無効ツールストリップイベント
/// </summary>
		private void 有効無効ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string stLine = "";
			string stBreakSymbol = "";

			// Menu equivalent of a right-click, with the same rule that only a line that already
			// has a mark is toggled.
			stMouseButton = "RIGHT";
			int idx = SourceListBox.SelectedIndex;
			if(idx < 0)
			{
				return;
			}
			stLine = SourceListBox.Items[idx].ToString();
			stBreakSymbol = stLine.Substring(stCursorLine_imm.Length, stBreakSpace_imm.Length);
			if(stBreakSymbol.CompareTo(stBreakSpace_imm) != 0)
			{
				SetSourceBreakMouse(stMouseButton);
			}

		}
/// <summary>
/// ソースリスト ヘルプ⇒ヘルプ ツールストリップメニューイベント
/// </summary>
		private void HelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
// ヘルプ名ファイルの作成およびヘルプファイル読み込み
			string stHelpFileName = DBMparentForm.stDBCurrentDirectory + "HelpFile\\ソースリスト.chm";
			// Opens the help file under the HelpFile folder of the monitor's current directory.
			System.Windows.Forms.Help.ShowHelp(this, stHelpFileName);
		}
/// <summary>
/// ソースリスト再表示管理タイマーイベント
/// </summary>
		private void SourceListTimer_Tick(object sender, System.EventArgs e)
		{
			string[] status;
			int iStatus = -1;

			string stSourceFileName = "";
			string stRow = "";
			string stSourceFileNameBreak = "";
			int iMoveCount = 0;

// ジョブ番号による処理
			switch(JobNo)
			{
// ブレークポイント参照
				case 1:
					// Only the window whose lowercased title equals the lowercased break file name
					// moves its cursor; other windows just reset the job.
					if(DBMparentForm.iBreakSourceLine != -1)
					{
						stSourceFileName = this.Text;
						stSourceFileNameBreak = DBMparentForm.stBreakSourceFileName.ToLower();
						if(stSourceFileName.CompareTo(stSourceFileNameBreak) == 0)
						{
// ブレークした行に今まで使用していたカーソルをセットする
							SourceListBox.SelectedIndex = DBMparentForm.iBreakSourceLine;
							stRow = SourceListBox.Items[DBMparentForm.iBreakSourceLine].ToString();
							iMoveCount = stRow.Length - stCursorLine_imm.Length;
							stRow = stRow.Substring(stCursorLine_imm.Length, iMoveCount);
							SourceListBox.Items[DBMparentForm.iBreakSourceLine] = stCursorLine_imm + stRow;
// アセンブラリストビューに残っているカーソルを削除する
							DeleteCursorMark();
							// Clearing the pending line stops the retry counting at the end of the
							// tick.
							DBMparentForm.iBreakSourceLine = -1;
// アクティブ
							switch(WindowState)
							{
								// After activation, the window is set to Normal whatever this
								// switch chose.
								case FormWindowState.Normal:
									WindowState = FormWindowState.Normal;
									break;
								case FormWindowState.Minimized:
									WindowState = FormWindowState.Normal;
									break;
								default:
									WindowState = FormWindowState.Maximized;
									break;
							}
							DBMparentForm.ActivateWindow(DBMparentForm.GetParentName());
							WindowState = FormWindowState.Normal;
						}
					}
					DBMparentForm.bCursorMoveStatus = false;
					// Returns early, so a cursor-move or close tick does no mark redraw; later
					// ticks run every 200 ms.
					SourceListTimer.Interval = 200;
					JobNo = -1;
					return;
// フォーム終了
				case 1000:
					JobNo = -1;
					Close();
					// Disposing inside the tick also stops this form's timer.
					Dispose();
					return;
			}

// ブレーク状態の書き換え要求のチェック
			if(DBMparentForm.IsBreakFormChange())
			{
				// BreakAddrChangeFlag is a comma-separated string; only its first field, the
				// status code, is used here.
				status = DBMparentForm.BreakAddrChangeFlag.Split(',');
				iStatus = Int16.Parse(status[0]);

// ブレークポイント削除以外
				if(iStatus != iBreakDelete_imm)
				{
					ipBreakSetFormNo = 0;      // 関数SetSourceBreakEnable()の実施データ要求を不可とする
					SetSourceBreakEnable();    // 全ての行にブレーク有効無効処理
					ipBreakSetFormNo = 1;
				}
// ブレーク状態フラグの解除
				if(iStatus == iBreakDisenable_imm)
				{
					DBMparentForm.SetBreakFormChange(false);
				}
			}
// 前回含んでいたカーソルがあったら削除する
			if(DBMparentForm.iBefBreakLineInfo.Count != 0)
			{
				// Removes cursors left from the previous break for this window's file.
				DeleteCursorMark();	
			}
// ブレークした行にカーソルをセットする
			if(DBMparentForm.iBreakSourceLine != -1)
			{
				// While a break line is pending, each tick sets JobNo back to 1 so the next tick
				// tries again; after 100 tries (about 20 s at the 200 ms interval) the counter
				// restarts and SetBreakReq is called.
				CursorMoveWaitCount ++;
				if(CursorMoveWaitCount < 100)
				{
					JobNo = CursorMove_imm;
				}
				else
				{
					CursorMoveWaitCount = 0;
					DBMparentForm.SetBreakReq();
				}
			}
		}
/// <summary>
/// ソースインフォ アクティベートイベント
/// </summary>
		private void SourceListForm_Activated(object sender, System.EventArgs e)
		{
			// Each activation removes any previous break cursors recorded for this window's file.
			DeleteCursorMark();
		}
/// <summary>
/// ソースインフォ クローズイベント
/// </summary>
		private void SourceListForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			string viewName = "";

// ソースの参照削除
			if(Text != "")
			{
				viewName = Text;
				// Removing the title from ViewSourceArry lets SourceView open the same file again
				// in a later window, since it skips names already in the list.
				DBMparentForm.ViewSourceArry.Remove(viewName);
			}
		}
/// <summary>
/// ソースリスト 閉じるツールストリップメニューイベント
/// </summary>
		private void 閉じるToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
/// <summary>
/// ソースリスト 編集ツールストリップメニューイベント
/// </summary>
		private void 編集toolStripMenuItem_Click(object sender, EventArgs e)
		{
			FileInfo fileExtension;
			string filePath, fileAccExtension;
			// Entry 0 and entry 1 of the tool info are joined with no separator to form the
			// editor's path.
			string stEditorPath = DBMparentForm.stToolInfoArry[0].ToString();
			string stEditor = DBMparentForm.stToolInfoArry[1].ToString();

			fileAccExtension = "";
			filePath = Text;
			string stTitleExt = Path.GetExtension(filePath);
			// Splits the title into the path without the extension and the extension without its
			// dot. Example: "c:\p\main.c" gives "c:\p\main" and "c"; a title with no extension, or
			// only a dot, gives one part, and the method returns.
			string[] path = (stTitleExt.Length < 2) ? new string[] { filePath }
				: new string[] { filePath.Substring(0, filePath.Length - stTitleExt.Length), stTitleExt.Substring(1) };
			if(path.Length < 2)
			{
				return;
			}
			// For an assembler listing, the assembler source beside it is edited, but only if that
			// file exists.
			if(("." + path[1]) == ".lstobj")
			{
				fileAccExtension = "";
				fileExtension = new FileInfo(path[0] + "." + DBMparentForm.stAExtension);
				if(fileExtension.Exists)
				{
					fileAccExtension = DBMparentForm.stAExtension;
				}
			}
			// Each later match overwrites fileAccExtension; the L extension clears it, so such a
			// file opens no editor.
			if(path[1] == DBMparentForm.stCExtension)
			{
				fileAccExtension = DBMparentForm.stCExtension;
			}
			if(path[1] == DBMparentForm.stHExtension)
			{
				fileAccExtension = DBMparentForm.stHExtension;
			}
			if(path[1] == DBMparentForm.stLExtension)
			{
				fileAccExtension = "";
			}

			if(fileAccExtension != "")
			{
				// The path is quoted so a path containing spaces reaches the editor as one
				// argument.
				process = System.Diagnostics.Process.Start(stEditorPath + stEditor, "\"" + path[0] + "." + fileAccExtension + "\"");
			}
		}
/// <summary>
/// ソースリスト フォントツールストリップメニュー⇒フォントファイルイベント
/// </summary>
		private void フォントToolStripMenuItem_Click(object sender, EventArgs e)
		{
// フォント情報をゲームモニタに多少する
			DBMparentForm.MakeFontInfo(SourceListBox.Font, SourceListBox.ForeColor, "color\\_sourceFont.info");

// フォント情報の読み込みとセット
			DBMparentForm.GetFontInfo(SourceListBox.Font, "color\\_sourceFont.info");
			SourceListBox.Font = new Font(DBMparentForm.stFontName, DBMparentForm.fFontSize, DBMparentForm.ParentfStyle,
											DBMparentForm.gFontUnit, DBMparentForm.byGdiCharSet, false);
		}
/// <summary>
/// ソースリスト フォントツールストリップメニュー⇒フォント色イベント
/// </summary>
		private void 文字色ToolStripMenuItem_Click(object sender, EventArgs e)
		{
// カラーダイアログの表示と取得フォントカラー情報
			byte[] ForeColorInfo = DBMparentForm.MakeColorInfo(SourceListBox.ForeColor, "color\\_sourceFont.col");
// 前景色出力
			SourceListBox.ForeColor = Color.FromArgb((int)ForeColorInfo[0], (int)ForeColorInfo[1], (int)ForeColorInfo[2], (int)ForeColorInfo[3]);
		}
/// <summary>
/// ソースリスト フォントツールストリップメニュー⇒背景色イベント
/// </summary>
		private void バックカラーBToolStripMenuItem_Click(object sender, EventArgs e)
		{
// カラーダイアログの表示と取得バックカラー情報
			byte[] BackColorInfo = DBMparentForm.MakeColorInfo(SourceListBox.BackColor, "color\\_sourceBack.col");
// 背景色出力
			SourceListBox.BackColor = Color.FromArgb((int)BackColorInfo[0], (int)BackColorInfo[1], (int)BackColorInfo[2], (int)BackColorInfo[3]);
		}
/// <summary>
/// ソースが対象として参照しているかの判断処理
/// </summary>
		public bool IsOpenSource(string fileName)
		{
			bool isStatus = false;              // 戻り値
			int idx, iViewCount;

			// Linear search using a case-sensitive comparison, so callers pass the name already
			// lowercased, as SourceView does.
			iViewCount = DBMparentForm.ViewSourceArry.Count;
			for(idx=0; idx < iViewCount; idx++)
			{
				if(DBMparentForm.ViewSourceArry[idx].ToString().CompareTo(fileName) == 0)
				{
					isStatus = true;
					break;
				}
			}
			return isStatus;
		}
/// <summary>
/// ソースリスト初期化処理
/// </summary>
		public void InitSourceList()
		{
			// Both lists are replaced with empty ones; DeleteAddressArry is static, so pending
			// mark deletions for every window are dropped.
			DeleteAddressArry = new ArrayList();
			DBMparentForm.ViewSourceArry = new ArrayList();
		}
// （外部イベント）ソースリスト ブレーク⇒有効無効ツールストリップ
		private void SetSourceBreakMouse(string argMouseButton)
		{
			// Any exception, such as no selected line (index -1) or a malformed result string, is
			// caught and ignored, so the display and the target are left unchanged.
			try
			{
				string[] request;
				byte[] transData;
				string stBreak = "";
				string stBreakPointType = "";
				string stLine = "";
				int iStatus = -1;

				int index = SourceListBox.SelectedIndex;
				string viewName = Text;

				int iHeaderCount = 0;

				string stBreakPoint = "";
				int iMenuSpaceLength, iBreakInfoLength;

				// The list index is 0-based and source lines are 1-based, hence index + 1. In the
				// returned comma string, field 0 is the status code and field 2 is the address
				// used for the transfer below.
				stBreak = DBMparentForm.SetBreakLinePoint(viewName, index + 1, argMouseButton);

				request = stBreak.Split(',');
				iStatus = Int16.Parse(request[0]);

// ソースリスト内のブレーク種類の設定処理
				iMenuSpaceLength = stBreakSpace_imm.Length + stBreakSpace_imm.Length;
				stLine = SourceListBox.Items[index].ToString();
				iBreakInfoLength = stLine.Length - iMenuSpaceLength;
				stBreakPoint = stLine.Substring(0, stCursorLine_imm.Length);
				stLine = stLine.Substring(iMenuSpaceLength, iBreakInfoLength);

				// Each status picks the new break symbol and the command code sent below; a full
				// table shows a warning and changes nothing.
				switch (iStatus)
				{
					case iBreakDisenable_imm:                // ブレークポイント無効
						SourceListBox.Items[index] = stBreakPoint + stBreakDisenable_imm + stLine;
						stBreakPointType = "bs";
						break;
					case iBreakEnable_imm:                   // ブレークポイント有効
						SourceListBox.Items[index] = stBreakPoint + stBreakEnable_imm + stLine;
						stBreakPointType = "bs";
						break;
					case iBreakRecode_imm:                   // ブレークポイント記録
						SourceListBox.Items[index] = stBreakPoint + stBreakEnable_imm + stLine;
						stBreakPointType = "br";
						break;
					case iBreakDelete_imm:                   // ブレークポイント削除
						SourceListBox.Items[index] = stBreakPoint + stBreakSpace_imm + stLine;
						stBreakPointType = "bd";
						break;
					case iBreakInvalid_imm:                  // ブレークポイント満杯
						MessageBox.Show("ブレークポイントが満杯です。", "Debug Monitor", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						break;
				}

				if(iStatus != iBreakInvalid_imm)
				{
					index ++;
// ブレークポイントの更新コメント処理
					DBMparentForm.SetBreakAddressChange(stBreak);
// ブレークポイント状態の書き換えフラグ要求
					DBMparentForm.SetBreakFormChange(true);
// ブレークポイント一覧の表示更新
					BreakAddressListForm BALfm = (BreakAddressListForm)Application.OpenForms["BreakAddressListForm"];
					if(BALfm != null)
					{
						BALfm.DispBreakAddressItem();
					}
// ヘッダーデータの転送
					switch (stBreakPointType)
					{
						case "bd":
							// A delete sends only a header carrying the address from the result
							// string.
							transData = DBMparentForm.MakeTransHead(stBreakPointType, request[2], 0, 0, 0);
							DBMparentForm.SetTransmitRequest(transData);
							break;
						default:
							// The whole table (64 entries) is searched, and the first one
							// whose address matches is sent.
							for(iHeaderCount=0; iHeaderCount < DBMparentForm.strctPorgBreak.Length; iHeaderCount++)
							{
								if(DBMparentForm.strctPorgBreak[iHeaderCount].stAddrerss.CompareTo(request[2]) == 0)
								{
									// HeaderDataTransmit reads the table again and sends only
									// while ipBreakSetFormNo is 1.
									HeaderDataTransmit(iHeaderCount, stBreakPointType);
									break;
								}
							}
							break;
					}
				}
			}
			catch
			{}
		}
// （外部イベント）ソースリスト ブレーク⇒設定解除ツールストリップ
		private void SetSourceBreakEnable()
		{
			string[] status;
			int idx,listItems,cellCount,iBRLine;
			int iMenuSpaceLength;
			string viewName="",stViewLine="",setFormat="",endFormat="";

			// The selection is saved and restored after the items are rewritten, so the same line
			// stays selected.
			int indexView = SourceListBox.SelectedIndex;

			try
			{
				DBMparentForm.strctPorgBreak = DBMparentForm.ToPorgBreak();
				viewName = Text;

// 削除したブレーク行の処理
// 削除したブレークのファイル名,ソースリスト行を","で分けて取り出す。
// 該当する行のブレーク記号を消去する。
				for(idx=DeleteAddressArry.Count - 1; idx > -1; idx--)
				{
					status = DeleteAddressArry[idx].ToString().Split(',');
					// The module name is lowercased to match the lowercased window title set by
					// SourceView.
					status[0] = status[0].ToLower();
					if(status[0].CompareTo(viewName) == 0)
					{
						iBRLine = Int32.Parse(status[1]) - 1;
						stViewLine = SourceListBox.Items[iBRLine].ToString();
						// Exactly two parts means the line holds exactly one ●; that symbol is
						// replaced with a full-width space, and ○ is tried the same way.
						status = Regex.Split(stViewLine,stBreakEnable_imm);
						if(status.Length == 2)
						{
							SourceListBox.Items[iBRLine] = status[0] + stBreakSpace_imm + status[1];
						}
						else
						{
							status = Regex.Split(stViewLine,stBreakDisenable_imm);
							if(status.Length == 2)
							{
								SourceListBox.Items[iBRLine] = status[0] + stBreakSpace_imm + status[1];
							}
						}
						// The entry for this window is removed even if no mark was found on the
						// line.
						DeleteAddressArry.RemoveAt(idx);
					}
				}

// ソースリスト行とブレーク内の行とファイル名を合わせ、文字列に置換を行う
// 記録したブレーク行があったら、生成処理を行う。
				cellCount = DBMparentForm.strctPorgBreak.Length;
				// The scan stops at the first entry with an empty or null address, so entries
				// after that gap are not drawn.
				for(idx=0; idx < cellCount; idx++)
				{
					if(DBMparentForm.strctPorgBreak[idx].stAddrerss == "" || DBMparentForm.strctPorgBreak[idx].stAddrerss == null)
					{
						break;
					}
					if(viewName.CompareTo(DBMparentForm.strctPorgBreak[idx].stModule.ToLower()) == 0)
					{
						iMenuSpaceLength = stBreakSpace_imm.Length + stBreakSpace_imm.Length;
						iBRLine = DBMparentForm.strctPorgBreak[idx].iLineNo - 1;
						stViewLine = SourceListBox.Items[iBRLine].ToString();
						// The first character is the cursor slot, which is kept; endFormat is the
						// break slot after it.
						setFormat = stViewLine.Substring(0, stBreakSpace_imm.Length);
						endFormat = stViewLine.Substring(stCursorLine_imm.Length, stBreakSpace_imm.Length);
						listItems = stViewLine.Length - iMenuSpaceLength;
						stViewLine = stViewLine.Substring(iMenuSpaceLength, listItems);
						// A disabled entry gets ○ and an enabled one gets ●; the line is rewritten
						// only when the symbol differs.
						if(DBMparentForm.strctPorgBreak[idx].bStat == false)
						{
							if(endFormat.CompareTo(stBreakDisenable_imm) != 0)
							{
								SourceListBox.Items[iBRLine] = setFormat + stBreakDisenable_imm + stViewLine;
							}
						}
						else
						{
							if(endFormat.CompareTo(stBreakEnable_imm) != 0)
							{
								SourceListBox.Items[iBRLine] = setFormat + stBreakEnable_imm + stViewLine;
							}
						}
					}
				}
			
				SourceListBox.SelectedIndex = indexView;
			}
			catch
			{}
		}
/// <summary>
/// 削除した場合のブレーク記録否か処理
/// </summary>
		public void RecordDeleteAddress(string address)
		{
			// The address parameter is matched against "label,address" built from each table
			// entry; the first match is recorded and the search stops.
			try
			{
				string  stRecordAddress="",cellAddress="";
				int idx,cellCount;

				// ソースリスト内のブレークポイント情報取得
				DBMparentForm.strctPorgBreak = DBMparentForm.ToPorgBreak();
				cellCount = DBMparentForm.strctPorgBreak.Length;
				for(idx=0; idx < cellCount; idx++)
				{
					if(DBMparentForm.strctPorgBreak[idx].stAddrerss == "" || DBMparentForm.strctPorgBreak[idx].stAddrerss == null)
					{
						break;
					}
					// ラベルとアドレスの組み合わせ
					cellAddress = DBMparentForm.strctPorgBreak[idx].stLabel + "," + DBMparentForm.strctPorgBreak[idx].stAddrerss;

					// 削除アドレスと一致した際の処理
					if(cellAddress.CompareTo(address) == 0)
					{
						// 記録アドレスの加工
						if(DBMparentForm.strctPorgBreak[idx].iLineNo == 0)
						{
							stRecordAddress = "Assembler.asm" + "," + address;
						}
						else
						{
							stRecordAddress = DBMparentForm.strctPorgBreak[idx].stModule + "," + 
								DBMparentForm.strctPorgBreak[idx].iLineNo.ToString();
						}
						// 記録アドレスの配列への挿入
						DeleteAddressArry.Add(stRecordAddress);
						break;
					}
				}
			}
			catch(System.Exception er)
			{
				// Any failure while reading the break table is reported with the exception text
				// and a request to build again.
				MessageBox.Show(er.ToString() + "\nブレーク情報が壊れてます。ビルドを実施して下さい。",
					"Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
/// <summary>
/// ソースビューリスト表示
/// </summary>
		public void SourceView(string sourceName)
		{
			string sourceExtension = "";
			int charIndex = 0;
			int lineNo = 1;
			string fileNoChange = "";
			bool bListGenerated = true;
			int iOpenMergeIndex = 0;

			try
			{
				// The file is opened with the original path before it is lowercased; failure to
				// open goes to the catch with iOpenMergeIndex still 0.
				StreamReader fStream = new StreamReader(sourceName, Encoding.Default);
				// 表題と一覧は小文字のファイル名（ブレーク・行情報はこれと小文字で比べる）
				sourceName = sourceName.ToLower();
				// A file already listed in ViewSourceArry is not read again, and this window stays
				// empty.
				if(!IsOpenSource(sourceName))
				{
					FileInfo f = new FileInfo(sourceName);
					sourceExtension = f.Extension;

					if(sourceExtension.CompareTo(".lstobj") == 0)
					{
						// The first two lines of an assembler listing are skipped; if the file
						// ends within them, the list is treated as not generated and nothing is
						// shown.
						for(charIndex=0; charIndex < 2; charIndex++)
						{
							sourcelist = fStream.ReadLine();
// ※アッセンブラリストを生成していない場合においての処理
							if(fStream.Peek() == -1)
							{
								bListGenerated = false;
								MessageBox.Show(sourceName + "のアッセンブラ リスト生成をして下さい。",
												"Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								break;
							}
						}
					}
					if(bListGenerated)
					{
						// From here, a failure is reported as a missing assembler list instead of
						// an open file.
						iOpenMergeIndex = 1;
// ソース行番号を付加する。
						while(fStream.Peek() > -1)
						{
							sourcelist = fStream.ReadLine();
// タブ→スペースへ変換
							sourcelist = TabToSpaceConvert(sourcelist);
							if(sourceExtension.CompareTo(".lstobj") == 0)
							{
								// Listing lines get only the two empty slots, with no line number
								// of their own.
								SourceListBox.Items.Add(stBreakSpace_imm + stBreakSpace_imm + sourcelist);
							}
							else
							{
								fileNoChange = lineNo.ToString();
								// Prepends spaces until the number is five characters long.
								// Example: 12 becomes "   12"; numbers with five or more digits
								// are left as they are.
								while(true)
								{
									charIndex = fileNoChange.Length;
									if(charIndex > 4)
									{
										break;
									}
									else
									{
										fileNoChange = " " + fileNoChange;
									}
								}
								// Layout is cursor slot, break slot, five-character line number,
								// full-width space, then the text with tabs expanded.
								SourceListBox.Items.Add(stBreakSpace_imm + stBreakSpace_imm + fileNoChange + stBreakSpace_imm + sourcelist);
							}
							lineNo ++;
						}
						SourceListBox.SelectedIndex = 0;
						SourceListBox.Focus();
						// The lowercased path becomes the title, which later code compares with
						// breakpoint modules and break file names.
						Text = sourceName;
						DBMparentForm.ViewSourceArry.Add(sourceName);
					}
				}
				fStream.Close();
			
			}
// ※該当のソースリストもしくはアッセンブラリストが開放されていない場合における処理
			catch
			{
				// The message box is modal; the flag stays set until it closes, so a failure
				// during that time shows no second box.
				if(!bSourceFileOpenStat)
				{
					bSourceFileOpenStat = true;
					// iOpenMergeIndex 0 means the failure came before any lines were read, such as
					// the file being locked.
					if(iOpenMergeIndex == 0)
					{
						MessageBox.Show(sourceName + "を閉じて下さい。", 
						"Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						MessageBox.Show(sourceName + "のアッセンブラ リスト生成をして下さい。", 
							"Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					bSourceFileOpenStat = false;
				}
			}
		}
/// <summary>
/// ソースリストビューのスペース変換処理
/// </summary>
		private string TabToSpaceConvert(string data)
		{
			byte[] changeArray;                                             // 変換する文字列のバイト配列
			// The expanded line plus one newline byte must fit in 1024 bytes; a longer line raises
			// IndexOutOfRangeException, which SourceView's catch reports.
			byte[] expandedBytes = new byte[1024];                            // 変換した文字を収めるバイト配列

			string fixChar = "";
			int pRow = 0;
			int iLine = 0;                              // 文字列の長さ
			int lineIndex = 0;
			int iAllSpace = 0,iSpaceCount = 0,iSpaceIndex = 0;
			string[] result;

// 行のバイト数の取得
			changeArray = System.Text.Encoding.Default.GetBytes(data);
			iLine = changeArray.Length;

			while(lineIndex < iLine)
			{
				if(changeArray[lineIndex] == 9)	// タブ
				{
					lineIndex ++;
					// Tab stops are every 4 columns. iSpaceCount counts bytes since the last tab.
					// Example: "ab\tc" has count 2, so 4 - 2 = 2 spaces give "ab  c"; a count of 4
					// gives a full 4 spaces.
					iAllSpace = iSpaceCount % 4;
					iSpaceIndex = 4 - iAllSpace;
					for(; iSpaceIndex > 0; iSpaceIndex--)
					{
						expandedBytes[pRow] = 32;     // スペース
						pRow ++;
					}
					iSpaceCount = 0;
				}
				else	// タブ以外
				{
					expandedBytes[pRow] = changeArray[lineIndex];
					lineIndex ++;
					pRow ++;
					iSpaceCount ++;
				}
			}
			// The newline byte marks the end; splitting on '\n' keeps only the expanded text and
			// drops the unused zero bytes after it.
			expandedBytes[pRow] = 10;        // 改行
			fixChar = System.Text.Encoding.Default.GetString(expandedBytes);
			result = fixChar.Split('\n');
			fixChar = result[0];

			return fixChar;
		}
/// <summary>
/// 記録したブレークポイントの初期転送データの作成送信処理
/// </summary>
		public void HeaderDataTransmit(int index, string command)
		{
			byte[] transData;
			byte[] charData = new byte[2];
			int idx = 0;

			// Skipped while the timer is redrawing marks with ipBreakSetFormNo set to 0.
			if(ipBreakSetFormNo == 1)
			{
				DBMparentForm.strctPorgBreak = DBMparentForm.ToPorgBreak();
				if(command.CompareTo("bs") == 0)
				{
					// After the header come 5 extra bytes: the hit count bytes at the header
					// length, the occurrence bytes 2 later, then a status byte of 1 for enabled or
					// 0 for disabled. Each count passes through ConvertEndian before it is copied.
					transData = DBMparentForm.MakeTransHead(command, DBMparentForm.strctPorgBreak[index].stAddrerss, 0, DBMparentForm.strctPorgBreak[index].iDataType, 5);
					byte[] iBreakrec = new byte[transData.Length + 5];
					transData.CopyTo(iBreakrec, 0);
					charData = BitConverter.GetBytes(DBMparentForm.strctPorgBreak[index].uiHitCount);
					charData = DBMparentForm.ConvertEndian(charData);
					idx = transData.Length;
					charData.CopyTo(iBreakrec, idx);
					idx += 2;
					charData = BitConverter.GetBytes(DBMparentForm.strctPorgBreak[index].uiBreakOccurrence);
					charData = DBMparentForm.ConvertEndian(charData);
					charData.CopyTo(iBreakrec, idx);
					idx += 2;
					if(DBMparentForm.strctPorgBreak[index].bStat)
					{
						iBreakrec[idx] = iBreakEnable_imm;                            // データ値
					}
					else
					{
						iBreakrec[idx] = iBreakDisenable_imm;                         // データ値
					}
					transData = iBreakrec;
				}
				else
				{
					// Other commands send only the header, with no extra bytes.
					transData = DBMparentForm.MakeTransHead(command, DBMparentForm.strctPorgBreak[index].stAddrerss, 0, DBMparentForm.strctPorgBreak[index].iDataType, 0);
				}
				DBMparentForm.SetTransmitRequest(transData);
			}
		}
/// <summary>
/// ブレークポイント一覧からの変更要求：開いている全てのソース表示の印をブレーク表に合わせる
/// </summary>
		public void BreakChangeRequest()
		{
			// Every open source window redraws its marks, not only this one; the parent's change
			// status is then reset to -1.
			foreach(Form form in Application.OpenForms)
			{
				if(form is SourceListForm)
				{
					((SourceListForm)form).BreakMarkRemake();
				}
			}
			DBMparentForm.breakListChangeStatusBALF = -1;
		}
/// <summary>
/// 表に無くなったブレーク行の印を消し、残りの印（●○）を描き直す
/// </summary>
		private void BreakMarkRemake()
		{
			int indexView = SourceListBox.SelectedIndex;
			// Both slots together are two characters; the text after them is kept unchanged.
			int iMarkLength = stCursorLine_imm.Length + stBreakSpace_imm.Length;
			for(int iLine = 0; iLine < SourceListBox.Items.Count; iLine++)
			{
				string stLine = SourceListBox.Items[iLine].ToString();
				// Lines with no mark are skipped; only marked lines are checked against the table.
				if(stLine.Substring(stCursorLine_imm.Length, stBreakSpace_imm.Length) == stBreakSpace_imm)
				{
					continue;
				}
				bool bRecord = false;
				// The whole table is scanned, not just up to the first empty entry, for a
				// lowercased module equal to the title and a 1-based line equal to this row.
				foreach(DBMparentForm.BreakStrct entry in DBMparentForm.strctPorgBreak)
				{
					if(entry.stModule != null && entry.stModule.ToLower() == Text && entry.iLineNo == iLine + 1)
					{
						bRecord = true;
					}
				}
				if(!bRecord)
				{
					// The mark of a breakpoint that is no longer in the table is cleared, and the
					// cursor slot is kept.
					SourceListBox.Items[iLine] = stLine.Substring(0, stCursorLine_imm.Length) + stBreakSpace_imm + stLine.Substring(iMarkLength);
				}
			}
			SourceListBox.SelectedIndex = indexView;
			// Marks for the entries that remain are then drawn as ● or ○ from the table.
			SetSourceBreakEnable();
		}
/// <summary>
/// ブレークポイント一覧のソースコード表示：アドレスのブレーク行を選ぶ（bCursorMark では ⇒ も付ける）。
/// その行のソースが開いていなければ開く
/// </summary>
		public void CursorDisplayProcess(bool bCursorMark, string address)
		{
			foreach(DBMparentForm.BreakStrct entry in DBMparentForm.strctPorgBreak)
			{
				if(entry.stAddrerss == null || entry.stAddrerss != address.ToLower() || entry.iLineNo == 0)
				{
					continue;
				}
				SourceListForm view = ShowSourceView(MdiParent, entry.stModule);
				int iLine = entry.iLineNo - 1;
				if(bCursorMark)
				{
					string stLine = view.SourceListBox.Items[iLine].ToString();
					// Places the arrow in the cursor slot and keeps the break slot and text.
					view.SourceListBox.Items[iLine] = stCursorLine_imm + stLine.Substring(stCursorLine_imm.Length);
				}
				view.SourceListBox.SelectedIndex = iLine;
				view.Activate();
				break;
			}
			// The request flag is cleared even when no entry matched.
			DBMparentForm.bBreakSourceMoveReq = false;
		}
/// <summary>
/// 開いているソース表示（表題は viewName の小文字）を返す。無ければファイルダイアログを出さずに開く
/// </summary>
		public static SourceListForm ShowSourceView(Form parent, string viewName)
		{
			foreach(Form form in Application.OpenForms)
			{
				// Titles are lowercased paths, so the name is lowercased before comparing.
				if(form is SourceListForm && form.Text == viewName.ToLower())
				{
					return (SourceListForm)form;
				}
			}
			// This flag makes the new form's Load skip the file dialog; Load runs during Show, and
			// SourceView then loads the file into the new window.
			DBMparentForm.bCursorMoveStatus = true;
			SourceListForm view = new SourceListForm();
			view.MdiParent = parent;
			view.Show();
			view.SourceView(viewName);
			// Asks the timers to redraw breakpoint marks so the new window shows them.
			DBMparentForm.SetBreakFormChange(true);
			return view;
		}
/// <summary>
/// 前回含んでいたカーソルの削除
/// </summary>
		private void DeleteCursorMark()
		{
			string[] breakCursorLine;
			string viewName = Text;
			// Each entry is "kind,module,line"; the list is walked backwards so that RemoveAt does
			// not skip entries.
			int iCursorCount = DBMparentForm.iBefBreakLineInfo.Count - 1;
			string stLine = "";
			int listItems = 0;
			int iBefBreakLine = 0;
			int iCursorDeleteCount = 0;

			for(iCursorDeleteCount=iCursorCount; iCursorDeleteCount > -1; iCursorDeleteCount--)
			{
				breakCursorLine = DBMparentForm.iBefBreakLineInfo[iCursorDeleteCount].ToString().Split(',');
				// Only entries whose lowercased module equals this window's title are handled; the
				// others are left for their own windows.
				if(viewName == breakCursorLine[1].ToLower())
				{
					iBefBreakLine = Int32.Parse(breakCursorLine[2]) - 1;
					stLine = SourceListBox.Items[iBefBreakLine].ToString();

					// Kind "i" puts the arrow on that 1-based line, selects it, clears the pending
					// break line and activates the monitor window; any other kind clears the
					// cursor slot.
					if(breakCursorLine[0] == "i")
					{
						listItems = stLine.Length - stCursorLine_imm.Length;
						stLine = stLine.Substring(stCursorLine_imm.Length, listItems);
						SourceListBox.Items.RemoveAt(iBefBreakLine);
						SourceListBox.Items.Insert(iBefBreakLine, stCursorLine_imm + stLine);
						SourceListBox.SelectedIndex = iBefBreakLine;
						DBMparentForm.iBreakSourceLine = -1;
// フォームアクティブ
						switch(WindowState)
						{
							case FormWindowState.Normal:
								WindowState = FormWindowState.Normal;
								break;
							case FormWindowState.Minimized:
								WindowState = FormWindowState.Normal;
								break;
							default:
								WindowState = FormWindowState.Maximized;
								break;
						}
						DBMparentForm.ActivateWindow(DBMparentForm.GetParentName());
						WindowState = FormWindowState.Normal;
					}
					else
					{
						listItems = stLine.Length - stBreakSpace_imm.Length;
						stLine = stLine.Substring(stBreakSpace_imm.Length, listItems);
						SourceListBox.Items[iBefBreakLine] = stBreakSpace_imm + stLine;
					}
					// Each handled entry is removed so the same cursor is not processed again.
					DBMparentForm.iBefBreakLineInfo.RemoveAt(iCursorDeleteCount);
				}
			}
			// カーソル移動の終わり（タイマーの case 1 と同じ）。次に開くソース表示はファイルを尋ねる。
			DBMparentForm.bCursorMoveStatus = false;
		}
	}
}
