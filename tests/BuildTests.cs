using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor, build: an H8/3048 project made from the template folder (H8/) is built with the
// h8300-hms toolchain through the stand-ins in stubs/h8tools (CompilerForm, then the nm/addr2line
// pass of Addr2LineComponent), and its modules are put into the ROM library (RomModuleSpecifyForm).
public class BuildTests : IDisposable
{
    static readonly string tools = Path.GetFullPath(Path.Combine(Application.StartupPath, "..", "..", "stubs", "h8tools")) + "/";
    readonly string dir = Path.Combine(Path.GetTempPath(), "h8build" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
    readonly ArrayList toolInfo = DBMparentForm.stToolInfoArry;
    readonly DBMparentForm parent = new DBMparentForm();

    public BuildTests()
    {
        MakeTemplateProject(dir);
        // the editor of the tool settings records the file it is asked to show
        File.WriteAllText(dir + "editor", "#!/bin/sh\necho \"$1\" > " + dir + "shown\n");
        System.Diagnostics.Process.Start("chmod", "+x " + dir + "editor").WaitForExit();

        DBMparentForm.stTargetPath = dir;
        DBMparentForm.stTargetFileName = "Project1.exe";
        DBMparentForm.stDebugPath = dir + "__Debug_\\";
        DBMparentForm.stMpuModelType = "3048";
        UseTools(dir);
        DBMparentForm.RecordSourceDateArray = new ArrayList();
        parent.Show();
    }

    /// The tool settings of the project in dir (its editor "editor", the stand-ins' folder, prefix
    /// h8300-hms-); make finds the compiler stand-in on PATH. The other build tests use it too.
    internal static void UseTools(string dir)
    {
        DBMparentForm.stToolInfoArry = new ArrayList { dir, "editor", "", "", tools, "", "h8300-hms-" };
        string path = Environment.GetEnvironmentVariable("PATH");
        if (!path.Contains(tools)) Environment.SetEnvironmentVariable("PATH", tools + ":" + path);
    }

    /// Debug build through the build window, then 情報収集 from the main window's menu; the
    /// message boxes shown meanwhile are returned. The other build tests use it too.
    internal static Dialogs BuildAndCollect(DBMparentForm parent)
    {
        var dialogs = new Dialogs();
        DBMparentForm.sourceTreeDirArray = DBMparentForm.ToTreeDirData();
        DBMparentForm.sourceTreeData = DBMparentForm.ToTreeFileData();
        var form = new CompilerForm();
        form.Show();
        Click(form, "buttonBuild_Click");
        Click(parent, "menuItemInformation_Click");
        dialogs.Dispose();
        return dialogs;
    }

    /// The template folder copied as ProjectForm copies it for H8/3048 (main\3048.h becomes
    /// iodefine.h, Interrupt\3048.c/.h become Interrupt.c/.h), with the project's make files.
    internal static void MakeTemplateProject(string dir)
    {
        string template = Path.Combine(Application.StartupPath, "H8") + "/";
        string[][] files = {
            new[] { "config", "3048.lds", "3048.lds" }, new[] { "asm", "crt0.s", "crt0.s" },
            new[] { "RomLibrary", "RomLibrary.h", "RomLibrary.h" },
            new[] { "main", "main.c", "main.c" }, new[] { "main", "type_def.h", "type_def.h" },
            new[] { "main", "3048.h", "iodefine.h" }, new[] { "Interrupt", "3048.c", "Interrupt.c" },
            new[] { "Interrupt", "3048.h", "Interrupt.h" } };
        int[] group = { 0, 1, 2, 3, 3, 3, 4, 4 };
        Directory.CreateDirectory(dir + "__Debug_");
        string tree = "";
        for (int i = 0; i < files.Length; i++)
        {
            Directory.CreateDirectory(dir + files[i][0]);
            File.Copy(template + files[i][0] + "/" + files[i][1], dir + files[i][0] + "/" + files[i][2]);
            tree += group[i] + "\n" + dir + files[i][0] + "\\\n" + files[i][2] + "\n";
        }
        File.WriteAllText(dir + "__Debug_/__Soucetree_.debug", tree);
        foreach (string name in new[] { "makefile", "compil.make", "wMake.bat" })
        {
            File.Copy(template + name, dir + name);
        }
        File.WriteAllText(dir + "RomLibrarySection.h", "#define\t_RomLibrarySection\t\t(0)\n");
        File.WriteAllText(dir + "ASMLibrarySection.inc", ".section P, \"ax\"\n");
    }

    public void Dispose()
    {
        parent.Close();
        parent.Dispose();
        DBMparentForm.stToolInfoArry = toolInfo;
        DBMparentForm.stTargetPath = DBMparentForm.stDebugPath = "";
        DBMparentForm.bFormClosedRequestFlag = false;
        try { Directory.Delete(dir, true); } catch { }
    }

    internal static void Click(Form form, string handler)
    {
        form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
    }

    /// Opens a window through the main window's menu item and, once it shows, runs the action on
    /// it; message boxes are answered and recorded.
    Dialogs Menu<T>(string menuItem, Action<T> action) where T : Form
    {
        var dialogs = new Dialogs();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (form != null && form.Visible)
            {
                timer.Stop();
                action(form);
            }
        };
        timer.Start();
        Click(parent, menuItem);
        timer.Dispose();
        dialogs.Dispose();
        return dialogs;
    }

