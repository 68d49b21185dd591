using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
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

    /// <summary>
    /// Serves one request on this machine with the start of a file, then breaks off the download.
    /// </summary>
    private static string BrokenDownload(string start)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Thread server = new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                stream.Read(new byte[4096], 0, 4096);
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\n" + start.Length.ToString("x") + "\r\n" + start + "\r\n100\r\n");
                stream.Write(reply, 0, reply.Length);
            }
            listener.Stop();
        });
        server.IsBackground = true;
        server.Start();
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
    }

    private static string PaletteNotice()
    {
        string text = null;
        Settings.CheckForUpdates(Settings.ProductCode(), true);
        Dialogs.AnswerOther(form => text = Assert.IsType<MessageDialog>(form).MessageLabel.Text);
        return text;
    }

    [Fact]
    public void NewerVersionIsOfferedAndATickedOfferIsSkippedLater()
    {
        Offer("2.1.0.0");
        string message = null;

        Settings.CheckForUpdates(code, false);
        Dialogs.AnswerOther(form =>
        {
            MessageDialog2 offer = Assert.IsType<MessageDialog2>(form);
            message = offer.GetMessage();
            offer.optionCheckBox.Checked = true;
        });

        Assert.Contains("1.0.0.0", message);
        Assert.Contains("2.1.0.0", message);
        Dialogs.WaitFor(() => RegistryStore.ReadSkippedVersion() == "2.1.0.0");
        Assert.Equal("2.1.0.0", RegistryStore.ReadSkippedVersion());

        Settings.CheckForUpdates(code, false);
        Thread.Sleep(1000);
        Assert.Empty(Application.OpenForms);

        // From the palette the offer has no box to tick.
        bool tickBoxShown = true;
        Settings.CheckForUpdates(code, true);
        Dialogs.AnswerOther(form => tickBoxShown = ((MessageDialog2)form).optionCheckBox.Visible);
        Assert.False(tickBoxShown);
    }

    [Fact]
    public void CheckFromThePaletteTellsWhenThereIsNoInformationOrNothingNewer()
    {
        File.WriteAllText(updateFile, string.Empty);
        Assert.Equal(ResourceStrings.LookupString(1186686803), PaletteNotice());

        Offer("1.0.0.0");
        Assert.Equal(ResourceStrings.LookupString(1186686184), PaletteNotice());

        // A download that breaks off gives no information, whatever its first part said.
        Settings.UpdateUrl(BrokenDownload("ReleaseName,Test,//ReleaseMonth,1.0.0.0,//"));
        Assert.Equal(ResourceStrings.LookupString(1186686803), PaletteNotice());
    }

    [Fact]
    public void UpdateScreenOnAnEmptyUpdateFileOrABrokenDownloadShowsNoInformationAndNoUpdate()
    {
        File.WriteAllText(updateFile, string.Empty);
        AssertScreenShowsNoInformationAndNoUpdate();

        // The start of an update file that offers 0.5 over the installed 0.1.
        Settings.DefaultRegistryValue("0.1.0.0");
        Settings.UpdateUrl(BrokenDownload(ResourceStrings.LookupString(1186686638) + ResourceStrings.LookupString(1186692481) + ".5"));
        AssertScreenShowsNoInformationAndNoUpdate();
    }

    private void AssertScreenShowsNoInformationAndNoUpdate()
    {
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
        Directory.Delete(ScreenFolder(), true);
    }

    /// <summary>
    /// The folder the update screen downloads into, which it names after the product.
    /// </summary>
    private static string ScreenFolder()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ResourceStrings.LookupString(1186686598) + Settings.ProductName() + ResourceStrings.LookupString(1186686659);
    }

    [Fact]
    public void UpdateScreenShowsAFailedUpdateDownloadAndCancelThenClosesIt()
    {
        // The update file offers 0.5 over the installed 0.1. The hidden separator's placeholder
        // stays before each value, so the download address is one that no client serves.
        Settings.DefaultRegistryValue("0.1.0.0");
        string value = ResourceStrings.LookupString(1186692481);
        File.WriteAllText(updateFile, ResourceStrings.LookupString(1186686638) + value + ".5" + ResourceStrings.LookupString(1186689309) + ResourceStrings.LookupString(1186691488) + value + "x/missing");
        // Mono hands what the downloads report to the thread that made the first form: this one,
        // while it waits. The screen is shown on a thread of its own, so a Cancel that never
        // returns fails the test instead of holding it.
        UpdateForm screen = new UpdateForm(code, "False");
        Thread screenThread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            screen.ShowDialog();
        });
        screenThread.IsBackground = true;
        screenThread.Start();
        Control status = screen.Controls.Find(ResourceStrings.LookupString(1186686393), true)[0];
        Button update = (Button)screen.Controls.Find(ResourceStrings.LookupString(1186686027), true)[0];
        Button cancel = (Button)screen.Controls.Find(ResourceStrings.LookupString(1186686373), true)[0];
        Dialogs.WaitFor(() => status.Text.Length > 0);
        string offer = status.Text;

        screen.Invoke((Action)update.PerformClick);
        Dialogs.WaitFor(() => status.Text != offer);
        string failure = status.Text;
        screen.BeginInvoke((Action)cancel.PerformClick);
        Dialogs.WaitFor(() => !screenThread.IsAlive);

        string folder = ScreenFolder();
        File.Delete(Path.GetDirectoryName(folder + ResourceStrings.LookupString(1186686524)) + ResourceStrings.LookupString(1186690750) + "missing");
        Directory.Delete(folder, true);
        Assert.Equal(ResourceStrings.LookupString(1186686966), offer);
        Assert.NotEqual(offer, failure);
        Assert.False(screenThread.IsAlive);
    }
}
