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

// 003 DebugMonitor: the source view's breakpoints, the breakpoint list (with its property dialog)
// and the source file list, against the stand-in board (its log shows the breakpoint table after
// each br/bs/bd/bc), on the sample program stubs/dmsample or a built template project.
public class SourceTests : IDisposable
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string dir = Path.Combine(Path.GetTempPath(), "dmsource" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly List<Process> started = new List<Process>();
    readonly System.Collections.ArrayList toolInfo = DBMparentForm.stToolInfoArry;
    DBMparentForm form;

    public SourceTests()
    {
        SerialTests.MakeSampleProject(dir);
        SerialTests.StartBoard(started, dir, "");
        // Break table, cursor, queue and mailbox start as in a new process (the statics are shared).
        DBMparentForm.iBreakSourceLine = -1;
        DBMparentForm.bCursorMoveStatus = false;
        DBMparentForm.breakListChangeStatusBALF = -1;
        DBMparentForm.iBreakListIndex = 0;
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.ClearReceiveCommand();
        form = new DBMparentForm();
        form.Show();
        Application.DoEvents();
        DBMparentForm.ReadProjectFile(dir + "/main.proj");
        DBMparentForm.GetTextA2L();
    }

    public void Dispose()
    {
        form.Close();
        form.Dispose();
        foreach (var p in started) { try { p.Kill(); p.WaitForExit(); } catch { } }
        DBMparentForm.NewProjectClear();
        DBMparentForm.stToolInfoArry = toolInfo;
        DBMparentForm.iReceiveCommandNo = -1;
        DBMparentForm.bFormClosedRequestFlag = false;
        DBMparentForm.ViewSourceArry.Clear();
        try { Directory.Delete(dir, true); } catch { }
    }

    static void Invoke(object target, string handler, EventArgs e = null)
    {
        target.GetType().GetMethod(handler, Any).Invoke(target, new object[] { null, e ?? EventArgs.Empty });
    }

    // The board's table after its last break command ("1040:on/0/0 ..."), once it reads `expected`.
    string BoardBreaks(string expected)
    {
        Func<string> last = () => File.ReadAllLines(dir + "/board.log").Where(l => l.StartsWith("board: breaks")).Select(l => l.Substring(13).Trim()).LastOrDefault();
        SerialTests.Until(() => last() == expected);
        return last();
    }

    SourceListForm OpenSource(string file)
    {
        using (new Dialogs(file))
        {
            Invoke(form, "menuItemSourceList_Click");
        }
        return form.MdiChildren.OfType<SourceListForm>().LastOrDefault();
    }

    // Selects the 1-based line and runs the view's ブレーク menu entry (設定・解除 or 有効・無効).
    static string Break(SourceListForm view, int line, string menu)
    {
        view.SourceListBox.SelectedIndex = line - 1;
        Invoke(view, menu);
        return view.SourceListBox.Items[line - 1].ToString().Substring(0, 2);
    }

    const string SetClear = "設定解除ToolStripMenuItem_Click", Toggle = "有効無効ToolStripMenuItem_Click";

    // ---- jobs ----

    [Fact]
    public void SourceView_SetDisableClear_BoardTableFollows()
    {
        var view = OpenSource(dir + "/main.c");
        Assert.Equal("　●", Break(view, 13, SetClear));
        Assert.Equal("1040:on/0/0", BoardBreaks("1040:on/0/0"));
        Assert.Equal("　○", Break(view, 13, Toggle));
        Assert.Equal("1040:off/0/0", BoardBreaks("1040:off/0/0"));
        Assert.Equal("　　", Break(view, 13, SetClear));
        Assert.Equal("", BoardBreaks(""));
        Assert.Equal(0, DBMparentForm.iBreakPointCount);
    }

    // A template project built and collected: a C line's breakpoint is the first instruction after
    // the line's nop; the listing (opened through the dialog) takes breakpoints on its own rows.
    [Fact]
    public void CSourceAndListing_OfBuiltProject_BreakAtLineStart()
    {
        string project = dir + "/p/";
        BuildTests.MakeTemplateProject(project);
        File.Copy(dir + "/__Debug_/__Serial_.debug", project + "__Debug_/__Serial_.debug");
        DBMparentForm.stTargetPath = project;
        DBMparentForm.stTargetFileName = "Project1.exe";
        DBMparentForm.stDebugPath = project + "__Debug_\\";
        DBMparentForm.stMpuTypeInfo = "H8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat,H8SFR.dat";
        DBMparentForm.stMpuModelType = "3048";
        BuildTests.UseTools(project);
        BuildTests.BuildAndCollect(form);
        // main.c line 17 "counter = ...": the listing row after ";# 17:" (the nop is above it)
        string[] listing = File.ReadAllLines(project + "main/main.lstobj");
        int comment = Array.FindIndex(listing, l => l.Contains(";# 17:"));
        Assert.EndsWith("\tnop", listing[comment - 1]);
        string address = listing[comment + 1].Substring(0, 8).ToLower();

        var c = OpenSource(project + "main/main.c");
        Assert.Equal("　●", Break(c, 17, SetClear));
        Assert.Equal(address, DBMparentForm.strctPorgBreak[0].stAddrerss);
        Assert.Equal(address.TrimStart('0').ToUpper() + ":on/0/0", BoardBreaks(address.TrimStart('0').ToUpper() + ":on/0/0"));

        // the listing's next row (the view skips the 2 header lines)
        var asm = OpenSource(project + "main/main.lstobj");
        Assert.Equal("　●", Break(asm, comment + 1, SetClear));
        Assert.Equal(listing[comment + 2].Substring(0, 8).ToLower(), DBMparentForm.strctPorgBreak[1].stAddrerss);
        Assert.Equal(2, DBMparentForm.iBreakPointCount);
    }

    // main.c with breakpoints on lines 6 and 13, and the breakpoint list opened from the menu.
    SourceListForm OpenListWithTwoBreaks(out BreakAddressListForm list, out ListView rows)
    {
        var view = OpenSource(dir + "/main.c");
        Break(view, 6, SetClear);
        Break(view, 13, SetClear);
        Invoke(form, "menuItemBreakList_Click");
        list = form.MdiChildren.OfType<BreakAddressListForm>().Single();
        rows = (ListView)list.GetType().GetField("breakAddresslistView", Any).GetValue(list);
        return view;
    }

    [Fact]
    public void BreakList_ToggleDeleteDeleteAll_PropertiesResent_ShowCode()
    {
        var view = OpenListWithTwoBreaks(out var list, out var rows);
        Assert.Equal(new[] { "0000100C", "00001040" }, rows.Items.Cast<ListViewItem>().Select(r => r.SubItems[1].Text));

        rows.Items[0].Focused = true;
        Invoke(list, "toolStripMenuItem有効_無効_Click");
        Assert.Equal("○", rows.Items[0].Text);
        Assert.Equal("100C:off/0/0 1040:on/0/0", BoardBreaks("100C:off/0/0 1040:on/0/0"));
        Assert.Equal("　○", view.SourceListBox.Items[5].ToString().Substring(0, 2));

        // properties: hit count 3, resent as bs
        rows.Items[1].Focused = true;
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<breakPropertyForm>().FirstOrDefault();
            if (dialog == null) return;
            ((NumericUpDown)dialog.GetType().GetField("hitCountNumericUpDown", Any).GetValue(dialog)).Value = 3;
            ((Button)dialog.GetType().GetField("okButton", Any).GetValue(dialog)).PerformClick();
        };
        timer.Start();
        Invoke(list, "toolStripMenuItemプロパティ設定_Click");
        timer.Dispose();
        Assert.Equal("100C:off/0/0 1040:on/3/0", BoardBreaks("100C:off/0/0 1040:on/3/0"));
        Assert.Equal("3で停止", rows.Items[1].SubItems[4].Text);

        // show code: the line of the row is selected in the source view
        view.SourceListBox.SelectedIndex = 0;
        rows.Items[1].Focused = true;
        Invoke(list, "コード表示ToolStripMenuItem_Click");
        Assert.Equal(12, view.SourceListBox.SelectedIndex);

        // delete the last row, then all
        using (var dialogs = new Dialogs { Answer = "Yes" })
        {
            rows.Items[1].Focused = true;
            Invoke(list, "toolStripMenuItem削除_Click");
            Assert.Equal("100C:off/0/0", BoardBreaks("100C:off/0/0"));
            Assert.Equal("　　", view.SourceListBox.Items[12].ToString().Substring(0, 2));
            Invoke(list, "toolStripMenuItem全削除_Click");
            Assert.Equal("", BoardBreaks(""));
            Assert.Equal(new[] { "ブレークポイントを削除しますか。", "全てのブレークポイントを削除しますか。" }, dialogs.Messages);
        }
        Assert.Empty(rows.Items);
        Assert.Equal("　　", view.SourceListBox.Items[5].ToString().Substring(0, 2));
        Assert.Equal(0, DBMparentForm.iBreakPointCount);

        // with no row, properties and show code do nothing
        Invoke(list, "toolStripMenuItemプロパティ設定_Click");
        Invoke(list, "コード表示ToolStripMenuItem_Click");
    }

    [Fact]
    public void SourceFileList_CheckedFilesOpen_AlsoInFolderWithCapitals()
    {
        BuildTests.MakeTemplateProject(dir + "/p/");
        File.WriteAllText(dir + "/p/asm/crt0.lstobj", "; Debug Moniter Assembly List\n; Date: -\n    1 _start:\n");
        DBMparentForm.stDebugPath = dir + "/p/__Debug_\\";
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            var files = Application.OpenForms.OfType<SourceFileList>().FirstOrDefault();
            if (files == null) return;
            var items = ((ListView)files.GetType().GetField("sourceListView", Any).GetValue(files)).Items.Cast<ListViewItem>();
            foreach (var item in items.Where(i => i.Text == "main.c" || i.Text == "crt0.s" || i.Text == "Interrupt.c")) item.Checked = true;
            Invoke(files, "viewToolStripLabel_Click");
        };
        timer.Start();
        using (var dialogs = new Dialogs())
        {
            Invoke(form, "menuItemSourceFileList_Click");
            Assert.Empty(dialogs.Messages);
        }
        timer.Dispose();
        var views = form.MdiChildren.OfType<SourceListForm>().Select(v => v.Text).OrderBy(t => t).ToArray();
        // an assembler source opens as its listing; Interrupt/ has capitals (a view's title is its file name lower-cased)
        Assert.Equal(new[] { dir + "/p/asm\\crt0.lstobj", dir + "/p/Interrupt\\Interrupt.c", dir + "/p/main\\main.c" }.Select(v => v.ToLower()), views);
        Assert.All(form.MdiChildren.OfType<SourceListForm>(), v => Assert.NotEmpty(v.SourceListBox.Items));
    }

    // ---- rules the jobs rest on ----

    // The table holds 64 entries: a breakpoint recorded as the 33rd is sent too.
    [Fact]
    public void ThirtyThirdBreakpoint_IsSent()
    {
        for (int i = 0; i < 32; i++)
            DBMparentForm.strctPorgBreak[i] = new DBMparentForm.BreakStrct { stAddrerss = (0x2000 + 2 * i).ToString("x8"), stModule = "other.c", iLineNo = 1, bStat = true };
        var view = OpenSource(dir + "/main.c");
        Assert.Equal("　●", Break(view, 13, SetClear));
        Assert.Equal("1040:on/0/0", BoardBreaks("1040:on/0/0"));
    }

    // After a view has handled a stop's cursor, a view opened later still asks for its file.
    [Fact]
    public void ViewOpenedAfterCursorMark_AsksForFile()
    {
        var first = OpenSource(dir + "/main.c");
        DBMparentForm.iBefBreakLineInfo.Add("i," + dir + "/main.c,13");
        Assert.True(SerialTests.Until(() => DBMparentForm.iBefBreakLineInfo.Count == 0));
        Assert.StartsWith("⇒", first.SourceListBox.Items[12].ToString());
        first.Close();
        var second = OpenSource(dir + "/main.c");
        Assert.Equal((dir + "/main.c").ToLower(), second.Text);
    }

    // A listing opened while it is still empty shows nothing; once it holds rows it opens again.
    [Fact]
    public void EmptyListing_OpensAgainOnceGenerated()
    {
        File.WriteAllText(dir + "/main.lstobj", "");
        var empty = OpenSource(dir + "/main.lstobj");
        Assert.Empty(empty.SourceListBox.Items);
        empty.Close();
        File.WriteAllText(dir + "/main.lstobj", "; Debug Moniter Assembly List\n; Date: -\n    1 _main:\n");
        Assert.Single(OpenSource(dir + "/main.lstobj").SourceListBox.Items);
    }

    // A view made while the main window is closing closes itself without asking for a file.
    [Fact]
    public void ViewMadeDuringCloseRequest_ClosesWithoutDialog()
    {
        DBMparentForm.bFormClosedRequestFlag = true;
        OpenSource(null);
        Assert.True(SerialTests.Until(() => !form.MdiChildren.OfType<SourceListForm>().Any()));
    }

    // The list's Delete key removes the row and its table entry: the list redraws from the count.
    [Fact]
    public void BreakList_DeleteKey_CountFollows()
    {
        OpenListWithTwoBreaks(out var list, out var rows);
        rows.Items[0].Focused = true;
        Invoke(list, "breakAddresslistView_KeyDown", new KeyEventArgs(Keys.Delete));
        Assert.Equal("1040:on/0/0", BoardBreaks("1040:on/0/0"));
        list.DispBreakAddressItem();
        Assert.Equal(new[] { "00001040" }, rows.Items.Cast<ListViewItem>().Select(r => r.SubItems[1].Text));
    }

    // Values typed into the property dialog's boxes (Mono's up-down box keeps its Value until it
    // parses the text) reach the board.
    [Fact]
    public void BreakList_PropertiesTyped_ReachBoard()
    {
        OpenListWithTwoBreaks(out var list, out var rows);
        rows.Items[1].Focused = true;
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<breakPropertyForm>().FirstOrDefault();
            if (dialog == null) return;
            ((NumericUpDown)dialog.GetType().GetField("hitCountNumericUpDown", Any).GetValue(dialog)).Text = "3";
            ((NumericUpDown)dialog.GetType().GetField("occurrenceNumericUpDown", Any).GetValue(dialog)).Text = "5";
            ((CheckBox)dialog.GetType().GetField("enableCheckBox", Any).GetValue(dialog)).Checked = false;
            ((Button)dialog.GetType().GetField("okButton", Any).GetValue(dialog)).PerformClick();
        };
        timer.Start();
        Invoke(list, "toolStripMenuItemプロパティ設定_Click");
        timer.Dispose();
        Assert.Equal("100C:on/0/0 1040:off/3/5", BoardBreaks("100C:on/0/0 1040:off/3/5"));
    }

    // The older breakpoint dialog: a double-click while the target runs changes nothing, and a
    // check toggled after the stop is still stored and sent.
    [Fact]
    public void OldBreakDialog_CheckAfterDoubleClickWhileRunning_IsStoredAndSent()
    {
        var labels = (System.Collections.ArrayList)typeof(breakAddressForm).GetField("BreakLabelArry", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        ((System.Windows.Forms.Timer)typeof(DBMparentForm).GetField("serialTimer", Any).GetValue(form)).Stop();   // frames stay queued
        using (var dialog = new breakAddressForm())   // not shown: its Load reads the project's label files
        {
            labels.Clear();
            labels.Add("_main,00001040,True,L");
            var box = (CheckedListBox)typeof(breakAddressForm).GetField("breakCheckedListBox", Any).GetValue(dialog);
            DBMparentForm.bTargetRunStatus = true;
            box.Items.Add("_main", true);
            box.SelectedIndex = 0;
            Invoke(dialog, "breakCheckedListBox_DoubleClick");
            DBMparentForm.bTargetRunStatus = false;
            box.SetItemChecked(0, false);
            Assert.Equal("_main,00001040,False,L", labels[0]);
            Assert.Equal("bs", System.Text.Encoding.ASCII.GetString(DBMparentForm.TransmitQueue.Last(), 0, 2));
        }
        labels.Clear();
        DBMparentForm.TransmitQueue.Clear();
    }
}
