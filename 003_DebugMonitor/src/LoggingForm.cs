/*
 * Shows debug log text in a docked multiline text box and lets the user reload, save or clear it
 * and change its font and colors. On Load the form rebuilds its font and colors from settings held
 * by DBMparentForm, restores its last position from the shared string
 * DBMparentForm.strLoggingFormViewPoint, and flags itself as shown in bLoggingFormViewStat until
 * FormClosed clears the flag. Other code appends text through LogView, which puts a ">" prompt at
 * the start of each new line. Every Move and Resize writes the position back to that shared
 * string, and Move also lets the parent snap the form against a neighbour and resize it to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;	// 文字エンコーディングを指定するために必要


namespace DebugMonitor
{
	/// <summary>
	/// ログ表示フォームです。
	/// </summary>
	public class LoggingForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxExeLog;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ログ読込みToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ログ保存ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ログクリアToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem フォント色ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem フォントToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 文字色ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem バックカラーToolStripMenuItem;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoggingForm));
			this.textBoxExeLog = new System.Windows.Forms.TextBox();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ログ読込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ログ保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ログクリアToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.フォント色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.フォントToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バックカラーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxExeLog
			// 
			this.textBoxExeLog.AcceptsReturn = true;
			this.textBoxExeLog.AcceptsTab = true;
			this.textBoxExeLog.BackColor = System.Drawing.Color.MidnightBlue;
			this.textBoxExeLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxExeLog.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.textBoxExeLog.Location = new System.Drawing.Point(0, 28);
			this.textBoxExeLog.Multiline = true;
			this.textBoxExeLog.Name = "textBoxExeLog";
			this.textBoxExeLog.Size = new System.Drawing.Size(311, 358);
			this.textBoxExeLog.TabIndex = 14;
			this.textBoxExeLog.WordWrap = false;
			// 
			// menuStrip
			// 
			this.menuStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.ログクリアToolStripMenuItem,
            this.フォント色ToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(311, 28);
			this.menuStrip.TabIndex = 15;
			this.menuStrip.Text = "menuStrip";
			// 
			// ファイルToolStripMenuItem
			// 
			this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ログ読込みToolStripMenuItem,
            this.ログ保存ToolStripMenuItem});
			this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
			this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(73, 24);
			this.ファイルToolStripMenuItem.Text = "ファイル";
			// 
			// ログ読込みToolStripMenuItem
			// 
			this.ログ読込みToolStripMenuItem.Name = "ログ読込みToolStripMenuItem";
			this.ログ読込みToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.L)));
			this.ログ読込みToolStripMenuItem.Size = new System.Drawing.Size(218, 24);
			this.ログ読込みToolStripMenuItem.Text = "ログ読込み";
			this.ログ読込みToolStripMenuItem.Click += new System.EventHandler(this.ログ読込みToolStripMenuItem_Click);
			// 
			// ログ保存ToolStripMenuItem
			// 
			this.ログ保存ToolStripMenuItem.Name = "ログ保存ToolStripMenuItem";
			this.ログ保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.S)));
			this.ログ保存ToolStripMenuItem.Size = new System.Drawing.Size(218, 24);
			this.ログ保存ToolStripMenuItem.Text = "ログ保存";
			this.ログ保存ToolStripMenuItem.Click += new System.EventHandler(this.ログ保存ToolStripMenuItem_Click);
			// 
			// ログクリアToolStripMenuItem
			// 
			this.ログクリアToolStripMenuItem.Name = "ログクリアToolStripMenuItem";
			this.ログクリアToolStripMenuItem.Size = new System.Drawing.Size(90, 24);
			this.ログクリアToolStripMenuItem.Text = "ログ クリア";
			this.ログクリアToolStripMenuItem.Click += new System.EventHandler(this.ログクリアToolStripMenuItem_Click);
			// 
			// フォント色ToolStripMenuItem
			// 
			this.フォント色ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.フォントToolStripMenuItem,
            this.文字色ToolStripMenuItem,
            this.バックカラーToolStripMenuItem});
			this.フォント色ToolStripMenuItem.Name = "フォント色ToolStripMenuItem";
			this.フォント色ToolStripMenuItem.Size = new System.Drawing.Size(92, 24);
			this.フォント色ToolStripMenuItem.Text = "フォント/色";
			// 
			// フォントToolStripMenuItem
			// 
			this.フォントToolStripMenuItem.Name = "フォントToolStripMenuItem";
			this.フォントToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
			this.フォントToolStripMenuItem.Size = new System.Drawing.Size(211, 24);
			this.フォントToolStripMenuItem.Text = "フォント";
			this.フォントToolStripMenuItem.Click += new System.EventHandler(this.フォントToolStripMenuItem_Click);
			// 
			// 文字色ToolStripMenuItem
			// 
			this.文字色ToolStripMenuItem.Name = "文字色ToolStripMenuItem";
			this.文字色ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.C)));
			this.文字色ToolStripMenuItem.Size = new System.Drawing.Size(211, 24);
			this.文字色ToolStripMenuItem.Text = "文字色";
			this.文字色ToolStripMenuItem.Click += new System.EventHandler(this.文字色ToolStripMenuItem_Click);
			// 
			// バックカラーToolStripMenuItem
			// 
			this.バックカラーToolStripMenuItem.Name = "バックカラーToolStripMenuItem";
			this.バックカラーToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.B)));
			this.バックカラーToolStripMenuItem.Size = new System.Drawing.Size(211, 24);
			this.バックカラーToolStripMenuItem.Text = "背景色";
			this.バックカラーToolStripMenuItem.Click += new System.EventHandler(this.バックカラーToolStripMenuItem_Click);
			// 
			// LoggingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(311, 386);
			this.Controls.Add(this.textBoxExeLog);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoggingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "0";
			this.Text = "Logging";
			this.Load += new System.EventHandler(this.LoggingForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoggingForm_FormClosed);
			this.Move += new System.EventHandler(this.LoggingForm_Move);
			this.Resize += new System.EventHandler(this.LoggingForm_Resize);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public LoggingForm()
		{
			InitializeComponent();
		}

		private void LoggingForm_Load(object sender, System.EventArgs e)
		{
			// Hides the title-bar buttons, so the form has no close box of its own.
			ControlBox = false;

			// フォントの色、背景色、文字色の記録取り出し
			// windows共通
			// フォントを引き続く 
			DBMparentForm.GetFontInfo(textBoxExeLog.Font, "color\\_parentFont.info");
			// GetFontInfo fills DBMparentForm's static font fields, which are read right after, so
			// the two calls must stay in this order.
			textBoxExeLog.Font = new System.Drawing.Font(DBMparentForm.stFontName,
				DBMparentForm.fFontSize, DBMparentForm.ParentfStyle, DBMparentForm.gFontUnit, DBMparentForm.byGdiCharSet, false);

			// 文字色を引き続く
			byte[] col;
			col = DBMparentForm.GetColorInfo("_parentFont.col");
			// A stored color is applied only when byte 4 equals 1; bytes 0 to 3 go to FromArgb as
			// alpha, red, green and blue.
			if (col[4] == 1)
			{
				textBoxExeLog.ForeColor = System.Drawing.Color.FromArgb(
					(int)col[0]
					, (int)col[1]
					, (int)col[2]
					, (int)col[3]
					);
			}

			// 背景色を引き続く
			col = DBMparentForm.GetColorInfo("_parentBack.col");
			if (col[4] == 1)
			{
				textBoxExeLog.BackColor = System.Drawing.Color.FromArgb(
					(int)col[0]
					, (int)col[1]
					, (int)col[2]
					, (int)col[3]
					);
			}

			// ログ表示プロンプト
			LogView(">");

			// 最後に表示された場所と大きさを再現
			try
			{
				// The string holds "x,y,width,height" and is split before Location is assigned,
				// because assigning Location raises Move, which rewrites this shared string.
				string buf = DBMparentForm.strLoggingFormViewPoint;
				string[] position = buf.Split(',');

				Location = new Point(int.Parse(position[0]), int.Parse(position[1]));
				// ０のときは保存データ無しと判断し無視する
				if (int.Parse(position[2]) > 0)
				{
					// A missing field, a bad number or a null string throws, and the catch below
					// leaves the designer's position and size in place.
					Size = new System.Drawing.Size(int.Parse(position[2]), int.Parse(position[3]));
				}
			}
			catch { }

			// Set here and cleared in LoggingForm_FormClosed.
			DBMparentForm.bLoggingFormViewStat = true;

			// 場所と大きさを保持
			GetLocation_Size(ref DBMparentForm.strLoggingFormViewPoint);

		}

		// ログの表示
		public void LogView(string log)
		{
			string data = "";

			try
			{
				data = textBoxExeLog.Text;
				// Text is appended before the last character is read, so an empty log adds
				// nothing, throws in Substring, and skips the prompt and the scroll.
				textBoxExeLog.Text = textBoxExeLog.Text + log;

				data = log.Substring(log.Length - 1, 1);
				if (data == "\n")
				{
					// For example, ">" followed by LogView("abc\n") gives ">abc\n>", so the next
					// entry starts after a prompt.
					textBoxExeLog.Text = textBoxExeLog.Text + ">";	// プロンプト表示
				}

				// 下にスクロールさせる
				textBoxExeLog.SelectionStart = textBoxExeLog.Text.Length;
				// Putting the caret at the end first makes ScrollToCaret bring the newest text
				// into view.
				textBoxExeLog.ScrollToCaret();
				textBoxExeLog.Focus();
			}
			catch { }
		}

		private void ログ読込みToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (DBMparentForm.stDebugPath != "")
			{
				// Load and save use the same file name in the project's debug folder, so a saved
				// log can be read back.
				System.IO.FileInfo fi = new System.IO.FileInfo(DBMparentForm.stDebugPath + "___log__.txt");

				if (fi.Exists)
				{
					if (System.Windows.Forms.MessageBox.Show(
						"現在のログが消去されますが読みますか。", "Debug Monitor",
						System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)
						== System.Windows.Forms.DialogResult.Yes)
					{
						textBoxExeLog.Clear();
						System.IO.StreamReader read = new System.IO.StreamReader(DBMparentForm.stDebugPath + "___log__.txt",
							System.Text.Encoding.Default);
						// The file is read in Encoding.Default, the same encoding the save uses.
						textBoxExeLog.Text = read.ReadToEnd();
						read.Close();
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("ログは有りません", "Debug Monitor",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("プロジェクトを指定して下さい。", "Debug Monitor",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		private void ログ保存ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (DBMparentForm.stDebugPath != "")
			{
				if (System.Windows.Forms.MessageBox.Show(
					"ログ保存しますか。", "Debug Monitor",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)
					== System.Windows.Forms.DialogResult.Yes)
				{
					// Passing false overwrites any earlier saved log instead of appending to it.
					System.IO.StreamWriter write = new System.IO.StreamWriter(DBMparentForm.stDebugPath + "___log__.txt", false,
						System.Text.Encoding.Default);
					write.Write(textBoxExeLog.Text.ToString());
					write.Close();
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("プロジェクトを指定して下さい。", "Debug Monitor",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		private void ログクリアToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(
				"ログ消去しますか。", "Debug Monitor",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)
				== System.Windows.Forms.DialogResult.Yes)
			{
				textBoxExeLog.Clear();
				// Restores the prompt that the cleared text box no longer shows.
				LogView(">");
			}
		}

		private void フォントToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Storing the font first and then reloading it through GetFontInfo repeats the Load
			// sequence, so the font shown is the one just stored.
			DBMparentForm.MakeFontInfo(textBoxExeLog.Font, textBoxExeLog.ForeColor, "color\\_parentFont.info");

			// フォントを引き続く
			DBMparentForm.GetFontInfo(textBoxExeLog.Font, "color\\_parentFont.info");
			textBoxExeLog.Font = new System.Drawing.Font(DBMparentForm.stFontName,
				DBMparentForm.fFontSize, DBMparentForm.ParentfStyle, DBMparentForm.gFontUnit, DBMparentForm.byGdiCharSet, false);
		}

		private void 文字色ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			byte[] col;
			// Unlike Load, the returned bytes are applied without checking byte 4.
			col = DBMparentForm.MakeColorInfo(textBoxExeLog.ForeColor, "_parentFont.col");
			textBoxExeLog.ForeColor = System.Drawing.Color.FromArgb(
				(int)col[0]
				, (int)col[1]
				, (int)col[2]
				, (int)col[3]
				);
		}

		private void バックカラーToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			byte[] col;
			col = DBMparentForm.MakeColorInfo(textBoxExeLog.BackColor, "_parentBack.col");
			textBoxExeLog.BackColor = System.Drawing.Color.FromArgb(
				(int)col[0]
				, (int)col[1]
				, (int)col[2]
				, (int)col[3]
				);
		}

		// ログ表示の移動・リサイズ終わった時
		private void LoggingForm_Move(object sender, System.EventArgs e)
		{
			GetLocation_Size(ref DBMparentForm.strLoggingFormViewPoint);
			FormMoveMouseUp();
		}
		private void LoggingForm_Resize(object sender, System.EventArgs e)
		{
			GetLocation_Size(ref DBMparentForm.strLoggingFormViewPoint);
			// Only raises a flag on the parent; the recalculation itself is done elsewhere.
			DBMparentForm.bSourcePointReCalculReq = true;
		}
		private void GetLocation_Size(ref string data)
		{
			int x;
			int y;

			// 画面外移動禁止
			x = Location.X;
			y = Location.Y;
			// Negative coordinates are clamped to 0. For example, a form at (-5, 20) sized 311 by
			// 386 is moved to (0, 20) and stored as "0,20,311,386".
			if (x < 0) x = 0;
			if (y < 0) y = 0;
			// When x or y was clamped, this changes Location and raises Move again, which
			// re-enters this method through LoggingForm_Move.
			Location = new Point(x, y);

			data = (x.ToString() + ","
						+ y.ToString() + ","
						+ Size.Width.ToString() + ","
						+ Size.Height.ToString()
						);

			// 相対位置計算
			try
			{
				DBMparentForm f = (DBMparentForm)System.Windows.Forms.Application.OpenForms["DBMparentForm"];
				// The parent may rewrite the string through the ref parameter; if no form named
				// DBMparentForm is open, f is null, the call throws and the absolute string is
				// kept.
				f.PositionalCalculation(ref data);
}
			catch { }
		}
		// 終了
		private void LoggingForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			DBMparentForm.bLoggingFormViewStat = false;
		}

		// フォーム移動の終了
		void FormMoveMouseUp()
		{
			int fwide = 0;
			int fheight = 0;
			int x = this.Left;
			int y = this.Top;

			try
			{
				// 近くまで移動したとき吸着する
				DBMparentForm f = (DBMparentForm)System.Windows.Forms.Application.OpenForms["DBMparentForm"];
				// Only when the parent reports a snap point are x and y applied; otherwise the
				// form stays where the user left it.
				if (f.NeighborMovePoint(1, DBMparentForm.strLoggingFormViewPoint, ref x, ref y))
				{
					this.Left = x;
					this.Top = y;

					// The position is stored after moving so that GetChangeFormSize gets the
					// snapped position.
					GetLocation_Size(ref DBMparentForm.strLoggingFormViewPoint);

					// ドッキング時結合するフォームの大きさ
					f.GetChangeFormSize(1, DBMparentForm.strLoggingFormViewPoint, ref fwide, ref fheight);

					// The parent returns size deltas, not absolute sizes, so they are added to the
					// current width and height and the result is stored again.
					this.Width += fwide;
					this.Height += fheight;

					GetLocation_Size(ref DBMparentForm.strLoggingFormViewPoint);
				}
			}
			catch
			{ }

		}

	}
}
