using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Answers the modal dialogs a form opens while an action runs (Mono's message boxes and file
// dialogs are forms of its own): each message box's text is recorded and the box is closed; a file
// dialog gets the file name given (its Save/Open button is pressed) or, with null, is cancelled;
// with CloseForms, any other modal window is closed too.
sealed class Dialogs : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    // The button a message box is answered with ("Yes"); null closes it.
    public string Answer;
    public bool CloseForms;
    readonly Timer timer = new Timer { Interval = 300 };
    readonly HashSet<Form> seen = new HashSet<Form>();

    public Dialogs(string fileName = null)
    {
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(f));
                    var answer = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == Answer);
                    if (answer != null) answer.PerformClick(); else f.Close();
                }
                else if (f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")
                {
                    // Answered on the next tick: pressing a button while Mono's file view still
                    // makes its thumbnails deadlocks the dialog.
                    if (seen.Add(f)) continue;
                    var buttons = f.Controls.OfType<Button>().ToList();
                    if (fileName == null)
                    {
                        buttons.First(b => b.Text == "Cancel").PerformClick();
                        continue;
                    }
                    f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                    buttons.First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                }
                else if (CloseForms && f.Modal) f.Close();
            }
        };
        timer.Start();
    }

    public void Dispose() { timer.Dispose(); }
}
