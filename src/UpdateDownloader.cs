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
    /// Everything one check needs, captured before the worker thread starts.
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

    private bool m_bFromPalette;

    private long m_TotalBytesReadLast;

    private long m_TotalBytesRead;

    /// <summary>
    /// Values are stored by their key's position in arrMissingInformationChildren, so the two must
    /// stay in the same order.
    /// </summary>
    private string[] arrAppParameters = new string[100];

    private DownloadRequest arrVCD = new DownloadRequest();

    private UpdateInfo arrpcX = new UpdateInfo();

    /// <summary>
    /// Keys are matched at the start of each record; their order fixes which UpdateInfo field each
    /// value fills.
    /// </summary>
    private string[] arrMissingInformationChildren = new string[7]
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
        // The thread only starts the asynchronous download; the result arrives later in
        // UpdateEventHandler.
        this.m_thread = new Thread(new ThreadStart(this.CheckString));
        this.m_thread.Name = "Check";
        this.arrVCD = new DownloadRequest();
        this.arrVCD.DownloadUri = new System.Uri(remoteUri);
        this.arrVCD.LocalPath = fileName;
        // A check started from the palette always reports its outcome, even when there is no newer
        // version.
        this.arrVCD.IsForced = bFromPalette;
        this.arrVCD.ParentForm = this.MainForm;
        this.m_TotalBytesReadLast = -1L;
        // Indicate the file is being downloaded
        this.m_thread.Start();
    }

    //What happens when update is downloaded
    private void ShowUpdateForm()
    {
        // Shows the offer only when the new version beats the installed one (palette) or the
        // skipped one (automatic check).
        if (this.CheckIfMoreUpdated())
        {
            Version currentVersion = FileSystemHelper.ParseVersion(RegistryStore.ReadPrimarySetting());
            Version latestVersion = FileSystemHelper.ParseVersion(this.arrpcX.LatestVersion);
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
            // Ticking the box stores this version as skipped, so automatic checks stay quiet until
            // a later release appears.
            if (updateDialog.optionCheckBox.Checked)
                RegistryStore.WriteSecondarySetting(this.arrpcX.LatestVersion);
        }
        else if (this.arrVCD.IsForced)
        {
            MessageDialog messageDialog = new MessageDialog();
            // -911 is set when the downloaded file was empty or the download failed.
            if (this.arrpcX.StatusCode == -911)
                messageDialog.MessageLabel.Text = ResourceStrings.LookupString(1186686803);
            else
                messageDialog.MessageLabel.Text = ResourceStrings.LookupString(1186686184);
            messageDialog.ShowDialog();
        }
    }

    private void CheckString()
    {
        this.wc = new WebClient();
        this.IsCancelled = false;
        this.wc.DownloadFileCompleted += new AsyncCompletedEventHandler(this.UpdateEventHandler);
        this.wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.DoProgressChange);
        FileInfo fileInfo = new FileInfo(this.arrVCD.LocalPath);
        try
        {
            // An old file at the target path is removed first so a stale copy is never read as the
            // new result.
            if (fileInfo.Exists)
                fileInfo.Delete();
            this.wc.DownloadFileAsync(this.arrVCD.DownloadUri, this.arrVCD.LocalPath);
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
        // land in CheckString's try and show the abort as an error.
        Thread.Sleep(10);
        this.wc.Dispose();
        // A failed download may leave part of a file: it gives no information, like an empty one.
        if (e.Error == null)
            this.ReadXML();
        else
        {
            this.arrpcX = new UpdateInfo();
            this.arrpcX.StatusCode = -911;
        }
        Thread.Sleep(10);
        // The downloaded file is only scratch space and is removed once its contents are parsed.
        if (File.Exists(this.arrVCD.LocalPath))
            File.Delete(this.arrVCD.LocalPath);
        this.ShowUpdateForm();
    }

    //Read and export the downloaded file to the appropriate info
    private void ReadXML()
    {
        try
        {
            string[] strArray = new string[1]
            {
        Convert.ToChar(9601).ToString()
            };
            if (new FileInfo(this.arrVCD.LocalPath).Length > 0L)
            {
                StreamReader streamReader = new StreamReader(this.arrVCD.LocalPath);
                string end = streamReader.ReadToEnd();
                streamReader.Close();
                // Records are separated by ",//"; it is swapped for a single character first so
                // Split can use one delimiter. Each record is "Key,value".
                string[] strArray1 = end.Replace(",//", Convert.ToChar(9601).ToString()).Split(strArray, StringSplitOptions.RemoveEmptyEntries);
                this.arrpcX = new UpdateInfo();
                int num1;
                foreach (string str1 in strArray1)
                {
                    num1 = 0;
                    foreach (string str2 in this.arrMissingInformationChildren)
                    {
                        if (str1.IndexOf(str2) == 0)
                        {
                            string Content = str1.Substring(str1.IndexOf(",") + 1, str1.Length - str1.IndexOf(",") - 1);
                            // An empty value leaves that slot null, so the field keeps its
                            // default.
                            if (Content.Length <= 0)
                                break;
                            this.arrAppParameters[num1] = Content;
                            break;
                        }
                        ++num1;
                    }
                }
                int num3 = 0;
                if (this.arrAppParameters[num3] != null)
                    this.arrpcX.Label = this.arrAppParameters[num3];
                int num4 = num3 + 1;
                if (this.arrAppParameters[num4] != null)
                    this.arrpcX.Notes = this.arrAppParameters[num4];
                int num5 = num4 + 1;
                if (this.arrAppParameters[num5] != null)
                    this.arrpcX.StatusCode = Convert.ToInt32(this.arrAppParameters[num5]);
                int num6 = num5 + 1;
                if (this.arrAppParameters[num6] != null)
                    this.arrpcX.LatestVersion = this.arrAppParameters[num6];
                else
                    this.arrpcX.LatestVersion = string.Empty;
                int num7 = num6 + 1;
                if (this.arrAppParameters[num7] != null)
                {
                    string releaseDate = this.arrAppParameters[num7];
                    // The date arrives as eight digits, e.g. 20240115; separators go in after the
                    // year and after the month.
                    releaseDate = releaseDate.Insert(4, ResourceStrings.LookupString(1186689403));
                    releaseDate = releaseDate.Insert(7, ResourceStrings.LookupString(1186689403));
                    this.arrpcX.ReleaseDate = Convert.ToDateTime(releaseDate);
                }
                int num8 = num7 + 1;
                if (this.arrAppParameters[num8] != null)
                    this.arrpcX.DownloadUrl = new System.Uri(this.arrAppParameters[num8]);
                int num9 = num8 + 1;
                if (this.arrAppParameters[num9] != null)
                    this.arrpcX.HomepageUrl = new System.Uri(this.arrAppParameters[num9]);
                this.arrpcX.Notes = this.arrpcX.Notes.Replace(ResourceStrings.LookupString(1186689316), Convert.ToChar(9601).ToString());
            }
            else
            {
                // An empty file yields a fresh record whose only setting is the -911 status.
                this.arrpcX = new UpdateInfo();
                this.arrpcX.StatusCode = -911;
            }
        }
        catch (Exception)
        {
        }
    }

    private bool CheckIfMoreUpdated()
    {
        string latest = this.arrpcX.LatestVersion;
        string installed = RegistryStore.ReadPrimarySetting();
        string skipped = RegistryStore.ReadSecondarySetting();
        try
        {
            Version installedVersion = FileSystemHelper.ParseVersion(installed);
            Version skippedVersion = FileSystemHelper.ParseVersion(skipped);
            Version latestVersion = FileSystemHelper.ParseVersion(latest);
            // Checks from the palette compare with the installed version, automatic ones with the
            // last skipped version.
            if (this.m_bFromPalette)
                return latestVersion.CompareTo(installedVersion) > 0;
            return latestVersion.CompareTo(skippedVersion) > 0;
        }
        catch (Exception)
        {
            // An unreadable version is treated as "nothing newer", so no offer is shown.
            return false;
        }
    }
}
