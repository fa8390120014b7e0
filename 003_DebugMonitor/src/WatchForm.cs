/*
 * Maintains a window of watched target variables. A name chosen from the combo box (filled from
 * DBMparentForm.strctLabelA2L), dropped as text or pasted becomes a "wr" request through
 * DBMparentForm.SetTransmitRequest and an entry in DBMparentForm.WatchLabelTable; watchTimer_Tick,
 * stepping through the JobNo states, waits for reply commands in DBMparentForm.iReceiveCommandNo
 * and turns the reply bytes into a list row. Every list row has, at the same index, a
 * comma-separated record in DBMparentForm.viewLabelArray and a hex value string in
 * DBMparentForm.BaselValueArray, so each insert or removal has to touch all three. Parent rows
 * expand into member rows from DBMparentForm.GetDetailMember, up to three rows can be checked for
 * "tw" trace requests, values are edited through WatchChangeValueForm, and a refresh request
 * re-reads each non-member row in turn. Closing with the close button keeps the non-member
 * records, which the next WatchForm_Load re-registers one per reply.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// Row records in DBMparentForm.viewLabelArray hold: 0 name, 1 address, 2 symbol index, 3 view
    /// type, 4 check "0"/"1", 5 mark, 6 name, 7 value text, 8 address, 9 type text, 10 byte length,
    /// 11 bit count, 12 bit offset, 13 byte offset; fields 4 to 12 repeat the nine list columns.
    /// The mark is "＋" for a collapsed parent, "－" for an expanded one, " -" for a member row under
    /// an expanded parent, and an ideographic space (U+3000) for a row that cannot be expanded.
    /// Top-level records leave field 7 empty, fields 11 and 12 at -1 and field 13 at 0.
    /// </summary>
    public class WatchForm : Form
    {
        public const string WatchFileName_imm = "__watch_.info";

        public const int iValueHistoryCount_imm = 10;

        /// <summary>
        /// Number of ticks state 7 waits for a refresh reply before giving up; at a 100 ms
        /// Interval, for example, 200 ticks is about 20 seconds.
        /// </summary>
        private const int TimeOutCount_imm = 200;

        private const int iEditView_imm = 0;

        /// <summary>
        /// The constants from here to TraceWatchRechekWait_imm carry the same numbers as the JobNo
        /// cases 2 to 9 in watchTimer_Tick; the switch itself uses the literals.
        /// </summary>
        private const int WatchLabelRestore_imm = 2;

        private const int WatchValueAnswerWait_imm = 3;

        private const int DeleteTraceWatch_imm = 4;

        private const int DeleteTraceWatchWait_imm = 5;

        private const int RefreshValueRequest_imm = 6;

        private const int RefreshReceiveCheck_imm = 7;

        private const int TraceWatchChekWait_imm = 8;

        private const int TraceWatchRechekWait_imm = 9;

        /// <summary>
        /// Same value as the limit of three traced rows that listViewWatch_ItemChecked applies with
        /// a literal 3.
        /// </summary>
        private const int TraceWatchMax_imm = 3;

        /// <summary>
        /// These four match the slots of afterViewWatchPos: row index, value cell X, value cell Y,
        /// and the column width used to notice that the value column moved.
        /// </summary>
        private const int ChangeValueIndex_imm = 0;

        private const int ChangeValueLoactionX_imm = 1;

        private const int ChangeValueLoactionY_imm = 2;

        private const int ChangeValueWidth_imm = 3;

        /// <summary>
        /// Indexes of the nine columns SetTitleView creates, in this order; row records carry the
        /// same columns at fields 4 to 12.
        /// </summary>
        private const int CheckItem_imm = 0;

        private const int TreeItem_imm = 1;

        private const int LabelItem_imm = 2;

        private const int ValueItem_imm = 3;

        private const int AddressItem_imm = 4;

        private const int TypeItem_imm = 5;

        private const int ByteLengthItem_imm = 6;

        private const int BitLengthItem_imm = 7;

        private const int BitOffsetItem_imm = 8;

        /// <summary>
        /// Count of registered watches; InsertWatchItem refuses a new one at 64, RecordDropLabel
        /// and InsertWatchItem raise it, WatchLabelRemove lowers it, and its value is stored in
        /// each WatchLabelTable entry.
        /// </summary>
        private int iWaticRecCount;

        /// <summary>
        /// Ticks spent in state 7 since the last refresh request was sent; SendRefreshAddress's
        /// caller resets it to 0.
        /// </summary>
        private int iTimeOutCount;

        /// <summary>
        /// Kept equal to WatchTraceLabelArray.Count after every add or remove, and compared with 3
        /// to cap the traced rows.
        /// </summary>
        private int TraceWatchCount;

        /// <summary>
        /// Font and colours set on the list by SetTitleView and on every sub-item built by
        /// WatchDataView.
        /// </summary>
        private Font textFont = new Font("ＭＳ ゴシック", 10f, System.Drawing.FontStyle.Regular);

        private Color fontForeColor = Color.Black;

        private Color fontBackColor = Color.White;

        private short[] WatchLabelIndex;

        /// <summary>
        /// False until a left click records ItemBasePos; afterwards clicks record ItemMovePos
        /// instead. Adding a row or finishing re-registration sets it true.
        /// </summary>
        private bool ItemInitialStat;

        /// <summary>
        /// Position of the first row; its X, made positive, is the origin ColumnHeaderSizeCal
        /// counts the column edges from.
        /// </summary>
        private System.Drawing.Point ItemBasePos;

        private System.Drawing.Point ItemMovePos;

        /// <summary>
        /// Left edge of each column in list coordinates, rebuilt by ColumnHeaderSizeCal; entry n is
        /// entry 0 plus the widths of columns 0 to n-1. Hit tests in the mouse handlers subtract
        /// entry 0 or use the edges directly.
        /// </summary>
        private int[] listViewWatchColumnsPos;

        /// <summary>
        /// Height of the list when the last top-level row was added; WatchChangeValueLocation gives
        /// the inline editor this height.
        /// </summary>
        private int listViewWatchHeight;

        private ulong[] ulLabelAddress;

        /// <summary>
        /// Check state given to the next row TagLabelWatchValue builds. ReregistrWatchLabelView
        /// loads it from a saved record, the add and drop paths set it false, and LabelDetailView
        /// overwrites it per member.
        /// </summary>
        private bool bCheckStat;

        /// <summary>
        /// True only while listViewWatch_ItemChecked is reverting a check change made during a
        /// target run, so the event it raises itself is let through.
        /// </summary>
        private bool bCheckRevert;

        /// <summary>
        /// The same four labels SetViewTypeCheckOn shows for view types 0 to 3.
        /// </summary>
        private string[] strTempCardinalNumber_imm = new string[4]
        {
            "文字",
            "10進",
            "16進",
            "2進"
        };

        /// <summary>
        /// One "name,symbol index" entry per combo item at the same index, so a combo index from
        /// IndexOf picks the symbol in InsertWatchItem.
        /// </summary>
        private System.Collections.ArrayList LavelNameArray = new System.Collections.ArrayList();

        /// <summary>
        /// One "element name,address,element bytes,data type,0" entry for each element of every
        /// symbol, appended by TotalElementCalculation.
        /// </summary>
        private System.Collections.ArrayList DetailArrangementArrayt = new System.Collections.ArrayList();

        /// <summary>
        /// Current state of the sequence in watchTimer_Tick; -1 (the default case) is idle, where
        /// incoming replies and refresh requests are picked up.
        /// </summary>
        private int JobNo = -1;

        /// <summary>
        /// Refresh queue: each non-member record with its row index appended as field 14.
        /// SendRefreshAddress and ChangeRefreshValue both work on entry 0, and ChangeRefreshValue
        /// removes it.
        /// </summary>
        private System.Collections.ArrayList Temp_viewLabelArray = new System.Collections.ArrayList();

        private System.Collections.ArrayList OldLabeArray = new System.Collections.ArrayList();

        /// <summary>
        /// Records of rows checked for tracing, at most three. On uncheck they are matched by name
        /// and address, in IsTraceWatchCheck by name, address and mark.
        /// </summary>
        private System.Collections.ArrayList WatchTraceLabelArray = new System.Collections.ArrayList();

        /// <summary>
        /// While true, the next ItemChecked event skips its bookkeeping and sends nothing, then
        /// clears the flag; it is set before rows are added or inserted by code so their check
        /// changes are not taken as user actions.
        /// </summary>
        private bool registraFlag = true;

        private System.Collections.ArrayList BaseMember = new System.Collections.ArrayList();

        /// <summary>
        /// Column texts for the next top-level row: TagLabelWatchValue fills them and WatchDataView
        /// reads them, so the two must run in that order.
        /// </summary>
        private string strAddressItem = "";

        private string strByteLengthItem = "";

        private string strDataTypeItem = "";

        private string strBitCountItem = "";

        private string strBitOffsetItem = "";

        /// <summary>
        /// Where the inline editor was last placed: row, value cell X, value cell Y and the width
        /// of column 2. EndchangeWatchValue sets all four to -1.
        /// </summary>
        private int[] afterViewWatchPos = new int[4];

        /// <summary>
        /// Cursor position at the left mouse-down, relative to the control pressed;
        /// FormMoveMouseMove moves the form by the offset from it.
        /// </summary>
        private System.Drawing.Point mousePoint;

        /// <summary>
        /// Row the inline editor belongs to, or -1 when none is chosen; WatchChangeValueLocation
        /// sets it when it relocates the editor.
        /// </summary>
        private int WatchChangeValueIndex = -1;

        /// <summary>
        /// View type applied to the next top-level row; 2 is the type SetViewTypeCheckOn shows as
        /// "16進". ReregistrWatchLabelView sets it from a saved record and LabelDetailView from the
        /// parent it expands.
        /// </summary>
        private int iNowViewType = 2;

        /// <summary>
        /// Pending dropped member, as its detail entry plus symbol index and detail count. While it
        /// is non-empty, GetReceiveWatchData, LabelDetailView and state 0 treat the next reply as
        /// that member's value.
        /// </summary>
        private System.Collections.ArrayList DragDropLabelArray = new System.Collections.ArrayList();

        /// <summary>
        /// Hex text of the bytes of the last reply, two digits per byte, written by
        /// GetReceiveWatchData.
        /// </summary>
        private string strLabelTempValue = "";

        /// <summary>
        /// Records of checked rows being removed; states 4 and 5 send a trace-off for each in turn
        /// and drop it from WatchTraceLabelArray.
        /// </summary>
        private System.Collections.ArrayList AnEliminableItemArray = new System.Collections.ArrayList();

        /// <summary>
        /// Records saved at the last close, taken one per pass of state 2 by
        /// ReregistrWatchLabelView.
        /// </summary>
        private System.Collections.ArrayList ReregistVariableArray = new System.Collections.ArrayList();

        private System.ComponentModel.IContainer components = null;

        private ContextMenuStrip contextMenuStrip;

        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem valueInputToolStripMenuItem;

        /// <summary>
        /// Drives every step of the request and reply sequence; all reply handling happens on its
        /// ticks.
        /// </summary>
        private System.Windows.Forms.Timer watchTimer;

        private ImageList imageList;

        private MenuStrip menuStrip;

        private System.Windows.Forms.ToolStripLabel toolStripLabel2;

        private System.Windows.Forms.ToolStripComboBox toolStripComboBox変数;

        private System.Windows.Forms.ToolStripButton toolStripButton追加;

        private System.Windows.Forms.ToolStripButton toolStripButton削除;

        private System.Windows.Forms.ToolStripButton toolStripButton基数;

        private System.Windows.Forms.ToolStripButton toolStripButton編集;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;

        private System.Windows.Forms.ToolStripMenuItem 表示形式VToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem文字;

        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem10進;

        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem16進;

        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem2進;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;

        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelViewType;

        private StatusStrip statusStrip;

        /// <summary>
        /// Rows stay index-aligned with DBMparentForm.viewLabelArray and
        /// DBMparentForm.BaselValueArray; column 0 holds the check box and column 1 the mark.
        /// </summary>
        private ListView listViewWatch;

        /// <summary>
        /// Inline value editor laid over the value cell by WatchChangeValueLocation and hidden on
        /// Enter, Escape or loss of focus.
        /// </summary>
        private TextBox changeWatchValueTextBox;

        private System.Windows.Forms.ToolStripMenuItem 表示形式ToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem 文字ToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem IntToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem HexToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem BinToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.ToolStripTextBox WatchtoolStripTextBox;

        private System.Windows.Forms.ToolStripButton ClosetoolStripButton;


        public WatchForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Restores the saved window position, fills the combo and columns, and starts the timer.
        /// With saved records it re-registers them through states 2, 3 and 0; otherwise it starts
        /// empty.
        /// </summary>
        private void WatchForm_Load(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            Text = "";
            ControlBox = false;

            // The saved text is "x, y, width, height"; the value "0, 0, -1, -1" leaves the
            // designer position. int.Parse accepts the space after each comma.
            if (DBMparentForm.strWatchFormViewPoint != "0, 0, -1, -1")
            {
                string[] viewPoint = DBMparentForm.strWatchFormViewPoint.Split(new char[1]
                {
                    ','
                });
                Location = new System.Drawing.Point(int.Parse(viewPoint[0]), int.Parse(viewPoint[1]));
                // A width of 0 or less keeps the designer size and restores only the position.
                if (int.Parse(viewPoint[2]) > 0)
                {
                    Size = new Size(int.Parse(viewPoint[2]), int.Parse(viewPoint[3]));
                }
            }

            JobNo = -1;
            toolStripComboBox変数.Enabled = true;
            toolStripButton追加.Enabled = true;
            toolStripButton削除.Enabled = true;
            toolStripButton基数.Enabled = true;
            toolStripButton編集.Enabled = true;
            表示形式VToolStripMenuItem.Enabled = true;
            iNowViewType = 2;
            SetA2LLabeNameToBox変数();
            SetTitleView();
            SetViewTypeCheckOn(-1);
            iWaticRecCount = 0;
            // Records left by the close button are copied as strings, the shared arrays and table
            // are emptied, and the list is disabled. The BeginUpdate here is ended by
            // ReregistViewEndCheck after the last saved record.
            if (DBMparentForm.viewLabelArray.Count != 0)
            {
                for (int i = 0; i < DBMparentForm.viewLabelArray.Count; i++)
                {
                    ReregistVariableArray.Add((object)DBMparentForm.viewLabelArray[i].ToString());
                }

                DBMparentForm.viewLabelArray = new System.Collections.ArrayList();
                DBMparentForm.WatchLabelTable = new Hashtable();
                ulLabelAddress = new ulong[1];
                DBMparentForm.AddressConvertNumericalValue(ref ulLabelAddress);
                listViewWatch.Enabled = false;
                JobNo = 2;
                watchTimer.Interval = 100;
                listViewWatch.BeginUpdate();
            }
            else
            {
                // No saved rows: bWatchFormViewStat is set at once, so Move and Resize save the
                // position from now on.
                DBMparentForm.viewLabelArray = new System.Collections.ArrayList();
                DBMparentForm.bWatchFormViewStat = true;
                watchTimer.Interval = 100;
            }

            // Writes the current position and size back into DBMparentForm.strWatchFormViewPoint.
            GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
            // Emptied here on both paths; values are added back as replies produce rows.
            DBMparentForm.BaselValueArray = new System.Collections.ArrayList();
            toolStripComboBox変数.SelectedIndex = 0;
            toolStripComboBox変数.Focus();
            listViewWatch.FullRowSelect = true;
            listViewWatch.BringToFront();
            // Enabled last, after the state and the list are ready, so the first tick sees the
            // final JobNo.
            watchTimer.Enabled = true;
        }

        /// <summary>
        /// Runs one step of the JobNo state machine per tick. Each waiting state polls
        /// DBMparentForm.iReceiveCommandNo and resets it to -1 once it consumes a reply, so the
        /// same reply is not handled twice.
        /// </summary>
        private void watchTimer_Tick(object sender, EventArgs e)
        {
            int A2Lindex = 0;
            string strAddress = "";
            switch (JobNo)
            {
                case 0:
                    strAddress = "";
                    // A value reply has arrived. While a drop is pending the reply belongs to the
                    // dropped member; otherwise it is a top-level variable found by its address.
                    // A2Lindex is -1 when the address matches no symbol or the reply carries no data.
                    A2Lindex = GetReceiveWatchData(ref strAddress);
                    // A drop leaves DragDropLabelArray non-empty until DragDropWatchValue clears
                    // it, so replies to top-level variables and to dropped members go to different
                    // row builders.
                    if (DragDropLabelArray.Count == 0)
                    {
                        if (A2Lindex != -1)
                        {
                            TagLabelWatchValue(A2Lindex);
                            ReregistViewEndCheck();
                        }
                        else
                        {
                            // Unknown address or empty reply: no row is added and the form returns
                            // to idle.
                            watchTimer.Interval = 100;
                            JobNo = -1;
                        }
                    }
                    else
                    {
                        DragDropWatchValue();
                        ReregistViewEndCheck();
                    }

                    break;
                // State 2 re-registers the next saved record. A sent request waits in state 3; a
                // record that could not be placed goes to ReregistViewEndCheck, which stays in 2
                // while records remain.
                case 2:
                    if (ReregistrWatchLabelView())
                    {
                        JobNo = 3;
                    }
                    else
                    {
                        ReregistViewEndCheck();
                    }

                    break;
                // State 3 waits for reply command 11, then state 0 reads
                // DBMparentForm.SerialReceiveHeadr.
                case 3:
                    if (DBMparentForm.iReceiveCommandNo == 11)
                    {
                        DBMparentForm.iReceiveCommandNo = -1;
                        JobNo = 0;
                    }

                    break;
                // State 4 sends a trace-off for the first queued checked row and waits in state 5;
                // an empty queue ends the removal.
                case 4:
                    if (AnEliminableItemArray.Count != 0)
                    {
                        DeleteCheckItem();
                        JobNo = 5;
                    }
                    else
                    {
                        JobNo = -1;
                    }

                    break;
                // State 5 waits for reply command 30 before the next queued row, so only one
                // trace-off is outstanding at a time.
                case 5:
                    if (DBMparentForm.iReceiveCommandNo == 30)
                    {
                        DBMparentForm.iReceiveCommandNo = -1;
                        JobNo = 4;
                    }

                    break;
                // State 6 sends the next refresh request; with the queue empty it ends the
                // BeginUpdate from IsCommmandNo and clears the refresh request.
                case 6:
                    if (Temp_viewLabelArray.Count != 0)
                    {
                        SendRefreshAddress();
                        iTimeOutCount = 0;
                        JobNo = 7;
                    }
                    else
                    {
                        DBMparentForm.bWatchRefreshReq = false;
                        JobNo = -1;
                        watchTimer.Interval = 100;
                        listViewWatch.EndUpdate();
                        AutoResize();
                    }

                    break;
                // State 7 waits for command 11, writes the new value into the row and goes back to
                // 6 for the next queued row.
                case 7:
                    if (DBMparentForm.iReceiveCommandNo == 11)
                    {
                        ChangeRefreshValue();
                        DBMparentForm.iReceiveCommandNo = -1;
                        JobNo = 6;
                    }
                    else if (iTimeOutCount < TimeOutCount_imm)
                    {
                        iTimeOutCount++;
                    }
                    else
                    {
                        // After TimeOutCount_imm ticks without a reply, the rows still queued are
                        // dropped and the refresh ends the same way as a completed one.
                        Temp_viewLabelArray.Clear();
                        DBMparentForm.bWatchRefreshReq = false;
                        JobNo = -1;
                        watchTimer.Interval = 100;
                        listViewWatch.EndUpdate();
                        AutoResize();
                    }

                    break;
                // State 8 is entered by a double-click on the value column. Once
                // DBMparentForm.TraceWatchRecStat turns false it is set again, the focused row's
                // check is flipped back, and state 9 waits for the flag to clear once more.
                case 8:
                    if (!DBMparentForm.TraceWatchRecStat)
                    {
                        DBMparentForm.TraceWatchRecStat = true;
                        CheckReturnBeginning();
                        JobNo = 9;
                    }

                    break;
                // State 9 returns to idle when TraceWatchRecStat has been cleared.
                case 9:
                    if (!DBMparentForm.TraceWatchRecStat)
                    {
                        JobNo = -1;
                    }

                    break;
                // Idle: enables the controls once, picks up replies and refresh requests, and
                // closes the form when the parent asks.
                default:
                    // The controls start disabled in InitializeComponent; they are enabled when
                    // DBMparentForm.iDownloadStat reaches 2 and the combo is still off.
                    if (!toolStripComboBox変数.Enabled && DBMparentForm.iDownloadStat == 2)
                    {
                        toolStripComboBox変数.Enabled = true;
                        toolStripButton追加.Enabled = true;
                        toolStripButton削除.Enabled = true;
                        toolStripButton基数.Enabled = true;
                        toolStripButton編集.Enabled = true;
                        表示形式VToolStripMenuItem.Enabled = true;
                    }

                    // May switch JobNo to 0 or 6 for the next tick.
                    IsCommmandNo();
                    if (DBMparentForm.bFormClosedRequestFlag)
                    {
                        Close();
                        Dispose();
                    }

                    break;
            }
        }

        /// <summary>
        /// Enter while the target is stopped adds the typed name; IndexOf gives -1 for a name not
        /// in the combo, which InsertWatchItem reports.
        /// </summary>
        private void toolStripComboBox変数_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strLabelName = "";
            int index = 0;
            if (!DBMparentForm.bTargetRunStatus && e.KeyChar == '\r')
            {
                strLabelName = toolStripComboBox変数.Text;
                index = toolStripComboBox変数.Items.IndexOf(strLabelName);
                InsertWatchItem(index);
            }
        }

        /// <summary>
        /// Adds the name in the combo while the target is stopped; the new row gets no check.
        /// </summary>
        private void toolStripButton追加_Click(object sender, EventArgs e)
        {
            int index = 0;
            if (!DBMparentForm.bTargetRunStatus)
            {
                bCheckStat = false;
                index = toolStripComboBox変数.Items.IndexOf(toolStripComboBox変数.Text);
                InsertWatchItem(index);
                ItemInitialStat = true;
            }
        }

        /// <summary>
        /// Same as the add button, started by the Return key in the combo.
        /// </summary>
        private void toolStripComboBox変数_KeyUp(object sender, KeyEventArgs e)
        {
            int index = 0;
            if (!DBMparentForm.bTargetRunStatus && e.KeyData == Keys.Return)
            {
                index = toolStripComboBox変数.Items.IndexOf(toolStripComboBox変数.Text);
                InsertWatchItem(index);
                ItemInitialStat = true;
            }
        }

        /// <summary>
        /// Removes the focused row without asking, unlike the context menu and Delete key paths.
        /// </summary>
        private void toolStripButton削除_Click(object sender, EventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus)
            {
                WatchLabelRemove();
            }
        }

        /// <summary>
        /// Steps the focused row to the next view type in the order 0, 1, 2, 3, 0. The empty catch
        /// makes the click do nothing when no row is focused or the record cannot be parsed.
        /// </summary>
        private void toolStripButton表示形式_Click(object sender, EventArgs e)
        {
            int nowViewType = 0;
            int afterViewType = 0;
            int dataType = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    nowViewType = int.Parse(fields[3]);
                    dataType = DBMparentForm.GetDataType(fields[9]);
                    // For example, view type 3 becomes 4 and wraps to 0.
                    afterViewType = nowViewType + 1;
                    if (afterViewType > 3)
                    {
                        afterViewType = 0;
                    }

                    // Type 0 is kept only for data types 0, 1 and 17; for any other data type the
                    // step goes on to 1.
                    if (afterViewType == 0)
                    {
                        switch (dataType)
                        {
                            default:
                                afterViewType = 1;
                                break;
                            case 0:
                            case 1:
                            case 17:
                                break;
                        }
                    }

                    // Only when ReviewLavelValue reports a change are the columns resized, the
                    // type stored again and shown in the status bar.
                    if (ReviewLavelValue(focusedItemIndex, nowViewType, afterViewType))
                    {
                        AutoResize();
                        SaveWatchViewType(afterViewType);
                        SetViewTypeCheckOn(afterViewType);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks for view type 0 on the focused row; data types other than 0, 1 and 17 get type 1
        /// instead.
        /// </summary>
        private void ToolStripMenuItem文字_Click(object sender, EventArgs e)
        {
            int nowViewType = 0;
            int afterViewType = 0;
            int dataType = 0;
            int focusedItemIndex = -1;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    nowViewType = int.Parse(fields[3]);
                    dataType = DBMparentForm.GetDataType(fields[9]);
                    switch (dataType)
                    {
                        default:
                            afterViewType = 1;
                            break;
                        case 0:
                        case 1:
                        case 17:
                            afterViewType = 0;
                            break;
                    }

                    if (ReviewLavelValue(focusedItemIndex, nowViewType, afterViewType))
                    {
                        AutoResize();
                        SaveWatchViewType(afterViewType);
                        SetViewTypeCheckOn(afterViewType);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets view type 1 on the focused row; ReviewLavelValue decides whether the value cell is
        /// redrawn.
        /// </summary>
        private void ToolStripMenuItem10進_Click(object sender, EventArgs e)
        {
            int nowViewType = 0;
            int afterViewType = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    nowViewType = int.Parse(fields[3]);
                    afterViewType = 1;
                    if (ReviewLavelValue(focusedItemIndex, nowViewType, afterViewType))
                    {
                        AutoResize();
                        SaveWatchViewType(afterViewType);
                        SetViewTypeCheckOn(afterViewType);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets view type 2 on the focused row, in the same way as the type 1 handler.
        /// </summary>
        private void ToolStripMenuItem16進_Click(object sender, EventArgs e)
        {
            int nowViewType = 0;
            int afterViewType = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    nowViewType = int.Parse(fields[3]);
                    afterViewType = 2;
                    if (ReviewLavelValue(focusedItemIndex, nowViewType, afterViewType))
                    {
                        AutoResize();
                        SaveWatchViewType(afterViewType);
                        SetViewTypeCheckOn(afterViewType);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets view type 3 on the focused row, in the same way as the type 1 handler.
        /// </summary>
        private void ToolStripMenuItem2進_Click(object sender, EventArgs e)
        {
            int nowViewType = 0;
            int afterViewType = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    nowViewType = int.Parse(fields[3]);
                    afterViewType = 3;
                    if (ReviewLavelValue(focusedItemIndex, nowViewType, afterViewType))
                    {
                        AutoResize();
                        SaveWatchViewType(afterViewType);
                        SetViewTypeCheckOn(afterViewType);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// bVariableChangeState is held true for the whole modal edit;
        /// listViewWatch_MouseDoubleClick checks it before opening the inline editor.
        /// </summary>
        private void toolStripButton編集_Click(object sender, EventArgs e)
        {
            DBMparentForm.bVariableChangeState = true;
            ChangeVariableValue();
            DBMparentForm.bVariableChangeState = false;
        }

        /// <summary>
        /// Shows the view type stored in the record of the row whose selection changed; a row with
        /// no record is ignored by the empty catch.
        /// </summary>
        private void listViewWatch_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int iViewType = 0;
            int itemIndex = e.ItemIndex;
            if (!DBMparentForm.bTargetRunStatus)
            {
                try
                {
                    string[] fields = DBMparentForm.viewLabelArray[itemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    iViewType = short.Parse(fields[3]);
                    SetViewTypeCheckOn(iViewType);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Right button opens the context menu; left button records row positions and, on a single
        /// click in column 1, expands or collapses the focused row. Nothing happens while the
        /// target runs.
        /// </summary>
        private void listViewWatch_MouseUp(object sender, MouseEventArgs e)
        {
            int focusedItemIndex = 0;
            if (!DBMparentForm.bTargetRunStatus)
            {
                switch (e.Button)
                {
                    case MouseButtons.Right:
                        {
                            // The menu opens at a fixed offset of 300 right and 100 down from the
                            // form's Left and Top, not at the cursor.
                            System.Drawing.Point point = new System.Drawing.Point(Left, Top);
                            point.Offset(300, 100);
                            contextMenuStrip.Show(point);
                            break;
                        }
                    case MouseButtons.Middle:
                    case MouseButtons.XButton1:
                    case MouseButtons.XButton2:
                        break;
                    case MouseButtons.Left:
                        try
                        {
                            focusedItemIndex = listViewWatch.FocusedItem.Index;
                            if (!ItemInitialStat)
                            {
                                ItemBasePos = listViewWatch.Items[focusedItemIndex].Position;
                                ItemInitialStat = true;
                            }
                            else
                            {
                                ItemMovePos = listViewWatch.Items[focusedItemIndex].Position;
                            }

                            switch (e.Clicks)
                            {
                                case 1:
                                    // Columns are hit-tested with entry 0 subtracted. With edges
                                    // 0, 20, 30, 530 a click at X 25 lies between 20 and 30,
                                    // inside column 1, the mark column.
                                    if (listViewWatchColumnsPos[1] - listViewWatchColumnsPos[0] < e.X && listViewWatchColumnsPos[2] - listViewWatchColumnsPos[0] > e.X)
                                    {
                                        listViewWatch.BeginUpdate();
                                        // A "＋" row is expanded, a "－" row collapsed; any other
                                        // mark leaves the list unchanged.
                                        LabelDetailView(true);
                                        listViewWatch.EndUpdate();
                                        AutoResize();
                                    }

                                    break;
                                case 2:
                                    break;
                            }
                        }
                        catch
                        {
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// A double-click on the value column opens the inline editor, anywhere else the edit
        /// dialog. The empty catch covers a click with no focused row.
        /// </summary>
        private void listViewWatch_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The value column runs from edge 3 to edge 4, with 20 pixels of slack to the
                // left; for edges 530 and 610 any X from 511 to 609 hits.
                if (listViewWatchColumnsPos[3] - 20 < e.X && listViewWatchColumnsPos[4] > e.X)
                {
                    if (!DBMparentForm.bVariableChangeState)
                    {
                        WatchChangeValueLocation();
                        // A double-click in a check-box ListView also toggles the row's check;
                        // state 8 flips it back once DBMparentForm.TraceWatchRecStat is cleared.
                        JobNo = 8;
                        DBMparentForm.TraceWatchRecStat = true;
                    }
                }
                else
                {
                    // Outside the value column the same dialog edit as the edit button runs.
                    DBMparentForm.bVariableChangeState = true;
                    ChangeVariableValue();
                    DBMparentForm.bVariableChangeState = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The list, menu strip and status strip all pass their mouse events to the FormMove
        /// helpers, so the form can be dragged by any of them.
        /// </summary>
        private void listViewWatch_MouseDown(object sender, MouseEventArgs e)
        {
            FormMoveMouseDown(sender, e);
        }

        private void listViewWatch_MouseMove(object sender, MouseEventArgs e)
        {
            FormMoveMouseMove(sender, e);
        }

        private void menuStrip_MouseDown(object sender, MouseEventArgs e)
        {
            FormMoveMouseDown(sender, e);
        }

        private void menuStrip_MouseMove(object sender, MouseEventArgs e)
        {
            FormMoveMouseMove(sender, e);
        }

        private void menuStrip_MouseUp(object sender, MouseEventArgs e)
        {
            FormMoveMouseUp(sender, e);
        }

        private void statusStrip_MouseDown(object sender, MouseEventArgs e)
        {
            FormMoveMouseDown(sender, e);
        }

        private void statusStrip_MouseMove(object sender, MouseEventArgs e)
        {
            FormMoveMouseMove(sender, e);
        }

        /// <summary>
        /// Only the left button starts a drag; the point is in the coordinates of the pressed
        /// control.
        /// </summary>
        private void FormMoveMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mousePoint = new System.Drawing.Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// New position is the current one plus the cursor's offset from the press point: Left 100,
        /// pressed at X 40, cursor now at X 55 gives 115.
        /// </summary>
        private void FormMoveMouseMove(object sender, MouseEventArgs e)
        {
            int iLeft = Left + e.X - mousePoint.X;
            int iTop = Top + e.Y - mousePoint.Y;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                try
                {
                    // ClientAreaCheck keeps the form inside the MDI client area (its Parent).
                    Left = ((DBMparentForm)Application.OpenForms["DBMparentForm"]).ClientAreaCheck(Parent.ClientSize.Width - Width, iLeft);
                    Top = ((DBMparentForm)Application.OpenForms["DBMparentForm"]).ClientAreaCheck(Parent.ClientSize.Height - Height, iTop);
                    GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// After a left-button drag, the parent may snap the form to a neighbour via
        /// NeighborMovePoint and then adjust its size through GetChangeFormSize; the position is
        /// saved after each change.
        /// </summary>
        private void FormMoveMouseUp(object sender, MouseEventArgs e)
        {
            int iWidthDelta = 0;
            int iHeightDelta = 0;
            int iLeft = Left;
            int iTop = Top;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                try
                {
                    if (((DBMparentForm)Application.OpenForms["DBMparentForm"]).NeighborMovePoint(4, DBMparentForm.strWatchFormViewPoint, ref iLeft, ref iTop))
                    {
                        Left = iLeft;
                        Top = iTop;
                        GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
                        ((DBMparentForm)Application.OpenForms["DBMparentForm"]).GetChangeFormSize(4, DBMparentForm.strWatchFormViewPoint, ref iWidthDelta, ref iHeightDelta);
                        Width += iWidthDelta;
                        Height += iHeightDelta;
                        GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads dropped text, reduces each line to a top-level name and looks for it in its detail
        /// list. A list of two entries registers a normal variable by name; otherwise the first
        /// member found is registered as a dropped member.
        /// </summary>
        private void listViewWatch_DragDrop(object sender, DragEventArgs e)
        {
            string strDropText = "";
            DragDropLabelArray = new System.Collections.ArrayList();
            if (!DBMparentForm.bTargetRunStatus)
            {
                strDropText = e.Data.GetData(DataFormats.Text).ToString();
                // Line breaks become vertical tabs and spaces become tabs before splitting on
                // carriage returns. For "a\r\nb" this gives "a" and "\vb", and "\vb" yields "b"
                // below.
                strDropText = strDropText.Replace('\n', '\v');
                strDropText = strDropText.Replace(' ', '\t');
                string[] lines = strDropText.Split(new char[1]
                {
                    '\r'
                });
                int iDetailCount = 0;
                System.Collections.ArrayList reviceLabel = new System.Collections.ArrayList();
                int i;
                for (i = 0; i < lines.Length; i++)
                {
                    // A part that is only a vertical tab is an empty line and is skipped.
                    if (!(lines[i] == "\v"))
                    {
                        string[] parts = lines[i].Split(new char[1] { '\v' });
                        // A line that began with the converted line feed splits into an empty part
                        // and the text; the text is kept.
                        if (parts.Length == 2)
                        {
                            parts[0] = parts[1];
                        }

                        reviceLabel.Add(parts[0]);
                    }
                }

                for (i = 0; i < reviceLabel.Count; i++)
                {
                    // Cuts the text at the first tab, removes "*" and keeps what precedes "[" and
                    // ".": "*pst.member[2]\tint" becomes "pst".
                    string[] parts = reviceLabel[i].ToString().Split(new char[1] { ' ' });
                    parts = parts[0].Split(new char[1] { '\t' });
                    parts[0] = parts[0].Replace("*", string.Empty);
                    parts = parts[0].ToString().Split(new char[1] { '[' });
                    parts = parts[0].ToString().Split(new char[1] { '.' });
                    string strDetailInfo = "";
                    // Returns the number of detail entries, or 0 when there is no detail file or
                    // matching member. strDetailInfo receives the member entry followed by the symbol
                    // index.
                    iDetailCount = GetDropDetailLabel(parts[0], reviceLabel[i].ToString(), ref strDetailInfo);
                    if (strDetailInfo != "")
                    {
                        DragDropLabelArray.Add((object)(strDetailInfo + "," + iDetailCount));
                    }
                }

                // Only the first matching member is used; iDetailCount still holds the count from
                // the last line checked.
                if (DragDropLabelArray.Count != 0)
                {
                    // A two-entry list is registered by name through the combo; if that name is
                    // not in the combo nothing is registered.
                    if (iDetailCount == 2)
                    {
                        string[] fields = DragDropLabelArray[0].ToString().Split(new char[1] { ',' });
                        DragDropLabelArray.Clear();
                        for (i = 0; i < toolStripComboBox変数.Items.Count; i++)
                        {
                            if (fields[0] == toolStripComboBox変数.Items[i].ToString())
                            {
                                InsertWatchItem(i);
                                ItemInitialStat = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Sends the request for the member; its reply is turned into a row by
                        // state 0 through DragDropWatchValue.
                        RecordDropLabel(DragDropLabelArray[0].ToString());
                    }
                }

                bCheckStat = false;
            }
        }

        /// <summary>
        /// Text is accepted as a copy; any other data is refused.
        /// </summary>
        private void listViewWatch_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void listViewWatch_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Adds the variable whose combo entry equals the clipboard text exactly; other text is
        /// ignored.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strClipText = "";
            int iComboIndex = 0;
            if (!DBMparentForm.bTargetRunStatus)
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                if (dataObject.GetDataPresent(DataFormats.Text))
                {
                    strClipText = (string)dataObject.GetData(DataFormats.Text);
                    if (strClipText != "")
                    {
                        for (iComboIndex = 0; iComboIndex < toolStripComboBox変数.Items.Count; iComboIndex++)
                        {
                            if (toolStripComboBox変数.Items[iComboIndex].ToString() == strClipText)
                            {
                                InsertWatchItem(iComboIndex);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks before removing; member rows of an expanded parent (mark " -") cannot be removed
        /// this way.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus && listViewWatch.FocusedItem != null)
            {
                int focusedItemIndex = listViewWatch.FocusedItem.Index;
                if (listViewWatch.Items[focusedItemIndex].SubItems[1].Text != " -" && MessageBox.Show("ウォッチ中の変数を削除しますか。", "Debug Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    WatchLabelRemove();
                }
            }
        }

        /// <summary>
        /// Delete removes the focused row after the same confirmation as the context menu; Return
        /// opens the edit dialog.
        /// </summary>
        private void listViewWatch_KeyUp(object sender, KeyEventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus)
            {
                if (e.KeyData == Keys.Delete && listViewWatch.FocusedItem != null)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    if (listViewWatch.Items[focusedItemIndex].SubItems[1].Text != " -" && MessageBox.Show("ウォッチ中の変数を削除しますか。", "Debug Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        WatchLabelRemove();
                    }
                }

                if (e.KeyData == Keys.Return)
                {
                    DBMparentForm.bVariableChangeState = true;
                    ChangeVariableValue();
                    DBMparentForm.bVariableChangeState = false;
                }
            }
        }

        private void valueInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus)
            {
                DBMparentForm.bVariableChangeState = true;
                ChangeVariableValue();
                DBMparentForm.bVariableChangeState = false;
            }
        }

        /// <summary>
        /// The context menu's view-type items call the same handlers as the menu strip items.
        /// </summary>
        private void 文字ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem文字_Click(sender, e);
        }

        private void IntToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem10進_Click(sender, e);
        }

        private void HexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem16進_Click(sender, e);
        }

        private void BinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem2進_Click(sender, e);
        }

        /// <summary>
        /// Saving is skipped until bWatchFormViewStat is set, which WatchForm_Load and
        /// ReregistViewEndCheck do.
        /// </summary>
        private void WatchForm_Move(object sender, EventArgs e)
        {
            if (DBMparentForm.bWatchFormViewStat)
            {
                GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
            }
        }

        private void listViewWatch_Resize(object sender, EventArgs e)
        {
            if (DBMparentForm.bWatchFormViewStat)
            {
                GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
            }
        }

        /// <summary>
        /// Handles a user check change: up to three rows are added to the trace list, an uncheck
        /// removes the matching entry, field 4 of the record is updated and a "tw" request is sent.
        /// During a target run the change is reverted instead.
        /// </summary>
        private void listViewWatch_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            int index = 0;
            string strLabelInfo = string.Empty;
            byte byCheckState = 0;
            string strName = "";
            string strAddress = "";
            if (!DBMparentForm.bTargetRunStatus)
            {
                if (!registraFlag)
                {
                    if (e.Item.Checked)
                    {
                        // A fourth check is undone by setting Checked false, which raises this
                        // event again as an uncheck. That uncheck finds no trace entry, writes "0"
                        // to field 4 and sends nothing.
                        if (TraceWatchCount < 3)
                        {
                            // The stored record still carries the old check value in field 4;
                            // lookups use only its name, address and mark.
                            strLabelInfo = DBMparentForm.viewLabelArray[e.Item.Index].ToString();
                            WatchTraceLabelArray.Add((object)strLabelInfo);
                            TraceWatchCount = WatchTraceLabelArray.Count;
                            byCheckState = 1;
                        }
                        else
                        {
                            e.Item.Checked = false;
                        }
                    }
                    else
                    {
                        // Unchecking matches the trace list by name and address; with no match
                        // strLabelInfo stays empty and no request is sent.
                        string[] labelFields = DBMparentForm.viewLabelArray[e.Item.Index].ToString().Split(new char[1]
                        {
                            ','
                        });
                        strName = labelFields[0];
                        strAddress = labelFields[1];
                        for (index = 0; index < TraceWatchCount; index++)
                        {
                            labelFields = WatchTraceLabelArray[index].ToString().Split(new char[1]
                            {
                                ','
                            });
                            if (strName == labelFields[0] && strAddress == labelFields[1])
                            {
                                strLabelInfo = WatchTraceLabelArray[index].ToString();
                                WatchTraceLabelArray.RemoveAt(index);
                                TraceWatchCount = WatchTraceLabelArray.Count;
                                byCheckState = 0;
                                break;
                            }
                        }
                    }

                    // Field 4 is replaced and the fields rejoined by appending each one to field
                    // 0: ["a","100","3","2","0",...] becomes "a,100,3,2,1,...".
                    string[] rowFields = DBMparentForm.viewLabelArray[e.Item.Index].ToString().Split(new char[1]
                    {
                        ','
                    });
                    rowFields[4] = byCheckState.ToString();
                    for (index = 1; index < rowFields.Length; index++)
                    {
                        rowFields[0] = rowFields[0] + "," + rowFields[index];
                    }

                    DBMparentForm.viewLabelArray[e.Item.Index] = (object)rowFields[0];
                }

                // Sends only when strLabelInfo was filled above; a skipped event just clears
                // registraFlag.
                VariableWatchTraceSend(strLabelInfo, byCheckState);
                registraFlag = false;
            }
            else if (!bCheckRevert)
            {
                // While the target runs, any check change is reverted. The revert raises
                // ItemChecked again, which bCheckRevert lets pass.
                bCheckRevert = true;
                if (!e.Item.Checked)
                {
                    e.Item.Checked = true;
                }
                else
                {
                    e.Item.Checked = false;
                }

                bCheckRevert = false;
            }
        }

        /// <summary>
        /// Keeps the cached column edges in step with manual column resizing.
        /// </summary>
        private void listViewWatch_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            ColumnHeaderSizeCal();
        }

        /// <summary>
        /// Enter applies the inline text through ChangeVariableValue and hides the editor; Escape
        /// cancels; Ctrl+V replaces the whole text with the clipboard text.
        /// </summary>
        private void changeWatchValueTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = false;
            if (e.KeyData == Keys.Return)
            {
                // WatchChangeStat makes ChangeVariableValue take the new value from this box
                // rather than from the value cell.
                DBMparentForm.WatchChangeStat = true;
                DBMparentForm.bVariableChangeState = true;
                ChangeVariableValue();
                changeWatchValueTextBox.Text = "";
                changeWatchValueTextBox.Visible = false;
                changeWatchValueTextBox.Enabled = false;
                DBMparentForm.bVariableChangeState = false;
                DBMparentForm.WatchChangeStat = false;
            }
            else if (e.KeyData == Keys.Escape)
            {
                EndchangeWatchValue();
            }
            else if ((e.KeyData & Keys.Control) == Keys.Control && (e.KeyData & Keys.KeyCode) == Keys.V)
            {
                changeWatchValueTextBox.Text = Clipboard.GetText();
            }
        }

        /// <summary>
        /// Leaving the box cancels the edit, so clicking elsewhere discards the typed value.
        /// </summary>
        private void changeWatchValueTextBox_Leave(object sender, EventArgs e)
        {
            EndchangeWatchValue();
        }

        /// <summary>
        /// Keeps only the records and values of non-member rows, so the next WatchForm_Load
        /// re-registers top-level variables and dropped members but not expanded member rows.
        /// </summary>
        private void ClosetoolStripButton_Click(object sender, EventArgs e)
        {
            string[] fields = null;
            System.Collections.ArrayList topLabelList = new System.Collections.ArrayList();
            System.Collections.ArrayList topValueList = new System.Collections.ArrayList();
            if (DBMparentForm.viewLabelArray.Count != 0)
            {
                for (int i = 0; i < DBMparentForm.viewLabelArray.Count; i++)
                {
                    fields = DBMparentForm.viewLabelArray[i].ToString().Split(new char[1]
                    {
                        ','
                    });
                    // Records and values are index-aligned, so the kept value at i belongs to the
                    // kept record at i.
                    if (fields[5] != " -")
                    {
                        topLabelList.Add((object)DBMparentForm.viewLabelArray[i].ToString());
                        topValueList.Add(DBMparentForm.BaselValueArray[i].ToString());
                    }
                }

                DBMparentForm.viewLabelArray.Clear();
                DBMparentForm.BaselValueArray.Clear();
                for (int i = 0; i < topLabelList.Count; i++)
                {
                    DBMparentForm.viewLabelArray.Add(topLabelList[i].ToString());
                    DBMparentForm.BaselValueArray.Add(topValueList[i].ToString());
                }
            }

            Close();
            // Cleared after Close, so position saving stops until the form is loaded again.
            DBMparentForm.bWatchFormViewStat = false;
        }

        /// <summary>
        /// Called after each reply, and after a saved row that cannot be re-registered. While saved
        /// rows remain it returns to state 2. After the last one it ends the BeginUpdate from
        /// WatchForm_Load and re-enables the list. A normal add also ends here, since no saved rows
        /// remain then. With no row in the list, the first row is neither focused nor measured.
        /// </summary>
        private void ReregistViewEndCheck()
        {
            if (ReregistVariableArray.Count != 0)
            {
                JobNo = 2;
                return;
            }

            // Enables saving the position from Move and Resize, which is held off while saved
            // records are re-registered.
            DBMparentForm.bWatchFormViewStat = true;
            if (listViewWatch.Items.Count != 0)
            {
                listViewWatch.Items[0].Focused = true;
            }

            AutoResize();
            listViewWatch.Enabled = true;
            DBMparentForm.bWatchFormViewStat = true;
            if (listViewWatch.Items.Count != 0)
            {
                ItemBasePos = listViewWatch.Items[0].Position;
            }

            ItemInitialStat = true;
            watchTimer.Interval = 100;
            JobNo = -1;
            listViewWatch.EndUpdate();
            AutoResize();
        }

        /// <summary>
        /// Sends a "tw" request for one row: the header built from the address and byte length,
        /// then one byte that is 1 to trace and 0 to stop. An empty record sends nothing.
        /// </summary>
        private void VariableWatchTraceSend(string strLabelInfo, byte bCheckStatus)
        {
            byte[] array = null;
            string[] fields = null;
            int iByteLength = 0;
            if (strLabelInfo != string.Empty)
            {
                fields = strLabelInfo.Split(new char[1]
                {
                    ','
                });
                // For a member row the top bit of the first address byte is set: "00001000" goes
                // out as "80001000".
                if (fields[5] == " -")
                {
                    array = DBMparentForm.HexStringToByteArray(fields[1]);
                    array[0] = (byte)(array[0] | 0x80u);
                    fields[1] = BitConverter.ToString(array).Replace("-", string.Empty);
                }

                // Field 10 is the byte length; its trailing space is allowed by short.Parse.
                iByteLength = short.Parse(fields[10]);
                array = DBMparentForm.MakeTransHead("tw", fields[1], iByteLength, 0, 1);
                byte[] sendData = new byte[array.Length + 1];
                array.CopyTo(sendData, 0);
                sendData[sendData.Length - 1] = bCheckStatus;
                DBMparentForm.SetTransmitRequest(sendData);
            }
        }

        /// <summary>
        /// Reads the reply header: turns its address into a symbol index, takes the data length and
        /// stores the data as hex in strLabelTempValue. Returns the symbol index, or -1 when no
        /// symbol matches, the length is 0 or parsing fails.
        /// </summary>
        private int GetReceiveWatchData(ref string strAddress)
        {
            byte[] valueBytes = new byte[0];
            uint uiDataLength = 0u;
            int iA2LIndex = -1;
            string revAddress = "";
            string dammy = "";
            uint uiAddressLow = 0u;
            uint uiAddressHigh = 0u;
            try
            {
                // Only the address string is used; the low and high words are ignored.
                DBMparentForm.Make64to32x2_Address(DBMparentForm.SerialReceiveHeadr.btAddress, ref revAddress, ref uiAddressLow, ref dammy, ref uiAddressHigh);
                strAddress = revAddress.ToLower();
                iA2LIndex = DBMparentForm.GetLabelIndex(revAddress);
                // Data length is read as a 16-bit value from the start of btDataLength.
                uiDataLength = BitConverter.ToUInt16(DBMparentForm.SerialReceiveHeadr.btDataLength, 0);
                if (uiDataLength > 0)
                {
                    // The symbol's own value buffer is updated only for a top-level reply; a
                    // dropped member's bytes go to strLabelTempValue alone.
                    if (DragDropLabelArray.Count == 0 && iA2LIndex != -1)
                    {
                        Array.Copy(DBMparentForm.SerialReceiveHeadr.btVariableData, DBMparentForm.strctLabelA2L[iA2LIndex].bValue, (long)uiDataLength);
                    }

                    valueBytes = new byte[uiDataLength];
                    Array.Copy(DBMparentForm.SerialReceiveHeadr.btVariableData, valueBytes, (long)uiDataLength);
                    // Bytes 0x12 0x34 are stored as "1234".
                    strLabelTempValue = BitConverter.ToString(valueBytes).Replace("-", string.Empty);
                }
                else
                {
                    iA2LIndex = -1;
                }

                return iA2LIndex;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Rebuilds the combo from the symbol table and fills LavelNameArray and
        /// DetailArrangementArrayt; combo index i corresponds to symbol i.
        /// </summary>
        public void SetA2LLabeNameToBox変数()
        {
            string strLabelName = "";
            int iA2LIndex = 0;
            WatchLabelIndex = new short[DBMparentForm.strctLabelA2L.Length];
            LavelNameArray = new System.Collections.ArrayList();
            toolStripComboBox変数.Items.Clear();
            for (iA2LIndex = 0; iA2LIndex < DBMparentForm.strctLabelA2L.Length; iA2LIndex++)
            {
                strLabelName = DBMparentForm.strctLabelA2L[iA2LIndex].stLabel;
                // The first character of stLabel is dropped, and the arrangement is added unless
                // it is "[1]": "_buf" with "[8]" gives "buf[8]", with "[1]" just "buf".
                strLabelName = strLabelName.Substring(1, strLabelName.Length - 1);
                if (DBMparentForm.strctLabelA2L[iA2LIndex].stArrangement != "[1]")
                {
                    strLabelName += DBMparentForm.strctLabelA2L[iA2LIndex].stArrangement;
                }

                LavelNameArray.Add((object)(strLabelName + "," + iA2LIndex.ToString()));
                TotalElementCalculation(iA2LIndex);
                toolStripComboBox変数.Items.Add((object)strLabelName);
            }

            toolStripComboBox変数.Text = "";
        }

        /// <summary>
        /// Registers the combo entry at index as a watch: sends a "wr" request with the symbol's
        /// address, length and type, adds a WatchLabelTable entry and sets JobNo to 3 to await the
        /// reply.
        /// </summary>
        private void InsertWatchItem(int index)
        {
            byte[] transHead = null;
            // A name typed into the combo that is not a symbol of the program has no entry.
            if (index < 0)
            {
                MessageBox.Show("変数 " + toolStripComboBox変数.Text + " は有りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // At most 64 registrations are accepted; the 65th gets a message and nothing is sent.
            if (iWaticRecCount < 64)
            {
                registraFlag = true;
                string[] fields = LavelNameArray[index].ToString().Split(new char[1]
                {
                    ','
                });
                int iA2LIndex = Convert.ToUInt16(fields[1]);
                string key = fields[0];
                string strLabelName = fields[0];
                // The table key is "name,address"; a key already present means the variable is
                // watched, and nothing further happens.
                key = key + "," + DBMparentForm.strctLabelA2L[iA2LIndex].stAddrerss;
                bool bNewEntry = false;
                if (DBMparentForm.WatchLabelTable[key] == null)
                {
                    bNewEntry = true;
                }

                if (bNewEntry)
                {
                    transHead = DBMparentForm.MakeTransHead("wr", DBMparentForm.strctLabelA2L[iA2LIndex].stAddrerss, DBMparentForm.strctLabelA2L[iA2LIndex].iLength, DBMparentForm.strctLabelA2L[iA2LIndex].iDataType, 0);
                    DBMparentForm.SetTransmitRequest(transHead);
                    // Entry value: "table size before the add, symbol index, registration count".
                    string value = DBMparentForm.WatchLabelTable.Count.ToString() + "," + iA2LIndex + "," + iWaticRecCount;
                    DBMparentForm.WatchLabelTable.Add((object)key, (object)value);
                    iWaticRecCount++;
                    try
                    {
                        ((LoggingForm)Application.OpenForms["LoggingForm"]).LogView("変数ウォッチ " + strLabelName + "\r\n");
                        // JobNo is set after the log call inside the try; if that call throws, the
                        // state stays as it was.
                        JobNo = 3;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                MessageBox.Show("ウォッチ変数の登録制限数を超えました", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Expands or collapses the focused parent row, or appends the row for a pending dropped
        /// member. Expansion inserts one record, value and list row per member after the parent;
        /// collapsing removes them and queues checked ones in AnEliminableItemArray. spreadFlag
        /// false skips expansion but still collapses a "－" row.
        /// </summary>
        private void LabelDetailView(bool spreadFlag)
        {
            string[] parts = null;
            byte[] parentBytes = null;
            byte[] memberBytes = null;
            int iA2LIndex = -1;
            int num2 = 0;
            int iMemberLine = 0;
            int iByteOffset = 0;
            int iMemberType = 0;
            int iMemberLength = 0;
            int iViewType = 0;
            int iTopLineKind = 0;
            System.Collections.ArrayList memberList = new System.Collections.ArrayList();
            System.Collections.ArrayList rowList = new System.Collections.ArrayList();
            int[] insertLines = new int[1];
            int iInsertIndex = 0;
            string strValue = "";
            int iBitOffset = 0;
            int iLastItem = 0;
            int iTraceIndex = -1;
            // Normal case: the focused row's stored value is sliced into members; IsTopLabelLine
            // gives 0 for a non-parent row, which leaves the list unchanged.
            if (DragDropLabelArray.Count == 0)
            {
                num2 = listViewWatch.FocusedItem.Index;
                parentBytes = DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[num2].ToString());
                iTopLineKind = IsTopLabelLine(num2, ref iA2LIndex, ref iViewType);
            }
            else
            {
                // Drop case: the reply bytes are the member's value and its row is appended after
                // the last row (index 0 on an empty list); it is handled like a collapsed parent
                // being expanded.
                parentBytes = DBMparentForm.HexStringToByteArray(strLabelTempValue);
                if (listViewWatch.Items.Count == 0)
                {
                    num2 = -1;
                }
                else
                {
                    num2 = listViewWatch.Items.Count - 1;
                }

                iTopLineKind = 1;
            }

            iInsertIndex = num2 + 1;
            iMemberLine = iInsertIndex;
            if (iTopLineKind != 0)
            {
                // The top-level name is cut at "[" and "." before the member list is looked up.
                if (DragDropLabelArray.Count == 0)
                {
                    int dataType = DBMparentForm.strctLabelA2L[iA2LIndex].iDataType;
                    parts = listViewWatch.Items[num2].SubItems[2].Text.Split(new char[1]
                    {
                        '['
                    });
                    parts = parts[0].Split(new char[1]
                    {
                        '.'
                    });
                    DBMparentForm.GetDetailMember(parts[0], ref memberList);
                }
                else
                {
                    // Field 9 of the drop entry is the symbol index; the " " entry fills slot 0,
                    // which the member loop skips.
                    parts = DragDropLabelArray[0].ToString().Split(new char[1]
                    {
                        ','
                    });
                    iA2LIndex = int.Parse(parts[9]);
                    memberList.Add((object)" ");
                    memberList.Add((object)DragDropLabelArray[0].ToString());
                }

                if (iTopLineKind == 1)
                {
                    if (spreadFlag)
                    {
                        string[] itemTexts = new string[9];
                        // A parent whose list holds exactly two entries keeps its "＋" mark after
                        // expansion.
                        if (DragDropLabelArray.Count == 0 && memberList.Count != 2)
                        {
                            listViewWatch.Items[num2].SubItems[1].Text = "－";
                        }

                        // insertLines[k] is the list index where member k+1 goes; records are
                        // inserted at once, list rows in the second loop.
                        insertLines = new int[memberList.Count];
                        num2 = 1;
                        while (num2 < memberList.Count)
                        {
                            parts = memberList[num2].ToString().Split(new char[1]
                            {
                                ','
                            });
                            iMemberType = short.Parse(parts[1]);
                            iMemberLength = short.Parse(parts[3]);
                            // A member that was traced before a collapse comes back checked; the
                            // mark matched is " -", or the ideographic space for a drop.
                            bCheckStat = IsTraceWatchCheck(parts[0], parts[5], (DragDropLabelArray.Count == 0) ? " -" : "\u3000", ref iTraceIndex);
                            string strCheck;
                            if (!bCheckStat)
                            {
                                strCheck = "0";
                                itemTexts[0] = strCheck;
                            }
                            else
                            {
                                strCheck = "1";
                                itemTexts[0] = strCheck;
                            }

                            // Member rows take their byte offset from entry field 8; a dropped
                            // member starts at offset 0 of its own bytes.
                            if (DragDropLabelArray.Count == 0)
                            {
                                iByteOffset = short.Parse(parts[8]);
                                itemTexts[1] = " -";
                            }
                            else
                            {
                                iByteOffset = 0;
                                itemTexts[1] = "\u3000";
                            }

                            itemTexts[2] = parts[0];
                            itemTexts[4] = parts[5];
                            itemTexts[5] = DBMparentForm.stTypedefType_imm[iMemberType];
                            itemTexts[6] = parts[3];
                            itemTexts[7] = "";
                            // Bit count and bit offset of -1 mean the member is not a bit field;
                            // those cells stay blank.
                            if (parts[6].Trim() != "-1")
                            {
                                itemTexts[7] = parts[6];
                            }

                            if (parts[7].Trim() != "-1")
                            {
                                itemTexts[8] = parts[7];
                            }

                            // A bit member copies its bytes and lets MakeBitMemberValue extract
                            // the bits before formatting; other members are formatted directly by
                            // EditWatchValue.
                            if (short.Parse(parts[7]) != -1)
                            {
                                memberBytes = new byte[iMemberLength];
                                byte[] bitBytes = new byte[iMemberLength];
                                // With parent bytes 11 22 33 44, offset 2 and length 2 the member
                                // bytes are 33 44 and its stored value "3344".
                                Array.Copy(parentBytes, iByteOffset, memberBytes, 0, iMemberLength);
                                Array.Copy(parentBytes, iByteOffset, bitBytes, 0, iMemberLength);
                                iBitOffset = int.Parse(itemTexts[8]);
                                DBMparentForm.MakeBitMemberValue(parts[0], iMemberType, iMemberLength, iBitOffset, ref bitBytes);
                                DBMparentForm.MakeViewValue(iViewType, iMemberType, iMemberLength, bitBytes, ref strValue);
                                itemTexts[3] = strValue;
                            }
                            else
                            {
                                memberBytes = new byte[iMemberLength];
                                Array.Copy(parentBytes, iByteOffset, memberBytes, 0, iMemberLength);
                                itemTexts[3] = DBMparentForm.EditWatchValue(iMemberType, iMemberLength, memberBytes, iViewType);
                            }

                            // Rows without a bit count store -1 in both bit fields so the record
                            // keeps 9 column fields.
                            if (itemTexts[7] == "")
                            {
                                rowList.Add(itemTexts[0] + "," + itemTexts[1] + "," + itemTexts[2] + "," + itemTexts[3] + "," + itemTexts[4] + "," + itemTexts[5] + "," + itemTexts[6] + ",-1,-1");
                            }
                            else
                            {
                                rowList.Add(itemTexts[0] + "," + itemTexts[1] + "," + itemTexts[2] + "," + itemTexts[3] + "," + itemTexts[4] + "," + itemTexts[5] + "," + itemTexts[6] + "," + itemTexts[7] + "," + itemTexts[8]);
                            }

                            insertLines[num2 - 1] = iMemberLine;
                            if (parts[6].Trim() == "-1")
                            {
                                iByteOffset += iMemberLength;
                            }

                            parts = memberList[num2].ToString().Split(new char[1]
                            {
                                ','
                            });
                            // The record gets name, address, symbol index and view type in front
                            // of the column fields, and the member's byte offset at the end as
                            // field 13.
                            DBMparentForm.viewLabelArray.Insert(iInsertIndex, itemTexts[2] + "," + itemTexts[4] + "," + iA2LIndex + "," + iViewType + "," + rowList[rowList.Count - 1] + "," + parts[8]);
                            strValue = BitConverter.ToString(memberBytes).Replace("-", string.Empty);
                            DBMparentForm.BaselValueArray.Insert(iInsertIndex, (object)strValue);
                            iInsertIndex++;
                            num2++;
                            iMemberLine++;
                        }

                        // Members take the parent's view type, and that becomes the type for the
                        // next added row.
                        iNowViewType = iViewType;
                        num2 = 0;
                        // Column 0 text is cleared because the check box shows the stored check
                        // state.
                        while (num2 < rowList.Count)
                        {
                            parts = rowList[num2].ToString().Split(new char[1]
                            {
                                ','
                            });
                            if (parts[0] == "0")
                            {
                                bCheckStat = false;
                            }
                            else
                            {
                                bCheckStat = true;
                            }

                            parts[0] = "";
                            if (parts[7].Trim() == "-1")
                            {
                                parts[7] = " ";
                            }

                            if (parts[8].Trim() == "-1")
                            {
                                parts[8] = " ";
                            }

                            // Set before each insert so the ItemChecked raised by setting Checked
                            // is not taken as a user action.
                            registraFlag = true;
                            listViewWatch.Items.Insert(insertLines[num2], new ListViewItem(parts));
                            iLastItem = insertLines[num2];
                            listViewWatch.Items[iLastItem].Checked = bCheckStat;
                            num2++;
                        }
                    }
                }
                else
                {
                    // Collapse runs whatever spreadFlag is: the members below the parent are
                    // re-counted from the member list and removed from the list and both arrays.
                    listViewWatch.Items[num2].SubItems[1].Text = "＋";
                    AnEliminableItemArray = new System.Collections.ArrayList();
                    iMemberLine = num2 + 1;
                    // Each RemoveAt shifts the next member up into iMemberLine, so the index stays fixed
                    // while the loop runs.
                    for (num2 = 1; num2 < memberList.Count; num2++)
                    {
                        if (listViewWatch.Items[iMemberLine].Checked)
                        {
                            // Checked members are queued so a later state 4 can send their
                            // trace-off.
                            AnEliminableItemArray.Add((object)DBMparentForm.viewLabelArray[iMemberLine].ToString());
                        }

                        listViewWatch.Items.RemoveAt(iMemberLine);
                        DBMparentForm.viewLabelArray.RemoveAt(iMemberLine);
                        DBMparentForm.BaselValueArray.RemoveAt(iMemberLine);
                    }
                }
            }

            // Cleared at the end so the next user check change is processed.
            registraFlag = false;
        }

        /// <summary>
        /// Builds the top-level row for a reply to symbol A2Lindex: finds its watched name in
        /// WatchLabelTable by address, decides value text and mark by data type, then appends the
        /// record, the stored value and the list row.
        /// </summary>
        private void TagLabelWatchValue(int A2Lindex)
        {
            byte[] valueBytes = null;
            string strLabelName = "";
            int iKeyIndex = 0;
            string strValue = "";
            string stAddrerss = DBMparentForm.strctLabelA2L[A2Lindex].stAddrerss;
            int iDataType = DBMparentForm.strctLabelA2L[A2Lindex].iDataType;
            int iLength = DBMparentForm.strctLabelA2L[A2Lindex].iLength;
            string stArrangement = DBMparentForm.strctLabelA2L[A2Lindex].stArrangement;
            string strMark = "＋";
            DBMparentForm.iMemberBitCount = -1;
            DBMparentForm.iBitStartPos = -1;
            iKeyIndex = 0;
            // Hashtable order is unspecified, so if two keys share an address either name may be
            // found.
            foreach (string key in DBMparentForm.WatchLabelTable.Keys)
            {
                string[] keyParts = key.Split(new char[1] { ',' });
                if (stAddrerss == keyParts[1])
                {
                    strLabelName = keyParts[0];
                    break;
                }

                iKeyIndex++;
            }

            strAddressItem = DBMparentForm.strctLabelA2L[A2Lindex].stAddrerss.ToUpper();
            strDataTypeItem = DBMparentForm.stTypedefType_imm[DBMparentForm.strctLabelA2L[A2Lindex].iDataType];
            strByteLengthItem = DBMparentForm.strctLabelA2L[A2Lindex].iLength.ToString();
            strBitCountItem = "";
            strBitOffsetItem = "";
            valueBytes = new byte[iLength];
            // Types 0, 1 and 17 always show a value and become expandable ("＋") unless they are 1
            // byte long. Types 10 and 11 show no value and keep "＋". Any other type shows a value
            // only when its arrangement is "[1]"; arrays keep "＋" and an empty value cell.
            switch (iDataType)
            {
                case 0:
                case 1:
                case 17:
                    Array.Copy(DBMparentForm.strctLabelA2L[A2Lindex].bValue, 0, valueBytes, 0, iLength);
                    strValue = DBMparentForm.EditWatchValue(iDataType, iLength, valueBytes, iNowViewType);
                    if (iLength == 1)
                    {
                        strMark = "\u3000";
                        break;
                    }

                    strMark = "＋";
                    break;
                case 10:
                case 11:
                    break;
                default:
                    if (stArrangement == "[1]")
                    {
                        Array.Copy(DBMparentForm.strctLabelA2L[A2Lindex].bValue, 0, valueBytes, 0, iLength);
                        strValue = DBMparentForm.EditWatchValue(iDataType, iLength, valueBytes, iNowViewType);
                        strMark = "\u3000";
                    }

                    break;
            }

            string strVlaue;
            if (!bCheckStat)
            {
                strVlaue = "0";
            }
            else
            {
                strVlaue = "1";
            }

            listViewWatch.Select();
            // Builds the top-level record; field 7 is left empty, bit fields are -1 and byte
            // offset 0. The value stored alongside is the raw reply hex, not the display text.
            DBMparentForm.viewLabelArray.Add((object)(strLabelName + "," + strAddressItem + "," + A2Lindex + "," + iNowViewType + "," + strVlaue + "," + strMark + "," + strLabelName + ",," + strAddressItem + "," + strDataTypeItem + "," + strByteLengthItem + " ,-1,-1,0"));
            DBMparentForm.BaselValueArray.Add((object)strLabelTempValue);
            WatchDataView(strLabelName, strMark, strValue, bCheckStat);
            // Mono raises no ItemChecked for an added row, so the flag set by InsertWatchItem is
            // cleared here, as LabelDetailView does after its rows.
            registraFlag = false;
            AutoResize();
        }

        /// <summary>
        /// Clears rows and columns and creates the nine columns: check, mark, name, value, address,
        /// type, byte length, bit count, bit offset.
        /// </summary>
        private void SetTitleView()
        {
            listViewWatch.Items.Clear();
            listViewWatch.Columns.Clear();
            listViewWatch.Font = textFont;
            listViewWatch.ForeColor = fontForeColor;
            listViewWatch.BackColor = fontBackColor;
            ColumnHeader columnHeader = new ColumnHeader();
            columnHeader.Text = "";
            columnHeader.TextAlign = HorizontalAlignment.Left;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "\u3000";
            columnHeader.Width = 10;
            columnHeader.TextAlign = HorizontalAlignment.Left;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "変数名";
            columnHeader.Width = 500;
            columnHeader.TextAlign = HorizontalAlignment.Left;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "値";
            columnHeader.TextAlign = HorizontalAlignment.Left;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "アドレス";
            columnHeader.TextAlign = HorizontalAlignment.Center;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "型";
            columnHeader.TextAlign = HorizontalAlignment.Left;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "BYTE";
            columnHeader.TextAlign = HorizontalAlignment.Center;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "BIT";
            columnHeader.TextAlign = HorizontalAlignment.Center;
            listViewWatch.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader();
            columnHeader.Text = "Offset";
            columnHeader.TextAlign = HorizontalAlignment.Center;
            listViewWatch.Columns.Add(columnHeader);
            AutoResize();
        }

        /// <summary>
        /// Appends a top-level row from the strings TagLabelWatchValue prepared and scrolls it into
        /// view.
        /// </summary>
        private void WatchDataView(string strName, string strMark, string strVlaue, bool check)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Checked = check;
            listViewItem.SubItems.Add(strMark, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strName, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strVlaue, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strAddressItem, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strDataTypeItem, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strByteLengthItem, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strBitCountItem, fontForeColor, fontBackColor, textFont);
            listViewItem.SubItems.Add(strBitOffsetItem, fontForeColor, fontBackColor, textFont);
            listViewWatch.Items.Add(listViewItem);
            listViewWatch.EnsureVisible(listViewWatch.Items.Count - 1);
            listViewWatchHeight = listViewItem.ListView.Height;
        }

        /// <summary>
        /// Returns 1 for a "＋" row and 2 for a "－" row, with the symbol index and view type read
        /// from its record; any other row returns 0 and leaves the outputs as given.
        /// </summary>
        private int IsTopLabelLine(int LineIndex, ref int A2Lindex, ref int iViewType)
        {
            int result = 0;
            string strMark = listViewWatch.Items[LineIndex].SubItems[1].Text;
            if (strMark == "＋" || strMark == "－")
            {
                string[] fields = DBMparentForm.viewLabelArray[LineIndex].ToString().Split(new char[1] { ',' });
                A2Lindex = short.Parse(fields[2]);
                iViewType = short.Parse(fields[3]);
                if (strMark == "＋")
                {
                    result = 1;
                }
                else
                {
                    result = 2;
                }
            }

            return result;
        }

        /// <summary>
        /// Shows the label for view types 0 to 3; any other value, such as the -1 from
        /// WatchForm_Load, shows blanks.
        /// </summary>
        private void SetViewTypeCheckOn(int type)
        {
            switch (type)
            {
                case 0:
                    toolStripStatusLabelViewType.Text = "文字";
                    break;
                case 1:
                    toolStripStatusLabelViewType.Text = "10進";
                    break;
                case 2:
                    toolStripStatusLabelViewType.Text = "16進";
                    break;
                case 3:
                    toolStripStatusLabelViewType.Text = "2進";
                    break;
                default:
                    toolStripStatusLabelViewType.Text = "   ";
                    break;
            }
        }

        /// <summary>
        /// Writes afterViewType into field 3 of the focused row's record and selects the row.
        /// </summary>
        private void SaveWatchViewType(int afterViewType)
        {
            string strRecord = "";
            int focusedItemIndex = 0;
            focusedItemIndex = listViewWatch.FocusedItem.Index;
            string[] fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1] { ',' });
            short.Parse(fields[3]);
            fields[3] = afterViewType.ToString();
            strRecord = fields[0];
            for (int i = 1; i < fields.Length; i++)
            {
                strRecord = strRecord + "," + fields[i];
            }

            DBMparentForm.viewLabelArray[focusedItemIndex] = (object)strRecord;
            listViewWatch.Items[focusedItemIndex].Selected = true;
        }

        /// <summary>
        /// Redraws a row's value cell in afterViewType and stores that type in field 3. Leaf rows
        /// (ideographic space or " -") and data types 0, 1 and 17 are reformatted from the stored
        /// bytes; other parents only get the type stored. Returns true in both cases.
        /// </summary>
        private bool ReviewLavelValue(int iChangeLine, int nowViewType, int afterViewType)
        {
            byte[] valueBytes = null;
            string strVlaue = "";
            int iType = 0;
            int iByteLength = 0;
            bool result = false;
            int iBitPos = 0;
            bool bShowValue = false;
            int iA2LIndex = 0;
            valueBytes = DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[iChangeLine].ToString());
            string[] rowFields = DBMparentForm.viewLabelArray[iChangeLine].ToString().Split(new char[1] { ',' });
            iA2LIndex = int.Parse(rowFields[2]);
            _ = DBMparentForm.strctLabelA2L[iA2LIndex].iDataType;
            iType = DBMparentForm.GetDataType(rowFields[9]);
            // The data type comes from the type text in field 9, not from the symbol, so member
            // rows use their own type.
            if (rowFields[5] == "\u3000" || rowFields[5] == " -")
            {
                bShowValue = true;
            }
            else if (iType == 0 || iType == 1 || iType == 17)
            {
                bShowValue = true;
            }
            else
            {
                rowFields[3] = afterViewType.ToString();
                for (int i = 1; i < rowFields.Length; i++)
                {
                    rowFields[0] = rowFields[0] + "," + rowFields[i];
                }

                DBMparentForm.viewLabelArray[iChangeLine] = (object)rowFields[0];
                result = true;
                bShowValue = false;
            }

            if (bShowValue)
            {
                iByteLength = short.Parse(rowFields[10]);
                // A bit offset other than -1 in field 12 means only those bits are formatted.
                if (short.Parse(rowFields[12]) != -1)
                {
                    iBitPos = int.Parse(rowFields[12]);
                    DBMparentForm.MakeBitMemberValue(rowFields[0], iType, iByteLength, iBitPos, ref valueBytes);
                }

                DBMparentForm.MakeViewValue(afterViewType, iType, iByteLength, valueBytes, ref strVlaue);
                listViewWatch.Items[iChangeLine].SubItems[3].Text = strVlaue;
                rowFields[3] = afterViewType.ToString();
                for (int i = 1; i < rowFields.Length; i++)
                {
                    rowFields[0] = rowFields[0] + "," + rowFields[i];
                }

                DBMparentForm.viewLabelArray[iChangeLine] = (object)rowFields[0];
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Builds the dropped member's row and then clears the pending drop, so the next reply is
        /// handled as a top-level one.
        /// </summary>
        private void DragDropWatchValue()
        {
            listViewWatch.BeginUpdate();
            LabelDetailView(true);
            listViewWatch.EndUpdate();
            AutoResize();
            DragDropLabelArray.Clear();
        }

        /// <summary>
        /// Finds strDropName among the members of strTopName. On a match strDetailInfo becomes the
        /// member entry plus the symbol index, and the return value is the number of entries in the
        /// member list; otherwise 0 and strDetailInfo is unchanged.
        /// </summary>
        private int GetDropDetailLabel(string strTopName, string strDropName, ref string strDetailInfo)
        {
            string[] fields = null;
            System.Collections.ArrayList memberList = new System.Collections.ArrayList();
            int result = 0;
            // Without the detail file under DBMparentForm.stDebugPath no member is looked up.
            string strDetailPath = DBMparentForm.stDebugPath + strTopName + ".detail";
            FileInfo fileInfo = new FileInfo(strDetailPath);
            if (fileInfo.Exists)
            {
                DBMparentForm.GetDetailMember(strTopName, ref memberList);
                for (int i = 0; i < memberList.Count; i++)
                {
                    fields = memberList[i].ToString().Split(new char[1] { ',' });
                    if (strDropName == fields[0])
                    {
                        for (int j = 0; j < DBMparentForm.strctLabelA2L.Length; j++)
                        {
                            // The symbol is found by its stored label, "_" followed by the
                            // top-level name.
                            if ("_" + strTopName == DBMparentForm.strctLabelA2L[j].stLabel)
                            {
                                strDetailInfo = memberList[i].ToString() + "," + j;
                                result = memberList.Count;
                                break;
                            }
                        }

                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Registers a dropped member: its name and lower-cased address (fields 0 and 5) form the
        /// table key, and a "wr" request is sent with its length (field 3) and type (field 1). An
        /// already registered member sends nothing.
        /// </summary>
        private void RecordDropLabel(string recLabel)
        {
            bool bNewEntry = false;
            byte[] transHead = null;
            string value = "";
            int iIndex = 0;
            string[] fields = recLabel.Split(new char[1] { ',' });
            iIndex = int.Parse(fields[9]);
            string key = fields[0] + "," + fields[5].ToLower();
            try
            {
                // The Hashtable indexer yields null for a missing key, so ToString throws and the
                // catch marks the entry as new.
                DBMparentForm.WatchLabelTable[key].ToString();
            }
            catch
            {
                bNewEntry = true;
            }

            if (bNewEntry)
            {
                transHead = DBMparentForm.MakeTransHead("wr", fields[5], int.Parse(fields[3]), int.Parse(fields[1]), 0);
                DBMparentForm.SetTransmitRequest(transHead);
                value = DBMparentForm.WatchLabelTable.Count.ToString() + "," + iIndex + "," + iWaticRecCount;
                DBMparentForm.WatchLabelTable.Add((object)key, (object)value);
                iWaticRecCount++;
                JobNo = 3;
            }
        }

        /// <summary>
        /// Edits the focused row's value through the modal WatchChangeValueForm. On success the new
        /// bytes are stored, copied to rows sharing the address or into the parent's value, and the
        /// affected rows are redrawn. Any exception ends the edit silently.
        /// </summary>
        private void ChangeVariableValue()
        {
            string[] fields = null;
            byte[] parentBytes = null;
            int focusLabelIndex = 0;
            int nowViewType = 0;
            string strVlaue = "";
            System.Collections.ArrayList changedRowList = new System.Collections.ArrayList();
            int iIndex = 0;
            int dataType = -1;
            int iChangeLine = 0;
            bool bEditable = false;
            int A2Lindex = 0;
            int iByteOffset = 0;
            string strAddress = "";
            int iLabelDataType = 0;
            try
            {
                iIndex = listViewWatch.FocusedItem.Index;
                focusLabelIndex = iIndex;
                fields = DBMparentForm.viewLabelArray[iIndex].ToString().Split(new char[1] { ',' });
                strAddress = fields[1];
                A2Lindex = int.Parse(fields[2]);
                nowViewType = int.Parse(fields[3]);
                iLabelDataType = DBMparentForm.strctLabelA2L[A2Lindex].iDataType;
                dataType = DBMparentForm.GetDataType(fields[9]);
                iByteOffset = int.Parse(fields[13]);
                // Same editable rule as ReviewLavelValue: leaf rows, or parents of data type 0, 1
                // or 17.
                if (fields[5] == "\u3000" || fields[5] == " -")
                {
                    bEditable = true;
                }
                else if (dataType == 0 || dataType == 1 || dataType == 17)
                {
                    bEditable = true;
                }

                if (bEditable)
                {
                    // The dialog works on the record, the current bytes and the text put into
                    // these shared fields.
                    DBMparentForm.strWatchLabelInfo = DBMparentForm.viewLabelArray[iIndex].ToString();
                    DBMparentForm.byteWatchLabelValue = DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[iIndex].ToString());
                    if (DBMparentForm.WatchChangeStat)
                    {
                        DBMparentForm.strWatchChangeValue = changeWatchValueTextBox.Text;
                    }
                    else
                    {
                        DBMparentForm.strWatchChangeValue = listViewWatch.Items[iIndex].SubItems[3].Text;
                    }

                    WatchChangeValueForm watchChangeValueForm = new WatchChangeValueForm();
                    watchChangeValueForm.ShowDialog();
                    // The dialog returns the changed bytes in byteWatchLabelValue and sets
                    // WatchChangeFlag to report success.
                    if (DBMparentForm.WatchChangeFlag)
                    {
                        strVlaue = BitConverter.ToString(DBMparentForm.byteWatchLabelValue).Replace("-", string.Empty);
                        DBMparentForm.BaselValueArray[iIndex] = (object)strVlaue;
                        changedRowList.Add((object)iIndex.ToString());
                        // For types 10, 11 and 16, all rows with the same address are contiguous.
                        // The loops walk up to the first of them (below the parent's own row, "＋"
                        // in its record) and down past the last, giving each one the new value.
                        if (iLabelDataType == 10 || iLabelDataType == 11 || iLabelDataType == 16)
                        {
                            while (iIndex > -1)
                            {
                                fields = DBMparentForm.viewLabelArray[iIndex].ToString().Split(new char[1] { ',' });
                                if (strAddress != fields[1] || fields[5] == "＋")
                                {
                                    break;
                                }

                                iIndex--;
                            }

                            iIndex++;

                            while (iIndex < DBMparentForm.viewLabelArray.Count)
                            {
                                fields = DBMparentForm.viewLabelArray[iIndex].ToString().Split(new char[1] { ',' });
                                if (strAddress != fields[1])
                                {
                                    break;
                                }

                                DBMparentForm.BaselValueArray[iIndex] = (object)strVlaue;
                                iIndex++;
                            }

                            // Back to the edited row, which changedRowList holds.
                            iIndex = int.Parse(changedRowList[changedRowList.Count - 1].ToString());
                        }

                        // A member row's new hex is written into the parent's value at the
                        // member's byte offset (field 13).
                        if (listViewWatch.Items[iIndex].SubItems[1].Text == " -")
                        {
                            DBMparentForm.BaselValueArray[iIndex] = (object)strVlaue;
                            while (iIndex > -1)
                            {
                                if (listViewWatch.Items[iIndex].SubItems[1].Text == "－")
                                {
                                    string strParentValue = DBMparentForm.BaselValueArray[iIndex].ToString();
                                    // Parent "AABBCCDD", offset 1, new "1122": head "AA", tail
                                    // from index 6 for 2 characters "DD", result "AA1122DD".
                                    string strHead = strParentValue.Substring(0, iByteOffset * 2);
                                    int startIndex = iByteOffset * 2 + strVlaue.Length;
                                    int length = strParentValue.Length - iByteOffset * 2 - strVlaue.Length;
                                    string value = strParentValue.Substring(startIndex, length);
                                    string strNewParentValue = strHead + strVlaue + value;
                                    DBMparentForm.BaselValueArray[iIndex] = (object)strNewParentValue;
                                    parentBytes = DBMparentForm.HexStringToByteArray(strNewParentValue);
                                    // The new parent bytes are also copied into the symbol's value
                                    // buffer.
                                    Array.Copy(parentBytes, 0, DBMparentForm.strctLabelA2L[A2Lindex].bValue, 0, parentBytes.Length);
                                    strVlaue = DBMparentForm.EditWatchValue(dataType, parentBytes.Length, parentBytes, iNowViewType);
                                    // Only data types 0, 1 and 17 show a value in the parent row,
                                    // so only then is its cell redrawn.
                                    if (dataType == 0 || dataType == 1 || dataType == 17)
                                    {
                                        listViewWatch.Items[iIndex].SubItems[3].Text = strVlaue;
                                    }

                                    break;
                                }

                                iIndex--;
                            }
                        }

                        listViewWatch.BeginUpdate();
                        // For these types the focused row is collapsed and re-expanded so its
                        // member rows are rebuilt from the new bytes; otherwise each changed row
                        // is redrawn in its current view type.
                        if (iLabelDataType == 10 || iLabelDataType == 11 || iLabelDataType == 16)
                        {
                            listViewWatch.Items[iIndex].Focused = true;
                            LabelDetailView(false);
                            LabelDetailView(true);
                        }
                        else
                        {
                            iIndex = 0;
                            while (iIndex < changedRowList.Count)
                            {
                                iChangeLine = short.Parse(changedRowList[iIndex].ToString());
                                ReviewLavelValue(iChangeLine, nowViewType, nowViewType);
                                iIndex++;
                            }
                        }

                        // Focus returns to the row the edit started from.
                        listViewWatch.Items[focusLabelIndex].Focused = true;
                        listViewWatch.Select();
                        listViewWatch.EndUpdate();
                        AutoResize();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Inverts the check of the focused row; state 8 uses it to undo the check toggle of a
        /// double-click.
        /// </summary>
        private void CheckReturnBeginning()
        {
            int focusedItemIndex = listViewWatch.FocusedItem.Index;
            if (listViewWatch.Items[focusedItemIndex].Checked)
            {
                listViewWatch.Items[focusedItemIndex].Checked = false;
            }
            else
            {
                listViewWatch.Items[focusedItemIndex].Checked = true;
            }
        }

        /// <summary>
        /// Places the inline editor over the value cell of an editable row. It stays in place when
        /// row, cell position and column 2 width are unchanged; otherwise it is moved and sized to
        /// the cell.
        /// </summary>
        private void WatchChangeValueLocation()
        {
            string[] fields = null;
            bool bRelocate = false;
            bool bEditable = false;
            // Row where the editor was last shown; 0 before the first edit and -1 after
            // EndchangeWatchValue.
            int iRow = afterViewWatchPos[0];
            int focusedItemIndex = listViewWatch.FocusedItem.Index;
            DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[focusedItemIndex].ToString());
            fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
            {
                ','
            });
            int dataType = DBMparentForm.GetDataType(fields[9]);
            if (fields[5] == "\u3000" || fields[5] == " -")
            {
                bEditable = true;
            }
            else if (dataType == 0 || dataType == 1 || dataType == 17)
            {
                bEditable = true;
            }

            if (bEditable)
            {
                changeWatchValueTextBox.Visible = true;
                changeWatchValueTextBox.Enabled = true;
                string[] parts = DBMparentForm.strWatchFormViewPoint.Split(new char[1]
                {
                    ','
                });
                // The four parts of the saved position are parsed but not used further.
                short.Parse(parts[0]);
                short.Parse(parts[1]);
                short.Parse(parts[2]);
                short.Parse(parts[3]);
                try
                {
                    if (afterViewWatchPos[1] != listViewWatch.Items[iRow].SubItems[3].Bounds.X)
                    {
                        bRelocate = true;
                    }
                    else if (afterViewWatchPos[2] != listViewWatch.Items[iRow].SubItems[3].Bounds.Y)
                    {
                        bRelocate = true;
                    }
                    else if (afterViewWatchPos[3] != listViewWatchColumnsPos[3] - listViewWatchColumnsPos[2])
                    {
                        bRelocate = true;
                    }
                }
                catch
                {
                    // A stored row of -1 or one past the end makes Items throw; the editor is then
                    // placed fresh for the focused row.
                    WatchChangeValueIndex = -1;
                    bRelocate = true;
                }

                if (bRelocate)
                {
                    try
                    {
                        DBMparentForm.bVariableChangeState = true;
                        iRow = listViewWatch.FocusedItem.Index;
                        // A new placement takes the focused row and its current value text;
                        // otherwise the previous row is kept.
                        if (WatchChangeValueIndex == -1)
                        {
                            WatchChangeValueIndex = iRow;
                            changeWatchValueTextBox.Text = listViewWatch.Items[iRow].SubItems[3].Text;
                        }
                        else
                        {
                            iRow = WatchChangeValueIndex;
                        }

                        System.Drawing.Point location = listViewWatch.Location;
                        int iListTop = location.Y;
                        int width = listViewWatchColumnsPos[4] - listViewWatchColumnsPos[3];
                        int height = listViewWatchHeight;
                        System.Drawing.Point point = listViewWatch.Items[iRow].SubItems[3].Bounds.Location;
                        int iCellX = point.X;
                        point = listViewWatch.Items[iRow].SubItems[3].Bounds.Location;
                        int iCellY = point.Y;
                        changeWatchValueTextBox.BackColor = listViewWatch.BackColor;
                        changeWatchValueTextBox.ForeColor = listViewWatch.ForeColor;
                        changeWatchValueTextBox.Font = listViewWatch.Font;
                        // Cell bounds are relative to the list, so the list's own top is added to
                        // place the box in form coordinates.
                        changeWatchValueTextBox.Location = new System.Drawing.Point(iCellX, iCellY + iListTop);
                        changeWatchValueTextBox.Size = new Size(width, height);
                        changeWatchValueTextBox.Visible = true;
                        changeWatchValueTextBox.Focus();
                        changeWatchValueTextBox.BringToFront();
                        // Stored so the next double-click can tell whether the cell moved.
                        afterViewWatchPos[0] = iRow;
                        afterViewWatchPos[1] = listViewWatch.Items[iRow].SubItems[3].Bounds.X;
                        afterViewWatchPos[2] = listViewWatch.Items[iRow].SubItems[3].Bounds.Y;
                        afterViewWatchPos[3] = listViewWatchColumnsPos[3] - listViewWatchColumnsPos[2];
                    }
                    catch
                    {
                        DBMparentForm.bVariableChangeState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides and empties the editor, forgets its position, clears bVariableChangeState and
        /// returns to idle, which also ends a wait in states 8 or 9.
        /// </summary>
        private void EndchangeWatchValue()
        {
            afterViewWatchPos[0] = -1;
            afterViewWatchPos[1] = -1;
            afterViewWatchPos[2] = -1;
            afterViewWatchPos[3] = -1;
            changeWatchValueTextBox.Text = "";
            changeWatchValueTextBox.Visible = false;
            DBMparentForm.bVariableChangeState = false;
            JobNo = -1;
        }

        /// <summary>
        /// Adds one DetailArrangementArrayt entry for every element of symbol A2Lindex, with
        /// element names from MakeElementNo and addresses stepped by the element size. The variable
        /// iDataType holds first the label length and then that size.
        /// </summary>
        private void TotalElementCalculation(int A2Lindex)
        {
            string[] dims = null;
            string[] elementNames = null;
            int iLabelDataType = 0;
            int iDataType = 0;
            int iElementCount = 1;
            int i = 0;
            uint uiAddress = 0u;
            string strAddress = "";
            iDataType = DBMparentForm.strctLabelA2L[A2Lindex].stLabel.Length;
            iLabelDataType = DBMparentForm.strctLabelA2L[A2Lindex].iDataType;
            string stLabelBase = DBMparentForm.strctLabelA2L[A2Lindex].stLabel.Substring(1, iDataType - 1);
            // "[2][3]" becomes "[2 [3 ", splits into "", "2 ", "3 ", and the trimmed non-empty
            // parts multiply to 6 elements.
            dims = DBMparentForm.strctLabelA2L[A2Lindex].stArrangement.Replace(']', ' ').Split(new char[1] { '[' });
            for (i = 0; i < dims.Length; i++)
            {
                dims[i] = dims[i].Trim();
                if (dims[i] != string.Empty)
                {
                    iElementCount *= short.Parse(dims[i]);
                }
            }

            elementNames = DBMparentForm.MakeElementNo(dims, stLabelBase, DBMparentForm.strctLabelA2L[A2Lindex].iDataType, iElementCount);
            // The hex address is stepped per element: start "1000" with 4-byte elements gives
            // 1000, 1004, 1008, each zero-padded to twice DBMparentForm.iAddressLength digits.
            uiAddress = Convert.ToUInt32(DBMparentForm.strctLabelA2L[A2Lindex].stAddrerss, 16);
            iDataType = DBMparentForm.strctLabelA2L[A2Lindex].iElementByte;
            for (i = 0; i < elementNames.Length; i++)
            {
                strAddress = uiAddress.ToString("X");
                strAddress = DBMparentForm.AddStringForeZero(strAddress, DBMparentForm.iAddressLength << 1);
                DetailArrangementArrayt.Add((object)(elementNames[i] + "," + strAddress + "," + iDataType + "," + iLabelDataType + ",0"));
                uiAddress += (uint)iDataType;
            }
        }

        /// <summary>
        /// Idle-time poll, skipped while DBMparentForm.ProjInitStat is set. Command 10 is read and
        /// consumed, command 11 is read and handed to state 0, and a pending refresh queues every
        /// non-member row and starts state 6.
        /// </summary>
        private bool IsCommmandNo()
        {
            string[] fields = null;
            int focusedItemIndex = 0;
            bool result = false;
            if (!DBMparentForm.ProjInitStat)
            {
                if (DBMparentForm.iReceiveCommandNo == 10)
                {
                    DBMparentForm.SerialReceiveHeadr = DBMparentForm.GetReceiveStrctData();
                    DBMparentForm.iReceiveCommandNo = -1;
                    result = true;
                }

                if (DBMparentForm.iReceiveCommandNo == 11)
                {
                    DBMparentForm.SerialReceiveHeadr = DBMparentForm.GetReceiveStrctData();
                    DBMparentForm.iReceiveCommandNo = -1;
                    JobNo = 0;
                    result = true;
                }

                if (DBMparentForm.bWatchRefreshReq)
                {
                    for (focusedItemIndex = 0; focusedItemIndex < DBMparentForm.viewLabelArray.Count; focusedItemIndex++)
                    {
                        fields = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1] { ',' });
                        if (fields[5] != " -")
                        {
                            // The row index is appended as field 14 so ChangeRefreshValue knows
                            // which row the reply belongs to.
                            Temp_viewLabelArray.Add((object)(DBMparentForm.viewLabelArray[focusedItemIndex].ToString() + "," + focusedItemIndex));
                        }
                    }

                    // Ended in state 6 or 7 when the refresh finishes or times out.
                    listViewWatch.BeginUpdate();
                    JobNo = 6;
                }
            }

            return result;
        }

        /// <summary>
        /// A width of -2 makes the ListView size each column automatically; the cached column edges
        /// are then recomputed.
        /// </summary>
        private void AutoResize()
        {
            foreach (ColumnHeader column in listViewWatch.Columns)
            {
                column.Width = -2;
            }

            ColumnHeaderSizeCal();
        }

        /// <summary>
        /// Walks up from argIndex while the row above has the record key "name,address" equal to
        /// ArgLabel and returns the first row of that run. With rows 3 to 5 matching and argIndex 5
        /// it returns 3; if row argIndex-1 differs it returns argIndex.
        /// </summary>
        private int IsLabelTopIndex(string ArgLabel, int argIndex)
        {
            string[] fields = null;
            string strLabelKey = "";
            int iRow = argIndex;
            do
            {
                iRow--;
                if (iRow < 0)
                {
                    break;
                }

                fields = DBMparentForm.viewLabelArray[iRow].ToString().Split(new char[1] { ',' });
                strLabelKey = fields[0] + "," + fields[1];
            }
            while (ArgLabel == strLabelKey);
            iRow++;
            return iRow;
        }

        /// <summary>
        /// Clamps a negative position to 0, moves the form there and writes "x,y,width,height" into
        /// data, which DBMparentForm.PositionalCalculation may then adjust.
        /// </summary>
        private void GetLocation_Size(ref string data)
        {
            int iX = Location.X;
            int iY = Location.Y;
            if (iX < 0)
            {
                iX = 0;
            }

            if (iY < 0)
            {
                iY = 0;
            }

            Location = new System.Drawing.Point(iX, iY);
            data = iX + "," + iY + "," + Size.Width + "," + Size.Height;
            try
            {
                ((DBMparentForm)Application.OpenForms["DBMparentForm"]).PositionalCalculation(ref data);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Column edges as running sums of widths from the first row's X: origin 0 and widths 20,
        /// 10, 500 give 0, 20, 30, 530.
        /// </summary>
        private void ColumnHeaderSizeCal()
        {
            int iColumn = 0;
            int iPrevColumn = 0;
            int iWidth = 0;
            listViewWatchColumnsPos = new int[listViewWatch.Columns.Count];
            listViewWatchColumnsPos[0] = Math.Abs(ItemBasePos.X);
            iColumn = 1;
            for (iPrevColumn = 0; iColumn < listViewWatch.Columns.Count; iColumn++)
            {
                iWidth = listViewWatch.Columns[iPrevColumn].Width;
                listViewWatchColumnsPos[iColumn] = listViewWatchColumnsPos[iPrevColumn] + iWidth;
                iPrevColumn++;
            }
        }

        /// <summary>
        /// Sends a trace-off for the first queued row, removes its trace-list entry when one
        /// matches name, address and mark, and dequeues it.
        /// </summary>
        private void DeleteCheckItem()
        {
            int traceIndex = -1;
            VariableWatchTraceSend(AnEliminableItemArray[0].ToString(), 0);
            string[] fields = AnEliminableItemArray[0].ToString().Split(',');
            IsTraceWatchCheck(fields[0], fields[1], fields[5], ref traceIndex);
            if (traceIndex != -1)
            {
                WatchTraceLabelArray.RemoveAt(traceIndex);
                TraceWatchCount = WatchTraceLabelArray.Count;
            }

            AnEliminableItemArray.RemoveAt(0);
        }

        /// <summary>
        /// Takes the first saved record, restores its view type and check state, and registers it
        /// as a top-level variable when the combo has its full name; otherwise as a dropped member
        /// through its detail list. The record is removed either way; the return value says whether
        /// a request was started.
        /// </summary>
        private bool ReregistrWatchLabelView()
        {
            int cptrPos = -1;
            int dropItemIndex = 0;
            string strDetailInfo = "";
            string strLabel = "";
            string strAddress = "";
            bool bRegistered = false;
            string[] fields = ReregistVariableArray[0].ToString().Split(new char[1] { ',' });
            strLabel = fields[0];
            iNowViewType = int.Parse(fields[3]);
            if (fields[4] == "0")
            {
                bCheckStat = false;
            }
            else
            {
                bCheckStat = true;
            }

            string[] nameParts = fields[0].ToString().Split(new char[1] { '[' });
            nameParts = nameParts[0].ToString().Split(new char[1] { '.' });
            // An empty address means the top-level name is no symbol, and the record is tried as a
            // member.
            DBMparentForm.GetLabelAddress(nameParts[0], ref strAddress, ref cptrPos);
            if (strAddress != "")
            {
                for (dropItemIndex = 0; dropItemIndex < toolStripComboBox変数.Items.Count; dropItemIndex++)
                {
                    if (toolStripComboBox変数.Items[dropItemIndex].ToString() == strLabel)
                    {
                        InsertWatchItem(dropItemIndex);
                        ItemInitialStat = true;
                        bRegistered = true;
                        break;
                    }
                }
            }

            if (!bRegistered)
            {
                DragDropLabelArray = new System.Collections.ArrayList();
                dropItemIndex = GetDropDetailLabel(nameParts[0], strLabel, ref strDetailInfo);
                if (strDetailInfo != "")
                {
                    // The detail count is appended as listViewWatch_DragDrop does, so
                    // LabelDetailView can read the entry the same way.
                    strDetailInfo = strDetailInfo + "," + dropItemIndex;
                    DragDropLabelArray.Add((object)strDetailInfo);
                    RecordDropLabel(strDetailInfo);
                    bRegistered = true;
                }
            }

            ReregistVariableArray.RemoveAt(0);
            return bRegistered;
        }

        /// <summary>
        /// Sends the "wr" request for the first queued refresh row with its address, type and byte
        /// length; IsCommmandNo queues no member rows, so the check on field 5 always passes here.
        /// </summary>
        private void SendRefreshAddress()
        {
            byte[] transHead = null;
            string[] fields = Temp_viewLabelArray[0].ToString().Split(new char[1] { ',' });
            if (fields[5] != " -")
            {
                int iByteLength = short.Parse(fields[10]);
                int iIndex = DBMparentForm.GetDataType(fields[9]);
                transHead = DBMparentForm.MakeTransHead("wr", fields[1], iByteLength, iIndex, 0);
                DBMparentForm.SetTransmitRequest(transHead);
            }
        }

        /// <summary>
        /// Applies one refresh reply to the row at field 14 of the first queued record and dequeues
        /// it. The row is redrawn alone (mode 1), rebuilt with its members when it is an expanded
        /// multi-element or type 10, 11 or 16 parent (mode 2), or left as it is (mode 0).
        /// </summary>
        private void ChangeRefreshValue()
        {
            string[] parts = null;
            string revAddress = "";
            int A2Lindex = 0;
            int iViewType = 0;
            int iRow = 0;
            int iDataType = 0;
            int iFirstDim = 0;
            int iRedrawMode = 1;
            A2Lindex = GetReceiveWatchData(ref revAddress);
            // A dropped member's address is no symbol's: its row carries the symbol index and is
            // redrawn as a plain row.
            bool bDropMember = A2Lindex == -1;
            if (bDropMember)
            {
                A2Lindex = short.Parse(Temp_viewLabelArray[0].ToString().Split(',')[2]);
            }

            iDataType = DBMparentForm.strctLabelA2L[A2Lindex].iDataType;
            parts = Temp_viewLabelArray[0].ToString().Split(new char[1] { ',' });
            iViewType = short.Parse(parts[3]);
            iRow = short.Parse(parts[14]);
            DBMparentForm.BaselValueArray[iRow] = (object)strLabelTempValue;
            Temp_viewLabelArray.RemoveAt(0);
            // The first dimension is read from the arrangement: "[4][2]" gives "4]" and then 4, so
            // the row is treated as an array.
            parts = DBMparentForm.strctLabelA2L[A2Lindex].stArrangement.Split(new char[1] { '[' });
            parts = parts[1].Split(new char[1] { ']' });
            iFirstDim = short.Parse(parts[0]);
            if (iFirstDim != 1)
            {
                iRedrawMode = 2;
            }

            if (iDataType == 10 || iDataType == 11 || iDataType == 16)
            {
                iRedrawMode = 2;
            }

            // Rebuilding is kept only when the next row is a member, that is when the parent is
            // expanded; a collapsed or last row is not redrawn.
            if (iRedrawMode == 2)
            {
                try
                {
                    parts = DBMparentForm.viewLabelArray[iRow + 1].ToString().Split(new char[1] { ',' });
                    if (parts[5] != " -")
                    {
                        iRedrawMode = 0;
                    }
                }
                catch
                {
                    iRedrawMode = 0;
                }
            }

            if (bDropMember)
            {
                iRedrawMode = 1;
            }

            switch (iRedrawMode)
            {
                case 1:
                    ReviewLavelValue(iRow, iViewType, iViewType);
                    break;
                case 2:
                    listViewWatch.Items[iRow].Focused = true;
                    LabelDetailView(spreadFlag: false);
                    LabelDetailView(spreadFlag: true);
                    break;
            }
        }

        /// <summary>
        /// Looks for a trace entry with the same name, address and mark; traceIndex is its position
        /// or -1.
        /// </summary>
        private bool IsTraceWatchCheck(string strLabel, string strAddress, string strDetailedMark, ref int traceIndex)
        {
            string[] fields = null;
            bool result = false;
            traceIndex = -1;
            for (int i = 0; i < WatchTraceLabelArray.Count; i++)
            {
                fields = WatchTraceLabelArray[i].ToString().Split(new char[1] { ',' });
                if (fields[0] == strLabel && fields[1] == strAddress && fields[5] == strDetailedMark)
                {
                    traceIndex = i;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the focused top-level or non-expandable row: collapses it, queues it for a
        /// trace-off if checked, removes it from both arrays, the table and the list, and starts
        /// state 4 with a 1 ms timer.
        /// </summary>
        private void WatchLabelRemove()
        {
            string[] array = null;
            int A2Lindex = -1;
            int iViewType = -1;
            int iTopLineKind = 0;
            string strTableKey = "";
            int iRow = -1;
            bool bRemovable = false;
            if (!DBMparentForm.bTargetRunStatus && iWaticRecCount > 0)
            {
                iRow = listViewWatch.FocusedItem.Index;
                iTopLineKind = IsTopLabelLine(iRow, ref A2Lindex, ref iViewType);
                if (iTopLineKind != 0)
                {
                    bRemovable = true;
                }
                else if (listViewWatch.Items[iRow].SubItems[1].Text == "\u3000")
                {
                    bRemovable = true;
                }

                if (bRemovable)
                {
                    string[] fields = DBMparentForm.viewLabelArray[iRow].ToString().Split(new char[1] { ',' });
                    A2Lindex = short.Parse(fields[2]);
                    listViewWatch.BeginUpdate();
                    // Any member rows are removed first, so iRow still indexes the row being
                    // removed.
                    LabelDetailView(spreadFlag: false);
                    listViewWatch.EndUpdate();
                    AutoResize();
                    if (listViewWatch.Items[iRow].Checked)
                    {
                        AnEliminableItemArray.Add((object)DBMparentForm.viewLabelArray[iRow].ToString());
                    }

                    DBMparentForm.viewLabelArray.RemoveAt(iRow);
                    DBMparentForm.BaselValueArray.RemoveAt(iRow);
                    // The table key is rebuilt from the name and lower-cased address cells, the
                    // same form RecordDropLabel uses.
                    strTableKey = listViewWatch.Items[iRow].SubItems[2].Text;
                    strTableKey = strTableKey + "," + listViewWatch.Items[iRow].SubItems[4].Text.ToLower();
                    DBMparentForm.WatchLabelTable.Remove((object)strTableKey);
                    listViewWatch.Items.RemoveAt(iRow);
                    iWaticRecCount--;
                    watchTimer.Interval = 1;
                    // Cleared so state 5 waits for a fresh command 30.
                    DBMparentForm.iReceiveCommandNo = -1;
                    JobNo = 4;
                }
            }
        }

        /// <summary>
        /// Menu strip and title box take the parent's active colour when the form is activated and
        /// its inactive colour when deactivated.
        /// </summary>
        private void WatchForm_Activated(object sender, EventArgs e)
        {
            menuStrip.BackColor = DBMparentForm.SystemActiveColor;
            WatchtoolStripTextBox.BackColor = DBMparentForm.SystemActiveColor;
        }

        private void WatchForm_Deactivate(object sender, EventArgs e)
        {
            menuStrip.BackColor = DBMparentForm.SystemNonActiveColor;
            WatchtoolStripTextBox.BackColor = DBMparentForm.SystemNonActiveColor;
        }

        /// <summary>
        /// Closes and disposes the form for a caller outside this class.
        /// </summary>
        public void WatchForm_Colose()
        {
            Close();
            Dispose();
        }

        /// <summary>
        /// Disposes the designer components, including watchTimer, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout: the combo, add, delete, edit buttons and view-type menu start disabled
        /// until WatchForm_Load or the idle tick enables them; the list fills the form with check
        /// boxes and accepts drops; Ctrl+C, Ctrl+D, Ctrl+H and Ctrl+B select view types 0 to 3; the
        /// timer starts at 1 ms and WatchForm_Load changes it to 100 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WatchForm));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valueInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示形式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.文字ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.watchTimer = new System.Windows.Forms.Timer(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.WatchtoolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox変数 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButton追加 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton削除 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton基数 = new System.Windows.Forms.ToolStripButton();
            this.表示形式VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem文字 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem10進 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem16進 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem2進 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton編集 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ClosetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStatusLabelViewType = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.listViewWatch = new System.Windows.Forms.ListView();
            this.changeWatchValueTextBox = new System.Windows.Forms.TextBox();
            this.contextMenuStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // contextMenuStrip
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteToolStripMenuItem,
            this.valueInputToolStripMenuItem,
            this.表示形式ToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip.Size = new System.Drawing.Size(149, 98);
            // pasteToolStripMenuItem
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.pasteToolStripMenuItem.Text = "貼り付け";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // deleteToolStripMenuItem
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.deleteToolStripMenuItem.Text = "変数の削除";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // valueInputToolStripMenuItem
            this.valueInputToolStripMenuItem.Name = "valueInputToolStripMenuItem";
            this.valueInputToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.valueInputToolStripMenuItem.Text = "変数値の変更";
            this.valueInputToolStripMenuItem.Click += new System.EventHandler(this.valueInputToolStripMenuItem_Click);
            // 表示形式ToolStripMenuItem
            this.表示形式ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文字ToolStripMenuItem,
            this.IntToolStripMenuItem,
            this.HexToolStripMenuItem,
            this.BinToolStripMenuItem});
            this.表示形式ToolStripMenuItem.Name = "表示形式ToolStripMenuItem";
            this.表示形式ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.表示形式ToolStripMenuItem.Text = "表示形式";
            // 文字ToolStripMenuItem
            this.文字ToolStripMenuItem.Name = "文字ToolStripMenuItem";
            this.文字ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.文字ToolStripMenuItem.Text = "文字";
            this.文字ToolStripMenuItem.Click += new System.EventHandler(this.文字ToolStripMenuItem_Click);
            // IntToolStripMenuItem
            this.IntToolStripMenuItem.Name = "IntToolStripMenuItem";
            this.IntToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.IntToolStripMenuItem.Text = "10進";
            this.IntToolStripMenuItem.Click += new System.EventHandler(this.IntToolStripMenuItem_Click);
            // HexToolStripMenuItem
            this.HexToolStripMenuItem.Name = "HexToolStripMenuItem";
            this.HexToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.HexToolStripMenuItem.Text = "16進";
            this.HexToolStripMenuItem.Click += new System.EventHandler(this.HexToolStripMenuItem_Click);
            // BinToolStripMenuItem
            this.BinToolStripMenuItem.Name = "BinToolStripMenuItem";
            this.BinToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.BinToolStripMenuItem.Text = "2進";
            this.BinToolStripMenuItem.Click += new System.EventHandler(this.BinToolStripMenuItem_Click);
            // watchTimer
            this.watchTimer.Interval = 1;
            this.watchTimer.Tick += new System.EventHandler(this.watchTimer_Tick);
            // imageList
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "TreeMake.bmp");
            // menuStrip
            this.menuStrip.BackColor = System.Drawing.Color.Wheat;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WatchtoolStripTextBox,
            this.toolStripLabel2,
            this.toolStripComboBox変数,
            this.toolStripButton追加,
            this.toolStripButton削除,
            this.toolStripButton基数,
            this.表示形式VToolStripMenuItem,
            this.toolStripSeparator7,
            this.toolStripButton編集,
            this.toolStripSeparator8,
            this.ClosetoolStripButton,
            this.toolStripSeparator1});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(779, 34);
            this.menuStrip.TabIndex = 32;
            this.menuStrip.Text = "menuStrip1";
            this.menuStrip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.menuStrip_MouseUp);
            this.menuStrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuStrip_MouseDown);
            this.menuStrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.menuStrip_MouseMove);
            // WatchtoolStripTextBox
            this.WatchtoolStripTextBox.BackColor = System.Drawing.Color.Wheat;
            this.WatchtoolStripTextBox.Name = "WatchtoolStripTextBox";
            this.WatchtoolStripTextBox.ReadOnly = true;
            this.WatchtoolStripTextBox.Size = new System.Drawing.Size(100, 30);
            this.WatchtoolStripTextBox.Tag = "";
            this.WatchtoolStripTextBox.Text = "変数ウォッチ";
            // toolStripLabel2
            this.toolStripLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(43, 27);
            this.toolStripLabel2.Text = "変数名";
            // toolStripComboBox変数
            this.toolStripComboBox変数.Enabled = false;
            this.toolStripComboBox変数.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
            this.toolStripComboBox変数.Name = "toolStripComboBox変数";
            this.toolStripComboBox変数.Size = new System.Drawing.Size(200, 30);
            this.toolStripComboBox変数.Tag = "";
            this.toolStripComboBox変数.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripComboBox変数_KeyUp);
            // toolStripButton追加
            this.toolStripButton追加.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton追加.Enabled = false;
            this.toolStripButton追加.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.toolStripButton追加.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton追加.Image")));
            this.toolStripButton追加.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton追加.Name = "toolStripButton追加";
            this.toolStripButton追加.Size = new System.Drawing.Size(23, 27);
            this.toolStripButton追加.Text = "登録";
            this.toolStripButton追加.Click += new System.EventHandler(this.toolStripButton追加_Click);
            // toolStripButton削除
            this.toolStripButton削除.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton削除.Enabled = false;
            this.toolStripButton削除.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.toolStripButton削除.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton削除.Image")));
            this.toolStripButton削除.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton削除.Name = "toolStripButton削除";
            this.toolStripButton削除.Size = new System.Drawing.Size(23, 27);
            this.toolStripButton削除.Text = "削除";
            this.toolStripButton削除.Click += new System.EventHandler(this.toolStripButton削除_Click);
            // toolStripButton基数
            this.toolStripButton基数.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton基数.Enabled = false;
            this.toolStripButton基数.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton基数.Image")));
            this.toolStripButton基数.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton基数.Name = "toolStripButton基数";
            this.toolStripButton基数.Size = new System.Drawing.Size(36, 27);
            this.toolStripButton基数.Text = "基数";
            this.toolStripButton基数.ToolTipText = "基数";
            this.toolStripButton基数.Visible = false;
            this.toolStripButton基数.Click += new System.EventHandler(this.toolStripButton表示形式_Click);
            // 表示形式VToolStripMenuItem
            this.表示形式VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem文字,
            this.ToolStripMenuItem10進,
            this.ToolStripMenuItem16進,
            this.ToolStripMenuItem2進});
            this.表示形式VToolStripMenuItem.Enabled = false;
            this.表示形式VToolStripMenuItem.Name = "表示形式VToolStripMenuItem";
            this.表示形式VToolStripMenuItem.Size = new System.Drawing.Size(62, 30);
            this.表示形式VToolStripMenuItem.Text = "形式(&V)";
            // ToolStripMenuItem文字
            this.ToolStripMenuItem文字.DoubleClickEnabled = true;
            this.ToolStripMenuItem文字.Name = "ToolStripMenuItem文字";
            this.ToolStripMenuItem文字.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.ToolStripMenuItem文字.Size = new System.Drawing.Size(150, 22);
            this.ToolStripMenuItem文字.Text = "文字";
            this.ToolStripMenuItem文字.Click += new System.EventHandler(this.ToolStripMenuItem文字_Click);
            // ToolStripMenuItem10進
            this.ToolStripMenuItem10進.DoubleClickEnabled = true;
            this.ToolStripMenuItem10進.Name = "ToolStripMenuItem10進";
            this.ToolStripMenuItem10進.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.ToolStripMenuItem10進.Size = new System.Drawing.Size(150, 22);
            this.ToolStripMenuItem10進.Text = "10進";
            this.ToolStripMenuItem10進.Click += new System.EventHandler(this.ToolStripMenuItem10進_Click);
            // ToolStripMenuItem16進
            this.ToolStripMenuItem16進.DoubleClickEnabled = true;
            this.ToolStripMenuItem16進.Name = "ToolStripMenuItem16進";
            this.ToolStripMenuItem16進.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.ToolStripMenuItem16進.Size = new System.Drawing.Size(150, 22);
            this.ToolStripMenuItem16進.Text = "16進";
            this.ToolStripMenuItem16進.Click += new System.EventHandler(this.ToolStripMenuItem16進_Click);
            // ToolStripMenuItem2進
            this.ToolStripMenuItem2進.DoubleClickEnabled = true;
            this.ToolStripMenuItem2進.Name = "ToolStripMenuItem2進";
            this.ToolStripMenuItem2進.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.ToolStripMenuItem2進.Size = new System.Drawing.Size(150, 22);
            this.ToolStripMenuItem2進.Text = "2進";
            this.ToolStripMenuItem2進.Click += new System.EventHandler(this.ToolStripMenuItem2進_Click);
            // toolStripSeparator7
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 30);
            // toolStripButton編集
            this.toolStripButton編集.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton編集.Enabled = false;
            this.toolStripButton編集.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton編集.Image")));
            this.toolStripButton編集.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton編集.Name = "toolStripButton編集";
            this.toolStripButton編集.Size = new System.Drawing.Size(36, 27);
            this.toolStripButton編集.Text = "編集";
            this.toolStripButton編集.Click += new System.EventHandler(this.toolStripButton編集_Click);
            // toolStripSeparator8
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 30);
            // ClosetoolStripButton
            this.ClosetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClosetoolStripButton.Font = new System.Drawing.Font("メイリオ", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ClosetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ClosetoolStripButton.Image")));
            this.ClosetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClosetoolStripButton.Name = "ClosetoolStripButton";
            this.ClosetoolStripButton.Size = new System.Drawing.Size(25, 27);
            this.ClosetoolStripButton.Text = "X";
            this.ClosetoolStripButton.ToolTipText = " HELP VIEW";
            this.ClosetoolStripButton.Click += new System.EventHandler(this.ClosetoolStripButton_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // toolStripStatusLabelViewType
            this.toolStripStatusLabelViewType.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelViewType.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabelViewType.Name = "toolStripStatusLabelViewType";
            this.toolStripStatusLabelViewType.Size = new System.Drawing.Size(36, 22);
            this.toolStripStatusLabelViewType.Text = "文字";
            // statusStrip
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelViewType});
            this.statusStrip.Location = new System.Drawing.Point(0, 372);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(779, 27);
            this.statusStrip.TabIndex = 33;
            this.statusStrip.Text = "statusStrip1";
            this.statusStrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusStrip_MouseDown);
            this.statusStrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.statusStrip_MouseMove);
            // listViewWatch
            this.listViewWatch.AllowDrop = true;
            this.listViewWatch.BackColor = System.Drawing.Color.OldLace;
            this.listViewWatch.CheckBoxes = true;
            this.listViewWatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewWatch.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listViewWatch.FullRowSelect = true;
            this.listViewWatch.HoverSelection = true;
            this.listViewWatch.Location = new System.Drawing.Point(0, 34);
            this.listViewWatch.Name = "listViewWatch";
            this.listViewWatch.Size = new System.Drawing.Size(779, 338);
            this.listViewWatch.TabIndex = 35;
            this.listViewWatch.UseCompatibleStateImageBehavior = false;
            this.listViewWatch.View = System.Windows.Forms.View.Details;
            this.listViewWatch.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewWatch_MouseDoubleClick);
            this.listViewWatch.Resize += new System.EventHandler(this.listViewWatch_Resize);
            this.listViewWatch.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewWatch_ItemChecked);
            this.listViewWatch.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listViewWatch_ColumnWidthChanged);
            this.listViewWatch.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewWatch_MouseUp);
            this.listViewWatch.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewWatch_DragDrop);
            this.listViewWatch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewWatch_MouseMove);
            this.listViewWatch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewWatch_MouseDown);
            this.listViewWatch.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewWatch_ItemSelectionChanged);
            this.listViewWatch.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewWatch_DragEnter);
            this.listViewWatch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewWatch_KeyUp);
            this.listViewWatch.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewWatch_DragOver);
            // changeWatchValueTextBox
            this.changeWatchValueTextBox.BackColor = System.Drawing.Color.OldLace;
            this.changeWatchValueTextBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.changeWatchValueTextBox.Location = new System.Drawing.Point(667, 54);
            this.changeWatchValueTextBox.Name = "changeWatchValueTextBox";
            this.changeWatchValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.changeWatchValueTextBox.TabIndex = 36;
            this.changeWatchValueTextBox.Visible = false;
            this.changeWatchValueTextBox.Leave += new System.EventHandler(this.changeWatchValueTextBox_Leave);
            this.changeWatchValueTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.changeWatchValueTextBox_KeyUp);
            // WatchForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(779, 399);
            this.Controls.Add(this.changeWatchValueTextBox);
            this.Controls.Add(this.listViewWatch);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WatchForm";
            this.Text = "変数ウォッチ";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.WatchForm_Deactivate);
            this.Load += new System.EventHandler(this.WatchForm_Load);
            this.Activated += new System.EventHandler(this.WatchForm_Activated);
            this.Move += new System.EventHandler(this.WatchForm_Move);
            this.contextMenuStrip.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