    /// Build → ビルド, then the build window's build (or rebuild) button.
    Dialogs Build(string button = "buttonBuild_Click")
    {
        return Menu<CompilerForm>("menuItemCompile_Click", form => Click(form, button));
    }

    /// Build → ROMモジュール指定: main.c checked or not, then save.
    void RomModule(bool check)
    {
        Menu<RomModuleSpecifyForm>("menuItemRomModule_Click", form =>
        {
            var list = (CheckedListBox)typeof(RomModuleSpecifyForm).GetField("moduleSpecifyListBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            list.SetItemChecked(list.Items.IndexOf(dir + "main\\main.c"), check);
            Click(form, "保存ToolStripMenuItem_Click");
            form.Close();
        });
    }

    string Debug(string name) { return File.ReadAllText(dir + "__Debug_/" + name); }

    string MainC { get { return dir + "main/main.c"; } }

    [Fact]
    public void Build_ThenRebuild_WritesImageAndSymbolFiles()
    {
        Assert.Empty(Build().Messages);
        Assert.Equal(1, DBMparentForm.iCompilStatus);
        Assert.Contains("コンパイル終了", SerialTests.Log());
        Assert.True(File.Exists(dir + "Project1.mot"));
        Assert.Contains(",T,_count_up", Debug("__allsect_.nm"));
        Assert.Contains(",T,_main", Debug("__Usertext_.nm"));
        Assert.Contains(",_counter,main.c," + dir + "main\\main.c,", Debug("__bss_label_.a2l"));
        Assert.Contains(",_tick_count,Interrupt.c,", Debug("__bss_label_.a2l"));
        Assert.False(File.Exists(dir + "shown"));         // no compiler message, no editor

        DateTime built = File.GetLastWriteTime(dir + "Project1.exe");
        File.SetLastWriteTime(dir + "Project1.exe", built.AddHours(-1));
        Assert.Empty(Build("buttonRebuild_Click").Messages);
        Assert.Equal(1, DBMparentForm.iCompilStatus);
        Assert.True(File.GetLastWriteTime(dir + "Project1.exe") > built.AddMinutes(-1));
        Assert.Contains(",Ct,", Debug("__usertext_.a2l"));
    }

    [Fact]
    public void AddressToLine_MarksFunctionLabelsAndCLines()
    {
        Build();
        string[] a2l = File.ReadAllLines(dir + "__Debug_/__usertext_.a2l");
        string[] source = File.ReadAllLines(MainC);
        string main = dir + "main\\main.c";
        string label = a2l.Single(l => l.Split(',')[1] == "Ct" && l.Split(',')[3] == "_count_up");
        string[] f = label.Split(',');
        // the function's own label, at its address in the image, on its source line
        Assert.Equal(new[] { f[0], "Ct", f[0], "_count_up", main, f[5], "c", "0" }, f);
        Assert.Contains(f[0] + ",T,_count_up", Debug("__Usertext_.nm"));
        Assert.Equal("{", source[int.Parse(f[5]) - 1]);
        // every statement line of main() has a C-line record (macro number 99)
        foreach (string statement in new[] { "\tP5DDR = 0xFF;", "\t\tcount_up();" })
        {
            int line = Array.IndexOf(source, statement) + 1;
            Assert.Contains(a2l, l => l.EndsWith("," + main + "," + line + ",c,99") && l.Contains(",t,") && l.Contains(",_main,"));
        }
        Assert.Equal(a2l.Length.ToString(), Debug("__usertext_.cnt"));
        Assert.Equal(8, a2l.Select(l => l.Split(',').Length).Distinct().Single());
    }

    [Fact]
    public void DataLabelWithoutDefinitionLine_StillWritesLabelFile()
    {
        // "flags" is not the token after its type, so no definition line is found for it
        File.AppendAllText(MainC, "UINT8 m, flags;\n");
        Assert.Empty(Build().Messages);
        string labels = Debug("__bss_label_.a2l");
        Assert.Contains(",_flags,main.c,", labels);
        Assert.Contains(",_m,main.c," + dir + "main\\main.c,", labels);
    }

    [Fact]
    public void SyntaxError_ShowsErrorsInEditor_AndBuildFails()
    {
        DBMparentForm.stTargetPath = dir.TrimEnd('/') + "\\";     // the project folder as the program keeps it
        Build();
        File.AppendAllText(MainC, "int broken(void) { return }\n");
        File.SetLastWriteTime(MainC, DateTime.Now.AddMinutes(1));
        Assert.Empty(Build().Messages);
        Assert.Equal(2, DBMparentForm.iCompilStatus);                 // make failed: not done
        Assert.EndsWith("コンパイルエラー\r\n>", SerialTests.Log());
        for (int i = 0; i < 50 && !File.Exists(dir + "shown"); i++) System.Threading.Thread.Sleep(100);
        Assert.Equal(dir + "err.txt", File.ReadAllText(dir + "shown").Trim());
        Assert.Contains("main.c", File.ReadAllText(dir + "err.txt"));
    }

    [Fact]
    public void BuildWithoutChange_SkipsMake()
    {
        Build();
        File.Delete(dir + "Project1.mot");
        Assert.Empty(Build().Messages);
        Assert.Equal(1, DBMparentForm.iCompilStatus);
        Assert.False(File.Exists(dir + "Project1.mot"));
    }

    [Fact]
    public void RomModule_MarkAndSave_EditsSource_UnmarkRestoresIt()
    {
        Build();
        string original = File.ReadAllText(MainC);
        RomModule(true);
        string marked = File.ReadAllText(MainC);
        Assert.Contains("#include \"RomLibrarySection.h\"\n#if\t_RomLibrarySection == 0\n", marked);
        Assert.Contains("void count_up(void) __ROM_LIBRARY_SECTION__;\n", marked);
        Assert.Contains("int main(void) __ROM_LIBRARY_SECTION__;\n", marked);
        Assert.Contains("UINT32 counter __RAM_LIBRARY_SECTION__;\n", marked);
        Assert.Contains("UINT16 step[4] __DEFAULT_ARRAY_SECTION__ = {1, 2, 3, 4};\n", marked);
        Assert.Contains("1," + dir + "main\\main.c", Debug("__RomModule_.info"));

        RomModule(false);
        Assert.Equal(original, File.ReadAllText(MainC));
    }

    // "up" ends "count_up", whose prototype comes first: each prototype is marked once.
    [Fact]
    public void RomModule_NameEndingAnotherFunctionsName_MarksItsOwnPrototypeOnce()
    {
        File.WriteAllText(MainC, File.ReadAllText(MainC).Replace("int main(void);", "int main(void);\nvoid up(void);")
            + "\nvoid up(void)\n{\n\tcounter++;\n}\n");
        Build();
        string original = File.ReadAllText(MainC);
        RomModule(true);
        string marked = File.ReadAllText(MainC);
        Assert.Contains("void count_up(void) __ROM_LIBRARY_SECTION__;\n", marked);
        Assert.Contains("void up(void) __ROM_LIBRARY_SECTION__;\n", marked);
        RomModule(false);
        Assert.Equal(original, File.ReadAllText(MainC));
    }

    [Fact]
    public void RomModule_KeepsBlockComments_AndSkipsLabelsWithoutLine()
    {
        Build();
        // a comment on a variable's line; a label whose declaration has no ';' on its line
        File.WriteAllText(MainC, File.ReadAllText(MainC)
            .Replace("UINT32 counter;", "UINT32 counter;\t/* steps */")
            .Replace("char message[6] = \"hello\";", "char message[6]\n\t= \"hello\";"));
        RomModule(true);
        string marked = File.ReadAllText(MainC);
        Assert.Contains("UINT32 counter __RAM_LIBRARY_SECTION__;\t/* steps */\n", marked);
        Assert.Contains("char message[6]\n", marked);
    }

    [Fact]
    public void RomModule_MarkedProject_Builds_IntoLibrarySections()
    {
        Build();
        RomModule(true);
        // a library area in the linker script, as the user gives it for the ROM library
        string lds = dir + "config/3048.lds";
        File.WriteAllText(lds, File.ReadAllText(lds).Replace("LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0", "LibraryROM : ORIGIN = 0x00010000, LENGTH = 0x1000"));
        File.SetLastWriteTime(MainC, DateTime.Now.AddMinutes(1));
        Assert.Empty(Build().Messages);
        Assert.Equal(1, DBMparentForm.iCompilStatus);
        string map = File.ReadAllText(dir + "Project1.map");
        Assert.Matches(@"\nROM_LIBR +0x0*10000 +0x\w+\n.*\n ROM_LIBR +0x0*10000 +0x\w+ main/main.lnkobj\n +0x0*10000 +count_up\n", map);
        Assert.Matches(@"\nRAM_LIBR +0x\w+ +0x4\n.*\n RAM_LIBR +0x\w+ +0x4 main/main.lnkobj\n +0x\w+ +counter\n", map);
    }

    [Fact]
    public void StructSentences_OrphanEndifRemoved_LaterPairsKept()
    {
        var component = new Addr2LineComponent();
        var lines = new ArrayList { "struct s {", "#endif", "#ifdef WIDE", "\tlong x;", "#endif", "};" };
        object[] args = { lines };
        typeof(Addr2LineComponent).GetMethod("ConditionStringCountCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(component, args);
        Assert.Equal(new[] { "struct s {", "#ifdef WIDE", "\tlong x;", "#endif", "};" }, ((ArrayList)args[0]).Cast<string>());
    }

    [Theory]
    [InlineData("0x1F", "0x1F")]
    [InlineData("16UL", "16")]
    public void DefineValue_LosesOnlyIntegerSuffix(string value, string result)
    {
        var component = new Addr2LineComponent();
        typeof(Addr2LineComponent).GetField("defineArray", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, new Hashtable { { "N", value } });
        Assert.Equal(result, typeof(Addr2LineComponent).GetMethod("SearchDefine", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(component, new object[] { "N" }));
    }

}
