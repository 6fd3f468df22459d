using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows on the test thread as a user would: the main window, its menus,
/// a pump for the work the handlers await, and a timer that answers the modal windows they open.
/// </summary>
static class UI
{
    /// <summary>A puzzle that the default techniques solve only with a locked candidate, and its answer.</summary>
    public const string LockedCandidatePuzzle = "407009825030008047058724010820400069700080400340910700080603070503201000104800200";
    public const string LockedCandidateAnswer = "417369825632158947958724316825437169791586432346912758289643571573291684164875293";

    public static DefaultWindow Start()
    {
        // Awaits in the handlers resume on this thread, where PumpUntil and the answering timer
        // run them.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var DW = new DefaultWindow();
        DW.Show();
        return DW;
    }

    /// <summary>The 81 digits (0 or '.' for a blank) as [column, row].</summary>
    public static int[,] Parse(string s)
    {
        var q = new int[9, 9];
        // Index 10 lands at [1, 1]. Any character but '.' is read as a digit, and s must hold at
        // least 81 characters.
        for (int i = 0; i < 81; i++) q[i % 9, i / 9] = s[i] == '.' ? 0 : s[i] - '0';
        return q;
    }

    public static string Answers(DefaultWindow DW) => Cells(DW, b => b.nAnswer);

    public static string Givens(DefaultWindow DW) => Cells(DW, b => b.nQuestion);

    static string Cells(DefaultWindow DW, Func<NumberPlaceMakerForm.Surface.ButtonEx, int> f)
    {
        var sb = new System.Text.StringBuilder();
        for (int y = 0; y < DW.BS.SurfaceSize.Height; y++)
            for (int x = 0; x < DW.BS.SurfaceSize.Width; x++)
                sb.Append(DW.BS.arrButton[x, y] == null ? "-" : f(DW.BS.arrButton[x, y]).ToString());
        return sb.ToString();
    }

    /// <summary>A DefaultWindow holding the puzzle, solved by 通常解析.</summary>
    public static DefaultWindow Solved(string puzzle)
    {
        var DW = Start();
        DW.BS.SetQuestionArray(Parse(puzzle));
        DW.BS.Examine(false, false);
        return DW;
    }

    /// <summary>Clicks the menu item found by its texts.</summary>
    public static void Menu(DefaultWindow DW, params string[] path)
    {
        ToolStripItemCollection items = DW.Controls.OfType<MenuStrip>().Single().Items;
        ToolStripMenuItem item = null;
        foreach (var text in path)
        {
            // Each text must match exactly one item at its level, or Single throws.
            item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
            items = item.DropDownItems;
        }
        // An empty path leaves item null, and this throws.
        item.PerformClick();
    }

    /// <summary>The control of type T in the form (at any depth), with the given text if one is given.</summary>
    public static T Find<T>(Control parent, string text = null) where T : Control
    {
        foreach (Control c in parent.Controls)
        {
            // Depth first in control order; the first match wins.
            if (c is T t && (text == null || c.Text == text)) return t;
            var found = Find<T>(c, text);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>Answers a file dialog with the path.</summary>
    public static void ChooseFile(Form dialog, string path)
    {
        // The file name box is the DropDown-style combo box among the first combo box's siblings.
        // The buttons are found by their English captions.
        Find<ComboBox>(dialog).Parent.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        (Find<Button>(dialog, "Save") ?? Find<Button>(dialog, "Open")).PerformClick();
    }

    /// <summary>Presses a key on the main window, as ProcessDialogKey receives it, and waits for the work it starts.</summary>
    public static void Key(DefaultWindow DW, Keys key)
    {
        // ProcessDialogKey is protected, so it is reached through reflection.
        typeof(DefaultWindow).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DW, new object[] { key });
        PumpUntil(() => DW.CurrentFormState == FormState.Default);
    }

    /// <summary>Drops the file on the window, as the desktop does, and waits for the work it starts.</summary>
    public static void Drop(DefaultWindow DW, string file)
    {
        var data = new DataObject(DataFormats.FileDrop, new[] { file });
        // OnDragDrop is protected, so it is raised through reflection and runs the DragDrop
        // handlers directly.
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(DW, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        PumpUntil(() => DW.CurrentFormState == FormState.Default);
    }

    public static void PumpUntil(Func<bool> done, int nTimeout = 120000)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            // DoEvents runs queued messages and awaited continuations. Sleep keeps the loop from
            // spinning. A TimeoutException ends it after nTimeout ms.
            Application.DoEvents();
            Thread.Sleep(2);
            if (sw.ElapsedMilliseconds > nTimeout) throw new TimeoutException();
        }
    }

    /// <summary>
    /// Runs the action; each modal window that opens meanwhile is handed to answer (by default it is closed).
    /// Returns the captions of the windows answered. A window still open after a minute is closed, so nothing hangs.
    /// </summary>
    public static List<string> Answering(Action action, Action<Form> answer = null)
    {
        var seen = new List<string>();
        // Forms open before the action are never answered.
        var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var opened = new Dictionary<Form, Stopwatch>();
        Exception failure = null;
        // This timer ticks on this thread, so it keeps firing inside the message loop of a dialog
        // the action is blocked on.
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            List<Form> forms;
            // A copy is taken because answering closes forms and changes OpenForms.
            lock (Application.OpenForms) { forms = Application.OpenForms.Cast<Form>().ToList(); }
            foreach (var f in forms.Where(f => f.Modal))
            {
                if (known.Add(f))
                {
                    seen.Add(f.Text);
                    opened[f] = Stopwatch.StartNew();
                    // Only the first failure is kept. The form is closed so the action can return,
                    // and the failure is rethrown at the end.
                    try { (answer ?? (x => x.Close()))(f); }
                    catch (Exception ex) { failure = failure ?? ex; f.Close(); }
                }
                else if (opened.TryGetValue(f, out var age) && age.ElapsedMilliseconds > 60000)
                {
                    failure = failure ?? new TimeoutException(f.Text + " was left open");
                    f.Close();
                }
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        // Thrown only after the timer is stopped, so no tick runs after this call.
        if (failure != null) throw failure;
        return seen;
    }
}
