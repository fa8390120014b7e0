/*
 * Runs a build of the target project from a small dialog where the user picks debug or release and
 * build or rebuild. Before the batch file runs, it prepares the linker script, the section header
 * files, the startup source and stale object files, then collects the results. CompilationExect
 * drives each run: it checks for a makefile, reads the ROM module list, deletes objects (all of
 * them on rebuild, only those depending on changed sources on build) and switches the section
 * files. It then calls BuildExect, which rewrites the linker script, saves the version and
 * launches the batch through BatExe. Shared state lives in static members of DBMparentForm and in
 * this form's option fields, and the form closes and disposes itself at the end of each run.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management;
using System.Text.RegularExpressions;

namespace DebugMonitor {
	/// <summary>
	/// Compiler 基底クラスを定義します。
	/// </summary>
	public class CompilerForm : System.Windows.Forms.Form {
		/// <summary>
		/// Launched from stTargetPath by BatExe with stOption1 + stOption2 as its arguments, for
		/// example "d n" for a debug build or "r r" for a release rebuild.
		/// </summary>
		private const string stBatFileName_imm = "wMake.bat";	//コンパイルファイル
		
		//信号名定義//
		private const string C_Section_P_imm	= "#define\t_RomLibrarySection\t\t(0)";
		/// <summary>
		/// Each pair below is written as the whole content of RomLibrarySection.h and
		/// ASMLibrarySection.inc. ReleaseSectionChange compares each file's first line against
		/// these strings verbatim, so tabs and spacing must match character for character.
		/// </summary>
		private const string C_Section_LIB_imm = "#define\t_RomLibrarySection\t\t(1)";
		private const string ASM_Section_P_imm	= ".section P,\"ax\"";
		private const string ASM_Section_LIB_imm= ".section ROM_LIBRARY,\"ax\"";



		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Button buttonBuild;
		private Label labelVersion;
		private TextBox textBoxVersion;
		private RadioButton radioButtonDebug;
		private RadioButton radioButtonRelease;
		private Button buttonRebuild;
		private ArrayList sub_make = new ArrayList();

		/// <summary>
		/// Holds "d " or "r " with a trailing space, so joining it with stOption2 yields two
		/// separate batch arguments. StartupSourceEdit also tests it, so it must be set before
		/// BatExe runs.
		/// </summary>
		string  stOption1 = "";						//debug or release
		/// <summary>
		/// Set by the button handler before CompilationExect reads it: "r" selects the full object
		/// delete and "n" selects the timestamp-based incremental path.
		/// </summary>
		string  stOption2 = "";						//build or rebuild
		/// <summary>
		/// Set by MakeLinkMemoryItem to the .lds file it finds. GetConfigStackSize reopens the same
		/// path, so it must run after that method.
		/// </summary>
		string stLinkerScript = "";					//リンカスクリプト

		#region [コンストラクタ]
		/// <summary>
		/// CompilerForm クラスの新しいインスタンスを初期化します。
		/// </summary>
		public CompilerForm() {
			InitializeComponent();
		}
		#endregion

		#region [フォームロード処理]
		/// <summary>
		/// フォームロード処理を行います。
		/// </summary>
		/// <param name="sender">イベントのソース</param>
		/// <param name="e">イベントデータ</param>
		private void CompilerForm_Load(object sender, System.EventArgs e) {
			// Every time the dialog opens, debug is preselected and the status is reset to 3, the
			// value it holds before any compile.
			radioButtonDebug.Checked = true;
			radioButtonRelease.Checked = false;
			DBMparentForm.iCompilStatus = 3;
			// Prefills the version box from version.make so the last saved version is offered
			// again.
			SetVersion();
		}
		#endregion

		#region [ビルドボタン]
		/// <summary>
		/// ビルドボタンがクリックされました。
		/// </summary>
		/// <param name="sender">イベントのソース</param>
		/// <param name="e">イベントデータ</param>
		private void buttonBuild_Click(object sender, System.EventArgs e) {
			stOption2 = "n";			//build
			CompilationExect();
		}
		#endregion

		#region [リビルドボタン]
		/// <summary>
		/// リビルドボタンがクリックされました。
		/// </summary>
		/// <param name="sender">イベントのソース</param>
		/// <param name="e">イベントデータ</param>
		private void buttonRebuild_Click(object sender, System.EventArgs e) {
			stOption2 = "r";			//rebuild
			CompilationExect();
		}
		#endregion

		#region [ビルドの実行処理]
		/// <summary>
		/// ビルドの実行処理を行います。
		/// </summary>
		/// <returns>出力ファイルが生成されれば true</returns>
		bool BuildExect() {
		
			Process proc = new Process();
			bool bResult = true;
			string stEditorPath = "";
			string stEditorName = "";
		
			//リンカスクリプトチェック//
			//１．使用するリンカスクリプトを選定
			MakeLinkMemoryItem();
			
			
			// stOption1 must be set here, before the build helpers run, because BatExe and
			// StartupSourceEdit read it. MakeLinkMemoryItem above reads the same radio button to
			// choose its memory block.
			if( radioButtonDebug.Checked ) {
				stOption1 = "d ";
				DebugBuildExect();
			} else {
				stOption1 = "r ";
				ReleaseBuildExect();
			}

			//エラーリストを表示//
			FileInfo fi = new FileInfo(DBMparentForm.stTargetPath + "err.txt");
			// A non-empty err.txt is opened in the editor named by stToolInfoArry[0] (directory)
			// and [1] (file name). If that file is absent, Notepad from the system directory is
			// used instead. The outer catch drops any failure from the first launch without a
			// message.
			if(fi.Exists && fi.Length != 0 ) {
				stEditorPath = DBMparentForm.stToolInfoArry[0].ToString();
				stEditorName = DBMparentForm.stToolInfoArry[1].ToString();
				try {
					fi = new FileInfo(stEditorPath + stEditorName);
					if( fi.Exists ) {
						proc = Process.Start( stEditorPath + stEditorName, (DBMparentForm.stTargetPath + "err.txt").Replace('\\', Path.DirectorySeparatorChar) );
						proc.EnableRaisingEvents = true;
					} else {
						try {
							proc = Process.Start( System.Environment.SystemDirectory + @"\" + "notepad.exe", DBMparentForm.stTargetPath + "err.txt" );
							proc.EnableRaisingEvents = true;
						} catch{
							MessageBox.Show(stEditorPath + stEditorName + "が起動出来ません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}

				} catch {
				}
			}

			//出力結果をチェック//
			fi = new FileInfo( DBMparentForm.stTargetPath  + DBMparentForm.stTargetFileName );
			// Success means that make ended with exit code 0 and the target output file exists.
			bResult = fi.Exists && (DBMparentForm.iCompilStatus == 1);
			// Both conditions are needed: BatExe sets status 1 only on exit code 0, and the output
			// file might survive from an earlier build.
			return bResult;
		}
		#endregion

		#region [モジュール部分のセクション名を取得する]
		/// <summary>
		/// モジュール部分のセクション名を取得する。
		/// </summary>
		/// <param name="sectionFile">セクションファイル名リスト</param>
		/// <param name="moduleFile">モジュールファイル名リスト</param>
		/// <returns>ROM化モジュール情報が有れば true</returns>
		bool GetSectionDefineFileNmae(
			ref ArrayList sectionFile,
			ref ArrayList moduleFile
		) {
			// Each line of __RomModule_.info becomes one entry in moduleFile. A missing file makes
			// the result false but still fills sectionFile.
			bool bResult = true;

			//ROM化されるモジュールのファイル名を取得する//
			FileInfo objFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__RomModule_.info");
			if(objFileInfo.Exists) {
				StreamReader sr = new StreamReader(DBMparentForm.stDebugPath + "__RomModule_.info", System.Text.Encoding.Default);
				while( sr.Peek() > -1) {
					moduleFile.Add(sr.ReadLine());
				}
				sr.Close();
			} else {
				bResult = false;
			}
			//挿入先セクションファイル//
			sectionFile.Add(DBMparentForm.stTargetPath + "RomLibrarySection.h");
			sectionFile.Add(DBMparentForm.stTargetPath + "ASMLibrarySection.inc");
			return bResult;
		}
		#endregion

		#region [セクションのアドレスを変更する]
		/// <summary>
		/// ROMの時の処理を配置アドレスの変更処理を行います。
		/// </summary>
		/// <param name="sectionFileName">セクションファイル名リスト</param>
		/// <param name="moduleFileName">モジュールファイル名リスト</param>
		void ReleaseSectionChange(
			ArrayList sectionFileName,
			ArrayList moduleFileName
		) {

			StreamReader sr;
			StreamWriter sw;
			FileInfo fi;

			string[] strTemp;
			string strLine = "";
			int i = 0;
			bool bROMlibrary = false;

			strLine = "";
			//セグメントチェック//
			for( i=0; i<sectionFileName.Count; i++) {
				sr = new StreamReader(sectionFileName[i].ToString(), System.Text.Encoding.Default);
				strLine = sr.ReadLine();
				sr.Close();
				if( strLine == C_Section_LIB_imm ) {
					sw = new StreamWriter(sectionFileName[0].ToString(), false, System.Text.Encoding.Default);
					sw.WriteLine( C_Section_P_imm );
					sw.Close();
					bROMlibrary = true;
				}
				if( strLine == ASM_Section_LIB_imm ) {
					sw = new StreamWriter(sectionFileName[1].ToString(), false, System.Text.Encoding.Default);
					sw.WriteLine( ASM_Section_P_imm );
					sw.Close();
					bROMlibrary = true;
				}
			}
			//消去要求が有ったときの処理//
			if( bROMlibrary ) {
				for( i=0; i<moduleFileName.Count; i++) {
					// A module line is split on ',' and then on '.', keeping everything before the
					// first dot of the second field. For example, "m,src\foo.c" deletes
					// "src\foo.lnkobj". FileInfo.Delete does nothing when the file is absent.
					strTemp = moduleFileName[i].ToString().Split(',');
					strTemp = strTemp[1].Split('.');
					fi = new FileInfo(strTemp[0] + ".lnkobj");
					fi.Delete();
				}
			}
			return;
		}
		#endregion

		#region [デバッグの時の処理]
		/// <summary>
		/// デバッグの時の処理を行います。
		/// </summary>
		/// <param name="sectionFileName">セクションファイル名リスト</param>
		/// <param name="moduleFileName">モジュールファイル名リスト</param>
		void DebugSectionChange(
			ArrayList sectionFileName,
			ArrayList moduleFileName
		) {
			StreamReader sr;
			StreamWriter sw;
			FileInfo fi;

			string[] strTemp;
			string strLine = "";
			int i = 0;
			uint uiSize = 0;
			bool bROMlibrary = false;
			string strFilePath = "";
			bool bBreak = false;

			//プロジェクトのリンカスクリプト(ツリーの config 項目。RX の一部の品名は品名と違うファイル名)//
			strFilePath = DBMparentForm.sourceTreeDirArray[0] + DBMparentForm.sourceTreeData[0,0];

			sr = new StreamReader(strFilePath, System.Text.Encoding.Default);
			while( sr.Peek() > -1) {
				strLine = sr.ReadLine();
				strLine = strLine.Replace('\t',' ');
				strLine = strLine.Trim();
				// Tabs become spaces and the line is trimmed, so indented "MEMORY {" lines still
				// match. The inner loop then reads raw lines until one contains "LibraryROM"
				// exactly once, or until end of file leaves strLine null.
				if( strLine.CompareTo("MEMORY {") == 0 ) {
					do {
						strLine = sr.ReadLine();
						if( strLine == null ) {
							break;
						}
						strTemp = Regex.Split(strLine, "LibraryROM");
					} while(strTemp.Length!= 2);
					//アドレスをサイズの取得//
					uiSize = 0;
					if( strLine != null ) {
						// Takes the first hex number after the first '=' and before the first ','.
						// For example, "LibraryROM : ORIGIN = 0x00010000, LENGTH = 0x1000" gives
						// 0x00010000. A value with no 'x' leaves uiSize at 0.
						strTemp = strLine.Split('=');
						strTemp = strTemp[1].Split(',');
						strTemp = strTemp[0].Split('x');
						if( strTemp.Length == 2 ) {
							uiSize = System.Convert.ToUInt32(strTemp[1], 16);
						}
					}
					// Zero or all-ones means the region can't be used. The method then falls back
					// to the release handling, which resets both files to the P variant.
					if(( uiSize == 0 ) || (uiSize == 0xFFFFFFFF)) {
						//挿入に出来ない場合、変更箇所を止める//
						ReleaseSectionChange(sectionFileName,moduleFileName);
					} else {
						// Writes the library variants to both section files, then deletes every
						// ROM module's .lnkobj so make rebuilds them under the new section.
						sw = new StreamWriter(sectionFileName[0].ToString(), false, System.Text.Encoding.Default);
						sw.WriteLine( C_Section_LIB_imm );
						sw.Close();
						sw = new StreamWriter(sectionFileName[1].ToString(), false, System.Text.Encoding.Default);
							sw.WriteLine( ASM_Section_LIB_imm );
						sw.Close();
						bROMlibrary = true;
						//消去要求が有ったときの処理//
						if( bROMlibrary ) {
							for( i=0; i<moduleFileName.Count; i++) {
								strTemp = moduleFileName[i].ToString().Split(',');
								strTemp = strTemp[1].Split('.');
								fi = new FileInfo(strTemp[0] + ".lnkobj");
								fi.Delete();
							}
						}
					}
					// Only the first MEMORY block is processed. A script without one leaves both
					// section files untouched.
					bBreak = true;
				}
				if( bBreak ) {
					break;
				}
			}
			sr.Close();
			return;
		}

		#endregion

		#region [コンパイルの処理]
		/// <summary>
		/// コンパイルの処理を行います。
		/// </summary>
		void CompilationExect() {
			bool bResult = true;
			ArrayList sectionArray = new ArrayList();
			ArrayList moduleArray = new ArrayList();

			// The status goes 3 on load, 2 while compiling, and 1 once make completes. It stays at
			// 2 if make fails or the output file is missing.
			DBMparentForm.iCompilStatus = 2;

			//make可能かをチェック//
			FileInfo fi = new FileInfo(DBMparentForm.stTargetPath + @"makefile");
			if(fi.Exists) {
				//デバッガの画面からソースファイル名を取得//
				DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();
				
				// False here means no ROM module list exists. The check below can still allow the
				// build when the library address is unset or release mode is chosen.
				bResult = GetSectionDefineFileNmae(ref sectionArray, ref moduleArray);

				//FLASHROM制御中止の場合の処理//
				DBMparentForm objdebug = (DBMparentForm)Application.OpenForms["DBMparentForm"];
				// GetLIBAddress refreshes uiLIB_Top_Address. When that value is all-ones, a
				// missing module list is tolerated.
				objdebug.GetLIBAddress();
				if( DBMparentForm.uiLIB_Top_Address == 0xFFFFFFFF) {
					//FlashROMソフトウェア取込が指定されていない//
					bResult = true;
				}
				//セクション名の変更要求が有るか//
				if(( bResult ) || (radioButtonDebug.Checked == false )) {
						//----リビルドする時----//
					bResult = true;
					// A rebuild deletes the .lnkobj and .lstobj of every recorded C or assembler
					// source and flags the RAM software info for update.
					if( stOption2 == "r") {

						//リビルドの時c_lnkobjファイルの削除する//
						this.DeleteLinkObj(DBMparentForm.RecordSourceNameArray);
						DBMparentForm.SourceUpdatastat = true;		//RAMソフト情報更新
					} else {

						//更新されたファイルをチェックする//
						CheckUpdateModule();

						// When no source changed, bResult turns false and the make is skipped
						// entirely. The else branch below still reports completion with status 1.
						if(DBMparentForm.SourceUpdatArray.Count != 0 ) {
							//関連先オブジェクトファイルの削除する//
							DeleteDependenceObject();
						} else {
							bResult = false;		//ファイル更新なし
						}
					
					}

					// The section files must be switched before BuildExect so that make compiles
					// against the updated defines.
					if( bResult ) {
						if( radioButtonDebug.Checked ) {
							DebugSectionChange(sectionArray,  moduleArray);
						} else {
							ReleaseSectionChange(sectionArray,  moduleArray);
						}
						
						// Listing regeneration and address-to-line lookup run only for debug
						// builds. SaveDependenceRelatedInfo then moves fresh .d files into
						// __Debug_, where the next incremental build's DeleteDependenceObject
						// reads them.
						if( BuildExect()) {		//make file の実行//
							if( radioButtonDebug.Checked ) {
								CopyNewObjectList();
								Addr2LineComponent objAddr2Line = new Addr2LineComponent();	//アドレスから行を検索するコンポーネント
								objAddr2Line.AddrToLineExe();
							}
							//依存先ファイル情報を保存する//
							SaveDependenceRelatedInfo();
							// BatExe already sets 1 on exit code 0. Setting it again here confirms
							// it after the output file check.
							DBMparentForm.iCompilStatus = 1;		//make処理完了
							((LoggingForm)Application.OpenForms["LoggingForm"]).LogView("コンパイル終了\r\n");
						} else {
							((LoggingForm)Application.OpenForms["LoggingForm"]).LogView("コンパイルエラー\r\n");
						}
					}else {
						//プログラムに変更がありません。
						DBMparentForm.iCompilStatus = 1;		//make処理完了
						// Reached when a plain build found no changed sources, so no make ran.
						LoggingForm objLog = (LoggingForm)Application.OpenForms["LoggingForm"];
						objLog.LogView("コンパイル終了\r\n");
					}
				} else {
					//検索せずに処理を終了する//
					System.Windows.Forms.MessageBox.Show("ROM化するモジュールファイルが指定されていません。","Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			} else {
				// Without a makefile nothing is modified. The form still closes below.
				System.Windows.Forms.MessageBox.Show("メイクファイルが有りません。","Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			
			//フォーム終了処理//
			this.Close();
			// The form is single-use: each run that returns normally closes and disposes it, so a
			// new instance is needed for the next build.
			this.Dispose();
		}
		#endregion

		
		#region [ソースファイルが更新されたかチェックする]
		/// <summary>
		/// ソースファイルが更新されたかチェックする
		/// </summary>
		void CheckUpdateModule() {
			string [] strSplit;
			FileInfo fileInfo;
			string strSourceName = "";
			string strSourceDate = "";
			string strLastWriteTime = "";

			//日付の記録が無い(未だビルドしていない)時は全ソースを更新されたものとする//
			if( DBMparentForm.RecordSourceDateArray.Count == 0 ) {
				DBMparentForm.SourceUpdatArray.AddRange(DBMparentForm.RecordSourceNameArray);
			}
			// Each record is "path,timestamp". The stored timestamp is compared as text with
			// LastWriteTime.ToString(), so any textual difference counts as a change. Records
			// whose file no longer exists are skipped.
			for(int i=0; i<DBMparentForm.RecordSourceDateArray.Count; i++ ) {
				strSplit = DBMparentForm.RecordSourceDateArray[i].ToString().Split(',');
				//ソースファイルの名前と日付//
				strSourceName = strSplit[0];
				strSourceDate = strSplit[1];
				//ソースファイルの最終更新日時を取得する//
				fileInfo = new FileInfo(strSourceName);
				if( fileInfo.Exists) {
					//ファイルの最終書き込み時刻を取得する//
					strLastWriteTime = fileInfo.LastWriteTime.ToString();

					//ファイルの最終書き込み時刻が違う//
					if( string.Compare(strSourceDate, strLastWriteTime) != 0 ) {
						//記録ファイル情報を更新する//
						DBMparentForm.SourceUpdatArray.Add(strSourceName);
					}
				}
			}
			return;
		}
		#endregion

		#region [依存先オブジェクトファイルの削除]
		/// <summary>
		/// 依存先オブジェクトファイルの削除処理を行います。
		/// </summary>
		void DeleteDependenceObject() {
			string [] strSplit;
			FileInfo fileInfo;
			ArrayList contentList = new ArrayList();//依存ファイルの中の内容
			int c=0,i=0;

			// Every *.d file under __Debug_ is read again for every changed source, so the work is
			// sources times dependency files. GetFiles throws if the directory is missing.
			string dependFilepath = DBMparentForm.stTargetPath + "__Debug_\\";
			string []dependenceFile = Directory.GetFiles(dependFilepath,"*.d",System.IO.SearchOption.AllDirectories);

			//依存関係のファイルを読み込む//
			for (i=0; i<DBMparentForm.SourceUpdatArray.Count; i++) {
				for( c=0; c<dependenceFile.Length; c++) {
					contentList.Clear();
					//依存関係ファイルを読む//
					StreamReader sr = new StreamReader(dependenceFile[c], System.Text.Encoding.Default);

					while( sr.Peek() > -1 ) {
						contentList.Add(sr.ReadLine());
					}
					sr.Close();
					//依存先オブジェクトファイルの削除処理
					DeleteContentObject(DBMparentForm.SourceUpdatArray[i].ToString(),contentList);
				}

				// make対象ソースファイルのlnkobj，lstファイル削除
				strSplit = DBMparentForm.SourceUpdatArray[i].ToString().Split('.');
				// The changed source's own objects are named by the text before its first dot, for
				// example "src\a.c" gives "src\a.lnkobj" and "src\a.lstobj".
				fileInfo = new FileInfo( strSplit[0] + ".lnkobj");
				if(fileInfo.Exists ) {
					fileInfo.Delete();
				}
				fileInfo = new FileInfo( strSplit[0] + ".lstobj");
				if(fileInfo.Exists ) {
					fileInfo.Delete();
				}
			}
			// Clearing here ensures the next CheckUpdateModule starts from an empty change list.
			DBMparentForm.SourceUpdatArray.Clear();
		}
		#endregion

		#region [依存先オブジェクトファイルの処理]
		/// <summary>
		/// 依存先オブジェクトファイルの内容から削除を行う
		/// </summary>
		/// <param name="UpdateFile">更新ソースファイル</param>
		/// <param name="contentArray">依存先ファイルの内容を行単位の</param>
		void DeleteContentObject(
			string UpdateFile,		
			ArrayList contentArray
		) {
			string [] strSplit;		//splitの結果受け取り
			FileInfo fileInfo;
			int i=0,c=0;
			string stMakePath="";
			// Both sides are lower-cased, so path comparison ignores case.
			UpdateFile = UpdateFile.ToLower();
			ArrayList pathList = new ArrayList();//依存ファイルの中の内容
			
			i = 0;
			//依存先ファイルからリンクオブジェクトファイル名取得する//
			for( i=0; i<contentArray.Count; i++) {
				// Dependency text is split on spaces, and empty tokens and lone "\" continuation
				// markers are dropped. Slashes become backslashes so the tokens can be matched
				// against Windows paths.
				strSplit = contentArray[i].ToString().Split(' ');
				for( c=0; c<strSplit.Length; c++) {
					if(strSplit[c] != "" && strSplit[c] != @"\") {
						//「/」を「\」に変える//
						strSplit[c] = strSplit[c].Replace('/','\\');
						pathList.Add(strSplit[c]);
					}
				}
			}

			c=2;
			// Matching starts at the third token, so the first two are never compared. For
			// "obj/a.o: src/a.c inc/b.h", only "inc\b.h" is tested. A match deletes stTargetPath +
			// "obj\a" + ".lnkobj" / ".lstobj".
			for( c=2; c<pathList.Count; c++) {
				stMakePath = DBMparentForm.stTargetPath + pathList[c];
				if( UpdateFile == stMakePath.ToLower() ) {
					strSplit = pathList[0].ToString().Split('.');
					strSplit[0] = DBMparentForm.stTargetPath + strSplit[0];
					////////////////////////////////////////////////////////////////
					//ソースファイルの依存関係のファイルを削除///
					fileInfo = new FileInfo( strSplit[0] + ".lnkobj");
					if( fileInfo.Exists ) {
						//依存先ファイルの削除//
						fileInfo.Delete();
						DBMparentForm.SourceUpdatastat = true;		//RAMソフト情報更新
					}
					fileInfo = new FileInfo( strSplit[0] + ".lstobj");

					// The first match ends the method whether or not the .lstobj exists, so at
					// most one target per dependency file is handled.
					if(!fileInfo.Exists ) {
						break;
					}
					//依存先ファイルの削除//
					fileInfo.Delete();
					DBMparentForm.SourceUpdatastat = true;		//RAMソフト情報更新
					return;
				}
			}
		}
		#endregion

		#region [依存関係情報を保存する]
		/// <summary>
		/// 依存関係情報を保存する
		/// </summary>
		void SaveDependenceRelatedInfo() {
			string [] strSplit;
			FileInfo fileInfo;
			int c = 0;
			string dependFilepath = DBMparentForm.stTargetPath + "__Debug_\\";
			string makesrcPath = "";

			//フォームに記録ソースファイル情報をを記憶する//
			DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();

			//依存先オブジェクトファイル名//
			for( c=0; c<DBMparentForm.RecordSourceNameArray.Count; c++) {
				// The .d file sits beside the source under the same stem before the first dot. It
				// is copied into __Debug_ by bare file name, overwriting any older copy, and the
				// original is then deleted.
				strSplit = DBMparentForm.RecordSourceNameArray[c].ToString().Split('.');
				strSplit[0] = strSplit[0] + ".d";
				fileInfo = new FileInfo( strSplit[0]);
				if( fileInfo.Exists) {
					makesrcPath = strSplit[0] ;
					strSplit = makesrcPath.Split('\\');
					fileInfo.CopyTo(dependFilepath + strSplit[strSplit.Length-1],true);//バックアップ
					fileInfo.Delete();
				}
			}
		}
		#endregion

		#region [リンクオブジェクトファイルの削除]
		/// <summary>
		/// 変更したソースに関連するリンクオブジェクトファイルの削除を行います。
		/// </summary>
		/// <param name="moduleFileName">モジュールファイル名リスト</param>
		void DeleteLinkObj(ArrayList moduleFileName) {
			string [] strSplit;
			FileInfo fileInfo;
			int i=0;
			for( i=0; i<moduleFileName.Count; i++) {
				strSplit = moduleFileName[i].ToString().Split('.');
				// The text between the first and second dot is taken as the extension, so each
				// name needs a dot. Only sources matching the C or assembler extension lose their
				// .lnkobj and .lstobj.
				if((DBMparentForm.stCExtension == strSplit[1]) ||
				    (DBMparentForm.stAExtension == strSplit[1])) {
					////////////////////////////////////////////////////////////////
					//ソースファイルに関連する.lnkobjファイルの削除///
					fileInfo = new FileInfo(strSplit[0] + ".lnkobj");
					fileInfo.Delete();
					fileInfo = new FileInfo( strSplit[0] + ".lstobj");
					fileInfo.Delete();
				}
			}
		}
		#endregion

		#region [コンパイルオプションの処理]
		/// <summary>
		/// コンパイルオプションの処理を行います。
		/// </summary>
		void DebugBuildExect() {
			
			// Debug and release run the same steps. The mode reaches the batch only through
			// stOption1.
			if(VersionSave()) {
				BatExe();
			}

			return;
		}
		#endregion



		#region [コンパイルオプションの処理(Release)]
		/// <summary>
		/// コンパイルオプションの処理を行います。
		/// </summary>
		void ReleaseBuildExect() {
			if(VersionSave()) {
				BatExe();
			}
			
			return;
		}
		#endregion

		#region [ユーザーバージョンの保存処理]
		/// <summary>
		/// ユーザーバージョンの保存処理を行います。
		/// </summary>
		/// <returns>保存に成功すれば true</returns>
		bool VersionSave() {

			bool bResult = true;

			//ユーザーバージョンを保存する//
			try {
				// Overwrites version.make with one line, for example "VERSION \t=\t1.02".
				// SetVersion reads back its last tab-separated field, "1.02".
				StreamWriter sw = new StreamWriter(DBMparentForm.stTargetPath + "version.make", false, System.Text.Encoding.Default);
				sw.WriteLine("VERSION \t=\t" + this.textBoxVersion.Text);
				sw.Close();
			} catch(Exception ex) {
				MessageBox.Show(ex.Message,"Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// On failure the batch is not started, and BuildExect then judges success by the
				// output file and the status.
				bResult = false;
			}

			return bResult;
		}
		#endregion

		#region [バッチ起動処理]
		/// <summary>
		/// バッチ起動処理を行います。
		/// </summary>
		void BatExe() {
			// StartupSourceEdit must run first so that crt0.s is commented or uncommented for the
			// chosen mode before make compiles it.
			try{
				//ソースファイルを編集する//
				StartupSourceEdit();

				//デバッグアドレスを記憶しているファイルを削除する//
				FileInfo fi = new FileInfo(DBMparentForm.stDebugPath + "__CFuncTopAddres_.info");
				// Removed before each build. FileInfo.Delete does nothing if the file is absent.
				fi.Delete();

				ProcessStartInfo psInfo = new ProcessStartInfo();
				psInfo.FileName = DBMparentForm.stTargetPath +  stBatFileName_imm;
				psInfo.Arguments = this.stOption1 + this.stOption2;
				Process proc = new Process();
				proc = Process.Start( psInfo );
				// Blocks the UI thread until the batch finishes, so the dialog does not respond
				// during a build.
				proc.WaitForExit();
				if(proc.ExitCode == 0){
					DBMparentForm.iCompilStatus = 1;		//make処理完了
				}

				//ソースファイルの日付を保存する//
				DBMparentForm.SaveSourceFileDate();

			} catch {
				// Any exception in the block shows this message, including a failure to launch the
				// batch.
				System.Windows.Forms.MessageBox.Show("スタートアップのソースファイルが有りません。[asm/crt0.s]","Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return;
		}
		#endregion

		#region [バージョンを指定する]
		/// <summary>
		/// バージョンを指定する
		/// </summary>
		void SetVersion() {
			string [] strTemp;
			int ver = 0;

			try {
				StreamReader sr = new StreamReader(DBMparentForm.stTargetPath + "version.make", System.Text.Encoding.Default);
				// An empty file makes ReadLine return null, and the resulting exception is
				// swallowed like a missing file. The text box then keeps its current text.
				strTemp = sr.ReadLine().Split('\t');
				sr.Close();
				ver = strTemp.Length - 1;
				this.textBoxVersion.Text = strTemp[ver];
			} catch {

			}

			
		}
		#endregion

		#region [リストファイルの生成]
		/// <summary>
		/// ビルドによって更新されたリストファイルを再生成をする。
		/// </summary>
		void CopyNewObjectList() {
			string [] strArray;
			string stFilePath = "";
			string stFileName = "";
			string stRecord = "";

			int i=0,c=0;
			int iDirCount = 0;
			int iFileMax = 0;
			string stCextension = "";
			bool bErrorMsg = false;

			DBMparentForm.GetSourceExtension();
			stCextension  = DBMparentForm.GetSourceCExtension();

			//ツリーの項目//
			iDirCount = DBMparentForm.sourceTreeDirArray.Length;
			// Length of a two-dimensional array is its total element count. Each row's loop in
			// practice ends at its first null or empty entry.
			iFileMax = DBMparentForm.sourceTreeData.Length;
			for( i=0; i<iDirCount; i++) {
				if(DBMparentForm.sourceTreeDirArray[i]==null) {
					break;
				}
				for( c=0; c<iFileMax; c++) {
					if(DBMparentForm.sourceTreeData[i,c]==null || DBMparentForm.sourceTreeData[i,c]=="") {
						break;
					}
					bErrorMsg = false;
					strArray = DBMparentForm.sourceTreeData[i,c].Split('.');
					//ソースファイルのみ実施する//
					strArray[1] = strArray[1].ToLower();
					if( strArray[1] == stCextension ) {
						//逆アセンブルリストのサーチパス//
						stFilePath = DBMparentForm.sourceTreeDirArray[i] + strArray[0] + ".lstobj";
						//ソースファイル名の抽出//
						strArray = strArray[0].Split('\\');
						strArray[0] = strArray[strArray.Length-1];
						//リストファイル名を作成する//
						stFileName = DBMparentForm.stDebugPath + strArray[0] + ".lis";

						//ファイルが壊れていないか調べる//
						StreamReader sr = new StreamReader(stFilePath,System.Text.Encoding.Default);
						stRecord = sr.ReadLine();
						sr.Close();

						//ファイルコピー//
						if( sr != null) {
							// A file whose first line equals this header is not copied. Any other
							// first line triggers the copy.
							if ( stRecord.CompareTo("; Debug Moniter Assembly List") != 0 ) {
								// The delete-and-copy is retried after each error message until it
								// succeeds, so the user must close whatever holds the .lis file.
								do {
									bErrorMsg = false;
									//コピー先が重複している場合は消去する//
									FileInfo fi = new FileInfo(stFileName);
									try {
										fi.Delete();
										fi = new FileInfo(stFilePath);
										fi.CopyTo(stFileName);
									} catch ( Exception e2 ) {
										//エラー表示//
										System.Windows.Forms.MessageBox.Show(e2.Message + "\nリストを閉じて下さい。","Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
										bErrorMsg = true;
									}
								} while(bErrorMsg);
							}
						}
					}
				}
			}
			return;
		}
		#endregion

		#region [スタートアップのソースコードを編集する]
		/// <summary>
		/// //スタートアップのソースコードを編集する//
		/// </summary>
		void StartupSourceEdit() {
			string [] strArray;
			string [] strArray2;
			ArrayList contentList = new ArrayList();//ソースファイルの中の内容
			string strComponents;
			int i = 0;

			//ソースファイルのsrcPath名//
			DBMparentForm.RecordSourceNameArray = DBMparentForm.MakeSourceFile();
			//ソースリストからcrt0.sを探す//
			for( i=0; i<DBMparentForm.RecordSourceNameArray.Count; i++) {
				strArray = DBMparentForm.RecordSourceNameArray[i].ToString().Split('\\');
				if(strArray[strArray.Length-1] == "crt0.s") {
					break;//crt0.s処理//
				}
			}
			//ソースファイルの読み込み//
			StreamReader sr = new StreamReader(DBMparentForm.RecordSourceNameArray[i].ToString(), System.Text.Encoding.Default);
			while( sr.Peek() > -1 ) {
				strComponents = sr.ReadLine();
				//コメントかどうか"#_Variable_Vectors"//
				strArray = System.Text.RegularExpressions.Regex.Split(strComponents, "#_Variable_Vectors");
				if(strArray.Length!=1 ){
					strArray2 = strArray[0].Split(';');
					if(strArray2[0] == "") {
						strComponents = strArray2[1]+ "#_Variable_Vectors" + strArray[1] ;
					}
					if(stOption1 == "d ") {
						strComponents = ";" + strComponents;
					}
				}
				contentList.Add(strComponents);
			}
			sr.Close();

			//出力先の編集後ソースファイルS//
			StreamWriter sw = new StreamWriter(DBMparentForm.RecordSourceNameArray[i].ToString(), false, System.Text.Encoding.Default);
			for( i=0; i<contentList.Count; i++) {
				sw.WriteLine(contentList[i].ToString());
			}
			sw.Close();
		}
		#endregion

		#region [ディファインファイルの作成]
		/// <summary>
		/// メモリ配置情報のディファインファイルを作成する//
		/// </summary>
		void MakeLinkMemoryItem() {
		
			string strSplit2 = "";
			ArrayList contentArr;


			int iStart = 0;
			int j = 0;
			ArrayList fileArr = new ArrayList();		//ファイルリスト

			stLinkerScript = DBMparentForm.stTargetPath + @"config\";

			//リンカスクリプトの検索//

			string []linkArray = Directory.GetFiles(stLinkerScript);
			foreach (string filePath in linkArray) {
				fileArr.Add(filePath);
			}

			for( j=0; j<fileArr.Count; j++) {
				// The extension test uses the file's own extension. If no file matches,
				// stLinkerScript stays the config directory path.
				if( Path.GetExtension(fileArr[j].ToString()) == ".lds") {
					stLinkerScript = fileArr[j].ToString();
					break;
				}
			}

			//リンカスクリプトを読込み使用するメモリ情報を作成する//
			contentArr = new ArrayList();
			StreamReader sr = new StreamReader(stLinkerScript, System.Text.Encoding.Default);
			while( sr.Peek() > -1 ) {
				strSplit2 = sr.ReadLine();
				contentArr.Add(strSplit2);
				// iStart points just past the last line that equals "MEMORY {" exactly, since
				// these lines are not trimmed.
				if(strSplit2 == "MEMORY {") {
					//メモリ使用個所を検出//
					iStart = contentArr.Count;
				}
			}
			sr.Close();

			if( radioButtonDebug.Checked ) {
				strSplit2 = "[DEBUG VERSION]";
			} else {
				strSplit2 = "[ROM VERSION]";
			}

			//使用するメモリ指定を検索//
			for( j=0; j<contentArr.Count; j++) {
				if( contentArr[j].ToString() == strSplit2 ) {
					//該当領域をメモリ指定へ書き込む//
					j++;
					do {
						//領域を上書き//
						contentArr[iStart] = contentArr[j];
						j++;
						iStart++;
					} while(contentArr[iStart].ToString() != "}");
					break;
				}
			}

			//ファイルを再作成する//
			FileInfo fi = new FileInfo(stLinkerScript);
			// The script is rewritten even when no marker was found, in which case its content is
			// unchanged.
			fi.Delete();
			StreamWriter sw = new StreamWriter(stLinkerScript, false, System.Text.Encoding.Default);
			for( j=0; j<contentArr.Count; j++) {
				sw.WriteLine(contentArr[j].ToString());
			}
			sw.Close();

			//デフォルトのスタックエリアに配置する//
			GetConfigStackSize();
			return;
		}
		#endregion

		#region [デフォルトのスタックエリアにデフォルトサイズ
		/// <summary>
		/// デフォルトのスタックエリアにデフォルトサイズを決定する
		/// </summary>
		void GetConfigStackSize() {
			string [] strSplit;
			string [] strSplit2 = {"",""};
			string strSplit3 = "";
			string strsize = "";
			string strSizeValue = "";
			int i = 0;
			int j = 0;
			int cnt = 0;
			ArrayList StackLine = new ArrayList();

			//コンフィグファイルを読み込む//
			StreamReader sr = new StreamReader(stLinkerScript, System.Text.Encoding.Default);
			while( sr.Peek() > -1 ) {
				StackLine.Add(sr.ReadLine());
			}
			sr.Close();

			//MEMORY{}の位置から検索//
			for( i=0; i<StackLine.Count; i++) {
				strSplit3 = StackLine[i].ToString();
				if( strSplit3 == "MEMORY {" ) {
					//userstackが有るか//
					j = i+1;
					for( ; j<StackLine.Count;j++) {
						strSplit3 = StackLine[j].ToString();
						// A line containing "userstack" or "intestack" is split at its commas. The
						// text before the first comma is split on "0x" into a prefix and a hex
						// address, and the size is taken after the '=' in the second field. The
						// rewritten line keeps only these two comma fields.
						strSplit = System.Text.RegularExpressions.Regex.Split(strSplit3,"userstack");
						if( strSplit.Length > 1 ) {
							//スタックのアドレスを更新する
							strSplit = strSplit3.Split(',');
							strSplit2 = System.Text.RegularExpressions.Regex.Split(strSplit[0],"0x");
							strsize = strSplit[1];
							strSplit = strSplit[1].Split('=');
							strSizeValue = strSplit[1].Trim();
							strSplit2[1] = MakeBottomStackAddress(strSplit2[1],strSizeValue);
							StackLine[j] = strSplit2[0] + "0x" + strSplit2[1] + "," + strsize;
							cnt++;
							// Any two stack lines end the search: i is pushed to the end to leave
							// both loops, and later stack lines stay as they are.
							if( cnt == 2 ) {
								i = StackLine.Count;
								break;
							}
							continue;
						}
						strSplit = System.Text.RegularExpressions.Regex.Split(strSplit3,"intestack");
						if( strSplit.Length > 1 ) {
							//スタックのアドレスを更新する
							strSplit = strSplit3.Split(',');
							strSplit2 = System.Text.RegularExpressions.Regex.Split(strSplit[0],"0x");
							strsize = strSplit[1];
							strSplit = strSplit[1].Split('=');
							strSizeValue = strSplit[1].Trim();
							strSplit2[1] = MakeBottomStackAddress(strSplit2[1],strSizeValue);
							StackLine[j] = strSplit2[0] + "0x" + strSplit2[1] + "," + strsize;
							cnt++;
							if( cnt == 2 ) {
								i = StackLine.Count;
								break;
							}
						}
					}
				}
			}

			//ファイルを再作成する//
			FileInfo fi = new FileInfo(this.stLinkerScript);
			// The file is rewritten even when no stack line matched.
			fi.Delete();
			StreamWriter sw = new StreamWriter(this.stLinkerScript, false, System.Text.Encoding.Default);
			for( i=0; i<StackLine.Count; i++) {
				sw.WriteLine(StackLine[i]);
			}
			sw.Close();
		}
		#endregion

		#region [デフォルトのスタックエリアにデフォルトサイズのトップアドレス
		/// <summary>
		/// デフォルトのスタックエリアにデフォルトサイズのトップアドレスを決定する
		/// </summary>
		/// <param name="strTopAddress">トップアドレス</param>
		/// <param name="strSize">サイズ</param>
		/// <returns>バトムアドレス</returns>
		string MakeBottomStackAddress(string strTopAddress, string strSize) {
		
			string [] strTemp;
			string	strEnd = "";
			int	iKVal = 1;
			string	strAddress;
			int	iTemp2= 0;
			int iConfigSize = 0;

			//アドレスがK単位の場合///
			
			strEnd = strSize.Substring(strSize.Length-1,1);
			if( strEnd == "K" || strEnd == "k" ) {
				strSize = strSize.Substring(0,strSize.Length-1);
				iKVal = 1024;
			} else {
				//0xが付いている場合は削除する//
				strTemp = Regex.Split(strSize, "0x");
				if(strTemp.Length!= 1 ) {
					strTemp[1] = strTemp[1].Trim();
					iTemp2 = System.Convert.ToInt32(strTemp[1],16);
					strSize = iTemp2.ToString();
				}
			}
			//計算式にコンフィグのサイズを検索する//
			iTemp2 = DBMparentForm.CalculateSymbolConfirm(strSize);

			
			//16進数に変換//
			iConfigSize = System.Convert.ToInt32(strTopAddress,16);
			// For example, a top of "00001000" with size "4K", where CalculateSymbolConfirm
			// returns 4, gives 0x1000 + 4 × 1024 = 0x2000. That is formatted as "2000" and passed
			// to AddStringForeZero with width 8.
			iConfigSize = iConfigSize + (iTemp2*iKVal);
			strAddress = iConfigSize.ToString("X");

			//とりあえず8桁フォーマットに↓変換//
			strAddress = DBMparentForm.AddStringForeZero(strAddress,8);
			return strAddress;
		}
		#endregion

		#region [Dispose 処理]
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing ) {
			// The designer container is disposed only on an explicit dispose, not from a
			// finalizer.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region [InitializeComponent 処理]
		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompilerForm));
			this.buttonBuild = new System.Windows.Forms.Button();
			this.labelVersion = new System.Windows.Forms.Label();
			this.textBoxVersion = new System.Windows.Forms.TextBox();
			this.radioButtonDebug = new System.Windows.Forms.RadioButton();
			this.radioButtonRelease = new System.Windows.Forms.RadioButton();
			this.buttonRebuild = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonBuild
			// 
			this.buttonBuild.Location = new System.Drawing.Point(31, 100);
			this.buttonBuild.Name = "buttonBuild";
			this.buttonBuild.Size = new System.Drawing.Size(77, 23);
			this.buttonBuild.TabIndex = 0;
			this.buttonBuild.Text = "ビルド";
			this.buttonBuild.UseVisualStyleBackColor = true;
			this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelVersion.Location = new System.Drawing.Point(42, 27);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(57, 13);
			this.labelVersion.TabIndex = 1;
			this.labelVersion.Text = "Version";
			// 
			// textBoxVersion
			// 
			this.textBoxVersion.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBoxVersion.Location = new System.Drawing.Point(101, 24);
			this.textBoxVersion.Name = "textBoxVersion";
			this.textBoxVersion.Size = new System.Drawing.Size(98, 20);
			this.textBoxVersion.TabIndex = 2;
			// 
			// radioButtonDebug
			// 
			this.radioButtonDebug.AutoSize = true;
			this.radioButtonDebug.Location = new System.Drawing.Point(43, 63);
			this.radioButtonDebug.Name = "radioButtonDebug";
			this.radioButtonDebug.Size = new System.Drawing.Size(55, 16);
			this.radioButtonDebug.TabIndex = 3;
			this.radioButtonDebug.TabStop = true;
			this.radioButtonDebug.Text = "Debug";
			this.radioButtonDebug.UseVisualStyleBackColor = true;
			// 
			// radioButtonRelease
			// 
			this.radioButtonRelease.AutoSize = true;
			this.radioButtonRelease.Location = new System.Drawing.Point(133, 63);
			this.radioButtonRelease.Name = "radioButtonRelease";
			this.radioButtonRelease.Size = new System.Drawing.Size(64, 16);
			this.radioButtonRelease.TabIndex = 4;
			this.radioButtonRelease.TabStop = true;
			this.radioButtonRelease.Text = "Release";
			this.radioButtonRelease.UseVisualStyleBackColor = true;
			// 
			// buttonRebuild
			// 
			this.buttonRebuild.Location = new System.Drawing.Point(132, 100);
			this.buttonRebuild.Name = "buttonRebuild";
			this.buttonRebuild.Size = new System.Drawing.Size(77, 23);
			this.buttonRebuild.TabIndex = 5;
			this.buttonRebuild.Text = "リビルド";
			this.buttonRebuild.UseVisualStyleBackColor = true;
			this.buttonRebuild.Click += new System.EventHandler(this.buttonRebuild_Click);
			// 
			// CompilerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(240, 147);
			this.Controls.Add(this.buttonRebuild);
			this.Controls.Add(this.radioButtonRelease);
			this.Controls.Add(this.radioButtonDebug);
			this.Controls.Add(this.textBoxVersion);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonBuild);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompilerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ビルド";
			this.Load += new System.EventHandler(this.CompilerForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
