/*
 * Runs the DBMDownload form end to end against the board process and checks what it leaves: the
 * result file under __Debug_, the board's memory and any message box. The constructor lays out a
 * temporary project, and each test starts the board through SerialTests.StartBoard. RunForm then
 * runs the form on its own thread until it closes. Dispose kills the processes StartBoard recorded
 * before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBMDownload;
using Xunit;

// 002 DBMDownload: the form downloads to the stand-in board (stubs/board/board.py) over a socat pty pair.
public class DownloadTests : IDisposable
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// The download source: the first test expects these bytes as 4 at 0x1000 and 3 at 0x2000, 7 in
    /// all.
    /// </summary>
    static readonly byte[] Mnemonic = {
        0x00, 0x10, 0, 0, 4, 0, 0, 0, 0x7A, 0x07, 0x00, 0xFF,
        0x00, 0x20, 0, 0, 3, 0, 0, 0, 0xDE, 0xAD, 0xBE };
    readonly string dir = Path.Combine(Path.GetTempPath(), "dbmtest" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly List<Process> started = new List<Process>();
    string box;        // text of the message box the form showed, if any
    string label;      // SCINolabel text while the box was open

    public DownloadTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "__Debug_"));
        // The project folder line ends with "/", so the form's paths are dir + "/" + name, as in
        // the missing-file message.
        File.WriteAllText(Path.Combine(dir, "p.proj"), "Debug Monitor\n" + dir + "/\nprog.abs\nH8/3048,4,BIG\n");
        File.WriteAllText(Path.Combine(dir, "__Debug_", "__Serial_.debug"), dir + "/prog\n38400\n8\n1\nNone\n");
        File.WriteAllBytes(Path.Combine(dir, "__Debug_", "Mnemonic.bin"), Mnemonic);
        // The records come from Mnemonic.bin; this file only has to exist, since deleting it makes
        // the form stop with its message.
        File.WriteAllText(Path.Combine(dir, "prog.mot"), "S9030000FC\n");
    }

    public void Dispose()
    {
        // Killing the board first releases the files and pty under dir before the folder is
        // deleted.
        foreach (var p in started) { try { p.Kill(); p.WaitForExit(); } catch { } }
        try { Directory.Delete(dir, true); } catch { }
    }

    // Runs the form as DBMDownload.exe does (H8, argument 5 = 9) until it closes; a message box is
    // noted and closed, and the form is closed after 20 s at the latest.
    void RunForm(Action<DBMDownloadForm> afterLoad = null)
    {
        // The form gets its own UI thread with its own message loop; Join blocks the test until
        // Application.Run returns, so the assertions see the final state.
        var t = new Thread(() =>
        {
            var form = new DBMDownloadForm(new[] { dir + "/p.proj", "0", "0", "FFFF00", "FFFF00", "9", "1", "0" });
            // Load runs on the form's thread, so an action that sleeps here holds up the form's
            // message loop for that long.
            if (afterLoad != null) form.Load += (s, e) => afterLoad(form);
            var watch = Stopwatch.StartNew();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    var text = f.GetType().GetField("msgbox_text", Any);
                    // Only the first box is recorded, and the status label is read while that box
                    // is still open. The handler returns right after Close, so the loop stops at
                    // once on a collection that closing changes.
                    if (text != null && box == null)
                    {
                        box = (string)text.GetValue(f);
                        label = ((Label)typeof(DBMDownloadForm).GetField("SCINolabel", Any).GetValue(form)).Text;
                        f.Close();
                        return;
                    }
                }
                // Twenty seconds without the form closing itself ends the run, so a stalled
                // download still lets the assertions run.
                if (watch.ElapsedMilliseconds > 20000) form.Close();
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();
        });
        t.Start();
        t.Join();
    }

    string Result() { return File.ReadAllText(Path.Combine(dir, "__Debug_", "downloadinfo_DOWN_")); }

    [Fact]
    public void DownloadWritesMnemonicRecordsToBoardAndEnd()
    {
        SerialTests.StartBoard(started, dir, "--endian big", "");
        RunForm();
        Assert.Null(box);
        Assert.Equal("end\n", Result());
        var memory = SerialTests.Memory(dir);
        Assert.Equal(7, memory.Count);
        Assert.Equal(new byte[] { 0x7A, 0x07, 0x00, 0xFF }, new[] { memory[0x1000], memory[0x1001], memory[0x1002], memory[0x1003] });
        Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE }, new[] { memory[0x2000], memory[0x2001], memory[0x2002] });
    }

    // The cs reply is already waiting when 中断 is pressed: the form must not go on with sp and mw.
    [Fact]
    public void CancelRightAfterConnectWritesCanAndSendsNoBlock()
    {
        SerialTests.StartBoard(started, dir, "--endian big", "");
        RunForm(form =>
        {
            // This delay lets the board's cs reply arrive before the cancel is invoked.
            Thread.Sleep(500);
            typeof(DBMDownloadForm).GetMethod("buttonCancel_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
        });
        Assert.Null(box);
        Assert.Equal("can\n", Result());
        Assert.Empty(SerialTests.Memory(dir));
    }

    [Fact]
    public void MissingProgramFileReportsNTAndWritesCan()
    {
        File.Delete(Path.Combine(dir, "prog.mot"));
        RunForm();
        Assert.Equal(dir + "/prog.motが在りません。", box);
        Assert.Equal("NT", label);
        Assert.Equal("can\n", Result());
    }
}
