/*
 * Checks that the error box shows the outer exception and each inner one, outermost first, each as
 * a line starting "Melding:", with a blank line between them.
 */
using System;
using Xunit;

public class ErrorReporterTests
{
    [Fact]
    public void ShowsOneLineForEachExceptionOuterFirst()
    {
        Exception error = new Exception("outer", new InvalidOperationException("middle", new ArgumentException("inner")));
        string text = null;

        Dialogs.Answer(() => ErrorReporter.ShowError(error), box => text = Dialogs.MessageText(box));

        Assert.Equal("Melding: outer\n\nMelding: middle\n\nMelding: inner\n", text);
    }
}
