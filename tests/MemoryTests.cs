/*
 * Exercises the debug monitor's register, PSW, memory write, block copy/move and memory dump
 * windows in two ways. Job tests write a project whose serial settings name one end of a socat pty
 * pair, start the Python board program on the other end, click main-window menu items, and check
 * the board's memory dump file. Unit tests create a single form, feed it input and hand-made
 * replies, and read the transmit queue directly. Private members are reached by reflection through
 * Field, Call, Tick and PressEnter. DBMparentForm keeps its state in statics that every test
 * shares, so the constructor resets what these tests depend on and Dispose restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Thread = System.Threading.Thread;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor: registers, PSW, memory write/read, block copy/move and memory dump.
public class MemoryTests : IDisposable
{
    /// <summary>
    /// Private instance members only; a static or misspelled name makes GetField or GetMethod
    /// return null, and the next call throws NullReferenceException.
    /// </summary>
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own folder, named with 8 hex
    /// digits of a GUID, for the pty links, project files and memory dump.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "memtest" + Guid.NewGuid().ToString("N").Substring(0, 8));
    /// <summary>
    /// Read before the constructor overwrites the static, so Dispose can put back whatever value
    /// the previous test left.
    /// </summary>
    readonly string endian = DBMparentForm.stDataEndianType;
    /// <summary>
    /// The socat and bash processes that StartBoard launches; Dispose kills them.
    /// </summary>
    readonly List<Process> started = new List<Process>();

    public MemoryTests()
    {
        Directory.CreateDirectory(dir);
        // Big-endian matches the default project record, and an empty queue means Sent() returns
        // only frames this test caused.
        DBMparentForm.stDataEndianType = "BIG";
        DBMparentForm.bRegisterFormMoveStat = -1;
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.iReceiveCommandNo = -1;
        DBMparentForm.bmemoryWriteFlag = false;
    }

    public void Dispose()
    {
        // ToArray takes a snapshot first, because closing a form removes it from OpenForms while
        // the loop is still enumerating.
        foreach (var form in Application.OpenForms.OfType<DumpForm>().ToArray()) form.Close();
        // A process that has already exited throws on Kill; the catch ignores that so cleanup goes
        // on.
        foreach (var p in started) { try { p.Kill(); p.WaitForExit(); } catch { } }
        // Closes the port so the next test's main window can open a fresh pty link.
        DBMparentForm.SerialPortClose();
        DBMparentForm.NewProjectClear();
        DBMparentForm.stDataEndianType = endian;
        DBMparentForm.MCUno = new byte[2];
        DBMparentForm.RegisterNmaeArray = new ArrayList();
        DBMparentForm.DumpFormAddressInfo.Clear();
        DBMparentForm.TransmitQueue.Clear();
        DBMparentForm.bRegusterRefreshReq = false;
        DBMparentForm.bFormClosedRequestFlag = false;
        // Deletion failures are ignored, as a process may still hold a file in the folder.
        try { Directory.Delete(dir, true); } catch { }
    }

    static T Field<T>(object target, string name)
    {
        // An InvalidCastException here means the field exists but has a different type.
        return (T)target.GetType().GetField(name, Any).GetValue(target);
    }

    static object Call(object target, string method, params object[] args)
    {
        // The lookup is by name only, so an overloaded private method would throw
        // AmbiguousMatchException, and exceptions from the handler arrive wrapped in
        // TargetInvocationException.
        return target.GetType().GetMethod(method, Any).Invoke(target, args);
    }

    static void Tick(object form, string handler, int count = 1)
    {
        // Each call stands for one timer tick with a null sender, so tests that disable the real
        // Timer control exactly how many ticks run.
        for (int i = 0; i < count; i++) Call(form, handler, null, EventArgs.Empty);
    }

    // Raises a control's PreviewKeyDown as a key press does, through the handlers the form wired.
    static void PressEnter(Control control)
    {
        // The lookup goes through typeof(Control) because OnPreviewKeyDown is a protected member
        // declared there, which a TextBox subclass's own GetType lookup might not return.
        typeof(Control).GetMethod("OnPreviewKeyDown", Any).Invoke(control, new object[] { new PreviewKeyDownEventArgs(Keys.Return) });
    }

    static byte[][] Sent()
    {
        // Taking a snapshot and then clearing means each call returns only the frames queued since
        // the previous call, in queue order.
        byte[][] frames = DBMparentForm.TransmitQueue.ToArray();
        DBMparentForm.TransmitQueue.Clear();
        return frames;
    }

    // The H8 register list (ER0-ER7, E0-E7, R0-R7, R0H-R7H, R0L-R7L, PC, CCR, SP) from the program's register file.
    static void LoadH8Registers()
    {
        // The register file is read from the application's startup folder; these 43 names (8 each
        // of five groups, plus PC, CCR and SP) set the row count the register tests assert.
        new InstComponent().GetRegisterInfo(Path.Combine(Application.StartupPath, "H8", "DAT", "H8Register.dat"));
        DBMparentForm.MCUno = new byte[] { DBMparentForm.H8S, 0 };
        DBMparentForm.stDataEndianType = "BIG";
    }

    // ---- the jobs, from the main window's menu, against the stand-in board over a socat pty pair ----

    void StartBoard(string options = "--endian big")
    {
        // SerialTests.StartBoard waits up to about 5 s each for the pty link and for the board's
        // memory.txt before returning.
        SerialTests.StartBoard(started, dir, options);
    }

    // The main window with an H8 project open (its __Debug_\__Serial_.debug names the pty).
    DBMparentForm OpenMain(string record = "H8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat")
    {
        Directory.CreateDirectory(Path.Combine(dir, "__Debug_"));
        // The lines hold the pty path, the 38400 baud rate, 8 data bits, 1 stop bit and no parity.
        File.WriteAllText(Path.Combine(dir, "__Debug_", "__Serial_.debug"), dir + "/prog\n38400\n8\n1\nNone\n");
        // Header, project folder with a trailing slash, program name, then the target record (its
        // endian field must match the board's option).
        File.WriteAllText(Path.Combine(dir, "p.proj"), "Debug Monitor\n" + dir + "/\nprog.abs\n" + record + "\n");
        var main = new DBMparentForm();
        main.Show();
        // Lets the window finish loading before the project file is read into the statics.
        Application.DoEvents();
        DBMparentForm.ReadProjectFile(Path.Combine(dir, "p.proj"));
        return main;
    }

    /// <summary>
    /// PerformClick raises Click just as a user's menu choice would, and DoEvents lets windows the
    /// handler opened process their first messages.
    /// </summary>
    static void Menu(DBMparentForm main, string item)
    {
        ((ToolStripMenuItem)typeof(DBMparentForm).GetField(item, Any).GetValue(main)).PerformClick();
        Application.DoEvents();
    }

    // Puts bytes into the board's memory with a plain mw frame.
    static void Seed(string address, byte[] data)
    {
        // The header and data go into one frame on the transmit queue; later frames queue behind
        // it, so a job started afterwards reads the seeded bytes.
        DBMparentForm.SetTransmitRequest(DBMparentForm.MakeTransHead("mw", address, 1, 1, data.Length).Concat(data).ToArray());
    }

    byte[] Board(long address, int length)
    {
        // The board rewrites memory.txt with every address it holds; an address it never wrote
        // reads as 0 here, e.g. Board(0x1010, 4) gives four zeros.
        var memory = SerialTests.Memory(dir);
        return Enumerable.Range(0, length).Select(i => memory.TryGetValue(address + i, out byte b) ? b : (byte)0).ToArray();
    }

    [Fact]
    public void Job_RegistersShowBoardAndWriteER1()
    {
        StartBoard();
        using (new Dialogs())
        using (var main = OpenMain())
        {
            Menu(main, "menuItemRegister");
            var form = (RegisterForm)Application.OpenForms["RegisterForm"];
            var list = Field<ListView>(form, "listViewRegister");
            // 43 rows means the full register list arrived; rows 0-39 are the five 8-register
            // groups, so PC is row 40 and CCR row 41.
            Assert.True(SerialTests.Until(() => list.Items.Count == 43));
            Assert.Equal("CCR", list.Items[41].Text);
            Assert.Equal("80", list.Items[41].SubItems[1].Text);   // the board's CCR after reset

            // Row 1 is ER1; a MouseDown with a click count of 2 opens the value editor over the
            // selected row.
            list.Items[1].Selected = true;
            Call(form, "listViewRegister_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Field<TextBox>(form, "textBoxValue").Text = "12345678";
            Call(form, "textBoxValue_KeyDown", null, new KeyEventArgs(Keys.Return));
            // JobNo back at -1 marks the write job finished, and the row showing the new value
            // proves the register list was re-read from the board.
            Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == -1 && list.Items.Count == 43 && list.Items[1].SubItems[1].Text == "12345678"));

            // Not hex: a beep, nothing sent.
            list.SelectedItems.Clear();
            // The earlier selection is cleared first, so only row 2 is selected and the editor
            // opens on that row.
            list.Items[2].Selected = true;
            Call(form, "listViewRegister_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Field<TextBox>(form, "textBoxValue").Text = "12G4";
            Call(form, "textBoxValue_KeyDown", null, new KeyEventArgs(Keys.Return));
            // No waiting is needed, because the hex check rejects the input before any job starts
            // or any frame is queued.
            Assert.Equal(-1, Field<int>(form, "JobNo"));
            Assert.Empty(DBMparentForm.TransmitQueue);
            main.Close();
        }
    }

    // PSW (RX project), against the board's RX register file: the flag strip shows the PSW read (I = 1), and
    // toggling C writes all registers with PSW 00010001 (little-endian, row 20).
    [Fact]
    public void Job_PswFlagToggleWritesPsw()
    {
        // The board runs with its little-endian register layout to match the project record below.
        StartBoard("--endian little --mcu rx");
        using (new Dialogs())
        using (var main = OpenMain("RX/RX62N,4,LITTLE,RXRegister.dat,RXInstruction.dat,RXMnemonic.dat,RXByteSize.dat,RXOperation.dat"))
        {
            Menu(main, "menuItemRegister");
            var form = (RegisterForm)Application.OpenForms["RegisterForm"];
            var psw = (PswForm)Application.OpenForms["PswForm"];
            var list = Field<ListView>(form, "listViewRegister");
            // The board's PSW after reset: the I flag.
            Assert.True(SerialTests.Until(() => Field<TextBox>(psw, "IFlagTextBox").Text == "1"));
            // Row 20 holds PSW; 00010000 is the reset value the board reports.
            Assert.Equal("00010000", list.Items[20].SubItems[1].Text);

            // Toggling C writes the PSW; the re-read shows what the board now holds.
            Call(psw, "CtextBox_DoubleClick", null, EventArgs.Empty);
            Assert.True(SerialTests.Until(() => list.Items[20].SubItems[1].Text == "00010001"));
            main.Close();
        }
    }

    [Fact]
    public void Job_MemoryWriteAndReadValueAndLongString()
    {
        StartBoard();
        using (var boxes = new Dialogs())
        using (var main = OpenMain())
        {
            Menu(main, "menuItemMemoryWrite");
            var form = (memoryWriteForm)Application.OpenForms["memoryWriteForm"];
            var address = Field<TextBox>(form, "addressTextBox");
            var read = Field<TextBox>(form, "readTextBox");
            var write = Field<TextBox>(form, "writeDataTextBox");
            // With the string radio checked, choosing decimal before any read must leave the read
            // box empty.
            Field<RadioButton>(form, "radioButtonString").PerformClick();   // 10進 before any read
            Call(form, "DecimalToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("", read.Text);
            Field<RadioButton>(form, "radioButtonusInt").PerformClick();

            Field<Button>(form, "writeButton").PerformClick();   // no address: the form's own check
            // The write gives up without a job, and its address prompt is the second recorded
            // message.
            Assert.True(SerialTests.Until(() => boxes.Messages.Count == 2 && Field<int>(form, "JobNo") == -1));
            Assert.Equal("アドレスを指定して下さい。", boxes.Messages[1]);

            // Stored big-endian, so a 4-byte read gives 0x12345678.
            Seed("1000", new byte[] { 0x12, 0x34, 0x56, 0x78 });   // an H8 board: big endian
            address.Text = "1000";
            PressEnter(address);
            // 0x12345678 is 305419896, shown in decimal.
            Assert.True(SerialTests.Until(() => read.Text == "305419896"));   // 0x12345678, shown in decimal
            write.Text = "16";
            Field<Button>(form, "writeButton").PerformClick();
            Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == -1 && read.Text == "16"));
            // Sixteen written as a 4-byte big-endian value lands as 00 00 00 10.
            Assert.Equal(new byte[] { 0, 0, 0, 16 }, Board(0x1000, 4));

            // 150 letters cycling A to Z: i = 26 wraps back to 'A'.
            string text = string.Concat(Enumerable.Range(0, 150).Select(i => (char)('A' + i % 26)));
            Field<RadioButton>(form, "radioButtonString").PerformClick();
            Field<TextBox>(form, "stringLengthTextBox").Text = "150";
            PressEnter(Field<TextBox>(form, "stringLengthTextBox"));
            address.Text = "2000";
            // In string mode the write box takes space-separated hex bytes, e.g. "41 42 43 ...".
            write.Text = BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(text)).Replace("-", " ");
            Field<Button>(form, "writeButton").PerformClick();
            // The read-back text equal to all 150 letters shows the write and the re-read both
            // covered the full length.
            Assert.True(SerialTests.Until(() => Field<int>(form, "JobNo") == -1 && read.Text == text));
            Assert.Equal(System.Text.Encoding.ASCII.GetBytes(text), Board(0x2000, 150));
            // No new message box appeared during the value and string writes.
            Assert.Equal(2, boxes.Messages.Count);
            main.Close();
        }
    }

    [Fact]
    public void Job_BlockCopyAndMoveWithFillByte()
    {
        StartBoard();
        using (var boxes = new Dialogs())
        using (var main = OpenMain())
        {
            Seed("1000", new byte[] { 1, 2, 3, 4 });
            Menu(main, "menuItemMemoryCopy");
            var form = (memoryCopyForm)Application.OpenForms["memoryCopyForm"];
            Field<TextBox>(form, "sourceStartAddressTextBox").Text = "1000";
            Field<TextBox>(form, "LengthTextBox").Text = "4";
            Field<TextBox>(form, "distStartAddressTextBox").Text = "3000";
            // The start button's handler, named in Japanese, runs the copy over the open serial
            // link.
            Call(form, "開始button_Click", null, EventArgs.Empty);
            Assert.True(SerialTests.Until(() => boxes.Messages.Count == 1));
            Assert.Equal("コピー/移動を終了しました。", boxes.Messages[0]);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, Board(0x3000, 4));

            // Move mode with fill byte ee: the bytes are copied to 4000 and then the source is
            // overwritten with the fill byte.
            Field<RadioButton>(form, "MoveRadioButton").Checked = true;
            Field<TextBox>(form, "EmbedTextBox").Text = "ee";
            Field<TextBox>(form, "distStartAddressTextBox").Text = "4000";
            Call(form, "開始button_Click", null, EventArgs.Empty);
            Assert.True(SerialTests.Until(() => boxes.Messages.Count == 2));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, Board(0x4000, 4));
            Assert.Equal(new byte[] { 0xEE, 0xEE, 0xEE, 0xEE }, Board(0x1000, 4));
            main.Close();
        }
    }

    [Fact]
    public void Job_MemoryDumpInBytesAndWords()
    {
        StartBoard();
        using (var boxes = new Dialogs())
        using (var main = OpenMain())
        {
            Seed("1000", Enumerable.Range(1, 16).Select(i => (byte)i).ToArray());
            Menu(main, "menuItemMemoryDump");
            var form = (dumpDemandForm)Application.OpenForms["dumpDemandForm"];
            Field<TextBox>(form, "startAddressTextBox").Text = "1000";
            PressEnter(Field<TextBox>(form, "startAddressTextBox"));
            Field<TextBox>(form, "LengthTextBox").Text = "16";
            // KeyUp with Return commits the typed length to the form.
            Call(form, "LengthTextBox_KeyUp", null, new KeyEventArgs(Keys.Return));
            Call(form, "startButton_Click", null, EventArgs.Empty);
            var bytes = Application.OpenForms.OfType<DumpForm>().Single();
            // Each dump line is the 8-digit address, two spaces, then 16 bytes.
            Assert.True(SerialTests.Until(() => Field<TextBox>(bytes, "dumpTextBox").Text.Contains("00001000  01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10")));

            Field<TextBox>(form, "LengthTextBox").Text = "16";
            // 16 words are 32 bytes, so this dump runs from 0x1000 to 0x101F.
            Field<RadioButton>(form, "wordRadioButton").Checked = true;   // 16 words: end 101f
            Call(form, "startButton_Click", null, EventArgs.Empty);
            var words = Application.OpenForms.OfType<DumpForm>().Last();
            Assert.True(SerialTests.Until(() => Field<TextBox>(words, "dumpTextBox").Text.Contains("00001000  0102 0304 0506 0708 090A 0B0C 0D0E 0F10")));
            // Only 16 bytes were seeded, so the second word line shows memory the board never
            // wrote, read as zeros.
            Assert.Contains("00001010  0000 0000", Field<TextBox>(words, "dumpTextBox").Text);
            // In the recorded entries, 4096 and 4111 are 0x1000 and 0x100F with 16 bytes of
            // element size 1, and 4127 is 0x101F with 32 bytes of size 2; there is one entry per
            // open dump window.
            Assert.Equal(new[] { "4096,4111,16,1,4", "4096,4127,32,2,4" }, DBMparentForm.DumpFormAddressInfo.Cast<string>());
            words.Close();
            // Closing the word window removes only its own entry.
            Assert.Equal(new[] { "4096,4111,16,1,4" }, DBMparentForm.DumpFormAddressInfo.Cast<string>());
            Assert.Empty(boxes.Messages);
            main.Close();
        }
    }

    // ---- memory dump ----

    // Start 1000 with 16 items: WORD reads 32 bytes (end 101f), D LONG 128 (end 107f); the end box shows it.
    [Fact]
    public void DumpDemand_ElementSizeSetsEndFromStartAndCount()
    {
        using (var boxes = new Dialogs())
        using (var form = new dumpDemandForm())
        {
            form.Show();
            Application.DoEvents();
            Field<TextBox>(form, "startAddressTextBox").Text = "1000";
            PressEnter(Field<TextBox>(form, "startAddressTextBox"));
            Field<TextBox>(form, "LengthTextBox").Text = "16";
            Field<RadioButton>(form, "wordRadioButton").Checked = true;
            // Word size: 16 × 2 = 32 bytes, so the end is 0x1000 + 32 − 1 = 0x101f, written in
            // lower case.
            Assert.Equal("101f", Field<TextBox>(form, "endAddressTextBox").Text);
            Assert.Equal("32", Field<Label>(form, "allByteLabel").Text);
            Field<RadioButton>(form, "dlongRadioButton").Checked = true;
            // D LONG size: 16 × 8 = 128 bytes, ending at 0x107f, while the item count stays 16.
            Assert.Equal("107f", Field<TextBox>(form, "endAddressTextBox").Text);
            Assert.Equal("16", Field<TextBox>(form, "LengthTextBox").Text);
            Assert.Empty(boxes.Messages);
            form.Close();
        }
    }

    // A range that would pass FFFFFFFF is refused and the size falls back to BYTE.
    [Fact]
    public void DumpDemand_RangePastLastAddressIsRefused()
    {
        using (var boxes = new Dialogs())
        using (var form = new dumpDemandForm())
        {
            form.Show();
            Application.DoEvents();
            Field<TextBox>(form, "startAddressTextBox").Text = "ffffff00";
            PressEnter(Field<TextBox>(form, "startAddressTextBox"));
            Field<TextBox>(form, "LengthTextBox").Text = "64";
            // 64 × 8 = 512 bytes from ffffff00 would end at 0x1000000FF, past FFFFFFFF; in byte
            // size, 64 bytes end at ffffff3f and fit.
            Field<RadioButton>(form, "dlongRadioButton").Checked = true;
            Assert.Equal(new[] { "最大アドレスを超えています" }, boxes.Messages);
            Assert.True(Field<RadioButton>(form, "byteRadioButton").Checked);
            form.Close();
        }
    }

    // ---- memory write ----

    // ---- block copy ----

    // With an end given, Enter in the start box gives the length from the new start (1000-100f: 16, 1008-100f: 8).
    [Fact]
    public void MemoryCopy_LengthFollowsStartAndEnd()
    {
        using (var boxes = new Dialogs())
        using (var form = new memoryCopyForm())
        {
            form.Show();
            Application.DoEvents();
            var start = Field<TextBox>(form, "sourceStartAddressTextBox");
            // The end is set first, so Enter in the start box computes length = end − start + 1:
            // 0x100F − 0x1000 + 1 = 16.
            Field<TextBox>(form, "sourceEndAddressTextBox").Text = "100f";
            start.Text = "1000";
            PressEnter(start);
            Assert.Equal("16", Field<TextBox>(form, "LengthTextBox").Text);
            start.Text = "1008";
            PressEnter(start);
            Assert.Equal("8", Field<TextBox>(form, "LengthTextBox").Text);
            // a cleared length box waits for the new number
            var length = Field<TextBox>(form, "LengthTextBox");
            // An empty length neither raises a message nor changes the end box.
            length.Text = "";
            Assert.Equal("", length.Text);
            length.Text = "4";
            // Length 4 from start 0x1008 gives 0x1008 + 4 − 1 = 0x100B, written in upper case
            // here.
            Assert.Equal("100B", Field<TextBox>(form, "sourceEndAddressTextBox").Text);
            Assert.Empty(boxes.Messages);
            form.Close();
        }
    }

    // ---- registers ----

    // After a read that got no answer, the next read request still reads (and gives up again).
    [Fact]
    public void Register_ReadsAgainAfterATimedOutRead()
    {
        LoadH8Registers();
        Sent();   // frames and a refresh request left in the shared statics by earlier tests
        DBMparentForm.bRegusterRefreshReq = false;
        using (new Dialogs())
        using (var form = new RegisterForm())
        {
            form.Show();
            Application.DoEvents();
            // With the real timer off, only the Tick calls drive the form, so the count of frames
            // depends on ticks alone.
            Field<Timer>(form, "timerReg").Enabled = false;
            // With no reply ever arriving, 100 ticks is more than enough for the read request and
            // its resends to run out.
            Tick(form, "timerReg_Tick", 100);
            Assert.Equal(3, Sent().Length);   // rr and two resends
            Assert.Equal(-1, Field<int>(form, "JobNo"));
            // A refresh request held for two ticks starts a new read after the one that gave up.
            DBMparentForm.bRegusterRefreshReq = true;
            Tick(form, "timerReg_Tick", 2);
            DBMparentForm.bRegusterRefreshReq = false;
            Tick(form, "timerReg_Tick", 100);
            Assert.Equal(3, Sent().Length);
            Assert.Equal(-1, Field<int>(form, "JobNo"));
            form.Close();
        }
    }

    // The register window shown with its timer stopped, after its rr is answered with `data`.
    static ListView ShowRegisters(RegisterForm form, byte[] data)
    {
        form.Show();
        Application.DoEvents();
        Field<Timer>(form, "timerReg").Enabled = false;
        // The first tick queues the rr request; Sent() discards it so callers see only later
        // frames.
        Tick(form, "timerReg_Tick");
        Sent();
        var reply = DBMparentForm.GetReceiveStrctData();
        reply.btVariableData = data;
        // The reply structure is stored back with the given data, and the command number is set as
        // if an rr answer had arrived.
        DBMparentForm.SerialReceiveHeadr = reply;
        DBMparentForm.iReceiveCommandNo = DBMparentForm.AnalyzeReceiveCommand("rr");
        // The second tick consumes that reply and fills the list.
        Tick(form, "timerReg_Tick");
        return Field<ListView>(form, "listViewRegister");
    }

    // An ER1 edit packs ER0-ER7, PC and CCR (37 bytes, target order) once for Enter; Escape sends nothing.
    [Fact]
    public void Register_EnterWritesPackedRegistersOnceEscapeNone()
    {
        LoadH8Registers();
        using (new Dialogs())
        using (var form = new RegisterForm())
        {
            var data = new byte[89];
            // 4 × 8 + 2 × 16 + 8 + 8 = 80 is PC's first byte, so PC reads 11000000 big-endian;
            // CCR's byte sits 4 bytes after it at 84.
            data[4 * 8 + 2 * 16 + 8 + 8] = 0x11;           // PC = 11000000
            data[4 * 8 + 2 * 16 + 8 + 8 + 4] = 0x80;       // CCR
            var list = ShowRegisters(form, data);
            Assert.Equal(43, list.Items.Count);
            var box = Field<TextBox>(form, "textBoxValue");
            // With no row selected, a double click must leave the editor hidden.
            Call(form, "listViewRegister_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));   // no row selected
            Assert.False(box.Visible);

            list.Items[1].Selected = true;
            // Places the editor on the selected row directly, without a mouse event.
            Call(form, "SetRegisterInputLocation");
            box.Text = "12345678";
            Call(form, "textBoxValue_KeyDown", null, new KeyEventArgs(Keys.Return));
            // Leave right after Enter must not write a second time; Single() below fails on two
            // frames.
            Call(form, "textBoxValue_Leave", null, EventArgs.Empty);
            byte[] frame = Sent().Single();
            Assert.Equal("rw", System.Text.Encoding.ASCII.GetString(frame, 0, 2));
            // An 18-byte header plus 37 data bytes: ER0-ER7 (32), PC (4) and CCR (1).
            Assert.Equal(18 + 37, frame.Length);
            // ER1 is the second 4-byte register, at data offset 4.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, frame.Skip(18 + 4).Take(4));
            // PC starts at data offset 32 and CCR follows at 36, both taken from the reply.
            Assert.Equal(new byte[] { 0x11, 0, 0, 0, 0x80 }, frame.Skip(18 + 32).Take(5));

            list.SelectedItems.Clear();
            list.Items[2].Selected = true;
            Call(form, "SetRegisterInputLocation");
            box.Text = "1";
            // Escape cancels the edit, and the Leave that follows must not send the typed value
            // either.
            Call(form, "textBoxValue_KeyDown", null, new KeyEventArgs(Keys.Escape));
            Call(form, "textBoxValue_Leave", null, EventArgs.Empty);
            Assert.Empty(Sent());
            form.Close();
        }
    }

    // A write with no answer is sent again twice and then given up; a later write gets the same.
    [Fact]
    public void Register_UnansweredWriteResentTwice_AlsoAfterAnEarlierOne()
    {
        LoadH8Registers();
        using (new Dialogs())
        using (var form = new RegisterForm())
        {
            var list = ShowRegisters(form, new byte[89]);
            foreach (string value in new[] { "12345678", "1" })
            {
                list.SelectedItems.Clear();
                list.Items[1].Selected = true;
                Call(form, "SetRegisterInputLocation");
                Field<TextBox>(form, "textBoxValue").Text = value;
                Call(form, "textBoxValue_KeyDown", null, new KeyEventArgs(Keys.Return));
                // Exactly one write frame is queued per Enter.
                byte[] write = Sent().Single();
                Tick(form, "timerReg_Tick", 100);
                // 100 unanswered ticks produce exactly two resends of the same frame before the
                // job gives up; the second loop pass shows the resend count starts fresh.
                Assert.Equal(new[] { write, write }, Sent());
                Assert.Equal(-1, Field<int>(form, "JobNo"));
            }
            form.Close();
        }
    }
}
