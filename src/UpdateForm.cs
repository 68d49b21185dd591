/*
 * Checks for a newer release and installs it. On load the form downloads a version file from the
 * update URL into a folder under the common application data folder; when that finishes, the file
 * is parsed into an UpdateInfo, shown and deleted. If the listed version is newer than the
 * installed one read through RegistryStore, the update button downloads the installer beside it
 * and starts it. It then closes the form and sends WM_CLOSE to a running window whose title
 * contains the program title. Cancel sets a flag and waits, pumping messages, until canBreak
 * reports that the download has stopped. In silent mode the update starts without a click, or the
 * form closes when there is nothing newer.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
   
using System.IO;
using System.Net;
using System.Diagnostics;

   
internal sealed class UpdateForm : System.Windows.Forms.Form 
{
      /// <summary>
      /// Takes the window handle as an int; HelperDownloaded uses this form to send WM_CLOSE.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
   static extern int SendMessage(
      int hWnd,      // handle to destination window 
      uint Msg,       // message
      int wParam,  // first message parameter
      int lParam   // second message parameter
      );

      [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageW")]
   private static extern IntPtr SendMessage(
      IntPtr hWnd,      // handle to destination window 
      uint Msg,       // message
      IntPtr wParam,  // first message parameter
      ref MessageData lParam   // second message parameter
      );
   /// <summary>
   /// Holds an index, a length and a text, passed by reference as the lParam of the SendMessageW
   /// overload.
   /// </summary>
   internal struct MessageData
   {
	   internal int Index; 
	   internal int Length; 
	   internal string Label; 
   }

		 
   /// <summary>
   /// Set only when the constructor gets a non-empty argstr. When true, show_verinfo starts the
   /// update itself or closes the form.
   /// </summary>
   private bool bSilentMode;
 
   /// <summary>
   /// Slot i receives the value of the record that starts with paramdefs[i]; parse_verinfofile
   /// reads slots 0 to 6.
   /// </summary>
   private string[] strArgData = new string[100];
   /// <summary>
   /// Rebuilt on each parse. ErrorCode -911 marks a version file that was missing or empty.
   /// </summary>
   private UpdateInfo 	m_versionInfo = new UpdateInfo();
   /// <summary>
   /// The address and local path of the download in progress: first the version file, then the
   /// installer.
   /// </summary>
   private DownloadTarget 	m_fileDownloadInfo = new DownloadTarget();

   private WebClient	m_Client = new System.Net.WebClient();
   private bool			m_cancelDownload = false;

   /// <summary>
   /// The order of these keys fixes the slot order, which maps to ProductName, Title, ErrorCode,
   /// LatestVersion, ReleaseDate, DownloadUri and ReleaseNotesUri in turn.
   /// </summary>
   private string[] paramdefs ={ResourceStrings.LookupString(1186691408), ResourceStrings.LookupString(1186691404), ResourceStrings.LookupString(1186686654), ResourceStrings.LookupString(1186686638), ResourceStrings.LookupString(1186686622), ResourceStrings.LookupString(1186691488), ResourceStrings.LookupString(1186686600)};

   /// <summary>
   /// The address of the version file, built in the constructor.
   /// </summary>
   private string baseurl = string.Empty;
   private string titlestring = string.Empty;
   /// <summary>
   /// Static, so shared by every instance; each constructor overwrites them.
   /// </summary>
   private static string programname = string.Empty;
   private static string programtitle = string.Empty;
   
   /// <summary>
   /// True while no installer download is running. button_update_Click clears it, and the
   /// installer's completion or a cancelled progress event sets it again; the cancel loop waits on
   /// it.
   /// </summary>
   bool canBreak = true;
 
   private System.ComponentModel.Container components = null;
   private System.Windows.Forms.ProgressBar update_progress;
      private System.Windows.Forms.Label lbl_progress;
      private System.Windows.Forms.Button button_update;
      private System.Windows.Forms.Label lbl_updateinfo;
      private System.Windows.Forms.Label status_label;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Button button_cancel;

   internal UpdateForm(string argstr, string relcheck)
   {
       titlestring    = Settings.Title();
      baseurl        = Settings.UpdateUrl();
     // A non-blank stored value is appended to the URL behind a looked-up prefix; a blank one adds
     // nothing.
     string downstring   = RegistryStore.ReadLastSetting();
            if (!string.IsNullOrWhiteSpace(downstring))
            {
                downstring = ResourceStrings.LookupString(1186689403) + downstring;
            }
            baseurl += downstring;

            programname       = ResourceStrings.LookupString(1186686598) + Settings.ProductName();
            programtitle      = Settings.Title();

      makeUI();
      // With an empty argstr, silent mode stays false. The Text set here is replaced again in the
      // Load handler.
      if(argstr.Length>0)
      {
         this.Text    = titlestring;
         // Convert.ToBoolean accepts only "true" or "false" in any case; other text throws
         // FormatException.
         bSilentMode  = System.Convert.ToBoolean(relcheck);

         if(bSilentMode)
            button_update.Enabled =false;
      }
   }
      
   
   
   private void UpdateForm_Load(object sender, System.EventArgs e)
   {
      

	   this.Icon = Settings.AppIcon();
	   this.Text = ResourceStrings.LookupString(1186686705);
	   groupBox1.Text = ResourceStrings.LookupString(1186686705);
	   button_cancel.Text = ResourceStrings.LookupString(1186686692);
	   button_update.Text = ResourceStrings.LookupString(1186686673);  

	   // Swaps the client made at field initialisation for a new one, so the handlers attached
	   // below are the only ones on it.
	   this.m_Client.Dispose();
	   this.m_Client = new System.Net.WebClient();

	   // Create event handlers for this object
	   this.m_Client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.wc_DownloadFileCompleted);
	   this.m_Client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(this.wc_DownloadProgressChanged);

	   this.m_cancelDownload = false;
	   m_fileDownloadInfo = new DownloadTarget();
	   
	   m_fileDownloadInfo.Address = new Uri(baseurl);
	   // The folder is the common application data path joined to programname and a looked-up
	   // suffix, and is created when absent.
	   string downloadDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + programname + ResourceStrings.LookupString(1186686659);
	   
	   if(!Directory.Exists(downloadDirectory))
	   {
		   Directory.CreateDirectory(downloadDirectory);
	   }
	   
	   string fileName         = ResourceStrings.LookupString(1186686524);
	   m_fileDownloadInfo.LocalPath  = downloadDirectory + fileName;
	   FileInfo oldFile      = new FileInfo(m_fileDownloadInfo.LocalPath);
	   
	   // An old file is removed before downloading; a failed delete is ignored, and the download
	   // then targets the same path.
	   if(oldFile.Exists)
	   {
		   try
		   {
			   oldFile.Delete();
		   }
		   catch (Exception)
		   {
			      
		   }
	   }

	   // Runs asynchronously; wc_DownloadFileCompleted continues the flow when it ends, whether it
	   // succeeds, fails or is cancelled.
	   this.m_Client.DownloadFileAsync(m_fileDownloadInfo.Address, m_fileDownloadInfo.LocalPath);
   }
   
   
   private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
   {
						
	   // The same bar later shows the installer download, so it starts again from zero.
	   update_progress.Value = 0;			
	   string fileName = m_fileDownloadInfo.LocalPath;
	   // A failed download may leave part of a file: it gives no information, like a missing one.
	   if(e.Error != null)
		   File.Delete(fileName);
	   // Parsing comes before showing, and the file is removed only afterwards because parsing
	   // reads it from disk.
	   parse_verinfofile();
		
	   show_verinfo();
	   if(File.Exists(fileName))
		   File.Delete(fileName);
   

   }
   
   /// <summary>
   /// A missing or empty file gives ErrorCode -911 and an empty LatestVersion. Otherwise the text
   /// is cut into records, and each record that starts with a key from paramdefs stores its value
   /// in the matching slot of strArgData.
   /// </summary>
   private void parse_verinfofile()
   {
	   string [] separators = new string[1];
	   separators[0]    = ResourceStrings.LookupString(1186689309); 
	   FileInfo file = new FileInfo(m_fileDownloadInfo.LocalPath);
	   if(file.Exists)
	   {
		   if(file.Length  >0)
		   {
			   StreamReader reader = new StreamReader(m_fileDownloadInfo.LocalPath); 
			   string text = reader.ReadToEnd();
			   reader.Close(); 
			   string [] records ;
			   // One looked-up string is first replaced by the separator, so either of them ends a
			   // record; empty records are dropped.
			   records = text.Replace(ResourceStrings.LookupString(1186692505),ResourceStrings.LookupString(1186689309)).Split(separators,StringSplitOptions.RemoveEmptyEntries);

			   m_versionInfo = new UpdateInfo();   
			   
			   int lcount =0;
			   foreach(string str in records)
			   {
				   // The counter restarts for each record, so it ends as the index of the key that
				   // matched.
				   lcount =0;
				   foreach(string defitem in paramdefs)
				   {
					   // The key must stand at the very start of the record; a key found later in
					   // the line does not count.
					   if(str.IndexOf(defitem) == 0)
					   {
						   // The value is everything after the first looked-up marker. If the
						   // marker is missing, IndexOf gives -1, so the substring runs from 0
						   // over the full length and the whole record is kept.
						   string strData   = str.Substring(str.IndexOf(ResourceStrings.LookupString(1186692481))+1,str.Length-str.IndexOf(ResourceStrings.LookupString(1186692481))-1);
						   if(strData.Length >0)
						   {
							   // An empty value leaves the slot as it was.
							   strArgData[lcount] = strData;
						   }
						   break;
						   
					   }
					   lcount++;
				   }
			   }
			   lcount=0;
			   if(strArgData[lcount] != null)  
			   { m_versionInfo.ProductName            = strArgData[lcount]; }
			   lcount++;
			   
			   if(strArgData[lcount] != null)  
			   { m_versionInfo.Title         = strArgData[lcount]; }
			   lcount++;
			     
			   // A value that is not a whole number throws FormatException here.
			   if(strArgData[lcount] != null)  
			   { m_versionInfo.ErrorCode          = System.Convert.ToInt32(strArgData[lcount]); }
			   lcount++;
			   
			   // LatestVersion is never left null, since show_verinfo parses it.
			   if(strArgData[lcount] != null)  
			   { m_versionInfo.LatestVersion    = strArgData[lcount];              }
			   else
			   { m_versionInfo.LatestVersion    = string.Empty;              }
			   lcount++;
			   
			   // The value is expected as packed digits. The second insert counts the text the
			   // first added, so with a one-character separator the digits split into groups of
			   // four, two and two before Convert.ToDateTime reads them with the current culture.
			   if(strArgData[lcount] != null)  
			   { 
				   string parserStr             = strArgData[lcount];
				   parserStr                    = parserStr.Insert(4,ResourceStrings.LookupString(1186689403));
				   parserStr                    = parserStr.Insert(7,ResourceStrings.LookupString(1186689403));
				   m_versionInfo.ReleaseDate        = System.Convert.ToDateTime(parserStr);
			   }
			   lcount++;
			   
			   if(strArgData[lcount] != null)  
			   {  
				   // Throws UriFormatException when the value is not a valid absolute URI.
				   m_versionInfo.DownloadUri    = new Uri(strArgData[lcount]);
			   }
			   lcount++;
			   
			   if(strArgData[lcount] != null)  
			   {  
				   m_versionInfo.ReleaseNotesUri    = new Uri(strArgData[lcount]);
			   }
			   lcount++;
		   }
		   else
		   {
			   // An empty file is treated like a missing one.
			   m_versionInfo              = new UpdateInfo();   
			   m_versionInfo.ErrorCode    = -911;
			   m_versionInfo.LatestVersion = string.Empty;
		   }
	   }
	   else
	   {
		   m_versionInfo = new UpdateInfo();
		   m_versionInfo.ErrorCode = -911;
		   m_versionInfo.LatestVersion = string.Empty;
	   }
	   // A null Title is left alone; concatenating it later yields empty text.
	   if(m_versionInfo.Title != null)
		   m_versionInfo.Title       = m_versionInfo.Title.Replace(ResourceStrings.LookupString(1186689316),ResourceStrings.LookupString(1186689309));
   }

   /// <summary>
   /// Fills the info label and status text, then compares versions to decide whether the update
   /// button, or silent mode, goes ahead.
   /// </summary>
   private void show_verinfo()
   {
	   
	   // Built even when no date was read, in which case the default DateTime is shown.
	   string info      =  ResourceStrings.LookupString(1186686499) +m_versionInfo.Title +
		   ResourceStrings.LookupString(1186686483) + m_versionInfo.LatestVersion+
		   ResourceStrings.LookupString(1186686467)+m_versionInfo.ReleaseDate.ToShortDateString();

	   // With -911 the label shows only the title and a looked-up message, not the empty fields.
	   if(m_versionInfo.ErrorCode != -911)
	   {   lbl_updateinfo.Text = info ;}
	   else
	   {   lbl_updateinfo.Text = titlestring + ResourceStrings.LookupString(1186686568); }
	  
	  System.Version thisVersion   = FileSystemHelper.ParseVersion(RegistryStore.ReadInstalledVersion());
      System.Version remoteVersion = FileSystemHelper.ParseVersion(m_versionInfo.LatestVersion);

      lbl_progress.Text = string.Empty;
	  // Only a strictly newer remote version enables the update; equal versions take the else
	  // branch.
	  if( remoteVersion.CompareTo(thisVersion) >0 )
	  {   
		  button_update.Enabled = true;
		  if(bSilentMode)
		  {
		     // Starts the installer download at once, then disables the button so a second
		     // download can't begin.
		     button_update_Click(null,null);
		     button_update.Enabled=false;
		     status_label.Text = ResourceStrings.LookupString(1186686557);
		     
		  }
		  else
		     status_label.Text = ResourceStrings.LookupString(1186686966).Replace(ResourceStrings.LookupString(1186689316),Environment.NewLine);
	} 
	  else
	  {
	  	 if(m_versionInfo.ErrorCode == -911)
             status_label.Text = ResourceStrings.LookupString(1186686803);
		 else
		    status_label.Text = ResourceStrings.LookupString(1186686184);
		 
		 
		 // In silent mode there is nothing left to do, so the form closes.
		 if(bSilentMode)
		    this.Close();
	  }
   }
   /// <summary>
   /// Serves both downloads: it reports progress, and it also carries out a cancel request.
   /// </summary>
   private void wc_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
   {
	   update_progress.Value   =  e.ProgressPercentage;
	   // The KB counts use integer division, so 153600 bytes shows as 150.
	   lbl_progress.Text      =  ResourceStrings.LookupString(1186685973) + (int)(e.BytesReceived/1024) + ResourceStrings.LookupString(1186685965) + (int)(e.TotalBytesToReceive/1024) + ResourceStrings.LookupString(1186686075);
	   // The client is unhooked and disposed only when a partial file exists; without a file, the
	   // handlers stay attached.
	   if(m_cancelDownload)
	   {
		   this.m_Client.CancelAsync();
		   FileInfo cleanFile        = new FileInfo(m_fileDownloadInfo.LocalPath);
		   if(cleanFile.Exists)
		   {
				   

			   m_Client.DownloadProgressChanged -= new System.Net.DownloadProgressChangedEventHandler(wc_DownloadProgressChanged); 
			   m_Client.DownloadFileCompleted   -= new System.ComponentModel.AsyncCompletedEventHandler(wc_DownloadFileCompleted);
			   this.m_Client.Dispose();
			   try
			   {
				   cleanFile.Delete();
			   }
			   catch
			   {}
			   
		   }
		   // Setting this ends the wait loop in button_cancel_Click.
		   canBreak =true;
	   }
   }

   private void button_cancel_Click(object sender, System.EventArgs e)
   {
	   this.m_cancelDownload =true;
	   // A download that sends no more progress ends the wait through its completion.
	   this.m_Client.CancelAsync();
       Cursor            = Cursors.WaitCursor;

		   // DoEvents keeps messages flowing, so the client's events that set canBreak can still
		   // reach this thread. Before any installer download canBreak is already true, and the
		   // loop is skipped.
		   while(!canBreak)
		   {
			   Application.DoEvents();
			   Thread.Sleep(100) ;
		   }
       Cursor            = Cursors.Default;

	   this.Close();
   }

   /// <summary>
   /// Precondition: DownloadUri was set by a parse, because the button is enabled only after a
   /// newer version was found.
   /// </summary>
   private void button_update_Click(object sender, System.EventArgs e)
   {
	   this.m_Client.Dispose();
	   this.m_Client             = new System.Net.WebClient();
	   this.m_cancelDownload     = false;
	   // From here on, Cancel waits for this download to end.
	   canBreak                  = false;
	   this.m_Client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
	   // Completion goes to HelperDownloaded rather than the version-file handler.
	   this.m_Client.DownloadFileCompleted   += new System.ComponentModel.AsyncCompletedEventHandler(this.HelperDownloaded);
	   m_fileDownloadInfo.Address    = m_versionInfo.DownloadUri;

	   // The installer keeps the name from the URL's last segment. For example, a path ending in
	   // files/setup.exe gives segments ending in setup.exe, which is joined to the version file's
	   // folder with a looked-up text.
	   string[]  urlparts    = m_versionInfo.DownloadUri.Segments;
	   string directoryName  = Path.GetDirectoryName(m_fileDownloadInfo.LocalPath);
	   directoryName        += ResourceStrings.LookupString(1186690750) + urlparts[urlparts.Length-1];
	   if(File.Exists(directoryName))
	   {File.Delete(directoryName);}
	   m_fileDownloadInfo.LocalPath = directoryName;
	   
	   this.m_Client.DownloadFileAsync(m_fileDownloadInfo.Address, m_fileDownloadInfo.LocalPath);

   }
   /// <summary>
   /// Starts the downloaded installer unless the download was cancelled or failed, then closes the
   /// form.
   /// </summary>
   private void HelperDownloaded(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
   {
	   // Set first, so a waiting Cancel ends whatever the outcome.
	   canBreak = true;
	   if(m_cancelDownload)
	   {
		   return;
	   }
	   // A failed download, or what part of it arrived, is not started; the screen says why.
	   if(e.Error != null)
	   {
		   status_label.Text = e.Error.Message;
		   return;
	   }
	   Process.Start(m_fileDownloadInfo.LocalPath);
	   this.Close();
	   // The form is disposed here, so the code below must not touch its controls.
	   Dispose(true);
	   
	   // Finds a running window whose title contains programtitle and asks it to close until none
	   // is found.
	   int lHndl = getHelperHandle(programtitle);
	   // A window that is slow to close, or ignores the request, is asked again 100 ms later, for
	   // at most five seconds.
	   int tries = 0;
	   while(lHndl>0 && tries++ < 50)
	   {
		   uint closeMessage = 0x10; // WM_CLOSE
		   SendMessage(lHndl,closeMessage,0,0);
		   Thread.Sleep(100);
		   lHndl = getHelperHandle(programtitle);
	   }
   }

   private void UpdateForm_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
   {
   }

   /// <summary>
   /// Returns the main window handle of the first process whose window title contains hlpstr. A
   /// matching process without a window gives 0, which ends the closing loop.
   /// </summary>
   int getHelperHandle(string hlpstr)
   {
	   int Hndl;
	   try
	   {
		   System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcesses();
		   System.Diagnostics.Process PlayerProc = new System.Diagnostics.Process();
		   
		   foreach( System.Diagnostics.Process proc in procs)
		   {
			   // Matches the text anywhere in the title.
			   if(proc.MainWindowTitle.IndexOf(hlpstr) >=0)
			   {
				   PlayerProc             = proc;
				   // Reading MainModule can throw outside the inner try; the outer catch then
				   // returns -1.
				   System.Diagnostics.ProcessModule pc = PlayerProc.MainModule;
				   var qq = pc.FileVersionInfo;
				   FileVersionInfo fi = pc.FileVersionInfo;
				   try
				   {
					   string pVersion = pc.FileVersionInfo.ProductVersion;
					   if(pVersion.IndexOf(ResourceStrings.LookupString(1186686067))>4)
					   {
						   pVersion = pc.FileVersionInfo.FileVersion;
					   }

					   string [] versionparts = pVersion.Split('.');
					   char[] verPacked = pVersion.Substring(1,2).ToCharArray();

					   string intverstr = String.Empty;
					   foreach(Char c1 in verPacked)
					   {
						   if(Char.IsDigit(c1))
						   {intverstr = intverstr +c1;}
					   }

					   break;

				   }
				   catch
				   {
					   break;
				   }
			   }
		   }

		   // When nothing matched, PlayerProc has no process behind it, so reading
		   // MainWindowHandle throws InvalidOperationException, and the result is -1.
		   Hndl = PlayerProc.MainWindowHandle.ToInt32();
	   }
	   catch(System.Exception)
	   {
		   Hndl = -1;
	   }
	   
	   return Hndl;
   }
   #region Windows Form Designer generated code
   /// <summary>
   /// Clean up any resources being used.
   /// </summary>
   protected override void Dispose( bool disposing )
   {
	   if( disposing )
	   {
		   if (components != null) 
		   {
			   components.Dispose();
		   }
		   // The current client is disposed along with the form's components.
		   m_Client.Dispose();
	   }
	   base.Dispose( disposing );
   }
   private struct DownloadTarget
   {
	   internal Uri Address;
	   internal string LocalPath;
   }

   /// <summary>
   /// Filled from the version file. ErrorCode holds the parsed code or -911.
   /// </summary>
   private struct UpdateInfo
   {
	   internal string ProductName;
	   internal string Title;
	   internal int ErrorCode;
	   internal string LatestVersion;
	   internal System.DateTime ReleaseDate;
	   internal Uri DownloadUri;
	   internal Uri ReleaseNotesUri;
   }
   #endregion
   #region Windows Form Designer generated code
   /// <summary>
   /// Required method for Designer support - do not modify
   /// the contents of this method with the code editor.
   /// </summary>
   private void makeUI()
   {
      this.update_progress = new System.Windows.Forms.ProgressBar();
      this.lbl_updateinfo = new System.Windows.Forms.Label();
      this.button_update = new System.Windows.Forms.Button();
      this.status_label = new System.Windows.Forms.Label();
      this.lbl_progress = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.button_cancel = new System.Windows.Forms.Button();
      groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // update_progress
      // 
      this.update_progress.Location = new System.Drawing.Point(18, 140);
      this.update_progress.Name = ResourceStrings.LookupString(1186686059);
      this.update_progress.Size = new System.Drawing.Size(308, 12);
      this.update_progress.TabIndex = 0;
      // 
      // lbl_updateinfo
      // 
      this.lbl_updateinfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lbl_updateinfo.Font = new System.Drawing.Font(ResourceStrings.LookupString(1186690857), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lbl_updateinfo.Location = new System.Drawing.Point(10, 23);
      this.lbl_updateinfo.Name = ResourceStrings.LookupString(1186686042);
      this.lbl_updateinfo.Size = new System.Drawing.Size(304, 73);
      this.lbl_updateinfo.TabIndex = 3;
      this.lbl_updateinfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // button_update
      // 
      this.button_update.BackColor = System.Drawing.SystemColors.Control;
      // Stays disabled until show_verinfo finds a newer version.
      this.button_update.Enabled = false;
      this.button_update.Location = new System.Drawing.Point(186, 200);
      this.button_update.Name = ResourceStrings.LookupString(1186686027);

      this.button_update.Size = new System.Drawing.Size(87, 23);
      this.button_update.TabIndex = 4;
      this.button_update.Text = ResourceStrings.LookupString(1186686673);
      this.button_update.UseVisualStyleBackColor = false;
      this.button_update.Click += new System.EventHandler(this.button_update_Click);
      // 
      // status_label
      // 
      this.status_label.Font = new System.Drawing.Font(ResourceStrings.LookupString(1186690857), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.status_label.Location = new System.Drawing.Point(15, 153);
      this.status_label.Name = ResourceStrings.LookupString(1186686393);
      this.status_label.Size = new System.Drawing.Size(314, 42);
      this.status_label.TabIndex = 6;
      this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lbl_progress
      // 
      this.lbl_progress.Location = new System.Drawing.Point(2, 120);
      this.lbl_progress.Name = ResourceStrings.LookupString(1186686376);
      this.lbl_progress.Size = new System.Drawing.Size(340, 13);
      this.lbl_progress.TabIndex = 8;
      this.lbl_progress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.lbl_updateinfo);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Location = new System.Drawing.Point(10, 10);
      this.groupBox1.Margin = new System.Windows.Forms.Padding(10);
      this.groupBox1.Name = ResourceStrings.LookupString(1186690928);
      this.groupBox1.Padding = new System.Windows.Forms.Padding(10);
      this.groupBox1.Size = new System.Drawing.Size(324, 106);
      this.groupBox1.TabIndex = 10;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = ResourceStrings.LookupString(1186686705);
      // 
      // button_cancel
      // 
      this.button_cancel.BackColor = System.Drawing.SystemColors.Control;
      this.button_cancel.Location = new System.Drawing.Point(78, 200);
      this.button_cancel.Name = ResourceStrings.LookupString(1186686373);
      this.button_cancel.Size = new System.Drawing.Size(85, 23);
      this.button_cancel.TabIndex = 5;
      this.button_cancel.Text = ResourceStrings.LookupString(1186686692);
      this.button_cancel.UseVisualStyleBackColor = false;
      this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
      // 
      // UpdateForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(344, 231);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.lbl_progress);
      this.Controls.Add(this.status_label);
      this.Controls.Add(this.button_cancel);
      this.Controls.Add(this.button_update);
      this.Controls.Add(this.update_progress);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = ResourceStrings.LookupString(1186686357);
      this.Padding = new System.Windows.Forms.Padding(10);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = ResourceStrings.LookupString(1186686705);
      this.Load += new System.EventHandler(this.UpdateForm_Load);
      groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

   }
   #endregion
}
