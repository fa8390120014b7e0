/*
 * Tests the main window's logging window and its menu, driving them through reflection with
 * Dialogs answering every message box. Each test gets its own temporary folder containing a
 * __Debug_ subfolder. Dispose resets the DBMparentForm statics the tests change and deletes that
 * folder. The menu test clicks each ToolStripMenuItem field whose name starts with "menuItem" and
 * gathers every exception, whether thrown directly or reported by the message loop, into one
 * failure message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DebugMonitor;
using Xunit;

// 003 DebugMonitor: the main window's logging window and menu.
public class DebugMonitorTests : IDisposable
{
    /// <summary>
    /// Eight hex digits of a new GUID give each test instance its own folder, so a leftover log
    /// file from another test cannot satisfy the assertions.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "dmtest" + Guid.NewGuid().ToString("N").Substring(0, 8));

    public DebugMonitorTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "__Debug_"));
    }

    public void Dispose()
    {
        // These are static fields shared by every test, so they are cleared here or later tests
        // would still see this folder.
        DBMparentForm.stDebugPath = "";
        DBMparentForm.bFormClosedRequestFlag = false;
        try { Directory.Delete(dir, true); } catch { }
    }

    static Dictionary<string, ToolStripMenuItem> MenuItems(DBMparentForm form)
    {
        var items = new Dictionary<string, ToolStripMenuItem>();
        foreach (FieldInfo f in typeof(DBMparentForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (f.Name.StartsWith("menuItem")) items[f.Name] = (ToolStripMenuItem)f.GetValue(form);
        }
        return items;
    }

    // The logging window saves to and loads from ___log__.txt in the project's __Debug_ folder.
    [Fact]
    public void LoggingMenu_SavesAndLoadsLog()
    {
        using (var form = new DBMparentForm())
        {
            form.Show();
            Application.DoEvents();
            // This is set after the window shows and before the save, and the save writes
            // ___log__.txt into this folder.
            DBMparentForm.stDebugPath = Path.Combine(dir, "__Debug_") + Path.DirectorySeparatorChar;
            var log = (LoggingForm)Application.OpenForms["LoggingForm"];
            log.LogView("hello\n");
            using (new Dialogs { Answer = "Yes" }) Invoke(log, "ログ保存ToolStripMenuItem_Click");
            Assert.Equal(">hello\n>", File.ReadAllText(Path.Combine(dir, "__Debug_", "___log__.txt")));
            log.LogView("more");
            using (new Dialogs { Answer = "Yes" }) Invoke(log, "ログ読込みToolStripMenuItem_Click");
            // The load replaces the window's text with the file's contents, so the "more" written
            // after the save is gone.
            Assert.Equal(">hello\n>", SerialTests.Log());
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
        // Exceptions that the message loop catches while handling a click come through this event
        // rather than out of PerformClick, so they are collected as well.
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
                    try
                    {
                        // Forms' timers may open a box after the click too, so the events run inside.
                        using (new Dialogs { Answer = "Yes", CloseForms = true })
                        {
                            item.Value.PerformClick();
                            Application.DoEvents();
                        }
                    }
                    catch (Exception e)
                    {
                        errors.Add(item.Key + ": " + e);
                    }
                }
                // Closing the main window may raise a question box, which is answered Yes.
                using (new Dialogs { Answer = "Yes", CloseForms = true }) form.Close();
            }
        }
        finally
        {
            // The handler is detached in finally because ThreadException is static and would
            // otherwise outlive this test.
            Application.ThreadException -= onError;
        }
        Assert.True(errors.Count == 0, string.Join("\n", errors));
    }

    static void Invoke(object target, string handler)
    {
        // The handler receives a null sender together with EventArgs.Empty.
        target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
    }
}
