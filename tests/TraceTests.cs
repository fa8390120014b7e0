using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor, trace: a template project (H8/3048, in a folder with capitals) built and
// collected as InfoTests does, the trace section set in main.c with the trace section window, an
// interpreter-mode run stepped on the stand-in board (stubs/board/board.py) over a socat pty pair,
// then the trace view and the coverage of main.c read the trace records the main window wrote.
public class TraceTests : IDisposable
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string dir = Path.Combine(Path.GetTempPath(), "H8Trace" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
    readonly List<Process> started = new List<Process>();
    readonly ArrayList toolInfo = DBMparentForm.stToolInfoArry, registers = DBMparentForm.RegisterNmaeArray;
    readonly string appDir = DBMparentForm.stDBCurrentDirectory;
    readonly DBMparentForm form = new DBMparentForm();

    public TraceTests()
    {
        BuildTests.MakeTemplateProject(dir);
        File.WriteAllText(dir + "__Debug_/__Serial_.debug", dir + "prog\n38400\n8\n1\nNone\n");
        File.WriteAllText(dir + "Project1.proj", "Debug Monitor\n" + dir + "\nProject1.exe\n"
            + "H8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat,H8SFR.dat\n");
        // Statics as in a new process (earlier tests share them).
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.ClearReceiveCommand();
        DBMparentForm.byTargetRunMode = 0;
        DBMparentForm.bSourceCodeTyep = true;
        DBMparentForm.stContinuAddress = "";
        ReleaseSection();
        form.Show();
        Application.DoEvents();
        DBMparentForm.stDBCurrentDirectory = Application.StartupPath + "/";
        DBMparentForm.ReadProjectFile(dir + "Project1.proj");
        BuildTests.UseTools(dir);
        DBMparentForm.RecordSourceDateArray = new ArrayList();
        BuildTests.BuildAndCollect(form);
        Assert.NotEmpty(DBMparentForm.BinSearchMnemoAddress);
    }

    public void Dispose()
    {
        form.Close();
        form.Dispose();
        foreach (var p in started) { try { p.Kill(); p.WaitForExit(); } catch { } }
        ReleaseSection();
        DBMparentForm.NewProjectClear();
        DBMparentForm.stToolInfoArry = toolInfo;
        DBMparentForm.RegisterNmaeArray = registers;
        DBMparentForm.stDBCurrentDirectory = appDir;
        DBMparentForm.stDataEndianType = DBMparentForm.stContinuAddress = "";
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.iReceiveCommandNo = -1;
        DBMparentForm.bTargetRunStatus = DBMparentForm.bFormClosedRequestFlag = false;
        DBMparentForm.BinSearchMnemoAddress = new ulong[0];
        try { Directory.Delete(dir, true); } catch { }
    }

    static void ReleaseSection()
    {
        DBMparentForm.iTraceOnOffStatus = 0;
        DBMparentForm.iTraceONInfo = DBMparentForm.iTraceOFFInfo = -1;
        DBMparentForm.TraceOnOffInfo = new[] { -1, -1 };
        DBMparentForm.OnOffModule = new[] { "ON", "OFF" };
    }

    static void Invoke(object target, string handler)
    {
        target.GetType().GetMethod(handler, Any).Invoke(target, new object[] { target, EventArgs.Empty });
    }

    static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Any).GetValue(target);
    }

    // Address of main.c's line (the C line record of the line table).
    static ulong LineAddress(int line)
    {
        return Convert.ToUInt64(DBMparentForm.strctTextA2L.First(t => t.stSourceType == "c" && t.stModule.EndsWith("main\\main.c") && t.iLineNo == line).stAddrerss, 16);
    }

    // The trace section window: main.c opened with its own menu, ON on line `on`, OFF on line `off`
    // (a row selected, then the ON/OFF buttons), then 登録 (or 解除).
    void SetSection(int on, int off, string button = "toolStripButtonRec_Click")
    {
        var section = new TraceSectionForm();
        section.Show();
        using (new Dialogs(dir + "main/main.c"))
        {
            Invoke(section, "ソース開くOToolStripMenuItem_Click");
        }
        var list = Field<ListView>(section, "listViewSource");
        list.Items[on - 1].Selected = true;
        Invoke(section, "toolStripButtonON_Click");
        list.Items[on - 1].Selected = false;
        list.Items[off - 1].Selected = true;
        Invoke(section, "toolStripButtonOFF_Click");
        Invoke(section, button);
        section.Dispose();
    }

    // counter = 0x12345678 on the board, traced (tw) as the watch window sends it; then 実行 in the
    // interpreter mode from the program's first instruction until the run ends.
    void TracedRun()
    {
        SerialTests.StartBoard(started, dir.TrimEnd('/'), "");
        var counter = DBMparentForm.strctLabelA2L.Single(l => l.stLabel == "_counter");
        byte[] head = DBMparentForm.MakeTransHead("mw", counter.stAddrerss, 4, 0, 4);
        DBMparentForm.SetTransmitRequest(head.Concat(new byte[] { 0x12, 0x34, 0x56, 0x78 }).ToArray());
        head = DBMparentForm.MakeTransHead("tw", counter.stAddrerss, 4, 0, 1);
        DBMparentForm.SetTransmitRequest(head.Concat(new byte[] { 1 }).ToArray());
        Assert.True(SerialTests.Until(() => DBMparentForm.TransmitQueue.Count == 0 && DBMparentForm.iReceiveCommandNo == 30));
        DBMparentForm.ClearReceiveCommand();
        DBMparentForm.stContinuAddress = DBMparentForm.BinSearchMnemoAddress[0].ToString("X");
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemRun_Click");
            Assert.True(DBMparentForm.bTargetRunStatus);
            Assert.True(SerialTests.Until(() => !DBMparentForm.bTargetRunStatus), File.ReadAllText(dir + "board.log"));
            Assert.Empty(dialogs.Messages);
        }
    }

    // ---- jobs ----

    // ON/OFF set in main.c and registered; the run writes one record per step from ON to OFF:
    // address = PC, the 37-byte register image (PC in it), the traced address and value, 4 unused bytes.
    [Fact]
    public void TracedRun_WritesOneRecordPerStepFromOnToOff()
    {
        SetSection(17, 18);
        Assert.Equal(2, DBMparentForm.iTraceOnOffStatus);
        TracedRun();
        ulong on = LineAddress(17), off = LineAddress(18);
        ulong counter = Convert.ToUInt64(DBMparentForm.strctLabelA2L.Single(l => l.stLabel == "_counter").stAddrerss, 16);
        byte[] trace = File.ReadAllBytes(dir + "__Debug_/__Traceview_.info");
        var steps = DBMparentForm.BinSearchMnemoAddress.Where(a => a >= on && a <= off).ToArray();
        Assert.True(steps.Length > 2);
        Assert.Equal(steps.Length * (18 + 49), trace.Length);
        for (int i = 0; i < steps.Length; i++)
        {
            byte[] record = trace.Skip(i * 67).Take(67).ToArray();
            Assert.Equal("ss", System.Text.Encoding.ASCII.GetString(record, 0, 2));
            Assert.Equal(steps[i], Big(record, 4, 8));
            Assert.Equal(49UL, Big(record, 16, 2));
            Assert.Equal(steps[i], Big(record, 18 + 32, 4));
            Assert.Equal(counter, Big(record, 18 + 37, 4));
            Assert.Equal(0x12345678UL, Big(record, 18 + 41, 4));
        }
    }

    static ulong Big(byte[] data, int start, int length)
    {
        return data.Skip(start).Take(length).Aggregate(0UL, (v, b) => (v << 8) | b);
    }

    // The trace view lists each step that starts a line with the line and the traced value; the
    // mixed listing adds each record's own registers; the radix changes the value; 保存 writes it.
    [Fact]
    public void TraceView_ListsSteps_Registers_Radix_SavesTrace()
    {
        SetSection(17, 18);
        TracedRun();
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemTraceView_Click");
            Application.DoEvents();
            Assert.Empty(dialogs.Messages);
        }
        var view = form.MdiChildren.OfType<TraceViewForm>().Single();
        var list = Field<ListView>(view, "listViewTrace");
        string[] rows = list.Items.Cast<ListViewItem>().Select(r => r.SubItems[0].Text + "|" + r.SubItems[1].Text + "|" + r.SubItems[2].Text.Trim()).ToArray();
        Assert.Equal("count_up|17", rows[0].Substring(0, rows[0].LastIndexOf('|')));
        Assert.Contains(rows, r => r.StartsWith("count_up|18|") && r.Contains("P5DR"));
        Assert.Contains(" |" + " |" + "counter = 0x12345678", rows);

        Invoke(view, "toolStripMenuItem10進_Click");
        Assert.Contains(list.Items.Cast<ListViewItem>(), r => r.SubItems[2].Text.Trim() == "counter = 305419896");

        // mixed: each record shows its own registers
        Invoke(view, "表示形式toolStripTextBox_Click");
        Assert.Equal(Records().Select(a => "PC=" + a.ToString("X8")), RegisterRows(list));

        using (new Dialogs(dir + "t.trace"))
        {
            Invoke(view, "保存ToolStripMenuItem_Click");
        }
        string[] saved = File.ReadAllLines(dir + "t.trace", System.Text.Encoding.Default);
        Assert.Equal("#\tFunction\t\tLine\t\tTrace History", saved[1]);
        Assert.Equal(list.Items.Count + 3, saved.Length);
    }

    IEnumerable<ulong> Records()
    {
        byte[] trace = File.ReadAllBytes(dir + "__Debug_/__Traceview_.info");
        return Enumerable.Range(0, trace.Length / 67).Select(i => Big(trace, i * 67 + 4, 8));
    }

    static IEnumerable<string> RegisterRows(ListView list)
    {
        return list.Items.Cast<ListViewItem>().Select(r => r.SubItems[2].Text).Where(t => t.Contains("PC=")).Select(t => t.Substring(t.IndexOf("PC="), 11));
    }

    // A record whose address is on no line of the line table lists nothing, registers included.
    [Fact]
    public void TraceView_RecordOffTheLineTable_ListsNothing()
    {
        SetSection(17, 18);
        TracedRun();
        var records = Records().ToArray();
        byte[] trace = File.ReadAllBytes(dir + "__Debug_/__Traceview_.info");
        byte[] stray = trace.Take(67).ToArray();
        new byte[] { 0, 0, 0, 0, 0xFF, 0xFF, 0xFF, 0xF0 }.CopyTo(stray, 4);
        File.WriteAllBytes(dir + "__Debug_/__Traceview_.info", trace.Take(67).Concat(stray).Concat(trace.Skip(67)).ToArray());
        Invoke(form, "menuItemTraceView_Click");
        var view = form.MdiChildren.OfType<TraceViewForm>().Single();
        Invoke(view, "表示形式toolStripTextBox_Click");
        Assert.Equal(records.Select(a => "PC=" + a.ToString("X8")), RegisterRows(Field<ListView>(view, "listViewTrace")));
    }

    // Coverage of main.c: the lines the trace passed are highlighted (in line order, whatever their
    // address order), the others not; 保存 writes them with "*".
    [Fact]
    public void Coverage_HighlightsPassedLines_SavesCove()
    {
        int last = DBMparentForm.strctTextA2L.Where(t => t.stSourceType == "c" && t.stModule.EndsWith("main\\main.c")).Max(t => t.iLineNo);
        SetSection(17, last);
        TracedRun();
        ulong on = LineAddress(17), off = LineAddress(last);
        var passed = DBMparentForm.strctTextA2L.Where(t => t.stSourceType == "c" && t.stModule.EndsWith("main\\main.c"))
            .Where(t => Convert.ToUInt64(t.stAddrerss, 16) >= on && Convert.ToUInt64(t.stAddrerss, 16) <= off)
            .Select(t => t.iLineNo).Distinct().OrderBy(l => l).ToArray();
        Invoke(form, "menuItemCoverage_Click");
        var coverage = form.MdiChildren.OfType<CoverageForm>().Single();
        var list = Field<ListView>(coverage, "listViewCoverage");
        using (var dialogs = new Dialogs(dir + "main/main.c"))
        {
            Invoke(coverage, "開くToolStripMenuItem_Click");
            Assert.True(SerialTests.Until(() => list.Items.Count == File.ReadAllLines(dir + "main/main.c").Length || dialogs.Messages.Count != 0));
            Assert.Empty(dialogs.Messages);
        }
        var through = (Color)typeof(CoverageForm).GetField("throughFontBackColor", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var marked = list.Items.Cast<ListViewItem>().Where(r => r.SubItems[1].BackColor == through).Select(r => int.Parse(r.Text)).ToArray();
        Assert.Equal(passed, marked);

        using (new Dialogs(dir + "main.cove"))
        {
            Invoke(coverage, "保存ToolStripMenuItem_Click");
        }
        string[] cove = File.ReadAllLines(dir + "main.cove", System.Text.Encoding.Default);
        Assert.Equal(passed, Enumerable.Range(1, cove.Length).Where(l => cove[l - 1].StartsWith("*\t")).ToArray());
    }

    // Before any traced run the coverage window says so itself and closes.
    [Fact]
    public void Coverage_NoTraceYet_ShowsItsMessage()
    {
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemCoverage_Click");
            Assert.True(SerialTests.Until(() => dialogs.Messages.Count != 0));
            Assert.Equal(new[] { "トレースデータが有りません。" }, dialogs.Messages);
        }
    }

    // ---- rules ----

    // After a file was shown, a cancelled 開く leaves nothing to redisplay: 再表示 does nothing
    // instead of failing on the empty name.
    [Fact]
    public void Coverage_OpenCancelled_RedisplayDoesNothing()
    {
        SetSection(17, 18);
        TracedRun();
        Invoke(form, "menuItemCoverage_Click");
        var coverage = form.MdiChildren.OfType<CoverageForm>().Single();
        var list = Field<ListView>(coverage, "listViewCoverage");
        using (new Dialogs(dir + "main/main.c"))
        {
            Invoke(coverage, "開くToolStripMenuItem_Click");
            Assert.True(SerialTests.Until(() => list.Items.Count != 0));
        }
        using (new Dialogs())
        {
            Invoke(coverage, "開くToolStripMenuItem_Click");
        }
        Invoke(coverage, "再表示VToolStripMenuItem_Click");
        coverage.GetType().GetMethod("timerCoverage_Tick", Any).Invoke(coverage, new object[] { null, EventArgs.Empty });
        Assert.NotEmpty(list.Items);
    }

    // 解除 releases the working points too: the window opens next time with none.
    [Fact]
    public void TraceSection_Release_NextOpenShowsNoPoints()
    {
        SetSection(17, 18, "toolStripButtonDel_Click");
        Assert.Equal(0, DBMparentForm.iTraceOnOffStatus);
        var section = new TraceSectionForm();
        section.Show();
        Assert.Equal("", Field<ToolStripTextBox>(section, "toolStripTextBoxOnAddress").Text);
        Assert.Equal("", Field<ToolStripTextBox>(section, "toolStripTextBoxOffAddress").Text);
        Assert.Empty(Field<ListView>(section, "listViewSource").Items);
        section.Dispose();
    }

    // A run stopped at a breakpoint inside the section, then a new download and a run from the
    // program's start (outside the section): the file holds only the new run's steps from ON to OFF.
    [Fact]
    public void RunFromOutsideAfterStopInside_StartsNewTraceFile()
    {
        SetSection(17, 18);
        ulong on = LineAddress(17), off = LineAddress(18);
        var steps = DBMparentForm.BinSearchMnemoAddress.Where(a => a >= on && a <= off).ToArray();
        DBMparentForm.strctPorgBreak[0] = new DBMparentForm.BreakStrct { stAddrerss = steps[1].ToString("x8"), bStat = true };
        TracedRun();
        DBMparentForm.strctPorgBreak = new DBMparentForm.BreakStrct[64];
        // a new download (it reads the template's linker script, which refers to ORIGIN(userstack))
        Invoke(form, "menuItemDownload_Click");
        Assert.True(SerialTests.Until(() => DBMparentForm.iDownloadStat == 2));
        Assert.Contains("ダウンロード終了", SerialTests.Log());
        DBMparentForm.stContinuAddress = DBMparentForm.BinSearchMnemoAddress[0].ToString("X");
        Invoke(form, "menuItemRun_Click");
        Assert.True(SerialTests.Until(() => !DBMparentForm.bTargetRunStatus));
        Assert.Equal(steps, Records());
    }
}
