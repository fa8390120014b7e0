/*
 * Edits one row of the breakpoint table, DBMparentForm.strctPorgBreak at BreakPropertyIndex. Load
 * copies its address, label, line number, hit count, occurrence count and enable state into the
 * controls, and OK writes the two counts and the state back and reports DialogResult.OK to the
 * caller.
 */
using System;
using System.Windows.Forms;

namespace DebugMonitor
{
	/// <summary>
	/// ブレークポイントプロパティ設定ダイアログ。DBMparentForm.BreakPropertyIndex の位置の
	/// ヒット回数（0 = 常に停止）、通過回数、有効/無効を strctPorgBreak に書く。
	/// ターゲットへの "bs" は閉じた後に呼び出し側が送る。
	/// </summary>
	public class breakPropertyForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label addressLabel;
		private Label hitCountLabel;
		private Label occurrenceLabel;
		private NumericUpDown hitCountNumericUpDown;
		private NumericUpDown occurrenceNumericUpDown;
		private CheckBox enableCheckBox;
		private Button okButton;
		private Button cancelButton;

		public breakPropertyForm()
		{
			InitializeComponent();
		}

		private void breakPropertyForm_Load(object sender, EventArgs e)
		{
			DBMparentForm.BreakStrct entry = DBMparentForm.strctPorgBreak[DBMparentForm.BreakPropertyIndex];
			addressLabel.Text = entry.stAddrerss.ToUpper() + "  " + entry.stLabel + "  " + entry.iLineNo.ToString();
			hitCountNumericUpDown.Value = entry.uiHitCount;
			occurrenceNumericUpDown.Value = entry.uiBreakOccurrence;
			enableCheckBox.Checked = entry.bStat;
		}

		/// <summary>
		/// 設定した値をブレーク表に書いて閉じる
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			int index = DBMparentForm.BreakPropertyIndex;
			// Both boxes are limited to 0..65535, the ushort range, and their Text is parsed.
			DBMparentForm.strctPorgBreak[index].uiHitCount = ushort.Parse(hitCountNumericUpDown.Text);
			DBMparentForm.strctPorgBreak[index].uiBreakOccurrence = ushort.Parse(occurrenceNumericUpDown.Text);
			DBMparentForm.strctPorgBreak[index].bStat = enableCheckBox.Checked;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Cancel leaves the table entry as it was.
			DialogResult = DialogResult.Cancel;
			Close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(breakPropertyForm));
			this.addressLabel = new System.Windows.Forms.Label();
			this.hitCountLabel = new System.Windows.Forms.Label();
			this.occurrenceLabel = new System.Windows.Forms.Label();
			this.hitCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.occurrenceNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.enableCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.hitCountNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.occurrenceNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// addressLabel
			// 
			this.addressLabel.AutoSize = true;
			this.addressLabel.Location = new System.Drawing.Point(12, 12);
			this.addressLabel.Name = "addressLabel";
			this.addressLabel.Size = new System.Drawing.Size(0, 13);
			this.addressLabel.TabIndex = 0;
			// 
			// hitCountLabel
			// 
			this.hitCountLabel.AutoSize = true;
			this.hitCountLabel.Location = new System.Drawing.Point(12, 42);
			this.hitCountLabel.Name = "hitCountLabel";
			this.hitCountLabel.Size = new System.Drawing.Size(160, 13);
			this.hitCountLabel.TabIndex = 1;
			this.hitCountLabel.Text = "ヒット回数（0:常に停止）";
			// 
			// hitCountNumericUpDown
			// 
			this.hitCountNumericUpDown.Location = new System.Drawing.Point(180, 40);
			this.hitCountNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.hitCountNumericUpDown.Name = "hitCountNumericUpDown";
			this.hitCountNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.hitCountNumericUpDown.TabIndex = 2;
			// 
			// occurrenceLabel
			// 
			this.occurrenceLabel.AutoSize = true;
			this.occurrenceLabel.Location = new System.Drawing.Point(12, 72);
			this.occurrenceLabel.Name = "occurrenceLabel";
			this.occurrenceLabel.Size = new System.Drawing.Size(64, 13);
			this.occurrenceLabel.TabIndex = 3;
			this.occurrenceLabel.Text = "通過回数";
			// 
			// occurrenceNumericUpDown
			// 
			this.occurrenceNumericUpDown.Location = new System.Drawing.Point(180, 70);
			this.occurrenceNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.occurrenceNumericUpDown.Name = "occurrenceNumericUpDown";
			this.occurrenceNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.occurrenceNumericUpDown.TabIndex = 4;
			// 
			// enableCheckBox
			// 
			this.enableCheckBox.AutoSize = true;
			this.enableCheckBox.Location = new System.Drawing.Point(15, 102);
			this.enableCheckBox.Name = "enableCheckBox";
			this.enableCheckBox.Size = new System.Drawing.Size(50, 17);
			this.enableCheckBox.TabIndex = 5;
			this.enableCheckBox.Text = "有効";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(104, 134);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 25);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(190, 134);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 25);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// breakPropertyForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 171);
			this.Controls.Add(this.addressLabel);
			this.Controls.Add(this.hitCountLabel);
			this.Controls.Add(this.hitCountNumericUpDown);
			this.Controls.Add(this.occurrenceLabel);
			this.Controls.Add(this.occurrenceNumericUpDown);
			this.Controls.Add(this.enableCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "breakPropertyForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ブレークポイント プロパティ";
			this.Load += new System.EventHandler(this.breakPropertyForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.hitCountNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.occurrenceNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
