/*
 * Downloads and installs a service pack for a locally installed product from an FTP server, and
 * can also restore the product from a backup made by an earlier run. MyLoad reads product data
 * from cdisinfo.txt and checks for the local service-pack text file. The one-shot timer tick then
 * connects, downloads currentsp.txt into a temporary folder and calls chooseSP to pick a remote
 * folder. Pressing OK runs updateProgr, which downloads every file in that folder through the
 * background worker, extracts zips, backs up the installed files that will be overwritten, writes
 * restore_info.txt and copies the new files in. With the "/r" argument the same buttons drive
 * restoreProgr, which copies the backup folder named in restore_info.txt back over the install
 * folder. The steps share state through fields such as curpath, destination, fileList,
 * downloadedFiles and totalSize, and all of them log to cdupdate.log beside the executable.
 */
using System;
using System.Windows.Forms;  
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using EnterpriseDT.Net.Ftp;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Management;

using java.util.zip;
using Quatania.CDTranslatorMgd;
using System.Net;

namespace cdupdate
{
	/// <summary>
	/// Form1 handles update of a product and/or restore of it.
	/// </summary>
	 
	public partial class Form1 : Form
	{
        /// <summary>
        /// Class style OR-ed into CreateParams so the window's close box is disabled, which leaves
        /// the form's own buttons as the way out.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;
        #region Declarations
        /// <summary>
        /// Download percentage, 0 to 100, computed in setProgBarIncrement from bytesTransferred and
        /// totalDownloadSize and written straight into progressBar1.Value.
        /// </summary>
        int dwPercentCompleted;
		/// <summary>
		/// Translator loaded in translateLabels; every user-facing text and most log lines go
		/// through TrMsg, so it must be set before the first writeLog call that translates.
		/// </summary>
		IDizionarioMgd diz;
		string started;
        private string logFile;
        private string logName;
        /// <summary>
        /// True only when the command-line argument is exactly "/r"; MyLoad, the timer tick and the
        /// OK button all branch on it.
        /// </summary>
        bool needRestore;
        /// <summary>
        /// Backup folder. backup sets it to curpath + "ServicePack_N_BACKUP" with a trailing
        /// backslash, while restoreProgr sets it to the line read from restore_info.txt, which has
        /// no trailing separator.
        /// </summary>
        string bkpDir;
        /// <summary>
        /// Marker file name. updateFiles writes it before copying and deletes it once every file
        /// has been copied; restoreProgr reads the backup path from it and deletes it after a
        /// successful restore.
        /// </summary>
        string restoreInfo;
        string updateErrorMsg1;
		string contactMsg;
		string impossibleMsg;
        string impossibleUpdateMsg;
		string warning;
		string downloadMsg;
        string unzipMsg;
		string backupMsg;
		string copyMsg;
        string restoreMsg;
        string completeMsg;
		private string nameNversion;
		string ftpFolder;
		/// <summary>
		/// Local service-pack number, copied from tempSP only when readServicePackNum succeeds;
		/// backup also uses it to name the backup folder.
		/// </summary>
		int localSP;
		/// <summary>
		/// Scratch output of readServicePackNum; it holds a valid number only when that method
		/// returned true.
		/// </summary>
		int tempSP;
		/// <summary>
		/// Remote folder returned by chooseSP, or null when the installed service pack is already
		/// current; updateProgr cuts it down to the part after ftpFolder.
		/// </summary>
		string ftpSPpath;
		/// <summary>
		/// Full path of the local service-pack text file; spFilenameShort is the bare name used to
		/// find the same file inside the download folder.
		/// </summary>
		string spFilename;
        string spFilenameShort;
        /// <summary>
        /// Size in bytes of the installed service-pack text file, measured in MyLoad; backup uses
        /// it to correct the progress maximum.
        /// </summary>
        int spFileDim;
		/// <summary>
		/// Remote listing. The timer tick fills it, possibly cleaned by cleanUp, and updateProgr
		/// refills it with the service-pack folder contents.
		/// </summary>
		string[] fileList;
		/// <summary>
		/// Executable folder with a trailing separator; every install path is built by plain string
		/// concatenation onto it.
		/// </summary>
		string curpath;
		/// <summary>
		/// Download folder, "cdUpdateTemp" plus an optional numeric suffix from dirCheckNCreate;
		/// destination holds the same string.
		/// </summary>
		string tempPath;
		string updateBackUP;
		DirectoryInfo currentDir;
		/// <summary>
		/// Snapshot of installed files taken at load. backup matches the new files' target paths
		/// against it to decide which existing files to save.
		/// </summary>
		string[] installedFiles;
		string fileToDownload;
		string destination;
		/// <summary>
		/// Sum of the remote file sizes from updateProgr; it is the divisor for the download
		/// percentage.
		/// </summary>
		int totalDownloadSize;
		FTPConnection ftp;
		/// <summary>
		/// Set by the timer tick after currentsp.txt downloads and by the worker after each
		/// service-pack file; updateProgr resets it before each file, so it ends up reflecting the
		/// last download.
		/// </summary>
		bool downloadOK;
		string progInfoTxt;
		string[] progrInfo;
		string prodName;
		string prodVersion;
		string prodLanguage;
		string acadVersion;
		/// <summary>
		/// Top-level files of the download folder after download; backup replaces it with the
		/// recursive list, and updateFiles then copies from that.
		/// </summary>
		string[] downloadedFiles;
        /// <summary>
        /// Download-folder files as paths relative to destination, built by backup.
        /// </summary>
        string[] dwFileNames;
        /// <summary>
        /// Bytes of all non-zip files in the download folder, set by backup; it is the progress
        /// maximum and percentage divisor for the copy step.
        /// </summary>
        int totalSize;
        /// <summary>
        /// Running byte total across all downloaded files; partial holds the current file's last
        /// cumulative ByteCount so that only the difference is added.
        /// </summary>
        int bytesTransferred;
        int partial;
		bool backupOK;
		/// <summary>
		/// Index of the last match found by checkExistence, written as a side effect; the timer
		/// tick uses it to pick the currentsp.txt entry from fileList.
		/// </summary>
		int spTextIndx;
		Process proc;
		/// <summary>
		/// Process that launched this program; runningProcAlert keeps warning while it is still
		/// running, unless it is a shell, the file explorer or the IDE.
		/// </summary>
		Process parentProc;             
		int    parentPid  ;                    
		string parentPname  ;                     
		bool   parentProcOpen ;

		#endregion

		/// <summary>
		/// Appends a start header to the log, chooses the mode from the argument, then builds the
		/// controls and the translator. The order matters: curpath must exist before any log write,
		/// and InitializeComponent must run before translateLabels touches the labels.
		/// </summary>
		public Form1(string param)
		{
            // Start time used only in the log header.
            started = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
			
            curpath = Application.ExecutablePath;
            // Strips the executable name and keeps the trailing separator, e.g. "dir/cdupdate.exe"
            // becomes "dir/".
            int lastBack = curpath.LastIndexOf(Path.DirectorySeparatorChar);
            curpath = curpath.Substring(0, lastBack + 1);
            logName = "cdupdate.log";
            logFile = curpath + logName;
			// The header is written directly instead of through writeLog because the translator
			// does not exist yet and the header carries no timestamp suffix.
			StreamWriter sw = File.AppendText(logFile);
			try
			{
				sw.WriteLine("\r\n----------------------------------------------------------------------------------------------------\r\n");
				sw.WriteLine("cdupdate started:  " + started);
				sw.Flush();
				sw.Close();
			}
			
			finally
			{
				if(sw != null)
					((IDisposable)sw).Dispose();
			}

            // Any other argument, including null or an empty string, selects update mode.
            if (param == "/r")
                needRestore = true;
            else
                needRestore = false;

            InitializeComponent();

			// Must run before the writeLog call below, because that call uses diz.
			translateLabels();

			writeLog(diz.TrMsg("Parametro cdupdate =") + " " + param + ", needRestore = " + needRestore.ToString());
		}

        /// <summary>
        /// Adds the no-close class style to the window on creation.
        /// </summary>
        protected override CreateParams CreateParams // FORM1
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }
		#region Form event handlers
		/// <summary>
		/// Loads the "cdupdate.arx" dictionary and translates the title and the four designer
		/// labels. Later code appends product names to label1 and label2, so this has to run first.
		/// </summary>
		private void translateLabels()
		{
            diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdupdate.arx");
            
			this.Text         = diz.TrMsg(this.Text);
            label1.Text       = diz.TrMsg(label1.Text);
			label2.Text       = diz.TrMsg(label2.Text);
			label3.Text       = diz.TrMsg(label3.Text);
            label4.Text       = diz.TrMsg(label4.Text);
           
		}

		/// <summary>
		/// Returns the parent process id of iD. It reads ParentProcessId through WMI and falls back
		/// to the Linux proc file system where WMI throws NotImplementedException.
		/// </summary>
		private int getParentProcessID(int iD)
		{
			int parentProcessID = 0;
			
			// WMI object path that selects the Win32_Process instance whose handle equals the id.
			string queryText = "win32_process.handle='" + iD.ToString() + "'";

			try
			{
			using (ManagementObject mo = new ManagementObject(queryText))
			{
				mo.Get();
				parentProcessID = Convert.ToInt32(mo["ParentProcessId"]);
					
				return parentProcessID;
			}
			}
			catch (NotImplementedException)                  // no WMI under Mono: the parent is field 4 of /proc/<id>/stat
			{
				string stat = File.ReadAllText("/proc/" + iD.ToString() + "/stat");
				// The command name sits in parentheses and may contain spaces, so parsing starts
				// two characters after the last ')'. For "123 (my app) S 45 ..." this gives "S 45
				// ...", and element [1] is "45".
				return int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
			}
		}
		
