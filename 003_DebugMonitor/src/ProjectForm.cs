/*
 * Runs the dialog that creates a debug-monitor project: a parent project when
 * DBMparentForm.iMakeProjectStatStat is 1, otherwise an embedded-function project tied to the
 * target already open. Load fills the MCU list from the shared MCU records, a double-click picks
 * one record and its endianness, and OK writes a four-line .proj file, copies the family's
 * template sources from the family folder into the target folder and logs each copied file in the
 * __Debug_ source-tree file under a group number. State is kept in shared members of
 * DBMparentForm, which this form both reads and overwrites. Cancel and an unconfirmed close clear
 * the target file name and may delete the chosen folder.
 */
namespace DebugMonitor
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

#region クラス変数の宣言
	
	public class ProjectForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// MakeDefaultTree writes the same file name as a literal, so the two must change together.
		/// </summary>
		public const string stTreeSourceFile_imm			= "__Soucetree_.debug";
		
		/// <summary>
		/// Index of the chosen record in mpuTypeDataArry, set by a double-click on the list; OK in
		/// embed mode forces it to 0, the only record listed there.
		/// </summary>
		int iMpuIndex;
		/// <summary>
		/// Set true only at the end of an embed-mode OK, so FormClosed can tell a finished embed
		/// project from a window closed without OK.
		/// </summary>
		bool OKEmbedFlag;
		/// <summary>
		/// Group number written before each source-tree entry; CopyConfig success resets it to 0,
		/// and each later template group raises it by one.
		/// </summary>
		int iTreeFileIndex;
		
		static int JobNo = -1;

		/// <summary>
		/// Target folder with a trailing backslash; an empty value means no folder was chosen,
		/// which Cancel and FormClosed both test.
		/// </summary>
		string targetDirectry = "";
		string targetFile = "";
		
		/// <summary>
		/// Name given to the MCU header once it is copied into main, and the header name replaced
		/// in the embed project.
		/// </summary>
		string IOdfine_imm = "iodefine.h";
#endregion
		
		public ProjectForm()
		{
			InitializeComponent();
		}

#region プロジェクト作成
		/// <summary>
		/// Any value of iMakeProjectStatStat other than 1 switches to embed mode, where the name,
		/// folder and MCU come from the open target and cannot be edited.
		/// </summary>
		private void ProjectForm_Load(object sender, System.EventArgs e)
		{
			JobNo = -1;
			// GetMpuType must fill mpuTypeDataArry before SetMpuType lists field 0 of each record.
			DBMparentForm.GetMpuType();
			SetMpuType();
			
			if(DBMparentForm.iMakeProjectStatStat == 1)
			{
				this.Text = "新規 親プロジェクト作成";
				
				targetTextBox.Text = DBMparentForm.stDBCurrentDirectory;
				EmbedFunccheckBox.Checked = false;
			}
			else
			{
				this.Text = "新規 組込み関数プロジェクト作成";
				label1.Text = "親プロジェクト名";
				label2.Text = "組込み関数フォルダ名";
				EmbedFunccheckBox.Visible = false;
				projectReferenceButton.Visible = false;
				endiannessGroupBox.Visible = false;
				
				// The project name is the target file name up to its first dot, so App.exe gives
				// App.
				string[] strFileName = DBMparentForm.stTargetFileName.ToString().Split('.');
				projectNameTextBox.Text = strFileName[0];
				
				targetTextBox.Text = DBMparentForm.stTargetPath;
				targetDirectry = DBMparentForm.stTargetPath;
				// GetTargetMCU reduces the list to the parent's single MCU, and selecting it here
				// fills the label without a double-click.
				GetTargetMCU();
				
				mpuTypeListBox.SelectedIndex = 0;
				mpuTypeLabel.Text = mpuTypeListBox.SelectedItem.ToString();

				projectNameTextBox.ReadOnly = true;
				targetTextBox.ReadOnly = true;
			}
		}
#endregion
		
#region プロジェクト呼出し
		/// <summary>
		/// Line four of the open project file is the MCU record that OK writes after the header,
		/// folder and file lines; it becomes the only entry of mpuTypeDataArry and of the list.
		/// </summary>
		private void GetTargetMCU()
		{
			string[] splMCU;
			string stLineStr			= "";

			StreamReader reader			= new System.IO.StreamReader(DBMparentForm.projectName, System.Text.Encoding.Default);
			reader.ReadLine();
			reader.ReadLine();
			reader.ReadLine();
			stLineStr					= reader.ReadLine();
			reader.Close();
			
			mpuTypeListBox.Items.Clear();
			DBMparentForm.mpuTypeDataArry = new ArrayList();
			DBMparentForm.mpuTypeDataArry.Add(stLineStr);
			// The text before the first comma is the name shown in the list.
			splMCU = DBMparentForm.mpuTypeDataArry[0].ToString().Split(',');
			mpuTypeListBox.Items.Add(splMCU[0]);
		}
#endregion
		
#region ターゲットファイルパスの参照
		/// <summary>
		/// A trailing backslash is added, and the box shows folder, project name and .exe; C:\Work
		/// and Project1 give C:\Work\Project1.exe.
		/// </summary>
		private void projectReferenceButton_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog.ShowDialog();
			targetDirectry			= folderBrowserDialog.SelectedPath + "\\";

			targetTextBox.Text		= targetDirectry + projectNameTextBox.Text + ".exe";
		}
#endregion

