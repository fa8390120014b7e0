using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// Three lists are kept in step: ListView row i, DBMparentForm.viewLabelArray[i] (the row
    /// record) and DBMparentForm.BaselValueArray[i] (the row's raw value as hex text). Every insert
    /// or removal touches all three at the same index. Exchanges with the target run through
    /// watchTimer_Tick as a state machine keyed by JobNo. Each state that sends a request waits for
    /// the reply before the next send.
    /// </summary>
    public class WatchForm : Form
    {
        public const string WatchFileName_imm = "__watch_.info";

        public const int iValueHistoryCount_imm = 10;

        /// <summary>
        /// Ticks state 7 waits for a refresh reply. At the 100 ms interval set in WatchForm_Load,
        /// that is 200 × 100 ms = 20 s.
        /// </summary>
        private const int TimeOutCount_imm = 200;

        /// <summary>
        /// These constants name the JobNo states of watchTimer_Tick, but the switch there compares
        /// against the literal numbers. Changing a value here therefore changes nothing there, so
        /// both must be kept in step.
        /// </summary>
        private const int iEditView_imm = 0;

        private const int WatchLabelRestore_imm = 2;

        private const int WatchValueAnswerWait_imm = 3;

        private const int DeleteTraceWatch_imm = 4;

        private const int DeleteTraceWatchWait_imm = 5;

        private const int RefreshValueRequest_imm = 6;

        private const int RefreshReceiveCheck_imm = 7;

        private const int TraceWatchChekWait_imm = 8;

        private const int TraceWatchRechekWait_imm = 9;

        /// <summary>
        /// The trace limit; listViewWatch_ItemChecked enforces it with the literal 3.
        /// </summary>
        private const int TraceWatchMax_imm = 3;

        /// <summary>
        /// Slots of afterViewWatchPos: row index, cell X, cell Y, value column width.
        /// </summary>
        private const int ChangeValueIndex_imm = 0;

        private const int ChangeValueLoactionX_imm = 1;

        private const int ChangeValueLoactionY_imm = 2;

        private const int ChangeValueWidth_imm = 3;

        /// <summary>
        /// Column indices of listViewWatch, in the order SetTitleView adds them. The code indexes
        /// SubItems by the literal numbers.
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

        private int iWaticRecCount;

        private int iTimeOutCount;

        private int TraceWatchCount;

        private Font textFont = new Font("ＭＳ ゴシック", 10f, System.Drawing.FontStyle.Regular);

        private Color fontForeColor = Color.Black;

        private Color fontBackColor = Color.White;

        private short[] WatchLabelIndex;

        private bool ItemInitialStat;

        private System.Drawing.Point ItemBasePos;

        private System.Drawing.Point ItemMovePos;

        private int[] listViewWatchColumnsPos;

        private int listViewWatchHeight;

        private ulong[] ulLabelAddress;

        private bool bCheckStat;

        private bool bCheckRevert;

        /// <summary>
        /// The index is the view type code 0 to 3, in the same order as SetViewTypeCheckOn.
        /// </summary>
        private string[] strTempCardinalNumber_imm = new string[4]
        {
            "文字",
            "10進",
            "16進",
            "2進"
        };

        /// <summary>
        /// Entries are "shown name,symbol index". They are built in the same order as the combo
        /// items, so a combo index is also an index here.
        /// </summary>
        private System.Collections.ArrayList LavelNameArray = new System.Collections.ArrayList();

        private System.Collections.ArrayList DetailArrangementArrayt = new System.Collections.ArrayList();

        /// <summary>
        /// Current state of watchTimer_Tick; -1 means idle.
        /// </summary>
        private int JobNo = -1;

        /// <summary>
        /// Rows waiting for a refresh request. Each is a row record with its row index appended as
        /// field 14.
        /// </summary>
        private System.Collections.ArrayList Temp_viewLabelArray = new System.Collections.ArrayList();

        private System.Collections.ArrayList OldLabeArray = new System.Collections.ArrayList();

        /// <summary>
        /// Row records of trace-watched rows, at most three.
        /// </summary>
        private System.Collections.ArrayList WatchTraceLabelArray = new System.Collections.ArrayList();

        /// <summary>
        /// While true, listViewWatch_ItemChecked skips trace bookkeeping. The handler clears it
        /// after each call made while the target is stopped.
        /// </summary>
        private bool registraFlag = true;

        private System.Collections.ArrayList BaseMember = new System.Collections.ArrayList();

        private string strAddressItem = "";

        private string strByteLengthItem = "";

        private string strDataTypeItem = "";

        private string strBitCountItem = "";

        private string strBitOffsetItem = "";

        private int[] afterViewWatchPos = new int[4];

        private System.Drawing.Point mousePoint;

        /// <summary>
        /// Row being edited in place. -1 means none, which makes WatchChangeValueLocation take the
        /// focused row.
        /// </summary>
        private int WatchChangeValueIndex = -1;

        /// <summary>
        /// View type for the next row added; 2 (hex) by default, and replaced by the saved value
        /// during a restore.
        /// </summary>
        private int iNowViewType = 2;

        /// <summary>
        /// Non-empty while a dropped member is being registered. The reply is then handled by
        /// DragDropWatchValue instead of TagLabelWatchValue.
        /// </summary>
        private System.Collections.ArrayList DragDropLabelArray = new System.Collections.ArrayList();

        /// <summary>
        /// Hex text of the last received value, so bytes 12 34 become "1234".
        /// </summary>
        private string strLabelTempValue = "";

        /// <summary>
        /// Row records whose trace must be switched off, sent one per pass of states 4 and 5.
        /// </summary>
        private System.Collections.ArrayList AnEliminableItemArray = new System.Collections.ArrayList();

        /// <summary>
        /// Saved row records still to be re-registered after the form reopens.
        /// </summary>
        private System.Collections.ArrayList ReregistVariableArray = new System.Collections.ArrayList();

        private System.ComponentModel.IContainer components = null;

        private ContextMenuStrip contextMenuStrip;

        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem valueInputToolStripMenuItem;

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

        private ListView listViewWatch;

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

        private void WatchForm_Load(object sender, EventArgs e)
        {
            // A sizable form with no control box and empty Text shows no caption bar, so the
            // window is moved with the FormMove handlers instead.
            FormBorderStyle = FormBorderStyle.Sizable;
            Text = "";
            ControlBox = false;

            // "0, 0, -1, -1" means no position has been saved. A saved width of 0 or less keeps
            // the designer size.
            if (DBMparentForm.strWatchFormViewPoint != "0, 0, -1, -1")
            {
                string[] array = DBMparentForm.strWatchFormViewPoint.Split(new char[1]
                {
                    ','
                });
                Location = new System.Drawing.Point(int.Parse(array[0]), int.Parse(array[1]));
                if (int.Parse(array[2]) > 0)
                {
                    Size = new Size(int.Parse(array[2]), int.Parse(array[3]));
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
            // Rows saved on close are re-registered one at a time through state 2, and each needs
            // a fresh request to the target, so the tables are emptied first. The list stays
            // disabled and inside BeginUpdate until ReregistViewEndCheck ends the restore.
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
                DBMparentForm.viewLabelArray = new System.Collections.ArrayList();
                DBMparentForm.bWatchFormViewStat = true;
                watchTimer.Interval = 100;
            }

            // Clamps the position to non-negative values and publishes it to the parent.
            GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
            DBMparentForm.BaselValueArray = new System.Collections.ArrayList();
            toolStripComboBox変数.SelectedIndex = 0;
            toolStripComboBox変数.Focus();
            listViewWatch.FullRowSelect = true;
            listViewWatch.BringToFront();
            watchTimer.Enabled = true;
        }

        private void watchTimer_Tick(object sender, EventArgs e)
        {
            int num = 0;
            string strAddress = "";
            switch (JobNo)
            {
                case 0:
                    strAddress = "";
                    // A value reply has arrived. While a drop is pending the reply belongs to the
                    // dropped member; otherwise it is a top-level variable found by its address.
                    // num is -1 when the address matches no symbol or the reply carries no data.
                    num = GetReceiveWatchData(ref strAddress);
                    if (DragDropLabelArray.Count == 0)
                    {
                        if (num != -1)
                        {
                            TagLabelWatchValue(num);
                            ReregistViewEndCheck();
                        }
                        else
                        {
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
                case 2:
                    if (ReregistrWatchLabelView())
                    {
                        JobNo = 3;
                    }

                    break;
                // Waits for reply 11 to the request sent by InsertWatchItem or RecordDropLabel.
                case 3:
                    if (DBMparentForm.iReceiveCommandNo == 11)
                    {
                        DBMparentForm.iReceiveCommandNo = -1;
                        JobNo = 0;
                    }

                    break;
                // Switches off the trace for one queued row per pass. State 5 waits for reply 30
                // before the next one is sent.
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
                case 5:
                    if (DBMparentForm.iReceiveCommandNo == 30)
                    {
                        DBMparentForm.iReceiveCommandNo = -1;
                        JobNo = 4;
                    }

                    break;
                // Refresh sends one request per pass, and state 7 handles each reply. The
                // BeginUpdate opened by IsCommmandNo is ended when the queue empties or on
                // timeout.
                case 6:
                    if (Temp_viewLabelArray.Count != 0)
                    {
                        SendRefreshAddress();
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
                        // After TimeOutCount_imm ticks without a reply, the refresh ends the same
                        // way as a completed one.
                        DBMparentForm.bWatchRefreshReq = false;
                        JobNo = -1;
                        watchTimer.Interval = 100;
                        listViewWatch.EndUpdate();
                        AutoResize();
                    }

                    break;
                // State 8 runs once TraceWatchRecStat is clear. It sets the flag again and flips
                // the focused row's checkbox back, undoing the flip a ListView with checkboxes
                // makes on a double-click. State 9 then waits for the flag to clear.
                case 8:
                    if (!DBMparentForm.TraceWatchRecStat)
                    {
                        DBMparentForm.TraceWatchRecStat = true;
                        CheckReturnBeginning();
                        JobNo = 9;
                    }

                    break;
                case 9:
                    if (!DBMparentForm.TraceWatchRecStat)
                    {
                        JobNo = -1;
                    }

                    break;
                // Idle state. Re-enables the toolbar once download status is 2, polls for replies
                // and refresh requests, and honours a close request from the parent.
                default:
                    if (!toolStripComboBox変数.Enabled && DBMparentForm.iDownloadStat == 2)
                    {
                        toolStripComboBox変数.Enabled = true;
                        toolStripButton追加.Enabled = true;
                        toolStripButton削除.Enabled = true;
                        toolStripButton基数.Enabled = true;
                        toolStripButton編集.Enabled = true;
                        表示形式VToolStripMenuItem.Enabled = true;
                    }

                    IsCommmandNo();
                    if (DBMparentForm.bFormClosedRequestFlag)
                    {
                        Close();
                        Dispose();
                    }

                    break;
            }
        }

        private void toolStripComboBox変数_KeyPress(object sender, KeyPressEventArgs e)
        {
            string s = "";
            int index = 0;
            if (!DBMparentForm.bTargetRunStatus && e.KeyChar == '\r')
            {
                s = toolStripComboBox変数.Text;
                index = toolStripComboBox変数.Items.IndexOf(s);
                InsertWatchItem(index);
            }
        }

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

        private void toolStripButton削除_Click(object sender, EventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus)
            {
                WatchLabelRemove();
            }
        }

        private void toolStripButton表示形式_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            int dataType = 0;
            // FocusedItem is null when no row has focus, and a missing or malformed record throws;
            // the catch turns the command into a no-op.
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] array = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    num = int.Parse(array[3]);
                    dataType = DBMparentForm.GetDataType(array[9]);
                    // Cycles the view type 0 → 1 → 2 → 3 → 0. Character view (0) is offered only
                    // for types 0, 1 and 17, so other types wrap from 3 to 1.
                    num2 = num + 1;
                    if (num2 > 3)
                    {
                        num2 = 0;
                    }

                    if (num2 == 0)
                    {
                        switch (dataType)
                        {
                            default:
                                num2 = 1;
                                break;
                            case 0:
                            case 1:
                            case 17:
                                break;
                        }
                    }

                    if (ReviewLavelValue(focusedItemIndex, num, num2))
                    {
                        AutoResize();
                        SaveWatchViewType(num2);
                        SetViewTypeCheckOn(num2);
                    }
                }
            }
            catch
            {
            }
        }

        private void ToolStripMenuItem文字_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            int dataType = 0;
            int num3 = -1;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    num3 = listViewWatch.FocusedItem.Index;
                    string[] array = DBMparentForm.viewLabelArray[num3].ToString().Split(new char[1]
                    {
                        ','
                    });
                    num = int.Parse(array[3]);
                    dataType = DBMparentForm.GetDataType(array[9]);
                    // Types other than 0, 1 and 17 fall back to decimal.
                    switch (dataType)
                    {
                        default:
                            num2 = 1;
                            break;
                        case 0:
                        case 1:
                        case 17:
                            num2 = 0;
                            break;
                    }

                    if (ReviewLavelValue(num3, num, num2))
                    {
                        AutoResize();
                        SaveWatchViewType(num2);
                        SetViewTypeCheckOn(num2);
                    }
                }
            }
            catch
            {
            }
        }

        private void ToolStripMenuItem10進_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] array = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    num = int.Parse(array[3]);
                    num2 = 1;
                    if (ReviewLavelValue(focusedItemIndex, num, num2))
                    {
                        AutoResize();
                        SaveWatchViewType(num2);
                        SetViewTypeCheckOn(num2);
                    }
                }
            }
            catch
            {
            }
        }

        private void ToolStripMenuItem16進_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] array = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    num = int.Parse(array[3]);
                    num2 = 2;
                    if (ReviewLavelValue(focusedItemIndex, num, num2))
                    {
                        AutoResize();
                        SaveWatchViewType(num2);
                        SetViewTypeCheckOn(num2);
                    }
                }
            }
            catch
            {
            }
        }

        private void ToolStripMenuItem2進_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            try
            {
                if (!DBMparentForm.bTargetRunStatus)
                {
                    int focusedItemIndex = listViewWatch.FocusedItem.Index;
                    string[] array = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    num = int.Parse(array[3]);
                    num2 = 3;
                    if (ReviewLavelValue(focusedItemIndex, num, num2))
                    {
                        AutoResize();
                        SaveWatchViewType(num2);
                        SetViewTypeCheckOn(num2);
                    }
                }
            }
            catch
            {
            }
        }

        private void toolStripButton編集_Click(object sender, EventArgs e)
        {
            // bVariableChangeState stays true while the dialog is open. The double-click path
            // checks it before opening the in-place editor.
            DBMparentForm.bVariableChangeState = true;
            ChangeVariableValue();
            DBMparentForm.bVariableChangeState = false;
        }

        private void listViewWatch_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int num = 0;
            int itemIndex = e.ItemIndex;
            if (!DBMparentForm.bTargetRunStatus)
            {
                try
                {
                    string[] array = DBMparentForm.viewLabelArray[itemIndex].ToString().Split(new char[1]
                    {
                        ','
                    });
                    // Shows the selected row's view type in the status bar.
                    num = short.Parse(array[3]);
                    SetViewTypeCheckOn(num);
                }
                catch
                {
                }
            }
        }

        private void listViewWatch_MouseUp(object sender, MouseEventArgs e)
        {
            int num = 0;
            if (!DBMparentForm.bTargetRunStatus)
            {
                switch (e.Button)
                {
                    case MouseButtons.Right:
                        {
                            // The context menu opens at a fixed offset from the form's top-left
                            // corner in screen coordinates, not at the cursor.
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
                            num = listViewWatch.FocusedItem.Index;
                            // The first left click records the focused row's position, which
                            // ColumnHeaderSizeCal uses as the base for column edges.
                            if (!ItemInitialStat)
                            {
                                ItemBasePos = listViewWatch.Items[num].Position;
                                ItemInitialStat = true;
                            }
                            else
                            {
                                ItemMovePos = listViewWatch.Items[num].Position;
                            }

                            switch (e.Clicks)
                            {
                                case 1:
                                    // A click inside the mark column, between the right edges of
                                    // columns 0 and 1, expands a "＋" row or collapses a "－" row.
                                    // With column widths 20 and 10 that means 20 < X < 30.
                                    if (listViewWatchColumnsPos[1] - listViewWatchColumnsPos[0] < e.X && listViewWatchColumnsPos[2] - listViewWatchColumnsPos[0] > e.X)
                                    {
                                        listViewWatch.BeginUpdate();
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

        private void listViewWatch_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A double-click on the value column, with 20 px of slack to its left, opens the
                // in-place editor. A double-click anywhere else opens the edit dialog.
                if (listViewWatchColumnsPos[3] - 20 < e.X && listViewWatchColumnsPos[4] > e.X)
                {
                    if (!DBMparentForm.bVariableChangeState)
                    {
                        WatchChangeValueLocation();
                        JobNo = 8;
                        DBMparentForm.TraceWatchRecStat = true;
                    }
                }
                else
                {
                    DBMparentForm.bVariableChangeState = true;
                    ChangeVariableValue();
                    DBMparentForm.bVariableChangeState = false;
                }
            }
            catch
            {
            }
        }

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
        /// Records the grab point in the pressed control's coordinates. FormMoveMouseMove moves the
        /// form by the pointer's offset from that point.
        /// </summary>
        private void FormMoveMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mousePoint = new System.Drawing.Point(e.X, e.Y);
            }
        }

        private void FormMoveMouseMove(object sender, MouseEventArgs e)
        {
            int num = Left + e.X - mousePoint.X;
            int num2 = Top + e.Y - mousePoint.Y;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                try
                {
                    // ClientAreaCheck keeps the form inside the MDI client area (its Parent).
                    Left = ((DBMparentForm)Application.OpenForms["DBMparentForm"]).ClientAreaCheck(Parent.ClientSize.Width - Width, num);
                    Top = ((DBMparentForm)Application.OpenForms["DBMparentForm"]).ClientAreaCheck(Parent.ClientSize.Height - Height, num2);
                    GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
                }
                catch
                {
                }
            }
        }

        private void FormMoveMouseUp(object sender, MouseEventArgs e)
        {
            int num = 0;
            int num2 = 0;
            int num3 = Left;
            int num4 = Top;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                try
                {
                    // When NeighborMovePoint moves the form, it then grows by the deltas from
                    // GetChangeFormSize, and the placement is published again after the resize.
                    if (((DBMparentForm)Application.OpenForms["DBMparentForm"]).NeighborMovePoint(4, DBMparentForm.strWatchFormViewPoint, ref num3, ref num4))
                    {
                        Left = num3;
                        Top = num4;
                        GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
                        ((DBMparentForm)Application.OpenForms["DBMparentForm"]).GetChangeFormSize(4, DBMparentForm.strWatchFormViewPoint, ref num, ref num2);
                        Width += num;
                        Height += num2;
                        GetLocation_Size(ref DBMparentForm.strWatchFormViewPoint);
                    }
                }
                catch
                {
                }
            }
        }

        private void listViewWatch_DragDrop(object sender, DragEventArgs e)
        {
            string text = "";
            DragDropLabelArray = new System.Collections.ArrayList();
            if (!DBMparentForm.bTargetRunStatus)
            {
                text = e.Data.GetData(DataFormats.Text).ToString();
                // Lines end in "\r\n". Turning '\n' into '\v' and splitting on '\r' leaves every
                // line after the first starting with '\v'. For "a\r\nb" the pieces are "a" and
                // "\vb", and "\vb" splits into "" and "b", so "b" is kept. A piece that is only
                // "\v" is an empty line and is skipped. Spaces become tabs so that one split
                // separates the name from what follows it.
                text = text.Replace('\n', '\v');
                text = text.Replace(' ', '\t');
                string[] source = text.Split(new char[1]
                {
                    '\r'
                });
                int num2 = 0;
                System.Collections.ArrayList reviceLabel = new System.Collections.ArrayList();
                int i;
                for (i = 0; i < source.Length; i++)
                {
                    if (!(source[i] == "\v"))
                    {
                        string[] array = source[i].Split(new char[1] { '\v' });
                        if (array.Length == 2)
                        {
                            array[0] = array[1];
                        }

                        reviceLabel.Add(array[0]);
                    }
                }

                for (i = 0; i < reviceLabel.Count; i++)
                {
                    // Reduces the entry to its top-level name. For "*obj.m[2]\tint", the tab cut
                    // gives "*obj.m[2]", removing '*' gives "obj.m[2]", and cutting at '[' and
                    // then '.' leaves "obj".
                    string[] array = reviceLabel[i].ToString().Split(new char[1] { ' ' });
                    array = array[0].Split(new char[1] { '\t' });
                    array[0] = array[0].Replace("*", string.Empty);
                    array = array[0].ToString().Split(new char[1] { '[' });
                    array = array[0].ToString().Split(new char[1] { '.' });
                    string s = "";
                    // Returns the number of detail entries, or 0 when there is no detail file or
                    // matching member. s receives the member entry followed by the symbol index.
                    num2 = GetDropDetailLabel(array[0], reviceLabel[i].ToString(), ref s);
                    if (s != "")
                    {
                        DragDropLabelArray.Add((object)(s + "," + num2));
                    }
                }

                if (DragDropLabelArray.Count != 0)
                {
                    // A count of 2 is treated as the variable itself, which is added through the
                    // combo like a typed name. Otherwise only the first dropped entry is
                    // registered.
                    if (num2 == 2)
                    {
                        string[] item = DragDropLabelArray[0].ToString().Split(new char[1] { ',' });
                        for (i = 0; i < toolStripComboBox変数.Items.Count; i++)
                        {
                            if (item[0] == toolStripComboBox変数.Items[i].ToString())
                            {
                                InsertWatchItem(i);
                                ItemInitialStat = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        RecordDropLabel(DragDropLabelArray[0].ToString());
                    }
                }

                bCheckStat = false;
            }
        }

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
        /// Only clipboard text that equals a combo entry exactly is added.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = "";
            int num = 0;
            if (!DBMparentForm.bTargetRunStatus)
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                if (dataObject.GetDataPresent(DataFormats.Text))
                {
                    text = (string)dataObject.GetData(DataFormats.Text);
                    if (text != "")
                    {
                        for (num = 0; num < toolStripComboBox変数.Items.Count; num++)
                        {
                            if (toolStripComboBox変数.Items[num].ToString() == text)
                            {
                                InsertWatchItem(num);
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus)
            {
                int focusedItemIndex = listViewWatch.FocusedItem.Index;
                // Member rows (" -") cannot be removed on their own.
                if (listViewWatch.Items[focusedItemIndex].SubItems[1].Text != " -" && MessageBox.Show("ウォッチ中の変数を削除しますか。", "Debug Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    WatchLabelRemove();
                }
            }
        }

        private void listViewWatch_KeyUp(object sender, KeyEventArgs e)
        {
            if (!DBMparentForm.bTargetRunStatus)
            {
                if (e.KeyData == Keys.Delete)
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
        /// The position is saved only while bWatchFormViewStat is set. During a restore that flag
        /// stays false until ReregistViewEndCheck.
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

        private void listViewWatch_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            int index = 0;
            string text = string.Empty;
            byte id = 0;
            string text2 = "";
            string text3 = "";
            if (!DBMparentForm.bTargetRunStatus)
            {
                // Rows inserted by code set registraFlag, so their Checked state is shown without
                // adding a trace.
                if (!registraFlag)
                {
                    if (e.Item.Checked)
                    {
                        // Beyond three traces, the new check is undone.
                        if (TraceWatchCount < 3)
                        {
                            text = DBMparentForm.viewLabelArray[e.Item.Index].ToString();
                            WatchTraceLabelArray.Add((object)text);
                            TraceWatchCount = WatchTraceLabelArray.Count;
                            id = 1;
                        }
                        else
                        {
                            e.Item.Checked = false;
                        }
                    }
                    else
                    {
                        string[] array = DBMparentForm.viewLabelArray[e.Item.Index].ToString().Split(new char[1]
                        {
                            ','
                        });
                        text2 = array[0];
                        text3 = array[1];
                        for (index = 0; index < TraceWatchCount; index++)
                        {
                            array = WatchTraceLabelArray[index].ToString().Split(new char[1]
                            {
                                ','
                            });
                            if (text2 == array[0] && text3 == array[1])
                            {
                                text = WatchTraceLabelArray[index].ToString();
                                WatchTraceLabelArray.RemoveAt(index);
                                TraceWatchCount = WatchTraceLabelArray.Count;
                                id = 0;
                                break;
                            }
                        }
                    }

                    // Field 4 of the row record mirrors the check. The loop re-joins the fields
                    // with commas.
                    string[] array2 = DBMparentForm.viewLabelArray[e.Item.Index].ToString().Split(new char[1]
                    {
                        ','
                    });
                    array2[4] = id.ToString();
                    for (index = 1; index < array2.Length; index++)
                    {
                        array2[0] = array2[0] + "," + array2[index];
                    }

                    DBMparentForm.viewLabelArray[e.Item.Index] = (object)array2[0];
                }

                // text stays empty when no trace changed, and VariableWatchTraceSend then sends
                // nothing.
                VariableWatchTraceSend(text, id);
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

        private void listViewWatch_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            ColumnHeaderSizeCal();
        }

        private void changeWatchValueTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = false;
            if (e.KeyData == Keys.Return)
            {
                // WatchChangeStat makes ChangeVariableValue take the new text from this box rather
                // than from the cell.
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
                // Ctrl+V replaces the whole box text with the clipboard text.
                changeWatchValueTextBox.Text = Clipboard.GetText();
            }
        }

        /// <summary>
        /// Losing focus cancels the edit.
        /// </summary>
        private void changeWatchValueTextBox_Leave(object sender, EventArgs e)
        {
            EndchangeWatchValue();
        }

        /// <summary>
        /// Only top-level rows and their values are kept, so the next WatchForm_Load can
        /// re-register them; they come back collapsed.
        /// </summary>
        private void ClosetoolStripButton_Click(object sender, EventArgs e)
        {
            string[] array = null;
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
            if (DBMparentForm.viewLabelArray.Count != 0)
            {
                for (int i = 0; i < DBMparentForm.viewLabelArray.Count; i++)
                {
                    array = DBMparentForm.viewLabelArray[i].ToString().Split(new char[1]
                    {
                        ','
                    });
                    if (array[5] != " -")
                    {
                        arrayList.Add((object)DBMparentForm.viewLabelArray[i].ToString());
                        arrayList2.Add(DBMparentForm.BaselValueArray[i].ToString());
                    }
                }

                DBMparentForm.viewLabelArray.Clear();
                DBMparentForm.BaselValueArray.Clear();
                for (int i = 0; i < arrayList.Count; i++)
                {
                    DBMparentForm.viewLabelArray.Add(arrayList[i].ToString());
                    DBMparentForm.BaselValueArray.Add(arrayList2[i].ToString());
                }
            }

            Close();
            DBMparentForm.bWatchFormViewStat = false;
        }

        /// <summary>
        /// Called after each reply. While saved rows remain it returns to state 2. After the last
        /// one it ends the BeginUpdate from WatchForm_Load and re-enables the list. A normal add
        /// also ends here, since no saved rows remain then. Items[0] requires at least one row.
        /// </summary>
        private void ReregistViewEndCheck()
        {
            if (ReregistVariableArray.Count != 0)
            {
                JobNo = 2;
                return;
            }

            DBMparentForm.bWatchFormViewStat = true;
            listViewWatch.Items[0].Focused = true;
            AutoResize();
            listViewWatch.Enabled = true;
            DBMparentForm.bWatchFormViewStat = true;
            ItemBasePos = listViewWatch.Items[0].Position;
            ItemInitialStat = true;
            watchTimer.Interval = 100;
            JobNo = -1;
            listViewWatch.EndUpdate();
            AutoResize();
        }

        /// <summary>
        /// Sends "tw" for one row, with a last byte of 1 to switch tracing on or 0 to switch it
        /// off. Member rows mark their address by setting the top bit of its first byte, so
        /// "00001234" becomes "80001234". An empty strLabelInfo sends nothing.
        /// </summary>
        private void VariableWatchTraceSend(string strLabelInfo, byte bCheckStatus)
        {
            byte[] array = null;
            string[] array2 = null;
            int bAddressLength = 0;
            if (strLabelInfo != string.Empty)
            {
                array2 = strLabelInfo.Split(new char[1]
                {
                    ','
                });
                if (array2[5] == " -")
                {
                    array = DBMparentForm.HexStringToByteArray(array2[1]);
                    array[0] = (byte)(array[0] | 0x80u);
                    array2[1] = BitConverter.ToString(array).Replace("-", string.Empty);
                }

                bAddressLength = short.Parse(array2[10]);
                array = DBMparentForm.MakeTransHead("tw", array2[1], bAddressLength, 0, 1);
                byte[] array3 = new byte[array.Length + 1];
                array.CopyTo(array3, 0);
                array3[array3.Length - 1] = bCheckStatus;
                DBMparentForm.SetTransmitRequest(array3);
            }
        }

        /// <summary>
        /// Returns the symbol index of the reply's address, or -1 when the address is unknown, the
        /// reply has no data, or reading fails. For a top-level reply the bytes are also copied
        /// into that symbol's bValue. strLabelTempValue always receives them as hex text.
        /// </summary>
        private int GetReceiveWatchData(ref string strAddress)
        {
            byte[] array = new byte[0];
            uint num = 0u;
            int num2 = -1;
            string revAddress = "";
            string dammy = "";
            uint num3 = 0u;
            uint num4 = 0u;
            try
            {
                DBMparentForm.Make64to32x2_Address(DBMparentForm.SerialReceiveHeadr.btAddress, ref revAddress, ref num3, ref dammy, ref num4);
                strAddress = revAddress.ToLower();
                num2 = DBMparentForm.GetLabelIndex(revAddress);
                // The data length is two bytes read as a UInt16 in host byte order.
                num = BitConverter.ToUInt16(DBMparentForm.SerialReceiveHeadr.btDataLength, 0);
                if (num > 0)
                {
                    if (DragDropLabelArray.Count == 0 && num2 != -1)
                    {
                        Array.Copy(DBMparentForm.SerialReceiveHeadr.btVariableData, DBMparentForm.strctLabelA2L[num2].bValue, (long)num);
                    }

                    array = new byte[num];
                    Array.Copy(DBMparentForm.SerialReceiveHeadr.btVariableData, array, (long)num);
                    strLabelTempValue = BitConverter.ToString(array).Replace("-", string.Empty);
                }
                else
                {
                    num2 = -1;
                }

                return num2;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Fills the combo from the symbol table. The first character of stLabel is dropped, and
        /// any dimension other than "[1]" is appended, so "_buf" with "[4]" is shown as "buf[4]".
        /// </summary>
        public void SetA2LLabeNameToBox変数()
        {
            string text = "";
            int num = 0;
            WatchLabelIndex = new short[DBMparentForm.strctLabelA2L.Length];
            LavelNameArray = new System.Collections.ArrayList();
            toolStripComboBox変数.Items.Clear();
            for (num = 0; num < DBMparentForm.strctLabelA2L.Length; num++)
            {
                text = DBMparentForm.strctLabelA2L[num].stLabel;
                text = text.Substring(1, text.Length - 1);
                if (DBMparentForm.strctLabelA2L[num].stArrangement != "[1]")
                {
                    text += DBMparentForm.strctLabelA2L[num].stArrangement;
                }

                LavelNameArray.Add((object)(text + "," + num.ToString()));
                TotalElementCalculation(num);
                toolStripComboBox変数.Items.Add((object)text);
            }

            toolStripComboBox変数.Text = "";
        }

        /// <summary>
        /// index must be a valid combo index; LavelNameArray is built in the same order. At most 64
        /// registrations are allowed. A name and address already in WatchLabelTable is ignored, so
        /// no second request goes out. The table value is "table count,symbol index,registration
        /// number", and state 3 then waits for the reply.
        /// </summary>
        private void InsertWatchItem(int index)
        {
            byte[] array = null;
            // A name typed into the combo that is not a symbol of the program has no entry.
            if (index < 0)
            {
                MessageBox.Show("変数 " + toolStripComboBox変数.Text + " は有りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (iWaticRecCount < 64)
            {
                registraFlag = true;
                string[] array2 = LavelNameArray[index].ToString().Split(new char[1]
                {
                    ','
                });
                int num = Convert.ToUInt16(array2[1]);
                string key = array2[0];
                string text = array2[0];
                key = key + "," + DBMparentForm.strctLabelA2L[num].stAddrerss;
                bool flag = false;
                if (DBMparentForm.WatchLabelTable[key] == null)
                {
                    flag = true;
                }

                if (flag)
                {
                    array = DBMparentForm.MakeTransHead("wr", DBMparentForm.strctLabelA2L[num].stAddrerss, DBMparentForm.strctLabelA2L[num].iLength, DBMparentForm.strctLabelA2L[num].iDataType, 0);
                    DBMparentForm.SetTransmitRequest(array);
                    string value = DBMparentForm.WatchLabelTable.Count.ToString() + "," + num + "," + iWaticRecCount;
                    DBMparentForm.WatchLabelTable.Add((object)key, (object)value);
                    iWaticRecCount++;
                    try
                    {
                        ((LoggingForm)Application.OpenForms["LoggingForm"]).LogView("変数ウォッチ " + text + "\r\n");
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
        /// Expands or collapses the focused top-level row, or, while a drop is pending, appends the
        /// dropped member. IsTopLabelLine gives 1 for a "＋" row, which is expanded only when
        /// spreadFlag is set, and 2 for a "－" row, which is collapsed whatever spreadFlag is. Other
        /// rows are left alone. Member rows go directly below the parent and are added to the list,
        /// viewLabelArray and BaselValueArray at the same index.
        /// </summary>
        private void LabelDetailView(bool spreadFlag)
        {
            string[] array = null;
            byte[] array2 = null;
            byte[] array5 = null;
            int num = -1;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            int num6 = 0;
            int num7 = 0;
            int num8 = 0;
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
            int[] array3 = new int[1];
            int num9 = 0;
            string text = "";
            int num10 = 0;
            int num11 = 0;
            int num12 = -1;
            // A dropped member is appended after the last row and takes its bytes from the latest
            // reply rather than from a parent row.
            if (DragDropLabelArray.Count == 0)
            {
                num2 = listViewWatch.FocusedItem.Index;
                array2 = DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[num2].ToString());
                num8 = IsTopLabelLine(num2, ref num, ref num7);
            }
            else
            {
                array2 = DBMparentForm.HexStringToByteArray(strLabelTempValue);
                if (listViewWatch.Items.Count == 0)
                {
                    num2 = -1;
                }
                else
                {
                    num2 = listViewWatch.Items.Count - 1;
                }

                num8 = 1;
            }

            num9 = num2 + 1;
            num3 = num9;
            if (num8 != 0)
            {
                if (DragDropLabelArray.Count == 0)
                {
                    int dataType = DBMparentForm.strctLabelA2L[num].iDataType;
                    array = listViewWatch.Items[num2].SubItems[2].Text.Split(new char[1]
                    {
                        '['
                    });
                    array = array[0].Split(new char[1]
                    {
                        '.'
                    });
                    // The loops below skip entry 0 of the detail list. The drop path pads index 0
                    // with a blank so both lists have the same shape.
                    DBMparentForm.GetDetailMember(array[0], ref arrayList);
                }
                else
                {
                    array = DragDropLabelArray[0].ToString().Split(new char[1]
                    {
                        ','
                    });
                    num = int.Parse(array[9]);
                    arrayList.Add((object)" ");
                    arrayList.Add((object)DragDropLabelArray[0].ToString());
                }

                if (num8 == 1)
                {
                    if (spreadFlag)
                    {
                        string[] array4 = new string[9];
                        // With a single member entry the parent row keeps its mark.
                        if (DragDropLabelArray.Count == 0 && arrayList.Count != 2)
                        {
                            listViewWatch.Items[num2].SubItems[1].Text = "－";
                        }

                        array3 = new int[arrayList.Count];
                        num2 = 1;
                        while (num2 < arrayList.Count)
                        {
                            array = arrayList[num2].ToString().Split(new char[1]
                            {
                                ','
                            });
                            // Member entry fields used here: 0 name, 1 type, 3 byte length, 5
                            // address, 6 bit count, 7 bit offset, 8 byte offset in the parent's
                            // value.
                            num5 = short.Parse(array[1]);
                            num6 = short.Parse(array[3]);
                            bCheckStat = IsTraceWatchCheck(array[0], array[5], (DragDropLabelArray.Count == 0) ? " -" : "\u3000", ref num12);
                            string text3;
                            if (!bCheckStat)
                            {
                                text3 = "0";
                                array4[0] = text3;
                            }
                            else
                            {
                                text3 = "1";
                                array4[0] = text3;
                            }

                            if (DragDropLabelArray.Count == 0)
                            {
                                // Each member's bytes start at its own offset in the parent value.
                                // A dropped member's reply holds only that member, so its bytes
                                // start at 0.
                                num4 = short.Parse(array[8]);
                                array4[1] = " -";
                            }
                            else
                            {
                                num4 = 0;
                                array4[1] = "\u3000";
                            }

                            array4[2] = array[0];
                            array4[4] = array[5];
                            array4[5] = DBMparentForm.stTypedefType_imm[num5];
                            array4[6] = array[3];
                            array4[7] = "";
                            if (array[6].Trim() != "-1")
                            {
                                array4[7] = array[6];
                            }

                            if (array[7].Trim() != "-1")
                            {
                                array4[8] = array[7];
                            }

                            // Bit-field members keep their raw bytes in BaselValueArray. The value
                            // text is made from a copy after MakeBitMemberValue has worked on it.
                            if (short.Parse(array[7]) != -1)
                            {
                                array5 = new byte[num6];
                                byte[] array6 = new byte[num6];
                                Array.Copy(array2, num4, array5, 0, num6);
                                Array.Copy(array2, num4, array6, 0, num6);
                                num10 = int.Parse(array4[8]);
                                DBMparentForm.MakeBitMemberValue(array[0], num5, num6, num10, ref array6);
                                DBMparentForm.MakeViewValue(num7, num5, num6, array6, ref text);
                                array4[3] = text;
                            }
                            else
                            {
                                array5 = new byte[num6];
                                Array.Copy(array2, num4, array5, 0, num6);
                                array4[3] = DBMparentForm.EditWatchValue(num5, num6, array5, num7);
                            }

                            if (array4[7] == "")
                            {
                                arrayList2.Add(array4[0] + "," + array4[1] + "," + array4[2] + "," + array4[3] + "," + array4[4] + "," + array4[5] + "," + array4[6] + ",-1,-1");
                            }
                            else
                            {
                                arrayList2.Add(array4[0] + "," + array4[1] + "," + array4[2] + "," + array4[3] + "," + array4[4] + "," + array4[5] + "," + array4[6] + "," + array4[7] + "," + array4[8]);
                            }

                            array3[num2 - 1] = num3;
                            if (array[6].Trim() == "-1")
                            {
                                num4 += num6;
                            }

                            array = arrayList[num2].ToString().Split(new char[1]
                            {
                                ','
                            });
                            // Same field layout as the top-level record in TagLabelWatchValue.
                            // Field 13 is the member's byte offset, which ChangeVariableValue uses
                            // to write an edit back into the parent's value.
                            DBMparentForm.viewLabelArray.Insert(num9, array4[2] + "," + array4[4] + "," + num + "," + num7 + "," + arrayList2[arrayList2.Count - 1] + "," + array[8]);
                            text = BitConverter.ToString(array5).Replace("-", string.Empty);
                            DBMparentForm.BaselValueArray.Insert(num9, (object)text);
                            num9++;
                            num2++;
                            num3++;
                        }

                        iNowViewType = num7;
                        num2 = 0;
                        while (num2 < arrayList2.Count)
                        {
                            array = arrayList2[num2].ToString().Split(new char[1]
                            {
                                ','
                            });
                            if (array[0] == "0")
                            {
                                bCheckStat = false;
                            }
                            else
                            {
                                bCheckStat = true;
                            }

                            array[0] = "";
                            if (array[7].Trim() == "-1")
                            {
                                array[7] = " ";
                            }

                            if (array[8].Trim() == "-1")
                            {
                                array[8] = " ";
                            }

                            // Setting Checked raises ItemChecked, and the handler clears
                            // registraFlag on each call, so the flag is set again for every
                            // inserted row.
                            registraFlag = true;
                            listViewWatch.Items.Insert(array3[num2], new ListViewItem(array));
                            num11 = listViewWatch.Items.Count - 1;
                            listViewWatch.Items[num11].Checked = bCheckStat;
                            num2++;
                        }
                    }
                }
                else
                {
                    // Collapse removes as many rows below the parent as the detail list has member
                    // entries, so it relies on the member count being the same as when the row was
                    // expanded. Traced members are queued in AnEliminableItemArray so that states
                    // 4 and 5 switch their trace off.
                    listViewWatch.Items[num2].SubItems[1].Text = "＋";
                    AnEliminableItemArray = new System.Collections.ArrayList();
                    num3 = num2 + 1;
                    // Each RemoveAt shifts the next member up into num3, so the index stays fixed
                    // while the loop runs.
                    for (num2 = 1; num2 < arrayList.Count; num2++)
                    {
                        if (listViewWatch.Items[num3].Checked)
                        {
                            AnEliminableItemArray.Add((object)DBMparentForm.viewLabelArray[num3].ToString());
                        }

                        listViewWatch.Items.RemoveAt(num3);
                        DBMparentForm.viewLabelArray.RemoveAt(num3);
                        DBMparentForm.BaselValueArray.RemoveAt(num3);
                    }
                }
            }

            registraFlag = false;
        }

        /// <summary>
        /// Adds the top-level row for a reply. Types 0, 1 and 17 show their value and are
        /// expandable unless they are one byte long. Types 10 and 11 show no value and stay
        /// expandable. Other types show a value only when their dimension is "[1]".
        /// </summary>
        private void TagLabelWatchValue(int A2Lindex)
        {
            byte[] array = null;
            string text = "";
            int num = 0;
            string text2 = "";
            string stAddrerss = DBMparentForm.strctLabelA2L[A2Lindex].stAddrerss;
            int iDataType = DBMparentForm.strctLabelA2L[A2Lindex].iDataType;
            int iLength = DBMparentForm.strctLabelA2L[A2Lindex].iLength;
            string stArrangement = DBMparentForm.strctLabelA2L[A2Lindex].stArrangement;
            string strMark = "＋";
            DBMparentForm.iMemberBitCount = -1;
            DBMparentForm.iBitStartPos = -1;
            num = 0;
            // The row name is taken from the WatchLabelTable key whose address part equals the
            // symbol's address.
            foreach (string key in DBMparentForm.WatchLabelTable.Keys)
            {
                string[] array2 = key.Split(new char[1] { ',' });
                if (stAddrerss == array2[1])
                {
                    text = array2[0];
                    break;
                }

                num++;
            }

            strAddressItem = DBMparentForm.strctLabelA2L[A2Lindex].stAddrerss.ToUpper();
            strDataTypeItem = DBMparentForm.stTypedefType_imm[DBMparentForm.strctLabelA2L[A2Lindex].iDataType];
            strByteLengthItem = DBMparentForm.strctLabelA2L[A2Lindex].iLength.ToString();
            strBitCountItem = "";
            strBitOffsetItem = "";
            array = new byte[iLength];
            switch (iDataType)
            {
                case 0:
                case 1:
                case 17:
                    Array.Copy(DBMparentForm.strctLabelA2L[A2Lindex].bValue, 0, array, 0, iLength);
                    text2 = DBMparentForm.EditWatchValue(iDataType, iLength, array, iNowViewType);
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
                        Array.Copy(DBMparentForm.strctLabelA2L[A2Lindex].bValue, 0, array, 0, iLength);
                        text2 = DBMparentForm.EditWatchValue(iDataType, iLength, array, iNowViewType);
                        strMark = "\u3000";
                    }

                    break;
            }

            string strVlaue;
            // bCheckStat carries the saved trace state during a restore.
            if (!bCheckStat)
            {
                strVlaue = "0";
            }
            else
            {
                strVlaue = "1";
            }

            listViewWatch.Select();
            // Every row record in viewLabelArray uses this 14-field layout: 0 name, 1 address, 2
            // symbol index, 3 view type (0 characters, 1 decimal, 2 hex, 3 binary), 4 trace check
            // "0"/"1", 5 mark, 6 name, 7 value text (empty here), 8 address, 9 type name, 10 byte
            // length, 11 bit count, 12 bit offset, 13 byte offset within the parent. Member rows
            // built in LabelDetailView use the same positions. Field 10 carries a trailing space,
            // which short.Parse accepts. Top-level rows always get -1, -1 and 0 in fields 11 to
            // 13.
            DBMparentForm.viewLabelArray.Add((object)(text + "," + strAddressItem + "," + A2Lindex + "," + iNowViewType + "," + strVlaue + "," + strMark + "," + text + ",," + strAddressItem + "," + strDataTypeItem + "," + strByteLengthItem + " ,-1,-1,0"));
            DBMparentForm.BaselValueArray.Add((object)strLabelTempValue);
            WatchDataView(text, strMark, text2, bCheckStat);
            // Mono raises no ItemChecked for an added row, so the flag set by InsertWatchItem is
            // cleared here, as LabelDetailView does after its rows.
            registraFlag = false;
            AutoResize();
        }

        /// <summary>
        /// The column order here fixes the SubItems indices used throughout: 1 mark, 2 name, 3
        /// value, 4 address, 5 type, 6 bytes, 7 bits, 8 offset.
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
        /// The item's own text is column 0, the checkbox column, and the subitems follow in column
        /// order.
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
        /// Returns 1 for a collapsed "＋" row, 2 for an expanded "－" row, and 0 otherwise. A2Lindex
        /// and iViewType are set only in the first two cases.
        /// </summary>
        private int IsTopLabelLine(int LineIndex, ref int A2Lindex, ref int iViewType)
        {
            int result = 0;
            string text = listViewWatch.Items[LineIndex].SubItems[1].Text;
            if (text == "＋" || text == "－")
            {
                string[] array = DBMparentForm.viewLabelArray[LineIndex].ToString().Split(new char[1] { ',' });
                A2Lindex = short.Parse(array[2]);
                iViewType = short.Parse(array[3]);
                if (text == "＋")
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
        /// -1 or any other value blanks the status text.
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
        /// The discarded short.Parse throws when field 3 is not a number, and callers catch that.
        /// </summary>
        private void SaveWatchViewType(int afterViewType)
        {
            string text = "";
            int focusedItemIndex = 0;
            focusedItemIndex = listViewWatch.FocusedItem.Index;
            string[] array2 = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1] { ',' });
            short.Parse(array2[3]);
            array2[3] = afterViewType.ToString();
            text = array2[0];
            for (int i = 1; i < array2.Length; i++)
            {
                text = text + "," + array2[i];
            }

            DBMparentForm.viewLabelArray[focusedItemIndex] = (object)text;
            listViewWatch.Items[focusedItemIndex].Selected = true;
        }

        /// <summary>
        /// Stores afterViewType in field 3. For rows that show a value (scalars, members, and types
        /// 0, 1 and 17), it also redraws the value text from BaselValueArray. Other expandable rows
        /// only record the new type. It returns true on every path that completes.
        /// </summary>
        private bool ReviewLavelValue(int iChangeLine, int nowViewType, int afterViewType)
        {
            byte[] array = null;
            string strVlaue = "";
            int iIndex = 0;
            int iNum = 0;
            bool result = false;
            int strHexValue = 0;
            bool flag = false;
            int num = 0;
            array = DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[iChangeLine].ToString());
            string[] array3 = DBMparentForm.viewLabelArray[iChangeLine].ToString().Split(new char[1] { ',' });
            num = int.Parse(array3[2]);
            _ = DBMparentForm.strctLabelA2L[num].iDataType;
            iIndex = DBMparentForm.GetDataType(array3[9]);
            if (array3[5] == "\u3000" || array3[5] == " -")
            {
                flag = true;
            }
            else if (iIndex == 0 || iIndex == 1 || iIndex == 17)
            {
                flag = true;
            }
            else
            {
                array3[3] = afterViewType.ToString();
                for (int i = 1; i < array3.Length; i++)
                {
                    array3[0] = array3[0] + "," + array3[i];
                }

                DBMparentForm.viewLabelArray[iChangeLine] = (object)array3[0];
                result = true;
                flag = false;
            }

            // MakeBitMemberValue is given field 0 while it still holds the bare name. The re-join
            // below appends the other fields to field 0, which is why only one of the two re-join
            // paths may run for a call.
            if (flag)
            {
                iNum = short.Parse(array3[10]);
                if (short.Parse(array3[12]) != -1)
                {
                    strHexValue = int.Parse(array3[12]);
                    DBMparentForm.MakeBitMemberValue(array3[0], iIndex, iNum, strHexValue, ref array);
                }

                DBMparentForm.MakeViewValue(afterViewType, iIndex, iNum, array, ref strVlaue);
                listViewWatch.Items[iChangeLine].SubItems[3].Text = strVlaue;
                array3[3] = afterViewType.ToString();
                for (int i = 1; i < array3.Length; i++)
                {
                    array3[0] = array3[0] + "," + array3[i];
                }

                DBMparentForm.viewLabelArray[iChangeLine] = (object)array3[0];
                result = true;
            }

            return result;
        }

        private void DragDropWatchValue()
        {
            listViewWatch.BeginUpdate();
            LabelDetailView(true);
            listViewWatch.EndUpdate();
            AutoResize();
            DragDropLabelArray.Clear();
        }

        /// <summary>
        /// Looks up a member in the "&lt;name&gt;.detail" file under stDebugPath. On a match it
        /// returns the number of entries the file lists and sets strDetailInfo to the matching
        /// entry plus "," and the symbol index of "_" + name. It returns 0 and leaves strDetailInfo
        /// unchanged when the file, the member or that symbol is missing.
        /// </summary>
        private int GetDropDetailLabel(string strTopName, string strDropName, ref string strDetailInfo)
        {
            string[] array = null;
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            int result = 0;
            string str = DBMparentForm.stDebugPath + strTopName + ".detail";
            FileInfo fileInfo = new FileInfo(str);
            if (fileInfo.Exists)
            {
                DBMparentForm.GetDetailMember(strTopName, ref arrayList);
                for (int i = 0; i < arrayList.Count; i++)
                {
                    array = arrayList[i].ToString().Split(new char[1] { ',' });
                    if (strDropName == array[0])
                    {
                        for (int j = 0; j < DBMparentForm.strctLabelA2L.Length; j++)
                        {
                            if ("_" + strTopName == DBMparentForm.strctLabelA2L[j].stLabel)
                            {
                                strDetailInfo = arrayList[i].ToString() + "," + j;
                                result = arrayList.Count;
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
        /// Registers a dropped member by its address (field 5, lower-cased in the key). Hashtable
        /// returns null for a missing key, so ToString throws and marks the entry as new. Field 9
        /// holds the symbol index.
        /// </summary>
        private void RecordDropLabel(string recLabel)
        {
            bool flag = false;
            byte[] array = null;
            string value = "";
            int iIndex = 0;
            string[] array2 = recLabel.Split(new char[1] { ',' });
            iIndex = int.Parse(array2[9]);
            string key = array2[0] + "," + array2[5].ToLower();
            try
            {
                DBMparentForm.WatchLabelTable[key].ToString();
            }
            catch
            {
                flag = true;
            }

            if (flag)
            {
                array = DBMparentForm.MakeTransHead("wr", array2[5], int.Parse(array2[3]), int.Parse(array2[1]), 0);
                DBMparentForm.SetTransmitRequest(array);
                value = DBMparentForm.WatchLabelTable.Count.ToString() + "," + iIndex + "," + iWaticRecCount;
                DBMparentForm.WatchLabelTable.Add((object)key, (object)value);
                iWaticRecCount++;
                JobNo = 3;
            }
        }

        /// <summary>
        /// Input to the edit dialog passes through static fields on DBMparentForm: the row record,
        /// its current bytes, and the starting text. The text comes from the in-place box when
        /// WatchChangeStat is set, and from the value cell otherwise. When WatchChangeFlag is set,
        /// the new bytes come back in byteWatchLabelValue. Only scalar rows, member rows and types
        /// 0, 1 and 17 can be edited.
        /// </summary>
        private void ChangeVariableValue()
        {
            string[] array = null;
            byte[] array2 = null;
            int focusLabelIndex = 0;
            int nowViewType = 0;
            string strVlaue = "";
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            int num = 0;
            int dataType = -1;
            int num2 = 0;
            bool flag = false;
            int num3 = 0;
            int strHexValue = 0;
            string a = "";
            int num4 = 0;
            try
            {
                num = listViewWatch.FocusedItem.Index;
                focusLabelIndex = num;
                array = DBMparentForm.viewLabelArray[num].ToString().Split(new char[1] { ',' });
                a = array[1];
                num3 = int.Parse(array[2]);
                nowViewType = int.Parse(array[3]);
                num4 = DBMparentForm.strctLabelA2L[num3].iDataType;
                dataType = DBMparentForm.GetDataType(array[9]);
                strHexValue = int.Parse(array[13]);
                if (array[5] == "\u3000" || array[5] == " -")
                {
                    flag = true;
                }
                else if (dataType == 0 || dataType == 1 || dataType == 17)
                {
                    flag = true;
                }

                if (flag)
                {
                    DBMparentForm.strWatchLabelInfo = DBMparentForm.viewLabelArray[num].ToString();
                    DBMparentForm.byteWatchLabelValue = DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[num].ToString());
                    if (DBMparentForm.WatchChangeStat)
                    {
                        DBMparentForm.strWatchChangeValue = changeWatchValueTextBox.Text;
                    }
                    else
                    {
                        DBMparentForm.strWatchChangeValue = listViewWatch.Items[num].SubItems[3].Text;
                    }

                    WatchChangeValueForm watchChangeValueForm = new WatchChangeValueForm();
                    watchChangeValueForm.ShowDialog();
                    if (DBMparentForm.WatchChangeFlag)
                    {
                        strVlaue = BitConverter.ToString(DBMparentForm.byteWatchLabelValue).Replace("-", string.Empty);
                        DBMparentForm.BaselValueArray[num] = (object)strVlaue;
                        arrayList.Add((object)num.ToString());
                        // For types 10, 11 and 16, all rows with the same address are contiguous.
                        // The loops walk up to the first of them (below the parent's own row, "＋"
                        // in its record) and down past the last, giving each one the new value.
                        if (num4 == 10 || num4 == 11 || num4 == 16)
                        {
                            while (num > -1)
                            {
                                array = DBMparentForm.viewLabelArray[num].ToString().Split(new char[1] { ',' });
                                if (a != array[1] || array[5] == "＋")
                                {
                                    break;
                                }

                                num--;
                            }

                            num++;

                            while (num < DBMparentForm.viewLabelArray.Count)
                            {
                                array = DBMparentForm.viewLabelArray[num].ToString().Split(new char[1] { ',' });
                                if (a != array[1])
                                {
                                    break;
                                }

                                DBMparentForm.BaselValueArray[num] = (object)strVlaue;
                                num++;
                            }

                            num = int.Parse(arrayList[arrayList.Count - 1].ToString());
                        }

                        // A member edit is spliced into the nearest "－" row above, at field 13's
                        // byte offset, with two hex digits per byte. For example, parent
                        // "AABBCCDD" with offset 1 and new value "1234" gives "AA" + "1234" + "DD"
                        // = "AA1234DD".
                        if (listViewWatch.Items[num].SubItems[1].Text == " -")
                        {
                            DBMparentForm.BaselValueArray[num] = (object)strVlaue;
                            while (num > -1)
                            {
                                if (listViewWatch.Items[num].SubItems[1].Text == "－")
                                {
                                    string text = DBMparentForm.BaselValueArray[num].ToString();
                                    string text2 = text.Substring(0, strHexValue * 2);
                                    int startIndex = strHexValue * 2 + strVlaue.Length;
                                    int length = text.Length - strHexValue * 2 - strVlaue.Length;
                                    string value = text.Substring(startIndex, length);
                                    string text3 = text2 + strVlaue + value;
                                    DBMparentForm.BaselValueArray[num] = (object)text3;
                                    array2 = DBMparentForm.HexStringToByteArray(text3);
                                    Array.Copy(array2, 0, DBMparentForm.strctLabelA2L[num3].bValue, 0, array2.Length);
                                    strVlaue = DBMparentForm.EditWatchValue(dataType, array2.Length, array2, iNowViewType);
                                    if (dataType == 0 || dataType == 1 || dataType == 17)
                                    {
                                        listViewWatch.Items[num].SubItems[3].Text = strVlaue;
                                    }

                                    break;
                                }

                                num--;
                            }
                        }

                        listViewWatch.BeginUpdate();
                        // Collapsing and then expanding rebuilds the member rows from the updated
                        // parent bytes.
                        if (num4 == 10 || num4 == 11 || num4 == 16)
                        {
                            listViewWatch.Items[num].Focused = true;
                            LabelDetailView(false);
                            LabelDetailView(true);
                        }
                        else
                        {
                            num = 0;
                            while (num < arrayList.Count)
                            {
                                num2 = short.Parse(arrayList[num].ToString());
                                ReviewLavelValue(num2, nowViewType, nowViewType);
                                num++;
                            }
                        }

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
        /// Places the edit box over the value cell. It moves only when the cached row, cell
        /// position or column width has changed. EndchangeWatchValue sets afterViewWatchPos[0] to
        /// -1, so Items[-1] throws here and forces a fresh placement.
        /// </summary>
        private void WatchChangeValueLocation()
        {
            string[] array = null;
            bool flag = false;
            bool flag2 = false;
            int num = afterViewWatchPos[0];
            int focusedItemIndex = listViewWatch.FocusedItem.Index;
            DBMparentForm.HexStringToByteArray(DBMparentForm.BaselValueArray[focusedItemIndex].ToString());
            array = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1]
            {
                ','
            });
            int num2 = DBMparentForm.GetDataType(array[9]);
            if (array[5] == "\u3000" || array[5] == " -")
            {
                flag2 = true;
            }
            else if (num2 == 0 || num2 == 1 || num2 == 17)
            {
                flag2 = true;
            }

            if (flag2)
            {
                changeWatchValueTextBox.Visible = true;
                changeWatchValueTextBox.Enabled = true;
                string[] array2 = DBMparentForm.strWatchFormViewPoint.Split(new char[1]
                {
                    ','
                });
                short.Parse(array2[0]);
                short.Parse(array2[1]);
                short.Parse(array2[2]);
                short.Parse(array2[3]);
                try
                {
                    if (afterViewWatchPos[1] != listViewWatch.Items[num].SubItems[3].Bounds.X)
                    {
                        flag = true;
                    }
                    else if (afterViewWatchPos[2] != listViewWatch.Items[num].SubItems[3].Bounds.Y)
                    {
                        flag = true;
                    }
                    else if (afterViewWatchPos[3] != listViewWatchColumnsPos[3] - listViewWatchColumnsPos[2])
                    {
                        flag = true;
                    }
                }
                catch
                {
                    WatchChangeValueIndex = -1;
                    flag = true;
                }

                if (flag)
                {
                    try
                    {
                        DBMparentForm.bVariableChangeState = true;
                        num = listViewWatch.FocusedItem.Index;
                        if (WatchChangeValueIndex == -1)
                        {
                            WatchChangeValueIndex = num;
                            changeWatchValueTextBox.Text = listViewWatch.Items[num].SubItems[3].Text;
                        }
                        else
                        {
                            num = WatchChangeValueIndex;
                        }

                        System.Drawing.Point location = listViewWatch.Location;
                        int num3 = location.Y;
                        int width = listViewWatchColumnsPos[4] - listViewWatchColumnsPos[3];
                        int height = listViewWatchHeight;
                        System.Drawing.Point point = listViewWatch.Items[num].SubItems[3].Bounds.Location;
                        int num4 = point.X;
                        point = listViewWatch.Items[num].SubItems[3].Bounds.Location;
                        int num5 = point.Y;
                        changeWatchValueTextBox.BackColor = listViewWatch.BackColor;
                        changeWatchValueTextBox.ForeColor = listViewWatch.ForeColor;
                        changeWatchValueTextBox.Font = listViewWatch.Font;
                        // Cell bounds are relative to the list. Adding the list's Y offset below
                        // the menu strip gives form coordinates.
                        changeWatchValueTextBox.Location = new System.Drawing.Point(num4, num5 + num3);
                        changeWatchValueTextBox.Size = new Size(width, height);
                        changeWatchValueTextBox.Visible = true;
                        changeWatchValueTextBox.Focus();
                        changeWatchValueTextBox.BringToFront();
                        afterViewWatchPos[0] = num;
                        afterViewWatchPos[1] = listViewWatch.Items[num].SubItems[3].Bounds.X;
                        afterViewWatchPos[2] = listViewWatch.Items[num].SubItems[3].Bounds.Y;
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
        /// Resets the placement cache to -1 and cancels a pending state 8 or 9.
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
        /// The element count is the product of the dimensions: "[3][4]" becomes "[3 [4 ", which
        /// splits into "", "3" and "4", giving 12. Element addresses start at stAddrerss and step
        /// by iElementByte; base 1000 with 2-byte elements gives 1000, 1002, and so on. Each
        /// address text goes through AddStringForeZero with iAddressLength × 2.
        /// </summary>
        private void TotalElementCalculation(int A2Lindex)
        {
            string[] array = null;
            string[] array2 = null;
            int num = 0;
            int iDataType = 0;
            int num2 = 1;
            int num3 = 0;
            uint num4 = 0u;
            string text = "";
            // iDataType first holds the label length and later the element byte size.
            iDataType = DBMparentForm.strctLabelA2L[A2Lindex].stLabel.Length;
            num = DBMparentForm.strctLabelA2L[A2Lindex].iDataType;
            string bLabelBase = DBMparentForm.strctLabelA2L[A2Lindex].stLabel.Substring(1, iDataType - 1);
            array = DBMparentForm.strctLabelA2L[A2Lindex].stArrangement.Replace(']', ' ').Split(new char[1] { '[' });
            for (num3 = 0; num3 < array.Length; num3++)
            {
                array[num3] = array[num3].Trim();
                if (array[num3] != string.Empty)
                {
                    num2 *= short.Parse(array[num3]);
                }
            }

            array2 = DBMparentForm.MakeElementNo(array, bLabelBase, DBMparentForm.strctLabelA2L[A2Lindex].iDataType, num2);
            num4 = Convert.ToUInt32(DBMparentForm.strctLabelA2L[A2Lindex].stAddrerss, 16);
            iDataType = DBMparentForm.strctLabelA2L[A2Lindex].iElementByte;
            for (num3 = 0; num3 < array2.Length; num3++)
            {
                text = num4.ToString("X");
                text = DBMparentForm.AddStringForeZero(text, DBMparentForm.iAddressLength << 1);
                DetailArrangementArrayt.Add((object)(array2[num3] + "," + text + "," + iDataType + "," + num + ",0"));
                num4 += (uint)iDataType;
            }
        }

        /// <summary>
        /// Skipped while ProjInitStat is set. Reply 10 is read and consumed. Reply 11 is read and
        /// handed to state 0. A refresh request snapshots every non-member row, with its row index
        /// appended as field 14, and opens a BeginUpdate that state 6 or 7 closes. This method runs
        /// only in the idle state, and bWatchRefreshReq stays set until those states clear it, so
        /// the rows are not queued twice.
        /// </summary>
        private bool IsCommmandNo()
        {
            string[] array = null;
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
                        array = DBMparentForm.viewLabelArray[focusedItemIndex].ToString().Split(new char[1] { ',' });
                        if (array[5] != " -")
                        {
                            Temp_viewLabelArray.Add((object)(DBMparentForm.viewLabelArray[focusedItemIndex].ToString() + "," + focusedItemIndex));
                        }
                    }

                    listViewWatch.BeginUpdate();
                    JobNo = 6;
                }
            }

            return result;
        }

        private void AutoResize()
        {
            foreach (ColumnHeader column in listViewWatch.Columns)
            {
                // -2 is the ListView auto-size width based on the column header.
                column.Width = -2;
            }

            ColumnHeaderSizeCal();
        }

        /// <summary>
        /// Walks back from argIndex while the previous row's "name,address" equals ArgLabel, then
        /// returns the first row of that run. With rows 3 to 5 matching and argIndex 5, it returns
        /// 3.
        /// </summary>
        private int IsLabelTopIndex(string ArgLabel, int argIndex)
        {
            string[] array = null;
            string text = "";
            int num = argIndex;
            do
            {
                num--;
                if (num < 0)
                {
                    break;
                }

                array = DBMparentForm.viewLabelArray[num].ToString().Split(new char[1] { ',' });
                text = array[0] + "," + array[1];
            }
            while (ArgLabel == text);
            num++;
            return num;
        }

        /// <summary>
        /// Writes "x,y,width,height" after clamping a negative x or y to 0, and
        /// PositionalCalculation may rewrite it. Without the parent form the call throws and is
        /// ignored.
        /// </summary>
        private void GetLocation_Size(ref string data)
        {
            int num = Location.X;
            int num2 = Location.Y;
            if (num < 0)
            {
                num = 0;
            }

            if (num2 < 0)
            {
                num2 = 0;
            }

            Location = new System.Drawing.Point(num, num2);
            data = num + "," + num2 + "," + Size.Width + "," + Size.Height;
            try
            {
                ((DBMparentForm)Application.OpenForms["DBMparentForm"]).PositionalCalculation(ref data);
            }
            catch
            {
            }
        }

        /// <summary>
        /// pos[k] is the left edge of column k: pos[0] = |ItemBasePos.X|, plus the widths of
        /// columns 0 to k-1. Widths 20, 10 and 500 with base 0 give 0, 20, 30 and 530.
        /// </summary>
        private void ColumnHeaderSizeCal()
        {
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            listViewWatchColumnsPos = new int[listViewWatch.Columns.Count];
            listViewWatchColumnsPos[0] = Math.Abs(ItemBasePos.X);
            num = 1;
            for (num2 = 0; num < listViewWatch.Columns.Count; num++)
            {
                num3 = listViewWatch.Columns[num2].Width;
                listViewWatchColumnsPos[num] = listViewWatchColumnsPos[num2] + num3;
                num2++;
            }
        }

        /// <summary>
        /// Switches off one queued trace and drops it from the trace list. Called once per pass of
        /// state 4.
        /// </summary>
        private void DeleteCheckItem()
        {
            int traceIndex = -1;
            VariableWatchTraceSend(AnEliminableItemArray[0].ToString(), 0);
            string[] array = AnEliminableItemArray[0].ToString().Split(',');
            IsTraceWatchCheck(array[0], array[1], array[5], ref traceIndex);
            if (traceIndex != -1)
            {
                WatchTraceLabelArray.RemoveAt(traceIndex);
                TraceWatchCount = WatchTraceLabelArray.Count;
            }

            AnEliminableItemArray.RemoveAt(0);
        }

        /// <summary>
        /// Re-registers the first saved row and removes it from the queue whether or not that
        /// works. View type and check state are set first, because TagLabelWatchValue reads them
        /// when the reply arrives. A name that resolves to an address and appears in the combo is
        /// added as a variable; otherwise it is tried as a member from its detail file. A true
        /// result moves the machine to state 3.
        /// </summary>
        private bool ReregistrWatchLabelView()
        {
            int cptrPos = -1;
            int dropItemIndex = 0;
            string strDetailInfo = "";
            string text = "";
            string text2 = "";
            bool flag = false;
            string[] array = ReregistVariableArray[0].ToString().Split(new char[1] { ',' });
            text = array[0];
            iNowViewType = int.Parse(array[3]);
            if (array[4] == "0")
            {
                bCheckStat = false;
            }
            else
            {
                bCheckStat = true;
            }

            string[] array2 = array[0].ToString().Split(new char[1] { '[' });
            array2 = array2[0].ToString().Split(new char[1] { '.' });
            DBMparentForm.GetLabelAddress(array2[0], ref text2, ref cptrPos);
            if (text2 != "")
            {
                for (dropItemIndex = 0; dropItemIndex < toolStripComboBox変数.Items.Count; dropItemIndex++)
                {
                    if (toolStripComboBox変数.Items[dropItemIndex].ToString() == text)
                    {
                        InsertWatchItem(dropItemIndex);
                        ItemInitialStat = true;
                        flag = true;
                        break;
                    }
                }
            }

            // The count is appended so the entry has the same "info,count" shape that
            // listViewWatch_DragDrop builds.
            if (!flag)
            {
                DragDropLabelArray = new System.Collections.ArrayList();
                dropItemIndex = GetDropDetailLabel(array2[0], text, ref strDetailInfo);
                if (strDetailInfo != "")
                {
                    strDetailInfo = strDetailInfo + "," + dropItemIndex;
                    DragDropLabelArray.Add((object)strDetailInfo);
                    RecordDropLabel(strDetailInfo);
                    flag = true;
                }
            }

            ReregistVariableArray.RemoveAt(0);
            return flag;
        }

        /// <summary>
        /// Requests the value of the first queued row. ChangeRefreshValue removes that row from the
        /// queue after the reply.
        /// </summary>
        private void SendRefreshAddress()
        {
            byte[] array = null;
            string[] array2 = Temp_viewLabelArray[0].ToString().Split(new char[1] { ',' });
            if (array2[5] != " -")
            {
                int bAddressLength = short.Parse(array2[10]);
                int iIndex = DBMparentForm.GetDataType(array2[9]);
                array = DBMparentForm.MakeTransHead("wr", array2[1], bAddressLength, iIndex, 0);
                DBMparentForm.SetTransmitRequest(array);
            }
        }

        /// <summary>
        /// Field 3 of the queued record is its view type and field 14 its row index. Rows whose
        /// first dimension is not 1 (for example "[8]" gives 8), and rows of types 10, 11 and 16,
        /// count as expandable. When the next row is a member (" -"), such a row is collapsed and
        /// expanded again to rebuild its members. When the next row is not a member, nothing more
        /// is redrawn. A plain row only has its value text redrawn.
        /// </summary>
        private void ChangeRefreshValue()
        {
            string[] array = null;
            string revAddress = "";
            int num = 0;
            int focusLabelIndex = 0;
            int num2 = 0;
            int iDataType = 0;
            int num3 = 0;
            int num4 = 1;
            num = GetReceiveWatchData(ref revAddress);
            // A dropped member's address is no symbol's: its row carries the symbol index and is
            // redrawn as a plain row.
            bool bDropMember = num == -1;
            if (bDropMember)
            {
                num = short.Parse(Temp_viewLabelArray[0].ToString().Split(',')[2]);
            }

            iDataType = DBMparentForm.strctLabelA2L[num].iDataType;
            array = Temp_viewLabelArray[0].ToString().Split(new char[1] { ',' });
            focusLabelIndex = short.Parse(array[3]);
            num2 = short.Parse(array[14]);
            DBMparentForm.BaselValueArray[num2] = (object)strLabelTempValue;
            Temp_viewLabelArray.RemoveAt(0);
            array = DBMparentForm.strctLabelA2L[num].stArrangement.Split(new char[1] { '[' });
            array = array[1].Split(new char[1] { ']' });
            num3 = short.Parse(array[0]);
            if (num3 != 1)
            {
                num4 = 2;
            }

            if (iDataType == 10 || iDataType == 11 || iDataType == 16)
            {
                num4 = 2;
            }

            if (num4 == 2)
            {
                try
                {
                    array = DBMparentForm.viewLabelArray[num2 + 1].ToString().Split(new char[1] { ',' });
                    if (array[5] != " -")
                    {
                        num4 = 0;
                    }
                }
                catch
                {
                    num4 = 0;
                }
            }

            if (bDropMember)
            {
                num4 = 1;
            }

            switch (num4)
            {
                case 1:
                    ReviewLavelValue(num2, focusLabelIndex, focusLabelIndex);
                    break;
                case 2:
                    listViewWatch.Items[num2].Focused = true;
                    LabelDetailView(spreadFlag: false);
                    LabelDetailView(spreadFlag: true);
                    break;
            }
        }

        /// <summary>
        /// Matches on name, address and mark (fields 0, 1 and 5), so rows that differ only in mark
        /// count as different rows.
        /// </summary>
        private bool IsTraceWatchCheck(string strLabel, string strAddress, string strDetailedMark, ref int traceIndex)
        {
            string[] array = null;
            bool result = false;
            traceIndex = -1;
            for (int i = 0; i < WatchTraceLabelArray.Count; i++)
            {
                array = WatchTraceLabelArray[i].ToString().Split(new char[1] { ',' });
                if (array[0] == strLabel && array[1] == strAddress && array[5] == strDetailedMark)
                {
                    traceIndex = i;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Only top-level rows can be removed: "＋", "－" or a single-value row. Members are
        /// collapsed first so their rows and traces go with them. The row then leaves all three
        /// lists and WatchLabelTable. The 1 ms tick and the cleared reply number start state 4 at
        /// once and make state 5 wait for a new reply 30.
        /// </summary>
        private void WatchLabelRemove()
        {
            string[] array = null;
            int num = -1;
            int num4 = -1;
            int num2 = 0;
            string text = "";
            int num3 = -1;
            bool flag = false;
            if (!DBMparentForm.bTargetRunStatus && iWaticRecCount > 0)
            {
                num3 = listViewWatch.FocusedItem.Index;
                num2 = IsTopLabelLine(num3, ref num, ref num4);
                if (num2 != 0)
                {
                    flag = true;
                }
                else if (listViewWatch.Items[num3].SubItems[1].Text == "\u3000")
                {
                    flag = true;
                }

                if (flag)
                {
                    string[] array2 = DBMparentForm.viewLabelArray[num3].ToString().Split(new char[1] { ',' });
                    num = short.Parse(array2[2]);
                    listViewWatch.BeginUpdate();
                    LabelDetailView(spreadFlag: false);
                    listViewWatch.EndUpdate();
                    AutoResize();
                    if (listViewWatch.Items[num3].Checked)
                    {
                        AnEliminableItemArray.Add((object)DBMparentForm.viewLabelArray[num3].ToString());
                    }

                    DBMparentForm.viewLabelArray.RemoveAt(num3);
                    DBMparentForm.BaselValueArray.RemoveAt(num3);
                    text = listViewWatch.Items[num3].SubItems[2].Text;
                    text = text + "," + listViewWatch.Items[num3].SubItems[4].Text.ToLower();
                    DBMparentForm.WatchLabelTable.Remove((object)text);
                    listViewWatch.Items.RemoveAt(num3);
                    iWaticRecCount--;
                    watchTimer.Interval = 1;
                    DBMparentForm.iReceiveCommandNo = -1;
                    JobNo = 4;
                }
            }
        }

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
        /// Closes and disposes the form when called from outside.
        /// </summary>
        public void WatchForm_Colose()
        {
            Close();
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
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
