/// <summary>
/// The host's side of RibbonCommand: the command text behind a ribbon item, a modal form, and a
/// command sent to the drawing.
/// </summary>
internal sealed partial class RibbonCommand
{
    /// <summary>
    /// The details of the menu entry labelled id, or an empty string when there is none.
    /// </summary>
    private static string GetCommandParameter(string id)
    {
        foreach (MenuEntry entry in MenuEntry.AllEntries)
        {
            if (entry.label == id)
                return entry.details;
        }
        return string.Empty;
    }

    private static void ShowForm(System.Windows.Forms.Form form)
    {
        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(form);
    }

    /// <summary>
    /// The trailing space ends the command, as it does when the user types it.
    /// </summary>
    private static void RunCommand(string command)
    {
        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command + " ", true, false, true);
    }
}
