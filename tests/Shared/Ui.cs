// Test helper: a person's hand on the forms that a job opens. The jobs show their dialogs modally on the test's thread;
// a WinForms timer on that thread acts on each form as it shows, through the open form (fields, buttons, Close).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Ui
{
    /// <summary>
    /// Only the first step is offered to each form, so steps apply in queued order.
    /// </summary>
    static readonly List<Func<Form, bool>> steps = new List<Func<Form, bool>>();
    /// <summary>
    /// A form is offered a step at most once, even while it stays open over later ticks.
    /// </summary>
    static readonly HashSet<Form> handled = new HashSet<Form>();
    static Timer timer;
    public static readonly List<string> Seen = new List<string>();   // caption | text of every form acted on

    // Queues an action for the next shown form of type T (in order); returns at once.
    // The action runs just after the timer's tick (Mono's timer does not tick during its own handler), so that a box it opens meets the next step.
    public static void On<T>(Action<T> act) where T : Form => steps.Add(f => { if (!(f is T t)) return false; f.BeginInvoke(new Action(() =>
        { try { act(t); } catch (Exception e) { Seen.Add("! " + e.Message); f.Close(); } }));   // a failing action closes its form: the test fails, not hangs
        return true; });
    // Queues closing the next message box with the button of that text (OK, Yes, ...).
    public static void OnMessageBox(string button = "OK") => steps.Add(f =>
    {
        if (!f.GetType().FullName.Contains("MessageBox")) return false;
        Click(f, button);
        return true;
    });
    public static int Pending => steps.Count;
    public static void Reset() { steps.Clear(); handled.Clear(); Seen.Clear(); }

    public static void Start()
    {
        // The timer is created once and outlives tests. Reset empties the queue but leaves the
        // timer running.
        if (timer != null) return;
        timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var open = Application.OpenForms.Cast<Form>().ToList();
            // While a box is visible only it is considered, so the form beneath it waits.
            var box = open.FirstOrDefault(f => f.Visible && f.GetType().FullName.Contains("MessageBox"));   // a box over a form comes first
            foreach (Form f in box != null ? new List<Form> { box } : open)
            {
                if (!f.Visible || handled.Contains(f) || steps.Count == 0) continue;
                // Non-modal forms are never acted on.
                if (f.GetType().FullName.Contains("MessageBox") || f.Modal)
                {
                    var step = steps[0];
                    // A form is marked handled before its step runs. If the step does not match
                    // it, the step stays queued, but that form is never offered again.
                    handled.Add(f);
                    Seen.Add(f.Text + " | " + Text(f));
                    if (step(f)) steps.RemoveAt(0);
                }
            }
        };
        timer.Start();
    }

    // The message a message box shows, or the form's text.
    public static string Text(Form f)
    {
        // Takes the first private string field whose name contains "text". Without one it falls
        // back to the caption.
        var fi = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.FieldType == typeof(string) && x.Name.Contains("text"));
        return fi?.GetValue(f) as string ?? f.Text;
    }

    // What a person does in a table cell: type the text, then leave the cell (the grid validates it).
    public static void Type(DataGridView g, int col, int row, string text)
    {
        g.CurrentCell = g[col, row]; g.BeginEdit(true); g.EditingControl.Text = text; g.EndEdit();
    }

    // What a person does in a text box: type the text, each key through the box's key filter, then leave the box (it validates).
    public static void Type(TextBox t, string text)
    {
        t.Text = "";
        foreach (char c in text)
        {
            var e = new KeyPressEventArgs(c);
            // OnKeyPress is protected, hence the reflection. A key the handler marks Handled is
            // dropped, as a real filter would drop it.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t, new object[] { e });
            if (!e.Handled) t.Text += c;
        }
        // The Cancel result is ignored, so the text stays even if validation rejects it.
        typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t, new object[] { new System.ComponentModel.CancelEventArgs() });
    }

    public static T Find<T>(Control root, string name) where T : Control =>
        (T)root.Controls.Find(name, true).FirstOrDefault() ?? throw new InvalidOperationException(name + " not found on " + root.Name);

    public static void Click(Control root, string textOrName)
    {
        // Text is compared with "&" markers removed, so "&OK" matches "OK".
        var b = All(root).OfType<ButtonBase>().FirstOrDefault(x => x.Name == textOrName || x.Text.Replace("&", "") == textOrName)
                ?? throw new InvalidOperationException("button " + textOrName + " not found on " + root.Text);
        // PerformClick exists only on Button, so check boxes and radio buttons get OnClick
        // directly.
        if (b is Button btn) btn.PerformClick(); else b.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
    }

    public static IEnumerable<Control> All(Control root)
    {
        // Depth-first, with each parent before its children.
        foreach (Control c in root.Controls) { yield return c; foreach (var d in All(c)) yield return d; }
    }
}
