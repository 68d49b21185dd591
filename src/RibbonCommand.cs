/*
 * ICommand for ribbon items. It takes a command text, either the one given at construction or one
 * looked up by the item's id, and dispatches on it. The text is "kind|argument", or a bare
 * argument that takes a default kind. Depending on the kind, it shows the item's text, starts a
 * helper program beside the assembly, starts the argument directly, shows the about dialog, or
 * runs the argument as a command when it carries a fixed prefix.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Input;

using Autodesk.Windows;

internal sealed partial class RibbonCommand : ICommand
{
    #region Constructors

    public RibbonCommand(string param) : base()
    {
        LoadParam = param;
    }

    public RibbonCommand()
    {
    }
    #endregion

    #region Private Members
    private string actId;
    private string LoadParam;
    #endregion

    #region ICommand

    public event EventHandler CanExecuteChanged;

    /// <summary>
    /// Reflects only the item's IsEnabled; CanExecuteChanged is never raised here.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        RibbonItem item = parameter as RibbonItem;
        return item.IsEnabled;
    }

    public void Execute(object parameter)
    {
        RibbonItem item = parameter as RibbonItem;
        if (item == null)
            return;

        string commandText = LoadParam == null ? GetCommandParameter(item.Id) : LoadParam;
        string[] parts = commandText.Split('|');
        // Any count other than two uses the first part with the default kind: "a|b|c" gives
        // argument "a".
        string argument = parts.Length == 2 ? parts[1] : parts[0];
        string kind = parts.Length == 2 ? parts[0] : ResourceStrings.LookupString(1186690345);

        if (kind == ResourceStrings.LookupString(1186690343))
        {
            System.Windows.Forms.MessageBox.Show(item.Text);
            return;
        }

        if (kind == ResourceStrings.LookupString(1186690345))
        {
            if (argument == ResourceStrings.LookupString(1186690322))
            {
                // For this one argument the helper is started only if a process with a given name
                // is running; otherwise a message is shown and nothing is started.
                Process[] processes = Process.GetProcessesByName(ResourceStrings.LookupString(1186690314));
                if (processes.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(1186690305), Settings.Title(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
            }

            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + ResourceStrings.LookupString(1186690750);
            Process.Start(folder + ResourceStrings.LookupString(1186689980), ResourceStrings.LookupString(1186689955) + argument);
            return;
        }

        if (kind == ResourceStrings.LookupString(1186689950))
        {
            Process.Start(argument);
            return;
        }

        if (kind == ResourceStrings.LookupString(1186689940))
        {
            // The form is disposed as soon as ShowForm returns.
            AboutForm form = new AboutForm();
            ShowForm(form);
            form.Dispose();
            return;
        }

        // Any other kind, or this kind without the prefix, does nothing.
        if (kind == ResourceStrings.LookupString(1186689920) && argument.StartsWith(ResourceStrings.LookupString(1186690046)))
        {
            RunCommand(argument);
        }
    }
    #endregion
}