#region キャンセルボタン
		private void projectCancelButton_Click(object sender, System.EventArgs e)
		{
			if(DBMparentForm.iMakeProjectStatStat == 1)
			{
				if(targetDirectry != "")
				{
					// Splitting C:\Work\ on backslashes gives C:, Work and a final empty element,
					// so index Length-2 holds the folder name Work that the prompt is about.
					string[] splDir = targetDirectry.Split('\\');
					if(splDir[splDir.Length - 2] != "")
					{
						if(MessageBox.Show("指定フォルダーを削除しますか。", "Debug Monitor",MessageBoxButtons.YesNo,MessageBoxIcon.None) == DialogResult.Yes)
						{
							try
							{
								// Without the recursive flag Directory.Delete only removes an
								// empty folder; a folder that still holds files throws, and the
								// catch reports it.
								Directory.Delete(targetDirectry);
							}
							catch(Exception exp)
							{
								MessageBox.Show(exp.Message + "削除出来ません。", "Debug Monitor", 
									MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}
					}
				}
			}
			
			// An empty target file name tells the caller that no project was made.
			DBMparentForm.stTargetFileName	= "";
			targetDirectry					= "";

			this.Close();
		}
#endregion

#region フォームクローズ
		/// <summary>
		/// In parent mode the debug path is published only when a folder was chosen. In embed mode,
		/// closing without a finished OK runs the cancel handler so the target file name is
		/// cleared.
		/// </summary>
		private void ProjectForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if(!DBMparentForm.EmbedProjectFlag)
			{
				if(targetDirectry == "")
				{
					DBMparentForm.stTargetFileName	= "";
				}
				else
				{
					DBMparentForm.stDebugPath		= targetDirectry + "__Debug_\\";
				}
				
				this.Dispose();
			}
			else
			{
				if(!OKEmbedFlag)
				{
					projectCancelButton_Click(sender, e);
				}
			}
		}
#endregion
#region OKボタン
		/// <summary>
		/// In parent mode the fields are checked first, then the project file is written and the
		/// template groups are copied in a fixed order. With every RX template present the tree
		/// groups come out as config 0, asm 1, RomLibrary 2, main 3, interrupt 4 and IORegister 5.
		/// </summary>
		private void projectOkButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result;
			StreamWriter streamWriter;
			FileInfo infoFile;
			string[] splArray;

			string stOutputProjectName 							= "";

			bool NewFlag										= false;
			bool OverWriteFlag									= false;

			OKEmbedFlag											= false;
			
			string stPath										= "";
			int i												= 0;
			
			if(DBMparentForm.iMakeProjectStatStat == 1)
			{
				EnvironmentForm envForm							= new EnvironmentForm();

				// Shared project state is cleared before the text boxes are read.
				DBMparentForm.NewProjectClear();
				
				targetDirectry		= envForm.DirectoryExtracte(targetTextBox.Text);
				if(targetDirectry == "")
				{
					MessageBox.Show("ターゲットディレクトリを指定して下さい。", "Debug Monitor", 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// OverWriteFlag holds the validation error here and is set again by the
					// existence check below.
					OverWriteFlag			= true;
				}
				else
				{
					targetFile		= envForm.FileNameExtracte(targetTextBox.Text);
					if(targetFile == "")
					{
						MessageBox.Show("ターゲット名を指定して下さい。", "Debug Monitor", 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						OverWriteFlag			= true;
					}
				}
			
				if(mpuTypeLabel.Text == "")
				{
					MessageBox.Show("MCUタイプを指定して下さい。", "Debug Monitor", 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					OverWriteFlag		= true;
				}

				// After a validation error the dialog stays open, so the user can correct the
				// fields and press OK again.
				if(OverWriteFlag)
				{
					DBMparentForm.stDebugPath		= targetDirectry + "__Debug_\\";
					return;
				}
			
				try
				{
					// GetMPUName must run first: it sets MCUno and strTargetInfoPath, which every
					// copy step below uses.
					GetMPUName();
					stOutputProjectName				= projectNameTextBox.Text;
					// Project1 gives Project1.proj; with an empty project name the target file is
					// used instead, so App.exe gives App.proj.
					if(stOutputProjectName == "")
					{
						splArray					= targetFile.ToString().Split('.');
					}
					else
					{
						splArray					= stOutputProjectName.ToString().Split('.');
					}
					DBMparentForm.strNewProjectName	= splArray[0] + ".proj";
				
				
					StreamReader reader				= null;
					// Existence is tested by opening the file. Success means the project exists
					// and needs consent to overwrite; any exception counts as a new project, which
					// also gets a menu entry below.
					try
					{
						reader			= new StreamReader(DBMparentForm.stDBCurrentDirectory + "project\\" + DBMparentForm.strNewProjectName, System.Text.Encoding.Default);
						reader.Close();
						result			= MessageBox.Show("既に" + DBMparentForm.strNewProjectName + "は有ります。\n上書きしますか。", "Debug Monitor", 
							MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
						if(result == DialogResult.Yes)
						{
							OverWriteFlag			= true;
						}
						else
						{
							// Declining the overwrite leaves the project untouched; the dialog
							// stays open for another name.
							OverWriteFlag			= false;
							return;
						}
						NewFlag		= false;
					}
					catch
					{
						OverWriteFlag			= true;
						NewFlag					= true;
					}
				
					stPath							= Application.StartupPath + "\\";

					if(OverWriteFlag)
					{
						// The file has four lines: the "Debug Monitor" header, target folder,
						// target file and the MCU record; GetTargetMCU reads the fourth.
						streamWriter		= new StreamWriter(stPath + "project\\" + DBMparentForm.strNewProjectName, false, System.Text.Encoding.Default);
						streamWriter.WriteLine("Debug Monitor");
						streamWriter.WriteLine(targetDirectry);
						streamWriter.WriteLine(targetFile);
						streamWriter.WriteLine(DBMparentForm.mpuTypeDataArry[this.iMpuIndex].ToString());
						streamWriter.Close();
					
						DBMparentForm.stTargetPath		= targetDirectry;
						DBMparentForm.stTargetFileName	= targetFile;
					
						DBMparentForm.MoveMpuType(DBMparentForm.mpuTypeDataArry[this.iMpuIndex].ToString());
						splArray						= DBMparentForm.mpuTypeDataArry[iMpuIndex].ToString().Split(',');
						// Field index 10 of the MCU record, when present, names the fast-interrupt
						// data file.
						if(splArray.Length > 10)
						{
							DBMparentForm.strFastInterruptDataFile	= splArray[10];
						}

						DBMparentForm.stDebugPath		= targetDirectry + "__Debug_\\";
						DBMparentForm.MakeDebugDirectory(DBMparentForm.stDebugPath);
						// Removing the old tree file makes the MakeDefaultTree calls below start a
						// fresh list.
						File.Delete(DBMparentForm.stDebugPath + stTreeSourceFile_imm);
					}

					if(NewFlag)
					{
						File.AppendAllText(stPath + "project\\__project.menu", DBMparentForm.strNewProjectName + "\n", System.Text.Encoding.Default);
					}
					
					// CopyConfig sets stdistMCUTypeFile before it looks for the linker script, so
					// the main and interrupt file names below are set even when it returns false.
					if(CopyConfig())
					{
						iTreeFileIndex					= 0;
						MakeDefaultTree(iTreeFileIndex, "config\\", DBMparentForm.stdistMCUTypeFile + ".lds");
					}

					stPath								= DBMparentForm.strTargetInfoPath + "asm\\";
					DBMparentForm.FileArray				= new ArrayList();
					DBMparentForm.GetDirFiles(stPath);
					iTreeFileIndex++;

					for(i=0;i<DBMparentForm.FileArray.Count;i++)
					{
						// Only the last backslash-separated part of each listed path, the bare
						// file name, is passed on.
						splArray			= DBMparentForm.FileArray[i].ToString().Split('\\');
						if(CopydefaultFunc("asm\\", splArray[splArray.Length - 1], "スタートアップアッセンブラ"))
						{
							MakeDefaultTree(iTreeFileIndex, "asm\\", splArray[splArray.Length - 1]);
						}
					}

					stPath								= DBMparentForm.strTargetInfoPath + "RomLibrary\\";
					DBMparentForm.FileArray				= new ArrayList();
					DBMparentForm.GetDirFiles(stPath);
					iTreeFileIndex++;

					for(i=0;i<DBMparentForm.FileArray.Count;i++)
					{
						splArray			= DBMparentForm.FileArray[i].ToString().Split('\\');
						if(CopydefaultFunc("RomLibrary\\", splArray[splArray.Length - 1], "ROM化ライブラリ"))
						{
							MakeDefaultTree(iTreeFileIndex, "RomLibrary\\", splArray[splArray.Length - 1]);
						}
					}

				
					if(CopydefaultFunc("main\\", "main.c", "メイン関数ソース"))
					{
						CopydefaultFunc("main\\", "type_def.h", "Type Defineファイル");
						CopydefaultFunc("main\\", DBMparentForm.stdistMCUTypeFile + ".h", "MCUヘッダーファイル");

						iTreeFileIndex++;
						MakeDefaultTree(iTreeFileIndex, "main\\", "main.c");
						MakeDefaultTree(iTreeFileIndex, "main\\", "type_def.h");

						// File.Move throws when the destination exists, so any old iodefine.h is
						// deleted before the MCU header is renamed to it.
						File.Delete(targetDirectry + "main\\" + IOdfine_imm);
						File.Move(targetDirectry + "main\\" + DBMparentForm.stdistMCUTypeFile + ".h",
									targetDirectry + "main\\" + IOdfine_imm);
						MakeDefaultTree(iTreeFileIndex, "main\\", IOdfine_imm);
					}
					
					// For H8S and RX this starts a new tree group; for other families the
					// interrupt entries share main's group.
					CopyMCUInterruptFile();

					if(CopydefaultFunc("Interrupt\\", DBMparentForm.stdistMCUTypeFile + ".c", "割り込み関数ソース"))
					{
						File.Delete(targetDirectry + "Interrupt\\Interrupt.c");
						File.Move(targetDirectry + "Interrupt\\" + DBMparentForm.stdistMCUTypeFile + ".c",
									targetDirectry + "Interrupt\\Interrupt.c");
						MakeDefaultTree(iTreeFileIndex, "Interrupt\\", "Interrupt.c");
					}
					else
					{
						DBMparentForm.MakeDebugDirectory(targetDirectry + "Interrupt\\");
						File.Copy(DBMparentForm.strTargetInfoPath + "Interrupt\\Interrupt.c",
									targetDirectry + "Interrupt\\Interrupt.c", true);
					}
					if(CopydefaultFunc("Interrupt\\", DBMparentForm.stdistMCUTypeFile + ".h", "割り込み処理関数外部宣言ヘッダー"))
					{
						File.Delete(targetDirectry + "Interrupt\\Interrupt.h");
						File.Move(targetDirectry + "Interrupt\\" + DBMparentForm.stdistMCUTypeFile + ".h",
									targetDirectry + "Interrupt\\Interrupt.h");
						MakeDefaultTree(iTreeFileIndex, "Interrupt\\", "Interrupt.h");
					}
					else
					{
						File.Copy(DBMparentForm.strTargetInfoPath + "Interrupt\\Interrupt.h",
									targetDirectry + "Interrupt\\Interrupt.h", true);
					}
					
					DBMparentForm.MakeFastDefineNo(0);
					// This entry is added whether or not any interrupt template was copied.
					MakeDefaultTree(iTreeFileIndex, "Interrupt\\", "FAST_INTERRUPT_NO.h");
					
					if(CopydefaultFunc("IORegister\\", "IORegister.c", "IOレジスター処理関数ソース"))
					{
						iTreeFileIndex++;
						MakeDefaultTree(iTreeFileIndex, "IORegister\\", "IORegister.c");
					}
					if(CopydefaultFunc("IORegister\\", "IORegister.h", "IOレジスター設定ヘッダー"))
					{
						MakeDefaultTree(iTreeFileIndex, "IORegister\\", "IORegister.h");
					}
				
					// Serial settings from the current directory go along only when that file
					// exists.
					infoFile					= new FileInfo(DBMparentForm.stDBCurrentDirectory + "__Serial_.debug");
					if(infoFile.Exists ==true)
					{
						infoFile.CopyTo(targetDirectry + "__Debug_\\" + "__Serial_.debug", true);
					}
					
					// The embed framework reuses the new/overwrite decision made for the parent
					// project.
					if(EmbedFunccheckBox.Checked)
					{
						CopyEmbedFunction(stOutputProjectName, targetDirectry, NewFlag, OverWriteFlag);
					}
					
					// Both section files are rewritten on every OK with fixed content in the
					// source text encoding.
					streamWriter	= new StreamWriter(targetDirectry + "ASMLibrarySection.inc", false, DBMparentForm.SourceTextEncoding);
					streamWriter.WriteLine(".section P, \"ax\"");
					streamWriter.Close();
					
					streamWriter	= new StreamWriter(targetDirectry + "RomLibrarySection.h", false, DBMparentForm.SourceTextEncoding);
					streamWriter.WriteLine("#define\t_RomLibrarySection\t\t(0)");
					streamWriter.Close();

					// The family's make files go to the project folder; its makefile builds the
					// project's own output file.
					foreach(string makeFile in new string[] { "compil.make", "wMake.bat", "makefile" })
					{
						if(File.Exists(DBMparentForm.strTargetInfoPath + makeFile))
						{
							File.Copy(DBMparentForm.strTargetInfoPath + makeFile, targetDirectry + makeFile, true);
						}
					}
					// Each line starting with "TARGET = " gets the target file name, e.g. TARGET =
					// App.exe; all other lines are kept.
					if(File.Exists(targetDirectry + "makefile"))
					{
						string[] makeLines = File.ReadAllLines(targetDirectry + "makefile");
						for(i=0;i<makeLines.Length;i++)
						{
							if(makeLines[i].StartsWith("TARGET = "))
							{
								makeLines[i] = "TARGET = " + DBMparentForm.stTargetFileName;
							}
						}
						File.WriteAllLines(targetDirectry + "makefile", makeLines);
					}

					this.Close();
				}
				catch
				{
					MessageBox.Show("設定を中止します。設定をやり直してください。", "Debug Monitor", 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					
					this.Close();
				}

				// Runs after Close on both the success and the failure path.
				DBMparentForm.stDebugPath		= targetDirectry + "__Debug_\\";
			}
			else
			{
				// Embed mode takes the single listed MCU, ignores CopyConfig's result and always
				// builds the framework as new under the parent target folder.
				iMpuIndex							= 0;
				CopyConfig();

				CopyEmbedFunction(projectNameTextBox.Text, targetTextBox.Text, true, true);
				OKEmbedFlag		= true;
				this.Close();
			}
		}
#endregion

#region MCU毎固定割り込みアサイン
		/// <summary>
		/// Both H8S and RX open a new tree group, but only RX copies the FixInterrupt source and
		/// header into it.
		/// </summary>
		private void CopyMCUInterruptFile()
		{
			switch(DBMparentForm.MCUno[0])
			{
				case DBMparentForm.H8S:
					iTreeFileIndex++;
					break;
					
				case DBMparentForm.RX:
					iTreeFileIndex++;
					if(CopydefaultFunc("Interrupt\\", "FixInterrupt.c", "固定割り込み関数ソース"))
					{
						MakeDefaultTree(iTreeFileIndex, "Interrupt\\", "FixInterrupt.c");
					}
					
					if(CopydefaultFunc("Interrupt\\", "FixInterrupt.h", "固定割り込み関数ヘッダー"))
					{
						MakeDefaultTree(iTreeFileIndex, "Interrupt\\", "FixInterrupt.h");
					}
					break;
					
				default:
					break;
			}
		}
#endregion
		
#region デフォルトソース等のコピー
		/// <summary>
		/// Maps MCUno to the model and the distributed file name, then copies the linker script as
		/// &lt;stdistMCUTypeFile&gt;.lds into config. H8S reads a per-model script and RX reads
		/// RX.lds. It returns false when the script is missing or any step throws, and also for
		/// other families, where no source path is set.
		/// </summary>
		private bool CopyConfig()
		{
			FileInfo infoFile;
			string stSourcePath			= "";
			string stTextBuff			= "";
			bool blFileFlag				= true;

			try
			{						
				switch(DBMparentForm.MCUno[0])
				{
					case DBMparentForm.H8S:
						DBMparentForm.stMpuModelType	= DBMparentForm.H8_MCUModel_imm[DBMparentForm.MCUno[1]];
						DBMparentForm.stdistMCUTypeFile = DBMparentForm.stMpuModelType;
						
						stSourcePath					= DBMparentForm.strTargetInfoPath + "config\\" + DBMparentForm.stMpuModelType + ".lds";
						break;
					case DBMparentForm.RX:
						DBMparentForm.stMpuModelType	= DBMparentForm.RX_MCUModel_imm[DBMparentForm.MCUno[1]];
						
						// RX models 2 and 3 share model 3's files and models 6 and 7 share model
						// 6's; every other index in 0 to 7 uses its own name, and a larger index
						// leaves the previous name in place.
						switch(DBMparentForm.MCUno[1])
						{
							case 0:
								DBMparentForm.stdistMCUTypeFile	= DBMparentForm.RX_MCUModel_imm[DBMparentForm.MCUno[1]];
							break;
							
							case 1:
								DBMparentForm.stdistMCUTypeFile	= DBMparentForm.RX_MCUModel_imm[DBMparentForm.MCUno[1]];
							break;
							
							case 2:
							case 3:
								DBMparentForm.stdistMCUTypeFile	= DBMparentForm.RX_MCUModel_imm[3];
							break;
							
							case 4:
								DBMparentForm.stdistMCUTypeFile	= DBMparentForm.RX_MCUModel_imm[DBMparentForm.MCUno[1]];
							break;
							
							case 5:
								DBMparentForm.stdistMCUTypeFile	= DBMparentForm.RX_MCUModel_imm[DBMparentForm.MCUno[1]];
							break;
							
							case 6:
							case 7:
								DBMparentForm.stdistMCUTypeFile	= DBMparentForm.RX_MCUModel_imm[6];
							break;
						}
						
						
						stSourcePath					= DBMparentForm.strTargetInfoPath + "config\\RX.lds";
						break;
					default:
						break;
				}

				infoFile						= new FileInfo(stSourcePath);
				if(infoFile.Exists == true)
				{
					DBMparentForm.MakeDebugDirectory(targetDirectry + "config\\");

					StreamReader streamReader	= new System.IO.StreamReader(stSourcePath, System.Text.Encoding.Default);
					StreamWriter streamWriter	= new System.IO.StreamWriter(targetDirectry + "config\\" + DBMparentForm.stdistMCUTypeFile + ".lds", false, DBMparentForm.SourceTextEncoding);
					stTextBuff					= streamReader.ReadToEnd();
					// The copy is made as text in the default encoding (without a byte order
					// mark), and WriteLine adds a final newline.
					streamWriter.WriteLine(stTextBuff);

					streamReader.Close();
					streamWriter.Close();
				}
				else
				{
					MessageBox.Show("マニュアルのリンカースクリプトがコピー出来ない時を参照して下さい。", "Debug Monitor", 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					
					blFileFlag					= false;
				}
			}
			catch
			{
				blFileFlag					= false;
			}
			return blFileFlag;
		}
		
		/// <summary>
		/// Copies strTargetInfoPath+dir+file to the same dir and file under the target folder,
		/// creating the folder first. The text is read in the system default encoding and written
		/// in SourceTextEncoding with a trailing newline, and the return value tells whether the
		/// source existed.
		/// </summary>
		private bool CopydefaultFunc(string stDir, string stFile, string stMessage)
		{
			FileInfo infoFile;
			string stSourcePath			= "";
			string stTargetPath			= "";
			string stTextBuff			= "";
			bool blFileFlag				= true;

			stSourcePath				= DBMparentForm.strTargetInfoPath + stDir + stFile;
			infoFile					= new FileInfo(stSourcePath);
			if(infoFile.Exists == true)
			{
				DBMparentForm.MakeDebugDirectory(targetDirectry + stDir);

				stTargetPath				= targetDirectry + stDir + stFile;

				StreamReader streamReader	= new System.IO.StreamReader(stSourcePath, System.Text.Encoding.Default);
				StreamWriter streamWriter	= new System.IO.StreamWriter(stTargetPath, false, DBMparentForm.SourceTextEncoding);
				stTextBuff					= streamReader.ReadToEnd();
				streamWriter.WriteLine(stTextBuff);

				streamReader.Close();
				streamWriter.Close();
			}
			else
			{
				// Missing templates are reported for every family except H8 (9), and all of them return
				// false.
				if(DBMparentForm.MCUno[0] != DBMparentForm.H8S)
				{
					MessageBox.Show(stMessage + "がコピー出来ない時を参照して下さい。", "Debug Monitor", 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				blFileFlag				= false;
			}
			return blFileFlag;
		}
		
		/// <summary>
		/// Each call adds a three-line entry (group number, folder with trailing backslash, file
		/// name), for example 0, C:\Work\config\ and &lt;model&gt;.lds. Append mode lets entries
		/// build up across calls until OK deletes the file.
		/// </summary>
		private void MakeDefaultTree(int TrreNo, string stDir, string stFile)
		{
			StreamWriter streamWriter;
			FileInfo infoFile			= new FileInfo(targetDirectry + "__Debug_\\__Soucetree_.debug");
			if(infoFile.Exists == false)
			{
				streamWriter				= new System.IO.StreamWriter(targetDirectry + "__Debug_\\__Soucetree_.debug", false, System.Text.Encoding.Default);
			}
			else
			{
				streamWriter				= new System.IO.StreamWriter(targetDirectry + "__Debug_\\__Soucetree_.debug", true, System.Text.Encoding.Default);
			}

			streamWriter.WriteLine(TrreNo);
			streamWriter.WriteLine(targetDirectry + stDir);
			streamWriter.WriteLine(stFile);
			streamWriter.Close();
		}
#endregion 
		
#region MCUリストボックスで使うデータ等
		/// <summary>
		/// Lists only field 0 of each record; the indexes match mpuTypeDataArry, which the
		/// double-click relies on.
		/// </summary>
		private void SetMpuType()
		{
			string[] splArray;
			int i;
			
			int iDataCount				= DBMparentForm.mpuTypeDataArry.Count;

			mpuTypeListBox.Items.Clear();
			for(i = 0; i < iDataCount; i++)
			{
				splArray				= DBMparentForm.mpuTypeDataArry[i].ToString().Split(',');
				mpuTypeListBox.Items.Add(splArray[0]);
			}
		}
		

		/// <summary>
		/// Record fields used: 1 is the address type, 2 the data endianness (BIG, LITTLE or BI2),
		/// and 9 the code endianness, read only when the record has exactly 10 fields; any other
		/// length gives BIG.
		/// </summary>
		private void mpuTypeListBox_DoubleClick(object sender, System.EventArgs e)
		{
			string stEndianType				= "";
			string[] splArray;

			if(mpuTypeListBox.SelectedIndex < 0)
			{
				return;
			}
			iMpuIndex						= mpuTypeListBox.SelectedIndex;

			splArray						= DBMparentForm.mpuTypeDataArry[iMpuIndex].ToString().Split(',');

			DBMparentForm.SetAddressType(splArray[1]);
			
			mpuTypeLabel.Text				= mpuTypeListBox.SelectedItem.ToString();
			
			// BI2 offers both buttons and defaults to LITTLE.
			if(splArray[2].CompareTo("BI2") == 0)
			{
				stEndianType					= "LITTLE";
				littleendianRadioButton.Visible = true;
				bigendianRadioButton.Visible = true;
			}
			else
			{
				stEndianType					= splArray[2];
				if(stEndianType == "BIG")
				{
					littleendianRadioButton.Visible = false;
					bigendianRadioButton.Visible = true;
				}
				else
				{
					littleendianRadioButton.Visible = true;
					bigendianRadioButton.Visible = false;
				}
			}
			
			// Any value other than LITTLE checks the big-endian button.
			if(stEndianType.CompareTo("LITTLE") == 0)
			{
				littleendianRadioButton.Checked	= true;
			}
			else
			{
				bigendianRadioButton.Checked	= true;
			}

			DBMparentForm.stDataEndianType		= stEndianType;
			
			if(splArray.Length == 10)
			{
				DBMparentForm.stCodeEndianType		= splArray[9];
			}
			else
			{
				DBMparentForm.stCodeEndianType		= "BIG";
			}
		}

		/// <summary>
		/// The radio buttons override the data endianness set by the double-click.
		/// </summary>
		private void littleendianRadioButton_Click(object sender, System.EventArgs e)
		{
			DBMparentForm.stDataEndianType		= "LITTLE";
		}

		private void bigendianRadioButton_Click(object sender, System.EventArgs e)
		{
			DBMparentForm.stDataEndianType		= "BIG";
		}
#endregion
		
#region タイマ
		/// <summary>
		/// Closes the dialog when the parent form raises its close request.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			if(DBMparentForm.bFormClosedRequestFlag)
			{
				this.Close();
				this.Dispose();
			}
		}
#endregion
		
#region 組込み関数プロジェクトコピー
		/// <summary>
		/// The parameter targetDirectry hides the field of the same name. For a new project it
		/// copies the MonitorEmbed template to &lt;folder&gt;&lt;project&gt;Embed\, replaces its
		/// type_def.h and iodefine.h with the parent's main copies, writes its project file and a
		/// fresh tree. For an overwrite it recopies the template and refreshes those headers and
		/// the linker script.
		/// </summary>
		private void CopyEmbedFunction(string projectName, string targetDirectry, bool newoldFlag, bool overWriteFlagx)
		{
			StreamWriter streamWriter;
			string[] splArray;
			
			string filePath				= "";
			string stProject			= "";
			int i						= 0;
			string stProjectName		= "";
			bool NewProjectFlag			= true;
			
			DBMparentForm.stEmbedFunctionDir		= targetDirectry;
			DBMparentForm.stEmbedFunctionDir		= DBMparentForm.stEmbedFunctionDir + projectName + "Embed\\";
			
			filePath						= DBMparentForm.strTargetInfoPath + "MonitorEmbed\\";
			
			if(newoldFlag)
			{
				// File.Copy below is called without overwrite, so each header is deleted first.
				DBMparentForm.CopyDirectory(filePath, DBMparentForm.stEmbedFunctionDir, false);
				File.Delete(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + IOdfine_imm);
				File.Copy(DBMparentForm.stTargetPath + "main\\" + IOdfine_imm, 
							DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + IOdfine_imm);
				File.Delete(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + "type_def.h");
				File.Copy(DBMparentForm.stTargetPath + "main\\type_def.h", 
							DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + "type_def.h");

				// Splitting "Embed\" gives "Embed" and an empty string, so Project1 yields
				// Project1Embed.proj and Project1Embed.exe.
				splArray					= "Embed\\".Split('\\');
				stProject					= projectName + splArray[0] + ".proj";
				
				// The menu entry is added only if the name is not yet in projectNameArray.
				for(i=0;i<DBMparentForm.projectNameArray.Count;i++)
				{
					stProjectName			= DBMparentForm.projectNameArray[i].ToString();
					if(stProject == stProjectName)
					{
						NewProjectFlag			= false;
						break;
					}
				}
				
				if(NewProjectFlag)
				{
					File.AppendAllText(DBMparentForm.stDBCurrentDirectory + "project\\__project.menu", stProject + "\n", System.Text.Encoding.Default);
				}
				
				streamWriter				= new StreamWriter(DBMparentForm.stDBCurrentDirectory + "project\\" + stProject, false, System.Text.Encoding.Default);
				streamWriter.WriteLine("Debug Monitor");
				streamWriter.WriteLine(DBMparentForm.stEmbedFunctionDir);
				streamWriter.WriteLine(projectName + splArray[0] + ".exe");
				streamWriter.WriteLine(DBMparentForm.mpuTypeDataArry[this.iMpuIndex].ToString());
				streamWriter.Close();
				
				DBMparentForm.MakeDebugDirectory(DBMparentForm.stEmbedFunctionDir + "__Debug_\\");
				streamWriter				= new StreamWriter(DBMparentForm.stEmbedFunctionDir + "__Debug_\\" + stTreeSourceFile_imm, false, System.Text.Encoding.Default);
				// The embed tree puts the linker script in group 0 and the embed source,
				// type_def.h and iodefine.h in group 1.
				iTreeFileIndex				= 0;
				
				streamWriter.WriteLine(iTreeFileIndex);
				streamWriter.WriteLine(DBMparentForm.stEmbedFunctionDir + "config\\");
				streamWriter.WriteLine(DBMparentForm.stdistMCUTypeFile + ".lds");

				iTreeFileIndex++;
				streamWriter.WriteLine(iTreeFileIndex);
				streamWriter.WriteLine(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm);
				streamWriter.WriteLine(DBMparentForm.stCEmbedFunction_imm);

				streamWriter.WriteLine(iTreeFileIndex);
				streamWriter.WriteLine(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm);
				streamWriter.WriteLine("type_def.h");

				streamWriter.WriteLine(iTreeFileIndex);
				streamWriter.WriteLine(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm);
				streamWriter.WriteLine("iodefine.h");
				streamWriter.Close();
			}
			else if(overWriteFlagx)
			{
				DBMparentForm.CopyDirectory(filePath, DBMparentForm.stEmbedFunctionDir, true);
				File.Delete(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + IOdfine_imm);
				File.Copy(DBMparentForm.stTargetPath + "main\\" + IOdfine_imm, 
							DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + IOdfine_imm);
				File.Delete(DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + "type_def.h");
				File.Copy(DBMparentForm.stTargetPath + "main\\type_def.h", 
							DBMparentForm.stEmbedFunctionDir + DBMparentForm.stEmbedFunction_imm + "type_def.h");
				File.Delete(DBMparentForm.stEmbedFunctionDir + "config\\" + DBMparentForm.stdistMCUTypeFile + ".lds");
				File.Copy(DBMparentForm.stTargetPath + "config\\" + DBMparentForm.stdistMCUTypeFile + ".lds", 
							DBMparentForm.stEmbedFunctionDir + "config\\" + DBMparentForm.stdistMCUTypeFile + ".lds");
			}
			
			// Written in both cases so the parent project's __Debug_ folder records where its
			// embed project lives.
			streamWriter					= new StreamWriter(targetDirectry + "__Debug_\\" + "__EmbedFunction__.debug", false, System.Text.Encoding.Default);
			streamWriter.WriteLine(DBMparentForm.stEmbedFunctionDir);
			streamWriter.Close();
		}
#endregion
		
#region MPU名取得
		/// <summary>
		/// Splits the label "name/model" at '/': the name picks the family folder and MCUno[0], and
		/// the model picks MCUno[1] from the RX model list only. A name or model that is not found
		/// leaves the earlier value; a label without '/' throws, which OK's catch reports.
		/// </summary>
		private void GetMPUName()
		{
			string[] splMcu;
			int i								= 0;

			splMcu								= mpuTypeLabel.Text.Split('/');
			DBMparentForm.stMCUName				= splMcu[0];
			DBMparentForm.stMpuModelType		= splMcu[1];
		
			DBMparentForm.strTargetInfoPath		= DBMparentForm.stDBCurrentDirectory + DBMparentForm.stMCUName + "\\";
		
			for(i=0;i<DBMparentForm.strMCUType_imm.Length;i++)
			{
				if(DBMparentForm.stMCUName == DBMparentForm.strMCUType_imm[i])
				{
					DBMparentForm.MCUno[0]			= (byte)i;
					break;
				}
			}
		
			for(i=0;i<DBMparentForm.RX_MCUModel_imm.Length;i++)
			{
				if(DBMparentForm.stMpuModelType == DBMparentForm.RX_MCUModel_imm[i])
				{
					DBMparentForm.MCUno[1]			= (byte)i;
					break;
				}
			}
		}
#endregion
		
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region GUI実装
		private System.Windows.Forms.Button projectOkButton;
		private System.Windows.Forms.Button projectCancelButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label mpuTypeLabel;
		private System.Windows.Forms.ListBox mpuTypeListBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox targetTextBox;
		private System.Windows.Forms.TextBox projectNameTextBox;
		private System.Windows.Forms.Button projectReferenceButton;
		private System.Windows.Forms.GroupBox  endiannessGroupBox;
		private System.Windows.Forms.RadioButton  bigendianRadioButton;
		private System.Windows.Forms.RadioButton  littleendianRadioButton;
		private System.Windows.Forms.Timer timer;
		private IContainer components;
		private FolderBrowserDialog folderBrowserDialog;
		/// <summary>
		/// Starts hidden; Load unchecks it in parent mode and hides it in embed mode, and OK reads
		/// Checked to decide whether to build the embed framework.
		/// </summary>
		private CheckBox EmbedFunccheckBox;		
#endregion
		
		// NOTE: この初期化ルーチンの内容をコード エディタで変更しないでください。
		// コード モジュールの再コンパイルを正しく行うために、
		// コード エディタによって変更されることがあります。
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugMonitor.ProjectForm));
			this.projectOkButton = new System.Windows.Forms.Button();
			this.projectCancelButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.mpuTypeLabel = new System.Windows.Forms.Label();
			this.mpuTypeListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.targetTextBox = new System.Windows.Forms.TextBox();
			this.projectNameTextBox = new System.Windows.Forms.TextBox();
			this.projectReferenceButton = new System.Windows.Forms.Button();
			this.endiannessGroupBox = new System.Windows.Forms.GroupBox();
			this.bigendianRadioButton = new System.Windows.Forms.RadioButton();
			this.littleendianRadioButton = new System.Windows.Forms.RadioButton();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.EmbedFunccheckBox = new System.Windows.Forms.CheckBox();
			this.endiannessGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectOkButton
			// 
			this.projectOkButton.Location = new System.Drawing.Point(568, 183);
			this.projectOkButton.Name = "projectOkButton";
			this.projectOkButton.Size = new System.Drawing.Size(80, 24);
			this.projectOkButton.TabIndex = 21;
			this.projectOkButton.Text = "OK";
			this.projectOkButton.Click += new System.EventHandler(this.projectOkButton_Click);
			// 
			// projectCancelButton
			// 
			this.projectCancelButton.Location = new System.Drawing.Point(568, 149);
			this.projectCancelButton.Name = "projectCancelButton";
			this.projectCancelButton.Size = new System.Drawing.Size(80, 24);
			this.projectCancelButton.TabIndex = 20;
			this.projectCancelButton.Text = "キャンセル";
			this.projectCancelButton.Click += new System.EventHandler(this.projectCancelButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(40, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 80);
			this.label4.TabIndex = 19;
			this.label4.Text = "MCUの種類";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// mpuTypeLabel
			// 
			this.mpuTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mpuTypeLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.mpuTypeLabel.Location = new System.Drawing.Point(352, 104);
			this.mpuTypeLabel.Name = "mpuTypeLabel";
			this.mpuTypeLabel.Size = new System.Drawing.Size(192, 24);
			this.mpuTypeLabel.TabIndex = 18;
			this.mpuTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mpuTypeListBox
			// 
			this.mpuTypeListBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.mpuTypeListBox.ItemHeight = 12;
			this.mpuTypeListBox.Location = new System.Drawing.Point(160, 104);
			this.mpuTypeListBox.Name = "mpuTypeListBox";
			this.mpuTypeListBox.Size = new System.Drawing.Size(184, 100);
			this.mpuTypeListBox.TabIndex = 17;
			this.mpuTypeListBox.DoubleClick += new System.EventHandler(this.mpuTypeListBox_DoubleClick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 15;
			this.label1.Text = "プロジェクト名";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 14;
			this.label2.Text = "ターゲットフォルダ名と\r\nターゲット名";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// targetTextBox
			// 
			this.targetTextBox.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.targetTextBox.Location = new System.Drawing.Point(160, 63);
			this.targetTextBox.Name = "targetTextBox";
			this.targetTextBox.Size = new System.Drawing.Size(384, 22);
			this.targetTextBox.TabIndex = 13;
			// 
			// projectNameTextBox
			// 
			this.projectNameTextBox.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.projectNameTextBox.Location = new System.Drawing.Point(160, 25);
			this.projectNameTextBox.Name = "projectNameTextBox";
			this.projectNameTextBox.Size = new System.Drawing.Size(488, 22);
			this.projectNameTextBox.TabIndex = 12;
			this.projectNameTextBox.Text = "Project1";
			// 
			// projectReferenceButton
			// 
			this.projectReferenceButton.Location = new System.Drawing.Point(568, 61);
			this.projectReferenceButton.Name = "projectReferenceButton";
			this.projectReferenceButton.Size = new System.Drawing.Size(80, 24);
			this.projectReferenceButton.TabIndex = 16;
			this.projectReferenceButton.Text = "参照";
			this.projectReferenceButton.Click += new System.EventHandler(this.projectReferenceButton_Click);
			// 
			// endiannessGroupBox
			// 
			this.endiannessGroupBox.Controls.Add(this.bigendianRadioButton);
			this.endiannessGroupBox.Controls.Add(this.littleendianRadioButton);
			this.endiannessGroupBox.Location = new System.Drawing.Point(352, 143);
			this.endiannessGroupBox.Name = "endiannessGroupBox";
			this.endiannessGroupBox.Size = new System.Drawing.Size(192, 64);
			this.endiannessGroupBox.TabIndex = 30;
			this.endiannessGroupBox.TabStop = false;
			this.endiannessGroupBox.Text = "エンディアン設定";
			// 
			// bigendianRadioButton
			// 
			this.bigendianRadioButton.AutoSize = true;
			this.bigendianRadioButton.Location = new System.Drawing.Point(44, 40);
			this.bigendianRadioButton.Name = "bigendianRadioButton";
			this.bigendianRadioButton.Size = new System.Drawing.Size(104, 16);
			this.bigendianRadioButton.TabIndex = 6;
			this.bigendianRadioButton.TabStop = true;
			this.bigendianRadioButton.Text = "ビッグエンディアン ";
			this.bigendianRadioButton.UseVisualStyleBackColor = true;
			this.bigendianRadioButton.Visible = false;
			this.bigendianRadioButton.Click += new System.EventHandler(this.bigendianRadioButton_Click);
			// 
			// littleendianRadioButton
			// 
			this.littleendianRadioButton.AutoSize = true;
			this.littleendianRadioButton.Location = new System.Drawing.Point(44, 19);
			this.littleendianRadioButton.Name = "littleendianRadioButton";
			this.littleendianRadioButton.Size = new System.Drawing.Size(101, 16);
			this.littleendianRadioButton.TabIndex = 7;
			this.littleendianRadioButton.TabStop = true;
			this.littleendianRadioButton.Text = "リトルエンディアン";
			this.littleendianRadioButton.UseVisualStyleBackColor = true;
			this.littleendianRadioButton.Click += new System.EventHandler(this.littleendianRadioButton_Click);
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			this.folderBrowserDialog.SelectedPath = "C:\\";
			// 
			// EmbedFunccheckBox
			// 
			this.EmbedFunccheckBox.AutoSize = true;
			this.EmbedFunccheckBox.Location = new System.Drawing.Point(160, 225);
			this.EmbedFunccheckBox.Name = "EmbedFunccheckBox";
			this.EmbedFunccheckBox.Size = new System.Drawing.Size(171, 16);
			this.EmbedFunccheckBox.TabIndex = 31;
			this.EmbedFunccheckBox.Text = "組込み関数フレームワーク作成";
			this.EmbedFunccheckBox.UseVisualStyleBackColor = true;
			this.EmbedFunccheckBox.Visible = false;
			// 
			// ProjectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(680, 262);
			this.Controls.Add(this.EmbedFunccheckBox);
			this.Controls.Add(this.endiannessGroupBox);
			this.Controls.Add(this.projectOkButton);
			this.Controls.Add(this.projectCancelButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.mpuTypeLabel);
			this.Controls.Add(this.mpuTypeListBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.targetTextBox);
			this.Controls.Add(this.projectNameTextBox);
			this.Controls.Add(this.projectReferenceButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "新しいプロジェクト";
			this.Load += new System.EventHandler(this.ProjectForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProjectForm_FormClosed);
			this.endiannessGroupBox.ResumeLayout(false);
			this.endiannessGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
