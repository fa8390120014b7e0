/*
 * Fills in the MCU .mot maker form and checks its output. Each test gets a fresh, shown form and
 * its own temporary folder. A test sets radio buttons through private fields, then invokes the
 * private create handler while a Dialogs helper answers the Save dialog and collects messages. It
 * then compares the written file with the template shipped beside the program.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// 004 MakeMCUMotFile: MCU and clock chosen, 作成, the Save dialog answered; the template
// H8300Monitor.mot ships in the program folder.
public class MakeMCUMotFileTests : IDisposable
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Eight hex characters of a new GUID keep the folders of different runs apart; Dispose deletes
    /// the folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "mmf" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly MakeMCUMotFile.MakeMCUMotFile form = new MakeMCUMotFile.MakeMCUMotFile();

    public MakeMCUMotFileTests()
    {
        Directory.CreateDirectory(dir);
        form.Show();
    }

    public void Dispose()
    {
        form.Close();
        try { Directory.Delete(dir, true); } catch { }
    }

    /// <summary>
    /// Reads a private field; a misspelled name leaves GetField null, so GetValue throws and the
    /// test fails.
    /// </summary>
    T Field<T>(string name) { return (T)typeof(MakeMCUMotFile.MakeMCUMotFile).GetField(name, Any).GetValue(form); }

    Dialogs Make(string saveAs)
    {
        var dialogs = new Dialogs(saveAs);
        // The helper exists only for the duration of this handler call; null sender and
        // EventArgs.Empty are passed as the click's arguments.
        using (dialogs) typeof(MakeMCUMotFile.MakeMCUMotFile).GetMethod("makeButton_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
        return dialogs;
    }

    [Fact]
    public void CreateWritesTemplateWithRecord18PatchedAndItsChecksum()
    {
        Assert.Equal("Ver 1.000", Field<Label>("VersionLabel").Text);
        Field<RadioButton>("radioButton3067").Checked = true;
        Field<RadioButton>("radioButton12MHz").Checked = true;
        var output = Path.Combine(dir, "H83067_12MHz.mot");

        var dialogs = Make(output);

        Assert.Equal(new[] { "MOTファイルを作成しました。" }, dialogs.Messages);
        var template = File.ReadAllLines(Path.Combine(Application.StartupPath, "H8300Monitor.mot"));
        var written = File.ReadAllLines(output);
        Assert.Equal((byte)'S', File.ReadAllBytes(output)[0]);   // plain ASCII from the first byte, as objcopy reads it
        Assert.Equal(template.Length, written.Length);
        for (int i = 0; i < template.Length; i++)
        {
            // Only index 17, the eighteenth record, may differ; every other line must match the
            // template exactly.
            if (i != 17) Assert.Equal(template[i], written[i]);
        }
        // Count 22, address 0014, then MCU 03 and clock 09 in place of the first two data bytes.
        Assert.Equal("S12200140309" + template[17].Substring(12, 58), written[17].Substring(0, 70));
        int sum = 0;
        // Sums the 34 bytes from the count through the data, the hex pairs in characters 2 to 69.
        // Per the S-record rule, the checksum is the ones' complement of the low byte: a sum of
        // 0x1234 gives 0xFF - 0x34 = CB.
        for (int i = 2; i < 70; i += 2) sum += Convert.ToInt32(written[17].Substring(i, 2), 16);
        Assert.Equal((0xFF - sum % 256).ToString("X2"), written[17].Substring(70));
        // The next Save dialog opens in the folder of this file.
        Assert.Equal(dir, Field<SaveFileDialog>("saveFileDialog").InitialDirectory);
    }

    [Fact]
    public void CancelledSaveEndsQuietly()
    {
        // A null file name makes the Save dialog come back cancelled, so no message and no file
        // may follow.
        var dialogs = Make(null);
        Assert.Empty(dialogs.Messages);
        Assert.Empty(Directory.GetFiles(dir));
    }

    [Fact]
    public void HelpButtonShowsTheHelpFileAndKeepsTheFormOutOfHelpMode()
    {
        Assert.True(File.Exists(Path.Combine(Application.StartupPath, "HelpFile", "デバッグモニタMOTファイル作成.chm")));
        var e = new CancelEventArgs();
        using (new Dialogs()) typeof(MakeMCUMotFile.MakeMCUMotFile).GetMethod("MakeMCUMotFile_HelpButtonClicked", Any).Invoke(form, new object[] { form, e });
        // A cancelled HelpButtonClicked event keeps WinForms from putting the form into
        // question-mark help mode.
        Assert.True(e.Cancel);
    }
}