		/// <summary>
		/// Linear scan of every running process; it returns true as soon as one has procId, and
		/// false when none does.
		/// </summary>
		private bool processIsRunning(int procId)
		{
			bool presence = false;
				
			Process[] processlist = Process.GetProcesses();

			foreach (Process pr in processlist)
			{
				int id = pr.Id;
				if(id == procId)
				{
					presence = true;
					break;
				}
			}

			return presence;
		}

		/// <summary>
		/// Load handler. It records the parent process and, in update mode, prepares the FTP
		/// connection. It then reads product data from cdisinfo.txt and either starts the restore
		/// prompt or checks the local service-pack file and the network before starting the
		/// one-shot timer that does the server work. Every failure branch shows a message, closes
		/// the form and logs.
		/// </summary>
		private void MyLoad(object sender, System.EventArgs e)
        { 
            string a;

			proc          = Process.GetCurrentProcess();
            // The parent is captured here so runningProcAlert can later wait for that process to
            // exit.
            parentPid     = getParentProcessID(proc.Id);
			parentProc    = Process.GetProcessById(parentPid);
			parentPname   = parentProc.ProcessName;													 
			writeLog(diz.TrMsg("Processo chiamante:") + " " + parentPname);
			
            if(needRestore)
            {
                // In restore mode the form stays hidden until the timer tick fills in the restore
                // prompt.
                label3.Text = null;
                this.Hide();   
            }
            else
            {
                label3.Text = diz.TrMsg("Prego, attendere...raccolta delle informazioni in corso ");

                ftpFolder = "servicepack";

                // The connection is only configured here; the timer tick connects.
                ftp                     = new FTPConnection();
                // Buffer size and notify interval are both 4096 bytes, so the BytesTransferred
                // progress events come roughly once per buffer.
                ftp.TransferBufferSize = 4096;
                ftp.TransferNotifyInterval = 4096;
                ftp.LocalDirectory      = curpath;
                // Server address comes from CD_FTP_SERVER when set, otherwise from the built-in
                // host name; the working directory starts at ftpFolder.
                ftp.ServerAddress       = Environment.GetEnvironmentVariable("CD_FTP_SERVER") ?? "ftp.vendor-updates.example";
                ftp.ServerDirectory     = ftpFolder;
                ftp.UserName            = "<FTP_USER>";
                ftp.Password            = "<FTP_PASSWORD>";

                // The form is shown before the timer starts, so the "please wait" text stays
                // visible during connection.
                Show();
            }

			progInfoTxt        = "cdisinfo.txt";
			restoreInfo        = "restore_info.txt";
			downloadOK         = false;
			contactMsg         = diz.TrMsg("Si prega di contattare il servizio di assistenza.");
			impossibleMsg      = diz.TrMsg("Impossibile proseguire: ");
			impossibleUpdateMsg= diz.TrMsg("Impossibile procedere con l'aggiornamento.");
			downloadMsg        = diz.TrMsg("Prego, attendere...download dei files in corso:  ");
			unzipMsg           = diz.TrMsg("Prego, attendere...estrazione dei files in corso");
			backupMsg          = diz.TrMsg("Prego, attendere...backup dei files in corso:  ");
			copyMsg            = diz.TrMsg("Prego, attendere...copia dei files in corso:  ");
			restoreMsg         = diz.TrMsg("Prego, attendere...ripristino dei files in corso:  ");
			completeMsg        = diz.TrMsg(" completato");
            warning            = diz.TrMsg("   --- ATTENZIONE! ---");
            if(File.Exists(curpath + progInfoTxt))
			{
				// init returns name, version, language code and platform version in that order, or
				// null if the file could not be parsed.
				progrInfo      = init(curpath + progInfoTxt);

				prodName       = progrInfo[0]; 
				prodVersion    = progrInfo[1];
				prodLanguage   = progrInfo[2];
				acadVersion    = progrInfo[3];

				updateErrorMsg1   = prodName + " Update " + diz.TrMsg(" - ERRORE -");
				nameNversion   = prodName + " " + prodVersion;

				// When no platform version was found, the log line simply omits it.
				if(acadVersion == null)
					a = ""; 
				else
					a          = "Autocad " + acadVersion;

				writeLog(diz.TrMsg("Prodotto:") + " " + nameNversion+ " " + prodLanguage + " " + a);

				if(needRestore)
                {
                    writeLog(diz.TrMsg("Inizio procedura di ripristino"));				
					this.Text     = nameNversion;
					MessageBox.Show(diz.TrMsg("Un precedente tentativo di aggiornamento del programma non e' andato a buon fine.") + " \n\n" + 
									diz.TrMsg("Il programma verra' ora ripristinato.") + "\n\n", nameNversion + warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// In restore mode the timer tick only rearranges the labels and enables OK;
					// restoreProgr does the work.
					timerCollegamento.Start();
				}
				else
				{
					Text          = nameNversion + " UPDATE";
					label2.Text   = label2.Text + nameNversion + ".";
					label1.Text   = label1.Text + " " + nameNversion + ".";
                    // The service-pack text file must exist in the install folder; its number is
                    // read later in the timer tick.
                    spFilenameShort = "aaaVersione SP.txt";
                    spFilename = curpath + spFilenameShort;
                    bool spFound;
                    try
                    {
                        FileInfo cc = new FileInfo(spFilename);
                        // FileInfo.Length throws when the file is missing, which is how spFound
                        // becomes false.
                        spFileDim   = (int)cc.Length;
                        spFound     = true;
                    }
                    catch
                    {
                        spFound     = false;
                    }
                    if (spFound)
					{
						if(isConnected())
						{
							currentDir      = new DirectoryInfo(curpath);
							ArrayList files = new ArrayList();
							// Recursive list of every file under the install folder, taken before
							// anything is downloaded.
							files           = browse(curpath, ref files);

							int c = 0;
							installedFiles  = new string[files.Count];

							// The array is sized for all files, so skipped ServicePack_ entries
							// leave null slots at the end, and cdUpdateTemp entries leave a null
							// in place because c still advances. checkExistence compares with ==,
							// so null slots never match.
							foreach (string s in files)
							{
								if(s.IndexOf("ServicePack_") == -1)                   // archive dirs
								{
									if(s.IndexOf("cdUpdateTemp") == -1 )              // in case of errors
										installedFiles[c] = s.ToString();
									c++;
								}
							}
							// Counters are reset before the timer tick, which reads and uses them.
							localSP         = 0;
							tempSP          = 0;
							spTextIndx      = 0;
						
							timerCollegamento.Start();
						}
						else
						{
							writeLog(diz.TrMsg("connessione ad internet non attiva"));
							MessageBox.Show(diz.TrMsg("ATTENZIONE: connessione ad internet non attiva.") + "\n\n" +
											   diz.TrMsg("Si prega di controllare le connessioni di rete e di ritentare."), updateErrorMsg1);
							Close();
							writeLog(diz.TrMsg("cdupdate stopped"));
						}
					}
					else
					{
						writeLog(diz.TrMsg("file \"aaaVersione SP.txt\" non trovato"));

						MessageBox.Show(diz.TrMsg("Impossibile trovare il file: ") + spFilename + "\n\n" + 
										impossibleUpdateMsg + "\n\n" +
										contactMsg, updateErrorMsg1);
						Close();
						writeLog(diz.TrMsg("cdupdate stopped"));
					}
				}
			}
			else
			{
				writeLog(diz.TrMsg("file \"cdisinfo.txt\" non trovato"));
				
				MessageBox.Show(diz.TrMsg("Impossibile trovare il file: ") + curpath + "cdisinfo.txt" + "\n\n" + 
								impossibleUpdateMsg + "\n\n" +
								contactMsg, updateErrorMsg1);
				Close();
				writeLog(diz.TrMsg("cdupdate stopped"));
			}
		}

		/// <summary>
		/// Runs the update after OK. It waits for the host application to close, changes to the
		/// chosen server folder, lists and sizes its files, and downloads them one by one through
		/// backgroundWorker1. It then extracts any zips, backs up the installed files that will be
		/// replaced, copies the new files in and deletes the download folder. An interrupted copy
		/// in the zip branch triggers restoreProgr; every failure ends with a message and a closed
		/// form.
		/// </summary>
		private void updateProgr()
		{
			buttonOK.Enabled = false;
			button2.Enabled  = false;
            label1.Text = diz.TrMsg("Aggiornamento di ") + nameNversion + ".";
			label1.Update();
			label2.Hide();			
			runningProcAlert();	
			// Keeps only the part after the first folder name, e.g. "servicepack/x/sp4" becomes
			// "x/sp4", because the connection already sits in ftpFolder.
			ftpSPpath =  ftpSPpath.Substring(ftpSPpath.LastIndexOf(ftpFolder) + ftpFolder.Length + 1);
			bool ok = false;
			try
			{
				// ok stays false when the folder cannot be entered. The message then depends on
				// whether the connection is still up (bad path) or lost (server unavailable).
				ftp.ChangeWorkingDirectory(ftpSPpath);
				ok = true;
			}
			catch 
			{
				if(ftp.IsConnected)
				{
					MessageBox.Show(impossibleUpdateMsg + diz.TrMsg("percorso non valido") + "\n\n" + ftpSPpath + "\n\n" + contactMsg, prodName + " Update");
					writeLog(diz.TrMsg("percorso service pack non valido"));}
				else
				{
					MessageBox.Show(impossibleUpdateMsg + errMsg(), prodName + " Update");
					writeLog(diz.TrMsg("server non disponibile"));
				}
			}

			try
			{
				fileList = null;
				// An empty listing is turned into null, so it falls into the "service pack not
				// found" branch below.
				fileList = ftp.GetFiles();
				if(fileList.Length == 0)
					fileList = null;
			}
			catch
			{
				MessageBox.Show(impossibleMsg + errMsg(), updateErrorMsg1);
			}

			if(fileList != null && ok)
			{
				int c             = fileList.Length;
				totalDownloadSize = 0;
				bool ok1          = false;
				
				// Sums the remote sizes for the download percentage; the first size query that
				// fails stops the loop with ok1 false and aborts the update.
				for(int i=0; i<c; i++)
				{
					int temp      = 0;
					try
					{
						temp             = (int)ftp.GetSize(fileList[i]);
						totalDownloadSize += temp;
						ok1               = true;
					}
					catch
					{
						ok1           = false;
						break;
					}
				}

				if(ok1)
				{
					downloadOK = false;

                    progressBar1.Maximum = 100;
					progressBar1.Show();
                    progressBar1.Update();
					writeLog(diz.TrMsg("Download del service pack iniziato"));
					// Each file downloads on the worker thread while this loop pumps messages with
					// DoEvents until IsBusy clears, so the progress updates get painted. Files
					// therefore download strictly one after another.
					for(int i=0; i<c; i++)
					{
						try
						{
							// An exception inside DoWork does not reach this catch; it leaves
							// downloadOK false because the assignment after DownloadFile is
							// skipped.
							downloadOK               = false;
							fileToDownload           = fileList[i];								 
							// Worker argument: local target folder first, remote file name second.
							string[] userState  = new string[] { destination, fileToDownload };
							backgroundWorker1.RunWorkerAsync(userState);
							while (backgroundWorker1.IsBusy)
							{
								Application.DoEvents();
							}
						}
						catch
						{
							downloadOK               = false;
							writeLog(diz.TrMsg("Download del service pack fallito"));
							break;
						}
						Application.DoEvents();
					}
	            
					if(downloadOK)
					{
                        progressBar1.Value = 100;
						label3.Text        = downloadMsg + progressBar1.Value.ToString() + "%" + completeMsg;
                        label3.Update();
						Application.DoEvents();
                        writeLog(diz.TrMsg("Download del service pack completato"));

						label3.Text        = "";
						label3.Update();
						try
						{
							ftp.Close();
							writeLog(diz.TrMsg("Connessione al server chiusa"));
						}
						catch
						{}
                        // The maximum is reset to 0 because extract adds every entry's
                        // uncompressed size to it.
                        progressBar1.Value     =0;
                        progressBar1.Maximum   =0;
						progressBar1.Update();
						// Only the top level of the download folder; extracted subfolders are
						// picked up later by browse.
						downloadedFiles        = Directory.GetFiles(destination);

						bool extractionOK      = false;
						bool backupRequired    = false;
						int  nonZipDownloaded  = 0;
						int  ZipDownloaded     = 0;
						
						// Counts zip and non-zip files among the downloads.
						foreach(string s in downloadedFiles)
						{
							if(!(s.ToLower().EndsWith(".zip")))
								nonZipDownloaded ++;
							if(s.ToLower().EndsWith(".zip"))
								ZipDownloaded++;
						}
						if(ZipDownloaded > 0)
						{
							label3.Text = unzipMsg;
							label3.Update();
						}

						// currentsp.txt from the timer tick is already in this folder, so more
						// than one non-zip file means the service pack also delivered plain files
						// that need backup and copy without any zip.
						if(nonZipDownloaded > 1)
							backupRequired = true; 

						if(ZipDownloaded > 0)
						{
							label3.Text = unzipMsg;
							label3.Update();
						}
						// Extracts every zip into the download folder in listing order; the loop
						// ends at the first zip that throws, and extractionOK reflects the last
						// zip processed.
						foreach(string u in downloadedFiles)
						{
							if(ZipDownloaded == 0)
								break;

							writeLog(diz.TrMsg("Estrazione dei files iniziata"));
							if(u.ToLower().EndsWith(".zip"))
							{								
								extractionOK  = false;
                                try
                                {
                                    extract(u, destination, out extractionOK);
                                }
                                catch(Exception ex)
                                {
                                    // label4 holds the name of the entry extract was writing when
                                    // it threw.
                                    string fault = label4.Text.ToString();
                                    MessageBox.Show(impossibleMsg + diz.TrMsg("estrazione dei files fallita.") + "\n\n" +
                                                    ex.Message + "\n" + diz.TrMsg("Errore durante l'estrazione del file: ") + fault + "\n\n" + contactMsg, updateErrorMsg1);
                                    extractionOK = false;
                                    writeLog(diz.TrMsg("Estrazione dei files fallita"));

                                    StreamWriter bb = File.AppendText(logFile);
                                    try
                                    {
                                        bb.WriteLine("");
                                        bb.WriteLine("     " + ex.Message);
                                        bb.WriteLine("");
                                        bb.Flush();
                                        bb.Close();
                                    }
                                    finally
                                    {
                                        if(bb != null)
                                            ((IDisposable)bb).Dispose();
                                    }
                                    writeLog(diz.TrMsg("Fallimento nell'estrazione del file") + " \"" + fault + "\"");
                                    break;
                                }												
							}
						}

						// Zip branch: back up, then copy, then delete the download folder, and
						// restore if the user stopped the copy.
						if(extractionOK)
						{
							writeLog(diz.TrMsg("Estrazione dei files completata"));
							writeLog(diz.TrMsg("Backup dei files iniziato"));
                            ArrayList fileToBackup = new ArrayList();
                            // Rescanned recursively so that the extracted files are included; the
                            // list also contains the zips and currentsp.txt, which backup and
                            // updateFiles skip.
                            fileToBackup = browse(destination, ref fileToBackup);
							progressBar1.Value = 0;
                            progressBar1.Update();
                            backup(fileToBackup, out backupOK);
							if(backupOK)
							{
                                label3.Text = null;
								progressBar1.Value = 0;
								progressBar1.Refresh();
								// The copy step uses totalSize, the non-zip byte total that backup
								// just computed.
								progressBar1.Maximum = totalSize;
								writeLog(diz.TrMsg("Copia dei files iniziata"));
								bool updateInterrupted = false;

                                // downloadedFiles was replaced inside backup by the recursive
                                // list, so files in extracted subfolders are copied too.
                                updateFiles(downloadedFiles, out updateInterrupted);				
								
                                Directory.Delete(destination, true);
                                if(updateInterrupted)
                                {
                                    restoreProgr();
                                }
							}
							else
							{
                                MessageBox.Show(impossibleMsg + diz.TrMsg("backup fallito, si prega di ritentare.") + "\n\n" +
												diz.TrMsg("In caso di ripetuti errori di questo tipo, si prega di contattare il servizio di assistenza."), updateErrorMsg1);
								this.Close();

                                // Removes any marker left by an earlier run, so that a failed
                                // backup leaves no pointer to a backup folder.
                                File.Delete(curpath + restoreInfo);

								writeLog(diz.TrMsg("cdupdate stopped"));								
							}
						}
						else
						{
							// No zip was extracted: back up and copy only when plain payload files
							// arrived; otherwise just clean up.
							if(downloadOK && backupRequired)
							{
								writeLog(diz.TrMsg("Backup dei files iniziato"));
								ArrayList fileToBackup = new ArrayList();
								fileToBackup = browse(destination, ref fileToBackup);
								progressBar1.Value = 0;
								progressBar1.Update();
								backup(fileToBackup, out backupOK);
								if(backupOK)
								{
                                    label3.Text = null;
                                    progressBar1.Value = 0;
									progressBar1.Refresh();
									progressBar1.Maximum = totalSize;
									writeLog(diz.TrMsg("Copia dei files iniziata"));
									bool updateInterrupted = false;
                                    updateFiles(downloadedFiles, out updateInterrupted);	
                                    Directory.Delete(destination, true);
									if(updateInterrupted)
										writeLog(diz.TrMsg("Procedura di aggiornamento completata"));
								}
								else
								{
                                    MessageBox.Show(impossibleMsg + diz.TrMsg("backup fallito, si prega di ritentare.") + "\n\n" +
										diz.TrMsg("In caso di ripetuti errori di questo tipo, si prega di contattare il servizio di assistenza."), updateErrorMsg1);
									this.Close();

                                    File.Delete(curpath + restoreInfo);

									writeLog(diz.TrMsg("cdupdate stopped"));

								}
							}
							else
							{
								// Nothing to install, so the download folder is removed and the
								// program stops.
								Close();
								Directory.Delete(destination, true);
								writeLog(diz.TrMsg("cdupdate stopped"));
							}
						}
					}
					else
					{
						writeLog(diz.TrMsg("Download del service pack fallito"));
						MessageBox.Show(diz.TrMsg("Impossibile completare il download: ") + errMsg() + diz.TrMsg(" "), updateErrorMsg1);
						try
						{
							ftp.Close();
						}
						catch{}
						Close();
					}
				}
				else
				{
					MessageBox.Show(impossibleMsg + errMsg(), updateErrorMsg1);
					Close();
				}
			}
			else
			{
				if(ok)
					MessageBox.Show(diz.TrMsg("Attenzione: Service Pack non trovato.") + "\n\n" + contactMsg, prodName + " Update");
				else
				{}
				try
				{
					ftp.Close();
				}
				catch{}
				Close();
			}
		}

		/// <summary>
		/// Restores the install folder from a backup. It waits for the host application to close,
		/// then takes from restore_info.txt the first line that ends with "_BACKUP" (ignoring case)
		/// as the backup folder and hands it to restore. On success it deletes the marker and
		/// leaves only a close button.
		/// </summary>
		private void restoreProgr()
		{
			runningProcAlert();
			buttonOK.Enabled = false;
            button2.Enabled  = false;
			if(File.Exists(curpath + restoreInfo))
			{
				writeLog(diz.TrMsg("Lettura file \"restore_info.txt\""));
				StreamReader sr = new StreamReader(curpath + restoreInfo);

				try
				{
					string s = null;
					while ((s = sr.ReadLine()) != null)
					{
						// updateFiles writes the backup path on its own line between tag lines, so
						// this matches the path line and not the tags.
						if(s.ToUpper().EndsWith("_BACKUP"))
						{
							bkpDir = s;
							break;
						}
					}
				}
				finally
				{
					if(sr != null)
						((IDisposable)sr).Dispose();
				}

				writeLog(diz.TrMsg("Cartella di backup:") + " " + bkpDir);

				bool restoreOK = false;
				// bkpDir read here has no trailing separator, which restore relies on when it
				// strips the folder prefix.
				restore(curpath, bkpDir, out restoreOK);
				if(restoreOK)
				{
					writeLog(diz.TrMsg("Ripristino completato"));
                    buttonOK.Hide();
                    button2.Hide();
                    progressBar1.Hide();
					label2.Hide();
					label3.Location = new Point(6,61);
					label3.Update();
					label3.Text     = diz.TrMsg("Il programma e' stato ripristinato e puo' essere riavviato.");
                    button2.Text    = diz.TrMsg("CHIUDI");
                    button2.Enabled = true;
                    button2.Location = new Point(151, 120);
                    button2.Show();
                    
					File.Delete(curpath + restoreInfo);
					writeLog(diz.TrMsg("\"restore_info.txt\" eliminato"));
				}
				else
				{
					Close();
					writeLog(diz.TrMsg("cdupdate stopped"));
				}
			}
			else
			{
				// bkpDir has not been set at this point in a "/r" run, so the folder name in this
				// message is empty.
				MessageBox.Show(diz.TrMsg("ATTENZIONE: la cartella") + " " + bkpDir + " " + diz.TrMsg("non e' stata trovata.") + "\n\n" +
					diz.TrMsg("Il file \"restore_info.txt\" non contiene il percorso corretto della cartella di backup.") + "\n\n" + contactMsg, prodName + " " + diz.TrMsg(" - ERRORE -"));
				writeLog(diz.TrMsg("file \"restore_info.txt\" non trovato"));
				writeLog(diz.TrMsg("Ripristino fallito"));
				writeLog(diz.TrMsg("cdupdate stopped"));
				Close();
			}
		}
		#endregion

        #region Buttons
        /// <summary>
        /// The same OK button starts either an update or a restore, depending on the mode chosen at
        /// start-up.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
		{
            label3.Location = new Point(9,43);
			label3.Text = diz.TrMsg("Prego, attendere...");
			label3.Update();
			
			label4.Hide();
			label4.Text = "";
			
			if(!needRestore)
			{
				updateProgr();
			}
			else	
			{
				restoreProgr();
			}
		}

		/// <summary>
		/// Cancel or close: deletes the download folder when it exists, then closes; before the
		/// timer tick destination is null and Directory.Exists returns false.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
            if(Directory.Exists(destination))
			{
				Directory.Delete(destination, true);
				
			}
			else
			{}
            Close();
			writeLog(diz.TrMsg("cdupdate stopped"));
		}
        #endregion

