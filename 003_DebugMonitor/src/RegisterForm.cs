/*
 * Shows the target's registers, read over the serial link through DBMparentForm, and lets the user
 * edit one value, which is then written back. A timer drives a small job state machine. It sends a
 * read request and waits for a reply whose command number matches the one recorded when sending.
 * It then fills the list from the reply bytes and idles, watching shared flags for refresh, close
 * and PSW-write requests. A double-click opens a text box over the value cell; Enter or leaving
 * the box commits the edit, which rebuilds the shared RegisterNmaeArray entry, sends a write of
 * the register block, and returns to reading once that reply arrives. The form's position and size
 * are kept in a shared "x,y,width,height" string that the parent form may adjust.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


namespace DebugMonitor
{
	public partial class RegisterForm : Form
	{
        #region 変数定義

		/// <summary>
		/// Only this message is acted on in WndProc, to keep an open edit box over its row while
		/// the list moves; the horizontal case passes through unchanged.
		/// </summary>
		const int WM_VSCROLL          = 0x004E;		//垂直ｽｸﾛｰﾙﾊﾞｰ
		const int WM_HSCROLL           = 0x0114;		//横ｽｸﾛｰﾙﾊﾞｰ

		const int RegisterDataRequest_imm = 0x00;
		const int RegisterDataRead_imm = 0x01;
		const int RegisterDataWrite_imm = 0x02;
		const int RegisterDataRevirew_imm = 0x03;
		/// <summary>
		/// Number of counted ticks one reply wait lasts before IsTimeOut steps back to the sending
		/// job.
		/// </summary>
		const int TimeOutCount_imm = 25;
		/// <summary>
		/// Starting width of both list columns built by SetTitle.
		/// </summary>
		const int Width_imm = 125;

        /// <summary>
        /// Command number of the last request sent; IsCommmandNo compares it with the received
        /// command to decide that the reply has arrived.
        /// </summary>
        private int iCommandNo = -1;         //送信ｺﾏﾝﾄﾞ番号
        private int JobNo = -1;              //機能ごとの細かい仕事番号
		private int iRegCount;              //ﾚｼﾞｽﾀｰの数
		/// <summary>
		/// Type code and byte size passed to MakeTransHead. GetDataTypeLength sets both from the
		/// register being edited, so read requests carry whatever the last edit left (0 before any
		/// edit).
		/// </summary>
		private int iDataType;              //ﾃﾞｰﾀ型
		private int iElementByte;			//ﾉﾝﾀｲﾌﾟ指定でのﾃﾞｰﾀｻｲｽﾞ
		private int iTimeOutCount;          //TimeOutｶｳﾝﾄ数
		private int iRetry;                 //ﾘﾄﾗｲ数
		private int iAllreg_length;			//受信ﾚｼﾞｽﾀｰﾃﾞｰﾀ全長
		/// <summary>
		/// iSelectIndex is the row the edit box is placed over; iRegIndex is the row being edited,
		/// -1 when no edit is open, and decides whether leaving the box commits.
		/// </summary>
		private int iSelectIndex = -1;           //ｸﾘｯｸしたﾘｽﾄのｲﾝﾃﾞｯｸｽ
		private int        iRegIndex = -1;           //編集のindex番号記憶

        /// <summary>
        /// Kept after sending so that job 2 can resend exactly the same write bytes after a
        /// timeout.
        /// </summary>
        byte[] TransmitBuff;                //送信ﾊﾞｯﾌｧ
        /// <summary>
        /// Copy of the reply taken when the command number matches; ReceiveRegDataView reads the
        /// register bytes from it.
        /// </summary>
        DBMparentForm.SerialDataHeadrStrct SerialReceiveHeadr;

		/// <summary>
		/// Look of the list captured at load and reused for every row and for the edit box.
		/// </summary>
		Color fColor;
		Color bColor;
		Font fFont;

		/// <summary>
		/// Set once retries are used up; while set, IsTimeOut no longer changes JobNo until a
		/// refresh or a new write clears it.
		/// </summary>
		bool error_flag;

		#region メソッド ｵｰﾊﾞ-ﾗｲﾄﾞ：WndProc

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_VSCROLL:		//垂直ｽｸﾛｰﾙﾊﾞｰｲﾍﾞﾝﾄ
					if(textBoxValue.Visible)
					{
						SetRegisterInputLocation();
					}
					break;
				case WM_HSCROLL:		//水平ｽｸﾛｰﾙﾊﾞｰ
					break;
			default:
					break;
			}
			// The message is always passed on, so the list still scrolls normally.
			base.WndProc(ref m);
		}

		#endregion


		#endregion

	    #region 画面操作
	   	#region　constructor
		public RegisterForm()
		{
			InitializeComponent();

		}
	   	#endregion

		#region Form_Load
		private void RegisterForm_Load(object sender, EventArgs e)
		{
			Point ptTemp = new Point();
			string[]	pBuff;

			//form の位置取得
			string strWkBuff = DBMparentForm.strRegisterReadFormViewPoint;
			// The stored string has the form "x,y,width,height", for example "10,20,201,472"; a
			// width of 0 or less keeps the designer size.
			pBuff = strWkBuff.Split(',');
			ptTemp.X = int.Parse(pBuff[0]);
			ptTemp.Y = int.Parse(pBuff[1]);
			Location = ptTemp;
			if(int.Parse(pBuff[2]) > 0)
			{
				Size = new Size(int.Parse(pBuff[2]), int.Parse(pBuff[3]));
			}

			// JobNo 0 with Interval 1 makes the first tick send a read request at once.
			JobNo = 0;
			iRegCount = DBMparentForm.RegisterNmaeArray.Count;
			iRegIndex = -1;
			iTimeOutCount = 0;
			iRetry = 0;

			listViewRegister.BringToFront();
			fColor = listViewRegister.ForeColor;
			bColor = listViewRegister.BackColor;
			fFont = listViewRegister.Font;
			timerReg.Interval = 1;

			// Set only after Location and Size are applied, so Move events raised while restoring
			// them do not run the snapping in RegisterForm_Move.
			DBMparentForm.bRegisterReadFormViewStat = true;

			// form の位置ﾊﾟﾗﾒｰﾀ初期化
			GetLocation_Size(ref DBMparentForm.strRegisterReadFormViewPoint);
		}

		#endregion

		#region Form_Close
		private void RegisterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
			// Cleared first so that later Move events no longer rewrite the shared position
			// string.
			DBMparentForm.bRegisterReadFormViewStat = false;
			DBMparentForm.bRegisterFormMoveStat = 1;
			Dispose();

		}
		#endregion

		#region timerReg表示処理
		/// <summary>
		/// Polled state machine for the register window. 0 sends a read request, 1 waits for its
		/// reply, 2 sends the last write again, 3 waits for the reply to a write, 1000 closes the
		/// form, and any other value (-1 here) is idle. Interval is 1 while a request is in flight
		/// and 100 when idle.
		/// </summary>
		private void timerReg_Tick(object sender, EventArgs e)
		{
		switch (JobNo)
		{
			case 0: //ﾚｼﾞｽﾀｰ表示用要求送信
				// The request is rebuilt each time, so a retry that IsTimeOut sends back here
				// issues a fresh read.
				RegTransmitHeaderData("rr");
					JobNo = 1;
				break;
			case 1: //ﾚｼﾞｽﾀｰ表示用応答待機  
				if (IsCommmandNo())
				{
					// Reply matched: fill the list, mark the view as present and the refresh
					// request as served, then slow the timer to 100 and go idle.
					ReceiveRegDataView();
					DBMparentForm.bRegisterViewFlag = true;
					DBMparentForm.bRegusterRefreshReq = false;
					DBMparentForm.bRegisterFormMoveStat = 2;
					timerReg.Interval = 100;
					JobNo = -1;// ﾁｪｯｸﾎﾟｲﾝﾄ
				}
				else
				{
					IsTimeOut();
				}
				break;
			case 2: //ﾚｼﾞｽﾀｰ変更要求再送信
				// Reached only when IsTimeOut steps back from 3; resends the stored write buffer
				// without rebuilding it.
				DBMparentForm.SetTransmitRequest(TransmitBuff);
				JobNo = 3;
				break;
			case 3: //ﾚｼﾞｽﾀｰ変更要求応答待機

				if (IsCommmandNo())
				{
					iTimeOutCount = 0;
					iRetry = 0;
					error_flag = false;
					// After a write reply, return to job 0 so the list is read again and shows the
					// new values.
					JobNo = 0;
				}
				else
				{
					IsTimeOut();
				}
				break;
			case 1000:
				DBMparentForm.bRegisterReadFormViewStat = false;
				Close();
				break;
			default:
					// Idle: a set bRegusterRefreshReq restarts reading from job 0 with fresh
					// counts.
					IsRegusterRefreshReq();

				if (DBMparentForm.bRegisterFormMoveStat == 3)
				{
					DBMparentForm.bRegisterFormMoveStat = -1;

					//現ﾓﾆﾀにWrite要求が行われているか臨時ﾃｽﾄ用の処理
					string stTemp = "";
					// Forces row 20 as the edit target and commits the value rebuilt by
					// PSWReorganization; iRegIndex is reset afterwards so no edit stays open.
					iSelectIndex = 20;
					PSWReorganization(ref stTemp);
					textBoxValue.Text = stTemp;
					RegisterAfterLabelEdit();
					iRegIndex = -1;
				}
				//form ｸﾛｰ}処理命令があったか?
				if (DBMparentForm.bFormClosedRequestFlag)
				{
					// Closing goes through job 1000 on the next tick rather than inside this tick.
					JobNo = 1000;
					timerReg.Interval = 1;
					timerReg.Enabled = true;
				}
				break;
			}
		}
		#endregion

		private void listViewRegister_MouseDown(object sender, MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.Left:
					// A double-click opens an edit only when none is open. The cell text is copied
					// into the box only if SetRegisterInputLocation set iRegIndex; with no row
					// selected it throws internally and does nothing.
					if (e.Clicks == 2)
					{
						// 初だれであるか？
						if (iRegIndex == -1)
						{
							SetRegisterInputLocation();
							if (iRegIndex != -1)
							{
								textBoxValue.Text = this.listViewRegister.Items[iSelectIndex].SubItems[1].Text;
							}
						}
					}
					else
					{
						// A single click while the box is hidden drops any leftover edit index.
						if (!textBoxValue.Visible)
						{
							iRegIndex = -1;
						}
					}

					break;
				case MouseButtons.Right:
					break;
				case MouseButtons.Middle:
					break;
				case MouseButtons.XButton1:
					break;
				case MouseButtons.XButton2:
					break;
				default:
					break;
			}
		}

		private void textBoxValue_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
		        // Commit first, then clear iRegIndex before hiding, so the Leave raised by hiding
		        // does not commit a second time.
		        RegisterAfterLabelEdit();
				iRegIndex = -1;
				textBoxValue.Visible = false;
			}
			// ESCKeyの処理
			if (e.KeyData == Keys.Escape)
			{
				iRegIndex = -1;
				textBoxValue.Visible = false;
			}


		}

				private void RegisterForm_Resize(object sender, EventArgs e)
		{
			listViewRegister.BeginUpdate();
			IEnumerator en = listViewRegister.Columns.GetEnumerator();
			while (en.MoveNext())
			{
				ColumnHeader ch = (ColumnHeader)en.Current;
				// Width -2 makes WinForms size each column to its header, with the last column
				// filling the remaining width.
				ch.Width = -2;
			}
			listViewRegister.EndUpdate();

			if (iSelectIndex != -1)
			{
				listViewRegister.EnsureVisible(iSelectIndex);
			}
			// Shares the current size with the parent form.
			DBMparentForm.iRegisterFormSizeHeight = this.Size;

		}

		private void textBoxValue_Leave(object sender, EventArgs e)
		{
			// Enter (already committed) and Escape clear iRegIndex before hiding the box, which
			// raises Leave; only a leave while the edit is open commits.
			if (iRegIndex != -1)
			{
				RegisterAfterLabelEdit();
			}
			iRegIndex = -1;
			textBoxValue.Visible = false;
		}

		private void RegisterForm_Move(object sender, EventArgs e)
		{
			// Only while the form is shown: save the position, then let the parent snap it beside
			// neighbouring windows.
			if (DBMparentForm.bRegisterReadFormViewStat)
			{
				GetLocation_Size(ref DBMparentForm.strRegisterReadFormViewPoint);
				FormMoveMouseUp();
			}

		}

		private void listViewRegister_Resize(object sender, EventArgs e)
		{
			GetLocation_Size(ref DBMparentForm.strRegisterReadFormViewPoint);
		}
		#endregion

        #region Register Read

        //--------------------------------------------
        // 受信ﾃﾞｰﾀをﾃﾞｰﾀ型変換して表示する。
        private void ReceiveRegDataView()
        {
            // Rebuilds the whole list from the reply. Each RegisterNmaeArray entry is
            // "field0,name,byteLength,current,previous", and the reply holds the registers back to
            // back in array order, so j runs through it continuously. For lengths 4, 4 and 2,
            // register 0 takes bytes 0–3, register 1 bytes 4–7, register 2 bytes 8–9, and
            // iAllreg_length ends at 10.
            string[] temp;
            byte[] buff;
            Color myFcolor;

            string RegisterName = "";
            int i = 0;
            int j=0;
            int count=0;
			int ivarDataLen = 0;
            string data = "";

            //受信ﾃﾞｰﾀ読込部
            int iRegCount = DBMparentForm.RegisterNmaeArray.Count;
            listViewRegister.BeginUpdate();
            // SetTitle clears rows and columns first, so each reply replaces the list rather than
            // adding to it.
            SetTitle();
            iAllreg_length = 0;

            for (count = 0; count < iRegCount; count++)
            {
                //ﾃﾞｰﾀﾃﾞｰﾀﾍﾟｰｼﾞ
                ListViewItem list = new ListViewItem();
                list.UseItemStyleForSubItems = false;
                list.ForeColor = fColor;
                list.BackColor = bColor;
                list.Font = fFont;

                string stwk = DBMparentForm.RegisterNmaeArray[count].ToString();
                temp = stwk.Split(',');
                RegisterName = temp[1];
                ivarDataLen = int.Parse(temp[2]);

                myFcolor = fColor;
                // A value is drawn red when the stored current and previous fields differ, as
                // RX_RemakeRegisterValue leaves them after an edit. Both fields are then set to
                // the new value, so the red lasts for one read.
                if (temp[3] != temp[4])
                {
                    myFcolor = System.Drawing.Color.Red;
                }
                iAllreg_length += ivarDataLen;
                buff = new byte[ivarDataLen];
                for (i = 0; i < ivarDataLen; i++)
                {
                    buff[i] = SerialReceiveHeadr.btVariableData[j];
                    j++;
                }
                DBMparentForm.DataFransformation(ref buff);

                // Bytes become plain hex text, for example 12 AB gives "12AB".
                data = (BitConverter.ToString(buff)).Replace("-", string.Empty);
                data = data.ToUpper();
                DBMparentForm.RegisterNmaeArray[count] = temp[0] + "," + temp[1] + "," + temp[2] + "," + data + "," + data;
            
                //ﾚｼﾞｽﾀｰ名を表示
                list.Text = RegisterName;

                //ﾚｼﾞｽﾀｰの値を表示
                ListViewItem.ListViewSubItem subItem = list.SubItems.Add(data,myFcolor,bColor,fFont);
                listViewRegister.Items.Add(list);

            }
            // After the loop, the parent receives the raw reply buffer and the last register's hex
            // text.
            DBMparentForm.SaveBuffer2Registr(DBMparentForm.SerialReceiveHeadr.btVariableData);

            DBMparentForm.MakeRXRegister(ref data);

            AutoResize();
            listViewRegister.EndUpdate();
        }

        //--------------------------------------------
        // 16進数入力文字ﾁｪｯｸ
        private bool IsDataKey(string data)
        {
            // Returns false at the first character that CheckHexKeyData maps to an empty string;
            // an empty input returns true.
            bool ret = true;
            string str = "";
            int i = 0;
            int len;

            len = data.Length;
            for (i = 0; i < len; i++)
            {
                str = data.Substring(i, 1);
                str = DBMparentForm.CheckHexKeyData(str);
                if (str == "")
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }

		public void RegTransmitHeaderData(string stCommand)
		{
			//ﾚｼﾞｽﾀｰ情報の読出ｺﾏﾝﾄﾞ（ｻﾌﾞ形式'B'）

			//送信ﾃﾞｰﾀﾍｯﾀﾞ作成
			iCommandNo = DBMparentForm.AnalyzeReceiveCommand(stCommand);
			// The command number is recorded before sending so the matching reply can be
			// recognised; the header uses the current iElementByte and iDataType with a count of
			// 1.
			byte[] Command = DBMparentForm.MakeTransHead(stCommand, "FFFFFFFFFFFFFFFF", iElementByte, iDataType, 1);

			//送信要求
			TransmitBuff = new byte[Command.Length + 1];
			Array.Copy(Command, TransmitBuff, Command.Length);
			TransmitBuff[Command.Length] = DBMparentForm.bRegisterStatus;
			DBMparentForm.SetTransmitRequest(TransmitBuff);
		}


		//--------------------------------------------
		// ﾚｼﾞｽﾀｰの書込ｺﾏﾝﾄﾞ作成
		// 入力文字

		public void H8_WriteRegisterData(string stCommand)
		{
			string[] temp;
			byte[] Command, data1, data2;
			int len1 = 0;
			int i = 0, j = 0, size = 0;

			//送信ﾃﾞｰﾀﾌﾞFを作成
			//ﾚｼﾞｽﾀｰの全ﾊﾞｲﾄ数？
			size = 0;
			// The payload is entries 0–7 followed by entries 40 and 41, in that order. These first
			// two loops only add up their byte lengths to size data2.
			for (i = 0; i < 8; i++)//:8本
			{
                string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
                temp = stwk.Split(',');
				len1 = int.Parse(temp[2]);
				size += len1;
			}
			//状態ﾚｼﾞｽﾀ(RL,RH)
			for (i = 40; i < 42; i++)
			{
                string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
                temp = stwk.Split(',');
				len1 = int.Parse(temp[2]);
				size += len1;
			}

			data2 = new byte[size];

			//Data部
			j = 0;
			for (i = 0; i < 8; i++)
			{
                string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
                temp = stwk.Split(',');
				// Each value's hex text is turned into binary and converted in byte order by the
				// parent, then packed at offset j.
				data1 = System.Text.Encoding.Default.GetBytes(temp[3]);
				data1 = DBMparentForm.NumericBytesToBin(data1);
				data1 = DBMparentForm.ConvertEndian(data1);
				data1.CopyTo(data2, j);
				j += data1.Length;
			}

			//状態ﾚｼﾞｽﾀｰ(RL,RH)
			for (i = 40; i < 42; i++)
			{
                string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
                temp = stwk.Split(',');
				data1 = System.Text.Encoding.Default.GetBytes(temp[3]);
				data1 = DBMparentForm.NumericBytesToBin(data1);
				data1 = DBMparentForm.ConvertEndian(data1);
				data1.CopyTo(data2, j);
				j += data1.Length;
			}

			iCommandNo = DBMparentForm.AnalyzeReceiveCommand(stCommand);
			Command = DBMparentForm.MakeTransHead(stCommand, "FFFFFFFFFFFFFFFF", iElementByte, iDataType, data2.Length);
			len1 = Command.Length;
			TransmitBuff = new byte[len1 + data2.Length];

			Command.CopyTo(TransmitBuff, 0);
			data2.CopyTo(TransmitBuff, len1);

			DBMparentForm.SetTransmitRequest(TransmitBuff);

		}
		// 各ﾚｼﾞｽﾀ長を取得する
		private void GetDataTypeLength(int index)
        {
            string[] temp;

            string stwk = DBMparentForm.RegisterNmaeArray[index].ToString();

            temp = stwk.Split(',');

			// Maps the register's byte length to a type code; a length other than 1, 2, 4 or 8
			// leaves iDataType at its previous value.
			iElementByte = int.Parse(temp[2]);

			// 8byteﾃﾞｰﾀ以上は今は無視の方向
			switch (iElementByte)
			{
				case 1:
					//１ﾊﾞｲﾄ:CH
					iDataType = 0x01;
					break;
				case 2:
					//２ﾊﾞｲﾄ:CSｲﾆｼｬﾙ
					iDataType = 0x05;
					break;
				case 4:
					//4ﾊﾞｲﾄ:CUｲﾆｼｬﾙ
					iDataType = 0x3;
					break;
				case 8:
					//8ﾊﾞｲﾄ:CSDｲﾆｼｬﾙ
					iDataType = 14;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Counts ticks while waiting for a reply. After 25 ticks it moves JobNo back one state so
		/// that state sends again, at most twice. After that it drops to idle (-1) and sets
		/// error_flag. While error_flag is set, a later exhausted wait leaves JobNo unchanged; a
		/// new read request (IsRegusterRefreshReq) or write clears the flag and the counts.
		/// </summary>
		private void IsTimeOut()
		{
			// Each wait ends on the 26th call: 25 increments, then the branch below.
			if (iTimeOutCount < TimeOutCount_imm)
			{
				iTimeOutCount++;
			}
			else
			{
				if (iRetry < 2)
				{
					iRetry++;
					iTimeOutCount = 0;
					JobNo--;
				}
				else
				{
					if (!error_flag)
					{
						JobNo = -1;
						error_flag = true;
					}
				}
			}
		}

		private bool IsCommmandNo()
		{
			bool ret = false;

			// On a match, the shared number is reset to -1 so the same reply is not taken twice,
			// and the reply structure is copied.
			int iType = DBMparentForm.GetReceiveCommand();
            if (iCommandNo == iType)
            {
                DBMparentForm.iReceiveCommandNo = -1;
                SerialReceiveHeadr = DBMparentForm.GetReceiveStrctData();
                //受信ﾃﾞｰﾀﾍｯﾀﾞﾁｪｯｸ  
                ret = true;
            }

			if(iType == 0x17) //ｴﾗｰのｺﾏﾝﾄﾞｺ-ﾄﾞ受信して。
			{
				DBMparentForm.iReceiveCommandNo = -1;
				// Job 1000 makes the next tick close the form.
				JobNo = 1000;
			}

			return ret;
		}

		private void IsRegusterRefreshReq()
		{
			if (DBMparentForm.bRegusterRefreshReq)
			{
				iTimeOutCount = 0;
				iRetry = 0;
				error_flag = false;
				// Interval goes back to 1 for the fast request and reply cycle.
				timerReg.Interval = 1;
				JobNo = 0;
			}
		}
		#endregion

        #region Regiter Write
		private void SetRegisterInputLocation()
		{
			int x,y, width, height, rowHeight, nameColumnWidth, lx, ly;
			
			try
			{
				// With no row selected, SelectedItems[0] throws and the empty catch leaves the box
				// as it was. If an edit is open on another row, the box stays on the row being
				// edited.
				iSelectIndex = this.listViewRegister.SelectedItems[0].Index;
				if (iRegIndex != iSelectIndex)
				{
					if (iRegIndex != -1)
					{
						iSelectIndex = iRegIndex;
					}
					else
					{
						iRegIndex = iSelectIndex;
					}
				}
				
				x = this.listViewRegister.Location.X;
				y = this.listViewRegister.Location.Y;

				width = this.listViewRegister.Items[iSelectIndex].Bounds.Width;
				height = this.listViewRegister.Items[iSelectIndex].Bounds.Height;
				nameColumnWidth = this.listViewRegister.Columns[0].Width;
				// Box width is the row width less the name column and a 10-pixel margin: a row of
				// 250 with a name column of 125 gives 115.
				width = width - nameColumnWidth - 10;
				rowHeight = this.listViewRegister.Items[iSelectIndex].SubItems[1].Bounds.Height + 3;

				x = this.listViewRegister.Items[iSelectIndex].SubItems[0].Bounds.X;

				lx = listViewRegister.Items[iSelectIndex].SubItems[1].Bounds.X;
				ly = listViewRegister.Items[iSelectIndex].SubItems[1].Bounds.Y;

				textBoxValue.BackColor = bColor;
				textBoxValue.ForeColor = fColor;
				textBoxValue.Font = fFont;

				// Placed over the value sub-item, offset by the list's own top position.
				textBoxValue.Location = new Point(lx + 8, ly + y + 3);
				textBoxValue.Size = new Size(width, rowHeight);
				textBoxValue.Visible = true;
				textBoxValue.Focus();
				textBoxValue.BringToFront();
			}
			catch
			{
			}
		}

        private void SetTitle()
        {
            listViewRegister.Items.Clear();
            listViewRegister.Columns.Clear();

            ColumnHeader columnHeader;
            columnHeader = new ColumnHeader();

            listViewRegister.Columns.Add(columnHeader);
            columnHeader.Text = "Name";
            columnHeader.Width = Width_imm;
            columnHeader.TextAlign = HorizontalAlignment.Center;

            columnHeader = new ColumnHeader();
            columnHeader.Text = "Value";
            columnHeader.Width = Width_imm;
            columnHeader.TextAlign = HorizontalAlignment.Left;

            listViewRegister.Columns.Add(columnHeader);
        }
		private void RegisterAfterLabelEdit()
		{
            byte[] wk;
            string wkstr;
            // The edit applies to iSelectIndex, the row the box was placed over.
            int i = iSelectIndex;
			string RegisterData = listViewRegister.Items[i].SubItems[1].Text;
			string TextData = textBoxValue.Text;
			int wklen = 0, j = 0;

			// A new write resets the timeout counts and error flag, so its reply wait starts
			// fresh.
			iTimeOutCount = 0;
			iRetry = 0;
			error_flag = false;

			GetDataTypeLength(i);

			string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
			string[] temp = stwk.Split(',');

			// Null means the text was rejected for the register's type and size; then only a beep
			// follows and nothing is sent.
			wk = WriteDataCheck(TextData);

			if (wk != null)
			{
				switch (DBMparentForm.MCUno[0])
				{
				case DBMparentForm.RX:
					// ConvertEndian runs with the shared endian setting forced to BIG, and the
					// earlier setting is restored afterwards for other callers.
					if (DBMparentForm.iInputType == 1) // BigEndian指定
                    {
                        string stWk = DBMparentForm.stDataEndianType;
                        DBMparentForm.stDataEndianType = "BIG";
						wk = DBMparentForm.ConvertEndian(wk);
                        DBMparentForm.stDataEndianType = stWk;
                    }
					break;
				}
                    
                wkstr = (BitConverter.ToString(wk)).Replace("-", string.Empty);
				// Two hex digits per byte; shorter text is left-padded with zeros, so 4 bytes and
				// "1A2B" give "00001A2B".
				wklen = iElementByte << 1;
				for (j = 0; j < wklen; j++)
				{
					if (wkstr.Length == wklen)
					{
						break;
					}
					wkstr = "0" + wkstr;
				}

				wkstr = wkstr.ToUpper();
				switch (DBMparentForm.MCUno[0])
				{
					case DBMparentForm.H8S:
						InstComponent Inst = new InstComponent();
						// H8 and RX each rewrite the entry with their own routine, then send the
						// register block with command "rw".
						DBMparentForm.RegisterNmaeArray = Inst.H8_RemakeRegisterValue(i, DBMparentForm.RegisterNmaeArray, wkstr);
						H8_WriteRegisterData("rw");
						break;
					case DBMparentForm.RX:
						RX_RemakeRegisterValue(i, ref  DBMparentForm.RegisterNmaeArray, wkstr);
						RX_WriteRegisterData("rw");
						break;

				}

				// The write has already been sent, so the machine goes straight to waiting for its
				// reply.
				JobNo = 3;
				timerReg.Enabled = true;
				timerReg.Interval = 1;
			}
			else
			{
				DBMparentForm.MessageBeep(48);
				TextData = RegisterData;
			}
		}
		public void RX_RemakeRegisterValue(int argIndex, ref ArrayList RegisterNmaeArray, string argData)
		{
			string[] temp;
			UInt64 uint64wk = 0;
			int byteSize = 0;
			string newData = "";
			string data = RegisterNmaeArray[argIndex].ToString();
			temp = data.Split(',');

			// Two hex digits per byte; the text is parsed as hex and reformatted by the parent
			// helpers to byteSize upper-case digits.
			byteSize = Int16.Parse(temp[2]) << 1;
			uint64wk = Convert.ToUInt64(argData, 16);
			newData = DBMparentForm.DecimalToHex(uint64wk, byteSize);
			newData = newData.ToUpper();
			newData = DBMparentForm.AddStringForeZero(newData, byteSize);

			// Only a changed value is stored. The old current value moves to the last field, which
			// makes ReceiveRegDataView draw the row red after the next read.
			if (newData != temp[3])
			{
				RegisterNmaeArray[argIndex] = temp[0] + "," + temp[1] + "," +
					   temp[2] + "," + newData + "," + temp[3];
			}
		}

		public void RX_WriteRegisterData(string stCommand)
		{
			string[] temp;
			byte[] Command, data2, data3;
			int len = 0,len3;
			int i = 0, size = 0, index = 0;

			//送信ﾃﾞｰﾀﾌﾞFを作成
			//ﾚｼﾞｽﾀｰの全ﾊﾞｲﾄ数？
			size = 0;
			// RX sends every register: first the lengths are added up, then each value is packed
			// in array order.
			for (i = 0; i < DBMparentForm.RegisterNmaeArray.Count; i++)
			{
				string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
				temp = stwk.Split(',');
				len = int.Parse(temp[2]);
				size += len;
			}
			data2 = new byte[size];


			for (i = 0; i < DBMparentForm.RegisterNmaeArray.Count; i++)
			{
				string stwk = DBMparentForm.RegisterNmaeArray[i].ToString();
				temp = stwk.Split(',');
				data3 = System.Text.Encoding.Default.GetBytes(temp[3]);
				data3 = DBMparentForm.NumericBytesToBin(data3);
				data3 = DBMparentForm.ConvertEndian(data3);
				data3.CopyTo(data2, index);
				index += data3.Length;
			}

			iCommandNo = DBMparentForm.AnalyzeReceiveCommand(stCommand);
            // The header carries iElementByte and iDataType of the edited register but the byte
            // count of the whole block.
            Command = DBMparentForm.MakeTransHead(stCommand, "FFFFFFFFFFFFFFFF", iElementByte, iDataType, size);
			len3 = Command.Length;
			TransmitBuff = new byte[len3 + size];

			Command.CopyTo(TransmitBuff, 0);
			data2.CopyTo(TransmitBuff, len3);

			DBMparentForm.SetTransmitRequest(TransmitBuff);
		}

		private byte[] WriteDataCheck(string data)
		{
			byte[] wk = new byte[1];
			bool stat = false;

			// MakeWatchChangData fills wk with the converted bytes; false means the input was
			// rejected.
			stat = DBMparentForm.MakeWatchChangData(data, iDataType, iElementByte, 1, ref wk);
			if (!stat)
			{
				wk = null;
			}

			return wk;
		}

		#endregion

		private void GetLocation_Size(ref string data)
		{
			int x, y;
			
			x = Location.X;
			y = Location.Y;
			// Negative coordinates are clamped to 0 and applied to the form before they are saved.
			if (x < 0)
				x = 0;
			if (y < 0)
				y = 0;

			Location = new Point(x, y);
			data = x.ToString() + "," + y.ToString() + ","
				   + Size.Width.ToString() + "," + Size.Height.ToString();
			// The parent may adjust the string; if the parent form cannot be found or cast, the
			// exception is swallowed and the string is kept.
			try
			{
				((DBMparentForm)Application.OpenForms["DBMparentForm"]).PositionalCalculation(ref data);
			}
			catch
			{ }
			DBMparentForm.bRegisterFormMoveStat = 0;
		}

		private void FormMoveMouseUp()
		{
			int dw = 0, dh = 0;
			int px = Left, py = Top;

			try
			{
				// If the parent reports a snap, the form moves and its position is saved. Its size
				// then changes by the amount the parent reports, less the PSW window height, and
				// the position string is saved again.
				bool cflag = ((DBMparentForm)Application.OpenForms["DBMparentForm"]).NeighborMovePoint(6, DBMparentForm.strRegisterReadFormViewPoint, ref px, ref py);
				if (cflag)
				{
					this.Left = (int)px;
					this.Top = (int)py;
					GetLocation_Size(ref DBMparentForm.strRegisterReadFormViewPoint);

					((DBMparentForm)Application.OpenForms["DBMparentForm"]).GetChangeFormSize(6, DBMparentForm.strRegisterReadFormViewPoint, ref dw, ref dh);
					try
					{
						dh = dh - ((PswForm)Application.OpenForms["PswForm"]).GetPSWFormHeight();
					}
					catch
					{
						dh = 47;	//PSW表示のまま隠されたとき
					}
					//PSWのActiveflagが0のときは絶対にOpenしないはずだが、DebugMessage-Winの表示要否かもしれない
					Width += dw;
					Height += dh;

					GetLocation_Size(ref DBMparentForm.strRegisterReadFormViewPoint);
				}
			}
			catch
			{
			}
		}

		//--------------------------------------------
		// PSW表示部再構築
		private byte[] PSWReorganization(ref string strPSWHex)
		{
			byte[] ret = new byte[4];
			int iFlagBits=0;

			// Packs the RX_PSW fields into 4 bytes: byte 3 holds IPL, byte 2 holds PM<<4, U<<1 and
			// I, byte 1 is 0, and byte 0 holds O<<3, S<<2, Z<<1 and C. On a little-endian machine,
			// PM=1 and I=1 with everything else 0 give 0x110000 and the text "0x0110000".
			ret[3] =  (byte)DBMparentForm.RX_PSW.PSW_IPL;
			iFlagBits = ((byte)DBMparentForm.RX_PSW.PSW_PM) << 4;
			ret[2] =  (byte)iFlagBits;

			iFlagBits = ((byte)DBMparentForm.RX_PSW.PSW_U) << 1;
			ret[2] |= (byte)iFlagBits;

			ret[2] |= DBMparentForm.RX_PSW.PSW_I;
			ret[1] = 0;
			iFlagBits = ((byte)DBMparentForm.RX_PSW.PSW_O) << 3;
			ret[0] = (byte)iFlagBits;
			iFlagBits = ((byte)DBMparentForm.RX_PSW.PSW_S) << 2;
			ret[0] |= (byte)iFlagBits;
			iFlagBits = ((byte)DBMparentForm.RX_PSW.PSW_Z) << 1;
			ret[0] |= (byte)iFlagBits;
			ret[0] |= DBMparentForm.RX_PSW.PSW_C;
			uint ii= BitConverter.ToUInt32(ret, 0);
			strPSWHex = "0x0" + ii.ToString("X");

			return ret;
		}
		private void AutoResize()
		{
			// Same column autosizing as RegisterForm_Resize, without BeginUpdate, because
			// ReceiveRegDataView already holds the update.
			IEnumerator en = listViewRegister.Columns.GetEnumerator();
			while (en.MoveNext())
			{
				ColumnHeader ch = (ColumnHeader)en.Current;
				ch.Width = -2;
			}
		}
    }
}
