using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reads and closes the modal dialogs that the code under test opens.
/// </summary>
internal static class Dialogs
{
    /// <summary>
    /// Runs action on this thread; each dialog it opens goes to the next answer, then closes. The
    /// forms it opened are returned, so a test can also tell that none opened.
    /// </summary>
    internal static List<Form> Answer(Action action, params Action<Form>[] answers)
    {
        List<Form> opened = new List<Form>();
        List<Form> seen = new List<Form>(Application.OpenForms.Cast<Form>());
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += (sender, e) =>
        {
            Form form = Newest(seen);
            if (form == null)
                return;
            seen.Add(form);
            opened.Add(form);
            if (opened.Count <= answers.Length)
                answers[opened.Count - 1](form);
            form.Close();
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return opened;
    }

    /// <summary>
    /// Waits for a dialog that another thread opens, and gives it to answer on its own thread.
    /// </summary>
    internal static void AnswerOther(Action<Form> answer)
    {
        Form form = null;
        WaitFor(() => (form = Newest(new List<Form>())) != null);
        Assert.NotNull(form);
        form.Invoke((Action)(() =>
        {
            answer(form);
            form.Close();
        }));
        // The next dialog is told apart from this one only once this one is gone.
        WaitFor(() => !form.Visible);
    }

    /// <summary>
    /// Waits up to ten seconds for condition, handling this thread's window messages meanwhile.
    /// </summary>
    internal static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 200 && !condition(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }

    /// <summary>
    /// What action writes to the console, where the host stand-in's command line goes.
    /// </summary>
    internal static string ConsoleOutput(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The text of a message box: Mono's message box form keeps it in a private field.
    /// </summary>
    internal static string MessageText(Form form)
    {
        FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        return (string)field.GetValue(form);
    }

    private static Form Newest(List<Form> seen)
    {
        Form newest = null;
        foreach (Form form in Application.OpenForms)
        {
            if (form.Visible && !seen.Contains(form))
                newest = form;
        }
        return newest;
    }
}