       #region Multitask checkers

		#region Update
		/// <summary>
		/// Reads the number that follows "&lt;service pack&gt;" in the given file into tempSP. The
		/// value may sit on the same line or on a later non-empty line, and the closing tag is
		/// optional, e.g. "&lt;service pack&gt;12&lt;/service pack&gt;" yields 12. It returns true
		/// only when the value parses as an integer; I/O errors are shown in a message box and give
		/// false.
		/// </summary>
		private bool readServicePackNum(string filepathname)
		{
			bool ok = false;
			try
			{
				StreamReader sr = new StreamReader(filepathname);
				string s;
				string ss;
				try
				{
					while((s = sr.ReadLine()) != null)
					{
                        if(s == "")
                            continue;
						if(s.IndexOf("<service pack>") != -1)
						{
							// Text after the opening tag on the same line; when it is empty, the
							// value is taken from the next non-empty line.
							ss = s.Substring(s.IndexOf("<service pack>") + "<service pack>".Length); 
                            while(ss == "")
                            {
                                while(s != null && (s = sr.ReadLine()) == "")
                                {}
                                ss = s;
                            }
							if(ss.IndexOf("</service pack>") == -1)
							{
								s = ss;
                                break;
							}
							else
							{
								s = ss.Substring(0, ss.IndexOf("</service pack>")); 
                                break;
							}
						}
					}
					// s is null when the file ended without the tag, and the method then returns
					// false.
					if(s != null)
					{
						s = s.Trim();
						// TrimEnd(null) trims white space again after Trim.
						s = s.TrimEnd(null);
						int num = 0;
						bool k = int.TryParse(s, out num);
						if(k)
						{
							tempSP = num;
							ok = true;
						}
					}
				}	
				finally
				{
					if(sr != null)
						((IDisposable)sr).Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Update Error");
			}
			return ok;
		}

		/// <summary>
		/// Exact, case-sensitive search for target; on a hit it also stores the index in
		/// spTextIndx. backup calls it as well, which overwrites that field after the timer tick
		/// has used it.
		/// </summary>
		private bool checkExistence(string[] s, string target)
		{
			bool present = false;
			int c = 0;
			int arrayLength = s.Length;

			while(c < arrayLength)
			{
				if(s[c] == target)
				{
					present = true;
					spTextIndx = c;
					break;
				}
				c++;
			}
			return present;
		}

		/// <summary>
		/// Runs once, because the timer is stopped first. In update mode it connects, lists the
		/// server folder, requires currentsp.txt there, reads the local service-pack number,
		/// creates the download folder and downloads currentsp.txt. It then lets chooseSP decide
		/// whether a newer service pack exists and, if so, prepares the worker and enables OK. In
		/// restore mode it only sets up the restore prompt.
		/// </summary>
		private void timerCollegamento_Tick(object sender, System.EventArgs e)
		{
			timerCollegamento.Stop();
			
			if(!needRestore)
			{
				try
				{
					writeLog(diz.TrMsg("Inizio Connessione al server"));
					ftp.Connect();
					writeLog(diz.TrMsg("Connessione al server stabilita"));
                        
					fileList = ftp.GetFiles();
						
				}
				catch
				{					
					MessageBox.Show(impossibleMsg + errMsg(), updateErrorMsg1);
					string a;
					if(isConnected())
						a = diz.TrMsg("connessione di rete non disponibile");
					else                        
						a = diz.TrMsg("server non disponibile");
					writeLog(diz.TrMsg("Connessione al server fallita:") + " " + a);
					Close();
					writeLog(diz.TrMsg("cdupdate stopped"));
					return;
				}

				// A first entry beginning with '<' means the listing came back as HTML anchor
				// lines, so cleanUp reduces each entry to a plain file name.
				if(fileList[0].Substring(0, 1) == "<")
				{
					fileList = cleanUp(fileList);
				}
			
				bool spTxtPresent = checkExistence(fileList, "currentsp.txt");

				if(spTxtPresent)
				{
					bool read = readServicePackNum(spFilename);
					if(read)
					{
						localSP = tempSP;
						
						writeLog(diz.TrMsg("Service pack corrente:") + " " + localSP.ToString() + " ");
						
                        // currentDir was built from curpath, which ends with a separator, so this
                        // is the install folder plus "cdUpdateTemp".
                        tempPath = currentDir.ToString() + "cdUpdateTemp";
                        int i = 1;

						// Picks a free name, e.g. "cdUpdateTemp1" when "cdUpdateTemp" already
						// exists, and creates it.
						dirCheckNCreate(ref tempPath, "Temp", "p", i);
						destination = tempPath.ToString();
						
                        writeLog(diz.TrMsg("cartella temporanea:") + " " + destination);

						string pSpFilename = destination + "\\currentsp.txt";

						try
						{
							writeLog(diz.TrMsg("Inizio download \"currentsp.txt\""));
							// Downloads currentsp.txt into the download folder, using the entry
							// name found by checkExistence; any failure leaves downloadOK false.
							ftp.DownloadFile(destination, fileList[spTextIndx]);
							downloadOK = true;
							writeLog(diz.TrMsg("Fine download \"currentsp.txt\""));
						}
						catch
						{}

						if(downloadOK)
						{
							bool success = false;
							try
							{
								// Exceptions from chooseSP leave success false, which is reported
								// as an error in the service-pack info file.
								ftpSPpath = chooseSP(localSP, pSpFilename, prodName, prodVersion, prodLanguage, acadVersion, out success);
							}
							catch
							{}
							if(success)
							{
								int lastBack = curpath.LastIndexOf(Path.DirectorySeparatorChar);
								curpath =  curpath.Substring(0, lastBack + 1);

								// success with a null path means the installed service pack is
								// already at least the newest listed one.
								if(ftpSPpath != null)
								{
                                    // A fresh worker is created and its handlers attached once
                                    // here; updateProgr reuses it for every file.
                                    backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
                                    InitializeBackgoundWorker();
                                    
									writeLog(diz.TrMsg("Nuovo aggiornamento trovato"));
									label2.Text = diz.TrMsg("E' stato trovato un nuovo aggiornamento.");
                                    label2.Show();
                                    label2.Update();
									label3.Text  = diz.TrMsg("Prima di procedere con l'aggiornamento, e' necessario \nchiudere l'applicativo") + " " + nameNversion + ".";
									label4.Text  = diz.TrMsg("Premere \"OK\" per proseguire.");
									label4.Show();
									buttonOK.Enabled = true;


								}
								else
								{
									writeLog(diz.TrMsg("Aggiornamento non necessario"));
                                    label1.Show();
									label3.Text = diz.TrMsg("Il programma e' gia' aggiornato.");
									// Already up to date: only the close button is left and the
									// connection is closed.
									buttonOK.Hide();
                                    button2.Hide();
								
							
									try
									{
										ftp.Close();
										writeLog(diz.TrMsg("Connessione al server chiusa"));
									}
									catch
									{}
									button2.Text = diz.TrMsg("CHIUDI");
                                    button2.Enabled = true;
                                    button2.Location = new Point(151, 120);
                                    button2.Show();
						
								}
							}
							else
							{
								writeLog(diz.TrMsg("Percorso service pack non trovato"));
								MessageBox.Show(diz.TrMsg("Errori nel file contenente le informazioni relative al percorso del service pack") + "\n\n" + contactMsg, updateErrorMsg1);
								Close();
								// The download folder is deleted on every failure path after it
								// was created.
								Directory.Delete(destination, true);
								writeLog(diz.TrMsg("cartella temporanea cancellata"));
								writeLog(diz.TrMsg("cdupdate stopped"));
							}
						}
						else
						{
							writeLog(diz.TrMsg("\"currentsp.txt\" non scaricato"));
							MessageBox.Show(impossibleMsg + errMsg(), updateErrorMsg1);
							Close();
							Directory.Delete(destination, true);
							writeLog(diz.TrMsg("cartella temporanea cancellata"));
							writeLog(diz.TrMsg("cdupdate stopped"));
						}
					}
					else
					{
						writeLog(diz.TrMsg("lettura numero service pack fallita"));
						MessageBox.Show(diz.TrMsg("Impossibile leggere la versione del Service Pack corrente.") + "\n\n" + contactMsg, updateErrorMsg1);
						try
						{
							ftp.Close();
						}
						catch{}
						Close();
						writeLog(diz.TrMsg("cdupdate stopped"));
					}
				}
				else
				{
					writeLog(diz.TrMsg("\"currentsp.txt\" non presente sul server"));

					MessageBox.Show(diz.TrMsg("Impossibile trovare informazioni sul server: ") + diz.TrMsg("il file contenente le informazioni necessarie al download non e' stato trovato") + "\n\n" + contactMsg, updateErrorMsg1);
					Close();
					writeLog(diz.TrMsg("cdupdate stopped"));
				}
			}
			else
			{
				// Restore mode: labels ask the user to close the application, and OK then runs
				// restoreProgr.
				label1.Text = diz.TrMsg("Ripristino di ") + nameNversion + ".";
				label1.Show();
				label2.Text = diz.TrMsg("Prima di procedere con il ripristino, e' necessario chiudere \nl'applicativo") + " " + nameNversion + ".";
				label2.Show();
				label3.Location = new Point(3,74);
				label3.Text = diz.TrMsg("Premere \"OK\" per proseguire.");
				label3.Update();
				label3.Show();
                buttonOK.Enabled = true;
			}
		}
		#endregion

		#region Misc support
		/// <summary>
		/// Turns HTML anchor lines into file names. Only entries that start with the anchor prefix
		/// are kept; each is cut before its first double quote and has "%20" turned into a space.
		/// For example, a line made of the prefix followed by currentsp.txt, a quote and a closing
		/// bracket gives "currentsp.txt".
		/// </summary>
		private string[] cleanUp( string[] fileList)
		{
			ArrayList clean = new ArrayList();

			string target = "<A HREF=\"servicepack/";
			int tLength   = target.Length;

			string temp;
			foreach(string s in fileList)
			{
				if(s != null)
				{
					if(s.Length >= tLength)
					{
						temp        = s.Substring(0, tLength);
						if(temp        == target)
							clean.Add(s.Substring(tLength, s.Length - tLength));
					}
				}
			}

			fileList            = (string[]) clean.ToArray(typeof(string));
			int length          = fileList.Length;
			
			for(int i = 0; i < length; i++)
			{
				// pos + 1 is the index of the first quote, so the substring keeps everything
				// before it.
				int pos            = fileList[i].IndexOf('\"') - 1;                                                                                                                                                                        
				fileList[i]        = fileList[i].Substring(0, pos + 1 );

				StringBuilder sb   = new StringBuilder(fileList[i]);
				sb                 = sb.Replace("%20"," ");
				fileList[i]        = sb.ToString();
			}
			return fileList;
		}
		
		/// <summary>
		/// Adds numbers to path until no directory of that name exists, then creates it. With end
		/// "Temp", target "p" and i 1, "…cdUpdateTemp" becomes "…cdUpdateTemp1". If that also
		/// exists, the text after the last "p" is replaced, giving "…cdUpdateTemp2", and so on. i
		/// is a copy, so the counter does not survive between calls.
		/// </summary>
		private void dirCheckNCreate(ref string path, string end, string target, int i)
		{
			while (Directory.Exists(path))
			{
				if(path.EndsWith(end))
				{
					path = path + i.ToString();
					i += 1;
				}
				else
				{
					int endTarget = path.LastIndexOf(target) + target.Length;
					path = path.Remove(endTarget) + i.ToString();
					i += 1;
				}
			}
			Directory.CreateDirectory(path);
		}

		/// <summary>
		/// Parses cdisinfo.txt into four strings: product name, version, language and platform
		/// version. Each tag's value is whatever follows the last '&gt;' on its line, trimmed. Any
		/// exception, including a language that is not a number, makes the whole result null.
		/// </summary>
		private string[] init(string filePath)
		{
			bool is64 = false;
			string[] progData = new string[4];
			try
			{
				StreamReader sr = new StreamReader(filePath);
				string tempStr;
				string s;
				int prodNumVers;
				try
				{
					
					while((s = sr.ReadLine()) != null)
					{
						s              = s.Trim();

						if(s.StartsWith("<productname>"))
						{
							
							// "64" anywhere on the product-name line marks a 64-bit build, which
							// later appends "_64" to the platform version.
							if(s.IndexOf("64") != -1)
							{
								is64 = true;
							}

							s              = s.Substring(s.LastIndexOf(">") + 1);
							s              = s.Trim();
							// Drops the last space-separated word of the name, e.g. "Foo Bar 3"
							// becomes "Foo Bar"; a name without a space throws and init returns
							// null.
							progData[0]    = s.Substring(0, s.LastIndexOf(" "));
						}
						else if(s.StartsWith("<uuidplatform>"))
						{
							s              = s.Substring(s.LastIndexOf(">") + 1);
							s              = s.Trim();
							progData[3]    = s;
						}
						else if(s.StartsWith("<productversion>"))
						{
							s              = s.Substring(s.LastIndexOf(">") + 1);
							s              = s.Trim();
							progData[1]    = s;
						}
						else if(s.StartsWith("<productlanguage>"))
						{
							s              = s.Substring(s.LastIndexOf(">") + 1);
							s              = s.Trim();
							progData[2]    = s;
						}
					}
				}
				finally
				{
					if(sr != null)
						((IDisposable)sr).Dispose();
				}
				// Language code 1033 becomes "eng" and 1040 becomes "ita"; any other number gives
				// null.
				switch(int.Parse(progData[2]))
				{
					case 1033:
						progData[2] = "eng";
						break;
					case 1040:
						progData[2] = "ita";
						break;
					default:
						progData[2] = null;
						break;
				}
				
				if(progData[3] != null)
				{
					// Characters 6 to 8 of the uuidplatform value are parsed as a number and
					// mapped to a version string; unknown values give null, and then the 64-bit
					// case yields just "_64".
					prodNumVers = int.Parse(progData[3].Substring(5, 3));
					switch(prodNumVers)
					{
						case 201:
							tempStr = "2004";
							break;
						case 301:
							tempStr = "2005";
							break;
						case 400:
							tempStr = "2006";
							break;
						case 500:
							tempStr = "2007";
							break;
						case 600:
							tempStr = "2008";
							break;
						case 700:
							tempStr = "2009";
							break;
						case 800:
							tempStr = "2010";
							break;
						case 900:
							tempStr = "2011";
							break;
						default:
							tempStr = null;
							break;
					}
					if(is64)
					{
						progData[3] = tempStr + "_64";
					}
					else
					{
						progData[3] = tempStr;
					}
				}
				return progData;
			}
			catch
			{
				progData = null;
				return progData;
			}
		}

		/// <summary>
		/// Scans currentsp.txt line by line for a &lt;prodotto&gt; block whose &lt;nome&gt;,
		/// &lt;versione&gt; and &lt;lingua&gt; lines (or the line after each tag) contain the
		/// product name, version and language. The name and language checks ignore case; the
		/// version check does not. The next non-empty line must be an &lt;sp&gt; tag. If localSP is
		/// at least that number it returns null with succeeded true; otherwise it finds the
		/// &lt;autocad&gt; line containing acadVersion and returns the cleaned &lt;path&gt; value.
		/// Any other layout gives succeeded false and null.
		/// </summary>
		private string chooseSP(int localSP, string filePathName, string prodName, string prodVersion, string prodLang, string acadVersion, out bool succeeded)
		{
			int sp = 0;
			string path = null;
            string s = null;
            string tempStr = null;
           
			StreamReader sr = new StreamReader(filePathName);
            try
            {
                while ((s = sr.ReadLine()) != null)
                {
                    if (s == "" || s.IndexOf("<prodotto>") == -1)
                        continue;

                    // The first non-empty line after <prodotto> must carry <nome>; if it does not,
                    // the whole search stops and fails.
                    while ((s = sr.ReadLine()) == "")
                    { }
                    if (s.IndexOf("<nome>") == -1)
                        break;
                    // A name not found on the <nome> line is checked on the next non-empty line;
                    // if it is missing there too, the search moves on to the next <prodotto>
                    // block.
                    if (s.ToUpper().IndexOf(prodName.ToUpper()) == -1)
                    {
                        while ((s = sr.ReadLine()) == "")
                        { }
                        if (s.ToUpper().IndexOf(prodName.ToUpper()) == -1)
                            continue;
                    }

                    while (true)
                    {
                        while (s != null && (s = sr.ReadLine()) == "")
                        { }
                        if (s == null)
                            break;
                        // Skips lines until a <versione> line whose text, or next non-empty line,
                        // contains prodVersion; reaching the end of the file ends the search.
                        if (s.IndexOf("<versione>") == -1)
                            continue;
                        if (s.IndexOf(prodVersion) != -1)
                            break;
                        while ((s = sr.ReadLine()) == "")
                        { }
                        if (s.IndexOf(prodVersion) != -1)
                            break;
                    }
                    if (s == null)
                        break;

                    while (true)
                    {
                        while (s != null && (s = sr.ReadLine()) == "")
                        { }
                        if (s == null)
                            break;
                        // Same search for the <lingua> line, with the language compared without
                        // regard to case.
                        if (s.IndexOf("<lingua>") == -1)
                            continue;
                        if (s.ToUpper().IndexOf(prodLang.ToUpper()) != -1)
                            break;
                        while ((s = sr.ReadLine()) == "")
                        { }
                        if (s.ToUpper().IndexOf(prodLang.ToUpper()) != -1)
                            break;
                    }
                    if (s == null)
                        break;

                    while (s != null && (s = sr.ReadLine()) == "")
                    { }
                    if (s == null)
                        break;

                    // The <sp> tag must immediately follow the matched language line; otherwise
                    // the search ends with failure.
                    while (s.IndexOf("<sp>") != -1)
                    {
                        // The number follows "<sp>" on the same line or sits on the next non-empty
                        // line; a value that does not parse ends the search with failure.
                        tempStr = s.Substring(s.IndexOf("<sp>") + 4);
                        while (tempStr == "")
                        {
                            while (s != null && (s = sr.ReadLine()) == "")
                            { }
                            tempStr = s;
                        }
                        try
                        {
                            sp = int.Parse(tempStr);
                        }
                        catch (Exception)
                        {
                            break;
                        }

                        // For example, localSP 4 and sp 4 mean no update (null, success); localSP
                        // 3 and sp 4 go on to read the path.
                        if (localSP >= sp)
                        {
                            succeeded = true;
                            return path;
                        }

                        while (true)
                        {
                            while (s != null && (s = sr.ReadLine()) == "")
                            { }
                            // Skips to the <autocad> line whose text, or next non-empty line,
                            // contains acadVersion.
                            if (s.IndexOf("<autocad>") == -1)
                                continue;
                            if (s.IndexOf(acadVersion) != -1)
                                break;
                            while ((s = sr.ReadLine()) == "")
                            { }
                            if (s.IndexOf(acadVersion) != -1)
                                break;
                        }

                        while (s != null && (s = sr.ReadLine()) == "")
                        { }
                        if (s == null)
                            break;
                        if (s.IndexOf("<path>") != -1)
                        {
                            // The path follows "<path>" on the same line or on the next line, and
                            // an optional closing tag is cut off.
                            tempStr = s.Substring(s.IndexOf("<path>") + 6);
                            while (tempStr == "")
                                tempStr = sr.ReadLine();
                            if (tempStr.IndexOf("</path>") != -1)
                            {
                                tempStr = tempStr.Substring(0, tempStr.IndexOf("</path>"));
                            }
                            path = tempStr.Trim();
                            path = path.TrimEnd(null);
                            // Collapses double slashes and strips leading and trailing slashes,
                            // e.g. "/servicepack//x/sp4/" becomes "servicepack/x/sp4".
                            path = path.Replace("//", "/");
                            path = path.Trim('/');
                            path = path.TrimEnd('/');
                            succeeded = true;
                            return path;
                        }
                    }
                    break;
                }
            }
            finally
            {
                if (sr != null)
                    ((IDisposable)sr).Dispose();
            }
            succeeded = false;
            return null;
        }
		#endregion
		#endregion

		#region Support

		/// <summary>
		/// Treats the machine as online when a DNS lookup succeeds: first for the host named in
		/// CD_NET_CHECK or the built-in default, then for a second built-in host. Only name
		/// resolution is tested, not the FTP server.
		/// </summary>
		private bool isConnected()
		{
			try
			{
				IPHostEntry ipEntry = new IPHostEntry();
				ipEntry = Dns.GetHostEntry(Environment.GetEnvironmentVariable("CD_NET_CHECK") ?? "www.google.com");
				return true;
			}
			catch
			{
				try
				{
					IPHostEntry ipEntry = new IPHostEntry();
					ipEntry = Dns.GetHostEntry("www.microsoft.com");
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Picks the failure text: if DNS works the server is blamed, otherwise the user is asked
		/// to check the network.
		/// </summary>
		private string errMsg()
		{
			string err;
			if(isConnected())
				err = diz.TrMsg("server non disponibile. Si prega di ritentare");
			else
				err = diz.TrMsg("si prega di controllare le connessioni di rete e di ritentare");

			return err;
		}

		/// <summary>
		/// Backs up the installed files that the download will overwrite. It builds paths relative
		/// to the download folder, replaces downloadedFiles with the full recursive list, and sets
		/// the progress maximum. It then copies every file that exists both in the download and in
		/// the installedFiles snapshot, except zips and currentsp.txt, into ServicePack_N_BACKUP
		/// with the same subfolders. Files that are new to the install are not backed up. On any
		/// exception the backup folder is deleted and bkpOK stays false.
		/// </summary>
		private void backup(ArrayList fList, out bool bkpOK)
		{
			bkpOK = false;
			dwFileNames             = new string[fList.Count];

			for(int i = 0; i < fList.Count; i++)
			{
				string t            = fList[i].ToString();
				// Strips the download folder and one separator, e.g. "…/cdUpdateTemp/bin/a.dll"
				// becomes "bin/a.dll".
				int tempDim         = destination.Length + 1;
				t                   = t.Substring(tempDim, t.Length - tempDim); 
				dwFileNames[i]      = t;				
			}
			
			int c               = 0;
			downloadedFiles         = new string[fList.Count];
			foreach(string g in fList)
			{
				downloadedFiles[c]  = g;
				c++;
			}

            int spSize                  = 0;
            // The download must contain the service-pack text file; FileInfo.Length throws when it
            // is missing, and this line sits outside the try.
            FileInfo fileIfoSp          = new FileInfo(destination + "\\" + spFilenameShort);
            spSize                      = (int)fileIfoSp.Length;
            int dimToBackup             = 0;

           
			foreach(string p in downloadedFiles)
			{
                if(!p.ToLower().EndsWith(".zip"))
                {
                    FileInfo fileInfoSpNZip  = new FileInfo(p);
                    int fInfoLength          = (int)fileInfoSpNZip.Length;
                    dimToBackup             += fInfoLength;
                }
			}
            totalSize = dimToBackup;

            // Backed-up files are counted by their installed size, so the new text file's size is
            // swapped for the installed one's. For example, 10000 non-zip bytes including a
            // 200-byte new file, with a 180-byte installed file, give a maximum of 9980.
            int pbTotalDim = dimToBackup - spSize + spFileDim;
            
            progressBar1.Maximum = pbTotalDim; 

            button2.Enabled = false;

            // Named after the current service pack, e.g. localSP 3 gives "ServicePack_3_BACKUP".
            updateBackUP             = "ServicePack_" + localSP.ToString() + "_BACKUP";
            Directory.CreateDirectory(curpath + updateBackUP);
            bkpDir                   = curpath + updateBackUP + "\\";
       
			try
			{
				foreach(string t in dwFileNames)
				{
					string s1 = curpath + t;
					// Only paths that were present in the install folder at load time are saved.
					bool spTemp = checkExistence(installedFiles, s1);					
					if(spTemp)
					{
						if( !t.ToLower().EndsWith(".zip") && !t.ToLower().EndsWith("currentsp.txt"))
						{
							if(t.LastIndexOf(Path.DirectorySeparatorChar) != -1)
							{
								string subDirName        = t.Substring(0, t.LastIndexOf(Path.DirectorySeparatorChar));
								if(!Directory.Exists(bkpDir + subDirName))
									Directory.CreateDirectory(bkpDir + subDirName);
							}
							FileInfo fileInfoBkp = new FileInfo(s1);
							int fileSize         = (int)fileInfoBkp.Length;
							File.Copy(s1, bkpDir + t, true);	
							progressBar1.Increment(fileSize);
							// Percentage of the corrected maximum, truncated to a whole number.
							label3.Text        = backupMsg + Math.Truncate((decimal)progressBar1.Value * 100 / pbTotalDim).ToString() + "%" + completeMsg;
							label3.Update();
							Application.DoEvents();
						}
					}
				}

				label3.Text = backupMsg + "100%" + completeMsg;
                label3.Update();
                bkpOK = true;

				writeLog(diz.TrMsg("Backup dei files completato"));

			}
			catch
			{
				writeLog(diz.TrMsg("Backup dei files fallito"));

				if(Directory.Exists(bkpDir))
				{	
					Directory.Delete(bkpDir, true);
				}
			}
		}
		
		/// <summary>
		/// Copies the downloaded files into the install folder. First it writes restore_info.txt
		/// with the backup folder path on its own line, so that an interrupted copy leaves a
		/// pointer to the backup. It then copies every non-zip file other than currentsp.txt to the
		/// same relative path under curpath, creating subfolders as needed. On a copy error the
		/// user chooses to skip the file or stop, and stopping sets interrupted. The marker is
		/// deleted only when the loop finishes without interruption.
		/// </summary>
		private void updateFiles(string[] filesToCopy, out bool interrupted)
		{
			interrupted = false;

			StreamWriter sw = File.CreateText(curpath + restoreInfo);
			try
			{
				sw.WriteLine("<backup path>");
				// The path line ends with "_BACKUP", which is what restoreProgr looks for.
				sw.WriteLine(curpath + updateBackUP);
				sw.WriteLine("</backup path>");
				sw.WriteLine("\nNon modificare o cancellare questo file.");
				sw.WriteLine("\nDo not modify or remove this file.");
			}
			finally
			{
				if(sw != null)
					((IDisposable)sw).Dispose();	
			}

			foreach(string fileToCopy in filesToCopy)
			{
				if(!(fileToCopy.ToLower().EndsWith(".zip"))  && !(fileToCopy.ToLower().EndsWith("currentsp.txt")))
				{
					FileInfo tempfii = new FileInfo(fileToCopy);
					int dim1         = (int)tempfii.Length;

					// Relative path below the download folder, e.g. "…/cdUpdateTemp/bin/a.dll"
					// with tempPath "…/cdUpdateTemp" gives "bin/a.dll".
					int len1         = tempPath.Length; 
					int len2         = fileToCopy.Length - (len1 + 1); 
					string fileCpy   = fileToCopy.Substring(len1 + 1, len2);

					if(fileCpy.LastIndexOf(Path.DirectorySeparatorChar) != -1)
					{
						string subDirName        = fileCpy.Substring(0, fileCpy.LastIndexOf(Path.DirectorySeparatorChar));
						if(!Directory.Exists(curpath + subDirName))
							Directory.CreateDirectory(curpath + subDirName);
					}
					try
					{
						File.Copy(fileToCopy, curpath + fileCpy, true);
					}
					catch(Exception e)
					{
						writeLog(diz.TrMsg("Copia del file:") + " " + fileToCopy + " " + diz.TrMsg("fallita"));
						DialogResult sino = MessageBox.Show(e.Message + "\n" + 
                                                            diz.TrMsg("Si desidera proseguire ugualmente?"), 
															warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (sino == DialogResult.Yes)
						{	
							// A skipped file does not advance the progress bar, so the percentage
							// can stay below 100 until the final "100%" text.
							continue;
						}
						else
						{
							interrupted = true;
							break;
						}
					}				
					progressBar1.Increment(dim1);
					Application.DoEvents();
					label3.Text = copyMsg + Math.Truncate((decimal)progressBar1.Value * 100 / totalSize).ToString() + "%" + completeMsg;
					label3.Update();
				}
			}
			if(!(interrupted))
			{
				writeLog(diz.TrMsg("Copia dei files completata"));

				label3.Text = copyMsg + "100%" + completeMsg;
				label3.Update();
                progressBar1.Hide();
                label2.Text = "";
                label3.Location = new Point(6, 61);
				label3.Text = diz.TrMsg("Il programma e' stato aggiornato.");
                label3.Update();
                label2.Show();
                
				buttonOK.Hide();
                button2.Hide();
                button2.Text = diz.TrMsg("CHIUDI");
				button2.Enabled = true;
                button2.Location = new Point(151, 120);
                button2.Show();
				
				
				File.Delete(curpath + restoreInfo);
			}
			else
			{
				writeLog(diz.TrMsg("Procedura di aggiornamento interrotta"));
			}
		}
		#endregion

		#region process alert
		/// <summary>
		/// Blocks until the launching process has exited, showing a modal warning each time it is
		/// still found. The loop rechecks after every OK and ends at once when the parent is a
		/// command shell, the file explorer, the IDE or a Linux shell. parentProcOpen keeps the
		/// result of the last check.
		/// </summary>
		private void runningProcAlert()
		{
            string[] a;
            while((parentProcOpen = processIsRunning(parentPid)) && (!(parentPname == "cmd") && 
			                                                 !(parentPname == "explorer") && 
			                                                 !(parentPname == "devenv") &&
			                                                 !(parentPname == "bash") && !(parentPname == "sh") && !(parentPname == "dash")))   // the shells on Linux
			{
                a = new string[10] { diz.TrMsg("L'APPLICATIVO"), " ", prodName.ToUpper(), " ", prodVersion, " ", diz.TrMsg("NON E' STATO CHIUSO."), "\n\n",
                                     diz.TrMsg("PRIMA DI PROSEGUIRE, ACCERTARSI DI AVER CHIUSO L'APPLICATIVO."), " \n\n" };
                MessageBox.Show(a[0] + a[1] + a[2] + a[3] + a[4] + a[5] + a[6] + a[7] + a[8] + a[9], prodName + " Update    " + warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
			
		#endregion

		#region Writelog
		/// <summary>
		/// Appends one line with the local time to cdupdate.log, opening and closing the file on
		/// every call so that each line is written even if the program stops right after.
		/// </summary>
		private void writeLog(string jobDone)
		{
			using (StreamWriter sw = File.AppendText(logFile)) 
			{
				sw.WriteLine(jobDone + "    " + DateTime.Now.ToLongTimeString());
				sw.Flush();
				sw.Close();
			}
		}
        #endregion

        #region Backup procedure
        /// <summary>
        /// Copies every file under bkpDir back to the same relative path under curpath, with
        /// progress by bytes. It stops at the first copy that fails, leaving restoreOK false and
        /// the files already copied in place. A missing backup folder is reported and also gives
        /// false.
        /// </summary>
        private void restore(string curpath, string bkpDir, out bool restoreOK)
        {
			restoreOK = false;
			int c = 0;
			int totalBytes1 = 0;
			
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;
			Application.DoEvents();
			
			if(Directory.Exists(bkpDir))
			{
				ArrayList backup = new ArrayList();

				// Recursive list of the backup folder; the sizes are read once so that both the
				// total and each increment use the same numbers.
				backup              = browse(bkpDir, ref backup);
				string[] fileToRestore = new string[backup.Count];

				int i = 0;
				foreach(string s in backup)
				{
					fileToRestore[i] = s;
					i++;
				}

				int[] FileTrDim = new int[fileToRestore.Length];
				for(int k = 0; k < fileToRestore.Length; k++)
				{
					FileInfo fileInfoGet  = new FileInfo(fileToRestore[k]);
					FileTrDim[k]          = (int)fileInfoGet.Length;
					c                    += FileTrDim[k];
				}
				totalBytes1               = c;

				progressBar1.Maximum = totalBytes1;
				progressBar1.Show();
				label3.Location = new Point(9,43);
                label3.Text = restoreMsg + Math.Truncate((decimal)progressBar1.Value * 100 / totalBytes1).ToString() + "%" + completeMsg;
				writeLog(diz.TrMsg("Copia dei files iniziata"));
				for(int k = 0; k < fileToRestore.Length; k++)
				{
					// Strips bkpDir plus one separator, so bkpDir must come without a trailing
					// separator, as read from restore_info.txt.
					string s = fileToRestore[k].Substring(bkpDir.Length + 1);
					try
					{
						File.Copy(fileToRestore[k], curpath + s, true);
					}
					catch(Exception ex)
					{
						MessageBox.Show(diz.TrMsg("Ripristino fallito.") + "\n" + ex.Message,diz.TrMsg(" - ERRORE -"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						writeLog("    " + s + " " + diz.TrMsg("non ripristinato: copia fallita"));
						writeLog(diz.TrMsg("Ripristino fallito"));
						return;
					}
					writeLog("    " + s + " " + diz.TrMsg("ripristinato"));
					progressBar1.Increment(FileTrDim[k]);
					label3.Text = restoreMsg + Math.Truncate((decimal)progressBar1.Value * 100 / totalBytes1).ToString() + "%" + completeMsg;
                    label3.Update();
					Application.DoEvents();
				}
				label3.Text = restoreMsg + "100%" + completeMsg;
				writeLog(diz.TrMsg("Copia dei files completata"));
				restoreOK = true;
			}
			else
			{
				writeLog(diz.TrMsg("Ripristino fallito"));
				writeLog(diz.TrMsg("\"restore_info.txt\" non contiene il percorso corretto della cartella di backup."));

				MessageBox.Show(diz.TrMsg("ATTENZIONE: la cartella") + " " + bkpDir + " " + diz.TrMsg("non e' stata trovata.") + "\n\n" +
					diz.TrMsg("Il file \"restore_info.txt\" non contiene il percorso corretto della cartella di backup.") + "\n\n" + contactMsg, prodName + " " + diz.TrMsg(" - ERRORE -"));
			}
		}
		#endregion

        #region Extract zip methods

		// extract zip archive
		private List<ZipEntry> getZipFiles(ZipFile zipfil){
	
			// Collects all entries of the zip, directories included, through the Java-style
			// enumeration.
			List<ZipEntry> fileList = new List<ZipEntry>();

			java.util.Enumeration zipEntries = zipfil.entries();
			while(zipEntries.hasMoreElements()){
		
				ZipEntry ze = (ZipEntry)zipEntries.nextElement();

				fileList.Add(ze);
			}
	
			return fileList;
		}
		
		/// <summary>
		/// True when entryName, resolved against baseDir, stays inside it; the comparison ignores
		/// case. For example, "sub/a.dll" passes, while "../a.dll" resolves outside the folder and
		/// fails.
		/// </summary>
		private bool isInsideFolder(string baseDir, string entryName)
		{
			// The trailing separator stops a sibling folder with a longer name, such as "…Temp1"
			// next to "…Temp", from passing the prefix test.
			string root   = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(Path.Combine(root, entryName));
			return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Extracts every file entry of the zip under destinationPath. It first adds the entries'
		/// uncompressed sizes to the progress maximum, then refuses any entry whose path leaves the
		/// folder by closing the zip and throwing. Each entry is streamed in 4096-byte chunks, the
		/// copy must reach the declared size, and the file's last-write time is set from the entry.
		/// extractOK reflects the last entry written; a failed entry is reported and ends the loop.
		/// </summary>
		private void extract(string zipFileName, string destinationPath, out bool extractOK)
		{	
			extractOK = false;

			ZipFile zfile = new ZipFile(zipFileName);

			List<ZipEntry> allFiles = getZipFiles(zfile);

            foreach (ZipEntry zz in allFiles)
            {
                if (!zz.isDirectory())
                    progressBar1.Maximum += (int)zz.getSize();
            }

			foreach (ZipEntry ze in allFiles){

				long time             = 0;
				string entryFileName  = null;
				int entrySize         = 0;
				int compSize          = 0;

				if(!ze.isDirectory())
				{
					entrySize        = (int)ze.getSize();
					compSize         = (int)ze.getCompressedSize();
					entryFileName    = ze.getName();
					time             = ze.getTime();
					if (!isInsideFolder(destinationPath, entryFileName))
					{
						extractOK = false;
						zfile.close();
						throw new ApplicationException(diz.TrMsg("Errore: l' estrazione del file") + " " + entryFileName + " " + diz.TrMsg("non e' stata completata"));
					}
					java.io.InputStream fileInStream = zfile.getInputStream(ze);

					try
					{	
						try
						{
							// Creates the entry's folder first, because the output stream needs it
							// to exist.
							Directory.CreateDirectory(destinationPath + "\\" + Path.GetDirectoryName(ze.getName()));
							
							java.io.FileOutputStream outStream = new java.io.FileOutputStream(
							Path.Combine(destinationPath + "\\" + Path.GetDirectoryName(ze.getName()), Path.GetFileName(ze.getName())));
                            label4.Text = entryFileName;
							int transferred = 0;
							try
							{	int count;
								sbyte[] data = new sbyte[4096];
								// The Java read returns -1 at the end of the stream, so a count of
								// 0 keeps the loop going.
								while ((count = fileInStream.read(data)) >= 0)
								{
									transferred += count;
									outStream.write(data, 0, count);                               
								}
							    // A shorter copy than the declared size counts as a failed
							    // extraction; an unknown size, returned as -1, never triggers
							    // this.
							    if (transferred < entrySize)
								{
									extractOK = false;
									throw new ApplicationException(diz.TrMsg("Errore: l' estrazione del file") + " " + entryFileName + " " + diz.TrMsg("non e' stata completata"));
								}
								else
									extractOK = true;
							}
							catch (ApplicationException ex)
							{    
								extractOK = false;
								MessageBox.Show(ex.Message + "\n\n" + contactMsg, updateErrorMsg1);
								writeLog(diz.TrMsg("Estrazione dei files fallita"));
								writeLog("   " + entryFileName + " dim = " + entrySize.ToString());
								writeLog("      " + diz.TrMsg("dim compressa =") + " " + compSize.ToString());
								writeLog("      " + diz.TrMsg("bytes trasferiti =") + " " + transferred.ToString());
								// break leaves the entry loop after the finally blocks have closed
								// both streams; the zip is then closed after the loop.
								break;
							}
							catch(Exception exc)
							{  
								extractOK = false;
								MessageBox.Show(exc.Message, updateErrorMsg1);
								writeLog("     " + diz.TrMsg("errore nel ciclo read/write:") + " " + entryFileName + "\n   " + exc.Message);
								break;
							}	
							finally
							{
								outStream.close(); 
								// The bar advances by the full entry size even when the copy
								// failed.
								progressBar1.Increment(entrySize);
							}
						}
						catch (Exception exc)
						{
							MessageBox.Show(exc.Message, updateErrorMsg1);
							writeLog("     " + entryFileName + " " + diz.TrMsg("errore:") + " " + exc.Message);
						}
					}
					finally
					{
						fileInStream.close(); 
					}

					// Uses the destination field, which is the same folder that updateProgr passes
					// in as destinationPath.
					string filepath = destination + "\\" + entryFileName;

					// The entry time is in milliseconds since the Unix epoch, and each millisecond
					// is 10000 ticks, e.g. 86,400,000 ms becomes one day after the epoch.
					// ToLocalTime treats this unspecified-kind value as UTC.
					DateTime temp1  = new DateTime(1970, 1, 1, 0, 0, 0, 0);
					temp1           = temp1.AddTicks(time * 10000);
					bool isDST      = temp1.IsDaylightSavingTime();
					if(!isDST)
					{
						File.SetLastWriteTime(filepath, temp1.ToLocalTime());
					}
					else
					{
						// When the converted time falls in daylight saving time, one hour is added
						// before it is stored.
						temp1       = temp1.AddHours(1);
						File.SetLastWriteTime(filepath, temp1.ToLocalTime());
					}
				}
			}
			zfile.close();    
		}
		#endregion

        #region Directories and files operations
		/// <summary>
		/// Depth-first walk that adds a folder's files before descending into its subfolders; it
		/// appends to names and returns the same list.
		/// </summary>
		private ArrayList browse(string path, ref ArrayList names)
		{	
			string[] files          = Directory.GetFiles(path); //get names of the files in this directory
			string[] subdirectories = Directory.GetDirectories(path); //get subdirectories... 
			foreach(string f in files)
			{
				names.Add(f);
			}

			if(subdirectories.Length > 0) //process subdirectories if any...
			{
				foreach(string d in subdirectories)
					browse(d, ref names);
			}
            
			return names;
		}
        #endregion

		#region backgroundWorker Events
		/// <summary>
		/// Runs on the worker thread: hooks the progress handler, downloads one file (local folder,
		/// remote name) and marks success. RunWorkerCompleted unhooks the handler, so only one
		/// subscription is active per file.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{				
			BackgroundWorker worker = sender as BackgroundWorker;
			ftp.BytesTransferred += new BytesTransferredHandler(setProgBarIncrement);
			string[] arg          = (string[]) e.Argument;
			ftp.DownloadFile(arg[0], arg[1]);
			downloadOK = true;
		}

		/// <summary>
		/// partial goes back to 0 because the next file's ByteCount starts again from zero.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			partial                = 0;
			ftp.BytesTransferred -= new BytesTransferredHandler(setProgBarIncrement);
			
		}

		private void InitializeBackgoundWorker()
		{
			backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
			backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
		}

		/// <summary>
		/// ByteCount is cumulative within the current file, so only the difference from the last
		/// event is added. For example, events of 4096 and 8192 add 4096 each; with
		/// totalDownloadSize 16384 the bar reads 50.
		/// </summary>
		public void setProgBarIncrement(object sender, BytesTransferredEventArgs e)
		{	
			bytesTransferred      += (int)e.ByteCount - partial;
			partial               = (int)e.ByteCount;
			dwPercentCompleted     = (int)Math.Truncate((decimal)bytesTransferred * 100 / totalDownloadSize);
			progressBar1.Value     = dwPercentCompleted;
			label3.Text            = downloadMsg + dwPercentCompleted.ToString() + "%" + completeMsg; 
			label3.Update();
	        
		}
		#endregion
	
	}  
}
