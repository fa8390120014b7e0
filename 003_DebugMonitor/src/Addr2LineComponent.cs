/*
 * Builds the debugger's address and variable tables by running the toolchain's nm and addr2line on
 * the target file and on each module's .lnkobj file, then parsing C sources, assembler files and
 * .lis listings. AddrToLineExe runs the pipeline in a fixed order: symbol extraction,
 * address-to-line records, per-variable label records, then the struct keyword and struct sentence
 * files, all written as comma-separated text under DBMparentForm.stDebugPath. The stages hand work
 * to each other through instance fields, chiefly bssLabelInfoArray, textArrayData,
 * TypedefHashArray, defineArray and bss_label_index, whose record layouts change from stage to
 * stage. MergeBreakAddress and BssLabelConstDecision are separate later entry points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Management;
using System.Diagnostics;

namespace DebugMonitor
{
	/// <summary>
	///  ツール切替対応、Addr2LineComponent を行う Component クラスの概要説明です。
	///  GNU対応
	/// </summary>
	public class Addr2LineComponent : System.ComponentModel.Component
	{

		#region  置換文字列
		/// <summary>
		/// Option strings concatenated into tool command lines. " -e " names the executable for
		/// addr2line, and " -f " makes it print a function-name line before each file:line line,
		/// which addr2lineProcss relies on when it reads two output lines per address.
		/// </summary>
		public const string	stExeOpstion1		= " -e ";
		public const string	stExeOpstion2		= " -f ";
		/// <summary>
		/// Tool base names; ToolProcessStart puts the tool folder, and when needed the tool prefix,
		/// in front of them.
		/// </summary>
		public const string	stnmExeName_imm	= "rx-elf-nm.exe";
		public const string	stAddr2LineExeName_imm	= "rx-elf-addr2line.exe";
		/// <summary>
		/// Passed to nm in nmProcss and nmModuleProcss; with GNU nm, -a also lists debugger-only
		/// symbols.
		/// </summary>
		public const string	stExeOpstion		= " -a ";
		/// <summary>
		/// File names under the debug folder: the text symbol list written by addr2lineProcss and
		/// the sorted data/bss symbol list written by nmSectionParse.
		/// </summary>
		public const string	stSectionText_imm	= "__text_.nm";
		public const string	stSectionData_imm	= "__bss_data_.nm";
		public const string	stLocalLabelTop_imm= ".";
		public const string	stLocalLabel_imm	= ".LM";
		public const string	stVoid_imm			= "void";
		public const string	stDefine_imm		= "#define";
		public const string	stInclude_imm		= "#include";
		public const string	stSizeCommon_imm	= ".size";
		public const string	stStorageCommon_imm= ".comm";
		public const string	stStorageLocal_imm= ".local";
		public const string	stExtern_imm		= "extern";
		public const string	stStatic_imm		= "static";
		public const string	stConst_imm		= "const";
		public const string	stTypedef_imm		= "typedef";
		public const string	stVolatile_imm		= "volatile";
		private const string	strSectionKeyWord_imm	= ".section";
		private const string	strGlobalKeyWord_imm	= ".global";
		private const string	strDataKeyWord_imm	= ".data";
		private const string	strBssKeyWord_imm		= ".bss";
		private const string	strbyteKeyWord_imm	= "byte";
		private const string	strwordKeyWord_imm	= "word";
		private const string	strlongKeyWord_imm	= "long";
		private const string	strcharKeyWord_imm	= "ascii";
		private const string	strcommKeyWord_imm	= "comm";
		private const string	strincludeKeyWord_imm	= ".include";
		/// <summary>
		/// Codes that IsSectionKeyWord returns for the directive on an assembler line and that
		/// MakeSectionData switches on; the literal numbers used in those methods must stay equal
		/// to these.
		/// </summary>
		private const int		ibyteKeyWord_imm		= 0;
		private const int		iwordKeyWord_imm		= 1;
		private const int		ilongKeyWord_imm		= 2;
		private const int		iasciKeyWord_imm		= 3;
		private const int		icommKeyWord_imm		= 4;
		/// <summary>
		/// Prefixes matched at the start of a cleaned line in ConditionStringCountCheck to pair
		/// conditional blocks.
		/// </summary>
		private const string	ifdef_Condition_imm	= "#ifdef";
		private const string	endif_Condition_imm	= "#endif";
		#endregion

		#region データメンバ
		/// <summary>
		/// Cursor into bssLabelInfoArray shared by EditLabelAddress, OutModuleLabel,
		/// MakeLabelDefineLine and GetStorageClass. The last two read and overwrite the record at
		/// this index instead of taking it as an argument, so it must point at the label being
		/// processed.
		/// </summary>
		private int		bss_label_index;
		private int		label_count;
		/// <summary>
		/// Byte-size strings indexed by type number. MakeUserAreaLabel sizes it to the type table,
		/// and GetElementByte(string, string) fills it from .comm operands.
		/// </summary>
		private string[]	stElementByte;
		private bool		bCommtNextFlag;
		/// <summary>
		/// Line counter for the file that GetTypedefInfo is parsing. It is reset to 0 for each
		/// file, advanced where TypedeRecode and GetMemberData read extra lines, and stored as the
		/// line field of RealEntityArray records.
		/// </summary>
		private int		iSourceLineCount;
		/// <summary>
		/// Token array and read position shared by the recursive-descent evaluator;
		/// EvaluationFourOperat sets both before expression() starts.
		/// </summary>
		private string[]	strToken;
		private int		iTokenPos;
		/// <summary>
		/// Limits the missing-type message in MakeLabelDefineLine to one per MakeUserAreaLabel run.
		/// </summary>
		private bool		bTypeErrMss;
		/// <summary>
		/// Set by TypedeRecode when a file holds a typedef or a braced definition, and reset for
		/// each file in MakeUserAreaLabel; only files that set it are rescanned by
		/// SaveStructureDefineSentence.
		/// </summary>
		private bool		structFlag;
		private System.ComponentModel.IContainer components;
		System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();

		/// <summary>
		/// Holds the "address,letter,name" text-symbol lines from nmSectionParse. GetAbsUserLabel
		/// later reuses it as a sorted "name,address" list of target data symbols, from which
		/// RelativToAbs_Label removes entries as they are matched.
		/// </summary>
		ArrayList	textArrayData		= new ArrayList();		//ラベルアドレス検出情報配列
		/// <summary>
		/// addr2line records "address,kind,address,label,source,line,c|a,macro" built by
		/// addr2lineProcss.
		/// </summary>
		ArrayList	texta2lArrayData	= new ArrayList();		//ラベルアドレス検出情報配列
		/// <summary>
		/// Main label list, whose layout grows by stage. It starts as "address,letter,name" from
		/// nmSectionParse, becomes "name,letter,address,file,path" per module and
		/// "address,letter,name,file,path" after RelativToAbs_Label. For C modules, line, type
		/// number and type key are appended next, then storage class, size and element width, and
		/// finally the array text.
		/// </summary>
		ArrayList	bssLabelInfoArray	= new ArrayList();		//配列情報配列
		ArrayList	moduleArray			= new ArrayList();		//モジュールリスト

		/// データタイプ情報String
		public string[] stSingned_imm		= {"unsigned",							//0
													   "signed"			};			//1

		/// <summary>
		/// Maps a type or alias name to a type-number string or, for braced definitions, to a
		/// comma-joined token list in which type names have become numbers.
		/// </summary>
		Hashtable TypedefHashArray	= new Hashtable();	//typedefソート テーブル配列
		/// <summary>
		/// "NN,name" strings built by SetBaseTypedef with two-digit type numbers, so sorting puts
		/// entry k at index k.
		/// </summary>
		ArrayList BaseTypeHashArray	= new ArrayList();	//typedefソート用 配列

		/// <summary>
		/// Records "_name,file,path,line,d,last" from MemberRecode for declarations that carry a
		/// variable name or are static or const; MakeLabelDefineLine searches them when a type
		/// lookup fails.
		/// </summary>
		ArrayList	RealEntityArray	= new ArrayList();		//実態有り配列
		ArrayList	AutoEntityArray	= new ArrayList();		//実態無し配列

		/// <summary>
		/// Parallel snapshots of TypedefHashArray keys and values. Hashtable enumerates Keys and
		/// Values in the same order, so index i of each belongs to one entry. MemberTypeReplace
		/// reads them, so ChangeTypedefWord refreshes them first.
		/// </summary>
		ArrayList	keyArray				= new ArrayList();
		ArrayList	valueArray			= new ArrayList();
		/// <summary>
		/// Either "0" or "1". The assembler branch of GetStorageClass sets it before scanning, and
		/// MakeSectionData writes it into the .comm record it builds.
		/// </summary>
		string		storageClass		= "";
		/// <summary>
		/// Project source paths from DBMparentForm.MakeSourceFile, refreshed by MakeUserAreaLabel
		/// and BssLabelConstDecision.
		/// </summary>
		ArrayList	sourceArray		= new ArrayList();			//プロジェクト配下ファイルリスト格納用

		/// <summary>
		/// Macro and absolute-symbol values keyed by name, stored as tab-joined tokens.
		/// SearchAsmFile and ReadDefine fill it, and SearchDefine reads it.
		/// </summary>
		Hashtable	defineArray		= new Hashtable();		//定定義式配列
		/// <summary>
		/// Unresolved bracket tokens as "E|M,labelIndex,tokenIndex,name"; BssLabelConstDecision
		/// retries the "M" entries after DefineReconvert.
		/// </summary>
		ArrayList	notFindArray		= new ArrayList();		//未定義定義リスト格納用

		/// <summary>
		/// Raw source lines of definitions collected by SaveStructureDefineSentence;
		/// SaveStructureSentenceArray substitutes base type names into them and writes them out.
		/// </summary>
		ArrayList StructureSentenceArray	= new ArrayList();		//構造体表現配列
		#endregion


		#region "///コンストラクタ"
		public Addr2LineComponent()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adding the component to the container lets the container's Dispose also dispose this
		/// component.
		/// </summary>
		public Addr2LineComponent(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		#endregion

		#region "外部処理"

		/// <summary>
		/// アドレスとラベルの関連付け処理のmain
		/// </summary>
		public void AddrToLineExe()
		{
			//__Usertext_.nm生成
			ExtractAddressLabel();
			//**.a2l,__bss_label_.a2l生成
			MakeUserAreaLabel();
			//__StructKeyWord.txt出力
			SaveStructKeyWord();
			//__StructureSentence.txt出力
			SaveStructureSentenceArray();
		}

        /// <summary>
        /// 構造体を表現する文字列(typedef ～ 変数名;)を持ったファイルを出力
		/// 構造体のデファイン文解析へシフト。
        /// </summary>
		private void SaveStructureSentenceArray()
		{
            int j = 0;
			int k, l, m;
			String aString;
			String[] stFormat, stTypeFormat, stElement;
		
			// Fresh snapshots of TypedefHashArray, which ChangeTypedefWord has rebuilt since the
			// last snapshot was taken.
			keyArray	= new ArrayList();
			valueArray	= new ArrayList();

			foreach (String key in TypedefHashArray.Keys)
			{
				keyArray.Add(key);
			}
			foreach (String value in TypedefHashArray.Values)
			{
				valueArray.Add(value);
			}
			// Sorting the zero-padded "NN,name" strings puts the name of type number k at index k,
			// so stTypeFormat[m] below is the name for type number m; for example, "03,<name>"
			// lands at k 3.
			BaseTypeHashArray.Sort();
			stFormat		= new String[BaseTypeHashArray.Count];
			stTypeFormat = new String[BaseTypeHashArray.Count];
			for (k = 0; k < BaseTypeHashArray.Count; k++)
			{
				aString			= BaseTypeHashArray[k].ToString();
				stElement		= aString.Split(',');
				stFormat[k]		= stElement[0];
				stTypeFormat[k]	= stElement[1];
			}

			for (j = 0; j < StructureSentenceArray.Count; j++)
			{
				stElement = LineDecomposesToken(StructureSentenceArray[j].ToString());

				// Blanks the token just before the last ";", normally the declared name, so that
				// token never triggers a substitution. The loop stops above index 0, and a
				// sentence without ";" is left whole.
				k = stElement.Length - 1;
				for (; 0 < k; k--)
				{
					if (stElement[k] == ";")
					{
						stElement[k - 1] = "";
						break;
					}
				}
				for (k = 0; k < stElement.Length; k++)
				{
					// For each token equal to a TypedefHashArray key, the key text is replaced
					// throughout the sentence by the name of its base type.
					for (l = 0; l < keyArray.Count; l++)
					{
						if (stElement[k] == keyArray[l].ToString())
						{
							try
							{
								// Only numeric values refer to base types. A member-list value
								// makes short.Parse throw, and a number past the table makes the
								// array index throw; both are swallowed and the sentence stays as
								// it is. Replace works on substrings, so every occurrence of the
								// key text changes, including inside longer words.
								m = short.Parse(valueArray[l].ToString());
								StructureSentenceArray[j] = StructureSentenceArray[j].ToString().Replace(keyArray[l].ToString(), stTypeFormat[m]);
							}
							catch
							{
							}
						}
					}
				}
			}

			// The file is written only when at least one sentence was collected; otherwise any
			// file from an earlier run is left in place.
			if (StructureSentenceArray.Count != 0)
			{
				StreamWriter write = new StreamWriter(DBMparentForm.stDebugPath + "__StructureSentence.txt", false, System.Text.Encoding.Default);
				for (k = 0; k < StructureSentenceArray.Count; k++)
				{
					write.WriteLine(StructureSentenceArray[k].ToString());
				}
				write.Close();
			}
		}

		/// <summary>
		/// 構造体から実態がない(タグ名がない)のキーワードデータを抽出
		/// デコンパイル解析用
		/// </summary>
		private void SaveStructKeyWord()
		{
			// Writes every TypedefHashArray entry as "key<TAB>value", including the base type
			// names that SetBaseTypedef registered, overwriting any earlier file.
			keyArray = new ArrayList();
			valueArray = new ArrayList();

			foreach (String key in TypedefHashArray.Keys)
			{
				keyArray.Add(key);
			}
			foreach (String value in TypedefHashArray.Values)
			{
				valueArray.Add(value);
			}
			//構造体のキーワード出力
			StreamWriter write = new StreamWriter(DBMparentForm.stDebugPath + "__StructKeyWord.txt", false, System.Text.Encoding.Default);
			for (int k = 0; k < keyArray.Count; k++)
			{
				write.WriteLine(keyArray[k].ToString() + "\t" + valueArray[k].ToString());
			}
			write.Close();
		}

		/// <summary>
		/// アドレス検出処理
		/// </summary>
		private void ExtractAddressLabel()
		{
			//読取パターン作成
			DBMparentForm.GetSourceExtension();
			//記録ファイルが既に有れば一度削除
			FileDeleteProcessing();
			//ターゲットオブジェクトファイル(.x)を検査                 
			nmProcss();
			//ラベルアドレス関係を検出
			nmSectionParse();
		}

		/// <summary>
		/// 関連付け処理のファイル削除
		/// </summary>
		private void FileDeleteProcessing()
		{
			// Each removal has its own try, so one locked or inaccessible file does not stop the
			// rest; FileInfo.Delete does nothing when the file is absent. Clearing these outputs
			// first keeps tables from an earlier run out of this run's results.
			FileInfo chkFileInfo;

			//全ラベル検出ファイル
			try
			{
				chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__usertext_.cnt");
				chkFileInfo.Delete();
			}
			catch
			{
			}
			//全ラベル検出ファイル
			try
			{
				chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__allsect_.nm");
				chkFileInfo.Delete();
			}
			catch
			{
			}
			//ユーザーエリア検出ファイル
			try
			{
				chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__Usertext_.nm");
				chkFileInfo.Delete();
			}
			catch
			{
			}
			try
			{
				chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__usertext_.a2l");
				chkFileInfo.Delete();
			}
			catch
			{
			}
			try
			{
				chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__bss_label.cnt");
				chkFileInfo.Delete();
			}
			catch
			{
			}
			try
			{
				chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__bss_label_.a2l");
				chkFileInfo.Delete();
			}
			catch
			{
			}
		}

		/// <summary>
		/// nm Option外部プロセス呼び出し。nm結果を出力
		/// </summary>
		private void nmProcss()
		{
			FileInfo chkFileInfo;
			string stExeOption	= "";
			string stData		= "";

			// The path is quoted so a target path containing spaces stays one argument.
			stExeOption = Addr2LineComponent.stExeOpstion + "\"" + DBMparentForm.stTargetPath  + DBMparentForm.stTargetFileName + "\"";
			chkFileInfo = new FileInfo(DBMparentForm.stTargetPath  + DBMparentForm.stTargetFileName);
			// When the target file is missing, only a message box is shown and no __allsect_.nm is
			// written.
			if (chkFileInfo.Exists)
			{
				//nm 外部呼出
				Process Proc = ToolProcessStart(Addr2LineComponent.stnmExeName_imm, stExeOption);
				Proc.EnableRaisingEvents = false;
				//保存用ファイルを作り、そこへコンバート用ツールから出力された結果を書き込んでいく
				StreamWriter OutputFile = new StreamWriter(DBMparentForm.stDebugPath + "__allsect_.nm", false, System.Text.Encoding.Default);

				// Reads nm's entire standard output before writing it to the file.
				stData = Proc.StandardOutput.ReadToEnd();
				// Turns each "address type name" line into "address,type,name", the layout that
				// nmSectionParse and SearchAsmFile split on. A line that nm prints with leading
				// spaces instead of an address gains leading empty fields.
				stData = stData.Replace(" ", ",");

				OutputFile.Write(stData);
				OutputFile.Close();
			}
			else
			{
                System.Windows.Forms.DialogResult dr1 = MessageBox.Show(DBMparentForm.stTargetPath  + DBMparentForm.stTargetFileName + "ツール設定の確認をして下さい。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		

		/// <summary>
		/// ツール(stExeName)の外部プロセス起動。標準出力をリダイレクト
		/// </summary>
		private Process ToolProcessStart(string stExeName, string stExeOption)
		{
			string[] stElement;
			string stFileName	= "";
			// Entry 6 of DBMparentForm.stToolInfoArry is split on '-' and needs a second field.
			// For example, "xx-elf-" gives {"xx","elf",""} and selects the first branch, while a
			// value with no '-' makes stElement[1] throw IndexOutOfRangeException.
			string stToolPrefix = DBMparentForm.stToolInfoArry[6].ToString();

			// If the second '-'-separated field of tool entry 6 is "elf", the tool is taken from the
			// folder in entry 4 under its own name; otherwise entry 6 is put in front of the name.
			stElement = stToolPrefix.Split('-');
			//windows用
			if (stElement[1] == "elf")
			{
				stFileName = DBMparentForm.stToolInfoArry[4].ToString() + stExeName;
			}
			//Linux用
			else
			{
				stFileName = DBMparentForm.stToolInfoArry[4].ToString() + DBMparentForm.stToolInfoArry[6].ToString() + stExeName;
			}
			// Output is redirected without a shell or a window, so callers must read
			// StandardOutput. The returned process is not waited for here.
			System.Diagnostics.ProcessStartInfo ProcessInfo = new System.Diagnostics.ProcessStartInfo();
			ProcessInfo.FileName = stFileName;
			ProcessInfo.CreateNoWindow = true;
			ProcessInfo.UseShellExecute = false;
			ProcessInfo.RedirectStandardOutput = true;
			ProcessInfo.Arguments = stExeOption;
			ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
			return Process.Start(ProcessInfo);
		}

		/// <summary>
		/// nmプロシージャの実行結果 {__allsect_.nm}を検査して
		/// 結果作成ファイル {__usertext_.cnt}{__Usertext_.nm}{__text_.nm}{__bss_data_.nm}
		/// ファイルはサイズゼロでも出力するように
		/// </summary>
		private void nmSectionParse()
		{
			string[] stElement;
			string stSEctionBuffer	= "";
			int iUserCount			= 0;
			string stbuf			= "";
			int iType				= 0;
			int iArrayCount			= 0;

			int iAsdsLength			= DBMparentForm.iAddressLength;
			// Both lists are rebuilt from the nm output for the whole target, discarding earlier
			// contents.
			textArrayData			= new ArrayList();
			bssLabelInfoArray		= new ArrayList();
				StreamReader rdSection = new StreamReader(DBMparentForm.stDebugPath+"__allsect_.nm", System.Text.Encoding.Default);
				while(rdSection.Peek() > -1)
				{
					stSEctionBuffer = rdSection.ReadLine();
					stElement = stSEctionBuffer.ToString().Split(',');
					// Field 1 is nm's type letter. Absolute (a/A), unknown (?) and N/n symbols are
					// skipped. Data and bss letters go to bssLabelInfoArray and text letters to
					// textArrayData. Any other letter, including the empty field of an undefined
					// symbol, matches no case and is ignored.
					switch(stElement[1])
					{
						case "a":
							continue;
						case "A":
							continue;
						case "?":
							continue;
						case "B":
						case "b":
						case "D":
						case "d":

							// A record is kept only when it has a name field.
							if(stElement[2]!="" && stElement[2]!=null)
							{
								bssLabelInfoArray.Add(stSEctionBuffer);
							}
							break;
						case "N":
						case "n":
							continue;
						case "T":
						case "t":

							if(stElement[2]!="" && stElement[2]!=null)
							{
								textArrayData.Add(stSEctionBuffer);
							}
							break;
					}
				}
				rdSection.Close();
				// nm pads addresses to a fixed width, so sorting the lines as strings orders them
				// by address.
				bssLabelInfoArray.Sort();
				iArrayCount				= bssLabelInfoArray.Count;
				// The data list file is written even when the list is empty.
				StreamWriter wrtUserArea1	= new StreamWriter(DBMparentForm.stDebugPath+stSectionData_imm, false, System.Text.Encoding.Default);
				for(iUserCount=0;iUserCount<iArrayCount;iUserCount++)
				{
					wrtUserArea1.WriteLine(bssLabelInfoArray[iUserCount].ToString());
				}
				wrtUserArea1.Close();
				textArrayData.Sort();
				iArrayCount = textArrayData.Count;
				StreamWriter rdUserArea		= new StreamWriter(DBMparentForm.stDebugPath + "__Usertext_.nm", false, System.Text.Encoding.Default);
				iArrayCount = textArrayData.Count;
				for(iUserCount=0;iUserCount<iArrayCount;iUserCount++)
				{
					stbuf = textArrayData[iUserCount].ToString();
					stElement = stbuf.Split(',');
					if(stbuf != "")
					{
						rdUserArea.WriteLine(stbuf);
					}
				}
				rdUserArea.Close();
				//テキストアドレスとソース行の関連付け
				addr2lineProcss();
		}

		/// <summary>
		/// addr2line Option外部プロセス呼び出し。テキストシンボル {__text_.nm} のアドレスとソース行を関連付け
		/// 結果作成ファイル {__usertext_.a2l}{__usertext_.cnt}
		/// 1行: アドレス,種別(C関数ラベル Ct・他 t),アドレス,関数ラベル,ソースパス,行,c/a,マクロ番号(C行 99)
		/// </summary>
		private void addr2lineProcss()
		{
			string[] stElement;
			string[] stLineArray;
			string[] stLocation;
			string stFileName	= "";
			string stAddress	= "";
			string stSource		= "";
			string stType		= "";
			string stRecord		= "";
			string stData		= "";
			int iIndex			= 0;
			int iSource			= 0;
			// Project source paths used to map the file names that addr2line reports back to full
			// paths.
			ArrayList sourceList = DBMparentForm.MakeSourceFile();

			//アドレス変換対象のテキストシンボル
			StreamWriter wrtText = new StreamWriter(DBMparentForm.stDebugPath + stSectionText_imm, false, System.Text.Encoding.Default);
			// Writes the text symbol list and builds one space-separated address list from field 0
			// of each entry, so a single addr2line run covers all symbols. For example, entries
			// "00001000,T,_main" and "00001010,t,.LM2" give " 00001000 00001010".
			for(iIndex=0;iIndex<textArrayData.Count;iIndex++)
			{
				wrtText.WriteLine(textArrayData[iIndex].ToString());
				stAddress = stAddress + " " + textArrayData[iIndex].ToString().Split(',')[0];
			}
			wrtText.Close();

			texta2lArrayData = new ArrayList();
			// With no text symbols, addr2line is not run, but the .a2l file and the .cnt file
			// (count 0) are still written.
			if(textArrayData.Count != 0)
			{
				Process Proc = ToolProcessStart(Addr2LineComponent.stAddr2LineExeName_imm, Addr2LineComponent.stExeOpstion1 + "\"" + DBMparentForm.stTargetPath + DBMparentForm.stTargetFileName + "\"" + Addr2LineComponent.stExeOpstion2 + stAddress);
				// Output is read to the end before waiting, so the child process cannot block on a
				// full pipe.
				stData = Proc.StandardOutput.ReadToEnd();
				Proc.WaitForExit();
				//アドレス毎に 関数名・ファイル名:行 の２行
				stLineArray = stData.Replace("\r", "").Split('\n');
				for(iIndex=0;iIndex<textArrayData.Count && iIndex*2+1<stLineArray.Length;iIndex++)
				{
					stElement = textArrayData[iIndex].ToString().Split(',');
					stLocation = stLineArray[iIndex*2+1].Split(':');
					if(stLocation.Length < 2 || stLocation[stLocation.Length-1] == "0")
					{
						continue;
					}
					//ファイル名からプロジェクトのソースを探す
					stSource = stLocation[0].Replace('/', '\\');
					stSource = stSource.Substring(stSource.LastIndexOf('\\') + 1).ToLower();
					for(iSource=0;iSource<sourceList.Count;iSource++)
					{
						stFileName = sourceList[iSource].ToString();
						if(stFileName.Substring(stFileName.LastIndexOf('\\') + 1).ToLower() == stSource)
						{
							break;
						}
					}
					if(iSource == sourceList.Count)
					{
						continue;
					}
					// The extension of the matched project file decides between a C record and an
					// assembler record.
					stType = stFileName.Substring(stFileName.LastIndexOf('.') + 1).ToLower();
					if(stType == DBMparentForm.stCExtension)
					{
						//C関数の先頭ラベル、C行(マクロ番号99: コンパイラの行ラベル .LM の位置。関数の先頭行は関数ラベルのみ)
						if(stElement[2] == "_" + stLineArray[iIndex*2])
						{
							stRecord = stElement[0] + ",Ct," + stElement[0] + "," + stElement[2] + "," + stFileName + "," + stLocation[stLocation.Length-1] + ",c,0";
						}
						else if(!stElement[2].StartsWith(".LM") || textArrayData.Contains(stElement[0] + ",T,_" + stLineArray[iIndex*2]) || textArrayData.Contains(stElement[0] + ",t,_" + stLineArray[iIndex*2]))
						{
							continue;
						}
						else
						{
							// The line label is recorded under "_" plus the enclosing function
							// name with macro 99, the marker that CompilInsertNOPBreakRevision
							// looks for.
							stRecord = stElement[0] + ",t," + stElement[0] + ",_" + stLineArray[iIndex*2] + "," + stFileName + "," + stLocation[stLocation.Length-1] + ",c,99";
						}
					}
					else
					{
						// Assembler sources keep their own symbol name with kind "t", "a" and
						// macro 0.
						stRecord = stElement[0] + ",t," + stElement[0] + "," + stElement[2] + "," + stFileName + "," + stLocation[stLocation.Length-1] + ",a,0";
					}
					// Identical records are stored only once.
					if(!texta2lArrayData.Contains(stRecord))
					{
						texta2lArrayData.Add(stRecord);
					}
				}
			}
			// The address is the first field, so sorting puts the records in address order. The
			// .cnt file holds only the record count.
			texta2lArrayData.Sort();
			StreamWriter wrtA2L = new StreamWriter(DBMparentForm.stDebugPath + "__usertext_.a2l", false, System.Text.Encoding.Default);
			for(iIndex=0;iIndex<texta2lArrayData.Count;iIndex++)
			{
				wrtA2L.WriteLine(texta2lArrayData[iIndex].ToString());
			}
			wrtA2L.Close();
			wrtA2L = new StreamWriter(DBMparentForm.stDebugPath + "__usertext_.cnt", false, System.Text.Encoding.Default);
			wrtA2L.Write(texta2lArrayData.Count);
			wrtA2L.Close();
		}

		/// <summary>
		/// ユーザー定義名のアドレスを持つラベルを作る
		/// (ターゲットオブジェクトファイル(.x) → モジュール解析(.obj) 
		/// →ソースファイル解析(.c)→定義情報取得(typedef)
		/// →ターゲットオブジェクトファイル(.x)書き出し)
		/// </summary>
		private void MakeUserAreaLabel()
		{

			int			iIndex	= 0;
			bool		bFlag	= true;
			// Reset for each run so the missing-type message can appear once in this run.
			bTypeErrMss				= false;
			// One slot per entry of DBMparentForm.stTypedefType_imm, indexed by type number.
			stElementByte			= new String[DBMparentForm.stTypedefType_imm.Length];
			DBMparentForm.GetSourceExtension();

			// ========================================================
			// モジュールラベルファイルの作成
			// ========================================================
			MakeModuleLabelInit();
			sourceArray = DBMparentForm.MakeSourceFile();


			// Each source is parsed for typedef and braced definitions. A missing file makes
			// GetTypedefInfo return false, which ends this loop and skips every later stage, so no
			// __bss_label_.a2l is written.
			for (iIndex = 0; iIndex < sourceArray.Count; iIndex++)
			{
				//構造体の実態(構造体名)の有無判定用
				structFlag = false;

				//typedef解析
				bFlag = GetTypedefInfo(sourceArray[iIndex].ToString());
				if (!bFlag)
				{
					break;
				}
				// Only files that set structFlag are rescanned for raw definition text.
				if (structFlag)
				{//実態のない構造体を収集する
					SaveStructureDefineSentence(sourceArray[iIndex].ToString(), ref StructureSentenceArray);
				}
			}
			// ========================================================
			// typedefワード名の差し替え判定
			// ========================================================
			if (bFlag)
			{
				// The order matters. ChangeTypedefWord resolves alias chains before
				// EditModuleLabel looks types up. ChangeAsmDefine fills defineArray and turns
				// fields 9 and 10 into numbers before GetArrangement divides them. OutModuleLabel
				// writes the final records.
				ChangeTypedefWord();
				// ========================================================
				// ラベルA2Lのラベル名と変数名編集処理
				// ========================================================
				EditModuleLabel();
				// ========================================================
				// Defineを含む定数式変換処理
				// ========================================================
				bFlag = ChangeAsmDefine();
				// A failed constant conversion leaves the label file unwritten.
				if (bFlag)
				{
					// ========================================================
					// 配列処理
					// ========================================================
					GetArrangement();
					// ========================================================
					// モジュールラベルの登録(__bss_label_.a2l)
					// ========================================================
					OutModuleLabel();
				}
			}
		}

		/// <summary>
		/// 実態のない構造体を収集する(抽出キー：typedefからその構造体の定義文)
		/// </summary>
		/// <param name="stFileNmae">解析対象ファイル名 FullPath</param>
		/// <param name="SentenceArray">更新文字列配列</param>
		private void SaveStructureDefineSentence(string stFileNmae, ref ArrayList SentenceArray)
		{
			// iBraceCount is shared by every definition in the file and is carried between the
			// start scan and the end scan.
			string argBuff = "";
			int iBraceCount = 0;
			StreamReader rdStream = new StreamReader(stFileNmae, System.Text.Encoding.Default);
			while(rdStream.Peek() > -1)
			{
				argBuff = rdStream.ReadLine();
				// A line naming type-table entry 10 or 11 starts a definition. That line and the
				// lines EndStructureSentence reads up to the matching close brace are stored raw,
				// comments included.
				if(StartStructureSentence(argBuff, ref iBraceCount))
				{
					SentenceArray.Add(argBuff);
					EndStructureSentence(rdStream, ref iBraceCount, ref SentenceArray);
				}
			}
			rdStream.Close();
			//解析対象ファイルの処理を終えたら、ifdef,endifどちらか片方の出力結果判定
			ConditionStringCountCheck(ref SentenceArray);
		}
		/// <summary>
		/// ifdef、endifに関して、片割れがないと削除
		/// </summary>
		/// <param name="SentenceArray"></param>
		private void ConditionStringCountCheck(ref ArrayList SentenceArray)
		{
			// Tests use a copy cleaned by the parent form, which must be open under the name
			// "DBMparentForm"; the stored line is always the original. Lines beginning with
			// "#ifdef" count up and lines beginning with "#endif" count down. An #endif that brings
			// the count below zero has no #ifdef; it is removed and the count starts again at zero.
			string[] stElement;
			string aString;
			int iBraceCount1 = 0;
			int k;
			int count = SentenceArray.Count;
			ArrayList new_ConditionSentenceArray = new ArrayList();
			for (k = 0; k < count; k++)
			{
				aString = SentenceArray[k].ToString();
				((DBMparentForm)Application.OpenForms["DBMparentForm"]).CommentDelete(ref aString);
				((DBMparentForm)Application.OpenForms["DBMparentForm"]).TabSpaceDelet(ref aString);
				// The original line is added before the test, so the RemoveAt below drops exactly
				// this line.
				new_ConditionSentenceArray.Add(SentenceArray[k].ToString());
				if (aString != "")
				{
					stElement = System.Text.RegularExpressions.Regex.Split(aString, ifdef_Condition_imm);
					if (stElement[0] == "")
					{
						iBraceCount1++;
					}
					else
					{
						stElement = System.Text.RegularExpressions.Regex.Split(aString, endif_Condition_imm);
						if (stElement[0] == "")
						{
							iBraceCount1--;
							if (iBraceCount1 < 0)//ifdefがなくてendifがある場合、
							{
								new_ConditionSentenceArray.RemoveAt(new_ConditionSentenceArray.Count - 1);
								iBraceCount1 = 0;
							}
						}
					}
				}
			}

			// The list is replaced through the ref parameter, so the caller's variable then refers
			// to the new list.
			SentenceArray = new ArrayList();
			for (k = 0; k < new_ConditionSentenceArray.Count; k++)
			{
				SentenceArray.Add(new_ConditionSentenceArray[k].ToString());
			}
		}
		/// <summary>
		/// 構造体の先頭語判定
		/// </summary>
		/// <param name="argBuff">1行文字列</param>
		/// <param name="iBraceCount">{・}カウント</param>
		/// <returns>bool</returns>
		private bool StartStructureSentence(string argBuff, ref int iBraceCount)
		{
			string[] stStructSplit;
			int k = 0;
			bool bStructFlag = false;

			stStructSplit = LineDecomposesToken(argBuff);
			for (k = 0; k < stStructSplit.Length; k++)
			{
				// The first token equal to entry 10 or 11 of the type table marks the start of a
				// definition.
				if (stStructSplit[k] == DBMparentForm.stTypedefType_imm[10] || stStructSplit[k] == DBMparentForm.stTypedefType_imm[11])
				{
					bStructFlag = true;
					break;
				}
			}

			if (bStructFlag)
			{
				// Only the first "{" after the keyword is counted, so the count rises by at most
				// one per line. A line without "{" leaves the count at 0, and EndStructureSentence
				// then stops after reading one more line.
				for (; k < stStructSplit.Length; k++)
				{
					if (stStructSplit[k] == "{")
					{
						iBraceCount = iBraceCount + 1;
						break;
					}
				}
			}
			return bStructFlag;
		}
		/// <summary>
		/// 構造体の変数定義部分の収集終了判定を探し該当文字列の格納
		/// </summary>
		/// <param name="rdStream">ファイル名</param>
		/// <param name="iBraceCount">{・}カウント</param>
		/// <param name="SentenceArray">更新文字列配列</param>
		private void EndStructureSentence(StreamReader rdStream, ref int iBraceCount, ref ArrayList SentenceArray)
		{
			string[] stElement;
			string argBuff;
			int k;

			// Every line read is stored, including the closing one. Braces are counted token by
			// token: a start line ending in "{" counts 1, "int a;" keeps 1, and "} T;" drops the
			// count to 0, so three lines are stored.
			while (rdStream.Peek() > -1)
			{
				argBuff = rdStream.ReadLine();
				SentenceArray.Add(argBuff);
				stElement = LineDecomposesToken(argBuff);
				//最終位置を探しEndフラグ
				for (k = 0; k < stElement.Length; k++)
				{
					if (stElement[k] == "{")
					{
						iBraceCount = iBraceCount + 1;
					}
					if (stElement[k] == "}")
					{
						iBraceCount = iBraceCount - 1;
					}
					// Scanning stops at depth 0 so tokens after the closing brace are not counted.
					// At end of file the method returns with the count still nonzero.
					if (iBraceCount == 0)
					{
						break;
					}
				}
				if (iBraceCount == 0)
				{//構造体定義の結尾検出
					return;
				}
			}
		}

		/// <summary>
		/// ユーザーエリア変数情報配列にバイト情報追加
		/// </summary>
		private void GetArrangement()
		{
			string[] stNameSpace, stElement;
			StreamReader stSourceFile;
			string argArrInfo		= "";
			string argArrange		= "";
			string stdata			= "";
			int unArrayMax			= 0;
			int unSourceIndex		= 0;
			int unASMstring			= 0;
			int unLine				= 0;
			int iNo					= 0;
			int iData				= 0;
			string strExtension		= "";

			//パラメータの要素数取得参照文の取得
			for (unArrayMax = 0; unArrayMax < bssLabelInfoArray.Count; unArrayMax++)
			{
				stElement = bssLabelInfoArray[unArrayMax].ToString().Split(',');
				// Field 4 is the module path; Split('.') takes the text after its first dot as the
				// extension.
				stNameSpace = stElement[4].Split('.');
				if (stNameSpace[1].ToLower() != DBMparentForm.stLExtension)
				{
					if (stNameSpace[1].ToLower() == DBMparentForm.stAExtension)
					{
						// Assembler records carry the MakeSectionData fields: field 6 is 0, 4 or
						// 6, field 9 the byte count and field 10 the element width. Code 0 uses
						// the byte count as is, so .ascii "abc" gives "[3]". Other codes divide,
						// so ".comm _buf,8,2" gives 8 / 2 = "[4]".
						iData = int.Parse(stElement[6]);
						//キャラクターキーワード
						if (iData < 2)
						{
							argArrange = "[" + stElement[9] + "]";
						}
						//他ワードキーワード
						else
						{
							iData = int.Parse(stElement[9]) / int.Parse(stElement[10]);
							argArrange = "[" + iData.ToString() + "]";
						}
					}
					else
					{
						// C records keep the definition line in field 5. That line is read from
						// the source in field 3 and its bracket text is extracted, so "int
						// buf[SIZE*2];" gives "[SIZE*2]".
						unLine		= int.Parse(stElement[5]);
						argArrInfo	= "";
						//定義行が見つからなかったラベル(行 0)はソースを読まない
						if (unLine != 0)
						{
							stSourceFile = new StreamReader(stElement[3], System.Text.Encoding.Default);
							for (unSourceIndex = 0; unSourceIndex < unLine; unSourceIndex++)
							{
								argArrInfo = stSourceFile.ReadLine();
							}
							stSourceFile.Close();
						}
						// An empty line text makes GetElement return "[1]".
						argArrange = GetElement(argArrInfo);
					}
					// The array text becomes a new last field of the record.
					stdata = bssLabelInfoArray[unArrayMax].ToString();
					stdata = stdata + "," + argArrange;
					bssLabelInfoArray[unArrayMax] = stdata;
				}
			}
		}

		/// <summary>
		/// 配列情報配置対象ラベルと一致したソースファイル文字列から配列サイズ抽出
		/// </summary>
		/// <param name="argStr">target source File</param>
		/// <returns>配列サイズ(String型)[ (配置数) ]</returns>
		private string GetElement(string argStr)
		{
			string[] stElement;
			string argArrangementInfo	= "";
			int unIndex = 0;

			// The token list from LineDecomposesToken ends in an empty string, which stops the
			// loop below even without ";" or "=". When there is no "[", including the null-only
			// list from an empty line, the result is "[1]".
			stElement = LineDecomposesToken(argStr);
			unIndex = IsKeyWordPoint(stElement, "[");
			if (unIndex == -1)
			{
				argArrangementInfo = "[1]";
			}
			else
			{
				// Tokens from the first "[" are joined without spaces up to ";", "=" or the end,
				// so "int a[2][3] = {...};" gives "[2][3]".
				while ((stElement[unIndex] != ";") && (stElement[unIndex] != "=") && (stElement[unIndex] != ""))
				{
					argArrangementInfo = argArrangementInfo + stElement[unIndex];
					unIndex++;
				}
			}
			return argArrangementInfo;
		}

		/// <summary>
		/// 配列情報配置定数再構築
		/// </summary>
		/// <param name="iElementByte">構造体内メンバ変数１バイト数</param>
		/// <param name="argStr">配列情報配置対象文字列</param>
		/// <param name="iLength">アドレスに配置されたバイト数</param>
		/// <returns></returns>
		private string ConstantReorganization(string argStr, int iLength, int iElementByte)
		{
			string[] stArraTerm, stElement;
			bool bArrayFlag		= false;
			bool bNoneElement	= false;
			string argElement	= "";
			string argMemberElement = "";
			int	iDimension			= 0;
			int	iMember			= 0;
			int	iIndex			= 0;

			// Each "[expr]" group is evaluated with ChangeDfineToNumeric and rebuilt as "[n]". An
			// empty "[]" is left out and flagged. The loop ends at the trailing empty token.
			stArraTerm = LineDecomposesToken(argStr);
			while (stArraTerm[iIndex] != "")
			{
				if (stArraTerm[iIndex] == "[")
				{
					bArrayFlag = true;
					argElement = "";
				}
				if (stArraTerm[iIndex] == "]")
				{
					if (argElement != "")
					{
						iDimension = ChangeDfineToNumeric(argElement);
						argMemberElement = argMemberElement + "[" + iDimension.ToString() + "]";
					}
					else
					{
						bNoneElement = true;
					}
					bArrayFlag = false;
				}
				if (bArrayFlag)
				{
					if (stArraTerm[iIndex] != "[")
					{
						argElement = argElement + stArraTerm[iIndex];
					}
				}
				iIndex++;
			}

			// For an empty dimension, the missing count is iLength divided by the product of the
			// known dimensions and iElementByte, with a minimum of 1, and it is put first. For
			// example, "[][4]" with iLength 32 and iElementByte 2 gives 32 / (4 * 2) = 4, so
			// "[4][4]". A zero product raises DivideByZeroException for the caller to handle.
			if (bNoneElement)
			{
				iMember = 1;
				stElement = argMemberElement.Split(']');
				//定数部分に構造体変数
				iIndex = 0;
				// Split(']') leaves an empty last part, which is skipped; every other part has the
				// form "[n" and its number is parsed.
				for (; iIndex < stElement.Length - 1;iIndex++ )
				{
					stArraTerm = stElement[iIndex].Split('[');
					iMember = iMember * int.Parse(stArraTerm[1]);
				}
				iMember = iMember * iElementByte;
				iMember = iLength / iMember;
                //配列要素数が１未満の例外処理
				if (iMember == 0)
				{
					iMember = 1;
				}
				argMemberElement = "[" + iMember + "]" + argMemberElement;
			}
			return argMemberElement;
		}

		/// <summary>
		/// typedef文字列の差し替え処理読取ファイルの配列格納用
		/// </summary>
		private void ChangeTypedefWord()
		{
			// topIndex equals the entry count, which the rebuild below relies on.
			int topIndex			= TypedefHashArray.Count;
			int index				= 0;
			bool bFlag				= false;
			keyArray				= new ArrayList(); ;
			valueArray				= new ArrayList();

			foreach (String key in TypedefHashArray.Keys)
			{
				keyArray.Add(key);
			}
			foreach (String value in TypedefHashArray.Values)
			{
				valueArray.Add(value);
			}

			for (index = 0; index < keyArray.Count; index++)
			{
				try
				{
					// A value that parses as short is already a type number. Any other value is a
					// member token list, whose alias names MemberTypeReplace expands.
					bFlag = true;
					short.Parse(valueArray[index].ToString());
				}
				catch
				{
					bFlag = false;
				}
				if (!bFlag)
				{
					valueArray[index] = MemberTypeReplace(valueArray[index].ToString());
				}
			}
			// The table is rebuilt from the parallel arrays, so keyArray and valueArray stay in
			// step with it afterwards.
			TypedefHashArray = new Hashtable();
			for (index = 0; index < topIndex; index++)
			{
				TypedefHashArray.Add(keyArray[index].ToString(), valueArray[index].ToString());
			}
		}


		/// <summary>
		/// 引数(型名)が構造体内メンバなら、メンバ型を返す
		/// </summary>
		/// <param name="argField">typedef文で使われている型名</param>
		/// <returns>構造体メンバの型名</returns>
		private string MemberTypeReplace(string argField)
		{
			string[] stFormat;
			int unIndex		= 0;
			int unOperat	= 0;
			string stFieldValue = "";
			bool bFoundFlag	= false;
			string stTemp	= argField;
			// Each pass scans fields 1 onward, replaces the first field that is a key in keyArray
			// with that key's value, copies the remaining fields, and starts another pass. A pass
			// without a replacement ends the loop, and field 0 is never replaced. For example,
			// "3,a,T,b,;" with T mapped to "5" becomes "3,a,5,b,;", and the next pass finds
			// nothing.
			do
			{
				stFormat	= stTemp.ToString().Split(',');
				stTemp		= stFormat[0];
				for (unIndex = 1; unIndex < stFormat.Length; unIndex++)
				{
						bFoundFlag	= false;
						stFieldValue	= stFormat[unIndex];
						for (unOperat = 0;unOperat < keyArray.Count;unOperat++)
						{
							if (keyArray[unOperat].ToString() == stFormat[unIndex])
							{
								stFieldValue = valueArray[unOperat].ToString();
								bFoundFlag = true;
								break;
							}
						}
						stTemp = stTemp + "," + stFieldValue;
						if (bFoundFlag)
						{
							for (unOperat = unIndex + 1; unOperat < stFormat.Length; unOperat++)
							{
								stTemp = stTemp + "," + stFormat[unOperat];
							}
							break;
						}
				}
			} while (bFoundFlag);
			return stTemp;
		}

		/// <summary>
		/// ラベルモジュールファイル作成
		/// </summary>
		private void MakeModuleLabelInit()
		{

			// Must run while bssLabelInfoArray still holds the target data symbols from
			// nmSectionParse, because nmModuleProcss replaces that list for each module.
			GetAbsUserLabel();
			bss_label_index			= 0;
			RealEntityArray			= new ArrayList();
			AutoEntityArray			= new ArrayList();

			//C89型名登録
			SetBaseTypedef();
		}

		/// <summary>
		/// 組込み型の型名登録
		/// </summary>
		private void SetBaseTypedef()
		{
			//配列登録用
			TypedefHashArray	= new Hashtable();
			BaseTypeHashArray	= new ArrayList();

			ArrayList wkKeyArray = new ArrayList();
			ArrayList wkValueArray = new ArrayList();
			int i = 0;

			for (i = 0; i < DBMparentForm.stTypedefType_imm.Length; i++)
			{
				// Each type-table entry maps to its index as text, seeding TypedefHashArray before
				// any source is parsed. A duplicate name in the table would make Add throw.
				TypedefHashArray.Add(DBMparentForm.stTypedefType_imm[i], i.ToString());
			}
			foreach (String key in TypedefHashArray.Keys)
			{
				wkKeyArray.Add(key);
			}
			foreach (String value in TypedefHashArray.Values)
			{
				wkValueArray.Add(value);
			}
			for (i = 0; i < wkKeyArray.Count; i++)
			{
				// Single-digit indexes get a leading zero so string sorting matches numeric order;
				// for example, "7" becomes "07" and sorts before "12".
				if (wkValueArray[i].ToString().Length == 1)
				{
					wkValueArray[i] = "0" + wkValueArray[i].ToString();
				}
				BaseTypeHashArray.Add(wkValueArray[i].ToString() + "," + wkKeyArray[i].ToString());
			}
		}

		/// <summary>
		/// ラベル名と実（変数）名と行番号をラベルA2Lに記録
		/// </summary>
		private void EditModuleLabel()
		{
			ArrayList tmpLineTxtArray	= new ArrayList();
			string[] stElement;
			int iCount		= 0;
			int iSourceAllCount = 0;
			string stBuffer = "";
			string stTmp	= "";
			bool bData		= false;
			for(iCount=0;iCount<sourceArray.Count;iCount++)
			{
				// nmModuleProcss replaces bssLabelInfoArray with one module's data symbols. These
				// are gathered into tmpLineTxtArray for every module whose .lnkobj file exists.
				if(nmModuleProcss(sourceArray[iCount].ToString()))
				{
					if(bssLabelInfoArray.Count!=0)
					{
						for (iSourceAllCount = 0; iSourceAllCount < bssLabelInfoArray.Count; iSourceAllCount++)
						{
							tmpLineTxtArray.Add(bssLabelInfoArray[iSourceAllCount].ToString());
						}
					}
				}
			}
			DeleteDoubleModuleLabel(ref tmpLineTxtArray);
			tmpLineTxtArray.Sort();
			bssLabelInfoArray		= new ArrayList();

			//	  cコンパイラ
			for (iSourceAllCount = 0; iSourceAllCount < tmpLineTxtArray.Count; iSourceAllCount++)
			{
				stElement = tmpLineTxtArray[iSourceAllCount].ToString().Split(',');
				// A letter-C record whose name equals that of the last kept record is dropped, as
				// are records named after the .bss or .data sections. For example, "_x,B,..."
				// followed by "_x,C,..." keeps only the first.
				if (stTmp == stElement[0] && stElement[1] == "C")//Common
				{
					bData = false;
				}
				else if (stElement[0] == strBssKeyWord_imm || stElement[0] == strDataKeyWord_imm)
				{
					bData = false;
				}
				else
				{
					stTmp = stElement[0];
					bData = true;
				}
				if (bData)
				{
					bssLabelInfoArray.Add(tmpLineTxtArray[iSourceAllCount].ToString());
				}
			}

			for(iSourceAllCount=0;iSourceAllCount<bssLabelInfoArray.Count;iSourceAllCount++)
			{
				// Only names starting with "_" are looked up. RelativToAbs_Label substitutes the
				// target's absolute address, or returns "" when the target has no such data
				// symbol; "\t" marks those records for removal below.
				stBuffer = bssLabelInfoArray[iSourceAllCount].ToString().Substring(0,1);
				if(stBuffer != "_")
				{
					stBuffer = "";
				}
				else
				{
					stBuffer = RelativToAbs_Label(bssLabelInfoArray[iSourceAllCount].ToString());
				}
				if(stBuffer == "")
				{
					bssLabelInfoArray[iSourceAllCount] = "\t";
				}
				else
				{
					bssLabelInfoArray[iSourceAllCount] = stBuffer;
				}
			}
			tmpLineTxtArray		= new ArrayList();
			for(iSourceAllCount=0;iSourceAllCount<bssLabelInfoArray.Count;iSourceAllCount++)
			{
				if(bssLabelInfoArray[iSourceAllCount].ToString() != "\t")
				{
					tmpLineTxtArray.Add(bssLabelInfoArray[iSourceAllCount].ToString());
				}
			}
			bssLabelInfoArray = tmpLineTxtArray;
			bssLabelInfoArray.Sort();
			// EditLabelAddress then adds line, type and size fields to each surviving record.
			EditLabelAddress();
		}

		/// <summary>
		/// 配列のラベルが絶対定義用ラベルに在る場合削除する。
		/// </summary>
		/// <param name="bssLabel">処理した配列文字列</param>
		private void DeleteDoubleModuleLabel(ref ArrayList bssLabel)
		{
			string[] stBaseLabel,stDataLabel;
			string argLabel	= "";
			string argData	= "";
			int iBaseLabel	= 0;
			ArrayList result_array	= new ArrayList();
			ArrayList del_array = new ArrayList();
			// result_array is the caller's list, so this Sort also reorders bssLabel.
			result_array	= bssLabel;
			result_array.Sort();
			for (iBaseLabel = 0; iBaseLabel < result_array.Count;iBaseLabel++ )
			{//bss_dataのラベルに含まれているか。ラベルのデータセクション情報の追加
				stBaseLabel = result_array[iBaseLabel].ToString().Split(',');
				// Among lowercase b records, a record is collected for removal when its name and
				// module base name (the text before the first '.' of field 3) match the last kept
				// b record. b records with the same name from other modules remain.
				if (stBaseLabel[1] == "b")
				{
					stDataLabel = stBaseLabel[3].Split('.');
					if (argLabel == stBaseLabel[0] && argData == stDataLabel[0])
					{
						del_array.Add(result_array[iBaseLabel].ToString());
					}
					else
					{
						argLabel = stBaseLabel[0];
						argData = stDataLabel[0];
					}
				}
			}
			for (iBaseLabel = 0; iBaseLabel < del_array.Count; iBaseLabel++)
			{
				bssLabel.Remove(del_array[iBaseLabel].ToString());
			}
		}

		/// <summary>
		/// 相対アドレスから絶対アドレスを作成
		/// </summary>
		private void EditLabelAddress()
		{
			string[] stElement;
			string[] stExtention;
			int		unIndex			= 0;
			string	stNoDefinitionRecord	= "";
			bool ssFindFlag			= false;
			label_count	= bssLabelInfoArray.Count;
			bss_label_index = 0;
			while (bss_label_index < label_count)
			{
				// The last field is the module path. Records from A-extension modules skip the
				// definition search and go straight to GetStorageClass.
				stExtention = bssLabelInfoArray[bss_label_index].ToString().Split(',');
				stElement = stExtention[stExtention.Length - 1].Split('.');
				if (stElement[1].ToLower() != DBMparentForm.stAExtension.ToLower())
				{
					stElement = bssLabelInfoArray[bss_label_index].ToString().Split(',');
					// The module's own source is searched first. Failing that, project files other
					// than C, L and A extension files, such as headers, are tried in order.
					if (!MakeLabelDefineLine(stElement[4], bssLabelInfoArray[bss_label_index].ToString()))
					{
						ssFindFlag = false;
						for (unIndex = 0; unIndex < sourceArray.Count; unIndex++)
						{
							stElement = sourceArray[unIndex].ToString().Split('.');
							if (stElement[stElement.Length - 1] != DBMparentForm.stCExtension
								&& stElement[stElement.Length - 1] != DBMparentForm.stLExtension
								&& stElement[stElement.Length - 1] != DBMparentForm.stAExtension
								&& MakeLabelDefineLine(sourceArray[unIndex].ToString(), bssLabelInfoArray[bss_label_index].ToString()))
							{
								ssFindFlag = true;
								break;
							}
						}
						if (!ssFindFlag)
						{
							// No definition was found, so the line and type number fields are both
							// "0" and the type name is empty.
							stNoDefinitionRecord = "0,0,";
							stNoDefinitionRecord = bssLabelInfoArray[bss_label_index] + "," + stNoDefinitionRecord;
							bssLabelInfoArray[bss_label_index] = stNoDefinitionRecord;
						}
					}
				}

				// Runs for every record, after MakeLabelDefineLine has used bss_label_index for
				// the same record.
				GetStorageClass(bssLabelInfoArray[bss_label_index].ToString());
				bss_label_index++;
			}
		}

		/// <summary>
		/// モジュールラベルを__bss_label_.a2lへ出力
		/// </summary>
		private void OutModuleLabel()
		{
			string[] stElement;
			string[] stAddrFormat;
			string	stModule	= "";
			string	stNowLine	= "";
			string	stBuffer	= "";
			string	stCommt		= "";
			int iIndex			= 0;
			int iRecCount		= 0;
			label_count		= bssLabelInfoArray.Count;
			// After sorting, only the first record for each address in field 0 is written.
			bssLabelInfoArray.Sort();
			StreamWriter wrtLabel = new StreamWriter(DBMparentForm.stDebugPath + "__bss_label_.a2l", false, System.Text.Encoding.Default);
			bss_label_index = 0;
			while (bss_label_index < label_count)
			{
				stElement = bssLabelInfoArray[bss_label_index].ToString().Split(',');
				if (stNowLine != stElement[0])
				{
					stNowLine = stElement[0];
					// Field 4 takes the source path from field 3, and field 3 becomes that path's
					// file name.
					stElement[4] = stElement[3];
					stAddrFormat = stElement[4].Split('\\');
					stElement[3] = stAddrFormat[stAddrFormat.Length - 1];
					// A nonzero result from DBMparentForm.GetElementByte for the type number
					// replaces the element width in field 10. For type number 9, the size in field
					// 9 is used instead.
					iIndex = DBMparentForm.GetElementByte(short.Parse(stElement[6]));
					if (iIndex != 0)
					{
						stElement[10] = iIndex.ToString();
					}
					if (int.Parse(stElement[6]) == 9)
					{
						stElement[10] = stElement[9];
					}
					// Output order is address, letter, name, file name, path, line, "d", storage
					// class, type number, size, element width, array text and type key. Then comes
					// the type key's TypedefHashArray value with commas turned into tabs; a record
					// with no type key ends in a comma.
					stModule = stElement[0] + "," +
						stElement[1] + "," +
						stElement[2] + "," +
						stElement[3] + "," +
						stElement[4] + "," +
						stElement[5] + ",d," +
						stElement[8] + "," +
						stElement[6] + "," +
						stElement[9] + "," +
						stElement[10] + "," +
						stElement[11] + "," +
						stElement[7];
					if (stElement[7] != "")
					{
						stBuffer = TypedefHashArray[stElement[7]].ToString();
						stBuffer = stBuffer.Replace(',', '\t');
						stModule = stModule + "," + stBuffer;
					}
					else
					{
						stModule = stModule + ",";
					}

					wrtLabel.WriteLine(stModule);
					iRecCount++;
				}
				bss_label_index++;
			}
			wrtLabel.Close();
			wrtLabel = new StreamWriter(DBMparentForm.stDebugPath + "__bss_label.cnt", false, System.Text.Encoding.Default);
			// The count file holds "0," followed by the number of records written.
			wrtLabel.WriteLine("0," + iRecCount.ToString());
			wrtLabel.Close();
		}

		/// <summary>
		/// ユーザーエリア配置ラベル情報ファイルから絶対アドレス検出ファイルを作成
		/// </summary>
		private void GetAbsUserLabel()
		{
			string[] bsLabelInfo;
			int iIndex		= 0;
			int iArrayLength = 0;
			textArrayData	= new ArrayList();
			iArrayLength	= bssLabelInfoArray.Count;
			// Turns the nmSectionParse records "address,letter,name" into "name,address" so
			// RelativToAbs_Label can match a module label by name; for example,
			// "00008000,B,_count" becomes "_count,00008000".
			for(iIndex=0;iIndex<iArrayLength;iIndex++)
			{
				bsLabelInfo = bssLabelInfoArray[iIndex].ToString().Split(',');
				textArrayData.Add(bsLabelInfo[2] + "," + bsLabelInfo[0]);
			}
			textArrayData.Sort();
		}


		/// <summary>
		/// モジュールのオブジェクトファイルをnmで検査し、データラベルを収集
		/// </summary>
		/// <returns>オブジェクトファイルの有無</returns>	
		private bool nmModuleProcss(string argModuleFileName)
		{
			string[] bsSectionInfo;
			string[] stLineArray;
			string[] stNameSpace;
			string stModuleInfo		= "";
			int iArrayMax			= 0;
			int iArrayIndex			= 0;
			bool bFlag				= false;
			string stFileName		= "";
			string stExeOption		= "";
			// The list is cleared even when the object file is absent, so a false result leaves it
			// empty.
			bssLabelInfoArray		= new ArrayList();
			stNameSpace				= argModuleFileName.Split('.');
			// The object path is the text before the first '.' in the source path plus ".lnkobj";
			// for example, "C:\p\main.c" gives "C:\p\main.lnkobj".
			stFileName				= stNameSpace[0] + ".lnkobj";
			stExeOption				= Addr2LineComponent.stExeOpstion + "\"" + stFileName + "\"";

			FileInfo chkFileInfo	= new FileInfo(stFileName);
			if(chkFileInfo.Exists)
			{
				System.Diagnostics.Process Proc	= ToolProcessStart(Addr2LineComponent.stnmExeName_imm, stExeOption);
				Proc.EnableRaisingEvents		= false;
				stModuleInfo	= Proc.StandardOutput.ReadToEnd();
				// This output keeps its spaces, so lines are split on '\n', a trailing '\r' is
				// cut, and fields are split on single spaces into address, letter and name. Lines
				// printed without an address have an empty letter field and are skipped.
				stLineArray		= stModuleInfo.Split('\n');
				iArrayMax		= stLineArray.Length; 
				for(iArrayIndex=0;iArrayIndex<iArrayMax;iArrayIndex++)
				{
					stLineArray[iArrayIndex] = stLineArray[iArrayIndex].Split('\r')[0];
				}
				for(iArrayIndex=0;iArrayIndex<iArrayMax;iArrayIndex++)
				{
					if(stLineArray[iArrayIndex] != "" && stLineArray[iArrayIndex]!= null)
					{
						bsSectionInfo = stLineArray[iArrayIndex].Split(' ');
						// Data, bss, common and read-only letters in either case are kept as
						// "name,letter,address,file,path".
						if(bsSectionInfo[1].CompareTo("D")==0 ||
							bsSectionInfo[1].CompareTo("d")==0 ||
							bsSectionInfo[1].CompareTo("B")==0 ||
							bsSectionInfo[1].CompareTo("b")==0 ||
							bsSectionInfo[1].CompareTo("C")==0 ||
							bsSectionInfo[1].CompareTo("c")==0 ||
							bsSectionInfo[1].CompareTo("R")==0 ||
							bsSectionInfo[1].CompareTo("r")==0)
						{
							if(bsSectionInfo[2] != "" && bsSectionInfo[2]!= null)
							{
								stNameSpace = argModuleFileName.Split('\\');
								bssLabelInfoArray.Add(bsSectionInfo[2]+","+bsSectionInfo[1]+","+bsSectionInfo[0]+","+stNameSpace[stNameSpace.Length-1]+","+argModuleFileName);
							}
						}
					}
				}
				bssLabelInfoArray.Sort();
				bFlag = true;
			}
			return bFlag;
		}

		/// <summary>
		/// 相対ラベルを絶対アドレス付きラベルに変換
		/// </summary>
		/// <returns>変換後ラベル情報(該当なしは空文字)</returns>	
		private string RelativToAbs_Label(string argStr)
		{
			string[] stElement;
			string[] stData;
			int iTextArrayMax		= 0;
			int iTextArrayIndex		= 0;
			bool bFlag				= false;
			string stBuff			= "";
			stElement				= argStr.ToString().Split(',');
			iTextArrayMax			= textArrayData.Count;
			// Linear search by name. The matched entry is removed, so each target symbol binds to
			// the first module label that claims it. The result is
			// "absoluteAddress,letter,name,file,path", or "" when no target symbol has the name.
			for(iTextArrayIndex=0;iTextArrayIndex < iTextArrayMax;iTextArrayIndex++)
			{
				stData = textArrayData[iTextArrayIndex].ToString().Split(',');
				if(stElement[0].CompareTo(stData[0]) == 0)
				{
					stBuff = stData[1] + "," + stElement[1] + "," + stElement[0] + "," + stElement[3] + "," + stElement[4];
					bFlag = true;
					textArrayData.RemoveAt(iTextArrayIndex);
					break;
				}
			}
			if(!bFlag)
			{
				stBuff = "";
			}
			return stBuff;
		}

		/// <summary>
		/// ソースファイルからラベルの定義行と型を検出
		/// </summary>
		/// <returns>検出可否</returns>	
		private bool MakeLabelDefineLine(string argModuleFileName, string argLabelInfo)
		{
			string stbuffer		= "";
			string stData		= "";
			string stConstant	= "";
			int iIndex			= 0;
			int unArrayMax		= 0;
			int unKeyWordPos		= 0;
			int unLine			= 0;
			int iCount			= 0;
			bool bTypePos		= false;
			bool bRealBind		= false;
			string stSearch		= "";
			string stTypeKey = "";
			int iStorageClass		= -1;
			string[] stLabel;
			string[] stElement;

			// Field 2 is the label name. Its first character, the "_" checked in EditModuleLabel,
			// is dropped so it matches the C identifier; for example, "_count" becomes "count".
			stLabel = argLabelInfo.Split(',');				// 参照型文字列判定
			stConstant = stLabel[2];
			unLine = stConstant.Length - 1;
			//字句カウントから、添え字文字列削除
			stLabel[2] = stConstant.Substring(1, unLine);
			StreamReader chkFile;
			chkFile = new StreamReader(argModuleFileName, System.Text.Encoding.Default);
			// Only the first line holding the name as a whole token is examined; the loop breaks
			// there whether or not a type was found. iCount is that line's 1-based number.
			while (chkFile.Peek() > -1)
			{
				stbuffer = chkFile.ReadLine();					//ソースファイル読取り
				iCount++;
				stElement = LineDecomposesToken(stbuffer);

				unKeyWordPos = IsKeyWordPoint(stElement, stLabel[2]);
				if (unKeyWordPos > -1)
				{ //バッファから文字列(変数名)を探す
					//	データタイプ判定
					try
					{
						//static判定
						unArrayMax = IsKeyWordPoint(stElement, stStatic_imm);
						if (unArrayMax > -1)
						{
							if (unArrayMax != 0)
							{//staticがタイプ指定の前にあれば順番を入れ替え
								stSearch = stElement[unArrayMax];
								stElement[unArrayMax] = stElement[0];
								stElement[0] = stSearch;
							}
						}
						//extern判定
						unArrayMax = IsKeyWordPoint(stElement, stExtern_imm);
						if (unArrayMax > -1)
						{
							if (unArrayMax != 0)
							{//externがタイプ指定の前にあれば順番を入れ替え
								stSearch = stElement[unArrayMax];
								stElement[unArrayMax] = stElement[0];
								stElement[0] = stSearch;
							}
						}
						//異なる種類同士の組合せなので専用の結合処理
						//符号判定
						unArrayMax = IsKeyWordPoint(stElement, stSingned_imm[0]);
						if (unArrayMax > -1)
						{
							stTypeKey = stSingned_imm[0] + " ";
						}
						// long long 対応
						stConstant = "";
						unArrayMax = 0;
						// Two or more tokens equal to type-table entry 20 form a combined key, and
						// an entry-22 token after them cancels it. Without a sign prefix the key
						// is then entry 13; with one it is the prefix plus the joined tokens.
						for (iIndex = 0; iIndex < stElement.Length; iIndex++)
						{
							if (stElement[iIndex] == DBMparentForm.stTypedefType_imm[20])
							{
								stConstant = stConstant + stElement[iIndex] + " ";
								unArrayMax++;
							}
							//ミス防止のdoubleガード
							else if (unArrayMax > 1 && stElement[iIndex] == DBMparentForm.stTypedefType_imm[22])
							{
								unArrayMax = 0;
								stTypeKey = "";
								break;
							}
						}
						if (unArrayMax > 1)
						{
							if (stTypeKey == "")
							{
								stTypeKey = DBMparentForm.stTypedefType_imm[13];
							}
							else
							{
								stTypeKey = stTypeKey + stConstant.TrimEnd();
							}
						}
						//それ以外はタイプ文字列をそのまま連結出来る
						else
						{
							// Otherwise the key is the token just before the name, after any
							// "unsigned " prefix; for example, "unsigned int count;" gives
							// "unsigned int". A name at token 0 makes the index -1, which throws
							// into the catch.
							stTypeKey = stTypeKey + stElement[unKeyWordPos-1];
						}
						// A key missing from TypedefHashArray gives null, and ToString then throws
						// into the catch.
						stbuffer = TypedefHashArray[stTypeKey].ToString();
						bTypePos = true;
					}
					catch
					{
						bTypePos = false;
						// 実態配列用TypedefHashArrayとは別の配列から類似ラベルが在るか検索
						for (unArrayMax = 0; unArrayMax < RealEntityArray.Count; unArrayMax++)
						{
							stConstant = RealEntityArray[unArrayMax].ToString();
							stElement = stConstant.Split(',');
							unKeyWordPos = IsKeyWordPoint(stElement, stLabel[2]);
							if (unKeyWordPos != -1)
							{//verがどこにあるか検索
								stTypeKey = stElement[0].Substring(1, stElement[0].Length - 1);
								stbuffer = TypedefHashArray[stTypeKey].ToString();
								bTypePos = true;
								break;
							}
						}
					}

					if (bTypePos)
					{
						stConstant = stbuffer;
						stElement = stConstant.Split(',');
						// Appends "line,typeNumber,typeKey", where the type number is the first
						// comma field of the table value, and puts the searched file into field 3.
						// The record written is the one at bss_label_index, not argLabelInfo.
						stConstant = iCount + "," + stElement[0] + "," + stTypeKey;
						stbuffer	= bssLabelInfoArray[bss_label_index].ToString();
						stElement	= stbuffer.Split(',');
						stData		= stElement[0] + ",";
						stData		= stData + stElement[1] + ",";
						stData		= stData + stElement[2] + ",";
						stData		= stData + argModuleFileName + ",";
						stData		= stData + stElement[4] + ",";
						stData = stData + stConstant;
						bssLabelInfoArray[bss_label_index] = stData;
						bRealBind = true;
						break;
					}
					else
					{
						// The message is shown only for keys longer than one character, and only
						// once per run.
						if (stTypeKey.Length > 1)
						{
							if (!bTypeErrMss)
							{
								bTypeErrMss = true;
								System.Windows.Forms.DialogResult dr1 = MessageBox.Show(stTypeKey + " データタイプの定義が有りません", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}
						break;
					}
				}
			}
			chkFile.Close();
			return bRealBind;
		}

		/// <summary>
		/// ラベルの記憶域種別とサイズ情報を付加
		/// </summary>
		private void GetStorageClass(string argStr)
		{
			string[] stElement, stExtension, stLineToken;
			string stBuffer			= "";
			string stCal			= "";
			string stDataBuffer		= "";
			string stDataBss		= "";
			int iIndex				= 0;
			int iFlag				= 0;
			int iStorageClass		= -1;
			int unArrayPoint		= 0;
			string stWordLength		= "";
			string stTypeName		= "";
			bool bWordMatch			= false;
			bool bData				= false;
			bool bOperat			= false;
			//alフォルダ\test1\file1\Debug\file1.hの様に一段深く検索出来るように変更
			stElement = bssLabelInfoArray[bss_label_index].ToString().Split(',');
			// Field 4 is the module path, and its file extension picks the branch: A-extension
			// files are read directly, others through "<module base>.lis" in the debug folder.
			stExtension = stElement[4].Split('\\');
			stExtension = stExtension[stExtension.Length - 1].Split('.');
			if (stExtension[1].ToLower() == DBMparentForm.stAExtension.ToLower())
			{//aExtension抽出
				var file_chk = new FileInfo(stElement[4]);
				StreamReader rdVarInfo	= new StreamReader(stElement[4], System.Text.Encoding.Default);
				// A record that already has more than five fields skips forward by the line count
				// in field 5 and uses storage class "0".
				if (stElement.Length > 5)
				{//Common部
					unArrayPoint = int.Parse(stElement[5]);
					for (iIndex = 0; iIndex < unArrayPoint; iIndex++)
					{
						rdVarInfo.ReadLine();
					}
					storageClass = "0";
				}
				else
				{
					// Otherwise the section keyword comes from the nm letter: .data for d/D, .bss
					// for b/B and .comm for any other letter. The storage class is then "1".
					if (stElement[1] == "d" || stElement[1] == "D")
					{
						stDataBss = strDataKeyWord_imm;
					}
					else if (stElement[1] == "b" || stElement[1] == "B")
					{
						stDataBss = strBssKeyWord_imm;
					}
					else
					{
						stDataBss = stStorageCommon_imm;
					}
					unArrayPoint = 0;
					// Lines are read until one holds the keyword as a token. IsDataBssWord also
					// returns true for an empty line and for the null at end of file, so the
					// search stops there too.
					do
					{
						stDataBuffer = rdVarInfo.ReadLine();
						unArrayPoint++;
						bData = IsDataBssWord(stDataBuffer, stDataBss);
					} while (!bData);
					storageClass = "1";
					bData = false;
				}
				if (!bData)
				{
					// Text after ';' is dropped as a comment. Each line read until the label line
					// "name:" is found is counted, so unArrayPoint ends as the label's 1-based
					// line number. Directives are passed to MakeSectionData, and the first
					// non-empty result completes the record.
					while (rdVarInfo.Peek() > -1)
					{ //サイズ検出処理(ラベルから定義の位置計算)
						stDataBuffer = rdVarInfo.ReadLine();
						stExtension = stDataBuffer.Split(';');
						stDataBuffer = stExtension[0];
						if (stBuffer == "")
						{
							stBuffer = GetAsmDefineLabel(stDataBuffer, stElement[2]);
							unArrayPoint++;
						}
						iStorageClass = IsSectionKeyWord(stDataBuffer);
						if (iStorageClass != -1)
						{//①.byteから始まる②.wordから始まる③.longから始まる
							// For example, "_val:" followed by "\t.long\t5" gives "6,,0,4,4", so
							// the record becomes "address,letter,_val,path,path,line,6,,0,4,4".
							stCal = MakeSectionData(stBuffer, iStorageClass, stElement[2], stDataBuffer);
							if (stCal != "")
							{
								stDataBuffer = stElement[0] + ",";
								stDataBuffer = stDataBuffer + stElement[1] + ",";
								stDataBuffer = stDataBuffer + stElement[2] + ",";
								stDataBuffer = stDataBuffer + stElement[4] + ",";
								stDataBuffer = stDataBuffer + stElement[4] + ",";
								stDataBuffer = stDataBuffer + unArrayPoint.ToString() + ",";
								stDataBuffer = stDataBuffer + stCal;
								bssLabelInfoArray[bss_label_index] = stDataBuffer;

								stBuffer = "";
								break;
							}
						}
					}
				}
				rdVarInfo.Close();
			}
			else
			{
				stBuffer = DBMparentForm.stDebugPath + stExtension[0] + ".lis";
				FileInfo chkFileInfo = new FileInfo(stBuffer);
				if (chkFileInfo.Exists)
				{
					StreamReader rdFile = new StreamReader(stBuffer, System.Text.Encoding.Default);
					while (rdFile.Peek() > -1)
					{
						stCal = rdFile.ReadLine();
						stLineToken = LineDecomposesToken(stCal);
						iFlag = IsKeyWordPoint(stLineToken, stElement[2]);
						if (iFlag > -1 && !bOperat)
						{
							// A line naming the label with .size appends the storage class, the
							// size from its second comma field and an empty width slot. The
							// storage class is 0 for the letters B, C, D and R and 1 for any other
							// letter. For example, ".size _x, 4" appends ",0,4,".
							unArrayPoint = IsKeyWordPoint(stLineToken, stSizeCommon_imm);
							if (unArrayPoint > -1)
							{
								stExtension = bssLabelInfoArray[bss_label_index].ToString().Split(',');
								if (stElement[1] == "B" || stElement[1] == "C" || stElement[1] == "D" || stElement[1] == "R")
								{
									iStorageClass = 0;
								}
								else
								{
									iStorageClass = 1;
								}
								stBuffer = stCal.Split(',')[1];
								stBuffer = stBuffer.Trim();
								stBuffer = bssLabelInfoArray[bss_label_index] + "," + iStorageClass.ToString() + "," + stBuffer + ",";
								bssLabelInfoArray[bss_label_index] = stBuffer;
								bOperat = true;
							}
							// A .comm line naming the label appends the storage class, the size
							// and the third operand directly. It records the third operand as the
							// width for the type number in field 6 and ends the scan; for example,
							// ".comm _buf,16,4" appends ",0,16,4".
							unArrayPoint = IsKeyWordPoint(stLineToken, stStorageCommon_imm);
							if (unArrayPoint > -1)
							{
								if (iStorageClass == (-1))
								{
									iStorageClass = 0;
								}
								stExtension = stCal.Split(',');
								GetElementByte(stElement[6], stExtension[2]);
								if (stElement[1] == "B" || stElement[1] == "C" || stElement[1] == "D" || stElement[1] == "R")
								{
									iStorageClass = 0;
								}
								else
								{
									iStorageClass = 1;
								}
								stBuffer = bssLabelInfoArray[bss_label_index] + "," + iStorageClass.ToString() + "," + stExtension[1] + "," + stExtension[2];
								bssLabelInfoArray[bss_label_index] = stBuffer;
								break;
							}
						}
						// After a .size line, the next line holding .long, .word, .byte, .string
						// or .ascii fills the width slot with 4, 2 or 1 and ends the scan.
						if (bOperat)
						{
							unArrayPoint = IsKeyWordPoint(stLineToken, ".long");
							if (unArrayPoint > -1)
							{
								stWordLength = "4";
							}
							else
							{
								unArrayPoint = IsKeyWordPoint(stLineToken, ".word");
								if (unArrayPoint > -1)
								{
									stWordLength = "2";
								}
								else
								{
									unArrayPoint = IsKeyWordPoint(stLineToken, ".byte");
									if (unArrayPoint > -1)
									{
										stWordLength = "1";
									}
									else
									{
										unArrayPoint = IsKeyWordPoint(stLineToken, ".string");
										if (unArrayPoint > -1)
										{
											stWordLength = "1";
										}
										else
										{
											unArrayPoint = IsKeyWordPoint(stLineToken, ".ascii");
											if (unArrayPoint > -1)
											{
												stWordLength = "1";
											}
										}
									}
								}
							}
							if (unArrayPoint > -1)
							{
								stBuffer = bssLabelInfoArray[bss_label_index].ToString();
								stBuffer = stBuffer + stWordLength;
								bssLabelInfoArray[bss_label_index] = stBuffer;
								break;
							}
						}
					}
					rdFile.Close();
				}
			}
		}

		/// <summary>
		/// 配列情報を持ったファイルの行を解析、行頭から始まるキーワードで判定 optionキーワード使用
		/// </summary>
		/// <param name="strLineData">行頭に有るキーワード</param>
		/// <returns>配置した単語別数</returns>	
		private int IsSectionKeyWord(string strLineData)
		{
			string[] stDataArray;
			int iTypeNo = -1;
			// The first word after the first '.' in the line, with tabs read as spaces, selects
			// the code; for example, "\t.long\t5" yields "long" and 2. A line with no '.' or with
			// another word returns -1.
			stDataArray = strLineData.Split('.');
			if (stDataArray.Length != 1)
			{
				stDataArray[1] = stDataArray[1].Replace('\t', ' ');
				stDataArray = stDataArray[1].Split(' ');
				if (stDataArray[0].CompareTo("byte") == 0)
				{
					//byteキーワード
					iTypeNo = 0;
				}
				if (stDataArray[0].CompareTo("word") == 0)
				{
					//wordキーワード
					iTypeNo = 1;
				}
				if (stDataArray[0].CompareTo("long") == 0)
				{
					//longキーワード
					iTypeNo = 2;
				}
				if (stDataArray[0].CompareTo("ascii") == 0)
				{
					//キャラクターキーワード
					iTypeNo = 3;
				}
				if (stDataArray[0].CompareTo("comm") == 0)
				{
					//共通キーワード
					iTypeNo = 4;
				}
			}
			return iTypeNo;
		}

		/// <summary>
		/// 配列情報を持ったファイルの行を解析、行頭から始まるキーワードで判定 optionキーワード使用
		/// </summary>
		/// <param name="iType">行頭に有るキーワード</param>
		/// <returns>配置した単語別数</returns>	
		private string MakeSectionData(string souLabel, int iType, string bbsLabel, string strLineData)
		{
			string[] stDataArray;
			string strLabel = "";
			int iNamelength = 0;
			string strLineNumber = "";
			string strBuffer = "";
			// Returns "code,,storage,size,width" only when the pending label souLabel equals
			// bbsLabel (cases 0 to 3) or the .comm name does (case 4); otherwise it returns "".
			// The first field is 0, 4 or 6, the code that GetArrangement tests.
			switch (iType)
			{
				case 0://byteキーワード
					if (bbsLabel.CompareTo(souLabel) == 0)
					{
						strLabel = "0,";							//アドレスからの相対参照は基本で＋することべて
						strLabel = strLabel + ",";						//変数型
						strLabel = strLabel + "0,";						//記憶域種別
						strLabel = strLabel + "1,";						//1バイト
						strLabel = strLabel + "1";						//データ配置設定
					}
					break;
				case 1://wordキーワード
					if (bbsLabel.CompareTo(souLabel) == 0)
					{
						strLabel = "4,";							//アドレスからの相対参照は基本で＋することべて
						strLabel = strLabel + ",";						//変数型
						strLabel = strLabel + "0,";						//記憶域種別
						strLabel = strLabel + "2,";						//2バイト
						strLabel = strLabel + "2";						//データ配置設定
					}
					break;
				case 2://longキーワード
					if (bbsLabel.CompareTo(souLabel) == 0)
					{
						strLabel = "6,";							//アドレスからの相対参照は基本で＋することべて
						strLabel = strLabel + ",";						//変数型
						strLabel = strLabel + "0,";						//記憶域種別
						strLabel = strLabel + "4,";						//4バイト
						strLabel = strLabel + "4";						//データ配置設定
					}
					break;
				case 3://キャラクターキーワード
					if (bbsLabel.CompareTo(souLabel) == 0)
					{
						// The size is the length of the text between the first two double quotes,
						// so .ascii "abc" gives 3; escape sequences count as written.
						stDataArray = strLineData.Split('"');
						iNamelength = stDataArray[1].Length;
						strLabel = "0,";							//アドレスからの相対参照は基本で＋することべて
						strLabel = strLabel + ",";						//変数型
						strLabel = strLabel + "0,";						//記憶域種別
						strLabel = strLabel + iNamelength.ToString() + ",";
						strLabel = strLabel + "1";						//データ配置設定
					}
					break;
				case 4://共通キーワード
					// Splits on "comm" and then on ','; operand 0 is the name, operand 1 the size
					// and operand 2 the third operand. An empty name falls back to the pending
					// label. For example, ".comm _buf,8,2" gives "4,,<storageClass>,8,2", and a
					// third operand other than "2" gives code 6.
					stDataArray = System.Text.RegularExpressions.Regex.Split(strLineData, strcommKeyWord_imm);	//共通キーワード検索

					stDataArray = stDataArray[1].Split(',');
					stDataArray[0] = stDataArray[0].Replace('\t', ' ');	//変数名前後にタブkill
					strBuffer = stDataArray[0].Trim();					//変数名前後の不要タブスペース

					if (strBuffer != "")
					{
						souLabel = "";
					}
					else
					{
						strBuffer = souLabel;
					}
					if (bbsLabel.CompareTo(strBuffer) == 0)
					{	//共通変数名検索
						stDataArray[1] = stDataArray[1].Replace('\t', ' ');	//行番号前後にタブkill
						strLineNumber = stDataArray[1].Trim();				//行番号前後の不要タブスペース

						stDataArray = stDataArray[2].Split(';');
						stDataArray[0] = stDataArray[0].Replace('\t', ' ');
						stDataArray[0] = stDataArray[0].Trim();
						if (stDataArray[0] == "2")
						{//共通変数

							strLabel = "4,";						//アドレスからの相対参照は基本で＋することべて
						}
						else
						{
							strLabel = "6,";						//アドレスからの相対参照は基本で＋することべて
						}
						strLabel = strLabel + ",";					//変数型
						strLabel = strLabel + storageClass + ",";	//記憶域種別
						strLabel = strLabel + strLineNumber + ",";	//行番号
						strLabel = strLabel + stDataArray[0];
					}
					break;
			}
			return strLabel;
		}

		/// <summary>
		/// ラベル検出処理。ラベル先頭からコロン：の前までをラベル出力
		/// </summary>
		/// <param name="strLineData">ラベル候補文字列</param>
		/// <param name="bbsLabel">ラベル別送用文字列</param>
		/// <returns>新規ラベル</returns>	
		private string GetAsmDefineLabel(string strLineData, string bbsLabel)
		{
			string[] argStr;
			string strDataLabel = "";

			// The text before the first ':' is returned trimmed, but only when it equals the
			// wanted label; for example, "_val:\t.long 5" gives "_val". Any other line gives "".
			argStr = strLineData.Split(':');
			if (argStr.Length != 1)
			{
				argStr[0] = argStr[0].Replace('\t', ' ');
				argStr[0] = argStr[0].Trim();
				if (bbsLabel.CompareTo(argStr[0]) == 0)
				{
					strDataLabel = argStr[0];
				}
			}
			return strDataLabel;
		}

		/// <summary>
		/// 読取文字列へのdata,bssキーワード担当範囲検出
		/// </summary>
		/// <param name="strLineData">セクション検査文字列</param>
		/// <param name="strSectionWord">セクションワード</param>
		/// <returns>範囲内フラグ</returns>	
		private bool IsDataBssWord(string strLineData, string strSectionWord)
		{
			string[] stTokens;
			int keyAddress = 0;
			bool bResult = true;

			// Empty and null lines count as matches, which lets callers stop at blank lines and at
			// end of file.
			if (strLineData != "" && strLineData != null)
			{
				//文字列を単語毎に分解しstigArrayに代入
				stTokens = LineDecomposesToken(strLineData);
				keyAddress = IsKeyWordPoint(stTokens, strSectionWord);//dataキーワード検出
				if (keyAddress == -1)
				{//	範囲内外フラグ初期値は範囲内≫発見出来ない場合:範囲外
					bResult = false;
				}
			}
			return bResult;
		}

		/// <summary>
		/// 調べたい単語の前後がスペース・行頭・行末か判定
		/// </summary>
		/// <param name="label">全体文字列</param>
		/// <param name="key_word">キーワード</param>
		/// <param name="pos">検索単語の位置</param>
		/// <returns>固有ワード(先頭・末)フラグ</returns>	
		private bool IsKeyWordLabel(string label, string key_word, int pos)
		{
			bool stDataBuffer = false;
			string stBuffer = "";
			int count = 0;
			int iIndex = 0;
			if (pos != 0)
			{
				stBuffer = label.Substring((pos - 1), 1);
				if ((stBuffer.CompareTo(" ") != 0) && (stBuffer.CompareTo("\t") != 0) && (stBuffer.CompareTo("/") != 0))
				{
					stDataBuffer = true;
				}
				else
				{
					count = key_word.Length;
					iIndex = pos + count;
					stBuffer = label.Substring(iIndex, 1);
					if ((stBuffer.CompareTo(" ") != 0) && (stBuffer.CompareTo("\t") != 0))
					{
						stDataBuffer = true;
					}
				}
			}
			return stDataBuffer;
		}

		/// <summary>
		/// Stores eByte in stElementByte at the parsed type number. A non-numeric type or an index
		/// outside the array is ignored.
		/// </summary>
		private void GetElementByte(string type, string eByte)
		{
			try
			{
				int iIndex = 0;
				iIndex = int.Parse(type);
				stElementByte[iIndex] = eByte;
			}
			catch
			{
			}
		}


		/// <summary>
		/// typedef等情報解析。dataIndex,bssIndex配列へ分布
		/// </summary>
		/// <returns>ファイルの有無</returns>	
		private bool GetTypedefInfo(string stFileNmae)
		{
			string[] stElement;
			string	stbuffer	= "";
			bool	bFlag				= true;
			bool	bRet				= true;
			FileInfo fileChk = new FileInfo(stFileNmae);
			if (fileChk.Exists)
			{
				// A and L extension files are not parsed but still count as present.
				stElement = stFileNmae.Split('.');

				if (DBMparentForm.stAExtension == stElement[stElement.Length-1].ToLower())
				{
					bFlag = false;
				}
				if (DBMparentForm.stLExtension == stElement[stElement.Length - 1].ToLower())
				{
					bFlag = false;
				}
				if (bFlag)
				{
					// The line counter restarts for each file.
					iSourceLineCount = 0;
					StreamReader chkFile = new StreamReader(stFileNmae, System.Text.Encoding.Default);//ファイルから絶対ラベル検索
					while(chkFile.Peek() > -1)
					{
						stbuffer = chkFile.ReadLine();
						stbuffer = EliminatNotRelated(stbuffer);
						// TypedeRecode may read further lines from the same reader, so the outer
						// loop resumes after whatever it consumed.
						TypedeRecode(stbuffer, chkFile,stFileNmae);

					}
					chkFile.Close();
				}
			}
			else
			{
				// A missing file shows a message and returns false, which stops MakeUserAreaLabel.
				System.Windows.Forms.DialogResult dr1 = MessageBox.Show(stFileNmae + "が有りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				bRet = false;
			}
			return bRet;
			
		}

		/// <summary>
		/// 解析対象文字列から転記対象外のキーワードを空白文字へ置換
		/// </summary>
		///<param name="argBuff">解析前の1行文字列</param>
		/// <returns>置換後文字列</returns>	
		private string EliminatNotRelated(string argBuff)
		{
			string stIdOut			= argBuff;
			// "volatile" is replaced as a substring, including inside longer identifiers, with a
			// tab that LineDecomposesToken treats as a separator; for example, "volatile int x;"
			// becomes "\t int x;".
			stIdOut = stIdOut.Replace(stVolatile_imm, "\t");
			return stIdOut;
		}

		/// <summary>
		///	typedef文の処理。構造体解析;構造体の変数定義部分の支障が出ていた
		/// </summary>
		///<param name="argBuff">解析対象の1行文字列</param>
		///<param name="rdStream">読取中のストリーム</param>
		///<param name="stFileNmae">解析対象ファイル名</param>
		private void TypedeRecode(string argBuff, StreamReader rdStream, string stFileNmae)
		{
			string[] stCommand;
			string[] stExtension;
			string stBuffer = "";
			int opType		= 0;
			int operat		= 0;
			int iSinganed	= -1;
			bool bMatch		= false;
			int iStructCount = 0;
			bool bFlag		= false;
			string stStructRecode = "";
			bool stAddFlag	= false;
			bool bRetEnd	= false;
			stCommand		= LineDecomposesToken(argBuff);

			// A line whose first token is type-table entry 10 or 11 is read to its closing ";" by
			// MemberRecode. When the result holds both "{" and "}" as fields, its name is
			// registered with the member token list as its value; duplicate names are ignored.
			if (stCommand[0] == DBMparentForm.stTypedefType_imm[10] || stCommand[0] == DBMparentForm.stTypedefType_imm[11])
			{
				stBuffer			= MemberRecode(stCommand, rdStream, stFileNmae, 2);
				stExtension			= stBuffer.Split(',');
				stAddFlag	= false;
				if(IsKeyWordPoint(stExtension, "{") != -1 && IsKeyWordPoint(stExtension, "}") != -1)
				{
					stAddFlag = true;
				}
				if(stAddFlag)
				{
					stCommand				= stBuffer.Split(' ');
					try
					{
						structFlag = true;
						TypedefHashArray.Add(stCommand[0], stCommand[1]);
					}
					catch
					{
					}
				}
			}
			else
			{
				// Otherwise a "typedef" token starts alias handling; lines without one leave the
				// table unchanged.
				opType			= IsKeyWordPoint(stCommand, stTypedef_imm);
				do
				{
					if (opType != -1)
					{
						structFlag = true;
						// With "unsigned", tokens 1 and 2 are merged and tokens 3 and 4 move up
						// one slot, which lines up only when typedef is token 0 and the sign is
						// token 1.
						if (IsKeyWordPoint(stCommand, stSingned_imm[0]) != -1)
						{
							iSinganed = 0;			//unsigned符号判定
							stCommand[1] = stCommand[1] + " " + stCommand[2];
							stCommand[2] = stCommand[3];
							stCommand[3] = stCommand[4];
						}
						else if (IsKeyWordPoint(stCommand, stSingned_imm[1]) != -1)
						{
							iSinganed = 1;			//signed符号判定
						}
						FunctionCallingDefinSeparate(ref stCommand);
						// The first type-table entry present on the line gives the type number. If
						// none is present, following lines are read until one appears, and an
						// empty line ends the method without registering anything.
						for (operat = 0; operat < DBMparentForm.stTypedefType_imm.Length; operat++)
						{//変数型検索
							opType = IsKeyWordPoint(stCommand, DBMparentForm.stTypedefType_imm[operat]);
							if (opType != -1)
							{
								iStructCount = operat;
								stAddFlag = true;
								break;
							}
						}
						if (!stAddFlag)
						{
							while (true)
							{
								stBuffer = rdStream.ReadLine();
								if(stBuffer == "")
								{
									bRetEnd = true;
									break;
								}
								stBuffer = EliminatNotRelated(stBuffer);
								iSourceLineCount++;
								stCommand = LineDecomposesToken(stBuffer);
								if(iSinganed == -1)
								{ //単語配列内の文字列配置を優先順探索
									if (IsKeyWordPoint(stCommand, stSingned_imm[0]) != -1)
									{
										iSinganed = 0;			//unsigned符号判定
									}
									else if (IsKeyWordPoint(stCommand, stSingned_imm[1]) != -1)
									{
										iSinganed = 1;			//signed符号判定
									}
								}
								for (operat = 0; operat < DBMparentForm.stTypedefType_imm.Length; operat++)
								{//変数型検索
									opType = IsKeyWordPoint(stCommand, DBMparentForm.stTypedefType_imm[operat]);
									if (opType != -1)
									{
										iStructCount = operat;
										stAddFlag = true;
										break;
									}
								}
								if (stAddFlag)
								{
									break;
								}
							}
							if(bRetEnd)
							{
								return;
							}
						}
						// Entries 10 and 11 parse a braced body through MemberRecode and register
						// its name. The continue then reaches the while test with bFlag still
						// false, which ends the loop.
						switch (iStructCount)
						{
							case 10://enum
								stBuffer = MemberRecode(stCommand, rdStream, stFileNmae, 1);
								stExtension = stBuffer.Split(' ');
								iStructCount = 10;
								try
								{
									TypedefHashArray.Add(stExtension[0], stExtension[1]);
								}
								catch
								{
								}
								continue;
							case 11://union
								stBuffer = MemberRecode(stCommand, rdStream, stFileNmae, 1);
								stExtension = stBuffer.Split(' ');
								iStructCount = 11;
								try
								{
									TypedefHashArray.Add(stExtension[0], stExtension[1]);
								}
								catch
								{
								}
								continue;
						}
						if(iSinganed == -1)
						{
							iSinganed = 1;
						}
						bMatch					= false;
						// The alias is the token after the type token, or else the first token of
						// the next non-empty line. It is registered with the type number as text,
						// so a typedef of entry n to "T" stores "T" mapped to "n".
						if(opType < stCommand.Length-1)
						{
							opType++;
							if(stCommand[opType] != "")
							{
								stStructRecode		= stCommand[opType];
								bMatch				= true;
							}
						}
						while(!bMatch)
						{
							stBuffer = rdStream.ReadLine();
							stBuffer = EliminatNotRelated(stBuffer);
							iSourceLineCount++;
							stCommand = LineDecomposesToken(stBuffer);
							if((stCommand.Length!=0) && (stCommand[0] != "") && (stCommand[0] != null))
							{
								opType = 0;
								stStructRecode = stCommand[opType];
								bMatch = true;
							}
						}
						try
						{
							TypedefHashArray.Add(stStructRecode, iStructCount.ToString());
						}
						catch
						{
						}
						// If tokens remain after the alias, they are shifted to the front, and
						// another typedef on the same line restarts the loop.
						bFlag				= false;
						opType ++;
						if(opType != stCommand.Length-1)
						{
							int count = stCommand.Length-opType;
							for(operat = 0;operat<count;operat++)
							{
								stCommand[operat] = stCommand[opType];
								stCommand[opType] = "";
								opType ++;
							}
							opType		= IsKeyWordPoint(stCommand, stTypedef_imm);
							if(opType != -1)
							{
								bFlag	= true;
							}
						}
					}
				} while (bFlag);
			}
		}

		/// <summary>
		/// Stringの情報を型の叙述数値に置き替え
		/// </summary>
		/// <param name="argTypeStr">検索String</param>
		/// <returns>検出数値※型符号なし</returns>	
		private int GetTypeNo(string argTypeStr)
		{
			int unIndex	= 0;
			for(unIndex=0;unIndex<DBMparentForm.stTypedefType_imm.Length;unIndex++)
			{
				if(argTypeStr == DBMparentForm.stTypedefType_imm[unIndex])
				{
					break;
				}
			}
			return unIndex;
		}

		/// <summary>
		/// 構造体のメンバーをpoinerType型に変換
		/// </summary>
		/// <param name="argStr">解析文字列配列</param>
		/// <param name="rdStream"></param>
		/// <param name="stFileNmae"></param>
		/// <param name="type"></param>
		/// <returns>変換後文字列</returns>	
		private string MemberRecode(string[] argStr, StreamReader rdStream,string stFileNmae,int type)
		{
			string[] stCommand;
			ArrayList stRecode							= new ArrayList();
			string stBuffer								= "";
			string stData								= "";
			string stStructName						= "";
			int operat									= 0;
			int index									= 0;
			string[] stFormat							= stFileNmae.Split('\\');
			stCommand									= argStr;
			// GetMemberData gathers tokens from argStr onward up to the ";" that closes the
			// statement at brace depth 0, reading more lines as needed.
			stRecode									= GetMemberData(stCommand, rdStream);
			// Statements with static or const are not registered. DeleteKeyWord drops the
			// keywords, a RealEntityArray record "_<token 1>,file,path,line,d,<token 0>" is added,
			// and "" is returned.
			if(IsRealEntity(stRecode))
			{
				// ChangeKeyWordToTypeNo turns type names into numbers. For type 1, the name is the
				// token before the final ";", and a token 1 other than "{" is split off as a
				// variable record. For type 2, the name is token 1, and a token before ";" other
				// than "}" is the variable.
				stRecode = ChangeKeyWordToTypeNo(stRecode);
				if(type==1)
				{
					stStructName = stRecode[stRecode.Count-2].ToString();
					stRecode.RemoveAt(stRecode.Count-2);
					stData = stRecode[1].ToString();
					if(stData != "{")
					{
						RealEntityArray.Add("_"+stStructName + "," + stFormat[stFormat.Length - 1] + "," + stFileNmae + "," + iSourceLineCount.ToString() + ",d,"+stRecode[1].ToString());
						stRecode.RemoveAt(1);
					}
				}
				else
				{
					stStructName = stRecode[1].ToString();
					stRecode.RemoveAt(1);
					stData = stRecode[stRecode.Count-2].ToString();
					if(stData != "}")
					{
						RealEntityArray.Add("_"+stStructName + "," + stFormat[stFormat.Length - 1] + "," + stFileNmae + "," + iSourceLineCount.ToString() + ",d,"+stRecode[stRecode.Count-2].ToString());
						stRecode.RemoveAt(stRecode.Count-2);
					}
				}
				stData = "";
				// The output is "name " plus every token but the last ";" joined with commas and
				// ended by ";". For example, type 2 on "K tag { n a ; } v ;", where n is a type
				// number, records "_tag,...,v" and returns "tag K,{,n,a,;,},;", with K the number
				// for the keyword.
				operat = stRecode.Count - 1;
				for (index = 0; index < operat; index++)
				{
					stData = stData + stRecode[index].ToString() + ",";
				}
				stData = stData + ";";
				stData = stStructName + " " + stData;
			}
			else
			{
				stRecode = DeleteKeyWord(stRecode);
				RealEntityArray.Add("_"+stRecode[1].ToString() + "," + stFormat[stFormat.Length - 1] + "," + stFileNmae + "," + iSourceLineCount.ToString() + ",d," + stRecode[0].ToString());
				stData = "";
			}
			return stData;
		}
		#endregion

		/// <summary>
		/// 文の終端(;)までの単語を収集
		/// </summary>
		/// <returns>単語配列</returns>	
		private System.Collections.ArrayList GetMemberData(string[] argStr, StreamReader rdStream)
		{
			string[] stCommand;
			ArrayList stReturn		= new ArrayList();
			ArrayList stBlank		= new ArrayList();
			int stBrace				= 0;
			int operat				= 0;
			bool bEndFlag			= true;
			int iOut				= 0;
			string stTmp			= "";
			stCommand				= argStr;

			// Tokens are gathered until a ";" at brace depth 0, which is kept as the last element;
			// empty tokens are skipped.
			do
			{
				iOut = stCommand.Length;
				for (operat = 0; operat < iOut; operat++)
				{
					if (stCommand[operat] == "{")
					{
						stBrace++;
					}
					if (stCommand[operat] == "}")
					{
						stBrace--;
					}
					if (stCommand[operat] == ";" && stBrace == 0)
					{
						bEndFlag		= false;
						stReturn.Add(stCommand[operat]);
						break;
					}
					else
					{
						if (stCommand[operat] != "" && stCommand[operat] != null)
						{
							stReturn.Add(stCommand[operat]);
						}
					}
				}
				if (bEndFlag)
				{

					stTmp = rdStream.ReadLine();
					stTmp = EliminatNotRelated(stTmp);
					iSourceLineCount++;
					stCommand = LineDecomposesToken(stTmp);
					// An empty line tokenises to a single null, which is turned into "" so the
					// next pass adds nothing.
					if (stCommand[0] == null)
					{
						stCommand[0] = "";
					}
					else
					{

						// On continuation lines, function-pointer declarations are collapsed, and
						// the first "*" overwrites token 0. So "char *p;" becomes "*", "p", ";"
						// and the member type is recorded as "*". The first line passed in is not
						// treated this way.
						FunctionCallingDefinSeparate(ref stCommand);
						if(stCommand.Length != 1 || stCommand[0] != "")
						{
							stBlank = new ArrayList();
							for(operat=0;operat<stCommand.Length;operat++)
							{
								if(stCommand[operat] == "*")
								{
									stCommand[0] = "*";
									stCommand[operat] = "";
									break;
								}
							}
							for(operat=0;operat<stCommand.Length;operat++)
							{
								if(stCommand[operat] != "")
								{
									stBlank.Add(stCommand[operat]);
								}
							}
							stCommand = new String[stBlank.Count];
							for (operat = 0; operat < stBlank.Count; operat++)
							{
								stCommand[operat] = stBlank[operat].ToString();
							}
						}
					}
				}
			} while (bEndFlag);
			return stReturn;
		}
		/// <summary>
		/// 文字列を単語配列に代入
		/// </summary>
		/// <param name="argStr">単語文字列</param>
		/// <returns>文字列配列</returns>	
		private string[] LineDecomposesToken(string argStr)
		{
			string[] stArray;
			string stData			= "";
			int index				= 0;
			int stMax				= 0;
			ArrayList stRet			= new ArrayList();
			if(argStr != "" && argStr != null)
			{
				// Comments are removed first. Then operators, brackets, braces and ";" are padded
				// with commas, tabs and spaces become commas, and the text is split; commas in the
				// source also act as separators.
				stData = DeleteCommnt(argStr);

				if(stData != "")
				{
					//===============
					// 四則演算対応
					//===============
					stData = stData.Replace("+", ",+,");
					stData = stData.Replace("-", ",-,");
					stData = stData.Replace("/", ",/,");
					stData = stData.Replace("*", ",*,");
					stData = stData.Replace("(", ",(,");
					stData = stData.Replace(")", ",),");
					stData = stData.Replace("[", ",[,");
					stData = stData.Replace("]", ",],");
					stData = stData.Replace("{", ",{,");
					stData = stData.Replace("}", ",},");
					stData = stData.Replace(";", ",;,");
					stData = stData.Replace("\t", ",");
					stData = stData.Replace(" ", ",");
					stArray	= stData.Split(',');
					for(index=0;index<stArray.Length;index++)
					{
						if(stArray[index] != "")
						{
							stRet.Add(stArray[index]);
						}
					}
					stArray = new String[stRet.Count];
					for(index=0;index<stRet.Count;index++)
					{
						stArray[index] = stRet[index].ToString();
					}
					RemakeDlongToken(ref stArray);
					stMax = stArray.Length;
					stData = "";
					// The rebuilt string ends in a comma, so the result always ends with one empty
					// element, which is why callers loop to Length - 1 or stop at "". For example,
					// "int a[4];" gives "int","a","[","4","]",";","". Empty, null or comment-only
					// input gives a one-element array holding null.
					for(index=0;index<stMax;index++)
					{
						if(stArray[index] != "")
						{
							stData = stData + stArray[index] + ",";
						}
					}
					stArray		= stData.Split(',');
				}
				else
				{
					stArray = new String[1];
				}
			}
			else
			{
				stArray = new String[1];
			}
			return stArray;
		}
		/// <summary>
		/// 単語配列に/*ブロック用コメント除去
		/// </summary>
		/// <param name="argStr">単語文字列</param>
		/// <returns>コメント除去後文字列</returns>	
		private string DeleteCommnt(string argStr)
		{
			string[] stArray;
			string	stData		= "";
			string	stCommntStr = "";				// CHar型Stringへ変換用
			int		iNextIndex	= 0;
			stData				= argStr;
			stData				= stData.Replace("//", "\b\v");
			stData				= stData.Replace("/*", "\b\f");
			stData				= stData.Replace("*/", "\b\a");
			stArray				= stData.Split('\b');
			stData				= "";
			iNextIndex			= 0;
			for(;iNextIndex<stArray.Length;iNextIndex++)
			{
				if(stArray[iNextIndex] != "")
				{
					stCommntStr = stArray[iNextIndex].Substring(0,1);
					if(stCommntStr == "\v" )
					{
						bCommtNextFlag		= false;
						break;
					}
					if(stCommntStr == "\f")
					{
						bCommtNextFlag		= true;
					}
					if(stCommntStr == "\a")
					{
						bCommtNextFlag = false;
						if(stArray[iNextIndex].Length > 1)
						{
							stArray[iNextIndex] = stArray[iNextIndex].Replace('\a',' ');
						}
					}
					if(!bCommtNextFlag && stArray[iNextIndex] != "\a" )
					{
						stData = stData + stArray[iNextIndex];
					}
				}
			}
			return stData;
		}
		/// <summary>
		/// 検出したキーワードを単語(Array)順で検出する
		/// </summary>
		/// <param name="argStr">単語配列</param>
		/// <param name="word">キーワード</param>
		/// <returns>文字列配列要素番号（見つからない場合－１）</returns>	
		public static int IsKeyWordPoint(string[] argStr, string word)
		{
			int iReurn		= -1;
			int iMax		= 0;
			int iOut		= 0;
			// Returns the index of the first element equal to word, or -1; the single-null array
			// from LineDecomposesToken counts as having no tokens.
			if(argStr.Length == 1 && argStr[0] == null)
			{
				iReurn = -1;
			}
			else
			{
				iMax = argStr.Length;
				for(iOut=0;iOut<iMax;iOut++)
				{
					if(argStr[iOut].CompareTo(word) == 0)
					{
						iReurn = iOut;
						break;
					}
				}
			}
			return iReurn;
		}

		/// <summary>
		/// 実態有りか判定
		/// </summary>
		/// <param name="MemberArray">アドレスを含む情報</param>
		/// <returns>実態有りフラグ</returns>	
		private bool IsRealEntity(ArrayList MemberArray)
		{
			bool bReturn	= true;
			// Returns false when the tokens include static or const.
			if  (IsKeyWordArrayPoint(MemberArray, stStatic_imm)!=-1 || 
				IsKeyWordArrayPoint(MemberArray, stConst_imm)!=-1	){
				bReturn = false;
			}
			else if(IsKeyWordArrayPoint(MemberArray, stStatic_imm)!=-1 ){
				bReturn = false;
			}
			return bReturn;
		}
		/// <summary>
		/// キーワード検索
		/// </summary>
		/// <param name="argStr">検体キーワード配列</param>
		/// <param name="word">答ワードキーワード</param>
		/// <returns>ヒット番号</returns>	
		private int IsKeyWordArrayPoint(ArrayList argStr, string word)
		{
			int iRet	= -1;
			int iMax	= 0;
			int iOut	= 0;
			if(argStr.Count == 1 && argStr[0].ToString() == null)
			{
				iRet = -1;
			}
			else
			{
				iMax	= argStr.Count;
				for(iOut=0;iOut<iMax;iOut++)
				{
					if(argStr[iOut].ToString().CompareTo(word) == 0)
					{
						iRet = iOut;
						break;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// 単語配列内の文字列をタイプ番号に変換
		/// </summary>
		/// <param name="argStr">変換前ArrayList</param>
		/// <returns>変換後ArrayList</returns>
		private ArrayList ChangeKeyWordToTypeNo(ArrayList argStr)
		{
			ArrayList retArray	= new ArrayList();

			int iIndex		= 0;
			int iIndex2		= 0;
			bool bFound		= false;
			bool bOperat	= false;
			bool bRefSing	= false;//signed unsigned参照付き文字列
			string stBuffer	= "";
			for(iIndex=0;iIndex<argStr.Count;iIndex++)
			{
				bFound = false;
				bOperat = false;
				// Sign words and "typedef" are dropped. A sign is held in stBuffer and joined to
				// the next type name, so "unsigned" followed by a type word X gives the key
				// "unsigned X". Tokens between "[" and "]" are copied unchanged.
				if(argStr[iIndex].ToString() == stSingned_imm[0])
				{// パラメータ文字が符号:unsignedの場合
					stBuffer = argStr[iIndex].ToString();
					bOperat	= true;
				}
				if(argStr[iIndex].ToString() == stSingned_imm[1])
				{// パラメータ文字が符号:signedの場合
					stBuffer = argStr[iIndex].ToString();
					bOperat	= true;
				}
				if(argStr[iIndex].ToString() == stTypedef_imm)
				{
					bOperat = true;
				}
				if (argStr[iIndex].ToString() == "[")
				{
					bRefSing = true;
				}
				if (argStr[iIndex].ToString() == "]")
				{
					bRefSing = false;
				}
				if(!bOperat)
				{

					// long long キーワードのダブルバッファリング解除
					if (!bRefSing)
					{
						for (iIndex2 = 0; iIndex2 < DBMparentForm.stTypedefType_imm.Length; iIndex2++)
						{
							if (argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[iIndex2])
							{
								// Entries 10, 11, 12, 15, 16 and 22 discard any pending sign
								// before the lookup.
								if (
										(argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[10])
										|| (argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[11])
										|| (argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[12])
										|| (argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[22])
										|| (argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[15])
										|| (argStr[iIndex].ToString() == DBMparentForm.stTypedefType_imm[16])
									)
								{//符号判定が先にあると初期化しない
									stBuffer = "";
								}
								if (stBuffer == "")
								{
									stBuffer = argStr[iIndex].ToString();
								}
								else
								{
									stBuffer = stBuffer + " " + argStr[iIndex];
								}
								bFound = true;
								break;
							}
						}
					}
					if (bFound)
					{
						// The looked-up value, normally the type number, replaces the type words.
						// Tokens that are not table entries, such as earlier typedef aliases, pass
						// through as text for MemberTypeReplace to resolve later.
						retArray.Add(TypedefHashArray[stBuffer].ToString());
						stBuffer = "";
					}
					else if(!bOperat)
					{
						retArray.Add(argStr[iIndex].ToString());
					}
				}
			}
			return retArray;
		}
		/// <summary>
		/// 単語配列から本当にいらないキーワード除去処理
		/// </summary>
		/// <param name="MemberArray">本当にいらないキーワード除去前</param>
		/// <returns>本当にいらないキーワード除去後</returns>	
		private ArrayList DeleteKeyWord(ArrayList MemberArray)
		{
			int iIndex			= 0;
			bool bOperat		= true;
			ArrayList argResult			= new ArrayList();
			// Drops static, const and type-table entries 10 and 11; all other tokens are kept in
			// order.
			for(iIndex=0;iIndex<MemberArray.Count;iIndex++)
			{
				bOperat = true;
				if(MemberArray[iIndex].ToString() == stStatic_imm)
				{
					bOperat = false;
				}
				if(MemberArray[iIndex].ToString() == stConst_imm)
				{
					bOperat = false;
				}
				if (MemberArray[iIndex].ToString() == DBMparentForm.stTypedefType_imm[10])
				{
					bOperat = false;
				}
				if (MemberArray[iIndex].ToString() == DBMparentForm.stTypedefType_imm[11])
				{
					bOperat = false;
				}
				if(bOperat)
				{
					argResult.Add(MemberArray[iIndex].ToString());
				}
			}
			return argResult;
		}

		/// <summary>
		/// アセンブラブレーク情報を__usertext_.a2lへ統合
		/// </summary>
		public void MergeBreakAddress()
		{
			string[] stElement;
			string stGetLine		="";
			string stOldLine		="";
			string stReadLine		="";
			int iASM				= 0;
			int iCSM				= 0;
			int iOperand			= 0;
			int iIndex				= 0;
			int iArrayMax			= 0;
			ArrayList tmpArray		= new ArrayList();
			ArrayList ChangeListInfo	= new ArrayList();
			FileInfo chkFileInfo = new FileInfo(DBMparentForm.stDebugPath + "__AsmBreakMerge_.a2l");
			// Runs only when __AsmBreakMerge_.a2l exists. Its lines are merged with the current
			// __usertext_.a2l, sorted by the address in the first field, revised by
			// CompilInsertNOPBreakRevision, and written back with consecutive duplicates
			// collapsed.
			if (chkFileInfo.Exists)
			{
				StreamReader rdBreakMerge				= new StreamReader(DBMparentForm.stDebugPath + "__AsmBreakMerge_.a2l", System.Text.Encoding.Default);
				while (rdBreakMerge.Peek() > -1)
				{
					stReadLine = rdBreakMerge.ReadLine();
					tmpArray.Add(stReadLine);

					stElement = stReadLine.Split(',');
					if(stElement[stElement.Length-1] == "a")
					{
						iASM++;
					}
					else
					{
						iCSM++;
					}
				}
				rdBreakMerge.Close();
				StreamReader usertext_a2l = new StreamReader(DBMparentForm.stDebugPath + "__usertext_.a2l", System.Text.Encoding.Default);				
					while (usertext_a2l.Peek() > -1)
					{
						stReadLine = usertext_a2l.ReadLine();
						tmpArray.Add(stReadLine);
					}
				usertext_a2l.Close();
				tmpArray.Sort();
				CompilInsertNOPBreakRevision(ref tmpArray, ref ChangeListInfo);
				iArrayMax = tmpArray.Count;
				StreamWriter wrtUserText_a2l = new StreamWriter(DBMparentForm.stDebugPath + "__usertext_.a2l", false, System.Text.Encoding.Default);
					for (iIndex = 0; iIndex < iArrayMax; iIndex++)
					{
						stGetLine = tmpArray[iIndex].ToString();
						// Duplicates are dropped only when adjacent; this covers identical lines
						// after the sort and the repeated copy the revision step can add.
						if (stOldLine.CompareTo(stGetLine) != 0)
						{
							wrtUserText_a2l.WriteLine(tmpArray[iIndex].ToString());
							stOldLine = stGetLine;
							iOperand++;
						}
					}
				wrtUserText_a2l.Close();
				StreamWriter wrtUserText_a2l_ = new StreamWriter(DBMparentForm.stDebugPath + "__usertext_.cnt", false, System.Text.Encoding.Default);
					// The count file receives the number of lines actually written.
					wrtUserText_a2l_.Write(iOperand);
				wrtUserText_a2l_.Close();
				// The merge file is deleted once merged, so a second call does nothing. The listed
				// source lines are then swapped on disk.
				chkFileInfo.Delete();
				SourceLineExchange(ChangeListInfo);
			}
		}
		/// <summary>
		/// 変更対象ソースファイルの行を入れ替え
		/// </summary>
		private void SourceLineExchange(ArrayList ChangeListInfo)
		{
			StreamReader rdFile;
			StreamWriter wrtFile;
			string[] stElement;
			string[] stSource = new string[1];
			int iFileIndex;
			int iIndex = 0;
			string stOldFile = "";
			string stBackWork = "";
			int index = 0;
			ArrayList rdArray = new ArrayList();
			// Records are grouped by the path in field 4. Each file is loaded whole, edited in
			// memory, and written back when the path changes and after the last record, so
			// consecutive records for one file share a single load.
			for (iFileIndex = 0; iFileIndex < ChangeListInfo.Count; iFileIndex++)
			{
				stElement = ChangeListInfo[iFileIndex].ToString().Split(',');
				if (stOldFile != stElement[4])
				{
					if (stOldFile != "")
					{
						wrtFile = new StreamWriter(stOldFile, false, System.Text.Encoding.Default);
						for (iIndex = 0; iIndex < rdArray.Count; iIndex++)
						{
							wrtFile.WriteLine(rdArray[iIndex].ToString());
						}
						wrtFile.Close();

					}
					stOldFile = stElement[4];
					rdArray = new ArrayList();
					rdFile = new StreamReader(stOldFile, System.Text.Encoding.Default);
					while (rdFile.Peek() > -1)
					{
						rdArray.Add(rdFile.ReadLine());
					}
					rdFile.Close();
				}
				// Field 5 is used as a 0-based index: when line index + 2 does not contain ";#",
				// lines index and index + 1 are swapped. For example, field 5 = 10 checks
				// rdArray[12] and swaps rdArray[10] with rdArray[11]. Files are rewritten in the
				// default encoding.
				index = int.Parse(stElement[5]);
				if (rdArray.Count > index + 2)
				{
					stSource = System.Text.RegularExpressions.Regex.Split(rdArray[index + 2].ToString(), ";#");
				}
				if (stSource.Length < 2)
				{
					stBackWork = rdArray[index].ToString();
					rdArray[index] = rdArray[index + 1].ToString();
					rdArray[index + 1] = stBackWork;
				}
			}
			if (stOldFile != "")
			{
				wrtFile = new StreamWriter(stOldFile, false, System.Text.Encoding.Default);
				for (iIndex = 0; iIndex < rdArray.Count; iIndex++)
				{
					wrtFile.WriteLine(rdArray[iIndex].ToString());
				}
				wrtFile.Close();
			}
		}

		/// <summary>
		/// Compilの命令文として出力されたNOPを追い出し命令としての認識に改変
		/// 0x0x_X.nm , 0x0x_X.nm 解析ファイル読取文字列を再解析
		/// </summary>
		private void CompilInsertNOPBreakRevision(ref ArrayList breakArray, ref ArrayList ChangeListInfo)
		{
			string[] stElement, stExtension;
			int iNumber;
			string stKind, stAddress, stFuncLabel, stLineNo;
			int iIndex = 0;
			ArrayList retData = new ArrayList();
			// Each record must end with a macro number that fits a short. A C line record (99 with
			// "c") is not kept. The record after it is copied and listed in ChangeListInfo. The
			// record after that is added twice: once rewritten with the C record's kind, address,
			// label and line, "c" and a C-extension path, keeping its own fields 0 and 7, and once
			// unchanged.
			for (; iIndex < breakArray.Count; iIndex++)
			{
				stElement = breakArray[iIndex].ToString().Split(',');
				iNumber = short.Parse(stElement[stElement.Length - 1]);
				//break分類が'C'なら
				if (iNumber == 99 && stElement[stElement.Length - 2] == "c")
				{
					stKind = stElement[1];
					stAddress = stElement[2];
					stFuncLabel = stElement[3];
					stLineNo = stElement[5];
					iIndex++;
					retData.Add(breakArray[iIndex].ToString());
					ChangeListInfo.Add(breakArray[iIndex].ToString());
					iIndex++;
					stElement = breakArray[iIndex].ToString().Split(',');
					// When that second record is itself a "c" record, the index steps back. The
					// copied record is then added a second time, and the "c" record is handled on
					// the next pass.
					if (iNumber == 99 && stElement[stElement.Length - 2] == "c")
					{
						//中間に違うフラグが有ると無かった事になる為戻す
						iIndex--;
					}
					else
					{
						stElement[1] = stKind;
						stElement[2] = stAddress;
						stElement[3] = stFuncLabel;
						stExtension = stElement[4].Split('.');
						stElement[4] = stExtension[0] + "." + DBMparentForm.stCExtension;
						stElement[5] = stLineNo;
						stElement[6] = "c";
						retData.Add(stElement[0] + "," + stElement[1] + "," + stElement[2] + "," + stElement[3] + "," + stElement[4] + "," + stElement[5] + "," + stElement[6] + "," + stElement[7]);

					}
				}
				retData.Add(breakArray[iIndex].ToString());
			}
			breakArray = retData;
		}

		/// <summary>
		/// ラベルA2Lの配列要素・メンバ定数を確定
		/// </summary>
		public void BssLabelConstDecision()
		{
			string[] stElement;
			string stResult = "";
			int iIndex = 0;
			int iCount = 0;
			int iCount2 = 0;
			// Works on the DBMparentForm.strctLabelA2L entries. Macro names inside brackets in
			// their array text and tab-separated member parameters are replaced by values,
			// unresolved names are retried after DefineReconvert, and the array text is finally
			// turned into numeric dimensions.
			defineArray = new Hashtable();
			sourceArray = DBMparentForm.MakeSourceFile();
			for (iIndex = 0; iIndex < DBMparentForm.strctLabelA2L.Length; iIndex++)
			{
				stElement = LineDecomposesToken(DBMparentForm.strctLabelA2L[iIndex].stArrangement);
				// Bracket tokens of the array text are resolved ("E" in notFindArray), and the
				// tokens are rejoined without separators.
				stElement = ConvertConstParameter(iIndex, stElement,"E");
				stResult = "";
				for (iCount = 0; iCount < stElement.Length; iCount++)
				{
					if (stElement[iCount] != "")
					{
						stResult = stResult + stElement[iCount];
					}
				}
				DBMparentForm.strctLabelA2L[iIndex].stArrangement = stResult;
				if (DBMparentForm.strctLabelA2L[iIndex].stMemberPar != "")
				{
					stElement = DBMparentForm.strctLabelA2L[iIndex].stMemberPar.Split('\t');
					stElement = ConvertConstParameter(iIndex, stElement,"M");
					// Member parameters are resolved ("M"), and RewriteA2L evaluates each bracket
					// expression.
					RewriteA2L(iIndex, stElement);
				}
			}
			DefineReconvert();
			// Only "M" entries are retried: the stored value is looked up again, converted from
			// hex to decimal, placed at the saved token index, and the parameters are rewritten.
			for (iCount = 0; iCount < notFindArray.Count; iCount++)
			{
				stElement = notFindArray[iCount].ToString().Split(',');
				if (stElement[0] == "M")
				{
					iIndex = short.Parse(stElement[1]);
					iCount2 = short.Parse(stElement[2]);
					stResult = SearchDefine(stElement[3]);
					stResult = ConvertHexToNemString(stResult);
					stElement = DBMparentForm.strctLabelA2L[iIndex].stMemberPar.Split('\t');
					stElement[iCount2] = stResult;
					RewriteA2L(iIndex, stElement);
				}
			}
			for (iIndex = 0; iIndex < DBMparentForm.strctLabelA2L.Length; iIndex++)
			{
				try
				{
					stResult = DBMparentForm.strctLabelA2L[iIndex].stArrangement;
					// An empty result (no brackets) becomes "[iLength]". Any exception, such as a
					// non-numeric dimension or a zero product in ConstantReorganization, gives
					// "[1]".
					stResult = ConstantReorganization(stResult, DBMparentForm.strctLabelA2L[iIndex].iLength, DBMparentForm.strctLabelA2L[iIndex].iElementByte);
					if (stResult == "")
					{
						// 配列
						stResult = "[" + DBMparentForm.strctLabelA2L[iIndex].iLength.ToString() + "]";
					}
					DBMparentForm.strctLabelA2L[iIndex].stArrangement = stResult;
				}
				catch
				{
					DBMparentForm.strctLabelA2L[iIndex].stArrangement = "[1]";
				}
			}
		}
		/// <summary>
		/// 要素内のDefineを定数名に変換
		/// </summary>
		/// <returns>変換後単語配列</returns>	
		private string[] ConvertConstParameter(int ibssIndex, string[] argParm, string strType)
		{
			string[] argStr				= argParm;
			string stDefine				= "";
			int iIndex					= 0;
			bool bReturn				= false;
			// From the first "[" on, each token inside brackets that is neither an operator nor a
			// short number is resolved. A numeric defineArray value replaces it, and a non-numeric
			// value is logged in notFindArray. An unknown name is passed to ReadDefine, whose
			// result replaces it even when that result is an expression; otherwise the name is
			// logged. For example, "[","N","]" with "#define N 8" gives "[","8","]".
			iIndex = IsKeyWordPoint(argStr, "[");
			if(iIndex != -1)
			{
				for( ; iIndex < argStr.Length ; iIndex++ )
				{
					if(argStr[iIndex] == "[")
					{
						bReturn = true;
					}
					if (argStr[iIndex] == "]")
					{
						bReturn = false;
					}
					if (bReturn && !IsCalcuTerm(argStr[iIndex]))
					{
						try
						{//no1
							short.Parse(argStr[iIndex]);
						}
						catch
						{
							stDefine = SearchDefine(argStr[iIndex]);
							if (stDefine != "")
							{
								try
								{//no2 
									short.Parse(stDefine);
									argStr[iIndex] = stDefine;
								}
								catch
								{
									// The entry is "strType,labelIndex,tokenIndex,name", where the
									// token index is the token's position in argStr.
									notFindArray.Add(strType + "," + ibssIndex.ToString() + "," + iIndex.ToString() + "," + argStr[iIndex]);
								}
							}
							else
							{
								stDefine = ReadDefine(argStr[iIndex]);
								if(stDefine != "")
								{
									argStr[iIndex] = stDefine;
								}
								else
								{
									notFindArray.Add(strType + "," + ibssIndex.ToString() + "," + iIndex.ToString() + "," + argStr[iIndex]);
								}
							}
						}
					}
				}
			}
			return argStr;
		}

		/// <summary>
		/// Define配列の値を再変換
		/// </summary>
		private void DefineReconvert()
		{
			string[] stMemArray;
			string stDefine		= "";
			int iCount			= 0;
			int iNext			= 0;
			bool bChainEnd			= false;
			ArrayList argKeyStr	= new ArrayList();
			ArrayList argValue	= new ArrayList();
			foreach (String key in defineArray.Keys)
			{
				argKeyStr.Add(key);
			}
			// The first pass normalises each value with SearchDefine, which strips integer
			// suffixes, and converts a value starting with "0x" to decimal.
			for (iCount = 0; iCount < argKeyStr.Count; iCount++)
			{
				stDefine = SearchDefine(argKeyStr[iCount].ToString());
				stDefine = ConvertHexToNemString(stDefine);
				argValue.Add(stDefine);
			}
			defineArray = new Hashtable();
			for (iCount = 0; iCount < argKeyStr.Count; iCount++)
			{
				defineArray.Add(argKeyStr[iCount].ToString(), argValue[iCount].ToString());
			}
			// The second pass follows chains: each non-operator token is replaced by its
			// definition until a lookup fails. For example, with A = "B" and B = "0x10", the first
			// pass makes B "16"; A's token then goes from "B" to "16" and stops, since "16" is not
			// a key.
			for (iCount = 0; iCount < argKeyStr.Count; iCount++)
			{
				stMemArray = argValue[iCount].ToString().Split('\t');
				for (iNext = 0; iNext < stMemArray.Length; iNext++)
				{
					if (!IsCalcuTerm(stMemArray[iNext]))
					{
						bChainEnd = false;
						stDefine = stMemArray[iNext];
						do
						{
							stDefine = SearchDefine(stDefine);
							if (stDefine != "")
							{
								stMemArray[iNext] = stDefine;
							}
							else
							{
								bChainEnd = true;
							}
						} while (!bChainEnd);
					}
				}
				stDefine = "";
				for (iNext = 0; iNext < stMemArray.Length; iNext++)
				{
					stDefine = stDefine + stMemArray[iNext] + "\t";
				}
				// The trailing tab is cut off.
				argValue[iCount] = stDefine.Substring(0, stDefine.Length - 1);
			}
			defineArray = new Hashtable();
			for (iCount = 0; iCount < argKeyStr.Count; iCount++)
			{
				defineArray.Add(argKeyStr[iCount].ToString(), argValue[iCount].ToString());
			}
		}

		/// <summary>
		///  四則演算の記号か判定
		/// </summary>
		/// <param name="argStr">要素名</param>
		/// <returns>記号判定フラグ</returns>
		private bool IsCalcuTerm(string argStr)
		{
			bool bRetern						= false;
			if(argStr == "(")
			{
				bRetern = true;
			}
			else if(argStr == ")")
			{
				bRetern = true;
			}
			else if(argStr == "*")
			{
				bRetern = true;
			}
			else if(argStr == "/")
			{
				bRetern = true;
			}
			else if(argStr == "+")
			{
				bRetern = true;
			}
			else if(argStr == "-")
			{
				bRetern = true;
			}
			else if(argStr == "[")
			{
				bRetern = true;
			}
			else if(argStr == "]")
			{
				bRetern = true;
			}
			return bRetern;
		}

		/// <summary>
		/// 16進文字列(0x～)を10進文字列に変換
		/// </summary>
		/// <returns>変換後文字列</returns>	
		private string ConvertHexToNemString(string argStr)
		{
			string stRetun		= argStr;
			string stCheck		= "";
			long lConvert		= 0;
			// Only a lowercase "0x" prefix is converted, so "0x1F" gives "31"; shorter strings and
			// other text are returned unchanged. Convert.ToInt64 throws FormatException when the
			// rest is not hex, and that exception is not caught here.
			if(argStr.Length > 1)
			{
				stCheck = argStr.Substring(0,2);
				if(stCheck == "0x")
				{
					stCheck		= argStr.Substring(2,argStr.Length-2);
					lConvert	= Convert.ToInt64(stCheck,16);
					stCheck = lConvert.ToString();
				}
				else
				{
					stCheck = argStr;
				}
				stRetun = stCheck;
			}
			return stRetun;
		}
		/// <summary>
		/// Define配列から定義値を検索
		/// </summary>
		/// <returns>定義値(未定義は空文字)</returns>	
		private string SearchDefine(string argDef)
		{
			// Returns the stored value, or "" when defineArray has no such key (the Hashtable
			// gives null and ToString throws). A value starting with an ASCII digit (bytes 48 to
			// 57) loses its integer suffix (U, L), so "16U" and "16UL" become "16"; "0x1F" stays.
			byte[] chkAry;
			int iChk		= 0;
			string stRet	= argDef;
			try
			{
				stRet = defineArray[stRet].ToString();
				try
				{
					// An empty stored value has no first byte. The index exception is caught, so
					// the method returns "" exactly as it does for a missing name.
					chkAry = System.Text.Encoding.Default.GetBytes(stRet);
					iChk = 0;
					if( chkAry[ iChk ] >=48 && chkAry[ iChk ] < 58)
					{//先頭文字が数字
						//末成候補
						stRet = stRet.TrimEnd('U', 'u', 'L', 'l');
					}
				}
				catch
				{
				}

			}
			catch
			{
				stRet = "";
			}
			return stRet;
		}

		/// <summary>
		/// メンバパラメータの配列定数を数値化してラベルA2Lへ書き戻す
		/// </summary>
		private void RewriteA2L( int A2Lindex ,string[] argMember)
		{
			string stCondition			= "";
			string[] stDefine			= argMember;
			int iIndex					= 0;
			int iReturn					= 0;
			string stData				= "";
			bool bFlag					= false;
			// The tokens inside each bracket pair are replaced by their macro values, joined into
			// one expression and blanked; at "]" the expression is evaluated and written into the
			// slot just before "]". For example, "x","[","N","*","2","]" with N = 4 evaluates
			// "4*2" and yields "x\t[\t8\t]".
			for(iIndex=0;iIndex<stDefine.Length;iIndex++)
			{
				if(stDefine[iIndex] == "[")
				{
					bFlag = true;
				}
				if(stDefine[iIndex] == "]")
				{
					iReturn = ChangeDfineToNumeric(stCondition);
					stDefine[iIndex-1] = iReturn.ToString();
					stCondition = "";
					bFlag = false;
				}
				if(bFlag && stDefine[iIndex] != "[")
				{
					stData = SearchDefine(stDefine[iIndex]);
					if(stData == "")
					{
						stCondition = stCondition + stDefine[iIndex];
					}
					else
					{
						stCondition = stCondition + stData;
					}
					stDefine[iIndex] = "";
				}
			}
			stCondition = "";
			// Non-empty tokens are rejoined with tabs, and the last token is always appended.
			for(iIndex=0;iIndex<stDefine.Length-1;iIndex++)
			{
				if(stDefine[iIndex] != "")
				{
					stCondition = stCondition + stDefine[iIndex] + "\t";
				}
			}
			stCondition = stCondition + stDefine[iIndex];
			DBMparentForm.strctLabelA2L[A2Lindex].stMemberPar = stCondition;
		}

		/// <summary>
		/// ソースファイルから#define定義を読み取る
		/// </summary>
		/// <returns>定義値(未定義は空文字)</returns>	
		private string ReadDefine(string argDefineName)
		{
			string[] stPathParts	;
			string[] stElement;
			string stReadStr	= "";
			int iIndex			= 0;
			int iIndex2			= 0;
			string stDefStr		= "";
			string stRetern		= "";
			string stRetern2	= "";
			// Scans existing project files other than L and A extension files for "#define" lines.
			// Every define read along the way is added to defineArray, and an existing entry for a
			// name is kept.
			for(iIndex=0;iIndex<sourceArray.Count;iIndex++)
			{
				stPathParts = sourceArray[iIndex].ToString().Split('.');
				if (stPathParts[stPathParts.Length - 1] != DBMparentForm.stLExtension && stPathParts[stPathParts.Length - 1] != DBMparentForm.stAExtension)
				{
					FileInfo chkFileInfo = new FileInfo(sourceArray[iIndex].ToString());
					if(chkFileInfo.Exists)
					{
						StreamReader rdFile = new StreamReader(sourceArray[iIndex].ToString(), System.Text.Encoding.Default);
						while (rdFile.Peek() > -1)
						{
							stReadStr	= rdFile.ReadLine();
							stReadStr	= EliminatNotRelated(stReadStr);
							stElement	= LineDecomposesToken(stReadStr);
							iIndex2		= IsKeyWordPoint(stElement, stDefine_imm);
							if (iIndex2 != -1)
							{
								// The name is the token after "#define". A "(" right after it is
								// skipped, and the value is the tab-joined tokens up to the first
								// "", "*" or ")". For example, "#define SIZE (4)" stores "4".
								iIndex2++;
								stDefStr = stElement[iIndex2];
								iIndex2++;
								if(stElement[iIndex2] == "(")
								{//関数型ならば例外処置を掛ける
									iIndex2++;
								}
								// A ";" just before the closing empty token is blanked so that it
								// ends the collection.
								if(stElement[stElement.Length-2] == ";")
								{//バッファに;が入力されていたら置き換える
									stElement[stElement.Length-2] = "";
								}
								stRetern = "";
								for(; iIndex2<stElement.Length-1; iIndex2++)
								{
									if(stElement[iIndex2] == "" || stElement[iIndex2] == "*" || stElement[iIndex2] == ")")
									{//関数型は演算子に代入させず戻り値のみ返す
										break;
									}
									stRetern = stRetern + stElement[iIndex2] + "\t";
								}
								if(stRetern != "" && stRetern != "*")
								{
									try
									{
										stRetern = stRetern.Substring(0,stRetern.Length-1);
										defineArray.Add(stDefStr, stRetern);
									}
									catch
									{
									}
								}

								// Reading the current file stops at the wanted name, but later
								// files are still scanned and can overwrite the result.
								if (stDefStr == argDefineName)
								{
									stRetern2 = stRetern;
									break;
								}
							}
						}
						rdFile.Close();
					}
				}
			}
			return stRetern2;
		}

		/// <summary>
		/// アドレスからデータへ#Defineや、変数を変化させる
		/// </summary>
		/// <returns>処理の成功可否</returns>
		private bool ChangeAsmDefine()
		{
			bool bRetern				= true;

			// defineArray is reset and seeded with the target's absolute symbols before fields 9
			// and 10 of the label records are evaluated.
			defineArray = new Hashtable();
			SearchAsmFile();
			bRetern = ChangeA2LConst();
			return bRetern;
		}
		/// <summary>
		/// nm結果の絶対シンボルをDefine配列へ登録
		/// </summary>
		private void SearchAsmFile()
		{
			string[] stElement;
			string stText		= "";
			long lData			= 0;
			StreamReader rdFile = new StreamReader(DBMparentForm.stDebugPath + "__allsect_.nm", System.Text.Encoding.Default);
			while(rdFile.Peek() > -1)
			{
				stText		= rdFile.ReadLine();
				stElement	= stText.Split(',');
				// Reads "address,a,name" lines with exactly three fields from the whole-target nm
				// output and stores the hex address in decimal under the name; for example,
				// "00000010,a,_SIZE" stores "_SIZE" as "16". Zero values are skipped, and a
				// repeated name keeps its first value.
				if(stElement[1] == "a" && stElement.Length == 3)
				{
					lData = Convert.ToInt64(stElement[0],16);
					if(lData != 0)
					{
						try
						{
							defineArray.Add(stElement[2], lData.ToString());
						}
						catch
						{
						}
					}
				}
			}
			rdFile.Close();
		}
		/// <summary>
		/// ラベル情報の定数式を数値に変換
		/// </summary>
		/// <returns>処理の成功可否</returns>	
		private bool ChangeA2LConst()
		{
			string[] stElement;
			int iIndex				= 0;
			int iConstant			= 0;
			bool bReturn			= true;
			try
			{
				// Fields 9 and 10 of each record are evaluated as constant expressions. Any
				// exception, such as a record with fewer than eleven fields or a name that stays
				// non-numeric, shows the rebuild message and returns false. Records handled before
				// the exception keep their converted values.
				for(iIndex=0 ; iIndex < bssLabelInfoArray.Count ; iIndex++)
				{
					stElement = bssLabelInfoArray[iIndex].ToString().Split(',');
					iConstant = ChangeDfineToNumeric(stElement[9]);
					stElement[9] = iConstant.ToString();
					iConstant = ChangeDfineToNumeric(stElement[10]);
					stElement[10] = iConstant.ToString();
					bssLabelInfoArray[iIndex] = ReorganizationBssInfo(stElement);
				}
			}
			catch
			{
				System.Windows.Forms.DialogResult dr1 = MessageBox.Show("リビルドでコンパイルして下さい。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				bReturn = false;
			}
			return bReturn;
		}
		/// <summary>
		/// 要素配列をカンマ区切り文字列に再構成
		/// </summary>
		/// <returns>カンマ区切り文字列</returns>	
		private string ReorganizationBssInfo(string[] argStr)
		{
			int iIndex		= 0;
			string stRetun	= "";
			// Rejoins the fields with commas, with no trailing comma.
			for(iIndex=0;iIndex<argStr.Length-1;iIndex++)
			{
				stRetun = stRetun + argStr[iIndex] + ",";
			}
			stRetun = stRetun + argStr[iIndex];
			return stRetun;
		}

		/// <summary>
		/// Defineを含む式を数値に変換
		/// </summary>
		/// <returns>計算値</returns>	
		private int ChangeDfineToNumeric(string argStr)
		{
			string[] stElement;
			int iIndex		= 0;
			string stDefine	= "";
			int iReturn		= 0;
			stElement = LineDecomposesToken(argStr);
			// Every token except the trailing empty one is replaced by its defineArray value when
			// it has one. The tokens are then concatenated and evaluated, and the double result is
			// cast to int, truncating toward zero. For example, "SIZE*2" with SIZE = "16" gives
			// 32, and "7/2" gives 3.
			for(iIndex=0;iIndex<stElement.Length-1;iIndex++)
			{
				stDefine = SearchDefine(stElement[iIndex]);
				if(stDefine != "")
				{
					stElement[iIndex] = stDefine;
				}
			}
			stDefine = "";
			for(iIndex=0;iIndex<stElement.Length-1;iIndex++)
			{
				stDefine = stDefine + stElement[iIndex];
			}
			iReturn = (int)EvaluationFourOperat(stDefine);
			return iReturn;
		}


		/// <summary>
		/// 四則演算式を評価
		/// </summary>
		/// <returns>計算値</returns>	
		public double EvaluationFourOperat( string strFormula )
		{
			double uReturn			= 0;
			// Recursive descent: expression handles + and -, term handles * and /, factor handles
			// parentheses, and number reads a signed literal. The trailing empty token from
			// LineDecomposesToken stops each loop, and tokens left after a complete expression are
			// ignored. For example, "2+3*4" gives 14.
			strToken = LineDecomposesToken( strFormula );
			iTokenPos = 0;
			uReturn = expression();
			return uReturn;
		}

		/// <summary>
		/// 加減算の評価
		/// </summary>
		/// <returns>計算値</returns>	
		private double expression()
		{
			double uReturn							= 0;
			bool bLabel								= true;
			uReturn = term();

			// Evaluates left to right, so "8-2-1" gives 5.
			while( bLabel )
			{
				if( strToken[ iTokenPos ] == "+" )
				{
					iTokenPos++;
					uReturn += term(); //奇数項を足したり引いたりする
				}
				else if( strToken[ iTokenPos ] == "-" )
				{
					iTokenPos++;
					uReturn -= term();//偶数項
				}
				else
				{
					bLabel = false;
				}
			}
			return uReturn;
		}

		/// <summary>
		/// 乗除算の評価
		/// </summary>
		/// <returns>計算値</returns>	
		private double term()
		{
			double uReturn							= 0;
			double uReturnP							= 0;
			bool bLabel								= true;
			uReturn = factor();

			while( bLabel )
			{
				if( strToken[ iTokenPos ] == "*" )
				{
					iTokenPos++;
					uReturn *= factor(); //掛け算
				}
				else if( strToken[ iTokenPos ] == "/" )
				{
					iTokenPos++;
					uReturnP = factor(); //割算部分
					// A zero divisor ends the term with the left value and leaves the remaining
					// tokens unread, so "8/0" gives 8.
					if( uReturnP == 0 )
					{
						bLabel = false;//0で除算防止
					}
					else
					{
						uReturn /= uReturnP;
					}
				}
				else
				{
					bLabel = false;
				}
			}
			return uReturn;
		}


		/// <summary>
		/// 括弧または数値の評価
		/// </summary>
		/// <returns>計算値</returns>	
		private double factor()
		{
			double uReturn			= 0;
			if(strToken[iTokenPos] == "(")
			{
				iTokenPos++;	// 「(」を飛ばし
				uReturn = expression();
				// A missing ")" is tolerated: the inner value is returned without consuming a
				// token.
				if(strToken[iTokenPos]!=")")
				{
					return uReturn;
				}
				iTokenPos++;	// 「)」を飛ばし
				return uReturn;
			}
			return number();
		}

		/// <summary>
		/// 数値に変換
		/// </summary>
		/// <returns>計算値</returns>	
		private double number()
		{
			double uReturn			= 0;
			string sign				= "";
			if(strToken[iTokenPos]=="+" || strToken[iTokenPos]=="-")
			{
				sign				= strToken[iTokenPos];
				iTokenPos++;
			}
			uReturn = Convert.ToDouble(strToken[iTokenPos]);
			iTokenPos++;
			if(sign=="-")
			{
				uReturn = -uReturn;
			}
			return uReturn;
		}

		/// <summary>
		/// long long 型の単語配列を再構成
		/// </summary>
		private void RemakeDlongToken(ref string[] tokenArray)
		{
			string[] stTmp;
			int iIndex		= 0;
			int iLeng		= 0;
			int iMax		= 0;
			bool bFlag		= false;
			string stData	= "";
			// Index exceptions from the look-ahead on short arrays are swallowed, leaving the
			// tokens as they are at that point.
			try
			{
				// Applies only when the tokens run [typedef] [signed|unsigned] E E, where E is
				// type-table entry 20. The sign and both E tokens become one token at the front,
				// with typedef kept before it; any other sequence leaves the array unchanged.
				if (tokenArray[iIndex] == stTypedef_imm)
				{
					bFlag = true;
					iIndex++;
				}
				if (tokenArray[iIndex] == stSingned_imm[0] || tokenArray[iIndex] == stSingned_imm[1])
				{
					stData = tokenArray[iIndex];
					iIndex++;
				}
				if (tokenArray[iIndex] == DBMparentForm.stTypedefType_imm[20])
				{
					stData = stData + " " + tokenArray[iIndex];
					iIndex++;
					if (tokenArray[iIndex] == DBMparentForm.stTypedefType_imm[20])
					{//ロングロング検出
						tokenArray[1] = stData + " " + tokenArray[iIndex];
						tokenArray[1] = tokenArray[1].Trim();
						iIndex ++;//ロング1本飛ばして
						// A "*" before the last slot moves into slot 1, and its own slot is
						// blanked.
						for(iIndex=0;iIndex<tokenArray.Length-1;iIndex++)
						{
							if(tokenArray[iIndex] == "*")
							{
								tokenArray[1] = "*";
								tokenArray[iIndex] = "";
							}
						}
						for(iIndex=0;iIndex<tokenArray.Length-1;iIndex++)
						{
							tokenArray[iIndex] = tokenArray[iIndex+1];
						}
						stTmp = new string[tokenArray.Length];
						stTmp[0]	= tokenArray[0];
						iLeng			= 1;
						// Tokens equal to "long" are dropped, and the stTmp slots from the
						// position of the first ";" in the shifted array onward are blanked.
						// LineDecomposesToken removes the blank tokens afterwards.
						for(iIndex=1;iIndex<tokenArray.Length;iIndex++)
						{
							if(tokenArray[iIndex] != strlongKeyWord_imm)
							{
								stTmp[iLeng]	= tokenArray[iIndex];
								iLeng++;
							}
						}
						bool bSemicolon = false;
						for(iIndex=0;iIndex<tokenArray.Length;iIndex++)
						{
							if(!bSemicolon)
							{
								if(tokenArray[iIndex]==";")
								{
									stTmp[iIndex] = "";
									bSemicolon = true;
								}
							}
							else
							{
								stTmp[iIndex] = "";
							}
						}
						iLeng			= 0;
						iMax			= tokenArray.Length;
						if(bFlag)
						{
							tokenArray[iLeng]	= stTypedef_imm;
							iLeng++;
							iMax--;
						}
						for(iIndex=0;iIndex<iMax;iIndex++)
						{
							tokenArray[iLeng] = stTmp[iIndex];
							iLeng++;
						}
						FunctionCallingDefinSeparate(ref tokenArray);
					}
				}
			}
			catch
			{
			}
		}

		private void FunctionCallingDefinSeparate(ref string[] tokenArray)
		{

			string[] savedTokens = new string[3];
			// At the first "(" followed by "*", the array is replaced by [token 0, "*", the token
			// after "*", ";"], so "int ( * fp ) ( void ) ;" becomes "int","*","fp",";". A "(" as
			// the last token makes the look-ahead throw.
			for (int counter = 0; counter < tokenArray.Length; counter++)
			{
				if (tokenArray[counter] == "(" && tokenArray[counter + 1] == "*")
				{
					//1st word save
					savedTokens[0] = tokenArray[0];
					//2nd word save
					savedTokens[1] = tokenArray[counter + 1];
					//3rd word save
					savedTokens[2] = tokenArray[counter + 2];
					//Word remake 4
					tokenArray = new string[4];
					tokenArray[0] = savedTokens[0];
					tokenArray[1] = savedTokens[1];
					tokenArray[2] = savedTokens[2];
					tokenArray[3] = ";";
					return;
				}
			}
		}

		#region "コンポーネントデザイナで生成されたコード"
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
		}
		/// <summary>
		/// 使用されているリソースに後始末をします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container's components before calling the base class Dispose.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
