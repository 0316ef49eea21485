// Stands in for the Windows Script Host object model (the COM library IWshRuntimeLibrary), which no
// package registry serves, with only the members 005 calls. It is compiled into CustomMigrator.exe.
// A shortcut is a plain text file at the shortcut's path, one "Name=value" line a property, recording
// its target; CreateShortcut reads an existing one, Save writes it.
using System;
using System.IO;

namespace IWshRuntimeLibrary
{
	public interface IWshShortcut
	{
		string TargetPath { get; set; }
		string Description { get; set; }
		string WorkingDirectory { get; set; }
		string IconLocation { get; set; }
		void Save();
	}

	public class WshShell
	{
		/// <summary>The shortcut at sPathLink: read from the file when there is one, else empty.</summary>
		public object CreateShortcut(string sPathLink)
		{
			return new WshShortcut(sPathLink);
		}
	}

	internal class WshShortcut : IWshShortcut
	{
		private readonly string m_PathLink;

		public string TargetPath { get; set; } = "";
		public string Description { get; set; } = "";
		public string WorkingDirectory { get; set; } = "";
		public string IconLocation { get; set; } = "";

		public WshShortcut(string sPathLink)
		{
			m_PathLink = sPathLink;
			if (File.Exists(sPathLink))
			{
				foreach (string sLine in File.ReadAllLines(sPathLink))
				{
					int i = sLine.IndexOf('=');
					string sValue = i < 0 ? "" : sLine.Substring(i + 1);
					switch (i < 0 ? "" : sLine.Substring(0, i))
					{
						case "TargetPath": TargetPath = sValue; break;
						case "Description": Description = sValue; break;
						case "WorkingDirectory": WorkingDirectory = sValue; break;
						case "IconLocation": IconLocation = sValue; break;
					}
				}
			}
		}

		public void Save()
		{
			File.WriteAllLines(m_PathLink, new string[] { "TargetPath=" + TargetPath, "Description=" + Description,
				"WorkingDirectory=" + WorkingDirectory, "IconLocation=" + IconLocation });
		}
	}
}
