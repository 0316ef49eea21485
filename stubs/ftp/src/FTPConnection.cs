// Stands in for the FTP client library edtFTPnet (EnterpriseDT.Net.Ftp), not served by any registry:
// only the members cdupdate calls, handing on to the BCL's FtpWebRequest.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace EnterpriseDT.Net.Ftp
{
	public delegate void BytesTransferredHandler(object sender, BytesTransferredEventArgs e);

	public class BytesTransferredEventArgs : EventArgs
	{
		public BytesTransferredEventArgs(long byteCount) { ByteCount = byteCount; }
		/// <summary>Bytes transferred so far in this transfer.</summary>
		public long ByteCount { get; }
	}

	/// <summary>An FTP session: server, login and working directory; each command is one FtpWebRequest.</summary>
	public class FTPConnection : Component
	{
		private string workingDirectory = "";

		public FTPConnection() { }
		public FTPConnection(IContainer container) { container.Add(this); }

		/// <summary>Host name, or "host:port".</summary>
		public string ServerAddress { get; set; }
		public string ServerDirectory { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public string LocalDirectory { get; set; }
		public int TransferBufferSize { get; set; } = 4096;
		public long TransferNotifyInterval { get; set; } = 4096;
		public Control ParentControl { get; set; }
		public bool IsConnected { get; private set; }

		public event BytesTransferredHandler BytesTransferred;

		/// <summary>Logs in and goes to ServerDirectory.</summary>
		public void Connect()
		{
			IsConnected = false;
			workingDirectory = "";
			ChangeWorkingDirectory(ServerDirectory ?? "");
			IsConnected = true;
		}

		public void Close() { IsConnected = false; }

		/// <summary>Changes to a directory (relative to the current one, or absolute with a leading '/'); throws if it is not there.</summary>
		public void ChangeWorkingDirectory(string dir)
		{
			string target = dir.StartsWith("/") ? dir.Trim('/') : (workingDirectory + "/" + dir).Trim('/');
			using (Request(target + "/", WebRequestMethods.Ftp.ListDirectory).GetResponse()) { }
			workingDirectory = target;
		}

		/// <summary>Names in the working directory.</summary>
		public string[] GetFiles()
		{
			List<string> names = new List<string>();
			using (WebResponse resp = Request(workingDirectory + "/", WebRequestMethods.Ftp.ListDirectory).GetResponse())
			using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
					if (line.Length > 0)
						names.Add(Path.GetFileName(line));
			}
			return names.ToArray();
		}

		/// <summary>SIZE in binary mode, on a control connection of its own: FtpWebRequest sends no TYPE I before SIZE,
		/// and servers refuse SIZE in ASCII mode.</summary>
		public long GetSize(string remoteFile)
		{
			Uri uri = new Uri("ftp://" + ServerAddress);
			using (TcpClient tcp = new TcpClient(uri.Host, uri.Port))
			{
				StreamReader r = new StreamReader(tcp.GetStream());
				StreamWriter w = new StreamWriter(tcp.GetStream()) { NewLine = "\r\n", AutoFlush = true };
				string reply = Reply(r);
				foreach (string cmd in new[] { "USER " + UserName, "PASS " + Password, "TYPE I", "SIZE " + RemotePath(remoteFile).TrimStart('/') })
				{
					w.WriteLine(cmd);
					reply = Reply(r);
				}
				w.WriteLine("QUIT");
				return long.Parse(reply.Substring(4).Trim());
			}
		}

		private static string Reply(StreamReader r)
		{
			string line;
			do
				line = r.ReadLine() ?? throw new WebException("FTP connection closed");
			while (line.Length < 4 || line[3] != ' ' || !char.IsDigit(line[0]));
			if (line[0] == '4' || line[0] == '5')
				throw new WebException(line);
			return line;
		}

		/// <summary>Downloads a file; a local directory receives it under its remote name, a relative path is under LocalDirectory.</summary>
		public void DownloadFile(string localPath, string remoteFile)
		{
			if (!Path.IsPathRooted(localPath) && LocalDirectory != null)
				localPath = Path.Combine(LocalDirectory, localPath);
			if (Directory.Exists(localPath))
				localPath = Path.Combine(localPath, Path.GetFileName(remoteFile));
			byte[] buffer = new byte[TransferBufferSize];
			long count = 0, notified = 0;
			using (WebResponse resp = Request(RemotePath(remoteFile), WebRequestMethods.Ftp.DownloadFile).GetResponse())
			using (Stream input = resp.GetResponseStream())
			using (FileStream output = File.Create(localPath))
			{
				int n;
				while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, n);
					count += n;
					if (count - notified >= TransferNotifyInterval)
					{
						notified = count;
						BytesTransferred?.Invoke(this, new BytesTransferredEventArgs(count));
					}
				}
			}
			if (count != notified)
				BytesTransferred?.Invoke(this, new BytesTransferredEventArgs(count));
		}

		private string RemotePath(string remoteFile)
		{
			return remoteFile.StartsWith("/") ? remoteFile : workingDirectory + "/" + remoteFile;
		}

		private FtpWebRequest Request(string path, string method)
		{
			FtpWebRequest req = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ServerAddress + "/" + path.TrimStart('/')));
			req.Method = method;
			req.Credentials = new NetworkCredential(UserName, Password);
			req.UsePassive = true;
			req.UseBinary = true;
			req.KeepAlive = false;
			return req;
		}
	}
}
