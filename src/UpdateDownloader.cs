/*
 * Checks for a newer release on a background thread. StartDownload records the address and local
 * path and starts a thread that runs BeginDownload, which starts an asynchronous WebClient
 * download. Its completion event reads the downloaded file into updateInfo, deletes the file and
 * calls ShowUpdateForm. ShowUpdateForm uses CheckIfMoreUpdated to compare the downloaded version
 * with the installed or skipped version from the registry store. It then offers the update,
 * reports that none was found, or says nothing. The palette flag is copied into m_bFromPalette and
 * request.IsForced, and both change what the user sees.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

//Downloads the update information and tells the user about new versions
internal sealed class UpdateDownloader
{
    /// <summary>
    /// Holds one check's settings; StartDownload replaces it with a fresh value each time.
    /// </summary>
    private struct DownloadRequest
    {
        internal Uri DownloadUri;
        internal string LocalPath;
        internal bool IsForced;
        internal Form ParentForm;
    }

    /// <summary>
    /// Fields parsed from the downloaded update file; StatusCode -911 marks an empty or failed
    /// download.
    /// </summary>
    private struct UpdateInfo
    {
        internal string Label;
        internal string Notes;
        internal int StatusCode;
        internal string LatestVersion;
        internal DateTime ReleaseDate;
        internal Uri DownloadUrl;
        internal Uri HomepageUrl;
    }

    internal Form MainForm;

    private WebClient wc;

    internal bool IsChecking;

    internal bool IsCancelled;

    private Thread m_thread;

    /// <summary>
    /// Set for checks started from the palette: the comparison then uses the installed version and
    /// the skip checkbox is hidden.
    /// </summary>
    private bool m_bFromPalette;

    /// <summary>
    /// Together with m_TotalBytesRead, holds the byte counts from the last two progress events;
    /// StartDownload resets it to -1.
    /// </summary>
    private long m_TotalBytesReadLast;

    private long m_TotalBytesRead;

    /// <summary>
    /// Values are stored by their key's position in recordKeys, so the two must stay in the same
    /// order.
    /// </summary>
    private string[] recordValues = new string[100];

    private DownloadRequest request = new DownloadRequest();

    private UpdateInfo updateInfo = new UpdateInfo();

    /// <summary>
    /// A downloaded record counts for a key when it starts with that key's text; its value goes
    /// into recordValues at the key's position.
    /// </summary>
    private string[] recordKeys = new string[7]
    {
    "ReleaseName",
    "FullVersion",
    "ReleaseYear",
    "ReleaseMonth",
    "ReleaseDay",
    "Hotfix",
    "UpdateInfo"
    };

    public UpdateDownloader()
    {
    }

    internal void StartDownload(string remoteUri, string fileName, bool bFromPalette)
    {
        this.m_bFromPalette = bFromPalette;
        // The thread only starts the download, so StartDownload returns at once and the result
        // arrives later through UpdateEventHandler.
        this.m_thread = new Thread(new ThreadStart(this.BeginDownload));
        this.m_thread.Name = "Check";
        this.request = new DownloadRequest();
        this.request.DownloadUri = new System.Uri(remoteUri);
        this.request.LocalPath = fileName;
        this.request.IsForced = bFromPalette;
        this.request.ParentForm = this.MainForm;
        this.m_TotalBytesReadLast = -1L;
        // Indicate the file is being downloaded
        this.m_thread.Start();
    }

    //What happens when update is downloaded
    private void ShowUpdateForm()
    {
        if (this.CheckIfMoreUpdated())
        {
            Version currentVersion = FileSystemHelper.ParseVersion(RegistryStore.ReadInstalledVersion());
            Version latestVersion = FileSystemHelper.ParseVersion(this.updateInfo.LatestVersion);
            MessageDialog2 updateDialog = new MessageDialog2(Settings.Title());
            updateDialog.BringToFront();
            updateDialog.TopMost = true;
            if (this.m_bFromPalette)
                updateDialog.SetShowCheckBox(false);
            string str = ResourceStrings.LookupString(1186686966).Replace(ResourceStrings.LookupString(1186689316), Environment.NewLine);
            str = str + Environment.NewLine + Environment.NewLine + "Current version:" + currentVersion.ToString() + Environment.NewLine + ResourceStrings.LookupString(1186685165) + latestVersion.ToString();
            updateDialog.SetMessage(str);
            if (updateDialog.ShowDialog() == DialogResult.OK)
            {
                UpdateForm updateForm = new UpdateForm(Settings.ProductCode(), ResourceStrings.LookupString(1186684986));
                updateForm.ShowDialog();
            }
            // When ticked, the latest version is stored as skipped, so later checks not from the
            // palette stay silent until a version newer than it appears.
            if (updateDialog.optionCheckBox.Checked)
                RegistryStore.WriteSkippedVersion(this.updateInfo.LatestVersion);
        }
        else if (this.request.IsForced)
        {
            // Only palette-started checks tell the user when there is nothing to install; other
            // checks with no newer version show nothing.
            MessageDialog messageDialog = new MessageDialog();
            // -911 is set when the downloaded file was empty or the download failed.
            if (this.updateInfo.StatusCode == -911)
                messageDialog.MessageLabel.Text = ResourceStrings.LookupString(1186686803);
            else
                messageDialog.MessageLabel.Text = ResourceStrings.LookupString(1186686184);
            messageDialog.ShowDialog();
        }
    }

    private void BeginDownload()
    {
        this.wc = new WebClient();
        this.IsCancelled = false;
        this.wc.DownloadFileCompleted += new AsyncCompletedEventHandler(this.UpdateEventHandler);
        this.wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.DoProgressChange);
        FileInfo fileInfo = new FileInfo(this.request.LocalPath);
        try
        {
            if (fileInfo.Exists)
                fileInfo.Delete();
            this.wc.DownloadFileAsync(this.request.DownloadUri, this.request.LocalPath);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error" + ex.Message);
        }
    }

    private void DoProgressChange(object sender, DownloadProgressChangedEventArgs e)
    {
        this.m_TotalBytesReadLast = this.m_TotalBytesRead;
        this.m_TotalBytesRead = e.BytesReceived;
    }

    private void UpdateEventHandler(object sender, AsyncCompletedEventArgs e)
    {
        // The worker thread ends by itself once it has started the download; aborting it could
        // land in BeginDownload's try and show the abort as an error.
        Thread.Sleep(10);
        this.wc.Dispose();
        // A failed download may leave part of a file: it gives no information, like an empty one.
        if (e.Error == null)
            this.ReadUpdateFile();
        else
        {
            this.updateInfo = new UpdateInfo();
            this.updateInfo.StatusCode = -911;
        }
        Thread.Sleep(10);
        // The downloaded file is removed once read, whatever the outcome, so nothing stays behind
        // between checks.
        if (File.Exists(this.request.LocalPath))
            File.Delete(this.request.LocalPath);
        this.ShowUpdateForm();
    }

    //Read and export the downloaded file to the appropriate info
    private void ReadUpdateFile()
    {
        // Any exception while reading or parsing is absorbed, leaving updateInfo with the fields
        // already set.
        try
        {
            string[] separators = new string[1]
            {
        Convert.ToChar(9601).ToString()
            };
            if (new FileInfo(this.request.LocalPath).Length > 0L)
            {
                StreamReader streamReader = new StreamReader(this.request.LocalPath);
                string text = streamReader.ReadToEnd();
                streamReader.Close();
                // Every ',//' is replaced by a separator character and the text is split on it, so
                // each record is a key, a comma and a value; empty pieces are dropped.
                string[] records = text.Replace(",//", Convert.ToChar(9601).ToString()).Split(separators, StringSplitOptions.RemoveEmptyEntries);
                this.updateInfo = new UpdateInfo();
                int keyIndex;
                foreach (string record in records)
                {
                    keyIndex = 0;
                    foreach (string key in this.recordKeys)
                    {
                        // The key must start the record; the value is everything after the first
                        // comma, so a record 'Hotfix,' followed by an address stores the address
                        // at index 5, and a value of length zero leaves the slot as it was.
                        if (record.IndexOf(key) == 0)
                        {
                            string value = record.Substring(record.IndexOf(",") + 1, record.Length - record.IndexOf(",") - 1);
                            if (value.Length <= 0)
                                break;
                            this.recordValues[keyIndex] = value;
                            break;
                        }
                        ++keyIndex;
                    }
                }
                // Slots map to fields by position: 0 to Label, 1 to Notes, 2 to StatusCode, 3 to
                // LatestVersion, 4 to ReleaseDate, 5 to DownloadUrl and 6 to HomepageUrl.
                if (this.recordValues[0] != null)
                    this.updateInfo.Label = this.recordValues[0];
                if (this.recordValues[1] != null)
                    this.updateInfo.Notes = this.recordValues[1];
                if (this.recordValues[2] != null)
                    this.updateInfo.StatusCode = Convert.ToInt32(this.recordValues[2]);
                if (this.recordValues[3] != null)
                    this.updateInfo.LatestVersion = this.recordValues[3];
                else
                    this.updateInfo.LatestVersion = string.Empty;
                if (this.recordValues[4] != null)
                {
                    string releaseDate = this.recordValues[4];
                    // The looked-up string is inserted at positions 4 and 7 of the growing value,
                    // so with a one-character insert an eight-character value is split into groups
                    // of four, two and two before Convert.ToDateTime parses it.
                    releaseDate = releaseDate.Insert(4, ResourceStrings.LookupString(1186689403));
                    releaseDate = releaseDate.Insert(7, ResourceStrings.LookupString(1186689403));
                    this.updateInfo.ReleaseDate = Convert.ToDateTime(releaseDate);
                }
                if (this.recordValues[5] != null)
                    this.updateInfo.DownloadUrl = new System.Uri(this.recordValues[5]);
                if (this.recordValues[6] != null)
                    this.updateInfo.HomepageUrl = new System.Uri(this.recordValues[6]);
                this.updateInfo.Notes = this.updateInfo.Notes.Replace(ResourceStrings.LookupString(1186689316), Convert.ToChar(9601).ToString());
            }
            else
            {
                this.updateInfo = new UpdateInfo();
                this.updateInfo.StatusCode = -911;
            }
        }
        catch (Exception)
        {
        }
    }

    private bool CheckIfMoreUpdated()
    {
        string latest = this.updateInfo.LatestVersion;
        string installed = RegistryStore.ReadInstalledVersion();
        string skipped = RegistryStore.ReadSkippedVersion();
        try
        {
            Version installedVersion = FileSystemHelper.ParseVersion(installed);
            Version skippedVersion = FileSystemHelper.ParseVersion(skipped);
            Version latestVersion = FileSystemHelper.ParseVersion(latest);
            if (this.m_bFromPalette)
                return latestVersion.CompareTo(installedVersion) > 0;
            return latestVersion.CompareTo(skippedVersion) > 0;
        }
        catch (Exception)
        {
            // If parsing throws, the check reports nothing newer.
            return false;
        }
    }
}
