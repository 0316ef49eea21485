using System;
using Microsoft.Win32;

namespace CustomMigrator
{
	/// <summary>
	/// The migration utility: it carries a user profile and its support files from an older product
	/// version to a newer one, as an instruction file says, through ProfileMigrator.
	/// </summary>
	public class Migrator
	{
		/// <summary>The XML log of the run; ProfileMigrator writes its steps here.</summary>
		public static ILogXML logger;
		/// <summary>Set by ProfileMigrator when a registry or file step fails; the walk goes on.</summary>
		public static bool m_bErrors;

		/// <summary>
		/// CustomMigrator instruction-file source-product-key destination-product-key [log-file].
		/// A product key is the product's registry path, the same under HKLM and HKCU
		/// (e.g. Software\Example\Cad\R17.1\CAD-09). Exit code 0 when nothing failed.
		/// </summary>
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: CustomMigrator <instruction file> <source product key> <destination product key> [XML log file]");
				return 2;
			}
			ProfileMigrator.Log log = Console.WriteLine;
			XmlLog xmlLog = new XmlLog(args.Length > 3 ? args[3] : "CustomMigrator.log.xml");
			logger = xmlLog;
			m_bErrors = false;
			bool bMigrated = false;
			logger.LogXMLStartSection(LogSection.Profile);
			try
			{
				bMigrated = new ProfileMigrator(args[0]).Migrate(new ProductInfo(args[2]), new ProductInfo(args[1]), args[2], log, null);
			}
			catch (Exception e)
			{
				log(e.Message);
				logger.LogXMLElement(LogOperation.Message, LogCategory.Error, e.Message);
			}
			logger.LogXMLEndSection();
			xmlLog.Save();
			return bMigrated && !m_bErrors ? 0 : 1;
		}

		/// <summary>The product's install folder (HKLM value InstallDir), ending in a separator.</summary>
		public static string GetAppInstallDir(string sRegRootKey)
		{
			return Folder(Registry.LocalMachine, sRegRootKey, "InstallDir");
		}

		/// <summary>The user's local (machine-bound) folder of the product (HKCU value LocalRootFolder).</summary>
		public static string GetLocalRootFolder(string sRegRootKey)
		{
			return Folder(Registry.CurrentUser, sRegRootKey, "LocalRootFolder");
		}

		/// <summary>The user's roaming folder of the product (HKCU value RoamableRootFolder).</summary>
		public static string GetRoamableRootFolder(string sRegRootKey)
		{
			return Folder(Registry.CurrentUser, sRegRootKey, "RoamableRootFolder");
		}

		/// <summary>The folder of the product shared by all users (HKLM value AllUsersFolder).</summary>
		public static string GetAllUsersFolder(string sRegRootKey)
		{
			return Folder(Registry.LocalMachine, sRegRootKey, "AllUsersFolder");
		}

		// The callers append sub-folder names directly, so a folder ends in a separator; an absent value is "".
		private static string Folder(RegistryKey oHive, string sRegRootKey, string sValueName)
		{
			string sFolder = "";
			using (RegistryKey oKey = oHive.OpenSubKey(sRegRootKey))
			{
				if (oKey != null)
				{
					sFolder = (string)oKey.GetValue(sValueName, "");
				}
			}
			if (sFolder.Length > 0 && !sFolder.EndsWith("/") && !sFolder.EndsWith("\\"))
			{
				sFolder += System.IO.Path.DirectorySeparatorChar;
			}
			return sFolder;
		}
	}
}
