/*
 * Lets the user tick C and assembly source modules for library sections and edits those sources to
 * match. Entries are kept as "flag,path" strings. They are loaded from "__RomModule_.info", or,
 * when that file is absent, built unticked from the parent form's source list. On save the info
 * file is rewritten and the old and new flags are compared index by index, so only changed modules
 * are edited. Newly ticked C files get a section include, macros, and markers on prototypes and
 * data definitions; newly ticked assembly files get an include directive; unticked files have
 * these removed. Names to mark come from debug listing files under DBMparentForm.stDebugPath.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace DebugMonitor
{
	/// <summary>
	/// Summary description for RomModuleSpecifyForm.
	/// </summary>
	public class RomModuleSpecifyForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Any line containing this text counts as an include line when AddSectionInclude looks for
		/// where the include block ends.
		/// </summary>
		private const	string strInclude_imm = "#include";
		/// <summary>
		/// AddSectionInclude inserts this line, and in ReleaseModule any line containing it is
		/// dropped together with the macro lines that follow it.
		/// </summary>
		private const	string	ROM_LIB_INCLUE_imm = "#include \"RomLibrarySection.h\"";	
		/// <summary>
		/// These 11 macro lines are inserted right after the section include. ReleaseModule skips
		/// exactly this many lines after the include, so the inserted block and this array must
		/// keep the same length and stay contiguous in the source.
		/// </summary>
		private string[]	ROM_LIB_DEFINE_imm = new string[] {
														"#if\t_RomLibrarySection == 0",
														"   #define\t\t__ROM_LIBRARY_SECTION__",
														"   #define\t\t__RAM_LIBRARY_SECTION__",
														"   #define\t\t__DEFAULT_ARRAY_SECTION__",
														"   #define\t\t__CONST_STRING_SECTION__",
														"#else",
														"   #define\t\t__ROM_LIBRARY_SECTION__\t\t\t__attribute__((section (\"ROM_LIBRARY\")))",
														"   #define\t\t__RAM_LIBRARY_SECTION__\t\t\t__attribute__((section (\"RAM_LIBRARY\")))",
														"   #define\t\t__DEFAULT_ARRAY_SECTION__\t\t__attribute__((section (\"DEFAULT_ARRAY\")))",
														"   #define\t\t__CONST_STRING_SECTION__\t\t__attribute__((section (\"CONST_STRING\")))",
														"#endif"
															};
		/// <summary>
		/// The leading space and trailing ';' are part of the marker: it replaces a prototype's own
		/// ';'. ReleaseModule splits on it and puts a plain ';' back, so "void f(void)
		/// __ROM_LIBRARY_SECTION__;" returns to "void f(void);".
		/// </summary>
		public	const string	ROM_LIB_SECTION_imm = " __ROM_LIBRARY_SECTION__;";
		public	const string	RAM_LIB_SECTION_imm = " __RAM_LIBRARY_SECTION__;";
		/// <summary>
		/// EditVariableLabeSection inserts this as "__DEFAULT_ARRAY_SECTION__ =" before an
		/// initializer. Removing this text with its trailing space in ReleaseModule leaves the '='
		/// in place, e.g. "char b[] __DEFAULT_ARRAY_SECTION__ = {0};" becomes "char b[] = {0};".
		/// </summary>
		public	const string	DEFAULT_ARRAY_SECTION_imm = "__DEFAULT_ARRAY_SECTION__ ";
		public	const string	CONST_STRING_SECTION_imm = "__CONST_STRING_SECTION__ ";
		/// <summary>
		/// EditASMSection writes this as the first line of a ticked assembly module, and
		/// ReleaseModule leaves out any line containing it.
		/// </summary>
		public	const string	ASM_LIB_SECTION_imm = ".include\t\"ASMLibrarySection.inc\"";
		private System.Windows.Forms.CheckedListBox moduleSpecifyListBox;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
		private System.Windows.Forms.ToolStripTextBox addrerssToolStripTextBox;
		
		/// <summary>
		/// Copy of nowModuleListArray taken by SaveDefineFile just before the new flags overwrite
		/// it; GetDfeinModule compares it entry by entry with the new list.
		/// </summary>
		private ArrayList	befModuleListArray;
		/// <summary>
		/// Entries whose flag went from "1" to "0" in the last save; GetDfeinModule fills this list
		/// and ReleaseModule consumes it.
		/// </summary>
		private ArrayList	releasebefModuleListArray;
		/// <summary>
		/// Entries whose flag went from "0" to "1" in the last save; SetupModule consumes this
		/// list.
		/// </summary>
		private ArrayList	specifybefModuleListArray;

		/// <summary>
		/// Function names of the module being set up, read by GetFunctionInfo. After
		/// EditFuncSection it holds only the names for which no prototype line was found.
		/// </summary>
		private ArrayList	a2lModuleFuncArray;
		/// <summary>
		/// Queue of data labels filled by GetVariableLabelInfo and GetConstDataLabelInfo;
		/// EditVariableLabeSection empties it from the front.
		/// </summary>
		private ArrayList	a2lVariableLabeArray;
		
		/// <summary>
		/// One "flag,path" string per list box row, in row order, with flag "0" or "1".
		/// SaveDefineFile relies on entry i matching row i.
		/// </summary>
		public	ArrayList	nowModuleListArray = new ArrayList();

		private System.ComponentModel.IContainer components;

		public RomModuleSpecifyForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RomModuleSpecifyForm));
            this.moduleSpecifyListBox = new System.Windows.Forms.CheckedListBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addrerssToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // moduleSpecifyListBox
            // 
            this.moduleSpecifyListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moduleSpecifyListBox.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.moduleSpecifyListBox.FormattingEnabled = true;
            this.moduleSpecifyListBox.Location = new System.Drawing.Point(0, 26);
            this.moduleSpecifyListBox.Name = "moduleSpecifyListBox";
            this.moduleSpecifyListBox.Size = new System.Drawing.Size(618, 310);
            this.moduleSpecifyListBox.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存ToolStripMenuItem,
            this.終了ToolStripMenuItem,
            this.addrerssToolStripTextBox});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(618, 26);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(56, 22);
            this.保存ToolStripMenuItem.Text = " 保 存 ";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size = new System.Drawing.Size(56, 22);
            this.終了ToolStripMenuItem.Text = " 終 了 ";
            this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
            // 
            // addrerssToolStripTextBox
            // 
            this.addrerssToolStripTextBox.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.addrerssToolStripTextBox.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.addrerssToolStripTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addrerssToolStripTextBox.Name = "addrerssToolStripTextBox";
            this.addrerssToolStripTextBox.Size = new System.Drawing.Size(100, 22);
            this.addrerssToolStripTextBox.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // RomModuleSpecifyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 340);
            this.Controls.Add(this.moduleSpecifyListBox);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RomModuleSpecifyForm";
            this.Text = "Rom化モジュール指定";
            this.Load += new System.EventHandler(this.RomModuleSpecifyForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

			/// <summary>
			/// The list must be loaded before the view fills the list box from it. The text box
			/// shows the library start address in hex, e.g. 16384 appears as 0x4000.
			/// </summary>
			private void RomModuleSpecifyForm_Load(object sender, System.EventArgs e)
			{
				GetRomModuleSpecifyInfo();
				RomModuleSpecifyInfoView();

				addrerssToolStripTextBox.Text = "0x" + DBMparentForm.uiLIB_Top_Address.ToString("X");
			}

			/// <summary>
			/// Order matters. SaveDefineFile captures the old flags into befModuleListArray before
			/// writing the new ones, and GetDfeinModule needs both lists. SetupModule and
			/// ReleaseModule then edit only the changed modules.
			/// </summary>
			private void 保存ToolStripMenuItem_Click(object sender, System.EventArgs e)
			{
				SaveDefineFile();

				GetDfeinModule();
				SetupModule();
				ReleaseModule();

				((LoggingForm)Application.OpenForms["LoggingForm"]).LogView("Rom化モジュール指定を保存しました。" +  System.Environment.NewLine);
			}
			
			/// <summary>
			/// Strips from each unticked module what setup added. For C files, the include line and
			/// the ROM_LIB_DEFINE_imm lines after it are skipped, and the first section marker
			/// found on each other line is removed. For other files, each line containing the
			/// assembly include is dropped. Output goes to path + ".temp", which then replaces the
			/// original.
			/// </summary>
			private void ReleaseModule()
			{
				StreamReader	srFilein;
				StreamWriter	srFileOut;
				FileInfo		fi;
				string			strLineTemp = "";
				string			strLine = "";
				string[]		strTemp;
				string			strModuleName = "";

				int				i;
				int				j;

				for (i = 0; i < releasebefModuleListArray.Count; i++)
				{
					// Field 1 of the "flag,path" entry is the file path.
					strTemp = releasebefModuleListArray[i].ToString().Split(',');
					strModuleName = strTemp[1];
					srFilein = new StreamReader(strModuleName ,System.Text.Encoding.Default);
					srFileOut = new StreamWriter(strModuleName + ".temp",false,System.Text.Encoding.Default);
					// The text between the first and second '.' is compared with the C extension;
					// any other value takes the assembly branch below.
					if (strModuleName.Split('.')[1] == DBMparentForm.stCExtension)
					{
						while (srFilein.Peek() > -1)
						{	
							strLineTemp = srFilein.ReadLine();
							strLine = strLineTemp;
							
							strTemp = Regex.Split(strLineTemp,ROM_LIB_INCLUE_imm);
							// A match means the include line. It is not written, and the reads
							// below discard the macro block that AddSectionInclude placed right
							// after it.
							if (strTemp.Length != 1)
							{
								for (j = 0; j < ROM_LIB_DEFINE_imm.Length; j++)
								{
									srFilein.ReadLine();
								}
							}
							else
							{
								//ROMセクション、RAMセクション
								strTemp = Regex.Split(strLineTemp, ROM_LIB_SECTION_imm);
								// The markers are tried in turn and only the first one found is
								// removed. The ROM and RAM markers carried the statement's ';', so
								// one is put back, e.g. "int n __RAM_LIBRARY_SECTION__;" becomes
								// "int n;".
								if (strTemp.Length != 1)
								{
									strLine =  strTemp[0] + ";" + strTemp[1];
								}
								else
								{
									strTemp = Regex.Split(strLineTemp, RAM_LIB_SECTION_imm);
									if (strTemp.Length != 1)
									{
										strLine =  strTemp[0] + ";" + strTemp[1];
									}
									else
									{
										strTemp = Regex.Split(strLineTemp, DEFAULT_ARRAY_SECTION_imm);
										if (strTemp.Length != 1)
										{
											strLine =  strTemp[0] + strTemp[1];
										}
										else
										{
											strTemp = Regex.Split(strLineTemp, CONST_STRING_SECTION_imm);
											if (strTemp.Length != 1)
											{
												strLine =  strTemp[0] + strTemp[1];
											}
										}
									}
								}

								// Lines of the include block never reach this write, since that
								// branch writes nothing.
								srFileOut.WriteLine(strLine);
							}
						}
					}
					else
					{
						while (srFilein.Peek() > -1)
						{	
							strLineTemp = srFilein.ReadLine();
							strTemp = Regex.Split(strLineTemp, ASM_LIB_SECTION_imm);
							// Lines holding the assembly include are left out; all others are
							// copied unchanged.
							if (strTemp.Length == 1)
							{
								srFileOut.WriteLine(strLineTemp);
							}
						}
					}
					srFilein.Close();
					srFileOut.Close();

					// Both streams are closed first so the original can be deleted and the
					// temporary file moved to its name.
					fi = new FileInfo(strModuleName);
					fi.Delete();
					fi = new FileInfo(strModuleName + ".temp");
					fi.MoveTo(strModuleName);
				}
			}

			/// <summary>
			/// Applies section placement to each newly ticked module. A C file already containing
			/// "RomLibrarySection.h" is left alone. Otherwise its lines are loaded, the include
			/// block is inserted, prototypes and then bss and const data definitions are marked,
			/// and the lines are written back. If the debug files list no function for the module,
			/// nothing is saved, so the inserted include is discarded as well. Non-C modules go to
			/// EditASMSection.
			/// </summary>
			private void SetupModule()
			{
				string[]	strLineResult;
				ArrayList	ListArray = new ArrayList();
				string		strModuleName;
				int			i;
				int			j;
				for (i = 0; i < specifybefModuleListArray.Count; i++)
				{
					strLineResult = specifybefModuleListArray[i].ToString().Split(',');
					strModuleName = strLineResult[1];
					if (strModuleName.Split('.')[1] == DBMparentForm.stCExtension)
					{
						// ListArray is reused across modules, so it is emptied before each read.
						ListArray.Clear();
						SourceListAcquisition(strModuleName, ref ListArray);

						if (!IsAlreadyEstablished(strModuleName))
						{
							AddSectionInclude(ref ListArray);
							GetFunctionInfo(strModuleName);
							if (a2lModuleFuncArray.Count != 0)
							{
								EditFuncSection(ref ListArray);
								//配置に失敗した関数あり
								if (a2lModuleFuncArray.Count != 0)
								{
									// Names left after EditFuncSection had no prototype line to
									// mark. Each is logged in the form its prototype would take,
									// e.g. "Foo(void) __ROM_LIBRARY_SECTION__;".
									for (j = 0; j < a2lModuleFuncArray.Count; j++)
									{
										((LoggingForm)Application.OpenForms["LoggingForm"]).LogView(a2lModuleFuncArray[j].ToString() + "(void) __ROM_LIBRARY_SECTION__;" +System.Environment.NewLine);
									}
									MessageBox.Show("プロトタイプ宣言がありません。" +System.Environment.NewLine
													+"手動で追加して下さい。","Debug Monitor",
													MessageBoxButtons.OK,MessageBoxIcon.Warning);

								}
								// The label queue is filled and drained twice: first with bss
								// labels from the debug file, then with const labels found in the
								// already edited lines.
								GetVariableLabelInfo(strModuleName);
								EditVariableLabeSection(0, ref ListArray);
								GetConstDataLabelInfo(ListArray);
								EditVariableLabeSection(1, ref ListArray);

								// This save is reached whenever at least one function was found,
								// even if none of them could be marked.
								SourceListPreserved(strModuleName, ListArray);
							}
							else
							{
								MessageBox.Show("ROM化する関数が有りません。" + "\n\r"
									+"チェックを外して保存後、コンパイルをして下さい。","Debug Monitor",
									MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}

						}
					}
					else
					{
						EditASMSection(strModuleName);
					}
				}
			}

			/// <summary>
			/// Appends every line of the file to ListArray without clearing it, so the caller
			/// clears it first.
			/// </summary>
			private void SourceListAcquisition(string strModuleName, ref ArrayList ListArray)
			{
				StreamReader srFilein = new StreamReader(strModuleName ,System.Text.Encoding.Default);

				while (srFilein.Peek() > -1)
				{	
					ListArray.Add(srFilein.ReadLine());
				}

				srFilein.Close();
			}

			/// <summary>
			/// Overwrites the file with the lines, using the same default encoding they were read
			/// with.
			/// </summary>
			private void SourceListPreserved(string strModuleName, ArrayList ListArray)
			{
				int	i;

				StreamWriter srFileOut = new StreamWriter(strModuleName,false,System.Text.Encoding.Default);

				for (i = 0; i < ListArray.Count; i++)
				{	
					srFileOut.WriteLine(ListArray[i].ToString());
				}

				srFileOut.Close();
			}

			/// <summary>
			/// Adds the assembly include as a new first line unless some line already contains it,
			/// so setting up a module twice does not add it twice.
			/// </summary>
			private void EditASMSection(string strModuleName)
			{
				StreamReader	srFilein;
				StreamWriter	srFileOut;
				FileInfo		fi;
				string			strLineTemp = "";
				string[]		strTemp;
				bool			bFlg = false;

				srFilein = new StreamReader(strModuleName,System.Text.Encoding.Default);
				while (srFilein.Peek() > -1)
				{
					strLineTemp = srFilein.ReadLine();
					strTemp = Regex.Split(strLineTemp,ASM_LIB_SECTION_imm);
					if (strTemp.Length != 1)
					{
						bFlg = true;
						break;
					}
				}
				srFilein.Close();

				if (!bFlg)
				{
					srFilein = new StreamReader(strModuleName,System.Text.Encoding.Default);
					srFileOut = new StreamWriter(strModuleName + ".temp",false,System.Text.Encoding.Default);
					srFileOut.WriteLine(ASM_LIB_SECTION_imm);
					while (srFilein.Peek() > -1)
					{
						srFileOut.WriteLine(srFilein.ReadLine());
					}
					srFilein.Close();
					srFileOut.Close();
					fi = new FileInfo(strModuleName);
					fi.Delete();
					fi = new FileInfo(strModuleName + ".temp");
					fi.MoveTo(strModuleName);
				}

			}

			/// <summary>
			/// A type of 0 handles the bss labels from GetVariableLabelInfo, and a type of 1
			/// handles the const labels from GetConstDataLabelInfo. A label is removed from the
			/// front after a line for it has been rewritten, or when no line for it can be.
			/// </summary>
			private void EditVariableLabeSection(int type, ref ArrayList ListArray)
			{
				string[] strArrayList;
				string strLine;
				string strCode = "";
				string strComment;
				string strTempLabel;

				int	i;
				
				// For each label, the first line that qualifies is rewritten and the label
				// removed. If the scan reaches the end without a rewrite, the label is dropped
				// below, so every pass shortens the queue.
				while (a2lVariableLabeArray.Count != 0)
				{
					for (i = 0; i < ListArray.Count; i++)
					{
						strLine = ListArray[i].ToString();
						strComment = "";

						strTempLabel = "";
						// Any trailing comment is split off and re-appended after the rewrite, so
						// a marker is not inserted inside it.
						strArrayList = Regex.Split(strLine, "/\\*");
						if (strArrayList.Length != 1)
						{
							strComment = "/*" + strArrayList[1];
						}
						else
						{
							strArrayList = Regex.Split(strLine, "//");
							if (strArrayList.Length != 1)
							{
								strComment = "//" + strArrayList[1];
							}
						}
						strCode = strArrayList[0];
						//ROM化済み
						strArrayList = Regex.Split(strCode, ROM_LIB_SECTION_imm);
						// Lines that already carry the ROM marker, i.e. prototypes marked by
						// EditFuncSection, are skipped.
						if (strArrayList.Length == 1)
						{
							strArrayList = Regex.Split(strCode, a2lVariableLabeArray[0].ToString());
							if (strArrayList.Length != 1)
							{
								// The text before the last occurrence of the label is joined.
								// After TabSpaceDelet it must be non-empty and IsOperatorSsymbol
								// must return false, so a line where the label stands first is
								// rejected.
								strTempLabel = strArrayList[0];
								for (int j = 1; j < strArrayList.Length - 1; j++)
								{
									strTempLabel += strArrayList[j];
								}
							
								((DBMparentForm)Application.OpenForms["DBMparentForm"]).TabSpaceDelet(ref strTempLabel);
								if ((strTempLabel != "") && (!IsOperatorSsymbol(strTempLabel)))
								{
									if (type == 0)
									{
										// For bss labels the code is split at ';'. For const
										// labels it is split at "const" and the first piece is set
										// to " ", so it never ends in ')'. A const label whose
										// line lacks "const" yields one piece and is not
										// rewritten.
										strArrayList = strCode.Split(';');
									}
									else
									{
										strArrayList = Regex.Split(strCode, "const");
										strArrayList[0] = " ";
									}
								
									if (strArrayList.Length != 1)
									{
										//関数ではない
										if (strArrayList[0].Substring(strArrayList[0].Length - 1,1) != ")")
										{
											//配列
											if (IsVariableArray(strCode))
											{
												strArrayList = strCode.Split('=');
												if (type == 0)
												{
													ListArray[i] = strArrayList[0] + "__DEFAULT_ARRAY_SECTION__ =" 
															+ strArrayList[1] + strComment;
												}
												else
												{
													ListArray[i] = strArrayList[0] + "__CONST_STRING_SECTION__ =" 
														+ strArrayList[1] + strComment;
												}
											}
											else
											{
												// Uninitialized definitions get the RAM marker in
												// place of their ';', e.g. code "int n; " gives "int
												// n __RAM_LIBRARY_SECTION__; ".
												ListArray[i] = strArrayList[0] + RAM_LIB_SECTION_imm + strArrayList[1] + strComment;
											}

											// Breaking leaves i below ListArray.Count, which keeps
											// the check after the loop from removing a second
											// label.
											a2lVariableLabeArray.RemoveAt(0);
											break;
										}
									}
								}
							}
						}
					}
					//書き換え出来る行が無いラベル
					if (i == ListArray.Count)
					{
						a2lVariableLabeArray.RemoveAt(0);
					}
				}
			}

			/// <summary>
			/// Returns true when the text contains '=', i.e. the definition has an initializer; an
			/// empty string gives false.
			/// </summary>
			private bool IsVariableArray(string strTempLabel)
			{
				string[]	strArrayList;

				bool		bFlg = false;

				strArrayList = strTempLabel.Split('=');
				if (strArrayList.Length != 1)
				{
					bFlg = true;
				}

				return(bFlg);
			}

			/// <summary>
			/// Marks the prototype of each function in a2lModuleFuncArray with the ROM section. A
			/// line matches when the name appears as a whole word and non-empty text follows that
			/// check after TabSpaceDelet. The name must also be directly followed by '(' and a ';'
			/// must come later on the line, which selects declarations rather than bodies.
			/// Unmatched names are held in bufArray and put back, so callers read the leftovers
			/// from a2lModuleFuncArray.
			/// </summary>
			private void EditFuncSection(ref ArrayList ListArray)
			{
				string[] TempArray;
				int	i,j;
				bool bFlg = false;

				ArrayList bufArray = new ArrayList();

				while (a2lModuleFuncArray.Count != 0)
				{
					bFlg = false;

					for (i = 0; i < ListArray.Count; i++)
					{
						TempArray = Regex.Split(ListArray[i].ToString(),"\\b" + a2lModuleFuncArray[0].ToString() + "\\b");

						if (TempArray.Length != 1)
						{
							((DBMparentForm)Application.OpenForms["DBMparentForm"]).TabSpaceDelet(ref TempArray[0]);
							if (!((TempArray[0] == "") || (IsOperatorSsymbol(TempArray[0]))))
							{
								// The name must be directly followed by '(', so "Foo (" with a
								// space does not match.
								if (TempArray[1].Substring(0,1) == "(")
								{
									TempArray = TempArray[1].Split(';');

									if (TempArray.Length != 1)
									{
										// Every ';' on the line is dropped and the marker, which
										// carries its own ';', goes after the first piece: "void
										// Foo(void);" becomes "void Foo(void)
										// __ROM_LIBRARY_SECTION__;".
										TempArray = ListArray[i].ToString().Split(';');
										TempArray[0] = TempArray[0] + ROM_LIB_SECTION_imm;
										for (j = 1; j < TempArray.Length; j++)
										{
											TempArray[0] = TempArray[0] + TempArray[j];
										}

										ListArray[i] = TempArray[0];
										a2lModuleFuncArray.RemoveAt(0);
										bFlg = true;
										break;
									}
								}
							}
						}
					}

					//配置出来ない関数
					if (!bFlg)
					{
						// Removing the front name on every pass, placed or not, is what ends the
						// while loop.
						bufArray.Add(a2lModuleFuncArray[0].ToString());
						a2lModuleFuncArray.RemoveAt(0);
					}
				}

				//配置出来ない関数を配列に戻す
				a2lModuleFuncArray.Clear();
				for (i = 0; i < bufArray.Count; i++)
				{
					a2lModuleFuncArray.Add(bufArray[i].ToString());
				}
			}

			/// <summary>
			/// Inserts the section include and ROM_LIB_DEFINE_imm right before the first line that
			/// follows an include line without itself containing "#include". A file with no
			/// include, or whose last line is an include, gets nothing inserted.
			/// </summary>
			private void AddSectionInclude(ref ArrayList ListArray)
			{
				string[] TempArray;
				int		i,j;
				bool	bIncludeFlg = false;

				for (i = 0; i < ListArray.Count; i++)
				{
					TempArray = Regex.Split(ListArray[i].ToString(),strInclude_imm);
					if (TempArray.Length > 1)
					{
						bIncludeFlg = true;
					}
					else
					{
						if (bIncludeFlg)
						{
							j = i;
							ListArray.Insert(j, ROM_LIB_INCLUE_imm);
							j++;
							// i is reused here, and the break after this loop ends the outer loop,
							// so the block is inserted once.
							for (i = 0; i < ROM_LIB_DEFINE_imm.Length; i++)
							{
								ListArray.Insert(j, ROM_LIB_DEFINE_imm[i].ToString());
								j++;
							}

							break;
						}
					}
				}
			}

			/// <summary>
			/// Returns true as soon as any line contains "RomLibrarySection.h", which SetupModule
			/// treats as already set up.
			/// </summary>
			private bool IsAlreadyEstablished(string strModuleName)
			{
				string strLine = "";
				bool   bFlg = false;

				StreamReader srFilein = new StreamReader(strModuleName ,System.Text.Encoding.Default);

				while (srFilein.Peek() > -1)
				{	
					strLine = srFilein.ReadLine();
					if (strLine.IndexOf("RomLibrarySection.h") != -1)
					{
						bFlg = true;
						break;
					}
				}

				srFilein.Close();

				return(bFlg);
			}

			/// <summary>
			/// Rebuilds a2lModuleFuncArray from two debug listings. Each "__usertext_.a2l" record
			/// with "Ct" in field 1 and this module's path in field 4 (compared case-insensitively)
			/// gives an address in field 0. Every "__Usertext_.nm" record with that address whose
			/// field 2 starts with '_' adds that name without the '_', e.g. "_Foo" adds "Foo". The
			/// nm file is read into memory once per module.
			/// </summary>
			private void GetFunctionInfo(string strModuleName)
			{
				a2lModuleFuncArray = new ArrayList();
				string[]	strLineResult;

				StreamReader	srFilein;
				ArrayList ListArray = new ArrayList();
				string	strSoucreName = strModuleName.ToLower();

				string	strAdd = "";
				int		i;

				//ラベルのアドレス取得
				srFilein = new StreamReader(DBMparentForm.stDebugPath + "__Usertext_.nm",System.Text.Encoding.Default);
				while (srFilein.Peek() > -1)
				{
					ListArray.Add(srFilein.ReadLine());
				}
				srFilein.Close();

				srFilein = new StreamReader(DBMparentForm.stDebugPath + "__usertext_.a2l",System.Text.Encoding.Default);
				
				while (srFilein.Peek() > -1)
				{
					strLineResult = srFilein.ReadLine().Split(',');
					//ラベルのみ
					if (strLineResult[1] == "Ct")
					{
						//指定したソースにある
						if (strSoucreName == strLineResult[4].ToLower())
						{
							strAdd = strLineResult[0];
							for (i = 0; i < ListArray.Count; i++)
							{
								strLineResult = ListArray[i].ToString().Split(',');
								if ((strAdd == strLineResult[0]) && (strLineResult[2].Substring(0,1) == "_"))
								{
									a2lModuleFuncArray.Add(strLineResult[2].Substring(1));
								}
							}
						
						}
					}
				}

				srFilein.Close();
			}

			/// <summary>
			/// Rebuilds the label queue from "__bss_label_.a2l". Records whose field 4 matches the
			/// module path case-insensitively and whose field 2 starts with '_' add that name
			/// without the '_'.
			/// </summary>
			private void GetVariableLabelInfo(string strModuleName)
			{
				string[]	strLineResult;

				StreamReader	srFilein;
				string	strSoucreName = strModuleName.ToLower();

				string	strAdd = "";
			
				a2lVariableLabeArray = new ArrayList();
			
				//ラベルのアドレス取得
				srFilein = new StreamReader(DBMparentForm.stDebugPath + "__bss_label_.a2l",System.Text.Encoding.Default);

				while (srFilein.Peek() > -1)
				{
					strLineResult = srFilein.ReadLine().Split(',');
					//指定したソースにある
					if (strSoucreName == strLineResult[4].ToLower())
					{
						strAdd = strLineResult[0];
						if (strLineResult[2].Substring(0,1) == "_")
						{
							a2lVariableLabeArray.Add(strLineResult[2].Substring(1));
						}
					}
				}

				srFilein.Close();
			}

			/// <summary>
			/// Replaces the label queue with const data names taken from the source lines. For a
			/// line with an '=' after its last "const", the name is the last space- or
			/// tab-separated word before any '[' in front of the '='; " char msg[] = ..." gives
			/// "msg". It is queued only if "__allsect_.nm" has a record with "r" in field 1
			/// (case-insensitive) and that name in field 2 after its first character. The file is
			/// reopened for each candidate line.
			/// </summary>
			private void GetConstDataLabelInfo(ArrayList ListArray)
			{
				string[]	strLineResult;

				StreamReader	srFilein;

				string	strLine;

				string	strLabel = "";

				int i;

				a2lVariableLabeArray.Clear();

				for (i = 0; i < ListArray.Count; i++)
				{
					strLine = ListArray[i].ToString();

					strLineResult = Regex.Split(strLine, "const");
					if (strLineResult.Length != 1)
					{
						strLineResult = strLineResult[strLineResult.Length - 1].Split('=');
						if (strLineResult.Length != 1)
						{
							strLineResult = strLineResult[0].Split('[');
							strLineResult = strLineResult[0].Split(' ');
							strLineResult = strLineResult[strLineResult.Length - 1].Split('\t');

							strLabel = strLineResult[strLineResult.Length - 1];

							//アドレスを含んでいるデバッグファイルを開く
							srFilein = new StreamReader(DBMparentForm.stDebugPath + "__allsect_.nm",System.Text.Encoding.Default);
							while (srFilein.Peek() > -1)
							{
								strLineResult = srFilein.ReadLine().Split(',');
								strLineResult[1] = strLineResult[1].ToLower();
								//ラベル登録
								if (strLineResult[1] == "r")
								{
									strLineResult[2] = strLineResult[2].Substring(1, strLineResult[2].Length - 1);
									if (strLineResult[2] == strLabel)
									{
										a2lVariableLabeArray.Add(strLabel);
										break;
									}
								}
							}

							srFilein.Close();
						}
					}
				}
			}

			private void 終了ToolStripMenuItem_Click(object sender, System.EventArgs e)
			{
				Close();
			}

			/// <summary>
			/// Sorts changed entries into the release and setup lists by comparing flags at the
			/// same index; unchanged entries appear in neither. Both lists hold the old entry text,
			/// whose path matches the new one because SaveDefineFile builds each new entry from the
			/// same row.
			/// </summary>
			private void GetDfeinModule()
			{
				int	i;
				string[]	strBefLineResult;
				string[]	strNowLineResult;

				releasebefModuleListArray = new ArrayList();
				specifybefModuleListArray = new ArrayList();

				for (i = 0; i < befModuleListArray.Count; i++)
				{
					strNowLineResult = nowModuleListArray[i].ToString().Split(',');
					strBefLineResult = befModuleListArray[i].ToString().Split(',');
					if (strBefLineResult[0] != strNowLineResult[0])
					{
						if ((strBefLineResult[0] == "1") && (strNowLineResult[0] == "0"))
						{
							releasebefModuleListArray.Add(befModuleListArray[i].ToString());
						}
						else if ((strBefLineResult[0] == "0") && (strNowLineResult[0] == "1"))
						{
							specifybefModuleListArray.Add(befModuleListArray[i].ToString());
						}
					}
				}
			}

			/// <summary>
			/// Must run first on save. It copies each old entry into befModuleListArray, replaces
			/// the entry with the row's current tick ("1" or "0") plus the row text, and rewrites
			/// "__RomModule_.info" with the new entries.
			/// </summary>
			private void SaveDefineFile()
			{
				int		i;
				string	strCheckFlag;
				StreamWriter	srFileOut;

				befModuleListArray = new ArrayList();
				//定義ファイルを作り直す
				srFileOut = new StreamWriter(DBMparentForm.stDebugPath + "__RomModule_.info",false,System.Text.Encoding.Default);
				for (i = 0; i < moduleSpecifyListBox.Items.Count; i++)
				{
					if (moduleSpecifyListBox.GetItemChecked(i) == false)
					{
						strCheckFlag = "0";
					}
					else
					{
						strCheckFlag = "1";
					}
					befModuleListArray.Add(nowModuleListArray[i].ToString());
					nowModuleListArray[i] = strCheckFlag + "," + moduleSpecifyListBox.Items[i].ToString();
					srFileOut.WriteLine(nowModuleListArray[i].ToString());

				}
				srFileOut.Close();
			}

			/// <summary>
			/// Adds the path of each entry as a list box row, ticked unless the flag is exactly
			/// "0"; row i therefore matches entry i.
			/// </summary>
			private void RomModuleSpecifyInfoView()
			{
				string[]	strLineResult;
				int			i;

				for (i = 0; i < nowModuleListArray.Count; i++)
				{
					strLineResult = nowModuleListArray[i].ToString().Split(',');
					moduleSpecifyListBox.Items.Add((object)(strLineResult[1]));

					if (strLineResult[0] == "0")
					{
						moduleSpecifyListBox.SetItemChecked(i, false);
					}
					else
					{
						moduleSpecifyListBox.SetItemChecked(i, true);
					}

				}
			}

			/// <summary>
			/// Resets nowModuleListArray before filling it. When the info file is missing, each
			/// source whose text after the first '.' is the C or assembly extension is added
			/// unticked, as "0,path".
			/// </summary>
			public void GetRomModuleSpecifyInfo()
			{
				nowModuleListArray = new ArrayList();
				string[]	strLineResult;
				int i;

				FileInfo	fi;

				fi = new FileInfo(DBMparentForm.stDebugPath + "__RomModule_.info");
				if (fi.Exists)
				{
					((DBMparentForm)Application.OpenForms["DBMparentForm"]).GetRomModuleName(ref nowModuleListArray);
				}
				else
				{
					DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();

					//C・アセンブラのみ指定
					for (i = 0; i < DBMparentForm.RecordSourceNameArray.Count; i++)
					{
						strLineResult = DBMparentForm.RecordSourceNameArray[i].ToString().Split('.');
						if ((strLineResult[1] == DBMparentForm.stCExtension) || (strLineResult[1] == DBMparentForm.stAExtension))
						{
							nowModuleListArray.Add("0," + DBMparentForm.RecordSourceNameArray[i].ToString());
						}
					}
				}
			}

			/// <summary>
			/// Scans the text as bytes in the default encoding and returns true at the first byte
			/// that is not an ASCII letter or digit. An '_' ends the scan with false, so "ab_+"
			/// gives false, "a b" gives true on the space, and empty text gives false.
			/// </summary>
			private bool IsOperatorSsymbol(string strLine)
			{
				byte[] lineBytes;
				int		i;
				bool	bFlg = false;

				lineBytes = System.Text.Encoding.Default.GetBytes(strLine);

				for (i = 0; i < lineBytes.Length; i++)
				{
					if (lineBytes[i] < 0x30)
					{
						bFlg = true;
						break;
					}
					//数字
					else if ((lineBytes[i] >= 0x30) && (lineBytes[i] <= 0x39))
					{
					}
					else if ((lineBytes[i] > 0x39) && (lineBytes[i] < 0x41))
					{
						bFlg = true;
						break;
					}
					//大文字
					else if ((lineBytes[i] >= 0x41) && (lineBytes[i] <= 0x5a))
					{
					}
					//アンダースコア
					else if ((lineBytes[i] > 0x5a) && (lineBytes[i] < 0x61))
					{
						if (lineBytes[i] == 0x5f)
						{
							break;
						}
						else
						{
							bFlg = true;
							break;
						}
					}
					//小文字
					else if ((lineBytes[i] >= 0x61) && (lineBytes[i] <= 0x7a))
					{
					}
					else if (lineBytes[i] > 0x7a)
					{
						bFlg = true;
						break;
					}
				}

				return(bFlg);
			}
	}
}
