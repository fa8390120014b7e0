/*
 * Drives the BitFieldExchange form through reflection as a user would: a header is written under a
 * fresh temp folder, picked through sourceButton_Click, a destination is typed or dropped, and
 * convStartButton_Click runs the conversion. The names in endListBox and the written files are
 * then checked; each output starts with one header line that Body skips. The outputs show that the
 * source's own folder name is kept under the destination, so src/inc/a.h goes to out/inc/a.h. Each
 * test gets its own form and folder, removed in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// 001 BitFieldExchange: sources chosen in the file dialog, a typed destination, Start.
public class BitFieldExchangeTests : IDisposable
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// A random 8-character suffix keeps the folders of separate test instances apart; xUnit builds
    /// a new instance for each test.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "bfe" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly BitFieldExchange.BitFieldExchange form = new BitFieldExchange.BitFieldExchange();

    public BitFieldExchangeTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "src", "inc"));
        form.Show();
    }

    public void Dispose()
    {
        form.Close();
        // Deletion errors are swallowed so a failed cleanup does not fail the test.
        try { Directory.Delete(dir, true); } catch { }
    }

    /// <summary>
    /// Reads a private instance field of the form by name; a wrong name makes GetField return null
    /// and throws NullReferenceException.
    /// </summary>
    T Field<T>(string name) { return (T)typeof(BitFieldExchange.BitFieldExchange).GetField(name, Any).GetValue(form); }
    void Click(string handler) { typeof(BitFieldExchange.BitFieldExchange).GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty }); }

    // Chooses src/inc/<name> in the file dialog (and src/inc/<also> as a multi-selection hands it
    // on), types the destination and presses Start.
    string[] Convert(string name, string text, string also = null)
    {
        File.WriteAllText(Path.Combine(dir, "src", "inc", name), text);
        // The dialog opens in the source folder, as a user would browse to it.
        Field<OpenFileDialog>("openFileDialog").InitialDirectory = Path.Combine(dir, "src", "inc");
        using (new Dialogs(Path.Combine(dir, "src", "inc", name))) Click("sourceButton_Click");
        // The second source is added straight to the combo box, after the first one chosen through
        // the dialog.
        if (also != null) Field<ComboBox>("sourceComboBox").Items.Add(Path.Combine(dir, "src", "inc", also));
        Field<ComboBox>("destinationComboBox").Text = dir + "/out/";
        // An empty Messages list is required while Start runs.
        using (var dialogs = new Dialogs()) { Click("convStartButton_Click"); Assert.Empty(dialogs.Messages); }
        return Field<ListBox>("endListBox").Items.Cast<object>().Select(o => o.ToString()).ToArray();
    }

    static string[] Body(string path) { return File.ReadAllLines(path).Skip(1).ToArray(); }

    [Fact]
    public void StartWritesEachSourceWithBitFieldMembersReversed()
    {
        var list = Convert("a.h", "struct s {\nunsigned char b0 : 1;\nunsigned char b1 : 2;\n};\nint x;\n");
        Assert.Equal(new[] { "a.h", "Finish" }, list);
        var output = Path.Combine(dir, "out", "inc", "a.h");
        Assert.StartsWith("// Bit Dfine Conversion", File.ReadLines(output).First());
        // The two bit-field members swap places; lines outside the block stay in order.
        Assert.Equal(new[] { "struct s {", "unsigned char b1 : 2;", "unsigned char b0 : 1;", "};", "int x;" }, Body(output));
    }

    // In one run, a file that ends inside a bit-field block keeps its buffered lines and must not
    // leave the next one "inside a block".
    [Fact]
    public void FileEndingInsideABlock_KeepsItsLines_NextFileStartsOutside()
    {
        File.WriteAllText(Path.Combine(dir, "src", "inc", "b.h"), "int first;\nint second;\n}\n");
        // a.h stops inside struct t with no closing brace; b.h follows in the same run.
        var list = Convert("a.h", "struct t {\nunsigned a : 4;\n", "b.h");
        Assert.Equal(new[] { "a.h", "b.h", "Finish" }, list);
        Assert.Equal(new[] { "struct t {", "unsigned a : 4;" }, Body(Path.Combine(dir, "out", "inc", "a.h")));
        // b.h's closing brace is copied as plain text, showing that the block state was not
        // carried over from a.h.
        Assert.Equal(new[] { "int first;", "int second;", "}" }, Body(Path.Combine(dir, "out", "inc", "b.h")));
    }

    [Fact]
    public void ExistingTargetIsKeptWhenOverwriteIsCancelled()
    {
        Directory.CreateDirectory(Path.Combine(dir, "out", "inc"));
        File.WriteAllText(Path.Combine(dir, "out", "inc", "a.h"), "old\n");
        File.WriteAllText(Path.Combine(dir, "src", "inc", "a.h"), "x : 1;\n}\n");
        Field<OpenFileDialog>("openFileDialog").InitialDirectory = Path.Combine(dir, "src", "inc");
        using (new Dialogs(Path.Combine(dir, "src", "inc", "a.h"))) Click("sourceButton_Click");
        Field<ComboBox>("destinationComboBox").Text = dir + "/out/";
        // One message is expected, and the target's text "old" must survive it.
        using (var dialogs = new Dialogs()) { Click("convStartButton_Click"); Assert.Single(dialogs.Messages); }
        Assert.Equal("old\n", File.ReadAllText(Path.Combine(dir, "out", "inc", "a.h")));
        // Only Finish is listed, so a.h is not reported as converted.
        Assert.Equal(new object[] { "Finish" }, Field<ListBox>("endListBox").Items.Cast<object>().ToArray());
    }

    // A source in a folder with capitals, into a destination folder dropped on its box.
    [Fact]
    public void SourceInFolderWithCapitals_IsConvertedIntoDroppedFolder()
    {
        Directory.CreateDirectory(Path.Combine(dir, "Mixed"));
        Directory.CreateDirectory(Path.Combine(dir, "out2", "drop"));
        File.WriteAllText(Path.Combine(dir, "Mixed", "Regs.h"), "x : 1;\n}\n");
        Field<OpenFileDialog>("openFileDialog").InitialDirectory = Path.Combine(dir, "Mixed");
        using (new Dialogs(Path.Combine(dir, "Mixed", "Regs.h"))) Click("sourceButton_Click");
        var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "out2", "drop") }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
        typeof(BitFieldExchange.BitFieldExchange).GetMethod("destinationComboBox_DragDrop", Any).Invoke(form, new object[] { null, drop });
        using (var dialogs = new Dialogs()) { Click("convStartButton_Click"); Assert.Empty(dialogs.Messages); }
        // The Mixed folder is recreated under the dropped folder with its capitals kept.
        Assert.Equal(new[] { "x : 1;", "}" }, Body(Path.Combine(dir, "out2", "drop", "Mixed", "Regs.h")));
    }
}
