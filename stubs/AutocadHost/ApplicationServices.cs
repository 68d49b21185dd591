// Stand-in for the CAD host's application services: the drawing's command line is the console, and
// modal dialogs are shown as plain modal forms.
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed class Application
    {
        public static DialogResult ShowModalDialog(Form formToShow)
        {
            return formToShow.ShowDialog();
        }
    }

    public sealed class DocumentCollection
    {
        /// <summary>
        /// Null while no drawing is open.
        /// </summary>
        public Document MdiActiveDocument { get; internal set; } = new Document();
    }

    public sealed class Document
    {
        public Editor Editor { get; } = new Editor();

        /// <summary>
        /// Echoes the command as the command line shows it; the stand-in runs no commands.
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Console.WriteLine("Command: " + command);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed class Editor
    {
        public void WriteMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
