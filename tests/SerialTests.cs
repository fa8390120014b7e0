using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor: the main window's serial layer, download and run/stop against the stand-in
// board (stubs/board/board.py) over a socat pty pair, on the sample program stubs/dmsample.
public class SerialTests : IDisposable
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
    readonly string dir = Path.Combine(Path.GetTempPath(), "dmserial" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly List<Process> started = new List<Process>();
    DBMparentForm form;

    public SerialTests()
    {
        MakeSampleProject(dir);
    }

    // The sample project stubs/dmsample, its paths moved to the folder; the source view tests use it too.
    internal static void MakeSampleProject(string dir)
    {
        Directory.CreateDirectory(Path.Combine(dir, "__Debug_"));
        foreach (var name in new[] { "main.c", "main.mot", "__Debug_/__usertext_.a2l" })
            File.WriteAllText(Path.Combine(dir, name), File.ReadAllText(Path.Combine(Root, "stubs/dmsample", name)).Replace("/tmp/dbm/dmsample/", dir + "/"));
        File.WriteAllText(Path.Combine(dir, "__Debug_", "__Serial_.debug"), dir + "/prog\n38400\n8\n1\nNone\n");
        File.WriteAllText(Path.Combine(dir, "main.proj"), "Debug Monitor\n" + dir + "/\nmain.abs\nH8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat\n");
    }

    public void Dispose()
    {
        if (form != null) { form.Close(); form.Dispose(); }
        foreach (var p in started) { try { p.Kill(); p.WaitForExit(); } catch { } }
        DBMparentForm.NewProjectClear();
        DBMparentForm.stDataEndianType = "";
        DBMparentForm.stContinuAddress = "";
        DBMparentForm.iReceiveCommandNo = -1;
        DBMparentForm.bFormClosedRequestFlag = false;
        try { Directory.Delete(dir, true); } catch { }
    }

    Process Start(string file, string args)
    {
        var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true });
        started.Add(p);
        return p;
    }

    // A socat pty pair (folder/prog for the program, folder/board) and the stand-in board on it, its
    // memory dumped to folder/memory.txt and its log in folder/board.log; the other board tests use it
    // too (002's line without ignoreeof, as its start script).
    internal static void StartBoard(List<Process> started, string folder, string options, string line = "ignoreeof,")
    {
        started.Add(Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0," + line + "link=" + folder + "/prog pty,raw,echo=0,link=" + folder + "/board") { UseShellExecute = false }));
        for (int i = 0; i < 50 && !File.Exists(folder + "/board"); i++) Thread.Sleep(100);
        started.Add(Process.Start(new ProcessStartInfo("bash", "-c \"exec python3 " + Root + "/stubs/board/board.py --port " + folder + "/board --dump " + folder + "/memory.txt " + options + " 2>" + folder + "/board.log\"") { UseShellExecute = false }));
        for (int i = 0; i < 50 && !File.Exists(folder + "/memory.txt"); i++) Thread.Sleep(100);
    }

    // The main window with the sample project open (H8/3048, big-endian).
    void OpenMainWindow(string endian = "BIG")
    {
        // Break, cursor, queue and mailbox start as in a new process (earlier tests share the statics).
        DBMparentForm.iBreakSourceLine = -1;
        DBMparentForm.bCursorMoveStatus = false;
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.ClearReceiveCommand();
        form = new DBMparentForm();
        form.Show();
        Application.DoEvents();
        DBMparentForm.ReadProjectFile(dir + "/main.proj");
        DBMparentForm.stDataEndianType = endian;
    }

    static void Invoke(object target, string handler)
    {
        target.GetType().GetMethod(handler, Any).Invoke(target, new object[] { null, EventArgs.Empty });
    }

    // Lets the window's timers run until the condition holds (30 s at most); the other 003 tests use it too.
    internal static bool Until(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 30000)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return condition();
    }

    // The logging window's text; the other 003 tests read it with this too.
    internal static string Log()
    {
        var log = Application.OpenForms["LoggingForm"];
        return ((TextBox)log.GetType().GetField("textBoxExeLog", Any).GetValue(log)).Text;
    }

    // The board's memory from its dump folder/memory.txt; the other board tests read it with this too.
    internal static Dictionary<long, byte> Memory(string folder)
    {
        var memory = new Dictionary<long, byte>();
        foreach (var line in File.ReadAllLines(folder + "/memory.txt"))
        {
            var parts = line.Split(':');
            long address = Convert.ToInt64(parts[0], 16);
            foreach (var b in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                memory[address++] = Convert.ToByte(b, 16);
        }
        return memory;
    }

    // ---- jobs ----

    [Fact]
    public void Download_BoardHoldsProgramBytes_LogShowsEnd()
    {
        StartBoard(started, dir, "--endian big");
        OpenMainWindow();
        Invoke(form, "menuItemDownload_Click");
        Assert.True(Until(() => DBMparentForm.iDownloadStat >= 2));
        Assert.Equal(2, DBMparentForm.iDownloadStat);
        Assert.Contains("ダウンロード終了", Log());
        var memory = Memory(dir);
        // main.mot: 0x1000-0x1067, "01 00 6D F6 ..." ... "54 70"
        Assert.Equal(0x68, memory.Count);
        Assert.Equal(new byte[] { 0x01, 0x00, 0x6D, 0xF6 }, Enumerable.Range(0x1000, 4).Select(a => memory[a]).ToArray());
        Assert.Equal(new byte[] { 0x54, 0x70 }, Enumerable.Range(0x1066, 2).Select(a => memory[a]).ToArray());
        Assert.Equal("1026", DBMparentForm.stContinuAddress);
    }

    // A breakpoint set on line 13 in the source view; run stops there: ⇒ on the line, registers in the log.
    [Fact]
    public void Run_StopsAtBreakpoint_CursorOnLine_RegistersInLog()
    {
        StartBoard(started, dir, "--endian big");
        OpenMainWindow();
        DBMparentForm.stContinuAddress = "1026";
        DBMparentForm.GetTextA2L();     // as 情報収集 does after a build
        using (new Dialogs(dir + "/main.c"))
        {
            Invoke(form, "menuItemSourceList_Click");
        }
        var source = form.MdiChildren.OfType<SourceListForm>().Single();
        var list = source.SourceListBox;
        list.SelectedIndex = 12;
        Invoke(source, "設定解除ToolStripMenuItem_Click");
        Assert.StartsWith("　●", list.Items[12].ToString());
        Invoke(form, "menuItemRun_Click");
        Assert.True(DBMparentForm.bTargetRunStatus);
        Assert.True(Until(() => list.Items[12].ToString().StartsWith("⇒")), list.Items[12].ToString());
        Assert.False(DBMparentForm.bTargetRunStatus);
        Assert.Contains("PC=00001040", Log());
        Assert.Contains("main.c 13", Log());
    }

    // With no breakpoint ahead the board keeps running until 停止.
    [Fact]
    public void Stop_WhileRunning_ReportsStopAddress()
    {
        StartBoard(started, dir, "--endian big");
        OpenMainWindow();
        DBMparentForm.stContinuAddress = "1026";
        Invoke(form, "menuItemRun_Click");
        Until(() => DBMparentForm.TransmitQueue.Count == 0);
        Thread.Sleep(300);
        Application.DoEvents();
        Assert.True(DBMparentForm.bTargetRunStatus);
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemStop_Click");
            Assert.True(Until(() => !DBMparentForm.bTargetRunStatus), File.ReadAllText(dir + "/board.log"));
            Assert.Empty(dialogs.Messages);
        }
        Assert.Contains("停止 PC=00001026", Log());
    }

    // The line is there but nothing answers: 停止 gives up with the program's message.
    [Fact]
    public void Stop_WithoutAnswer_ShowsMessage()
    {
        Start("socat", "pty,raw,echo=0,ignoreeof,link=" + dir + "/prog pty,raw,echo=0,link=" + dir + "/board");
        for (int i = 0; i < 50 && !File.Exists(dir + "/board"); i++) Thread.Sleep(100);
        OpenMainWindow();
        Invoke(form, "menuItemRun_Click");
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemStop_Click");
            Assert.True(Until(() => dialogs.Messages.Count != 0));
            Assert.Equal(new[] { "ターゲットからの応答が有りません。" }, dialogs.Messages);
        }
        Assert.False(DBMparentForm.bTargetRunStatus);
    }

    [Fact]
    public void Run_WithoutBoard_ShowsMessage()
    {
        OpenMainWindow();
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemRun_Click");
            Assert.True(Until(() => dialogs.Messages.Count != 0));
            Assert.Equal(new[] { "シリアルポートが使用出来ません。" }, dialogs.Messages);
        }
        Assert.False(DBMparentForm.bTargetRunStatus);
    }

    // ---- frame rules ----

    // Replies come back in order; the second waits in the mailbox until the first is taken; the
    // address and data length are stored in host order whatever the target order.
    [Theory]
    [InlineData("big", "BIG")]
    [InlineData("little", "LITTLE")]
    public void Replies_InOrder_OnePerMailbox_HostOrder(string board, string endian)
    {
        StartBoard(started, dir, "--endian " + board);
        OpenMainWindow(endian);
        byte[] write = DBMparentForm.MakeTransHead("mw", "2000", 0, 0, 3);
        DBMparentForm.bmemoryWriteFlag = true;
        DBMparentForm.SetTransmitRequest(write.Concat(new byte[] { 0xDE, 0xAD, 0xBE }).ToArray());
        DBMparentForm.SetTransmitRequest(DBMparentForm.MakeTransHead("mr", "2000", 3, 0, 0));
        Assert.True(Until(() => DBMparentForm.iReceiveCommandNo == 6));
        Assert.False(DBMparentForm.bmemoryWriteFlag);
        Thread.Sleep(200);
        Application.DoEvents();
        Assert.Equal(6, DBMparentForm.GetReceiveCommand());
        DBMparentForm.ClearReceiveCommand();
        Assert.True(Until(() => DBMparentForm.iReceiveCommandNo == 5));
        var reply = DBMparentForm.GetReceiveStrctData();
        Assert.Equal(0x2000UL, BitConverter.ToUInt64(reply.btAddress, 0));
        Assert.Equal(3, BitConverter.ToUInt16(reply.btDataLength, 0));
        Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE }, reply.btVariableData);
    }

}
