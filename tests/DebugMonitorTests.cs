using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor: the main window and the conversion rules the child forms rest on.
public class DebugMonitorTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "dmtest" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly string endian = DBMparentForm.stDataEndianType;

    public DebugMonitorTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "__Debug_"));
    }

    public void Dispose()
    {
        DBMparentForm.stDataEndianType = endian;
        DBMparentForm.stDebugPath = "";
        DBMparentForm.bFormClosedRequestFlag = false;
        try { Directory.Delete(dir, true); } catch { }
    }

    // ---- hex / decimal conversion ----

    [Theory]
    [InlineData(0x1AUL, 4, "001A")]
    [InlineData(0xFFFFFFFFFUL, 8, "FFFFFFFFF")]   // never truncated
    [InlineData(0UL, 2, "00")]
    public void DecimalToHex_PadsUpperCase(ulong value, int digits, string hex)
    {
        Assert.Equal(hex, DBMparentForm.DecimalToHex(value, digits));
    }

    [Theory]
    [InlineData("12AB", new byte[] { 0x12, 0xAB })]
    [InlineData("ABC", new byte[] { 0x0A, 0xBC })]
    [InlineData("", new byte[0])]
    public void HexStringToByteArray_KeepsOrder(string hex, byte[] bytes)
    {
        Assert.Equal(bytes, DBMparentForm.HexStringToByteArray(hex));
    }

    [Theory]
    [InlineData("AABB", new byte[] { 0xAA, 0xBB }, new byte[] { 0xBB, 0xAA })]
    [InlineData("1f02", new byte[] { 0x1F, 0x02 }, new byte[] { 0x02, 0x1F })]
    public void AsciiHex_SameOrder_NumericReversed(string text, byte[] same, byte[] reversed)
    {
        byte[] ascii = System.Text.Encoding.ASCII.GetBytes(text);
        Assert.Equal(same, DBMparentForm.AsciiNumericBytesToBin(ascii));
        Assert.Equal(reversed, DBMparentForm.NumericBytesToBin(ascii));
    }

    [Theory]
    [InlineData("12G4z", "124")]
    [InlineData("G", "")]
    [InlineData("aF09", "aF09")]
    public void CheckHexKeyData_KeepsHexOnly(string text, string kept)
    {
        Assert.Equal(kept, DBMparentForm.CheckHexKeyData(text));
    }

    [Fact]
    public void CharToBinary_MsbFirst()
    {
        Assert.Equal("1000000100000001", DBMparentForm.CharToBinary(new byte[] { 0x81, 0x01 }));
    }

    // ---- endian handling ----

    [Theory]
    [InlineData("BIG", new byte[] { 0x12, 0x34 })]
    [InlineData("LITTLE", new byte[] { 0x34, 0x12 })]
    [InlineData("BI2", new byte[] { 0x34, 0x12 })]
    public void ConvertEndian_ReversesOnlyForBig(string type, byte[] result)
    {
        DBMparentForm.stDataEndianType = type;
        Assert.Equal(result, DBMparentForm.ConvertEndian(new byte[] { 0x34, 0x12 }));
    }

    [Theory]
    [InlineData("BIG", new byte[] { 0, 0, 0, 0, 0, 0, 0x10, 0x00 }, new byte[] { 0x00, 0x02 })]
    [InlineData("LITTLE", new byte[] { 0x00, 0x10, 0, 0, 0, 0, 0, 0 }, new byte[] { 0x02, 0x00 })]
    public void MakeTransHead_FieldsInTargetOrder(string type, byte[] address, byte[] dataLength)
    {
        DBMparentForm.stDataEndianType = type;
        byte[] head = DBMparentForm.MakeTransHead("mr", "1000", 4, 3, 2);
        Assert.Equal(18, head.Length);
        Assert.Equal(new byte[] { (byte)'m', (byte)'r', 5 }, Sub(head, 0, 3));
        Assert.Equal(address, Sub(head, 4, 8));
        Assert.Equal(new byte[] { 0, 3 }, Sub(head, 14, 2));
        Assert.Equal(dataLength, Sub(head, 16, 2));
    }

    [Fact]
    public void Make64to32x2_Address_TargetAddressFirst()
    {
        // The address as the receiver stores it (host order): 0xFF000001_00001234.
        string h = "", l = "";
        uint hv = 0, lv = 0;
        DBMparentForm.Make64to32x2_Address(new byte[] { 0x34, 0x12, 0, 0, 1, 0, 0, 0xFF }, ref l, ref lv, ref h, ref hv);
        Assert.Equal("00001234", l);
        Assert.Equal(0x1234u, lv);
        Assert.Equal("FF000001", h);
        Assert.Equal(0xFF000001u, hv);
    }

    // ---- address checks ----

    [Theory]
    [InlineData("FFFF00", 0xFFFF00L)]
    [InlineData("ffffffff", 0xFFFFFFFFL)]
    [InlineData("", -1L)]
    [InlineData("0x10", -1L)]
    [InlineData("100000000", -1L)]
    public void IsAddress_HexUpTo32Bits(string text, long value)
    {
        Assert.Equal(value, DBMparentForm.IsAddress(text));
    }

    [Fact]
    public void MakeElementNo_RowMajor()
    {
        Assert.Equal(new[] { "m[0][0]", "m[0][1]", "m[0][2]", "m[1][0]", "m[1][1]", "m[1][2]" },
            DBMparentForm.MakeElementNo(new[] { "", "2", "3" }, "m", 3, 6));
        Assert.Equal(new[] { "x" }, DBMparentForm.MakeElementNo(new[] { "", "1" }, "x", 3, 1));
    }

    // ---- main window ----

    static Dictionary<string, ToolStripMenuItem> MenuItems(DBMparentForm form)
    {
        var items = new Dictionary<string, ToolStripMenuItem>();
        foreach (FieldInfo f in typeof(DBMparentForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (f.Name.StartsWith("menuItem")) items[f.Name] = (ToolStripMenuItem)f.GetValue(form);
        }
        return items;
    }

    [Fact]
    public void MainWindow_StartsWithLoggingChild()
    {
        using (var form = new DBMparentForm())
        {
            form.Show();
            Application.DoEvents();
            Assert.Same(form, Application.OpenForms["DBMparentForm"]);
            Form log = Application.OpenForms["LoggingForm"];
            Assert.NotNull(log);
            Assert.Same(form, log.MdiParent);
            Assert.EndsWith("\\", DBMparentForm.stDBCurrentDirectory);
            form.Close();
        }
    }

    // The logging window saves to and loads from ___log__.txt in the project's __Debug_ folder.
    [Fact]
    public void LoggingMenu_SavesAndLoadsLog()
    {
        using (var form = new DBMparentForm())
        {
            form.Show();
            Application.DoEvents();
            DBMparentForm.stDebugPath = Path.Combine(dir, "__Debug_") + Path.DirectorySeparatorChar;
            var log = (LoggingForm)Application.OpenForms["LoggingForm"];
            log.LogView("hello\n");
            CloseBoxes(() => Invoke(log, "ログ保存ToolStripMenuItem_Click"));
            Assert.Equal(">hello\n>", File.ReadAllText(Path.Combine(dir, "__Debug_", "___log__.txt")));
            log.LogView("more");
            CloseBoxes(() => Invoke(log, "ログ読込みToolStripMenuItem_Click"));
            var box = (TextBox)typeof(LoggingForm).GetField("textBoxExeLog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
            Assert.Equal(">hello\n>", box.Text);
            form.Close();
        }
    }

    // Every menu entry opens its form (dialogs are closed again) without an exception.
    [Fact]
    public void EveryMenuEntry_OpensItsForm()
    {
        // No project open, as at a new start (earlier tests leave theirs in the statics).
        DBMparentForm.NewProjectClear();
        var errors = new List<string>();
        System.Threading.ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception.ToString());
        Application.ThreadException += onError;
        try
        {
            using (var form = new DBMparentForm())
            {
                form.Show();
                Application.DoEvents();
                foreach (var item in MenuItems(form))
                {
                    if (item.Key == "menuItemExit") continue;
                    try
                    {
                        // Forms' timers may open a box after the click too, so the events run inside.
                        CloseBoxes(() => { item.Value.PerformClick(); Application.DoEvents(); });
                    }
                    catch (Exception e)
                    {
                        errors.Add(item.Key + ": " + e);
                    }
                }
                CloseBoxes(form.Close);
            }
        }
        finally
        {
            Application.ThreadException -= onError;
        }
        Assert.True(errors.Count == 0, string.Join("\n", errors));
    }

    static void Invoke(object target, string handler)
    {
        target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
    }

    // Runs the action while a timer answers every modal window (message boxes, dialogs) with Yes/OK.
    static void CloseBoxes(Action action)
    {
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f.Modal)
                {
                    f.DialogResult = DialogResult.Yes;
                    f.Close();
                    break;
                }
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
    }

    static byte[] Sub(byte[] data, int start, int length)
    {
        byte[] part = new byte[length];
        Array.Copy(data, start, part, 0, length);
        return part;
    }
}
