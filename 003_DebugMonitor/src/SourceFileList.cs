/*
 * Lets the user pick source files from the parent form's list of recorded sources and hands the
 * choice back to that form through its static fields. On load, ExtensionSort strips library
 * modules when the parent asks for it. It then splits each path into file and folder and sorts the
 * entries by extension key. SourceView adds one checkable row per entry. Pressing view stores the
 * checked rows as "folder\file" strings in DBMparentForm.strViewSourceModuleName, and cancel
 * stores an empty array, so the caller can tell that nothing was chosen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

namespace DebugMonitor
{
    public class SourceFileList : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ListView sourceListView;
        private System.Windows.Forms.ToolStripLabel viewToolStripLabel;
        private System.Windows.Forms.ToolStripLabel cancelToolStripLabel;

        public SourceFileList()
        {
            InitializeComponent();
        }

        private void SourceFileList_Load(object sender, EventArgs e)
        {
            string[] strSource = null;
            ArrayList arraySource = new ArrayList();
            int iIndex = 0;

            SetTitleView();

            this.ExtensionSort(DBMparentForm.RecordSourceNameArray, ref arraySource);
            for (iIndex = 0; iIndex < arraySource.Count; iIndex++)
            {
                // Each entry is "key,file,folder", as built by ExtensionSort; the extension key at
                // index 0 only sets the sort order and is not shown.
                strSource = arraySource[iIndex].ToString().Split(',');
                this.SourceView(strSource[1], strSource[2]);
            }
            AutoResize();
        }

        private void SourceFileList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the form disposes it right away, so each display needs a new instance.
            Dispose();
        }

        private void viewToolStripLabel_Click(object sender, EventArgs e)
        {
            int i = 0;
            ArrayList arraySlectedFile = new ArrayList();

            for (i = 0; i < sourceListView.Items.Count; i++)
            {
                if (sourceListView.Items[i].Checked == true)
                {
                    // Rebuilds the path from the folder sub-item and the file column, in list
                    // order, so the result follows the extension sort.
                    arraySlectedFile.Add(sourceListView.Items[i].SubItems[1].Text + "\\" + sourceListView.Items[i].SubItems[0].Text);
                }
            }
            DBMparentForm.strViewSourceModuleName = new string[arraySlectedFile.Count];
            for (i = 0; i < arraySlectedFile.Count; i++)
            {
                DBMparentForm.strViewSourceModuleName[i] = arraySlectedFile[i].ToString();
            }

            Close();
        }

        private void cancelToolStripLabel_Click(object sender, EventArgs e)
        {
            DBMparentForm.strViewSourceModuleName = new string[0];
            Close();
        }

        private void SetTitleView()
        {
            this.sourceListView.Items.Clear();
            this.sourceListView.Columns.Clear();

            ColumnHeader columnFile = new ColumnHeader();
            columnFile.Text = "ファイル";
            columnFile.TextAlign = HorizontalAlignment.Left;
            this.sourceListView.Columns.Add(columnFile);

            ColumnHeader columnDirectory = new ColumnHeader();
            columnDirectory.Text = "フォルダー";
            columnDirectory.TextAlign = HorizontalAlignment.Left;
            this.sourceListView.Columns.Add(columnDirectory);
        }
        /// <summary>
        /// Fills ExtensionArray with sorted "key,file,folder" strings. The library removal acts on
        /// the ArrayList passed in, which Load takes from the parent form's RecordSourceNameArray.
        /// </summary>
        private void ExtensionSort(System.Collections.ArrayList RecordSourceArray, ref System.Collections.ArrayList ExtensionArray)
        {
            string[] result;
            string fileDirectory = "";
            string fileName = "";
            int iIndex = 0;
            int i = 0;

            ArrayList arraySourceList = new ArrayList();

            bool libraryDesignation = ((DBMparentForm)Application.OpenForms["DBMparentForm"]).IsLibraryDesignation();

            if (libraryDesignation)
            {
                // ライブラリ名称を取得する
                ((DBMparentForm)Application.OpenForms["DBMparentForm"]).GetRomModuleName(ref arraySourceList);

                for (i = 0; i < arraySourceList.Count; i++)
                {
                    result = arraySourceList[i].ToString().Split(',');
                    // Only modules flagged "1" are removed: the first record whose first comma
                    // field matches the name, ignoring case.
                    if (result[0] == "1")
                    {
                        fileName = result[1].ToLower();
                        for (iIndex = 0; iIndex < RecordSourceArray.Count; iIndex++)
                        {
                            result = RecordSourceArray[iIndex].ToString().Split(',');
                            if (fileName == result[0].ToLower())
                            {
                                RecordSourceArray.RemoveAt(iIndex);
                                break;
                            }
                        }
                    }
                }
            }
            for (iIndex = 0; iIndex < RecordSourceArray.Count; iIndex++)
            {
                // For example, "C:\src\main.c" gives file "main.c" and folder "C:\src". A path
                // with no backslash gets the file name itself as its folder.
                result = RecordSourceArray[iIndex].ToString().Split('\\');
                fileName = result[result.Length - 1];

                fileDirectory = result[0];
                for (i = 1; i < (result.Length - 1); i++)
                {
                    fileDirectory = fileDirectory + '\\' + result[i];
                }

                result = fileName.Split('.');
                // A file without a dot gets an empty key, so it sorts before files that have
                // extensions.
                if (result.Length == 1)
                {
                    result[0] = "";
                }
                else
                {
                    // The key is the text after the first dot, so "a.b.c" gets key "b". A match
                    // with stAExtension is replaced by "A".
                    if (DBMparentForm.stAExtension == result[1])
                    {
                        result[1] = "A";
                    }
                    result[0] = result[1];
                }
                ExtensionArray.Add(result[0] + ',' + fileName + ',' + fileDirectory);
            }
            // Sorts whole strings, so entries group by key first and then by file name.
            ExtensionArray.Sort();
        }

        private void SourceView(string strFileName, string strDirectory)
        {
            ListViewItem item = new ListViewItem();

            item.Text = strFileName;
            // The sub-item index 1 holds the folder, which viewToolStripLabel_Click reads back.
            item.SubItems.Add(strDirectory);
            this.sourceListView.Items.Add(item);
        }

        /// <summary>
        /// リストビューのカラムを自動調整する。
        /// </summary>
        private void AutoResize()
        {
            foreach (ColumnHeader col in this.sourceListView.Columns)
            {
                // A width of -2 makes the ListView fit each column to its header, and the last
                // column fills the remaining width.
                col.Width = -2;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list view's CheckBoxes setting gives the Checked state that the view handler reads.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceFileList));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.viewToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.cancelToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.sourceListView = new System.Windows.Forms.ListView();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripLabel,
            this.cancelToolStripLabel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(616, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // viewToolStripLabel
            // 
            this.viewToolStripLabel.Name = "viewToolStripLabel";
            this.viewToolStripLabel.Size = new System.Drawing.Size(44, 22);
            this.viewToolStripLabel.Text = " 表 示 ";
            this.viewToolStripLabel.Click += new System.EventHandler(this.viewToolStripLabel_Click);
            // 
            // cancelToolStripLabel
            // 
            this.cancelToolStripLabel.Name = "cancelToolStripLabel";
            this.cancelToolStripLabel.Size = new System.Drawing.Size(68, 22);
            this.cancelToolStripLabel.Text = "キャンセル";
            this.cancelToolStripLabel.Click += new System.EventHandler(this.cancelToolStripLabel_Click);
            // 
            // sourceListView
            // 
            this.sourceListView.CheckBoxes = true;
            this.sourceListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sourceListView.Location = new System.Drawing.Point(0, 25);
            this.sourceListView.Name = "sourceListView";
            this.sourceListView.Size = new System.Drawing.Size(616, 307);
            this.sourceListView.TabIndex = 3;
            this.sourceListView.UseCompatibleStateImageBehavior = false;
            this.sourceListView.View = System.Windows.Forms.View.Details;
            // 
            // SourceFileList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 332);
            this.Controls.Add(this.sourceListView);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SourceFileList";
            this.Text = "ソースファイル";
            this.Load += new System.EventHandler(this.SourceFileList_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SourceFileList_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
