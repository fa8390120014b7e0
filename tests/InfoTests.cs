using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor, information collection: a template project (H8/3048) with a global struct
// holding a bit-field is built through CompilerForm (h8300-hms tools through stubs/h8tools), then
// the main window's 情報収集 menu decodes the image with the MCU tables of H8/DAT, annotates the
// listings, merges the break table, loads the text and label tables and writes the struct
// member table.
public class InfoTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "h8info" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
    readonly ArrayList toolInfo = DBMparentForm.stToolInfoArry, registers = DBMparentForm.RegisterNmaeArray, sfr = DBMparentForm.GetSFR();
    readonly byte[] mcu = DBMparentForm.MCUno;
    readonly string appDir = DBMparentForm.stDBCurrentDirectory;
    readonly DBMparentForm parent = new DBMparentForm();

    public InfoTests()
    {
        BuildTests.MakeTemplateProject(dir);
        // a global struct with a bit-field
        File.AppendAllText(dir + "main/main.c", "typedef struct {\n\tUINT8 mode;\n\tstruct {\n\t\tUINT8 level : 3;\n\t\tUINT8 flag : 1;\n\t} bit;\n\tUINT32 total;\n} STATE;\nSTATE state;\n");

        DBMparentForm.stDBCurrentDirectory = Application.StartupPath + "/";
        DBMparentForm.stTargetPath = dir;
        DBMparentForm.stTargetFileName = "Project1.exe";
        DBMparentForm.stDebugPath = dir + "__Debug_\\";
        DBMparentForm.stMpuTypeInfo = "H8/3048,4,BIG,H8Register.dat,H8Instruction.dat,H8Mnemonic.dat,H8ByteSize.dat,H8Operation.dat,H8SFR.dat";
        DBMparentForm.stMpuModelType = "3048";
        DBMparentForm.stDataEndianType = "BIG";
        DBMparentForm.MCUno = new byte[] { DBMparentForm.H8S, 0 };
        BuildTests.UseTools(dir);
        DBMparentForm.RecordSourceDateArray = new ArrayList();
        parent.Show();
    }

    public void Dispose()
    {
        parent.Close();
        parent.Dispose();
        DBMparentForm.stToolInfoArry = toolInfo;
        DBMparentForm.RegisterNmaeArray = registers;
        DBMparentForm.SaveSFR(sfr);
        DBMparentForm.MCUno = mcu;
        DBMparentForm.stDBCurrentDirectory = appDir;
        DBMparentForm.stTargetPath = DBMparentForm.stDebugPath = DBMparentForm.stMpuTypeInfo = DBMparentForm.stDataEndianType = "";
        DBMparentForm.bFormClosedRequestFlag = false;
        try { Directory.Delete(dir, true); } catch { }
    }

    [Fact]
    public void InformationCollection_AnnotatesListings_LoadsTables_WritesStructMembers()
    {
        // a struct with a two-dimensional array member
        File.AppendAllText(dir + "main/main.c", "typedef struct {\n\tUINT16 cell[2][2];\n} GRID;\nGRID grid;\n");
        Assert.Empty(BuildTests.BuildAndCollect(parent).Messages);
        Assert.Contains("情報収集終了", SerialTests.Log());

        // the source view's listing: address, machine code and line columns on each instruction
        string[] listing = File.ReadAllLines(dir + "main/main.lstobj");
        Assert.Equal("; Debug Moniter Assembly List", listing[0].TrimStart('\uFEFF'));
        string countUp = DBMparentForm.strctTextA2L.First(t => t.stFunc == "_count_up").stAddrerss.ToUpper();
        Assert.Contains(listing, l => l.StartsWith(countUp + " 01006DF6") && l.EndsWith("\tmov.l\ter6,@-er7"));
        Assert.Contains(listing, l => l.Contains(" 5E" + countUp.Substring(2) + " ") && l.EndsWith("\tjsr\t@_count_up"));
        Assert.Equal("; Debug Moniter Assembly List", File.ReadAllLines(dir + "Interrupt/Interrupt.lstobj")[0].TrimStart('\uFEFF'));

        // the merged break table: the C lines (from the build) and the assembler lines of crt0.s
        Assert.False(File.Exists(dir + "__Debug_/__AsmBreakMerge_.a2l"));
        Assert.Contains(DBMparentForm.strctTextA2L, t => t.stSourceType == "a" && t.stModule.EndsWith("crt0.lstobj") && t.stFunc == "clear_bss");
        Assert.Contains(DBMparentForm.strctTextA2L, t => t.stSourceType == "c" && t.stModule.EndsWith("main\\main.c") && t.stFunc == "_main");

        // the label table and the struct member table (offset, bit width, bit start from bit 0)
        var state = DBMparentForm.strctLabelA2L.Single(l => l.stLabel == "_state");
        Assert.Equal(10, state.iDataType);
        Assert.Equal("[1]", state.stArrangement);
        Assert.Equal(new[] {
            "state.mode,1,10,1,1,0,-1,-1", "state.bit.level,1,10,1,1,1,3,5",
            "state.bit.flag,1,10,1,1,1,1,4", "state.total,6,10,4,4,4,-1,-1" },
            File.ReadAllLines(dir + "__Debug_/state.struni.txt").Select(l => l.TrimStart('\uFEFF')));
        Assert.Equal(new[] { "grid.cell[0][0],5,10,2,8,0,-1,-1", "grid.cell[0][1],5,10,2,8,2,-1,-1",
            "grid.cell[1][0],5,10,2,8,4,-1,-1", "grid.cell[1][1],5,10,2,8,6,-1,-1" },
            File.ReadAllLines(dir + "__Debug_/grid.struni.txt").Select(l => l.TrimStart('\uFEFF')));

        // the MCU's registers and SFRs from the files the MCU record names
        Assert.Equal(43, DBMparentForm.RegisterNmaeArray.Count);
        Assert.Equal("40,PC,4,00000000,00000000", DBMparentForm.RegisterNmaeArray[40]);
        Assert.Contains("00FFFFCA,1,P5DR,Port 5 data", DBMparentForm.GetSFR().Cast<string>());

        // run again without a new build: the C listings start again from the build's copy
        string a2l = File.ReadAllText(dir + "__Debug_/__usertext_.a2l");
        using (new Dialogs())
        {
            BuildTests.Click(parent, "menuItemInformation_Click");
        }
        Assert.Equal(a2l, File.ReadAllText(dir + "__Debug_/__usertext_.a2l"));
    }

    [Fact]
    public void Decoding_FirstByteMaskedToItsGroup_TriesEveryRowOfTheGroup()
    {
        // bcc (44: not the group's first row), mov.w @aa:24,r2 (6B: a later row of the 6x group), rts
        var inst = new InstComponent();
        inst.GetMCUInstructionInfo(Application.StartupPath + "/H8/DAT/H8Instruction.dat");
        inst.MakeISAM();
        DBMparentForm.MnemonicByteArray = new byte[] { 0x44, 0x08, 0x6B, 0x22, 0x00, 0xFF, 0xF9, 0x30, 0x54, 0x70 };
        DBMparentForm.arrayMnemonicAddrInfo = new ArrayList();
        DBMparentForm.ulTextStepAddress = 0x1000;
        DBMparentForm.ulTextEndAddress = 0x100A;
        MethodInfo decode = typeof(InstComponent).GetMethod("MnemonicAnalysis", BindingFlags.NonPublic | BindingFlags.Instance);
        using (var dialogs = new Dialogs())
        {
            while ((int)decode.Invoke(inst, null) >= 0) { }
            Assert.Empty(dialogs.Messages);
        }
        // "row,address,offset" per instruction
        Assert.Equal(new[] { "4096,0", "4098,2", "4104,8" },
            DBMparentForm.arrayMnemonicAddrInfo.Cast<string>().Select(e => e.Substring(e.IndexOf(',') + 1)));
    }

    [Fact]
    public void MemberOffsets_ReadFromOffsetObject_NothingWrittenWithoutMain()
    {
        string offset = dir + "__Debug_/offset/";
        Directory.CreateDirectory(offset);
        var members = new ArrayList { "state.mode,1,10,1,1", "state.total,6,10,4,4" };
        File.WriteAllText(offset + "offset.o", "_main:\n\tmov.l\t#_state,er2\n\tmov.l\ter2,@(-4,er6)\n\tmov.l\t#_state+4,er2\n");
        new InstComponent().MakeOffsetValue(offset, members);
        Assert.Equal(new[] { "state.mode,1,10,1,1,0", "state.total,6,10,4,4,4" }, File.ReadAllLines(dir + "__Debug_/state.struni"));

        // the compile stopped before main: the read ends at the end of the file
        File.Delete(dir + "__Debug_/state.struni");
        File.WriteAllText(offset + "offset.o", "\t.file\t\"offset.c\"\n");
        Assert.True(Task.Run(() => new InstComponent().MakeOffsetValue(offset, members)).Wait(10000));
        Assert.False(File.Exists(dir + "__Debug_/state.struni"));
    }

    [Fact]
    public void RegisterEdit_KeepsTheFiveFieldEntry()
    {
        new InstComponent().GetRegisterInfo(Application.StartupPath + "/H8/DAT/H8Register.dat");
        // CCR, then E1 (the upper half of ER1): value and previous value, as RegisterForm reads them
        ArrayList names = new InstComponent().H8_RemakeRegisterValue(41, DBMparentForm.RegisterNmaeArray, "84");
        Assert.Equal("41,CCR,1,84,00", names[41]);
        names = new InstComponent().H8_RemakeRegisterValue(9, names, "1234");
        Assert.Equal("1,ER1,4,12340000,00000000", names[1]);
    }

    [Fact]
    public void LineTable_AfterLoopAndBranchLabels_FollowsTheObjectsLineInfo()
    {
        // lines 13, 16 and 19 start at compiler labels (.L3:, .L5:, .L7:) that branches jump to
        File.WriteAllText(dir + "main/main.c", "#include \"type_def.h\"\n#include \"iodefine.h\"\n"
            + "UINT32 counter;\nUINT16 total;\n\nint main(void)\n{\n\tint i;\n\tP5DDR = 0xFF;\n"
            + "\tfor (i = 0; i < 4; i++) {\n\t\ttotal += i;\n\t}\n\tif (total > 5) {\n\t\tcounter = 1;\n\t} else {\n\t\tcounter = 2;\n\t}\n"
            + "\twhile (1) {\n\t\tcounter++;\n\t}\n\treturn 0;\n}\n");
        Assert.Empty(BuildTests.BuildAndCollect(parent).Messages);

        // objdump's line info: each line's first instruction after its nop (a function's first line has none)
        var objdump = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("h8300-hms-objdump", "-d -l -z " + dir + "Project1.exe") { RedirectStandardOutput = true, UseShellExecute = false });
        var expected = new ArrayList();
        string line = null;
        foreach (string l in objdump.StandardOutput.ReadToEnd().Split('\n'))
        {
            var m = System.Text.RegularExpressions.Regex.Match(l, @"main\.c:(\d+)$|^ +(\w+):\t[\w ]+\t(\S+)");
            if (m.Groups[1].Success) line = m.Groups[1].Value;
            else if (m.Success && line != null && m.Groups[3].Value != "nop") { expected.Add(m.Groups[2].Value.PadLeft(8, '0') + "," + line); line = null; }
        }
        Assert.Equal(expected.Cast<string>(), File.ReadAllLines(dir + "__Debug_/__usertext_.a2l").Select(l => l.Split(','))
            .Where(f => f[4] == dir + "main\\main.c").Select(f => f[0] + "," + f[5]));
        // the listing in address order
        var addresses = File.ReadAllLines(dir + "main/main.lstobj").Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, "^[0-9A-F]{8} ")).Select(l => l.Substring(0, 8)).ToList();
        Assert.Equal(addresses.OrderBy(a => a), addresses);
    }

    // The table's last group (first byte 01) has no row for 01 00: the scan ends with its message.
    [Fact]
    public void Decoding_LastGroupOfTheTableWithoutMatch_EndsTheScanWithItsMessage()
    {
        File.WriteAllText(dir + "table.dat", "#\n0,0,0,0,0,65535,2,0,2,0,0,\n1,0,0,0,1,65535,2,384,2,1,0,\n");
        var inst = new InstComponent();
        inst.GetMCUInstructionInfo(dir + "table.dat");
        inst.MakeISAM();
        DBMparentForm.MnemonicByteArray = new byte[] { 0x01, 0x00 };
        DBMparentForm.arrayMnemonicAddrInfo = new ArrayList();
        DBMparentForm.ulTextStepAddress = 0x1000;
        DBMparentForm.ulTextEndAddress = 0x1002;
        MethodInfo decode = typeof(InstComponent).GetMethod("MnemonicAnalysis", BindingFlags.NonPublic | BindingFlags.Instance);
        using (var dialogs = new Dialogs())
        {
            Assert.Equal(-1, (int)decode.Invoke(inst, null));
            Assert.StartsWith("1000=[100]の機械語は有りません。", dialogs.Messages.Single());
        }
    }

    // RX: a constant record at 0x800, below the code at 0x1000 that holds the variable vector
    // table; the table is read from the code part.
    [Fact]
    public void RXVariableVector_ReadFromTheCodePart_AfterLeadingConstants()
    {
        string fixedVector = DBMparentForm.stVectorAddress, vector = DBMparentForm.stVariablVectorAddress, library = DBMparentForm.ROM_Array_info[0, 1];
        ulong textStart = DBMparentForm.ulTextStartAddress;
        try
        {
            File.WriteAllText(dir + "config/3048.lds", "MEMORY {\n\tFIXEDVECT : ORIGIN = 0xFFFFFFF0, LENGTH = 0x10\n"
                + "\tVECT : ORIGIN = 0x00001000, LENGTH = 0x400\n\tLibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0\n}\n");
            byte[] code = Enumerable.Range(0, 1024).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(dir + "__Debug_/Mnemonic.bin", new byte[] { 0x00, 0x08, 0, 0, 4, 0, 0, 0, 0xAA, 0xBB, 0xCC, 0xDD,
                0x00, 0x10, 0, 0, 0x00, 0x04, 0, 0 }.Concat(code).ToArray());
            DBMparentForm.ulTextStartAddress = 0x1000;
            new InstComponent().GetRXInteMachineSize();
            Assert.Equal(code, File.ReadAllBytes(dir + "__Debug_/__VariablVectorAddress.bin"));
        }
        finally
        {
            DBMparentForm.stVectorAddress = fixedVector; DBMparentForm.stVariablVectorAddress = vector;
            DBMparentForm.ROM_Array_info[0, 1] = library; DBMparentForm.ulTextStartAddress = textStart;
        }
    }
}
