/*
 * Copies C and C++ source and header files into a destination folder, and reverses the order of
 * the bit-field member lines inside each block that a '}' line closes. Source paths come from a
 * drop onto the source box or from the open dialog's FileOk handler. A dropped file is taken as
 * is, and a dropped folder is searched recursively by GetAllFiles. Both routes replace
 * sourceComboBox.Items, which GetSourceField later reads in full. Start calls GetSourceField,
 * which filters each file with IsObjectFile and then rewrites it line by line, using IsBitStruct
 * and IsBitStructEnd to find the blocks. The three extension checkboxes are shared state, read
 * when files are dropped, when the dialog opens and when conversion runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;

namespace BitFieldExchange
{
    public partial class BitFieldExchange : Form
    {
        public BitFieldExchange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the header box starts checked, so a dropped folder yields just .h files until the
        /// user changes the boxes.
        /// </summary>
        private void BitFieldExchange_Load(object sender, EventArgs e)
        {
            CcheckBox.Checked = false;
            HcheckBox.Checked = true;
            ALLcheckBox.Checked = false;
        }

        /// <summary>
        /// Rebuilds the source list from the dropped paths and discards what was listed before. A
        /// path that is an existing file is added with no extension check, because IsObjectFile
        /// filters it at conversion time. Any other path is treated as a folder. If none of the
        /// three boxes is checked, a folder adds nothing.
        /// </summary>
        private void sourceComboBox_DragDrop(object sender, DragEventArgs e)
        {
            string[] sourceFile;
            FileInfo file;
            ArrayList sourceFolder = new ArrayList();
            ArrayList bufFolder = new ArrayList();
            int i = 0;

            sourceFile = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            for (i = 0; i < sourceFile.Length; i++)
            {
                file = new FileInfo(sourceFile[i]);
                if (file.Exists)
                {//ファイルの場合
                    sourceFolder.Add(sourceFile[i]);
                }
                else if (ALLcheckBox.Checked)
                {//フォルダの場合
                    //すべて取得
                    bufFolder = new ArrayList();
                    // With ALL checked, every file under the folder is taken and the C and H
                    // branches are skipped.
                    GetAllFiles(sourceFile[i], "*.*", ref bufFolder);
                    sourceFolder.AddRange(bufFolder);
                }
                else
                {
                    // C and H are tested separately, so with both checked the folder is walked
                    // three times and the results are appended in .c, .cpp, .h order.
                    if (CcheckBox.Checked)
                    {//C
                        bufFolder = new ArrayList();
                        GetAllFiles(sourceFile[i], "*.c", ref bufFolder);
                        sourceFolder.AddRange(bufFolder);

                        bufFolder = new ArrayList();
                        GetAllFiles(sourceFile[i], "*.cpp", ref bufFolder);
                        sourceFolder.AddRange(bufFolder);
                    }
                    if (HcheckBox.Checked)
                    {//H
                        bufFolder = new ArrayList();
                        GetAllFiles(sourceFile[i], "*.h", ref bufFolder);
                        sourceFolder.AddRange(bufFolder);
                    }
                }
            }

            sourceComboBox.Items.Clear();
            for (i = 0; i < sourceFolder.Count; i++)
            {
                sourceComboBox.Items.Add(sourceFolder[i].ToString());
            }

            if (sourceFolder.Count != 0)
            {
                // The first entry becomes the box's text, which the Start button requires to be
                // non-empty.
                sourceComboBox.Text = sourceComboBox.Items[0].ToString();
            }
  
        }

        /// <summary>
        /// Only file-drop data is accepted, and any other drag shows the no-drop effect.
        /// </summary>
        private void sourceComboBox_DragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.All;
        }
        
        /// <summary>
        /// Only the first dropped path is used. It is split on both separators, and a backslash is
        /// appended when the second segment is non-empty. So "D:\out" becomes "D:\out\", while a
        /// drive root "D:\" has an empty second segment and stays unchanged.
        /// </summary>
        private void destinationComboBox_DragDrop(object sender, DragEventArgs e)
        {
            string[] sourceFile;

            sourceFile = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            destinationComboBox.Text = sourceFile[0];

            sourceFile = sourceFile[0].Split('\\', '/');
            if (sourceFile[1] != "")
            {
                destinationComboBox.Text = destinationComboBox.Text + "\\";
            }
        }

        /// <summary>
        /// Applies the same file-drop test as the source box.
        /// </summary>
        private void destinationComboBox_DragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// The initial file name pattern follows the ALL box. The list is filled in
        /// openFileDialog_FileOk, which runs only when the user confirms the dialog.
        /// </summary>
        private void sourceButton_Click(object sender, EventArgs e)
        {
            openFileDialog.Title = "ファイル指定";
            openFileDialog.Filter = "ヘッダーリスト|*.h|ソースファイ|*.c;*.cpp;|全てのファイル|*.*";
            if (ALLcheckBox.Checked)
            {
                openFileDialog.FileName = "*.*";
            }
            else
            {
                openFileDialog.FileName = "*.h";
            }
            openFileDialog.ShowDialog();
        }

        /// <summary>
        /// Replaces the source list with the selected files. No extension filtering happens here;
        /// IsObjectFile applies it during conversion.
        /// </summary>
        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            int i = 0;
            string[] sourceFolder = openFileDialog.FileNames;
            sourceComboBox.Items.Clear();


            for (i = 0; i < sourceFolder.Length; i++)
            {
                sourceComboBox.Items.Add(sourceFolder[i]);
            }

            if (sourceFolder.Length != 0)
            {
                sourceComboBox.Text = sourceComboBox.Items[0].ToString();
            }
        }

        /// <summary>
        /// Reads SelectedPath after the dialog closes and appends a backslash. An empty path gives
        /// "\", which is cleared. A path that already ends in a backslash, such as "C:\", gives
        /// "C:\\", and the last character is removed to get back "C:\".
        /// </summary>
        private void destinationButton_Click(object sender, EventArgs e)
        {
            string testString = "";
            folderBrowserDialog.ShowDialog();
            destinationComboBox.Text = folderBrowserDialog.SelectedPath + "\\";
            if (destinationComboBox.Text == "\\")
            {
                destinationComboBox.Text = "";
            }
            else
            {
                testString = destinationComboBox.Text.Substring(destinationComboBox.Text.Length - 2, 2);
                if (testString == "\\\\")
                {
                    destinationComboBox.Text = 
                        destinationComboBox.Text.Substring(0, destinationComboBox.Text.Length - 1);
                }
                // Each accepted folder is also added to the box's list, so choosing the same
                // folder twice adds it twice.
                destinationComboBox.Items.Add(destinationComboBox.Text);
            }

        }


        private void convStartButton_Click(object sender, EventArgs e)
        {
            // Both boxes need text, but the conversion then processes every item in the source
            // list, not only the one shown.
            if ((sourceComboBox.Text != "") && destinationComboBox.Text != "")
            {
                GetSourceField();
            }
        }

        /// <summary>
        /// Checking C or H clears ALL, and checking ALL clears both C and H. Setting a box to false
        /// re-enters the other handler, which does nothing for an unchecked box, so the handlers do
        /// not loop.
        /// </summary>
        private void CcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (CcheckBox.Checked)
            {
                ALLcheckBox.Checked = false;
            }

        }

        private void HcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (HcheckBox.Checked)
            {
                ALLcheckBox.Checked = false;
            }
        }

        private void ALLcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ALLcheckBox.Checked)
            {
                CcheckBox.Checked = false;
                HcheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Appends to files every path under folder that matches searchPattern. The folder's own
        /// matches come first, then each subfolder depth-first. The caller owns the list, and every
        /// level of the recursion shares it.
        /// </summary>
        private void GetAllFiles(string folder, string searchPattern, ref ArrayList files)
        {
            string[] buf = System.IO.Directory.GetFiles(folder, searchPattern);
            files.AddRange(buf);

            string[] folders = System.IO.Directory.GetDirectories(folder);
            foreach (string f in folders)
            {
                GetAllFiles(f, searchPattern, ref files);
            }
        }
        
        /// <summary>
        /// Converts each listed source file in turn. For "C:\src\inc\a.h" with destination
        /// "D:\out\", the target is "D:\out\inc\a.h", because only the immediate parent folder name
        /// is kept. A path with two segments or fewer, such as "C:\a.h", goes straight into the
        /// destination folder. The name of each converted file, and then "Finish", are listed in
        /// endListBox.
        /// </summary>
        private void GetSourceField()
        {
            StreamReader sr;
            StreamWriter sw;
            ArrayList buffArray;
            string[] strSprit;
            string targetFileName = "";
            string targetFilePath = "";
            string strSorceBuff = "";
            bool structCheck = false;
            int i = 0;
            int j = 0;
            bool fileCheck = true;
            endListBox.Items.Clear();

            for (i = 0; i < sourceComboBox.Items.Count; i++)
            {
                strSprit = sourceComboBox.Items[i].ToString().Split('\\', '/');
                if (strSprit.Length > 2)
                {
                    targetFileName = strSprit[strSprit.Length - 2] + "\\";
                }
                else { targetFileName = ""; }
                targetFileName = destinationComboBox.Text + targetFileName;
                targetFilePath = targetFileName + strSprit[strSprit.Length - 1];
                // The extension test runs on the target path, whose file name is the same as the
                // source's. Files that fail it are skipped without a message.
                if (IsObjectFile(targetFilePath))
                {
                    fileCheck = true;
                    try
                    {//ディレクトリ作成
                        // Any error while creating the folder is ignored, and the file is still
                        // attempted.
                        System.IO.Directory.CreateDirectory(targetFileName);
                    }
                    catch { }

                    // Asks before overwriting an existing target, and Cancel skips only this file.
                    // Any exception in this block also skips the file after a warning.
                    try
                    {//ファイルが存在するか確認
                        FileInfo file = new FileInfo(targetFilePath);
                        if (file.Exists)
                        {//ファイルが存在
                            DialogResult result =
                                MessageBox.Show(targetFilePath + "\n\rを上書きしますか。", "ビット定義変換",
                                System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                            if (result == DialogResult.Cancel)
                            {
                                fileCheck = false;
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("同一ディレクトリに保存する事は出来ません。", "ビット定義変換",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        fileCheck = false;
                    }
                    if (fileCheck)
                    {//ファイルOK
                        // The buffer and structCheck are reset for each file, so a block left open
                        // at the end of one file does not carry into the next.
                        buffArray = new ArrayList();
                        structCheck = false;
                        sr = new StreamReader(sourceComboBox.Items[i].ToString(), Encoding.Default);
                        sw = null;
                        try
                        {
                        sw = new StreamWriter(targetFilePath, false, Encoding.Default);

                        DateTime RightNow = DateTime.Now;
                        // An extra first line with the conversion time is written, so the output
                        // has one line more than the input.
                        sw.WriteLine("// Bit Dfine Conversion    " + RightNow);
                        // structCheck turns true at the first bit-field line and stays true until
                        // a line containing '}'. While it is true, every line is buffered, whether
                        // or not it is a bit-field. Lines of a block that come before its first
                        // bit-field line are written straight through.
                        while (sr.Peek() > -1)
                        {//ファイル終わりまで
                            strSorceBuff = sr.ReadLine();
                            if (IsBitStructEnd(strSorceBuff))
                            {//構造体終わり
                                if (structCheck)
                                {//今見ていたのはビット定義
                                    // The buffered lines are written in reverse. For "unsigned a :
                                    // 1;" then "unsigned b : 3;" followed by "} x;", the output is
                                    // the b line, then the a line, then "} x;".
                                    for (j = buffArray.Count - 1; j > -1; j--)
                                    {
                                        sw.WriteLine(buffArray[j].ToString());
                                    }
                                    buffArray = new ArrayList();
                                    sw.WriteLine(strSorceBuff);
                                    structCheck = false;
                                }
                                else
                                {
                                    // A '}' line with nothing buffered, such as the end of a
                                    // function, is passed through unchanged.
                                    sw.WriteLine(strSorceBuff);
                                }
                            }
                            else if (IsBitStruct(strSorceBuff))
                            {//ビット定義と思われる
                                buffArray.Add(strSorceBuff);
                                structCheck = true;
                            }
                            else
                            {
                                if (structCheck)
                                {
                                    buffArray.Add(strSorceBuff);
                                }
                                else
                                {
                                    structCheck = false;
                                    sw.WriteLine(strSorceBuff);
                                }
                            }
                        }
                        // Lines still buffered at end of file, meaning a bit-field with no later
                        // '}' line, are written in their original order and not reversed.
                        for (j = 0; j < buffArray.Count; j++)
                        {
                            sw.WriteLine(buffArray[j].ToString());
                        }
                        }
                        finally
                        {
                            // The reader is closed even when the writer could not be created.
                            sr.Close();
                            if (sw != null)
                            {
                                sw.Close();
                            }
                        }

                        strSprit = sourceComboBox.Items[i].ToString().Split('\\', '/');
                        // Only the bare file name is reported as done.
                        endListBox.Items.Add(strSprit[strSprit.Length - 1]);
                    }
                }
            }
            endListBox.Items.Add("Finish");
        }


        //対象ファイルか調べる
        private bool IsObjectFile(string sourceFile)
        {
            // The extension is the text after the last '.', lowercased, so "A.CPP" gives "cpp".
            // With ALL checked every file passes. Otherwise a file passes only when a checked box
            // matches its extension.
            bool result = true;
            string[] extension;
            string extTest = "";

            extension = sourceFile.Split('.');
            extTest = extension[extension.Length - 1].ToLower();
            if (!ALLcheckBox.Checked)
            {
                result = false;
                if (CcheckBox.Checked)
                {
                    if (extTest == "c" || extTest == "cpp")
                    {
                        result = true;
                    }
                }
                if (HcheckBox.Checked)
                {
                    if (extTest == "h")
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        //構造体終わり
        private bool IsBitStructEnd(string strdata)
        {
            bool result = false;
            string[] buffer;
            // Any line containing '}' anywhere splits into more than one part and counts as an
            // end. This includes "};", "} name;" and a '}' inside a comment.
            buffer = strdata.Split('}');

            if (buffer.Length > 1)
            {
                result = true;
            }
            return result;
        }

        //ビット定義
        private bool IsBitStruct(string strdata)
        {
            bool result = false;
            string[] buffer;
            string buffbit;
            // A line counts as a bit-field when the text between its first and second ':' contains
            // a ';', and the part before that ';' parses as an integer. "unsigned a : 3; // f"
            // gives "3", so it is true. "case 1: x;" gives "x", so it is false. "std::string s;"
            // has an empty second part with no ';', so it is false.
            buffer = strdata.Split(':');

            if (buffer.Length > 1)
            {
                buffbit = buffer[1];
                buffer = buffbit.Split(';');
                if (buffer.Length > 1)
                {
                    buffer[0] = buffer[0].Trim();
                    try
                    {
                        // The parsed value is not kept; only whether parsing succeeds matters. A
                        // failed parse is caught and leaves result false.
                        int.Parse(buffer[0]);
                        result = true;
                    }
                    catch { }
                }
            }
            return result;
        }
    }
}
