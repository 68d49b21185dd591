/*
 * Builds RibbonCommands from "kind|argument" strings and runs Execute on a ribbon item to check
 * each kind's effect: a message box, the about form, starting a file, a notice when a helper
 * process is not running, and a command sent to the drawing. It also checks that a null item does
 * nothing and that CanExecute follows IsEnabled.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Autodesk.Windows;
using Xunit;

public class RibbonCommandTests
{
    /// <summary>
    /// The kind's looked-up name, then "|", then its argument.
    /// </summary>
    private static string Kind(int id, string argument)
    {
        return ResourceStrings.LookupString(id) + "|" + argument;
    }

    [Fact]
    public void MessageKindShowsTheItemText()
    {
        string text = null;

        Dialogs.Answer(() => new RibbonCommand(Kind(1186690343, "x")).Execute(new RibbonItem { Text = "Hallo" }), box => text = Dialogs.MessageText(box));

        Assert.Equal("Hallo", text);
    }

    [Fact]
    public void AboutKindShowsTheAboutScreenTitledAfterTheSettings()
    {
        Settings.Title("Over de test");
        Form shown = null;

        Dialogs.Answer(() => new RibbonCommand(Kind(1186689940, "x")).Execute(new RibbonItem()), form =>
        {
            shown = form;
            ((Button)form.CancelButton).PerformClick();
        });

        Assert.IsType<AboutForm>(shown);
        Assert.Equal("Over de test", shown.Text);
        Assert.Equal(DialogResult.OK, shown.DialogResult);
    }

    [Fact]
    public void OpenKindStartsTheFileItNames()
    {
        // The script sits in a fresh temporary folder and only touches the mark file. chmod makes
        // it executable so the command can start it directly. This relies on /bin/sh.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string script = Path.Combine(folder, "mark.sh");
        string mark = Path.Combine(folder, "mark");
        File.WriteAllText(script, "#!/bin/sh\ntouch '" + mark + "'\n");
        Process.Start("chmod", "+x '" + script + "'").WaitForExit();

        new RibbonCommand(Kind(1186689950, script)).Execute(new RibbonItem());

        // The started process runs apart from the test, so the test waits for the mark to appear.
        Dialogs.WaitFor(() => File.Exists(mark));
        Assert.True(File.Exists(mark));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void HelperKindWithItsSpecialArgumentGivesNoticeWhenItsProcessIsNotRunning()
    {
        // A precondition: if a process of this name were running, no notice would be given.
        Assert.Empty(Process.GetProcessesByName(ResourceStrings.LookupString(1186690314)));
        Settings.Title("Hulp");
        string text = null;
        string caption = null;

        Dialogs.Answer(() => new RibbonCommand(Kind(1186690345, ResourceStrings.LookupString(1186690322))).Execute(new RibbonItem()), box =>
        {
            text = Dialogs.MessageText(box);
            caption = box.Text;
        });

        Assert.Equal(ResourceStrings.LookupString(1186690305), text);
        Assert.Equal("Hulp", caption);
    }

    [Fact]
    public void CommandKindSendsOnlyPrefixedCommandsToTheDrawingEndedByASpace()
    {
        // Only the first command carries the prefix L(1186690046), so only it reaches the drawing.
        // The stub prints it as "Command: " followed by the command, and RunCommand adds the
        // trailing space. The command without the prefix prints nothing.
        string command = ResourceStrings.LookupString(1186690046) + "LIJN";
        string output = Dialogs.ConsoleOutput(() =>
        {
            new RibbonCommand(Kind(1186689920, command)).Execute(new RibbonItem());
            new RibbonCommand(Kind(1186689920, "LIJN2")).Execute(new RibbonItem());
        });

        Assert.Equal("Command: " + command + " " + Environment.NewLine, output);
    }

    [Fact]
    public void NullItemDoesNothingAndCanExecuteFollowsTheItem()
    {
        RibbonCommand command = new RibbonCommand(Kind(1186690343, "x"));

        // Executing with a null item opens no dialog.
        Assert.Empty(Dialogs.Answer(() => command.Execute(null)));
        Assert.False(command.CanExecute(new RibbonItem { IsEnabled = false }));
        Assert.True(command.CanExecute(new RibbonItem { IsEnabled = true }));
    }
}
