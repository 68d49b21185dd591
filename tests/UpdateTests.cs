using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class UpdateTests : IDisposable
{
    private readonly string code = Guid.NewGuid().ToString("N");
    private readonly string updateFile = Path.GetTempFileName();

    public UpdateTests()
    {
        // Behind the hidden address: the check reads an update file that the test writes.
        RegistryStore.SetProductRegistryKey(code);
        Settings.InitializeWithIcon(code, "Test", "1.0.0.0", new Uri(updateFile).AbsoluteUri, null);
    }

    public void Dispose()
    {
        File.Delete(updateFile);
        UpdateRulesTests.DeleteProductKey(code);
    }

    private void Offer(string version)
    {
        File.WriteAllText(updateFile, "ReleaseName,Test,//ReleaseMonth," + version + ",//ReleaseYear,0");
    }

    private static string PaletteNotice()
    {
        string text = null;
        Settings.ShowReport(Settings.ProductCode(), true);
        Dialogs.AnswerOther(form => text = Assert.IsType<MessageDialog>(form).MessageLabel.Text);
        return text;
    }

    [Fact]
    public void NewerVersionIsOfferedAndATickedOfferIsSkippedLater()
    {
        Offer("2.1.0.0");
        string message = null;

        Settings.ShowReport(code, false);
        Dialogs.AnswerOther(form =>
        {
            MessageDialog2 offer = Assert.IsType<MessageDialog2>(form);
            message = offer.GetMessage();
            offer.optionCheckBox.Checked = true;
        });

        Assert.Contains("1.0.0.0", message);
        Assert.Contains("2.1.0.0", message);
        Dialogs.WaitFor(() => RegistryStore.ReadSecondarySetting() == "2.1.0.0");
        Assert.Equal("2.1.0.0", RegistryStore.ReadSecondarySetting());

        Settings.ShowReport(code, false);
        Thread.Sleep(1000);
        Assert.Empty(Application.OpenForms);
    }

    [Fact]
    public void CheckFromThePaletteTellsWhenThereIsNoInformationOrNothingNewer()
    {
        File.WriteAllText(updateFile, string.Empty);
        Assert.Equal(ResourceStrings.LookupString(1186686803), PaletteNotice());

        Offer("1.0.0.0");
        Assert.Equal(ResourceStrings.LookupString(1186686184), PaletteNotice());
    }

    [Fact]
    public void UpdateScreenOnAnEmptyUpdateFileShowsNoInformationAndNoUpdate()
    {
        File.WriteAllText(updateFile, string.Empty);
        string status = null;
        bool updateEnabled = true;

        UpdateForm screen = new UpdateForm(code, "False");
        // The screen's download reports back on the thread that shows it, as on a WinForms UI thread.
        SynchronizationContext context = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        Dialogs.Answer(() => screen.ShowDialog(), form =>
        {
            Control label = form.Controls.Find(ResourceStrings.LookupString(1186686393), true)[0];
            Dialogs.WaitFor(() => label.Text.Length > 0);
            status = label.Text;
            updateEnabled = form.Controls.Find(ResourceStrings.LookupString(1186686027), true)[0].Enabled;
        });
        SynchronizationContext.SetSynchronizationContext(context);

        Assert.Equal(ResourceStrings.LookupString(1186686803), status);
        Assert.False(updateEnabled);
        // The screen downloads into a folder that it names after the product.
        Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ResourceStrings.LookupString(1186686598) + Settings.ProductName() + ResourceStrings.LookupString(1186686659), true);
    }
}
