/*
 * Runs the updater form end to end against a local FTP server. A class fixture builds a server
 * tree holding a pack list and a zipped service pack 2. Each test builds its own product folder at
 * service pack 1, points the form at it by setting private fields, waits for OK and clicks it. The
 * checks read the log, the replaced files, the backup folder and the restore marker. chooseSP is
 * called directly by reflection. The tests share one server and process-wide environment
 * variables, and their collection runs without parallelism.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cdupdate;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>A local FTP server (Debian's python3-pyftpdlib) holding servicepack/currentsp.txt and a zipped service pack 2.</summary>
	public class CdUpdateFtpServer : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "cdupdate-ftp-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Random bytes with a fixed seed, so the content repeats from run to run; the update test
		/// compares the installed strade.dll with them byte for byte.
		/// </summary>
		public readonly byte[] NewDll = new byte[64 * 1024];
		private readonly Process server;

		public CdUpdateFtpServer()
		{
			string sp2 = Path.Combine(Root, "servicepack", "sp2");
			Directory.CreateDirectory(sp2);
			File.WriteAllText(Path.Combine(Root, "servicepack", "currentsp.txt"), CdUpdateTests.PackList);
			new Random(20).NextBytes(NewDll);
			using (ZipArchive zip = new ZipArchive(File.Create(Path.Combine(sp2, "sp2.zip")), ZipArchiveMode.Create))
			{
				// The pack's version entry holds service pack 2, which the update test expects to
				// find in the product folder afterwards.
				using (StreamWriter w = new StreamWriter(zip.CreateEntry("aaaVersione SP.txt").Open()))
					w.WriteLine("<service pack> 2 </service pack>");
				using (Stream s = zip.CreateEntry("strade.dll").Open())
					s.Write(NewDll, 0, NewDll.Length);
				using (StreamWriter w = new StreamWriter(zip.CreateEntry("Support/road.cfg").Open()))
					w.Write("sp2");
			}
			// Binding to port 0 lets the system choose a free port. It is read and released so the
			// server can listen on it.
			TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			// the server ends when its standard input closes, so also when the test host ends
			server = Process.Start(new ProcessStartInfo("/bin/sh", "-c '/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p " + port + " -d " + Root +
				" -u \"<FTP_USER>\" -P \"<FTP_PASSWORD>\" 2>/dev/null & read x; kill $!'") { UseShellExecute = false, RedirectStandardInput = true });
			// Tries to connect up to 100 times, 100 ms apart, which is about ten seconds. If the
			// server never listens, the loop just ends.
			for (int i = 0; i < 100; i++)
			{
				try { new TcpClient("127.0.0.1", port).Close(); break; }
				catch (SocketException) { Thread.Sleep(100); }
			}
			// Process-wide settings: the server as host:port and the host name for the network
			// check.
			Environment.SetEnvironmentVariable("CD_FTP_SERVER", "127.0.0.1:" + port);
			Environment.SetEnvironmentVariable("CD_NET_CHECK", "localhost");
		}

		public void Dispose()
		{
			// Closing standard input ends the shell's read, which kills the server. The test then
			// waits up to 5 s before deleting the tree.
			server.StandardInput.Close();
			server.WaitForExit(5000);
			Directory.Delete(Root, true);
		}
	}

	[CollectionDefinition("cdupdate", DisableParallelization = true)]
	public class CdUpdateCollection { }

	[Collection("cdupdate")]
	public class CdUpdateTests : IClassFixture<CdUpdateFtpServer>, IDisposable
	{
		/// <summary>
		/// Two products are listed. The Quatania 2011 ita entry is sp 2, with a path for each CAD
		/// version. The 2010 path is written with doubled and trailing slashes, yet the theory
		/// expects it back as servicepack/sp2.
		/// </summary>
		internal const string PackList =
			"<prodotto>\n<nome> Ponti </nome>\n<versione> 2011 </versione>\n<lingua> ita </lingua>\n<sp> 5\n<autocad> 2010 </autocad>\n<path> servicepack/bridge5 </path>\n\n" +
			"<prodotto>\n<nome> Quatania </nome>\n<versione> 2011 </versione>\n<lingua> ita </lingua>\n<sp> 2\n" +
			"<autocad> 2009 </autocad>\n<path> servicepack/sp2_2009 </path>\n<autocad> 2010 </autocad>\n<path> //servicepack//sp2/ </path>\n";

		private readonly CdUpdateFtpServer ftp;
		private readonly System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 300 };
		/// <summary>
		/// Ends with the separator because every path below is built by plain concatenation.
		/// </summary>
		private readonly string prod = Path.Combine(Path.GetTempPath(), "cdupdate-prod-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

		public CdUpdateTests(CdUpdateFtpServer ftp)
		{
			this.ftp = ftp;
			Directory.CreateDirectory(prod);
			// The starting state: an info file, a version file at service pack 1, an old
			// strade.dll and a Support config holding sp1. The update test expects the last two to
			// be replaced and backed up.
			File.WriteAllText(prod + "cdisinfo.txt", "<productname> Quatania 2011\n<productversion> 2011\n<productlanguage> 1040\n<uuidplatform> ACAD-8001:410\n");
			File.WriteAllText(prod + "aaaVersione SP.txt", "<service pack> 1 </service pack>\n");
			File.WriteAllText(prod + "strade.dll", "old");
			Directory.CreateDirectory(prod + "Support");
			File.WriteAllText(prod + "Support/road.cfg", "sp1");
		}

		public void Dispose()
		{
			answer.Dispose();
			Directory.Delete(prod, true);
		}

		/// <summary>
		/// These read and write Form1's private instance fields by name. A misspelt name yields a
		/// null FieldInfo, and the call throws.
		/// </summary>
		static object Field(object o, string name) { return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
		static void SetField(object o, string name, object v) { typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v); }

		// Form1 as the program starts it, its folder the product folder; returns once it waits for "OK".
		// The message boxes it shows (until the test ends) are answered with their default button.
		Form1 Start(string param)
		{
			Form1 form = new Form1(param);
			// curpath and logFile are redirected before Show, so everything the form does happens
			// inside the temporary product folder.
			SetField(form, "curpath", prod);
			SetField(form, "logFile", prod + "cdupdate.log");
			// A handler is added on each call, and the timer is disposed with the test. Forms that
			// need an invoke are left alone.
			answer.Tick += (o, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f != form && !f.InvokeRequired) f.Close(); };
			answer.Start();
			form.Show();
			Button ok = (Button)Field(form, "buttonOK");
			Stopwatch sw = Stopwatch.StartNew();
			// Pumps messages for up to 30 s until OK becomes enabled. On a timeout the assert
			// shows the log as its message.
			while (!ok.Enabled && sw.Elapsed.TotalSeconds < 30)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(ok.Enabled, File.ReadAllText(prod + "cdupdate.log"));
			SetField(form, "parentPid", -1);            // the program that started the updater has been closed
			// The download worker's completion is posted to the context current at the click: under xunit its own, whose
			// threads may all be busy while this one waits in DoEvents; a plain context completes it on the thread pool.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			return form;
		}

		[Fact]
		public void UpdateDownloadsTheServicePackWithProgressExtractsBacksUpAndReplacesTheFiles()
		{
			Form1 form = Start("");
			((Button)Field(form, "buttonOK")).PerformClick();
			string log = File.ReadAllText(prod + "cdupdate.log");
			form.Close();
			Assert.Contains("Copia dei files completata", log);
			// The progress counter reaching 100 shows the download was reported through to its
			// end.
			Assert.Equal(100, Field(form, "dwPercentCompleted"));
			Assert.Equal(ftp.NewDll, File.ReadAllBytes(prod + "strade.dll"));
			Assert.Contains("<service pack> 2", File.ReadAllText(prod + "aaaVersione SP.txt"));
			Assert.Equal("old", File.ReadAllText(prod + "ServicePack_1_BACKUP/strade.dll"));
			Assert.Equal("sp2", File.ReadAllText(prod + "Support/road.cfg"));
			Assert.Equal("sp1", File.ReadAllText(prod + "ServicePack_1_BACKUP/Support/road.cfg"));
			// After a completed update, both the temporary folder and the restore marker are gone.
			Assert.False(Directory.Exists(prod + "cdUpdateTemp"));
			Assert.False(File.Exists(prod + "restore_info.txt"));
		}

		[Fact]
		public void RestoreCopiesTheBackupNamedInRestoreInfoBack()
		{
			// Sets up an interrupted update: the old dll sits in the backup, a half-written one is
			// in place, and restore_info.txt names the backup folder between its tags.
			Directory.CreateDirectory(prod + "ServicePack_1_BACKUP");
			File.Move(prod + "strade.dll", prod + "ServicePack_1_BACKUP/strade.dll");
			File.WriteAllText(prod + "strade.dll", "half-updated");
			File.WriteAllText(prod + "restore_info.txt", "<backup path>\n" + prod + "ServicePack_1_BACKUP\n</backup path>\n");
			Form1 form = Start("/r");
			((Button)Field(form, "buttonOK")).PerformClick();
			form.Close();
			Assert.Equal("old", File.ReadAllText(prod + "strade.dll"));
			Assert.False(File.Exists(prod + "restore_info.txt"));
		}

		[Theory]
		[InlineData(1, "2010", "ita", true, "servicepack/sp2")]
		[InlineData(1, "2009", "ita", true, "servicepack/sp2_2009")]
		[InlineData(2, "2010", "ita", true, null)]            // already up to date
		[InlineData(1, "2010", "eng", false, null)]           // no pack for the language
		public void ChooseSPPicksThePathOfTheNewerPackForTheProductAndCadVersion(int localSP, string acad, string lang, bool succeeded, string path)
		{
			string list = prod + "currentsp.txt";
			File.WriteAllText(list, PackList);
			// args[6] is read after Invoke because reflection writes by-ref results back into the
			// argument array.
			object[] args = { localSP, list, "Quatania", "2011", lang, acad, false };
			MethodInfo chooseSP = typeof(Form1).GetMethod("chooseSP", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.Equal(path, chooseSP.Invoke(new Form1(""), args));
			Assert.Equal(succeeded, args[6]);
		}
	}
}
