using System;
using System.Collections.Specialized;
using System.IO;

namespace CustomMigrator
{
	/// <summary>Copies support files from the source product's folders to the destination's.</summary>
	public class FileMigrator
	{
		/// <summary>
		/// Copies the files of sSrcDir that match sPattern into sDestDir (created when missing), with
		/// their sub-folders when bSubDirs is set. A file the destination already holds is its own and
		/// stays. Returns the names copied, relative to sSrcDir; none when sSrcDir does not exist.
		/// </summary>
		public static StringCollection CopyFilesToNewDir(string sSrcDir, string sDestDir, string sPattern, bool bSubDirs)
		{
			StringCollection oCopied = new StringCollection();
			if (!Directory.Exists(sSrcDir))
			{
				return oCopied;
			}
			string sRoot = Path.GetFullPath(sSrcDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			foreach (string sFile in Directory.GetFiles(sRoot, sPattern, bSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
			{
				string sName = sFile.Substring(sRoot.Length);
				string sDest = Path.Combine(sDestDir, sName);
				if (!File.Exists(sDest))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(sDest));
					File.Copy(sFile, sDest);
					oCopied.Add(sName);
				}
			}
			return oCopied;
		}
	}
}
