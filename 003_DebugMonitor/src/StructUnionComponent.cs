/*
 * Builds and compiles a small C program that takes the address of every member of each struct or
 * union label in DBMparentForm.strctLabelA2L, so that member offsets can be measured, and then
 * post-processes the member tables. MakeStructUnionFile sets the order of work. It expands each
 * label's member definition into the shared BaseMember list and a per-label .bitstr file, and
 * writes offset.c. It then writes copies of the target's wMake.bat and makefiles into an offset
 * folder under the debug path, copies the linker script, runs the batch and passes BaseMember to
 * InstComponent.MakeOffsetValue. Finally it pairs every .struni file under the debug path with a
 * .bitstr file, adds bit-field names, order and start bits, writes .struni.txt files and deletes
 * the inputs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DebugMonitor
{
	/// <summary>
	/// StructUnionComponent: 構造体・共用体のライブウォッチ機能を実現するクラス
	/// </summary>
	public partial class StructUnionComponent : System.ComponentModel.Component    {
		#region 定数
        /// <summary>
        /// RemakeMakeFile splits each compil.make line on this text with Regex.Split; exactly two
        /// pieces means the text occurs once, and the whole line is then replaced.
        /// </summary>
        private const String strOPTIMIZE_imm = "OPTIMIZE";
        /// <summary>
        /// Replacement line written into option.make; -O0 is the GCC-style flag that turns
        /// optimization off.
        /// </summary>
        private const String strOPTIMIZE0_imm = "OPTIMIZE = -O0";
		#endregion　定数

        #region 変数
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// One comma-separated row per fully indexed member: the access name first (e.g.
		/// lbl[0].a[1]), then the fields CollectUintMember built: type, placement code, element
		/// bytes and total bytes. MemberParameterDeveloped fills it, and the C-source, debug-output
		/// and offset steps read it.
		/// </summary>
		private ArrayList BaseMember = new ArrayList();

		/// <summary>
		/// Set at the start of MakeStructUnionFile to the debug path plus offset\; the trailing
		/// backslash matters because file names are appended to it directly.
		/// </summary>
		private string	strOffsetDirectory="";
		/// <summary>
		/// Linker script file name read by RemakeMakeFile from the line after # ld Script;
		/// MakeStructUnionFile copies that file only after that call.
		/// </summary>
		private string  strLinkerFile="";
		#endregion　変数

        /// <summary>
        /// デストラクタ
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the contained components; a finalizer call skips
			// them.
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region component デザイナにより生成されたコード 
		private void InitializeComponent()
		{
		}
		#endregion

		public StructUnionComponent()
		{
			InitializeComponent();
		}

		public StructUnionComponent(System.ComponentModel.IContainer container)
		{
			// Registering with the container makes the container dispose this component along with
			// its other members.
			container.Add(this);
			InitializeComponent();
		}
		#region メソッド

		#region	MakeStructUnionFile内

        /// <summary>
        /// 構造体・共用体に関するファイルを作成する
        /// </summary>
		public void MakeStructUnionFile(){
			strOffsetDirectory=DBMparentForm.stDebugPath+"offset\\";

			// CreateDirectory does nothing when the folder already exists, so repeated runs reuse
			// it.
			System.IO.Directory.CreateDirectory(strOffsetDirectory);
			//メンバ定義文作成
			MemberParameterDeveloped();
			//１階層構造体メンバ一覧表作成
			OutBaseMember();
			//.cファイルの作成
			MakeCSourceMember();

			// Both rewrites read their sources from stTargetPath. RemakeMakeFile must run before
			// the copy below because it is what sets strLinkerFile.
			RemakeBatFile();

			RemakeMakeFile();

			// File.Copy without overwrite throws when the target exists, so the catch deletes the
			// old copy and copies again; any other copy failure throws from the retry.
			try{
				System.IO.File.Copy(DBMparentForm.stTargetPath+"config\\"+strLinkerFile,
					strOffsetDirectory+strLinkerFile);
			}catch{
				System.IO.File.Delete(strOffsetDirectory+strLinkerFile);
				System.IO.File.Copy(DBMparentForm.stTargetPath+"config\\"+strLinkerFile,
					strOffsetDirectory+strLinkerFile);
			}

			// Blocks until the batch exits. Failures are only shown in a message box, so the steps
			// below run even if nothing was built.
			BatExe();

			InstComponent MyInstComponent = new InstComponent();
			// Receives the offset folder and the finished BaseMember rows, so
			// MemberParameterDeveloped and its SubMemberNameCorrection step must have completed
			// first.
			MyInstComponent.MakeOffsetValue(strOffsetDirectory,BaseMember);
			//文字列変換
			RemakeStructUnionSentence();
			//展開用のファイルを削除する（offset.o が無い時はエディタが開いた err.txt を残す）
			if(System.IO.File.Exists(strOffsetDirectory+"offset.o"))
			{
				// Removes the whole offset folder, including offset.c, the make copies and
				// struct_union.txt.
				DeleteUserFile(strOffsetDirectory);
			}
		}
        /// <summary>
        /// 構造体・共用体に関するファイルを作成する
        /// </summary>
        private void RemakeStructUnionSentence()
		{
			System.IO.StreamReader MyStreamReader;
			System.IO.StreamWriter MyStreamWriter;
			System.IO.FileInfo MyFileInfo;
			string []		strTempBitFileName;


			ArrayList		strStructArray = new ArrayList();
			ArrayList		strBitArray= new ArrayList();
			string []		strStrucMember = new string[1];
			int i=0;
			int j=0;

			// The result is also kept in DBMparentForm.strStructUnionFileName.
			DBMparentForm.strStructUnionFileName=System.IO.Directory.GetFiles(DBMparentForm.stDebugPath,
				"*.struni",System.IO.SearchOption.AllDirectories);
			// The i-th .bitstr file is read as the partner of the i-th .struni file, so both
			// searches must return the same number of files in matching order.
			strTempBitFileName	= System.IO.Directory.GetFiles(DBMparentForm.stDebugPath,
				"*.bitstr",System.IO.SearchOption.AllDirectories);

			for(i=0;i<DBMparentForm.strStructUnionFileName.Length;i++){
				strStructArray = new ArrayList();
				strBitArray = new ArrayList();

				MyStreamReader = new System.IO.StreamReader(
					DBMparentForm.strStructUnionFileName[i],System.Text.Encoding.Default);
				// Peek returns -1 at end of stream, so every line is read, empty ones included.
				while (MyStreamReader.Peek() > -1) {
					strStructArray.Add(MyStreamReader.ReadLine());
				}
				MyStreamReader.Close();

				MyStreamReader = new
					System.IO.StreamReader(strTempBitFileName[i],System.Text.Encoding.Default);
				while (MyStreamReader.Peek() > -1) {
					strBitArray.Add(MyStreamReader.ReadLine());
				}
				MyStreamReader.Close();
				// Sized to the row count before bit expansion; StructTakenApart fills it with the
				// first field of each row.
				strStrucMember = new string[strStructArray.Count];
				// These three steps run in order on the same list: bit names and widths are added,
				// rows are regrouped by name path, then every row gets a start-bit field.
				StructTakenApart(ref strStructArray,ref strStrucMember,strBitArray);

				SortBitMember(ref strStructArray);

				SetBiPointStartPoint(ref strStructArray);

				//書き込み用のファイルを開く
				MyStreamWriter = new System.IO.StreamWriter(
					DBMparentForm.strStructUnionFileName[i]+".txt",false,System.Text.Encoding.Default);
				// Output goes to the .struni file name plus .txt, overwriting any earlier output.
				for(j=0;j<strStructArray.Count;j++){
					MyStreamWriter.WriteLine(strStructArray[j].ToString());
				}
				MyStreamWriter.Close();
			}

			// The inputs are listed again and deleted; both delete loops run to the count of the
			// first .struni search.
			strTempBitFileName	= System.IO.Directory.GetFiles(DBMparentForm.stDebugPath,
				"*.struni",System.IO.SearchOption.AllDirectories);
			for(i=0;i<DBMparentForm.strStructUnionFileName.Length;i++){
				MyFileInfo = new System.IO.FileInfo(strTempBitFileName[i]);
				MyFileInfo.Delete();
			}

			strTempBitFileName	= System.IO.Directory.GetFiles(DBMparentForm.stDebugPath,
				"*.bitstr",System.IO.SearchOption.AllDirectories);
			for(i=0;i<DBMparentForm.strStructUnionFileName.Length;i++){
				MyFileInfo = new System.IO.FileInfo(strTempBitFileName[i]);
				MyFileInfo.Delete();
			}
		}

		/// <summary>
		/// Field 3 is the member's byte size and field 6 is its bit width, or -1 when the row is
		/// not a bit member. The first pass finds the unused bits of each run of bit rows, and the
		/// second pass appends each bit row's start position (from bit 0) within its run: for
		/// widths 3 and 5 in 2 bytes, 0 and 3 on a little-endian target, 13 and 8 on a big-endian
		/// one (members from the top bit down).
		/// </summary>
		private  void SetBiPointStartPoint(ref ArrayList strStructArray){
			string[]	strArray;
			int i=0;
			int j=0;
			string strBuf="";
			int		iBitsBefore=0;
			int		iKariRawMember=0;
			int		iRunWidth=0;

			// One entry per run of bit rows, in row order; the second pass takes them from the
			// front as it meets each run.
			ArrayList UnusedBitsArray = new ArrayList();
			// Entries have the form 'row index,bits before this member in its run'; the second
			// pass turns the second part into the start bit.
			ArrayList StartPoint = new ArrayList();

			int		iRowsDone=0;

			// Expects at least one row, since row 0 is read before any count check.
			do{
				strArray=strStructArray[i].ToString().Split(',');
				if(strArray[6]!="-1"){
					do{
						// Unused bits for the run are computed as byte size times 8 minus the
						// summed widths. For 2 bytes with widths 3 and 5, that is 16 - 8 = 8. The
						// value is queued in UnusedBitsArray.
						iKariRawMember=short.Parse(strArray[3])*8;
						// Widths and byte sizes are parsed as short, so each must be a whole
						// number up to 32767.
						iRunWidth+=short.Parse(strArray[6]);
						i++;
						

						iRowsDone++;

						// iRowsDone counts rows consumed by both loops, and this check stops
						// the inner loop at the last row so index i never passes the end.
						if(iRowsDone==strStructArray.Count){
							iRowsDone--;
							break;
						}

						strArray=strStructArray[i].ToString().Split(',');
					}while(strArray[6]!="-1");

					iKariRawMember-=iRunWidth;
					UnusedBitsArray.Add(iKariRawMember.ToString());
					iRunWidth=0;
				}
				// Steps past the non-bit row that ended the run; when the run reached the last
				// row, the decrement above makes this increment land exactly on the count.
				i++;

				iRowsDone++;
			}while(iRowsDone!=strStructArray.Count);

			iRowsDone=0;
			i=0;
			// Second pass: i and iRowsDone walk the rows again from the start.
			do{
				strArray=strStructArray[i].ToString().Split(',');
				if(strArray[6]!="-1"){
					// Marks where this run's StartPoint entries begin, so only those entries are
					// adjusted below.
					j=StartPoint.Count;

					iBitsBefore=0;
					do{
						//行番号,それまでのビット幅の和
						StartPoint.Add(i.ToString()+","+iBitsBefore.ToString());
						iBitsBefore+=short.Parse(strArray[6]);
						i++;
						

						iRowsDone++;

						// Unlike the first pass there is no decrement here: iRowsDone equals the
						// count, which skips the ',-1' append below and ends the loop.
						if(iRowsDone==strStructArray.Count){
							break;
						}
						strArray=strStructArray[i].ToString().Split(',');
					}while(strArray[6]!="-1");

					//開始ビット位置（最下位ビットから）。ビッグエンディアンは上位ビットから割り付けるので、
					//未使用ビットと後のメンバの上に置く。例: 1バイトに幅3,1なら5,4
					for(;j<StartPoint.Count;j++){
						strArray=StartPoint[j].ToString().Split(',');
						// On little-endian targets the sum of the earlier widths in the run is
						// used as the start bit unchanged.
						iKariRawMember=short.Parse(strArray[1]);
						if(DBMparentForm.stDataEndianType=="BIG"){
							strBuf=strStructArray[short.Parse(strArray[0])].ToString();
							iKariRawMember=short.Parse(UnusedBitsArray[0].ToString())+iBitsBefore-iKariRawMember-short.Parse(strBuf.Split(',')[6]);
						}
						StartPoint[j]=strArray[0]+","+iKariRawMember.ToString();
					}
					UnusedBitsArray.RemoveAt(0);
				}

				// Non-bit rows, including the row that ended a run, get -1 as their start field,
				// so every row ends up with the same field count.
				if(iRowsDone<strStructArray.Count){
					//-1の付加
					strStructArray[i]=strStructArray[i].ToString()+",-1";
				}

				i++;
				iRowsDone++;
			}while(iRowsDone<strStructArray.Count);
			
			// Appends each bit row's start bit to the row whose index was saved in StartPoint;
			// indexes are parsed as short, which limits a table to 32767 rows.
			i=0;
			for(;i<StartPoint.Count;i++){
				strArray=StartPoint[i].ToString().Split(',');
				j=short.Parse(strArray[0]);
				strStructArray[j]=strStructArray[j].ToString()+","+strArray[1];
			}
		}

		/// <summary>
		/// Reorders rows so that members sharing a name path stay together, while each group keeps
		/// the position where it first appears. Each pass over NameArray folds one '.' level into a
		/// key, putting a three-digit group counter between '\v' separators. A name with no '.'
		/// left is finished: it moves to NewNameArray and the pass restarts. For s.b, s.a and s.a.c
		/// the keys become s\v001\vb, s\v002\va and s\v002\va\v001\vc, so after sorting s.a.c
		/// follows s.a.
		/// </summary>
		private void SortBitMember(ref ArrayList strStructArray){

			string[]	strBit;
			string[]	strArray;
			string		strBuf="";
			
			int			i=0;
			int			j=0;
			int			iOut=0;

			ArrayList NameArray	= new ArrayList();
			ArrayList NewNameArray	= new ArrayList();

			
			for(i=0;i<strStructArray.Count;i++){
				strArray=strStructArray[i].ToString().Split(',');
				NameArray.Add(strArray[0]);
			}
			
			while(NameArray.Count!=0){

				iOut=0;
				for(i=0;i<NameArray.Count;i++){
					strBit=NameArray[i].ToString().Split('.');
					if(strBit.Length==1){
						strBuf="";
						iOut=0;
						NewNameArray.Add(NameArray[i].ToString());
						NameArray.RemoveAt(i);
						break;
					}
					strArray=strBit[1].Split('[');
					if(strArray.Length==1){
						strArray[0]=strBit[1];
					}

					if(strBuf!=strArray[0]){
						strBuf=strArray[0];
						iOut++;
					}
					// The counter is zero-padded to three digits so that string order matches
					// numeric order for up to 999 groups in a pass.
					strBit[0]=strBit[0]+"\v"+iOut.ToString("000")+
						"\v"+strBit[1];
					for(j=2;j<strBit.Length;j++){
						strBit[0]=strBit[0]+"."+strBit[j];
					}
					NameArray[i]=strBit[0];
				
				}
			}
			// ArrayList.Sort uses the default comparer, so the rows end up ordered by these keys.
			NewNameArray.Sort();
			NameArray = new ArrayList();
			
			for(i=0;i<NewNameArray.Count;i++){
				// Dropping every counter (the odd '\v' parts) restores the original dotted name
				// for the lookup below.
				strArray=NewNameArray[i].ToString().Split('\v');
				strBuf=strArray[0];
				for(j=2;j<strArray.Length;j+=2){
					strBuf=strBuf+"."+strArray[j];
				}

				for(j=0;j<strStructArray.Count;j++){
					strArray=strStructArray[j].ToString().Split(',');
					if(strArray[0]==strBuf){
						// Each matched row is removed, so duplicate names pick up successive rows
						// instead of the same one.
						strStructArray.RemoveAt(j);
						for(j=1;j<strArray.Length;j++){
							strBuf=strBuf+","+strArray[j];
						}
						NameArray.Add(strBuf);
						break;
					}
				}
			}
			
			// Rebinds the caller's list through ref; every sorted name is expected to have found
			// its row.
			strStructArray = new ArrayList();
			for(i=0;i<NewNameArray.Count;i++){
				strStructArray.Add(NameArray[i].ToString());
			}
		}		

//構造体情報の抽出--->
        /// <summary>
        /// 構造体情報の抽出
        /// </summary>
        /// <param name="strStructArray"></param>
        /// <param name="strStrucMember"></param>
        /// <param name="strBitArray"></param>
		private void StructTakenApart(ref ArrayList strStructArray,ref string[] strStrucMember,ArrayList strBitArray){
			string[]	strBit;
			string[]	strArray;
			string		strBuf="";
			string		strBitValue="";

			int			i=0;
			int			j=0;

			ArrayList StructArray	= new ArrayList();
			ArrayList BitArray		= new ArrayList();

			string[]	bitName	= new string[strStructArray.Count];
			
			// Each .bitstr row ends with a bit width or -1. For bit rows the name is split into an
			// index-free container path and the member itself: v[2].flags.b0 with width 3 gives
			// 'v.flags.' and 'b0:3'.
			for(i=0;i<strBitArray.Count;i++){
				strArray=strBitArray[i].ToString().Split(',');
				strBitValue=strArray[strArray.Length-1];

				if(strBitValue!="-1"){
					strBit=strArray[0].Split('.');
					strBuf="";
					for(j=0;j<strBit.Length-1;j++){
						strArray=strBit[j].Split('[');
						strBuf=strBuf+strArray[0]+".";
					}
					StructArray.Add(strBuf);
					BitArray.Add(strBit[strBit.Length-1] + ":" + strBitValue);
				}
			}
			for(i=0;i<strStructArray.Count;i++){
				strArray=strStructArray[i].ToString().Split(',');
				strStrucMember[i]=strArray[0];
			}

			// Builds index-free keys with a trailing dot, e.g. v[0].flags becomes v.flags., so one
			// bit entry matches its container in every array element.
			for(i=0;i<strStrucMember.Length;i++){
				strBuf="";
				strBit=strStrucMember[i].Split('.');
				for(j=0;j<strBit.Length;j++){
					strArray=strBit[j].Split('[');
					strBuf=strBuf+strArray[0]+".";
				}
				bitName[i]=strBuf;
			}
			AddStructMember(ref strStructArray,bitName,StructArray,BitArray);

		}

		/// <summary>
		/// Rewrites the rows using the keys from StructTakenApart. A row whose index-free name
		/// equals a container key is emitted once per matching bit entry, with '.bit' appended to
		/// its name and the width added as the last field; a row with no match gets ',-1'. So
		/// v[0].flags with b0:3 and b1:5 becomes v[0].flags.b0,...,3 and v[0].flags.b1,...,5, and
		/// the list can grow. At least one row is expected.
		/// </summary>
		private void AddStructMember(ref ArrayList strStructArray,string[] StrucMemberName,
			ArrayList strBitArray,ArrayList BitMemberName){
			
			string		strBuf="";
			string		strName="";
			string[]	strBitMem;
			string[]	strBit;

			int			i=0;
			int			j=0;
			int			iTmp=0;

			bool		bFlag=false;
			
			ArrayList MemberArray	= new ArrayList();
			ArrayList NewStructArray= new ArrayList();
			for(i=0;i<StrucMemberName.Length;i++){
				MemberArray.Add(StrucMemberName[i]);
			}

			i=0;
			do{
				strName=MemberArray[0].ToString();
				bFlag=false;
				for(j=0;j<strBitArray.Count;j++){
					if(strName==strBitArray[j].ToString()){
						bFlag=true;
						strBit=strStructArray[i].ToString().Split(',');
						strBitMem=BitMemberName[j].ToString().Split(':');
						strBuf=strBit[0]+"."+strBitMem[0];
						for(iTmp=1;iTmp<strBit.Length;iTmp++){
							strBuf=strBuf+","+strBit[iTmp];
						}
						strBuf=strBuf+","+strBitMem[1];
						NewStructArray.Add(strBuf);
					}
				}
				if(!bFlag){
					NewStructArray.Add(strStructArray[i].ToString()+",-1");
				}
				// i follows the row whose key is at the front of MemberArray, which shrinks by one
				// each step.
				i++;
				MemberArray.RemoveAt(0);
			}while(MemberArray.Count!=0);

			strStructArray = new ArrayList();
			for(i=0;i<NewStructArray.Count;i++){
				strStructArray.Add(NewStructArray[i].ToString());
			}
		}

		/// <summary>
		/// Writes option.make and a makefile into the offset folder from the target's compil.make
		/// and makefile. Each marker line (.EXPORT_ALL_VARIABLES:, # Link Object, # ld Script,
		/// include option.make) must be present, since the loops stop only when they read it. Lines
		/// after the last marker are not copied.
		/// </summary>
		private void RemakeMakeFile(){
			string [] strBuf;
			string strBuf2="";
			System.IO.StreamReader MyStreamReader = new System.IO.StreamReader(
				DBMparentForm.stTargetPath+"compil.make",System.Text.Encoding.Default);
			System.IO.StreamWriter MyStreamWriter = new System.IO.StreamWriter(
				strOffsetDirectory+"option.make",false,System.Text.Encoding.Default);

			while (MyStreamReader.Peek() > -1) {
				strBuf2 = MyStreamReader.ReadLine();
				strBuf =System.Text.RegularExpressions.Regex.Split(strBuf2,strOPTIMIZE_imm);
				if(strBuf.Length==2){
					strBuf2=strOPTIMIZE0_imm;
				}
				MyStreamWriter.WriteLine(strBuf2);
			}

			MyStreamReader.Close();
			MyStreamWriter.Close();
						
			MyStreamReader = new System.IO.StreamReader(
				DBMparentForm.stTargetPath+"makefile",System.Text.Encoding.Default);
			MyStreamWriter = new System.IO.StreamWriter(
				strOffsetDirectory+"makefile",false,System.Text.Encoding.Default);

			while(strBuf2!=".EXPORT_ALL_VARIABLES:"){
				strBuf2 = MyStreamReader.ReadLine();
				MyStreamWriter.WriteLine(strBuf2);
			}

			// The line right after .EXPORT_ALL_VARIABLES: gets __Debug_/offset/ appended, with its
			// backslashes turned into forward slashes.
			strBuf2 = MyStreamReader.ReadLine();

			string strTmp="__Debug_\\";
			strBuf2=strBuf2+strTmp.Replace('\\','/');
			strTmp="offset\\";
			strBuf2=strBuf2+strTmp.Replace('\\','/');
			MyStreamWriter.WriteLine(strBuf2);

			while(strBuf2!="# Link Object"){
				strBuf2 = MyStreamReader.ReadLine();
				MyStreamWriter.WriteLine(strBuf2);
			}

			// The first line after # Link Object is kept. A single offset.o line is then written,
			// and every following line up to # ld Script is dropped.
			strBuf2 = MyStreamReader.ReadLine();
			MyStreamWriter.WriteLine(strBuf2);

			strBuf2="";
			strBuf2=strBuf2+"\t\t\t\toffset.o";

			MyStreamWriter.WriteLine(strBuf2);

			while(strBuf2!="# ld Script"){
				strBuf2 = MyStreamReader.ReadLine();
			}
			MyStreamWriter.WriteLine(strBuf2);
			strBuf2 = MyStreamReader.ReadLine();
			
			// Example: 'X = config/a.ld' gives strLinkerFile 'a.ld' and the written line 'X =
			// a.ld'. The value must contain a '/' whose second part is the file name.
			strBuf=strBuf2.Split('=');
			strTmp=strBuf[0];
			strBuf=strBuf[1].Split('/');
			strLinkerFile=strBuf[1];
			strTmp=strTmp+"= "+strLinkerFile;

			MyStreamWriter.WriteLine(strTmp);
			while(strBuf2!="include option.make"){
				strBuf2 = MyStreamReader.ReadLine();
				MyStreamWriter.WriteLine(strBuf2);
			}

			MyStreamReader.Close();
			MyStreamWriter.Close();
		}

		private void RemakeBatFile(){
			string strBuf="";
			int i=0;

			System.IO.StreamReader MyStreamReader = new System.IO.StreamReader(
				DBMparentForm.stTargetPath+"wMake.bat",System.Text.Encoding.Default);
			System.IO.StreamWriter MyStreamWriter = new System.IO.StreamWriter(
				strOffsetDirectory+"wMake.bat",false,System.Text.Encoding.Default);

			for(i=0;i<11;i++){
				strBuf = MyStreamReader.ReadLine();
				MyStreamWriter.WriteLine(strBuf);
			}
			strBuf = MyStreamReader.ReadLine();
			MyStreamWriter.WriteLine(strBuf+"__Debug_\\offset\\");

			strBuf = MyStreamReader.ReadLine();
			strBuf = MyStreamReader.ReadLine();
			MyStreamWriter.WriteLine(strBuf);
			while(strBuf!="copy compil.make option.make"){
				strBuf = MyStreamReader.ReadLine();
			}

			strBuf = MyStreamReader.ReadLine();
			MyStreamWriter.WriteLine(strBuf);
			
			MyStreamReader.Close();
			MyStreamWriter.Close();
		}

		private void DeleteUserFile(string dir){

			// Clears the folder's own attributes before the recursive pass clears read-only flags
			// below it, since Delete(true) can fail on read-only entries.
			System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(dir);
			MyFileInfo.Attributes = System.IO.FileAttributes.Normal;

			System.IO.DirectoryInfo MyDirInfo = new System.IO.DirectoryInfo(dir);

			RemoveReadonlyAttribute(MyDirInfo);

			try{
				// On failure an error box is shown and the folder stays; nothing is thrown to
				// MakeStructUnionFile.
				MyDirInfo.Delete(true);
			}catch{
				System.Windows.Forms.MessageBox.Show("typedef名と変数名が競合している可能性が有ります。",
					"Debug Monitor", System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);

			}
		}
		/// <summary>
		/// ディレクトリ以下のすべてのファイル、フォルダから
		/// 読み取り専用属性を削除する
		/// </summary>
		/// <param name="dirInfo">ディレクトリのDirectoryInfoオブジェクト</param>
		public void RemoveReadonlyAttribute(System.IO.DirectoryInfo dirInfo){
			//ディレクトリの属性を削除
			if((dirInfo.Attributes & System.IO.FileAttributes.ReadOnly) ==
				System.IO.FileAttributes.ReadOnly){
				// Setting Normal drops every other attribute as well, not only ReadOnly.
				dirInfo.Attributes = System.IO.FileAttributes.Normal;
			}

			//ディレクトリ内のすべてのファイルの属性を削除
			foreach(System.IO.FileInfo fi in dirInfo.GetFiles()){
				if((fi.Attributes & System.IO.FileAttributes.ReadOnly) ==
					System.IO.FileAttributes.ReadOnly){
					fi.Attributes = System.IO.FileAttributes.Normal;
				}
			}

			//再帰を使って、サブディレクトリ内も同様に属性を削除
			foreach(System.IO.DirectoryInfo di in dirInfo.GetDirectories()){
				RemoveReadonlyAttribute(di);
			}
		}
        //構造体情報抽出--->
        #region 構造体抽出用メソッド
		private void MemberParameterDeveloped(){
			string[]	strBuf;
			string		strName="";
			int			i=0;
			int			j=0;
			
			ArrayList	MemberArray = new ArrayList();
			ArrayList	BitArray = new ArrayList();
			
			// Rebuilt from scratch on every run, so no rows from earlier runs remain.
			BaseMember = new ArrayList();

			j=DBMparentForm.strctLabelA2L.Length;
			// Only labels with data type 10 or 11 (struct or union) are expanded. The label's
			// first character is dropped to get the C name, and its tab-separated member
			// definition runs through the steps below in order.
			for(i=0;i<j;i++){
				//構造体か共用体の時、処理を行う
				if(DBMparentForm.strctLabelA2L[i].iDataType==10 || 
					DBMparentForm.strctLabelA2L[i].iDataType==11 ){

					strBuf=DBMparentForm.strctLabelA2L[i].stMemberPar.Split('\t');
					strName=DBMparentForm.strctLabelA2L[i].stLabel.Substring(
						1,DBMparentForm.strctLabelA2L[i].stLabel.Length-1);

					// FirstProcessParameter flattens nested blocks into prefixed members and
					// FunctionProcessParameter strips a function declaration. This happens before
					// CollectUintMember turns each ';'-terminated declaration into a row.
					strBuf=FirstProcessParameter(strBuf,strName);

					strBuf=FunctionProcessParameter(strBuf);
					//再帰的処理のための準備
					MemberArray=CollectUintMember(strBuf);
				
					//bitstrにビット共用体の情報を収集する
					BitArray=MemberArray;
				
					//ビット共用体情報を収集し、まとめる。
					MemberArray=ConvertBitStruct(MemberArray);

					//メンバ名の不整合を正す
					MemberArray=AddMemberNameCorrection(MemberArray);

					// BitArray still holds CollectUintMember's rows with their bit widths, because
					// ConvertBitStruct builds a new list. The merged rows go to BaseMember and the
					// unmerged ones to the .bitstr file.
					MakeMemberList(i,MemberArray);
				
					//TMP_BitMemberListの値をbitstrファイルに渡す＋字句解析をしやすいように加工
					MakeBitMemberList(i,BitArray);
				}
			}
			//２段目以降のメンバ名を修正する。
			SubMemberNameCorrection();
		}

		/// <summary>
		/// Writes one .bitstr file per label. Each row is prefixed with the label, plus its array
		/// suffix unless that is [1]. A bit-field name such as flags:3 is split so that the width
		/// moves to the end: flags:3,0,10,1,1 for lbl[4] becomes lbl[4].flags,0,10,1,1,3, while
		/// other rows get ',-1'. StructTakenApart later reads the last field back as the width.
		/// </summary>
		private void MakeBitMemberList(int argA2LIndex, ArrayList structBitMember){
			string[]  strBuf2;					//一時的に使用する配列
			string[]  strBuf = new string[1];	//一時的に使用する配列
			string	  strBuf3=""; 				//一時的に使用する文字列変数
			string    ArrangmentName=""; 		//メンバの名前（配列添え字表現付き。例RWdata[0][0]）

			ArrangmentName = DBMparentForm.strctLabelA2L[argA2LIndex].stLabel.Substring(1,
				DBMparentForm.strctLabelA2L[argA2LIndex].stLabel.Length-1);
			// The file name is taken before the array suffix is added below.
			System.IO.StreamWriter MyStreamWriter = new System.IO.StreamWriter(DBMparentForm.stDebugPath
				+ArrangmentName+".bitstr",false,System.Text.Encoding.Default);
			//配列の場合
			if(DBMparentForm.strctLabelA2L[argA2LIndex].stArrangement!="[1]"){
				ArrangmentName = ArrangmentName + DBMparentForm.strctLabelA2L[argA2LIndex].stArrangement;
			}

			for(int i=0;i<structBitMember.Count;i++){
				strBuf=structBitMember[i].ToString().Split(',');
				
				strBuf2=strBuf[0].Split(':');
				if(1 < strBuf2.Length){
					strBuf3 = ArrangmentName + "." + strBuf2[0];
					for(int j=1;j<strBuf.Length;j++){
						strBuf3=strBuf3+","+strBuf[j];
					}
					strBuf3=strBuf3+","+strBuf2[1];
				}else{
					strBuf3 = ArrangmentName + "." + structBitMember[i].ToString() + ",-1";
				}
					
				MyStreamWriter.WriteLine(strBuf3);
			}
			MyStreamWriter.Close();
		}
		#region 構造体抽出用細切れメソッド
        /// <summary>
        /// inlineコードで、関数が宣言されると、期待どおりの配列にならないため、
        /// 関数を解析して削除する。
        /// </summary>
        /// <param name="strParameter">関数を含んだ配列</param>
        /// <returns>関数を削除した配列</returns>
		private string[] FunctionProcessParameter(string[] strParameter){
			int		i=0;
			int		iTmp=0;
			bool	bFunctionFlag=true;
			bool	bFlag=false;
			// Both locals refer to the caller's array, so blanking tokens also changes the
			// caller's contents.
			string[]	strBackUp=strParameter;
			string[]	strMemParam=strParameter;
			
			//関数文かのチェック
			for(i=0;i<strBackUp.Length;i++){
				// Only the first '(' is handled. The token before it, '(' itself, ')' and every
				// token after ')' up to the ';' are blanked and counted in iTmp; the parameter
				// tokens between the parentheses are kept. A ')' must follow, and '(' cannot be
				// the first token.
				if(strBackUp[i]=="("){
					strBackUp[i]="";
					strBackUp[i-1]="";
					iTmp=2;
					while(bFunctionFlag){
						if(strBackUp[i]==")"){
							strBackUp[i]="";
							iTmp++;
							i++;
							for(;i<strBackUp.Length;i++){
								if(strBackUp[i]==";"){
									break;
								}
								strBackUp[i]="";
								iTmp++;
							}
							//無限ループ防止
							bFunctionFlag=false;
						}else{
							i++;
						}
					}
					//ループを抜けるため
					bFlag=true;
					break;
				}
			}
			//関数文であった時
			if(bFlag){
				// The new array is sized by the blank count, which assumes the input held no empty
				// tokens beforehand.
				i=strBackUp.Length-iTmp;
				strMemParam = new string[i];
				iTmp=0;
				//不要な文字列を削除
				for(i=0;i<strBackUp.Length;i++){
					if(strBackUp[i]!=""){
						strMemParam[iTmp]=strBackUp[i];
						iTmp++;
					}
				}
			}
			return strMemParam;
		}

		/// <summary>
		/// Turns the flattened token list into rows of the form 'name,type,placement,element
		/// bytes,total bytes'. Token 0 is the outer type code; the first two and last two tokens
		/// are skipped, and the rest are joined with commas up to each ';'. Declarations that
		/// RemakeMemberArray leaves at two fields are plain members. Longer ones come from
		/// flattened blocks, whose second field carries '\v'-separated codes that decide the
		/// placement code.
		/// </summary>
		private ArrayList CollectUintMember(string[] argParameter){

			int[] 	result;
			string[]	strType;
			string[]	strArray;
			string  strBuf="";

			string[]	newMemberPar = new string[1];

			int	iOuterType=0;
			int iMemberType=0;
			int	iMemberPoint=0;
			int	iMemberTypeTmp=0;
			int j=0;

			string strFullName="";
			

			//返り値用動的配列
			ArrayList MemberArray=new ArrayList();
			
			// Parsed as short, so the first token must be numeric.
			iOuterType = short.Parse(argParameter[0]);

	
			for(int i=2;i<argParameter.Length-2;i++){
				if(argParameter[i]==";"){
					//以前に収集した文字列
					strType=strBuf.Split(',');
					strType=RemakeMemberArray(strType);
					j=strType.Length;
					if(j!=2){
						try{
							iMemberTypeTmp=short.Parse(strType[0]);
							// Type 12 or 22 marks a pointer: the row becomes '*name' with the
							// following token as its type, so 12,3,p gives *p,3. A non-numeric
							// first field throws, is ignored, and leaves the longer form.
							if(iMemberTypeTmp==12 || iMemberTypeTmp==22){
								strType[0]=strType[1];
								strType[1]="*"+strType[2];
								j=2;
							}
						}catch{
						}
					}
					if(j==2){//ビット共用体でないとき
						strBuf=strType[1]+","+strType[0]+","+argParameter[0];
					}else{
						// The first '\v' part is the member's type; the first space-separated
						// number of the second part is the code of the enclosing block.
						newMemberPar=strType[1].Split('\v');
						iMemberType=short.Parse(newMemberPar[0]);
						newMemberPar=newMemberPar[1].Split(' ');
						iMemberPoint=short.Parse(newMemberPar[0]);
						strFullName=strType[0]+strType[2];

						strArray=strType[2].Split(':');
						// Bit-field member (its name contains ':'). Inside an outer union the
						// placement is 11; otherwise it comes from a third '\v' part when one
						// exists, else from the whole second part.
						if(strArray.Length==2){
							switch(iOuterType){
								case 11:
									//共用体用
									iMemberPoint=11;
									break;
								default://グローバル構造体用
									newMemberPar=strType[1].Split('\v');
									try{
										newMemberPar=newMemberPar[2].Split(' ');
										iMemberPoint=short.Parse(newMemberPar[0]);
									}catch{
										iMemberPoint=short.Parse(newMemberPar[1]);
									}
									break;
							}
						}else{
							// Other members: in an outer union the placement is 16 when the block
							// code is 10, else 11. In an outer struct it becomes 16 only when the
							// block code is 10 and CheckUnionNest finds code 11 among the later
							// '\v' parts.
							switch (iOuterType){
								case 11:
									if(iMemberPoint==10){
										iMemberPoint=16;
									}else{
										iMemberPoint=11;
									}
									break;
								default: //グローバル構造体用
									if(iMemberPoint==10){
										newMemberPar=strType[1].Split('\v');
										iMemberTypeTmp=CheckUnionNest(newMemberPar);
										if(iMemberTypeTmp!=-1){
											iMemberPoint=16;
										}
									}
									break;
							}
						}
						strBuf=strFullName +","+ iMemberType.ToString()+","+iMemberPoint.ToString();
					}
					
					//	要素数をバイト数に置換
					result=MakeMemberByte(strBuf);
					//要素数をバイト数に変換して、配列に格納。
					strBuf=strBuf+","+result[0].ToString()+","+result[1].ToString();
					MemberArray.Add(strBuf);
					
					strBuf="";
				}else{
					strBuf=strBuf+argParameter[i]+",";
				}
			}			

			return MemberArray;
		}
        /// <summary>
        /// bit共用体の情報を抽出する
        /// </summary>
        /// <param name="argMemberArray"></param>
        /// <returns></returns>
		private ArrayList ConvertBitStruct(ArrayList argMemberArray){
			string[]	strBitArray;

			ArrayList	NewMemberArray= new ArrayList();

			string		strBuf="";								//ビット共用体名
			string      strName="";								//一時的に使用
			
			//'-1':配列を見ていない時とビット共用体を抜けた時の判別用。ここを見ていないことを表す。
			int			StartPoint=-1;				//配列の何番目がビット共用体の始まった場所かを記録しておく

			int			i=0;
			
			//１行目以降の配列を解析する
			//メンバ名、型、メンバのBYTE数、メンバのbit数、配列の要素数、配置場所オフセット値
			for(i=0;i<argMemberArray.Count;i++){
				//strMemberArrayの中に[:]が存在するかどうかを調べる
				//要素数が2の場合:存在
				strBitArray=argMemberArray[i].ToString().Split(':');
				// A ':' in the row marks a bit-field. Consecutive bit-fields with the same name
				// prefix collapse into one row: the first row of the run, renamed to the prefix by
				// RemakeBitStruct. So u.flags.a:3 and u.flags.b:5 give one u.flags row carrying
				// a's other fields. A run ends at a non-bit row, at a new prefix, or at the end of
				// the list.
				if(strBitArray.Length==2){
					if(StartPoint==-1){
						StartPoint=i;
						strBitArray=MemberNameExtracted(argMemberArray[i].ToString().Split(',')[0]);	
						strBuf = strBitArray[0] ;
					}else{
						//共用体名を取得する
						strBitArray=MemberNameExtracted(argMemberArray[i].ToString().Split(',')[0]);
	
						//以前の文字のメンバ名と同じか
						if(strBuf!=strBitArray[0]){
							//以前のビット構造体の配列に集約して、newMemberArrayに渡す
							strName=RemakeBitStruct(argMemberArray[StartPoint].ToString());
							
							NewMemberArray.Add(strName);
							StartPoint=i;	//スタート行を格納
							strBuf=strBitArray[0];
						}
					}
				}else{
					//-1でなかったら、前のビット共用体が終わったので、格納
					if(StartPoint!=-1){
						strName=RemakeBitStruct(argMemberArray[StartPoint].ToString());
						NewMemberArray.Add(strName);
						//-1の格納
						StartPoint=-1;
					} 
					NewMemberArray.Add(argMemberArray[i].ToString());
				}	
			}
			//関数の始めからSearch処理を行いながら行っているから、整列するだけでOK
			if(StartPoint!=-1){
				strName=RemakeBitStruct(argMemberArray[StartPoint].ToString());
				NewMemberArray.Add(strName);
			}
			return NewMemberArray;
		}
        /// <summary>
        /// メンバ名を正す処理
        /// </summary>
        /// <param name="argMemberArray"></param>
        /// <returns></returns>
		private ArrayList AddMemberNameCorrection(ArrayList argMemberArray){
			// Only the first row is checked, and it is read unconditionally, so the list must not
			// be empty. When its name starts with '.', every row gets a leading space; the list
			// passed in is changed in place and returned. A row named ' ' then becomes 'lbl. ' in
			// BaseMember, which SubMemberNameCorrection cuts back to lbl.
			string[]	strArray1;	//一時的に使用する文
			string[]	strArray2;	//一時的に使用する文
			int			i=0;
			ArrayList	argMember;

			argMember = argMemberArray;
			
			strArray1=argMember[0].ToString().Split(',');
			strArray2=strArray1[0].Split('.');

			//先頭に、'.'がついているかどうか
			if(strArray2[0]==""){
				for(i=0;i<argMember.Count;i++){
					argMember[i]=" "+argMember[i];
				}
			}
			return argMember;
		}

		/// <summary>
		/// Expands one label into BaseMember rows. Each member name has its array indexes unrolled
		/// by repeated ChildStructMemberExpand calls until no '[' is left. The '(' ')' and '\v'
		/// markers are then turned back into brackets and dots, so a[2].b becomes a[0].b and
		/// a[1].b. Every member row is added once for each element name that
		/// DBMparentForm.MakeElementNo returns for the label.
		/// </summary>
		private void MakeMemberList(int A2LIndex,ArrayList argMemberArray){



			ArrayList						NewMemberList = new ArrayList();

			ArrayList						MemberList;

			string[]  strMemberProperty;				//メンバ情報一時配列
			string[]  strMemberName;					//整数配列に変換する時使用
			string[]  strAryEleNo;						//配列の要素を保持
			string	  strBuf="";						//一時的に使用する文字列
			string	  strMember="";						//展開したメンバ名
			string    ArrangmentName="";				//メンバの名前（配列添え字表現付き。例RWdata[0][0]）
			int		  tmpInt=0;							//一時的に使用する変数
			int		  iElement_no=0;						//要素数

			string[] IndexString;
			
			bool			bFlag=false;

			int i=0;
			int j=0;
			int k=0;

			//メンバの配列を展開する
			for(i=0;i<argMemberArray.Count;i++){
				strMemberProperty=argMemberArray[i].ToString().Split(',');
				MemberList = new ArrayList();
				MemberList.Add(strMemberProperty[0]);
				do{
					bFlag=false;
					for(j=0;j<MemberList.Count;j++){
						IndexString=MemberList[j].ToString().Split('[');
						if(IndexString.Length>1){
							bFlag=true;
							break;
						}
					}
					if(bFlag){
						ChildStructMemberExpand(ref MemberList);
					}
				}while(bFlag);

				for(k=0;k<MemberList.Count;k++){
					strMember=MemberList[k].ToString().Replace('(','[');
					strMember=strMember.Replace(')',']');
					strMember=strMember.Replace('\v','.');
					for(j=1;j<strMemberProperty.Length;j++){
						strMember=strMember+","+strMemberProperty[j];
					}
					NewMemberList.Add(strMember);
				}
			}

			ArrangmentName = DBMparentForm.strctLabelA2L[A2LIndex].stLabel;
			ArrangmentName = ArrangmentName.Substring(1,ArrangmentName.Length-1);
			
			ArrangementNumberAbstraction(DBMparentForm.strctLabelA2L[A2LIndex].stArrangement);
			
			iElement_no = 1;
			// Product of all the label's dimensions: '[2][3]' splits into '2 ' and '3 ', which
			// trim to 2 and 3, giving 6 elements.
			strBuf = DBMparentForm.strctLabelA2L[A2LIndex].stArrangement.Replace(']',' ');
			strMemberName=strBuf.Split('[');
			for(tmpInt=0;tmpInt<strMemberName.Length;tmpInt++){
				strMemberName[tmpInt]=strMemberName[tmpInt].Trim();
				if(strMemberName[tmpInt]!=""){
					iElement_no*=short.Parse(strMemberName[tmpInt]);
				}
			}
			//配列の要素を、すべてargMemberListにいれる。
			strAryEleNo = DBMparentForm.MakeElementNo(strMemberName,ArrangmentName,DBMparentForm.strctLabelA2L[A2LIndex].iDataType,iElement_no);
			
			//要素の最大数まで、ループする
			for(i=0;i<iElement_no;i++){
				//構造体の大きさまでループ
				for(j=0;j<NewMemberList.Count;j++){
					//配列をそのまま、BaseMemberにadd。
					BaseMember.Add(strAryEleNo[i].ToString()+"."+NewMemberList[j].ToString());
				}
			}
		}

		/// <summary>
		/// Expands the first bracket of each name's leading '.'-component, writing the index as
		/// '(n)' and turning the following dots into '\v'. a[2].b[3] becomes a(0)\vb[3] and
		/// a(1)\vb[3]; with no dots left, the next call sees the whole name as one component and
		/// expands [3]. For a[2][3] the text after the first ']' is carried along, so later calls
		/// give a(0)(0) and so on. Names without brackets are only rewritten with '\v'.
		/// </summary>
		private void ChildStructMemberExpand(ref ArrayList ChildStructMember){
			string[]	strBuf;
			string[]	strArray;
			string		strArraynum="";

			int MemberArrayNo=1;
			int MemberLoop=0;

			int			i=0;
			int			k=0;

			ArrayList	StackMemberArray;
			ArrayList	ReturnMemberArray = new ArrayList();
			
			//２段目以降の構造体の配列を算出
			for(i=0;i<ChildStructMember.Count;i++){
				StackMemberArray = new ArrayList();
				strBuf=ChildStructMember[i].ToString().Split('.');

				strArray=strBuf[0].Split('[');
				
				strArraynum=strArray[0];

				if(strArray.Length==1){
					StackMemberArray.Add(strArraynum+"\v");
				}else{
					//添え字[xxx]の配列要素数をMemberArrayNoに格納
					strArray=strArray[1].Split(']');
					// The count is parsed as short, so the bracket must hold a plain number up to
					// 32767, not an expression.
					MemberArrayNo=short.Parse(strArray[0]);
					//添え字ごとのメンバを配列に格納
					for(MemberLoop=0;MemberLoop<MemberArrayNo;MemberLoop++){
						StackMemberArray.Add(strArraynum+"("+MemberLoop.ToString()+")"+
							strBuf[0].Substring(strBuf[0].IndexOf(']')+1)+"\v");
					}
				}
				for(MemberLoop=0;MemberLoop<StackMemberArray.Count;MemberLoop++){
					
					strBuf[0]=StackMemberArray[MemberLoop].ToString();
					
					for(k=1;k<strBuf.Length;k++){
						if(strBuf[k]!=""){
							strBuf[0]+=strBuf[k]+".";
						}
					}
					// Drops the trailing '.' or '\v' added by the loops above.
					strBuf[0] = strBuf[0].Substring(0,strBuf[0].Length-1);
					StackMemberArray[MemberLoop]=strBuf[0];
				}

				for(MemberLoop=0;MemberLoop<StackMemberArray.Count;MemberLoop++){
					ReturnMemberArray.Add(StackMemberArray[MemberLoop]);
				}
			}
			ChildStructMember = new ArrayList();
			for(MemberLoop=0;MemberLoop<ReturnMemberArray.Count;MemberLoop++){
				ChildStructMember.Add(ReturnMemberArray[MemberLoop]);
			} 
		}
        /// <summary>
        /// 配列の要素数の抽出
        /// </summary>
        /// <param name="argstrArray">配列を含んだ文字配列</param>
        /// <returns>配列の数</returns>
		private int ArrangementNumberAbstraction(string argstrArray){
			string[] strBuf;
			int iMemberArraySum;

			// Only the first dimension is returned: '[2][3]' gives 2.
			strBuf = argstrArray.Split('[');
			strBuf = strBuf[1].Split(']');
			iMemberArraySum = short.Parse(strBuf[0]);
			return iMemberArraySum;
		}
        /// <summary>
        /// ウォッチエリアが矢印を直さずに
        /// 直接配列に表示するために、
        /// 配列のあとの'.'をとる
        /// </summary>
		private void SubMemberNameCorrection(){
			string[] strBuf;
			string[] strArray;
			int i=0;
			int j=0;
			for(i=0;i<BaseMember.Count;i++){
				strArray=BaseMember[i].ToString().Split(',');
				strBuf=strArray[0].Split('.');
				// Rows whose name ends in '. ' lose those two characters, so 'v[1]. ,0,10,1,1'
				// becomes 'v[1],0,10,1,1'; the other fields are joined back unchanged.
				if(strBuf[strBuf.Length-1]==" "){
					strArray[0] = strArray[0].Substring(0,strArray[0].Length-2);
					strBuf[0]="";
					for(j=0;j<strArray.Length-1;j++){
						strBuf[0]=strBuf[0]+strArray[j]+",";
					}
					BaseMember[i]=strBuf[0]+strArray[j];
				}
			}
		}

		/// <summary>
		/// Flattens nested struct or union blocks in the token list, innermost first. Scanning from
		/// token 2, each '{' records the token before it as the block code and the next index as
		/// the block start. A later '{' replaces those, so the first '}' closes the innermost open
		/// block. AddMemberLAbel prefixes that block's members with the variable name that follows
		/// its '}'; the header and trailer tokens are then blanked and removed, and the scan
		/// restarts. A '}' with no '{' pending ends the loop, so the list must contain one.
		/// </summary>
		private string[] FirstProcessParameter(string[] argParam,string argDefineName){
			string	strTemp="";
			string[] memberPar = argParam;
			string	strName="";
			int		ivarStart=0;
			int		iVarEnd=0;
			int		ivarLen=0;
			int		iVarCount=0;
			bool	bVarFlag=false;
			bool	bLoopFlag=true;
			int		i=0;
			int		j=0;
			
			i=2;
			while(bLoopFlag){
				for(j=i;j<memberPar.Length;j++){
					if(memberPar[j]=="{"){
						strName=memberPar[j-1];

						ivarStart = j+1;
						bVarFlag=true;
					}
					if(memberPar[j]=="}"){
						if(bVarFlag){
							iVarEnd=j;
							// The variable name follows either '}' directly or '};'. ivarLen
							// counts the '}', the optional ';', the name, any further tokens such
							// as an array suffix, and the closing ';'.
							if(memberPar[j+1]==";"){
								strTemp=memberPar[j+2];
								ivarLen=4;
								iVarCount=j+3;
							}else{
								strTemp=memberPar[j+1];
								ivarLen=3;
								iVarCount=j+2;
							}
							for(;iVarCount<memberPar.Length;iVarCount++){
								if(memberPar[iVarCount]==";"){
									break;
								}
								strTemp+=memberPar[iVarCount];
								ivarLen++;
							}

							//先頭にあるメンバの型をいれる
							memberPar=AddMemberLAbel(memberPar,strName,strTemp,
								ivarStart,iVarEnd);
						
							// Blanks the block code token and the '{'.
							memberPar[ivarStart-2]="";
							memberPar[ivarStart-1]="";
							for(iVarCount=0;iVarCount<ivarLen;iVarCount++){
								memberPar[iVarEnd]="";
								iVarEnd++;
							}

							memberPar=DeleteNullParameter(memberPar);
							bVarFlag=false;
							break;
						}

						bLoopFlag=false;
						break;
					}
				}
			}
			
			return memberPar;
		}

		/// <summary>
		/// Returns the index of the first '\v' part, from index 2 on, whose leading number is 11,
		/// or -1 if there is none; each part's first space-separated token must be numeric.
		/// </summary>
		private int CheckUnionNest(string[] argStructType){
			string[]	strBuf;
			int			iMemberType=0;
			int			iMemberPoint=0;
			int			iConfirm=-1;

			for(iMemberPoint=2;iMemberPoint<argStructType.Length;iMemberPoint++){
				strBuf=argStructType[iMemberPoint].Split(' ');
				iMemberType=short.Parse(strBuf[0]);
				if(iMemberType==11){
					iConfirm=iMemberPoint;
					break;
				}
			}
			return iConfirm;
		}
        /// <summary>
        /// 型と配列の数を掛け合わせて、バイト数に変換する
        /// /argStr="	メンバ名	型	配列数	配置位置"
        /// </summary>
        /// <param name="argStr">引数</param>
        /// <returns>変換後のもの</returns>
		private int[] MakeMemberByte(string argStr){
			string[]	strArray;
			string[]	strName;
			int[]		iRet=new int[2];
			int			iMember=0;
			int			SumEle=1;
			int			i=0;
			int			iType=0;

			//そのメンバが配列かどうかを調べて配列を抜き取る
			strArray=argStr.Split(',');
			iType=short.Parse(strArray[1]);
			
			// Brackets become spaces so the dimension numbers split out: 'a[2][3]' gives a, 2, '',
			// 3, '' and a product of 6. Empty and non-numeric parts are skipped.
			strArray[0]=strArray[0].ToString().Replace('[',' ');
			strArray[0]=strArray[0].ToString().Replace(']',' ');
			strName=strArray[0].Split(' ');
			
			// Types 0 and 1 count as one byte per element; every other type takes its size from
			// DBMparentForm.GetElementByte.
			if(iType==0 || iType==1){//ビット番地メンバの時
				iMember=1;
				if(strName.Length==1){
					iMember=1;
				}else{
					iMember=1;
					for(i=1;i<strName.Length;i++){
						if(strName[i]!=""){
							try{
								SumEle*=short.Parse(strName[i]);//配列の要素数を掛け合わせる
							}catch{

							}
						}
					}
				}
			}else{
				//		1バイトメンバから算出
				iMember=DBMparentForm.GetElementByte(iType);
				if(strName.Length!=1){
					for(i=1;i<strName.Length;i++){//配列の要素数を掛け合わせる
						if(strName[i]!=""){
							try{
								SumEle*=short.Parse(strName[i]);
							}catch{

							}
						}
					}
				}
			}
			// Returns the element size and the element size times the element count, e.g. 2 and 12
			// for a[2][3] with a size of 2.
			iRet[0]=iMember;
			iRet[1]=SumEle*iMember;
			return iRet;
		}

		private string[] MemberNameExtracted(string argName){
			
			// Splits at the last '.': a.b.c:3 gives 'a.b.' and 'c:3', and a name without '.' gives
			// '' and the whole name.
			int			iCount=0;
			string[]	strName;
			string[]	ReName=new string[2];//Index0:構造体までの名前
										//Index1:ビット共用体名

			strName=argName.Split('.');
			ReName[0]="";
			for(iCount=0;iCount<strName.Length-1;iCount++){
				ReName[0]=ReName[0]+strName[iCount]+".";
			}
			ReName[1]=strName[iCount];
			return ReName;
		}

		private string RemakeBitStruct(string strArg){
			string[]	strName;
			string[]	strMember;
			string		strWork="";
			int			iCount=0;

			// Replaces the name field with the prefix before the last '.', without the dot, and
			// keeps the other fields. 'u.flags.a:3,0,10' becomes 'u.flags,0,10', and a name with
			// no '.' becomes empty.
			strMember=strArg.Split(',');
			strName=MemberNameExtracted(strMember[0]);
			if(strName[0]==""){
				strMember[0]="";
			}else{
				strMember[0]=strName[0].Substring(0,strName[0].Length-1);
			}
			for(iCount=0;iCount<strMember.Length-1;iCount++){
				strWork=strWork+strMember[iCount]+",";
			}
			strWork=strWork+strMember[iCount];
			return strWork;
		}

		/// <summary>
		/// Within [start,end), the first token of each declaration (the one after the previous ';')
		/// is prefixed with the variable name and gets '\v' plus the block code. With name in and
		/// code 10, token 3 becomes 'in.,3\v10' and 'p,q' becomes 'in.p,q\v10'. The array is
		/// changed in place and returned.
		/// </summary>
		private string[] AddMemberLAbel(string[] argParameter,string dtype,string argStuctName,int start,int end){
			int		i=start;
			int		j=start;
			string[]	strBuf;

			for(i=start;i<end;i++){
				if(argParameter[i]==";"){
					strBuf=argParameter[j].Split(',');
					if(strBuf.Length==1){
						argParameter[j] = argStuctName + ".," + argParameter[j] + "\v" + dtype;
					}else{
						argParameter[j] = argStuctName + "." + strBuf[0] + "," + 
							strBuf[1] + "\v" + dtype;
					}
					j = i+1;
				}
			}
			return argParameter;
		}

		/// <summary>
		/// Returns a new array without the empty tokens, in their original order.
		/// </summary>
		private string[] DeleteNullParameter(string[] argParameter){
			string[]	strBuf;
			ArrayList	strWork = new ArrayList();
			int			i=0;
			
			for(i=0;i<argParameter.Length;i++){
				if(argParameter[i]!=""){
					strWork.Add(argParameter[i]);
				}
			}
			strBuf = new string[strWork.Count];
			for(i=0;i<strBuf.Length;i++){
				strBuf[i]=strWork[i].ToString();
			}
			return strBuf;
		}
//<--構造体情報抽出
		#endregion　細切れ
		#endregion

        /// <summary>
        /// コンパイル対象の.cを作る
        /// </summary>
		private void MakeCSourceMember(){
			System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(DBMparentForm.stDebugPath+
				"__StructureSentence.txt");
			string[]	csource;
			string		strBuf="";
			string		strInst="";
			string		strWork="";
			int			iDataType=0;
			int			i=0;
			int			point=0;
			ArrayList   StructKeyWord = new ArrayList();
			ArrayList	WriteStructInst = new ArrayList();

			// Lines of __StructureSentence.txt open offset.c. The file is deleted after it is
			// read, so a run without it starts offset.c with only the declarations below.
			if(MyFileInfo.Exists){
				System.IO.StreamReader MyStreamReader = new System.IO.StreamReader(
					DBMparentForm.stDebugPath+"__StructureSentence.txt",System.Text.Encoding.Default);
				while (MyStreamReader.Peek() > -1) {
					WriteStructInst.Add(MyStreamReader.ReadLine());
				}
				MyStreamReader.Close();
				MyFileInfo.Delete();
			}

			MyFileInfo = new System.IO.FileInfo(DBMparentForm.stDebugPath+"__StructKeyWord.txt");
			if(MyFileInfo.Exists){
				MyFileInfo.Delete();
			}

			point=DBMparentForm.strctLabelA2L.Length;
			for(i=0;i<point;i++){
				if(DBMparentForm.strctLabelA2L[i].iDataType==10 || 
					DBMparentForm.strctLabelA2L[i].iDataType==11 ){

					strInst=DBMparentForm.strctLabelA2L[i].stLabel;
					strInst=strInst.Substring(1,strInst.Length-1);
					StructKeyWord.Add(strInst);

					strBuf=DBMparentForm.strctLabelA2L[i].stStructName;
					strWork=DBMparentForm.strctLabelA2L[i].stArrangement;
					csource=strWork.Split('[');
					csource=csource[1].Split(']');
					// The first bracketed count decides the declaration: '[1]' leaves the suffix
					// off, as in '\tT\t\t\tname;', while any other count keeps it, as in
					// 'name[4];'.
					iDataType=short.Parse(csource[0]);
					strWork="	";
					strWork+=strBuf;
					strWork+="			";
					strWork+=strInst;
					if(iDataType!=1){
						strWork+=DBMparentForm.strctLabelA2L[i].stArrangement;
					}
					strWork+=";";
					WriteStructInst.Add(strWork);
				}
			}

			//ファイル合体
			System.IO.StreamWriter MyStreamWriterPre = new System.IO.StreamWriter(strOffsetDirectory+
				"offset.c",false,System.Text.Encoding.Default);

			for(i=0;i<WriteStructInst.Count;i++){
				MyStreamWriterPre.WriteLine(WriteStructInst[i]);
			}

			// main follows the declarations and takes the address of each BaseMember row.
			OutExecutionSource(MyStreamWriterPre,BaseMember);
			MyStreamWriterPre.Close();
		}

		/// <summary>
		/// Writes a main function with one 'pointer = (void *)&amp;name;' line per BaseMember row,
		/// so the compiler must resolve every generated member name. A bit-field name keeps only
		/// the part before ':', and a name with exactly one '*' has it removed, so s.*p becomes
		/// s.p.
		/// </summary>
		private void OutExecutionSource(System.IO.StreamWriter wtStream,ArrayList argBaseMember){
			string	strSource="";
			string[] strBuf;
			string[] strResult;
			int i=0;

			// Each WriteLine of \r\n writes two line breaks; these blank lines only separate
			// sections.
			wtStream.WriteLine("\r\n");
			wtStream.WriteLine("\r\n");
			wtStream.WriteLine("\r\n");
			wtStream.WriteLine("int main(void)");
			wtStream.WriteLine("{");
			wtStream.WriteLine("void *pointer;");
			wtStream.WriteLine("\r\n");

			for(i=0;i<argBaseMember.Count;i++){
				strBuf=argBaseMember[i].ToString().Split(',');
				strResult=strBuf[0].Split(':');
				strSource="	pointer = (void *)&";
				if(strResult.Length==1){
					strBuf=strBuf[0].Split('*');
					if(strBuf.Length==2){
						strBuf[0] = strBuf[0] + strBuf[1];
					}
					strSource += strBuf[0];
				}else{
					strSource += strResult[0];
				}
				strSource+=";";
				wtStream.WriteLine(strSource);
			}
			wtStream.WriteLine("	return(0);");
			wtStream.WriteLine("}");
		}

		/// <summary>
		/// Builds typedef text from a tab-separated definition. Token 0 indexes
		/// DBMparentForm.stTypedefType_imm and token 1 is appended to it. Tokens from index 2 up to
		/// the next-to-last are then grouped up to each ';' or '{' and converted by
		/// GetMemberDefine, and its null results are skipped.
		/// </summary>
		private string MemberReorganization(string argMemberPar){
			int		i=2;
			int		iMemberType=0;
			string	strBuf="";
			string	strBuf2="";
			string	returnBuf="";

			string[] strSource=argMemberPar.Split('\t');

			iMemberType=short.Parse(strSource[0]);
			returnBuf="typedef "+DBMparentForm.stTypedefType_imm[iMemberType]+strSource[1]+"\r\n";
			
			for(;i<strSource.Length-1;i++){
				strBuf = strSource[i].ToString();
				if(strBuf==";" || strBuf=="{"){
					strBuf=GetMemberDefine(strBuf2+strSource[i]);
					if (strBuf!=null){
						returnBuf+=strBuf;
					}
					strBuf2="";
				}else{
					strBuf2+=strSource[i]+",";
				}
			}
			return returnBuf;
		}
        /// <summary>
        /// メンバ情報から、メンバの型と関数の引数定義を変換し、返す
        /// </summary>
        /// <param name="argParam">typedefの定義文</param>
        /// <returns></returns>
		private string GetMemberDefine(string argParam){

			int i=0;

			string[] strMemberSource;
			string	strReturn="";

			int		intStructType=0;//構造体の種類

			bool	bfunctionFlag=false;//変数にunsigned地震と入るから区別のために

			string	argParameter=argParam;

			strMemberSource=argParameter.Split(',');

			// A '(' token anywhere selects the function-declaration branch.
			for(i=0;i<strMemberSource.Length;i++){
				if(strMemberSource[i].ToString()=="("){
					bfunctionFlag=true;
					break;
				}
			}

			// Function branch: numeric tokens become type keywords from stTypedefType_imm, 12 and
			// 22 become '*', ';' ends the line, and non-numeric tokens such as names are appended
			// as they are.
			if(bfunctionFlag==true){
				//要素数分のループ
				for(i=0;i<strMemberSource.Length;i++){
					//文字列への変換が、成功するか、失敗するか調べて、
					//型であるかを調べる
					try{
						if(strMemberSource[i]!=";"){
							intStructType = short.Parse(strMemberSource[i]);
							//引数定義のとき
							if(intStructType==12 || intStructType==22){
								strReturn+="*";
							}else{
								strReturn+="	"+DBMparentForm.stTypedefType_imm[intStructType]+" ";
							}
						}else{
							//最後の文はセミコロンであるはずのものの確認

							strReturn+=strMemberSource[i]+"\r\n";
						}
					}catch{
						strReturn+=strMemberSource[i];
					}
				}
			}else{
				// A '}' group: '}' followed by ';' yields null, so the caller adds nothing.
				// Otherwise '}' is printed with the following name tokens, so '},x,;' gives '\t}
				// x;'.
				if(strMemberSource[0]=="}"){
					if(strMemberSource[1]==";"){
						strReturn=null;
					}else{
						strReturn="	";
						strReturn=strReturn+strMemberSource[0]+" "+strMemberSource[1]+strMemberSource[2];
						strReturn+="\r\n";
					}
				}else{
					// Numeric first token: 10 and 11 open a nested block. Other types print their
					// keyword; a following 12 or 22 becomes '*', another numeric token adds
					// nothing, and the remaining tokens are appended.
					try{
						intStructType = short.Parse(strMemberSource[0]);
						//構造体 or 共存体であるかのチェック
						if( intStructType==10 ||  intStructType==11){
							strReturn="	"+DBMparentForm.stTypedefType_imm[intStructType]+" {";
						}else{
							strReturn="	"+DBMparentForm.stTypedefType_imm[intStructType]+"	";
							for(i=1;i<strMemberSource.Length;i++){
								if(i==1){
									try{
										intStructType = short.Parse(strMemberSource[i]);
										if(intStructType==12 || intStructType==22){
											strReturn+="*";
										}
									}catch{
										strReturn+=strMemberSource[i];
									}
								}else{
									strReturn+=strMemberSource[i];
								}
							}
						}
					}catch{
						// Reached for a non-numeric first token or any exception above. One word
						// gives '\t}word;'; several words take the first as a type code and open a
						// block.
						strMemberSource=strMemberSource[0].Split(' ');
						if(strMemberSource.Length==1){
							strReturn = "	}"+strMemberSource[0]+";";
						}else{
							intStructType = short.Parse(strMemberSource[0]);
							strReturn="	"+DBMparentForm.stTypedefType_imm[intStructType]+" {";
						}
					}
					strReturn+="\r\n";
				}
			}
			return strReturn;
		}

		private void BatExe(){
			try{
				System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo();
				p.FileName = strOffsetDirectory+"wMake.bat";
				//書き出したバッチに実行属性は無いので、Unixではシェルに渡す
				if(Environment.OSVersion.Platform==PlatformID.Unix){
					p.Arguments = "\""+p.FileName.Replace('\\','/')+"\"";
					p.FileName = "/bin/sh";
				}
				// WaitForExit blocks the caller, so MakeStructUnionFile continues only after the
				// build ends. Exceptions such as a missing batch file are shown as a warning and
				// not rethrown.
				p.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

				System.Diagnostics.Process hProcess = new System.Diagnostics.Process();
				hProcess=System.Diagnostics.Process.Start(p);
				//プロセスのExitedイベントを有効にする
				hProcess.EnableRaisingEvents = true;
				//プロセスが終了するまで待機する
				hProcess.WaitForExit();
			}catch(Exception  e){
				System.Windows.Forms.MessageBox.Show(e.Message,"Debug Monitor",
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}
        #region デバッグ用
		/// <summary>
		/// Writes BaseMember to struct_union.txt in the offset folder, one row per line;
		/// MakeStructUnionFile removes the file with the folder when offset.o exists.
		/// </summary>
		private void OutBaseMember(){
			int i=0;
			System.IO.StreamWriter OutStream = new System.IO.StreamWriter(
				strOffsetDirectory+"struct_union.txt",false,System.Text.Encoding.Default);

			for(i=0;i<BaseMember.Count;i++){
				OutStream.WriteLine(BaseMember[i].ToString());
			}
			OutStream.Close();
		}
        #endregion
		#endregion
		#endregion
	}
}
