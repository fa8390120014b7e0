/*
 * Tests the watch and watch-break windows of DebugMonitor against a board process that the tests
 * talk to through a per-test serial directory. WatchProject builds a template project once per
 * class: it adds a global int and a struct to main.c, builds and collects it, then clears project
 * state. Each WatchTests instance writes the serial settings, resets the static DBMparentForm
 * tables and flags, starts the board, and opens a main form with the project, labels and port
 * loaded. Tests drive private fields and handlers by reflection, poll with SerialTests.Until, and
 * check list rows, board.log lines and board memory. Dispose closes everything and restores the
 * same statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;
using Thread = System.Threading.Thread;

// 003 DebugMonitor: variable watch (WatchForm, WatchChangeValueForm) and watch break
// (WatchBreakForm) against the stand-in board, on a template project built once with a global
// int and a struct and collected (情報収集) by the program.
public class WatchProject : IDisposable
{
    /// <summary>
    /// Uses a random eight-character suffix so runs do not collide, and ends in "/" because every
    /// later path is built by plain concatenation onto it.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "watch" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";

    public WatchProject()
    {
        BuildTests.MakeTemplateProject(Dir);
        // The tests rely on this layout: state.total is expected at the struct's address plus 4,
        // and state.mode at offset 0.
        File.AppendAllText(Dir + "main/main.c", "int speed;\ntypedef struct {\n\tUINT8 mode;\n\tUINT16 level;\n\tUINT32 total;\n} STATE;\nSTATE state;\n");
        // The same project file is read here for the build and again by every test before it loads
        // labels.
        File.WriteAllText(Dir + "p.proj", "Debug Monitor\n" + Dir + "\nProject1.exe\nH8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat,H8SFR.dat\n");
        DBMparentForm.ReadProjectFile(Dir + "p.proj");
        // The tool list is kept aside before UseTools and put back after the build, so the tool
        // swap made for the build does not carry into the tests.
        ArrayList toolInfo = DBMparentForm.stToolInfoArry;
        BuildTests.UseTools(Dir);
        var parent = new DBMparentForm();
        parent.Show();
        // Building and collecting need a shown parent form; that form is closed and disposed
        // straight after, and each test opens its own.
        BuildTests.BuildAndCollect(parent);
        parent.Close();
        parent.Dispose();
        DBMparentForm.stToolInfoArry = toolInfo;
        // Clears static project state so each test starts from its own ReadProjectFile call.
        DBMparentForm.NewProjectClear();
    }

    public void Dispose()
    {
        // Delete failures are ignored so that cleanup never fails the run.
        try { Directory.Delete(Dir, true); } catch { }
    }
}

public class WatchTests : IDisposable, IClassFixture<WatchProject>
{
    /// <summary>
    /// Every reflection helper uses these flags, so only non-public instance members are found; a
    /// public field or a static member would not be.
    /// </summary>
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// dir is shared by all tests through the fixture, while serial is new for each test.
    /// </summary>
    readonly string dir, serial;
    readonly List<Process> started = new List<Process>();
    readonly DBMparentForm main;
    /// <summary>
    /// Created only by tests that expect message boxes, so Dispose checks it for null.
    /// </summary>
    Dialogs dialogs;

    public WatchTests(WatchProject project)
    {
        dir = project.Dir;
        // A fresh directory per test keeps board.log and the board's memory from leaking between
        // tests.
        serial = Path.Combine(Path.GetTempPath(), "watchpty" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(serial);
        // The settings file names a port path inside the serial directory, followed by the line
        // settings.
        File.WriteAllText(dir + "__Debug_/__Serial_.debug", serial + "/prog\n38400\n8\n1\nNone\n");
        // fresh shared state: queue, mailbox, watch tables, flags
        DBMparentForm.TransmitQueue.Clear();
        // Set back to the same value that Dispose restores.
        DBMparentForm.iReceiveCommandNo = -1;
        DBMparentForm.viewLabelArray = new ArrayList();
        DBMparentForm.WatchLabelTable = new Hashtable();
        DBMparentForm.TraceWatchBreakInfo = new ArrayList();
        DBMparentForm.WatchBreakArryTemp = new ArrayList();
        DBMparentForm.bWatchRefreshReq = DBMparentForm.TraceWatchRecStat = DBMparentForm.WatchBreakRecStat = false;
        DBMparentForm.bTargetRunStatus = DBMparentForm.bFormClosedRequestFlag = false;
        // The board runs big-endian, which matches the BIG entry in p.proj; memory checks below
        // read bytes in that order.
        SerialTests.StartBoard(started, serial, "--endian big");
        main = new DBMparentForm();
        main.Show();
        // Lets the newly shown form handle its pending messages before the project and labels are
        // loaded into the statics.
        Application.DoEvents();
        DBMparentForm.ReadProjectFile(dir + "p.proj");
        DBMparentForm.GetLabelA2L();
        // The port is opened last, after the labels the watch forms resolve names against are
        // loaded.
        DBMparentForm.SerialPortOpen();
    }

    public void Dispose()
    {
        if (dialogs != null) dialogs.Dispose();
        // The matches are copied with ToArray first, because disposing a form removes it from
        // OpenForms while the query would still be enumerating it.
        foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f is WatchBreakForm || f is WatchForm).ToArray()) form.Dispose();
        main.Close();
        main.Dispose();
        DBMparentForm.SerialPortClose();
        // A board that has already exited makes Kill throw; that is ignored.
        foreach (var p in started) { try { p.Kill(); p.WaitForExit(); } catch { } }
        DBMparentForm.NewProjectClear();
        // Mirrors the constructor's reset and also clears the endian type, base values and saved
        // window positions, which later tests would otherwise inherit.
        DBMparentForm.stDataEndianType = "";
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.iReceiveCommandNo = -1;
        DBMparentForm.viewLabelArray = new ArrayList();
        DBMparentForm.BaselValueArray = new ArrayList();
        DBMparentForm.WatchLabelTable = new Hashtable();
        DBMparentForm.TraceWatchBreakInfo = new ArrayList();
        DBMparentForm.WatchBreakArryTemp = new ArrayList();
        DBMparentForm.bWatchRefreshReq = DBMparentForm.TraceWatchRecStat = DBMparentForm.WatchBreakRecStat = false;
        DBMparentForm.bTargetRunStatus = false;
        DBMparentForm.strWatchFormViewPoint = DBMparentForm.strTraceBreakFormViewPoint = "0, 0, -1, -1";
        DBMparentForm.bFormClosedRequestFlag = false;
        try { Directory.Delete(serial, true); } catch { }
    }

    /// <summary>
    /// A missing name makes GetField return null, so the helper throws instead of returning a
    /// default.
    /// </summary>
    static T Field<T>(object target, string name) { return (T)target.GetType().GetField(name, Any).GetValue(target); }

    static void Call(object target, string method, params object[] args) { target.GetType().GetMethod(method, Any).Invoke(target, args); }

    /// <summary>
    /// Calls an event handler with a null sender and empty arguments, as a click would with no
    /// details.
    /// </summary>
    static void Click(object target, string handler) { Call(target, handler, null, EventArgs.Empty); }

    string BoardLog() { return File.ReadAllText(serial + "/board.log"); }

    /// <summary>
    /// Symbols are stored with a leading underscore; Single throws if the name is missing or
    /// appears twice. The address is returned as upper-case hex text.
    /// </summary>
    static string Label(string name) { return DBMparentForm.strctLabelA2L.Single(l => l.stLabel == "_" + name).stAddrerss.ToUpper(); }

    // 表示 → 変数ウォッチ
    WatchForm OpenWatch()
    {
        ((ToolStripMenuItem)Field<object>(main, "menuItemWatch")).PerformClick();
        var form = Application.OpenForms.OfType<WatchForm>().Single();
        // The tests treat JobNo -1 as the form having no serial job in progress, so the form is
        // only used after its opening reads finish.
        Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == -1));
        return form;
    }

    // A name typed into the combo and 登録; waits until its row is shown.
    static ListView Add(WatchForm form, string name)
    {
        var list = Field<ListView>(form, "listViewWatch");
        // Counting rows first lets the wait detect the new one; a struct adds one collapsed row.
        int rows = list.Items.Count;
        Field<ToolStripComboBox>(form, "toolStripComboBox変数").Text = name;
        Click(form, "toolStripButton追加_Click");
        Assert.True(SerialTests.Until(() => list.Items.Count > rows && Field<int>(form, "JobNo") == -1));
        return list;
    }

    /// <summary>
    /// Columns as the asserts use them: 1 is the expand mark, 2 the name, 3 the value and 4 the
    /// address. Single throws on a duplicate name.
    /// </summary>
    static ListViewItem Row(ListView list, string name) { return list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == name); }

    static void Focus(ListView list, string name) { Row(list, name).Focused = true; }

    // ＋ of the row: a click in the mark column expands the struct.
    void Expand(WatchForm form, ListView list, string name)
    {
        Focus(list, name);
        int[] columns = Field<int[]>(form, "listViewWatchColumnsPos");
        // x is the midpoint between two column positions, for example positions 20 and 40 give x =
        // 30, so the mouse-up lands in the mark column of the focused row.
        Call(form, "listViewWatch_MouseUp", list, new MouseEventArgs(MouseButtons.Left, 1, (columns[1] + columns[2]) / 2, 5, 0));
    }

    // The edit dialog opened by 編集 on the focused row, given the text and OK.
    void Edit(WatchForm form, string text)
    {
        var timer = new Timer { Interval = 200 };
        // The edit click does not return while the dialog is up, so the dialog is filled from
        // timer ticks that the dialog's own message loop still runs.
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<WatchChangeValueForm>().FirstOrDefault();
            if (dialog == null || !dialog.Visible) return;
            // Stopped before the fields are filled so a later tick cannot click OK a second time.
            timer.Stop();
            Field<TextBox>(dialog, "valueTextBox").Text = text;
            Click(dialog, "okButton_Click");
        };
        timer.Start();
        Click(form, "toolStripButton編集_Click");
        // Reached only after the edit handler returns, that is after OK has closed the dialog.
        timer.Dispose();
    }

    byte[] Memory(string hexAddress, int length)
    {
        var memory = SerialTests.Memory(serial);
        long start = Convert.ToInt64(hexAddress, 16);
        // Bytes the board has never stored read as 0. For example, "1000" with length 2 reads keys
        // 4096 and 4097.
        return Enumerable.Range(0, length).Select(i => memory.ContainsKey(start + i) ? memory[start + i] : (byte)0).ToArray();
    }

    // ---- jobs ----

    [Fact]
    public void Watch_AddExpandRadixEditRemoveAddAgain_RefreshAfterBreak()
    {
        dialogs = new Dialogs();
        var form = OpenWatch();
        var list = Add(form, "speed");
        // A zeroed int is shown in hex with eight digits by default.
        Assert.Equal("0x00000000", Row(list, "speed").SubItems[3].Text);
        Add(form, "state");
        Assert.Equal("＋", Row(list, "state").SubItems[1].Text);

        Expand(form, list, "state");
        Assert.Equal("－", Row(list, "state").SubItems[1].Text);
        // The member's address column is the struct's address plus 4, in eight hex digits; for a
        // struct at 0xFF00 it reads "0000FF04".
        Assert.Equal((Convert.ToInt64(Label("state"), 16) + 4).ToString("X8"), Row(list, "state.total").SubItems[4].Text);

        // radix, then a new value through the dialog: the board's memory holds it
        Focus(list, "speed");
        // The radix applies to the focused row, so the zero now shows as "0".
        Click(form, "ToolStripMenuItem10進_Click");
        Assert.Equal("0", Row(list, "speed").SubItems[3].Text);
        Edit(form, "300");
        Assert.Equal("300", Row(list, "speed").SubItems[3].Text);
        // 300 is 0x12C, so on the big-endian board the four bytes at speed are 00 00 01 2C.
        Assert.True(SerialTests.Until(() => Memory(Label("speed"), 4).SequenceEqual(new byte[] { 0, 0, 0x01, 0x2C })));

        // remove, then add again
        Focus(list, "speed");
        Click(form, "toolStripButton削除_Click");
        Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == -1));
        // After removal, the wait on JobNo ensures the row is gone before the absence check runs.
        Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.SubItems[2].Text == "speed");
        Add(form, "speed");
        // Adding the name again gives exactly one row, not a duplicate.
        Assert.Single(list.Items.Cast<ListViewItem>(), i => i.SubItems[2].Text == "speed");

        // the memory changes behind the watch; a break stop re-reads every watch
        byte[] head = DBMparentForm.MakeTransHead("mw", Label("state") , 1, 1, 1);
        // Writes the byte directly through the transmit queue, not through the watch form, so the
        // row stays stale until a refresh.
        DBMparentForm.SetTransmitRequest(head.Concat(new byte[] { 0x5A }).ToArray());
        Assert.True(SerialTests.Until(() => Memory(Label("state"), 1)[0] == 0x5A));
        // Sets an enabled program break and a continue address so that Run ends in a stop; the
        // wait needs both the run flag and the refresh request to clear.
        DBMparentForm.strctPorgBreak[0] = new DBMparentForm.BreakStrct { stAddrerss = "2000", bStat = true };
        DBMparentForm.stContinuAddress = "1000";
        Click(main, "menuItemRun_Click");
        Assert.True(SerialTests.Until(() => !DBMparentForm.bTargetRunStatus && !DBMparentForm.bWatchRefreshReq));
        // mode is at offset 0, so the byte written at the struct's own address shows up in this
        // member.
        Assert.Equal("0x5A", Row(list, "state.mode").SubItems[3].Text);

        // a name the program does not have
        Field<ToolStripComboBox>(form, "toolStripComboBox変数").Text = "nothing";
        Click(form, "toolStripButton追加_Click");
        Assert.True(SerialTests.Until(() => dialogs.Messages.Count != 0));
        // The error message is the only box shown; it quotes the typed name.
        Assert.Equal(new[] { "変数 nothing は有りません。" }, dialogs.Messages);
    }

    [Fact]
    public void TraceWatch_CheckSendsTraceOn_UncheckOff()
    {
        var form = OpenWatch();
        var list = Add(form, "speed");
        Row(list, "speed").Checked = true;
        // The board logs the address in hex without leading zeros and a count of 1.
        Assert.True(SerialTests.Until(() => BoardLog().Contains("tw/30 address " + Convert.ToInt64(Label("speed"), 16).ToString("X") + " count 1")));
        // Field 4 of the saved watch record holds the trace mark, 1 when checked and 0 when not.
        Assert.Equal("1", DBMparentForm.viewLabelArray[0].ToString().Split(',')[4]);
        Row(list, "speed").Checked = false;
        // Unchecking sends a second tw/30 frame, so the log then has exactly two such lines.
        Assert.True(SerialTests.Until(() => BoardLog().Split('\n').Count(l => l.StartsWith("board: tw/30")) == 2));
        Assert.Equal("0", DBMparentForm.viewLabelArray[0].ToString().Split(',')[4]);
    }

    [Fact]
    public void WatchBreak_RegisterOnVariable_BoardReceives_Delete()
    {
        dialogs = new Dialogs();
        ((ToolStripMenuItem)Field<object>(main, "menuItemWatchBreak")).PerformClick();
        var form = Application.OpenForms.OfType<WatchBreakForm>().Single();
        var tree = Field<TreeView>(form, "LabelTreeView");
        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "speed");
        Field<ComboBox>(form, "演算条件ComboBox").SelectedIndex = 4;     // >
        Field<TextBox>(form, "ブレークデータTextBox").Text = "100";
        Click(form, "登録Button_Click");
        // The registered entry reads as name, operator and value.
        Assert.Equal("speed > 100", Field<CheckedListBox>(form, "登録変数checkedListBox").Items[0]);
        int size = DBMparentForm.strctLabelA2L.Single(l => l.stLabel == "_speed").iLength;
        // The logged count is six plus the variable's size; a size of 4 would give count 10.
        string address = "wb/16 address " + Convert.ToInt64(Label("speed"), 16).ToString("X") + " count " + (6 + size);
        Assert.True(SerialTests.Until(() => BoardLog().Contains(address)));

        var registered = Field<CheckedListBox>(form, "登録変数checkedListBox");
        registered.SelectedIndex = 0;
        Click(form, "削除Button_Click");
        Assert.Empty(registered.Items);
        Assert.Empty(DBMparentForm.TraceWatchBreakInfo);
        // Deleting sends a frame with the same address and count again, so two log lines match.
        Assert.True(SerialTests.Until(() => BoardLog().Split('\n').Count(l => l.Contains(address)) == 2));

        // an operator typed that the list does not hold is registered as the list's first one
        Field<ComboBox>(form, "演算条件ComboBox").Text = "<>";
        Click(form, "登録Button_Click");
        Assert.Equal("speed == 100", registered.Items[0]);
        // The unknown operator raises no message box.
        Assert.Empty(dialogs.Messages);
    }

    // ---- rules the jobs rest on ----

    [Fact]
    public void DroppedMember_GetsItsVariablesSymbol_RadixAndRefreshWork()
    {
        var form = OpenWatch();
        var list = Field<ListView>(form, "listViewWatch");
        // The dropped text is a member path, just as the watch tree would supply it.
        var data = new DataObject(DataFormats.Text, "state.total");
        Call(form, "listViewWatch_DragDrop", list, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        Assert.True(SerialTests.Until(() => list.Items.Count == 1 && Field<int>(form, "JobNo") == -1));
        int state = Array.FindIndex(DBMparentForm.strctLabelA2L, l => l.stLabel == "_state");
        // Field 2 of the record stores the index of the parent symbol _state in strctLabelA2L, not
        // an index of its own.
        Assert.Equal(state.ToString(), DBMparentForm.viewLabelArray[0].ToString().Split(',')[2]);
        Focus(list, "state.total");
        Click(form, "ToolStripMenuItem10進_Click");
        Assert.Equal("0", Row(list, "state.total").SubItems[3].Text);

        // refreshed after a stop like any other row
        string total = (Convert.ToInt64(Label("state"), 16) + 4).ToString("X8");
        // Four bytes 00 00 00 07 at the member's address make the big-endian value 7.
        DBMparentForm.SetTransmitRequest(DBMparentForm.MakeTransHead("mw", total, 4, 6, 4).Concat(new byte[] { 0, 0, 0, 7 }).ToArray());
        Assert.True(SerialTests.Until(() => Memory(total, 4)[3] == 7));
        DBMparentForm.bWatchRefreshReq = true;
        Assert.True(SerialTests.Until(() => !DBMparentForm.bWatchRefreshReq));
        // The decimal radix chosen before the refresh still applies, so the value shows as "7".
        Assert.Equal("7", Row(list, "state.total").SubItems[3].Text);
    }

    [Fact]
    public void CheckWhileTargetRuns_IsRevertedOnce()
    {
        var form = OpenWatch();
        var list = Add(form, "speed");
        DBMparentForm.bTargetRunStatus = true;
        Row(list, "speed").Checked = true;
        // The check is undone at once while the target runs, and nothing is added to the trace
        // list, so no trace frame is sent.
        Assert.False(Row(list, "speed").Checked);
        Assert.Empty(Field<ArrayList>(form, "WatchTraceLabelArray"));
    }

    // Frames the forms queue, kept from the serial line.
    byte[][] Queued()
    {
        // Stopping the timer keeps queued frames from reaching the serial line, so they can be
        // read from the queue.
        Field<Timer>(main, "serialTimer").Stop();
        byte[][] frames = DBMparentForm.TransmitQueue.ToArray();
        // Cleared so the next call returns only frames queued since this one.
        DBMparentForm.TransmitQueue.Clear();
        return frames;
    }

    [Fact]
    public void WatchBreakRestore_SendsTheSavedOperator()
    {
        Queued();
        // The second line of the symbol's detail file is used as the head of the saved watch-break
        // record.
        string speed = File.ReadAllLines(dir + "__Debug_/speed.detail")[1];
        DBMparentForm.WatchBreakArryTemp.Add(speed + ",4,100,1,1");          // speed > 100, enabled, decimal
        var form = new WatchBreakForm();
        form.Show();
        // each send waits until the main window's receiver clears WatchBreakRecStat
        Assert.True(SerialTests.Until(() => { DBMparentForm.WatchBreakRecStat = false; return DBMparentForm.WatchBreakArryTemp.Count == 0 && Field<int>(form, "JobNo") == -1; }));
        byte[] frame = Queued()[0];
        Assert.Equal("wb", System.Text.Encoding.ASCII.GetString(frame, 0, 2));
        // Bytes 18 to 20 of the frame carry the set flag, the operator index and the enabled flag.
        Assert.Equal(new byte[] { 1, 4, 1 }, frame.Skip(18).Take(3).ToArray());   // set, >, enabled
        Assert.Equal("speed > 100", Field<CheckedListBox>(form, "登録変数checkedListBox").Items[0]);
        form.Close();
    }

    // 編集 of a struct's first member (offset 0, the struct's own address): the member shows the
    // new value and the struct's other members keep theirs.
    [Fact]
    public void EditFirstMember_MemberChanges_OthersKeepValues()
    {
        var form = OpenWatch();
        var list = Add(form, "state");
        Expand(form, list, "state");
        Focus(list, "state.mode");
        Edit(form, "0xC8");
        Assert.True(SerialTests.Until(() => Memory(Label("state"), 1)[0] == 0xC8));
        // Skip(1) passes over the struct's own row; level and total remain zero.
        Assert.Equal(new[] { "state.mode|0xC8", "state.level|0x0000", "state.total|0x00000000" },
            list.Items.Cast<ListViewItem>().Skip(1).Select(i => i.SubItems[2].Text + "|" + i.SubItems[3].Text));
    }

    // A traced member, of a row above another, keeps its mark through a break stop's refresh; the
    // next click turns it off.
    [Fact]
    public void TracedMember_KeepsMarkAfterRefresh()
    {
        var form = OpenWatch();
        var list = Add(form, "state");
        Expand(form, list, "state");
        Row(list, "state.level").Checked = true;
        Assert.True(SerialTests.Until(() => BoardLog().Contains("board: tw/30")));
        // The new row goes below the traced member's struct, which is the case this test covers.
        Add(form, "speed");
        DBMparentForm.bWatchRefreshReq = true;
        Assert.True(SerialTests.Until(() => !DBMparentForm.bWatchRefreshReq));
        // The member's mark survives the refresh, and the other row is not marked.
        Assert.True(Row(list, "state.level").Checked);
        Assert.False(Row(list, "speed").Checked);
        Row(list, "state.level").Checked = false;
        // A single uncheck after the refresh empties the trace list.
        Assert.Empty(Field<ArrayList>(form, "WatchTraceLabelArray"));
    }

    // Reopened with a saved last row the program no longer has: the restore ends (with or
    // without a row before it).
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Reopen_LastSavedRowGone_RestoreEnds(bool keepSpeed)
    {
        var errors = new List<string>();
        // Exceptions raised on the UI thread are collected rather than shown, so the test can
        // check none happened.
        System.Threading.ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception.ToString());
        Application.ThreadException += onError;
        try
        {
            var form = OpenWatch();
            Add(form, "speed");
            // Closing saves the rows into viewLabelArray, which the next open restores from.
            Click(form, "ClosetoolStripButton_Click");
            string saved = DBMparentForm.viewLabelArray[0].ToString();
            if (!keepSpeed) DBMparentForm.viewLabelArray.Clear();
            // Copies the saved record with the name replaced by one the program lacks, and adds it
            // as the last saved row.
            DBMparentForm.viewLabelArray.Add(saved.Replace("speed", "gone"));
            form = OpenWatch();
            var list = Field<ListView>(form, "listViewWatch");
            // An enabled list means the restore finished instead of stopping partway.
            Assert.True(list.Enabled);
            Assert.Equal(keepSpeed ? new[] { "speed" } : new string[0], list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
        }
        finally { Application.ThreadException -= onError; }
        Assert.Empty(errors);
    }

    // A refresh after the waiting ticks an earlier one spent still waits for its reply.
    [Fact]
    public void Refresh_AfterSpentWaitingTicks_StillWaitsForReply()
    {
        var form = OpenWatch();
        var list = Add(form, "speed");
        Field<Timer>(main, "serialTimer").Stop();                              // the reply does not reach the form yet
        form.GetType().GetField("iTimeOutCount", Any).SetValue(form, 200);    // what earlier refreshes leave behind
        DBMparentForm.bWatchRefreshReq = true;
        // The form reaches JobNo 7 after the refresh request, and the test holds it there while
        // the reply is blocked.
        Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == 7));
        var watch = Stopwatch.StartNew();
        // Pumps messages for a second with no reply; JobNo still being 7 afterwards shows the
        // spent count did not end the wait.
        while (watch.ElapsedMilliseconds < 1000) { Application.DoEvents(); Thread.Sleep(10); }
        Assert.Equal(7, Field<int>(form, "JobNo"));
        Field<Timer>(main, "serialTimer").Start();
        Assert.True(SerialTests.Until(() => !DBMparentForm.bWatchRefreshReq));
        // Once the timer runs again, the reply arrives and the row shows the board's zero.
        Assert.Equal("0x00000000", Row(list, "speed").SubItems[3].Text);
    }

    // A timed-out refresh leaves nothing queued, and the next refresh queues each row once.
    [Fact]
    public void RefreshTimeout_DropsQueuedRows_NextRefreshQueuesEachRowOnce()
    {
        var form = OpenWatch();
        Add(form, "speed");
        Add(form, "state");
        Field<Timer>(main, "serialTimer").Stop();                              // no reply
        DBMparentForm.bWatchRefreshReq = true;
        Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == 7));
        form.GetType().GetField("iTimeOutCount", Any).SetValue(form, 200);    // stands in for the 20 s wait
        Assert.True(SerialTests.Until(() => !DBMparentForm.bWatchRefreshReq));
        // After the timeout no rows are left pending.
        Assert.Empty(Field<ArrayList>(form, "Temp_viewLabelArray"));
        DBMparentForm.bWatchRefreshReq = true;
        Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == 7));
        // Two rows yield two queued entries, not ones left over from the timed-out refresh.
        Assert.Equal(2, Field<ArrayList>(form, "Temp_viewLabelArray").Count);
    }

    // A dropped plain variable (detail count 2) is a top-level row, as if its name were typed;
    // delete (context menu or Delete key) with no focused row does nothing.
    [Fact]
    public void DroppedVariable_IsTopLevelRow_DeleteWithoutFocusDoesNothing()
    {
        var form = OpenWatch();
        var list = Field<ListView>(form, "listViewWatch");
        // With no rows and no focused row, delete from the menu throws nothing.
        Assert.Null(Record.Exception(() => Click(form, "deleteToolStripMenuItem_Click")));
        // The same holds for the Delete key handler.
        Assert.Null(Record.Exception(() => Call(form, "listViewWatch_KeyUp", list, new KeyEventArgs(Keys.Delete))));
        var data = new DataObject(DataFormats.Text, "speed");
        Call(form, "listViewWatch_DragDrop", list, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        Assert.True(SerialTests.Until(() => list.Items.Count == 1 && Field<int>(form, "JobNo") == -1));
        Assert.Equal("0x00000000", Row(list, "speed").SubItems[3].Text);
        // Field 7 of the record is empty for a top-level row, the same as for a typed name.
        Assert.Equal("", DBMparentForm.viewLabelArray[0].ToString().Split(',')[7]);
    }
}
