/*
 * Shows an exception and then each inner exception in one message box, outermost first, one
 * "Melding:" line per exception.
 */
using System;
using Windows = System.Windows.Forms;

internal sealed class ErrorReporter
{
    public ErrorReporter()
    {
    }

    internal static void ShowError(Exception ex)
    {
        string msg = AppendMessage(string.Empty, ex);

        for (Exception innerException = ex.InnerException; innerException != null; innerException = innerException.InnerException)
            msg = AppendMessage(msg, innerException);

        Windows.MessageBox.Show(msg);
    }

    private static string AppendMessage(string sofar, Exception ex)
    {
        // The first call gets an empty string, so no leading newline appears; for A with inner B
        // the result is "Melding: A\n\nMelding: B\n".
        if (!string.IsNullOrEmpty(sofar))
            sofar += "\n";

        sofar += string.Format("Melding: {0}\n", ex.Message);
        return sofar;
    }
}
