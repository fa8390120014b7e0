/*
 * Drives project handling through the windows themselves: a test opens DBMparentForm and calls
 * private handlers by reflection. While a handler blocks on a modal dialog, a timer finds that
 * dialog and fills it in. Tests then check the files written in the temporary folder and the
 * program's project folder, and the static fields of DBMparentForm. Those statics and
 * program-folder files are shared by every test. So the constructor snapshots the settings files
 * and MCU fields, and Dispose writes them back, restores __project.menu and deletes every
 * Pt6*.proj. Test projects must therefore be named Pt6-something.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor: new, embedded-function and open project (ProjectForm through the main window),
// the MCU record, the debug settings and the font/colour files.
public class ProjectTests : IDisposable
{
    /// <summary>
    /// Static and public flags as well, because Field and Click also reach public members and
    /// statics.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// The trailing slash lets relative paths such as project/... be appended directly.
    /// </summary>
    static readonly string App = Application.StartupPath + "/";
    readonly string dir = Path.Combine(Path.GetTempPath(), "dmproj" + Guid.NewGuid().ToString("N").Substring(0, 8));
    /// <summary>
    /// Read once so Dispose can write back the menu file that new and opened projects append to.
    /// </summary>
    readonly string menu = File.ReadAllText(App + "project/__project.menu");
    /// <summary>
    /// Program-folder files that the settings and font/colour tests overwrite.
    /// </summary>
    readonly string[] settings = { "__DebugEnv_.info", "color/_parentFont.info", "color/_sourceFont.info", "color/_sourceBack.col", "_parentFont.col", "_parentBack.col" };
    /// <summary>
    /// Same index as settings: saved[i] holds the earlier text of settings[i], or null if that file
    /// did not exist.
    /// </summary>
    readonly string[] saved;
    // the MCU members a project sets, as they were before the test
    readonly object[] mcu = { DBMparentForm.stDataEndianType, DBMparentForm.stCodeEndianType, DBMparentForm.iAddressLength, DBMparentForm.MCUno.Clone(),
        DBMparentForm.stMCUName, DBMparentForm.stMpuModelType, DBMparentForm.strTargetInfoPath, DBMparentForm.stMCUDataDirNmae, DBMparentForm.stToolInfoArry };

    public ProjectTests()
    {
        Directory.CreateDirectory(dir);
        // Removes Pt6 projects left by a run that ended before Dispose, so menu and file checks
        // start clean.
        foreach (string f in Directory.GetFiles(App + "project", "Pt6*.proj")) File.Delete(f);
        saved = settings.Select(f => File.Exists(App + f) ? File.ReadAllText(App + f) : null).ToArray();
    }

    /// <summary>
    /// Runs an outside command and returns its exit status; used with the shell's test -x below.
    /// </summary>
    static int RunExitCode(string file, string args)
    {
        var p = System.Diagnostics.Process.Start(file, args);
        p.WaitForExit();
        return p.ExitCode;
    }

    public void Dispose()
    {
        File.WriteAllText(App + "project/__project.menu", menu);
        foreach (string f in Directory.GetFiles(App + "project", "Pt6*.proj")) File.Delete(f);
        for (int i = 0; i < settings.Length; i++)
        {
            // A file that did not exist before the test is deleted, not left with the test's
            // contents.
            if (saved[i] == null) File.Delete(App + settings[i]); else File.WriteAllText(App + settings[i], saved[i]);
        }
        // After NewProjectClear the MCU fields are written back from mcu; each cast must match the
        // order in which mcu captured them.
        DBMparentForm.NewProjectClear();
        DBMparentForm.stDataEndianType = (string)mcu[0];
        DBMparentForm.stCodeEndianType = (string)mcu[1];
        DBMparentForm.iAddressLength = (int)mcu[2];
        DBMparentForm.MCUno = (byte[])mcu[3];
        DBMparentForm.stMCUName = (string)mcu[4];
        DBMparentForm.stMpuModelType = (string)mcu[5];
        DBMparentForm.strTargetInfoPath = (string)mcu[6];
        DBMparentForm.stMCUDataDirNmae = (string)mcu[7];
        DBMparentForm.stToolInfoArry = (System.Collections.ArrayList)mcu[8];
        try { Directory.Delete(dir, true); } catch { }
    }

    // ---- new project ----

    [Fact]
    public void NewProject_CopiesTemplates_WritesProjectMenuAndLog()
    {
        using (var form = MainForm())
        {
            // NewProject also asserts that no message box appeared along the way.
            NewProject(form, dir + "/Pt6New.exe", "Pt6New");

            foreach (string f in new[] { "config/3048.lds", "asm/crt0.s", "main/main.c", "main/type_def.h", "main/iodefine.h",
                "Interrupt/Interrupt.c", "Interrupt/Interrupt.h", "Interrupt/FAST_INTERRUPT_NO.h", "RomLibrarySection.h", "ASMLibrarySection.inc" })
            {
                Assert.True(File.Exists(Path.Combine(dir, f)), f);
            }
            foreach (string f in new[] { "config/3048.lds", "asm/crt0.s", "main/main.c", "RomLibrarySection.h" })
            {
                // 0xEF is the first byte of a UTF-8 byte order mark (EF BB BF).
                Assert.True(File.ReadAllBytes(Path.Combine(dir, f))[0] != 0xEF, f + " starts with a BOM the cross tools reject");
            }
            Assert.Equal("/tmp/dbm/prog", File.ReadAllLines(dir + "/__Debug_/__Serial_.debug")[0]);
            // The make files come along, the makefile building this project's output.
            Assert.Contains("TARGET = Pt6New.exe", File.ReadAllLines(dir + "/makefile"));
            // test -x exits 0 only when the file exists and is executable, so wMake.bat must carry
            // the execute bit.
            Assert.Equal(0, RunExitCode("test", "-x " + dir + "/wMake.bat"));
            string[] tree = File.ReadAllLines(dir + "/__Debug_/__Soucetree_.debug");
            // The tree file holds triples of a slot number, a folder with backslashes and a file
            // name; the first two triples are checked.
            Assert.Equal(new[] { "0", dir + "\\config\\", "3048.lds", "1", dir + "\\asm\\", "crt0.s" }, tree.Take(6).ToArray());
            // The project file has four lines: header, target folder with a trailing backslash,
            // target file, and one comma-separated MCU line.
            Assert.Equal(new[] { "Debug Monitor", dir + "\\", "Pt6New.exe", "H8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat,H8SFR.dat" },
                File.ReadAllLines(App + "project/Pt6New.proj"));
            Assert.Contains("Pt6New.proj", File.ReadAllLines(App + "project/__project.menu"));

            Assert.Contains("Pt6New", form.Text);
            Assert.Equal("h8300-hms-", DBMparentForm.stToolInfoArry[6]);   // tool settings read at start
            Assert.Contains("Pt6New.proj", SerialTests.Log());
            Assert.Equal(dir + "\\__Debug_\\", DBMparentForm.stDebugPath);
            // A new H8/3048 project leaves MCUno as the H8S constant followed by 0.
            Assert.Equal(new byte[] { DBMparentForm.H8S, 0 }, DBMparentForm.MCUno);
            // Slot 0 of the tree array takes the folder of triple 0 in the tree file.
            Assert.Equal(dir + "\\config\\", DBMparentForm.sourceTreeDirArray[0]);
        }
    }

    [Fact]
    public void NewProject_EmptyFolder_ShowsMessage_WritesNothing()
    {
        using (var form = MainForm())
        using (var boxes = new Dialogs())
        {
            // An empty target is rejected with a message and the dialog stays open, so the test
            // presses Cancel itself.
            WithDialog<ProjectForm>(() => Click(form, "menuItemNewProject_Click"), p =>
            {
                Fill(p, "", "Pt6Empty");
                Click(p, "projectCancelButton_Click");
            });
            Assert.Contains("ターゲットディレクトリを指定して下さい。", boxes.Messages);
            Assert.False(File.Exists(App + "project/Pt6Empty.proj"));
            // No project took effect, so the target file name is still empty.
            Assert.Equal("", DBMparentForm.stTargetFileName);
        }
    }

    [Fact]
    public void NewProject_Overwrite_DeclinedKeepsSources_AcceptedWritesTreeOnce()
    {
        using (var form = MainForm())
        {
            NewProject(form, dir + "/Pt6Twice.exe", "Pt6Twice");
            File.WriteAllText(dir + "/main/main.c", "edited");
            // Recorded to show later that a second creation does not append the tree twice.
            int treeLines = File.ReadAllLines(dir + "/__Debug_/__Soucetree_.debug").Length;

            using (var boxes = new Dialogs())   // closing the Yes/No box answers no
            {
                WithDialog<ProjectForm>(() => Click(form, "menuItemNewProject_Click"), p =>
                {
                    Fill(p, dir + "/Pt6Twice.exe", "Pt6Twice");
                    // The dialog may already be gone after the declined overwrite, so Cancel is
                    // pressed only if it still exists.
                    if (!p.IsDisposed) Click(p, "projectCancelButton_Click");
                });
                Assert.Contains(boxes.Messages, m => m.Contains("上書きしますか"));
            }
            Assert.Equal("edited", File.ReadAllText(dir + "/main/main.c"));
            // Declining keeps both the edited source and the tree unchanged.
            Assert.Equal(treeLines, File.ReadAllLines(dir + "/__Debug_/__Soucetree_.debug").Length);

            // accepted: the templates are copied again and the tree lists each file once
            using (new Dialogs { Answer = "Yes" })
            {
                // With Yes answered, OK goes through and no Cancel is pressed.
                WithDialog<ProjectForm>(() => Click(form, "menuItemNewProject_Click"), p => Fill(p, dir + "/Pt6Twice.exe", "Pt6Twice"));
            }
            Assert.NotEqual("edited", File.ReadAllText(dir + "/main/main.c"));
            // Same line count as after the first creation: the tree is written fresh, not appended
            // to.
            Assert.Equal(treeLines, File.ReadAllLines(dir + "/__Debug_/__Soucetree_.debug").Length);
        }
    }

    // ---- embedded-function project ----

    [Fact]
    public void EmbedProject_FromOpenProject_CopiesFrameworkWritesProjectAndPointer()
    {
        using (var form = MainForm())
        {
            NewProject(form, dir + "/Pt6Par.exe", "Pt6Par");
            // The embed dialog is accepted as offered. The project takes the parent's name plus
            // Embed and gets a subfolder of the parent's folder.
            WithDialog<ProjectForm>(() => Click(form, "menuItemEmbedProject_Click"), p => Click(p, "projectOkButton_Click"));

            string embed = dir + "\\Pt6ParEmbed\\";
            foreach (string f in new[] { "EmbedFunction.c", "iodefine.h", "type_def.h" })
            {
                Assert.True(File.Exists(dir + "/Pt6ParEmbed/EmbedFunction/" + f), f);
            }
            // The fourth line, the MCU record, is copied from the parent's project file.
            Assert.Equal(new[] { "Debug Monitor", embed, "Pt6ParEmbed.exe", File.ReadAllLines(App + "project/Pt6Par.proj")[3] },
                File.ReadAllLines(App + "project/Pt6ParEmbed.proj"));
            Assert.Contains("Pt6ParEmbed.proj", File.ReadAllLines(App + "project/__project.menu"));
            Assert.Equal(new[] { "0", embed + "config\\", "3048.lds", "1", embed + "EmbedFunction\\", "EmbedFunction.c" },
                File.ReadAllLines(dir + "/Pt6ParEmbed/__Debug_/__Soucetree_.debug").Take(6).ToArray());
            // The parent's debug folder records the embedded project's folder in the first line of
            // __EmbedFunction__.debug.
            Assert.Equal(embed, File.ReadAllLines(dir + "/__Debug_/__EmbedFunction__.debug")[0]);
            Assert.Contains("Pt6ParEmbed", SerialTests.Log());
            Assert.Equal("Pt6Par.exe", DBMparentForm.stTargetFileName);   // the parent stays open
        }
    }

    // ---- open project ----

    [Fact]
    public void OpenProject_FromMenu_SetsTitlePathsMcuAndTree()
    {
        Directory.CreateDirectory(dir + "/__Debug_");
        File.WriteAllLines(dir + "/__Debug_/__Soucetree_.debug", new[] { "0", dir + "\\config\\", "RX62N.lds", "3", dir + "\\main\\", "main.c" });
        File.WriteAllLines(App + "project/Pt6Open.proj", new[] { "Debug Monitor", dir + "\\", "Pt6Open.exe",
            "RX/RX62N,4,BI2,RXRegister.dat,RXInstruction.dat,RXMnemonic.dat,RXByteSize.dat,RXOperation.dat,x,LITTLE" });
        // The newline matters; the test relies on the menu file holding one project file name per
        // line.
        File.AppendAllText(App + "project/__project.menu", "Pt6Open.proj\n");

        using (var form = MainForm())
        {
            // The File menu's opening handler runs first, so the recent-project submenu lists the
            // entry added above.
            Click(form, "menuFile_DropDownOpening");
            var open = (ToolStripMenuItem)Field(form, "menuItemOpenProject");
            // Single fails if Pt6Open.proj is absent from the submenu or listed twice.
            open.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Pt6Open.proj").PerformClick();

            Assert.Equal("Debug Monitor - Pt6Open", form.Text);
            Assert.Equal(dir + "\\", DBMparentForm.stTargetPath);
            Assert.Equal("Pt6Open.exe", DBMparentForm.stTargetFileName);
            Assert.Equal(dir + "\\__Debug_\\", DBMparentForm.stDebugPath);
            // The stored project path joins StartupPath and the file name with backslashes.
            Assert.Equal(Application.StartupPath + "\\project\\Pt6Open.proj", DBMparentForm.projectName);
            Assert.Equal("LITTLE", DBMparentForm.stDataEndianType);   // BI2 opens as little endian
            Assert.Equal("LITTLE", DBMparentForm.stCodeEndianType);   // field 9 of a 10-field record
            // Triple numbers 0 and 3 fill slots 0 and 3; slots 1, 2 and 4 stay null.
            Assert.Equal(new[] { dir + "\\config\\", null, null, dir + "\\main\\", null }, DBMparentForm.sourceTreeDirArray);
            // The first file of slot 3 sits at column 0 of that slot's row.
            Assert.Equal("main.c", DBMparentForm.sourceTreeData[3, 0]);
            Assert.Contains("Pt6Open.proj", SerialTests.Log());
        }
    }

    // ---- debug environment ----

    [Fact]
    public void DebugEnvironment_OkKeepsAcrossRestart_CancelRestores()
    {
        using (var form = MainForm())
        {
            WithDialog<DebugEnvironmentForm>(() => Click(form, "menuItemDebugEnvironment_Click"), d =>
            {
                // Each clicked button is the opposite of the choice made in the second half, so OK
                // and Cancel give different results.
                foreach (string b in new[] { "radioButtonAsm", "radioButtonSystemRun", "radioButtonFuncOnly", "radioButtonBeepOFF" })
                    ((RadioButton)Field(d, b)).PerformClick();
                Click(d, "buttonOk_Click");
            });
        }
        // These values differ from those saved by OK, so the restart check proves the values come
        // from the saved file and not from memory.
        DBMparentForm.bSourceCodeTyep = true; DBMparentForm.byTargetRunMode = 0; DBMparentForm.byInternalInterruptMode = 0; DBMparentForm.iBeep = 1;

        using (var form = MainForm())   // restart: the saved choice is read back
        {
            // Order as in Settings(): source-code flag, run mode, internal interrupt mode, beep.
            Assert.Equal(new object[] { false, (byte)1, (byte)1, 0 }, Settings());
            WithDialog<DebugEnvironmentForm>(() => Click(form, "menuItemDebugEnvironment_Click"), d =>
            {
                foreach (string b in new[] { "radioButtonSource", "radioButtonInterpreter", "radioButtonFuncNon", "radioButtonBeepON" })
                    ((RadioButton)Field(d, b)).PerformClick();
                Click(d, "buttonCancel_Click");
            });
            // Cancel leaves the statics exactly as the restart read them.
            Assert.Equal(new object[] { false, (byte)1, (byte)1, 0 }, Settings());
        }
    }

    // ---- fonts and colours ----

    [Fact]
    public void LoggingFontAndColours_PersistAcrossRestart()
    {
        using (var form = MainForm())
        {
            // The main window has the logging window open from start-up; it is found by its form
            // name.
            Form log = Application.OpenForms["LoggingForm"];
            Choose(() => Click(log, "フォントToolStripMenuItem_Click"), d =>
            {
                var sizes = (ListBox)Field(d, "fontsizeListBox");
                // The list holds sizes as strings, so the item is chosen by the text "14".
                sizes.SelectedItem = "14";
            });
            // The colour dialog returns the colour of its selected-colour panel when OK is
            // pressed.
            Choose(() => Click(log, "文字色ToolStripMenuItem_Click"), d => ((Panel)Field(d, "selectedColorPanel")).BackColor = Color.FromArgb(1, 2, 3));
            Choose(() => Click(log, "バックカラーToolStripMenuItem_Click"), d => ((Panel)Field(d, "selectedColorPanel")).BackColor = Color.FromArgb(4, 5, 6));
        }
        using (var form = MainForm())   // restart: the new logging window reads the saved choice
        {
            var box = (TextBox)Field(form.MdiChildren.OfType<LoggingForm>().Single(), "textBoxExeLog");
            Assert.Equal(14f, box.Font.Size);
            // ToArgb compares only the colour value; Color equality would also compare names.
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), box.ForeColor.ToArgb());
            Assert.Equal(Color.FromArgb(4, 5, 6).ToArgb(), box.BackColor.ToArgb());
        }
    }

    // ---- helpers ----

    static object[] Settings()
    {
        // Order must match the object arrays the debug-environment test asserts.
        return new object[] { DBMparentForm.bSourceCodeTyep, DBMparentForm.byTargetRunMode, DBMparentForm.byInternalInterruptMode, DBMparentForm.iBeep };
    }

    static DBMparentForm MainForm()
    {
        var form = new DBMparentForm();
        form.Show();
        // Lets pending window messages, including start-up work such as opening the logging
        // window, run before the test acts.
        Application.DoEvents();
        return form;
    }

    static void NewProject(DBMparentForm form, string target, string name)
    {
        using (var boxes = new Dialogs())
        {
            WithDialog<ProjectForm>(() => Click(form, "menuItemNewProject_Click"), p => Fill(p, target, name));
            // Any message box during creation means the entry was rejected, which a valid H8/3048
            // project must never cause.
            Assert.Empty(boxes.Messages);
        }
    }

    // Chooses H8/3048 (double click), types the name and the target, presses OK.
    static void Fill(ProjectForm p, string target, string name)
    {
        var list = (ListBox)Field(p, "mpuTypeListBox");
        // IndexOf returns -1 if H8/3048 is not listed, which leaves nothing selected.
        list.SelectedIndex = list.Items.IndexOf("H8/3048");
        // The double-click handler takes the selected MCU into the form, as a user's double click
        // would.
        Click(p, "mpuTypeListBox_DoubleClick");
        ((TextBox)Field(p, "projectNameTextBox")).Text = name;
        ((TextBox)Field(p, "targetTextBox")).Text = target;
        Click(p, "projectOkButton_Click");
    }

    // Runs open, which shows a modal T; drive runs once on that dialog while it is shown.
    static void WithDialog<T>(Action open, Action<T> drive) where T : Form
    {
        bool done = false;
        // A WinForms timer ticks on the UI thread, and the modal loop that open starts keeps
        // pumping messages, so drive runs while open is still blocked.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            T f = Application.OpenForms.OfType<T>().FirstOrDefault(o => o.Visible);
            // done stops a second drive if the dialog is still visible on a later tick.
            if (f != null && !done)
            {
                done = true;
                drive(f);
            }
        };
        timer.Start();
        try { open(); }
        finally { timer.Dispose(); }
        // Fails if no visible T appeared before open returned.
        Assert.True(done, typeof(T).Name + " was not shown");
    }

    // Runs open, which shows a font or colour dialog (a form of Mono's own that holds its dialog in
    // "owner"); choose sets the dialog, then OK is pressed.
    static void Choose(Action open, Action<CommonDialog> choose)
    {
        bool done = false;
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // ToArray takes a snapshot because pressing OK closes a form and changes OpenForms
            // during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo owner = f.GetType().GetField("owner", Any);
                // Only a visible form whose private owner field is set counts as the dialog, and
                // only the first one found is driven.
                if (done || !f.Visible || owner == null || owner.GetValue(f) == null) continue;
                done = true;
                choose((CommonDialog)owner.GetValue(f));
                // First throws if the form has no button labelled OK.
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            }
        };
        timer.Start();
        try { open(); }
        finally { timer.Dispose(); }
        Assert.True(done, "no dialog was shown");
    }

    /// <summary>
    /// A wrong field name leaves GetField null and throws on GetValue.
    /// </summary>
    static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

    static void Click(object target, string handler)
    {
        // Handlers must take exactly (sender, EventArgs); reflection throws on any other parameter
        // count.
        target.GetType().GetMethod(handler, Any).Invoke(target, new object[] { null, EventArgs.Empty });
    }

    // An RX project gets its embedded-function project from the RX template's MonitorEmbed/.
    [Fact]
    public void EmbedProject_FromOpenRxProject_CopiesRxFramework()
    {
        using (var form = MainForm())
        {
            WithDialog<ProjectForm>(() => Click(form, "menuItemNewProject_Click"), p =>
            {
                var list = (ListBox)Field(p, "mpuTypeListBox");
                // RX/RX62N is chosen by double click as in Fill, but with the name and target
                // filled in here.
                list.SelectedIndex = list.Items.IndexOf("RX/RX62N");
                Click(p, "mpuTypeListBox_DoubleClick");
                ((TextBox)Field(p, "projectNameTextBox")).Text = "Pt6Rx";
                ((TextBox)Field(p, "targetTextBox")).Text = dir + "/Pt6Rx.exe";
                Click(p, "projectOkButton_Click");
            });
            WithDialog<ProjectForm>(() => Click(form, "menuItemEmbedProject_Click"), p => Click(p, "projectOkButton_Click"));

            Assert.True(File.Exists(dir + "/Pt6RxEmbed/EmbedFunction/EmbedFunction.c"));
            // The embedded project's config folder gets the RX linker script RX62N.lds, not
            // 3048.lds.
            Assert.True(File.Exists(dir + "/Pt6RxEmbed/config/RX62N.lds"));
            Assert.Contains("Pt6RxEmbed.proj", File.ReadAllLines(App + "project/__project.menu"));
            Assert.Contains("Pt6RxEmbed", SerialTests.Log());
        }
    }

    // A rejected entry in 新規プロジェクト, then キャンセル: the open project stays open (its log can be saved).
    [Fact]
    public void NewProject_RejectedThenCancelled_KeepsOpenProject()
    {
        using (var form = MainForm())
        {
            NewProject(form, dir + "/Pt6Keep.exe", "Pt6Keep");
            // Yes answers any overwrite question; only the rejection message is asserted.
            using (var boxes = new Dialogs { Answer = "Yes" })
            {
                WithDialog<ProjectForm>(() => Click(form, "menuItemNewProject_Click"), p =>
                {
                    Fill(p, "", "Pt6Other");
                    Click(p, "projectCancelButton_Click");
                });
                Assert.Contains("ターゲットディレクトリを指定して下さい。", boxes.Messages);
                // Saving the log through the logging window's menu writes ___log__.txt in the
                // project's debug folder, which shows Pt6Keep is still the open project.
                Click(Application.OpenForms["LoggingForm"], "ログ保存ToolStripMenuItem_Click");
            }
            Assert.True(File.Exists(dir + "/__Debug_/___log__.txt"));
            Click(form, "menuFile_DropDownOpening");
            // The File menu's opening handler sets the embed item's state; it being enabled is
            // taken as a sign the project stayed open.
            Assert.True(((ToolStripMenuItem)Field(form, "menuItemEmbedProject")).Enabled);
        }
    }
}
