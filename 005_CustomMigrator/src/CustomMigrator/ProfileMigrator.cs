using System;
using System.Text;
using System.Collections.Specialized;
using System.Globalization;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Configuration;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading;
using IWshRuntimeLibrary; //must be REFed at COM tab of Property TAB; "Windows Script Host Object Model" from tlbimp.exe wrapping wshom.ocx

namespace CustomMigrator
{
	/// <summary>
	/// Migrates user preferences from a source product profile to a destination product.
	/// </summary>
	public class ProfileMigrator
	{
		/// <summary>
		/// CAD versions for reference
		/// V16    AutoCAD 2006
		/// V16.2  AutoCAD 2007
		/// V17    AutoCAD 2008
		/// V17.1  AutoCAD 2009
		/// 
		/// V9	AutoCAD LT 2006
		/// V11     AutoCAD LT 2007
		/// V12     AutoCAD LT 2008
		/// V12.1   AutoCAD LT 2009
		/// </summary>
		enum FileFormat
		{
			kUnknown     = -1,
			kR12_dxf     = 1,
			kR13_dwg     = 4,
			kR13_dxf     = 5,
			kR14_dwg     = 8,
			kR14_dxf     = 9,
			k2000_dwg    = 12,
			k2000_dxf    = 13,
			k2000_Template = 14,
			k2000_Standard = 15,
			k2000_xml	 = 16,
			k2004_dwg    = 24,
			k2004_dxf    = 25,
			k2004_Template = 26,
			k2004_Standard = 27,
			k2007_dwg	 = 36,
			k2007_dxf    = 37,
			k2007_Template = 38,
			k2007_Standard = 39,
			kNative		 = k2007_dwg,
		}
		public delegate void  Log(string sLine);

		#region Fields

		private ProductInfo m_destProdInfo;         // destination product info
		private ProductInfo m_srcProdInfo;           // source product info

		string m_MigrationFileName;    // CustomMigrator Instruction file
		Log m_UserLogger;    // delegate to handler for logging
		object m_Caller;     // caller of interface

		MigrationAppProfile m_SrcProfile;    // XML Structure representing source profile
		MigrationAppProfile m_DestProfile;   // XML Structure representing destination profile

		EnvVar m_SrcEnvVars;    // XML Structure representing global defines for source profile
		EnvVar m_DestEnvVars;    // XML Structure representing global defines for destination profile

		AdMigratorResources m_LocalResources = new AdMigratorResources(); // Local handle to CustomMigrator Resource strings
		string m_ProfileName = "";

		/// <summary>  Convert source strings based on src defines </summary>
		public string SourceExpand(string sVal)
		{
			if (m_SrcEnvVars != null)
			{
				return m_SrcEnvVars.Expand(sVal);
			}
			return null;
		}
		/// <summary>  Convert source strings based on source defines </summary>
		public string SourceEncode(string sValue)
		{
			if (m_SrcEnvVars != null)
			{
				return m_SrcEnvVars.Encode(sValue);
			}
			return null;
		}
		/// <summary>  Convert target strings based on target defines </summary>
		public string TargetExpand(string sVal)
		{
			if (m_DestEnvVars != null)
			{
				return m_DestEnvVars.Expand(sVal);
			}
			return null;
		}
		/// <summary> convert target strings based on target defines  </summary>
		public string TargetEncode(string sValue)
		{
			if (m_DestEnvVars != null)
			{
				return m_DestEnvVars.Encode(sValue);
			}
			return null;
		}
		#endregion
		/// <summary>
		/// Constructs the Profile Migrator
		/// </summary>
		/// <param name="MigrationFileName">Pathname to the CustomMigrator instruction file</param>
		public ProfileMigrator(string MigrationFileName)
		{
			m_MigrationFileName = MigrationFileName;
		}
        /// <summary>
        /// Returns the ProductInfo of the target environment.
        /// </summary>
		public ProductInfo destProdInfo()
		{
			return m_destProdInfo;
		}
		#region Migration Methods

		/// <summary>
		/// Migrates the user preferences from the source environment to that of the destination
		/// </summary>
		/// <param name="destProd">Information about the destination environment</param>
		/// <param name="srcInfo">Information about the source environment</param>
		/// <param name="DestRootKey">Target environment registry</param>
		/// <param name="UserLogger">Handler for routing errors/trace information back to the utility UI</param>
		/// <param name="Caller">Handle back to the CustomMigrator interface object, used for Registry action callback</param>
		/// <returns>true on successful migration</returns>
		public bool Migrate(ProductInfo destProd, ProductInfo srcInfo, string DestRootKey, Log UserLogger, object Caller)
		{
			m_UserLogger = UserLogger;
			m_Caller = Caller;
			
			m_destProdInfo = destProd;
			m_srcProdInfo = srcInfo;

			MigrationAppProfileEnvVar oEnvVar;

			string sTrace;
			string strProduct = m_destProdInfo.m_product;
			string strDestRelease = m_destProdInfo.m_version;

			//
			// open the product we are migrating to
			RegistryKey oRK = Registry.LocalMachine.OpenSubKey (DestRootKey);
			// This throws if the destination key or its ProductName is missing. It runs before any
			// logging.
			string strProductInt = oRK.GetValue("ProductName").ToString();
			oRK.Close();

			//
			// Load XML file into the internal memory structure
			XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(Migration));
			StreamReader oIniFile = new StreamReader(m_MigrationFileName);
			Migration oMigration;
			
			try
			{
				// Only syntax errors are caught. The reader is not disposed on either path.
				oMigration = (Migration)s.Deserialize(oIniFile);
			}
			catch (InvalidOperationException ex)
			{
				sTrace = string.Format(m_LocalResources.GetString("ERROR_XML_SYNTAX_ERROR"), m_MigrationFileName, ex.Message);
				UserLogger(sTrace);
				Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace) ;
				return false;
			}

			//
			// Init logging to the log file (opened by Migrator) and the Message Log in the CustomMigrator Dialog
			sTrace = m_LocalResources.GetString("LOG_HEADER0");

			string sBuild = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Build.ToString();

			sTrace = string.Format(sTrace, strProductInt, m_srcProdInfo.m_productName, DateTime.Now, sBuild, m_MigrationFileName, oMigration.FileVersion);
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);

			sTrace = m_LocalResources.GetString("LOG_HEADER1");
			sTrace = string.Format(sTrace, strProduct);
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);

			if (!m_destProdInfo.isLT) //Use "Section SC" localized string for either AutoCAD verticals or LT
			{
				sTrace = m_LocalResources.GetString("LOG_HEADER2");
				sTrace = string.Format(sTrace, strProductInt, m_LocalResources.GetString("UNNAMED_PROFILE"));
				UserLogger(sTrace);
				Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
			}

			//
			// Fire a "blind copy" of the product's "profiles" sub-fixedprofile tree.
			// This is how it's done in installer too.
			//   Only the "Autodesk Revision Distribution Tool" sets the registry settings for this user
			//   under HKLM registry entry.
			//   This means for a single user operation, copy of these entry from HKLM to HKCU is somewhat pre−wasted effort,
			//   since every entry will get overwritten by Migrators settings later.
			// But we should keep it, bcz it plays a critical role in "All User" migration mode.
			//   In this mode it will copy the system's default profile:
			//   1.  first copies "HKLM" default settings from "FixedProfile" to HKCU (this fxn).
			//   2.  Then it overwrites it by every single user's own setting in HKCU,
			//        using only what are under "HKCU Profiles";
			//        "HKLM FixedProfile" settings are no longer needed at this point.
			RegWalker oRegWalker = new RegWalker(m_srcProdInfo.m_regRootKey, DestRootKey);

			string profile = m_LocalResources.GetString("UNNAMED_PROFILE");
			string regDestRootKey = DestRootKey + @"\Profiles\<<"  + strProductInt + " " + profile + ">>";
			
			// The unnamed destination profile is seeded from the base profile tree only when it
			// does not exist yet. A rerun keeps the existing profile.
			RegistryKey rProfile = Registry.CurrentUser.OpenSubKey(regDestRootKey);
			if (rProfile == null)
			{
				string sText = m_LocalResources.GetString("STATUS_BACKUP");
				sText = string.Format(sText, profile, strProductInt, profile);
				UserLogger(sText);
				Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.GeneralInfo, sText);
				oRegWalker.Walk(RegWalker.RegTree.HKCU, strDestRelease, DestRootKey + @"\Profiles\<<" + profile + ">>", regDestRootKey, new RegWalker.ValidateRegEntry(RegBlindCopy), false, false, this);
			}
			else
			{
				rProfile.Close();
			}

			//
			// set up trans description for profile
			//
			m_DestProfile = oMigration.AppProfile[0];
			// The source profile is created empty rather than read from the file, so its EnvVar
			// list is normally null. That leaves only the four folder defines added below.
			m_SrcProfile = new MigrationAppProfile();

			//
			// Set up env variable handling
			//
			m_SrcEnvVars = new EnvVar();
			if(m_SrcProfile.EnvVar != null)
			{
				for(int i = 0; i < m_SrcProfile.EnvVar.Length; i++)
				{
					oEnvVar = m_SrcProfile.EnvVar[i];
					// NOTE: Setting 'global' here will throw the defines in both Profiles and FixedProfile,
					// not just the targeted path.
					m_SrcEnvVars.Add(oEnvVar.Name, oEnvVar.Value, true);
				}
			}
			sTrace = m_LocalResources.GetString("LOG_MIGRATE_FROM");
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);

			string rootFolder;
			string srcInstallDir = Migrator.GetAppInstallDir(m_srcProdInfo.m_regRootKey);
			sTrace = string.Format(m_LocalResources.GetString("LOG_INSTALL_DIR"), m_srcProdInfo.m_productName, srcInstallDir);
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
			m_SrcEnvVars.Add("InstallDir", srcInstallDir, true);

			// The log line is written only when a folder differs from the install dir, but the
			// define is always added.
			rootFolder = Migrator.GetLocalRootFolder(m_srcProdInfo.m_regRootKey);
			if (!srcInstallDir.Equals(rootFolder))
			{
				sTrace = string.Format(m_LocalResources.GetString("LOG_LOCALROOT_DIR"), m_srcProdInfo.m_productName, rootFolder);
				UserLogger(sTrace);
				Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
			}
			m_SrcEnvVars.Add("LocalRootFolder", rootFolder, true);

			rootFolder = Migrator.GetRoamableRootFolder(m_srcProdInfo.m_regRootKey);
			if (!srcInstallDir.Equals(rootFolder))
			{
				sTrace = string.Format(m_LocalResources.GetString("LOG_ROAMABLEROOT_DIR"), m_srcProdInfo.m_productName, rootFolder);
				UserLogger(sTrace);
				Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
			}
			m_SrcEnvVars.Add("RoamableRootFolder", rootFolder, true);

			rootFolder = Migrator.GetAllUsersFolder(m_srcProdInfo.m_regRootKey);
			if (!srcInstallDir.Equals(rootFolder))
			{
				sTrace = string.Format(m_LocalResources.GetString("LOG_ALLUSERSROOT_DIR"), m_srcProdInfo.m_productName, rootFolder);
				UserLogger(sTrace);
				Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
			}
			m_SrcEnvVars.Add("AllUsersRootFolder", rootFolder, true);

																						
			m_DestEnvVars = new EnvVar();
			if(m_DestProfile.EnvVar != null)
			{
				for(int i = 0; i < m_DestProfile.EnvVar.Length; i++)
				{
					oEnvVar = m_DestProfile.EnvVar[i];
					// NOTE: Setting 'global' here will throw the defines in both Profiles and FixedProfile,
					// not just the targeted path.
					m_DestEnvVars.Add(oEnvVar.Name, oEnvVar.Value, true);
				}
			}


			sTrace = m_LocalResources.GetString("LOG_MIGRATE_TO");
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);

			sTrace = string.Format(m_LocalResources.GetString("LOG_INSTALL_DIR"), strProductInt, Migrator.GetAppInstallDir(DestRootKey));
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
            m_DestEnvVars.Add("InstallDir", Migrator.GetAppInstallDir (DestRootKey), true);


            sTrace = string.Format(m_LocalResources.GetString("LOG_LOCALROOT_DIR"), strProductInt, Migrator.GetLocalRootFolder(DestRootKey));
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
            m_DestEnvVars.Add("LocalRootFolder", Migrator.GetLocalRootFolder(DestRootKey), true);
						
            sTrace = string.Format(m_LocalResources.GetString("LOG_ROAMABLEROOT_DIR"), strProductInt, Migrator.GetRoamableRootFolder(DestRootKey));
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
            m_DestEnvVars.Add("RoamableRootFolder", Migrator.GetRoamableRootFolder(DestRootKey), true);

			rootFolder = Migrator.GetAllUsersFolder(DestRootKey);
			sTrace = string.Format (m_LocalResources.GetString("LOG_ALLUSERSROOT_DIR"), strProductInt, rootFolder);
			UserLogger(sTrace);
			Migrator.logger.LogXMLElement(LogOperation.Message, LogCategory.GeneralInfo, sTrace);
			m_DestEnvVars.Add("AllUsersRootFolder", rootFolder, true);
		
//
//          Do the "meat" of the migration!
//
//          First, from source product's Profiles tree:

			// migrate profile values from the "Profiles" registry tree of the older version's to the new version
            oRegWalker.Walk(RegWalker.RegTree.HKCU, m_srcProdInfo.m_version, m_srcProdInfo.m_regRootKey + @"\Profiles", DestRootKey + @"\Profiles", new RegWalker.ValidateRegEntry(RegValidator), false, true, this);

			// migrate editor configuration values from the "FixedProfiles" registry tree of the older version's "Editor configuration" key to the new version's
            oRegWalker.Walk(RegWalker.RegTree.HKCU, m_srcProdInfo.m_version, m_srcProdInfo.m_regRootKey + @"\FixedProfile\Editor Configuration", DestRootKey + @"\FixedProfile\Editor Configuration", new RegWalker.ValidateRegEntry(RegValidator), true, true, this);

			// migrate general information values from the "FixedProfiles" registry tree of the older version to the new version
            oRegWalker.Walk(RegWalker.RegTree.HKCU, m_srcProdInfo.m_version, m_srcProdInfo.m_regRootKey + @"\FixedProfile\General", DestRootKey + @"\FixedProfile\General", new RegWalker.ValidateRegEntry(RegValidator), true, true, this);

            // Registry or file failures during the walk do not change this result. They are
            // reported through Migrator.m_bErrors.
            return true;
        }

		public static RegWalker.RegEntryAction RegBlindCopy(RegEntry oRegEntry, string DestRootKey, object Caller)
		{
			//
			// Copy only the values, then Migrate (recurse) into the keys.
			//

			if (oRegEntry.eType == RegEntry.Type.Value)
			{
				return RegWalker.RegEntryAction.Copy;
			}
			else
			{
				return RegWalker.RegEntryAction.Migrate;
			}
		}

		/// <summary>Determines if a string parameter ends with another specified string parameter.</summary>
		private static bool EndsWithIgnoreCase(string s, string p)
		{
			//
			// The default .NET method doesn't severely compare, extended characters.
			//

			if (p == null || s == null)
			{
				return false;
			}
			if (p.Length > s.Length)
			{
				return false;
			}

			// The culture comes from the current thread's UI culture, so matching extended
			// characters can depend on the UI language of the machine running the migration.
			CompareInfo info1 = CompareInfo.GetCompareInfo(System.Threading.Thread.CurrentThread.CurrentUICulture.LCID);
			// The compare starts at the tail of s that is as long as p. For s =
			// "Profiles\X\General\ACAD" and p = "General\ACAD" the offset is 23 - 12 = 11. A p
			// longer than s returns false before this line, so the offset is never negative.
			return (info1.Compare(s, s.Length - p.Length, p, 0, CompareOptions.IgnoreCase) == 0);
		}

		/// <summary>Determines if a string parameter severely equals another specified string parameter.</summary>
		private static bool EqualsIgnoreCase(string s, string p)
		{
			//
			// The default .NET method doesn't severely compare, extended characters.
			//

			if (p == null && s == null) return true;
	
			if (p == null || s == null) return false;

			if (p.Length != s.Length) return false;

			CompareInfo info1 = CompareInfo.GetCompareInfo(1033);
			// Both strings have equal length here, so the start offset is always zero and the
			// whole of s is compared with p under the fixed culture 1033. Two nulls count as
			// equal, and one null never equals anything.
			return (info1.Compare(s, s.Length - p.Length, p, 0, CompareOptions.IgnoreCase) == 0);
		}

		/// <summary>
		/// Returns the specified searchstring's ordinal position within the container, or -1.
		/// </summary>
		/// <remarks>A case-insensitive search for string lists. Helper method.</remarks>
		public static int StringCollectionContains(string searchString, StringCollection container)
		{
			for (int i = 0; i < container.Count; i++)
			{
				if (EqualsIgnoreCase(searchString, container[i]))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Determines whether the product is older than AutoCAD R17 / AutoCAD LT R12.
		/// </summary>
		public static bool ProductIsBeforePostRio(ProductInfo prodInfo)
		{
			if (prodInfo.isAcad)
			{
				// this version of Acad is earlier than the cutoff
				if(prodInfo.m_dVersion < 17.0) return true;
			}
			if (prodInfo.isLT)
			{
				if(prodInfo.m_dVersion < 12.0) return true;
			}
			return false;
		}
		/// <summary>
		/// Determines whether the product is older than AutoCAD R16.2 / AutoCAD LT R11.
		/// </summary>
		public static bool ProductIsBeforeRio(ProductInfo prodInfo)
		{
			if (prodInfo.isAcad)
			{
				if(prodInfo.m_dVersion < 16.2) return true;
			}
			if (prodInfo.isLT)
			{
				if(prodInfo.m_dVersion < 11.0) return true;
			}
			return false;
		}
		/// <summary>
		/// Determines whether the product is older than AutoCAD R16 / AutoCAD LT R9.
		/// </summary>
		public static bool ProductIsBeforeRedDeer(ProductInfo prodInfo)
		{
			if (prodInfo.isAcad)
			{
				if(prodInfo.m_dVersion < 16) return true;
			}
			if (prodInfo.isLT)
			{
				if(prodInfo.m_dVersion < 9) return true;
			}
			return false;
		}

		/// <summary>List of Paths that may have an Add, not replace, so we need to handle older path entries for these vars</summary>
		private static bool IsMultiPath(string Key)
		{
			return (
				EndsWithIgnoreCase(Key, @"General\ACAD") ||
				EndsWithIgnoreCase(Key, @"General\Support") ||
                EndsWithIgnoreCase(Key, @"General\ColorBookLocation") ||
                EndsWithIgnoreCase(Key, @"General\ToolPalettePath") ||
                EndsWithIgnoreCase(Key, @"General\AVEMAPS") ||
                EndsWithIgnoreCase(Key, @"General\ACADDRV")
				);
		}

		/// <summary>Gets the default entry for the key specified, based on the destroot key</summary>
		private object GetDefaultEntry(string Key, string DestRootKey)
		{
			object RetVal = null;

			string profile = m_LocalResources.GetString("UNNAMED_PROFILE");

			RegistryKey oRk = Registry.LocalMachine.OpenSubKey(DestRootKey);
			string strProductInt = oRk.GetValue("ProductName").ToString();
			oRk.Close();

			string regDestRootKey = DestRootKey + @"\Profiles\<<" + strProductInt + " " + profile + ">>";
			
			// The first path segment of the key is dropped; it is treated as the profile name. If
			// one more backslash follows, the part before it becomes the subkey and the rest
			// becomes the value name. For "P\General\ACAD" this reads the value "ACAD" under
			// "<<product profile>>\General".
			string regKey = Key.Substring(Key.IndexOf(@"\") + 1);
			int k = regKey.IndexOf(@"\");
			// With no backslash after the profile segment, the value is read directly under the
			// unnamed-profile key.
			if (k > 0)
			{
				regDestRootKey = regDestRootKey + @"\" + regKey.Substring(0, k);
				regKey = regKey.Substring(k + 1);
			}
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(regDestRootKey);
			if (rk != null)
			{
				RetVal = rk.GetValue(regKey);
				rk.Close();
			}

			//
			// Special cases
			//

			if (RetVal == null)
			{
				if (EndsWithIgnoreCase(Key, @"General\ACAD")
					|| EndsWithIgnoreCase(Key, @"General\Support"))
				{
					//
					// Default for the support, or "ACAD" registry entries
					//

					string sTmp = @"%RoamableRootFolder%support;";  
					sTmp += @"%InstallDir%support;";
					sTmp += @"%InstallDir%fonts;";
					sTmp += @"%InstallDir%help;";
                    sTmp += @"%InstallDir%express;";

					string sColor = m_DestEnvVars.Expand(@"%InstallDir%support\color");
					// The color folder is added to the default only if it exists on disk under the
					// destination install, so the default can differ from machine to machine.
					if (System.IO.Directory.Exists(sColor))
					{
						sTmp += sColor + ";";
					}
                    return m_DestEnvVars.Expand(sTmp);
				}
				else if (EndsWithIgnoreCase(Key, @"General\AVEMAPS"))
				{
                    return m_DestEnvVars.Expand(@"%AllUsersRootFolder%textures");
				}
                else if (EndsWithIgnoreCase(Key, @"General\ColorBookLocation"))
                {
                    return m_DestEnvVars.Expand(@"%InstallDir%support\color");
                }
                else if (EndsWithIgnoreCase(Key, @"General\ToolPalettePath"))
                {
                    return m_DestEnvVars.Expand(@"%RoamableRootFolder%Support\ToolPalette");
                }
			}
			return RetVal;
		}

		/// <summary>Migrates the registry entry if it represents a default filepath multi-path setting</summary>
		public string HandleMultiPath(RegEntry oRegEntry, string DestRootKey)
		{
			string str = "";
			bool bFirstValid = false;
			string sValue = oRegEntry.sStringVal;
			char[] separators = new char[1] { ';' };
			// The split makes at most 100 pieces. Anything past the 99th separator stays joined to
			// the last piece, and an empty piece from a trailing ';' is dropped by the length
			// check below.
			string[] arrPaths = sValue.Split(separators, 100);

			//
			// Keep only the entries that are unchanged by expansion and encoding
			//
			foreach (string sPath in arrPaths)
			{
				string sExpanded = m_SrcEnvVars.Expand(sPath);

				// A path is kept only when expanding it with the source defines gives the same
				// text as encoding it. A path that holds a source install folder is rewritten by
				// Encode, fails this test, and is left for the destination default to replace.
				if ((sPath.Length > 0) && EqualsIgnoreCase(sExpanded, m_SrcEnvVars.Encode(sPath)))
				{
					str = str + sPath + ';';

					//  Remember whether the first entry of the list was kept;
					//  in that case the destination default is appended after the kept entries.

					if (sPath.Equals(arrPaths[0]))
					{
						bFirstValid = true;
					}
				}
			}

			string sDefault;
			if ((sDefault = (string)this.GetDefaultEntry(oRegEntry.sKey, DestRootKey)) == null)
			{
				// With no default, the kept entries come back as they are, each with its trailing
				// ';', or as an empty string if none were kept. The caller treats an empty string
				// as Ignore.
				return str;
			}
			else
			{
				// When the first source entry was kept, the kept entries come first and the
				// default follows with its trailing ';' removed. For example, "C:\a;" plus "X;Y;"
				// gives "C:\a;X;Y".
				if (bFirstValid)
				{
					char[] trimChars = new char[1] { ';' };
					sDefault = sDefault.TrimEnd(trimChars);

                    return str + sDefault;
                }
				else
				{
					// Otherwise the default comes first. A ';' is added between the default and
					// the kept entries only when some entries were kept, and the kept list loses
					// its trailing ';'. For example, "X;Y" plus "C:\a;" gives "X;Y;C:\a".
					if (!sDefault.EndsWith(";") && (str.Length > 0))
					{
						sDefault = sDefault + ";";
					}
					char[] trimChars = new char[1] { ';' };
					str = str.TrimEnd(trimChars);
					return sDefault + str;
				}
			}
		}

		/// <summary>Validates the registry entry based on the migration settings, and the target environment</summary>
		public static RegWalker.RegEntryAction RegValidator(RegEntry oRegEntry, string DestRootKey, object Caller)
		{
			//
			// Utility Function
			//
			ProfileMigrator oCaller = (ProfileMigrator)Caller;

			string sTrace = null;
			string sProfile = null;
			int i = oRegEntry.sKey.IndexOf('\\');
			if (i > 0)
			{
				sProfile = oRegEntry.sKey.Substring(0, i);
			}
			// Each profile segment is logged once, when the first entry of a new profile arrives.
			// This relies on the walker visiting a profile's entries one after another.
			if (sProfile != null)
			{
				if (!oCaller.m_ProfileName.Equals(sProfile))
				{
					sTrace = string.Format(oCaller.m_LocalResources.GetString("LOG_PROFILE_HEADER"), sProfile);
					Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.GeneralInfo, sTrace);
					oCaller.m_ProfileName = sProfile;
				}
			}
			//
			// Default save format
			//
			ProductInfo info = oCaller.m_srcProdInfo;

			if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\DefaultFormatForSave"))
			{
				//iterate valid file type extension;
				if (info.isAcad || info.isLT)
				{
					sTrace = oCaller.m_LocalResources.GetString("SAVE_FILE_FORMAT");
					sTrace = string.Format(sTrace,
						oCaller.destProdInfo().m_product);
					//this if statement makes 2004 dwg into 2007 since we supported faked out 2004 dwgs
					if (oRegEntry.nDWordVal == Convert.ToInt32(FileFormat.k2004_dwg) && ProductIsBeforePostRio(info))
					{
						oRegEntry.nDWordVal = Convert.ToInt32(FileFormat.k2007_dwg);
					}

					//  Acad 2008+ do no accept this value for DefaultFormatForSave
					if (oRegEntry.nDWordVal == Convert.ToInt32(FileFormat.k2000_dwg) && ProductIsBeforeRedDeer(info))
					{
						oRegEntry.nDWordVal = Convert.ToInt32(FileFormat.k2007_dwg);  //Points to R11/Rio 2007
					}

					if (oRegEntry.nDWordVal == Convert.ToInt32(FileFormat.kR13_dwg) || oRegEntry.nDWordVal == Convert.ToInt32(FileFormat.kR14_dwg))
					{
						//  Acad 2008+ do no accept this value for DefaultFormatForSave
						oRegEntry.nDWordVal = Convert.ToInt32(FileFormat.k2000_dwg);
						oCaller.m_UserLogger(sTrace);
						Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
					}

					if (oRegEntry.nDWordVal == Convert.ToInt32(FileFormat.kR13_dxf) || oRegEntry.nDWordVal == Convert.ToInt32(FileFormat.kR14_dxf))
					{
						//  Acad 2008+ do no accept this value for DefaultFormatForSave
						oRegEntry.nDWordVal = Convert.ToInt32(FileFormat.k2000_dxf);
						oCaller.m_UserLogger(sTrace);
						Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
					}
					return RegWalker.RegEntryAction.Copy;
				}
			}



			//
			// Perform transformations
			//

			foreach (MigrationAppProfileTransRule oRule in oCaller.m_DestProfile.TransRule)
			{
				string szSubKey = null;

				//
				if (oRegEntry.sKey == null || oRegEntry.sKey.Length == 0)
				{
					break;
				}

				//
				// Rule key is longer than the entry key; it cannot match
				//
				if (oRule.SrcRegKey.Length > oRegEntry.sKey.Length)
				{
					continue;
				}

				//
				// Determine the substring portion of this incoming array entry into a subkey matter
				//
				if (oRule.SrcRegKey.IndexOf(@"\") != -1)
				{
					szSubKey = oRegEntry.sKey.Substring(oRegEntry.sKey.Length - oRule.SrcRegKey.Length);
				}
				else
				{
					szSubKey = oRegEntry.sKey.Substring(oRegEntry.sKey.LastIndexOf(@"\") + 1);
					if (szSubKey.Length != oRule.SrcRegKey.Length)
					{
						continue;
					}
				}

				//
				// Does the rule's key match this entry?
				//
				if (string.Compare(szSubKey, oRule.SrcRegKey, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
				{

					//
					// Perform a test based on the program that's indicated in the rule...
					// ie, is this for 14D, ACAD2000, ALL, etc....
					if (EqualsIgnoreCase(oRule.SrcRelease, "ALL") || oRule.SrcRelease.Length == 0 || EqualsIgnoreCase(oRule.SrcRelease, oRegEntry.sSrcRelease))
					{
						switch (oRule.Action)
						{
							case MigrationAppProfileTransRuleAction.MIGRATE:
								{
									//
									// Code specific for Editor\General dealing directly with paths and file names
									//

									RegWalker.RegEntryAction result = RegWalker.RegEntryAction.Migrate;

									if (oRegEntry.eValType == RegEntry.ValType.String)
									{
										string sSrcStringVal = oRegEntry.sStringVal;
										string sDestExpandedStringVal = null;

										// Multi-path values are merged with the destination
										// default. Other strings are re-encoded with the source
										// defines and expanded with the destination defines.
										if (IsMultiPath(oRegEntry.sKey))
										{
											//
											// Part of the verticals value for these files extends any default in the destination product, but
											// only expands the original path.
											//

											sDestExpandedStringVal = oCaller.HandleMultiPath(oRegEntry, DestRootKey);

											if (sDestExpandedStringVal.Length == 0)
											{
												result = RegWalker.RegEntryAction.Ignore;
											}
										}
										else
										{
											sDestExpandedStringVal = oCaller.m_SrcEnvVars.Encode(sSrcStringVal);
											sDestExpandedStringVal = oCaller.m_DestEnvVars.Expand(sDestExpandedStringVal);

											// If re-encoding changes nothing after destination
											// expansion, the value held no source folder. Anything
											// that was rewritten is treated as user-customized and
											// ignored.
											if (!EqualsIgnoreCase(sDestExpandedStringVal, sSrcStringVal))
											{
												//
												// User customized value
												//
												result = RegWalker.RegEntryAction.Ignore;
											}
											else
											{
												//
												// Values that match AutoCAD defaults are not migrated.  This is an optimization!!!
												// We should theoretically be able to migrate these as well and get the same result.
												//
												string sDefault = (string)oCaller.GetDefaultEntry(oRegEntry.sKey, DestRootKey);
												if (sDefault != null && EqualsIgnoreCase(sDefault, sSrcStringVal))
												{
													//
													// default
													//
													result = RegWalker.RegEntryAction.Ignore;
												}
												else //Copy all those NON profile-based, system wide environment vars from source to dest including
													//   AutoCAD-updated & product specific loadable name vars.  Actually, this feature gives us access
													//   to denote whether we should dig further into these keys; doubtful though.
													//
													//   By the way, these values are only present & re-migrated in the FIXEDPROFILE, and self
													//   are mapped back into the Profiles and FixedProfile app-version specific sub-trees as well.
													result = RegWalker.RegEntryAction.Copy;
											}
										}
										// The file-copy branches below run whatever the result
										// computed above. A failure in them is logged and flags
										// Migrator.m_bErrors, but does not stop the walk.
										if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\PrinterDescDir"))
										{
											try
											{
												//
												// This value is the "PMP Files" - if the source product is using this folder,
												// then we copy it as well.  Otherwise, the folder is left alone.
												//
												string sCustomPathPMP = Migrator.GetRoamableRootFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Plotters\PMP Files";
												// Plotter description files are copied only when the
												// source still points at its own default PMP folder.
												// The destination is the value already rewritten for
												// the new install.
												if (EqualsIgnoreCase(sCustomPathPMP, sSrcStringVal))
												{
													string sSrcFolder = sSrcStringVal;
													string sDestFolder = sDestExpandedStringVal;

													//
													// Now copy the *.PMP files from the first simple path to the second simple path
													// DOES account for Defaults, but not for Escape Expressions.
													//
													StringCollection oFilesMoved = FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.pmp", false);
													if (oFilesMoved.Count > 0)
													{
														string sFiles = "";
														foreach (string sFile in oFilesMoved)
														{
															sFiles = sFiles + String.Format("\"{0}\" ", sFile);
														}
														string sSummary = oCaller.m_LocalResources.GetString("PRINTER_SUMMARY");
														sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcFolder, sDestFolder, sFiles);
														oCaller.m_UserLogger(sTrace);
														Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
													}
												}
											}
											catch (Exception e)
											{
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_FILE_IO"), e.Message);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												Migrator.m_bErrors = true;
											}
										}
										else if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\PrinterStyleSheetDir"))
										{
											try
											{
												//
												// This value is the "Plot Styles" - if the source product is using this folder,
												// then we copy it as well.  Otherwise, the folder is left alone.
												//
												string sCustomPlotStylePath = Migrator.GetRoamableRootFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Plot Styles";
												if (EqualsIgnoreCase(sCustomPlotStylePath, sSrcStringVal))
												{
													string sSrcFolder = sSrcStringVal;
													string sDestFolder = sDestExpandedStringVal;

													//
													// Now copy the *.STB and CTB files from the first simple path to the second simple path
													// DOES account for Defaults, but not for Escape Expressions.
													//
													StringCollection oFilesMoved = FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.stb", false);
													StringCollection oFilesMoved1 = FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.ctb", false);
													foreach (string sFile in oFilesMoved1)
													{
														oFilesMoved.Add(sFile);
													}
													if (oFilesMoved.Count > 0)
													{
														string sFiles = "";
														foreach (string sFile in oFilesMoved)
														{
															sFiles = sFiles + String.Format("\"{0}\" ", sFile);
														}
														string sSummary = oCaller.m_LocalResources.GetString("PLOTSTYLE_SUMMARY");
														sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcFolder, sDestFolder, sFiles);
														oCaller.m_UserLogger(sTrace);
														Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
													}
												}
												else
												{ // user customized path; otherwise we need to create the shortcut:
													//
													// update the plot style wizard shortcut in the custom folder
													//
													WshShell myShell = new WshShell();
													IWshShortcut myShortcut = (IWshShortcut)myShell.CreateShortcut(sSrcStringVal + "\\" + oCaller.m_LocalResources.GetString("ADD_PLOT_STYLE_LNK") + ".lnk");
													if (myShortcut.TargetPath.Length > 0)
													{
														myShortcut.TargetPath = Migrator.GetAppInstallDir(DestRootKey) + "StyShWiz.exe";
														myShortcut.WorkingDirectory = sSrcStringVal;
														myShortcut.IconLocation = Migrator.GetAppInstallDir(DestRootKey) + "StyShWiz.exe, 0";
														myShortcut.Save();
													}
												}
											}
											catch (Exception e)
											{
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_FILE_IO"), e.Message);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												Migrator.m_bErrors = true;
											}
										}
										else if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\ToolPalettePath"))
										{
											try
											{
												string sDefaultPath1 = Migrator.GetRoamableRootFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"support\ToolPalette";
												string sSrcPathsVal = sSrcStringVal;

												//
												//  Handle the many multi-paths of the "ToolPalettePath" environment variable.  Here we split the path environment variable
												//  delimited by semicolon (i.e., ";"), and copy the files from the default simple path to its new location.
												
												string[] arrSrcPaths = sSrcPathsVal.Split(new char[] { ';' }, 100);

												// The split is capped at 100 pieces, as in
												// HandleMultiPath. Only the first entry equal to the
												// source default palette folder is copied, because
												// the loop breaks after it.
												foreach (string sSrcPath in arrSrcPaths)
												{
													string sSrcFolder = oCaller.m_SrcEnvVars.Expand(sSrcPath);

													if (EqualsIgnoreCase(sDefaultPath1, sSrcFolder))
													{

														//  now the second simple path:
														string sDestFolder = Migrator.GetRoamableRootFolder(DestRootKey) + @"support\ToolPalette";

														//
														// Now copy the *.ATC files from the first simple path to the second simple path
														// DOES account for Defaults, but not for Escape Expressions.
														//
														StringCollection oFilesMoved = FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.atc", false);
														if (oFilesMoved.Count > 0)
														{
															string sFiles = "";
															foreach (string sFile in oFilesMoved)
															{
																sFiles = sFiles + String.Format("\"{0}\" ", sFile);
															}
															string sSummary = oCaller.m_LocalResources.GetString("TOOLPALLETT_SUMMARY");
															sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcFolder, sDestFolder, sFiles);
															oCaller.m_UserLogger(sTrace);
															Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
														}
														break;
													}
												}//end foreach
											}
											catch (Exception e)
											{
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_FILE_IO"), e.Message);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												Migrator.m_bErrors = true;
											}
										}

										else if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\AVEMAPS"))
										{
											try
											{

												//MAP 6 and beyond changes path usage
												if (ProductIsBeforePostRio(info))
												{
													//
													// This value is a the pre-Rio "Textures" directory. We should append (NOT
													// replace) any user's custom paths
													//
													string sCustomPathACADTXT = Migrator.GetLocalRootFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Textures";
													char[] charsep = { ';' };
													string sSrcPathsVal = sSrcStringVal;
													string[] arrSrcPaths = sSrcPathsVal.Split(charsep, 100);

													//
													// Copy any valid entries
													//
													foreach (string sSrcPath in arrSrcPaths)
													{
														string sSrcFolder = oCaller.m_SrcEnvVars.Expand(sSrcPath);
														if (EqualsIgnoreCase(sCustomPathACADTXT, sSrcFolder))
														{
															string sDestFolder = Migrator.GetAllUsersFolder(DestRootKey) + @"Textures";
															//
															// Now copy all the files from the first simple path to the second simple path
															// DOES account for Defaults, but not for Escape Expressions.
															//
															StringCollection oFilesMoved =
																FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.*", false);
															if (oFilesMoved.Count > 0)
															{
																string sFiles = "";
																foreach (string sFile in oFilesMoved)
																{
																	sFiles = sFiles + String.Format("\"{0}\" ", sFile);
																}
																string sSummary = oCaller.m_LocalResources.GetString("TEXTUREMAP_SUMMARY");
																sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcFolder, sDestFolder, sFiles);
																oCaller.m_UserLogger(sTrace);
																Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
															}
														}
													}
												}
												else
												{
													string szCustomSubPath = null;

													//
													// This value is a "MAP" value.
													//
													StringCollection oValidPaths = new StringCollection();
													oValidPaths.Add(Migrator.GetAllUsersFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Textures");
													oValidPaths.Add(Migrator.GetAllUsersFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Textures\Bump");
													oValidPaths.Add(Migrator.GetAllUsersFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Textures\Cutout");

													char[] charsep = { ';' };
													string sSrcPathsVal = sSrcStringVal;
													string[] arrSrcPaths = sSrcPathsVal.Split(charsep, 100);

													//
													// Copy any valid entries
													//
													foreach (string sSrcPath in arrSrcPaths)
													{
														string sSrcFolder = oCaller.m_SrcEnvVars.Expand(sSrcPath);
														int ilocation = StringCollectionContains(sSrcFolder, oValidPaths);

														if (ilocation > -1)
														{
															szCustomSubPath = oCaller.m_SrcEnvVars.Encode(sSrcFolder);
															string sDestFolder = oCaller.m_DestEnvVars.Expand(szCustomSubPath);
															// The copy is skipped when expansion leaves the
															// encoded text unchanged, meaning no destination
															// define applied.
															if (!EqualsIgnoreCase(szCustomSubPath, sDestFolder))
															{
																//
																// Now copy all the files from the first simple path to the second simple path
																// DOES account for Defaults, but not for Escape Expressions.
																//
																StringCollection oFilesMoved =
																	FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.*", false);
																if (oFilesMoved.Count > 0)
																{
																	string sFiles = "";
																	foreach (string sFile in oFilesMoved)
																	{
																		sFiles = sFiles + String.Format("\"{0}\" ", sFile);
																	}
																	string sSummary = oCaller.m_LocalResources.GetString("TEXTUREMAP_SUMMARY");
																	sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcFolder, sDestFolder, sFiles);
																	oCaller.m_UserLogger(sTrace);
																	Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
																}
															}
														}
													}
												}
											}
											catch (Exception e)
											{
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_FILE_IO"), e.Message);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												Migrator.m_bErrors = true;
											}
										}
										else if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\TemplatePath"))
										{
											try
											{
												string szCustomTemplatePath = Migrator.GetLocalRootFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"Template";
												if (EqualsIgnoreCase(szCustomTemplatePath, sSrcStringVal))
												{
													string sSrcFolder = sSrcStringVal;
													string sDestFolder = sDestExpandedStringVal;

													//
													// Now copy all the files from the first simple path to the second simple path
													// DOES account for Defaults, but not for Escape Expressions.
													//
													StringCollection oFilesMoved = FileMigrator.CopyFilesToNewDir(sSrcFolder, sDestFolder, "*.*", true);
													if (oFilesMoved.Count > 0)
													{
														string sFiles = "";
														foreach (string sFile in oFilesMoved)
														{
															sFiles = sFiles + String.Format("\"{0}\" ", sFile);
														}
														string sSummary = oCaller.m_LocalResources.GetString("TEMPLATE_SUMMARY");
														sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcFolder, sDestFolder, sFiles);
														oCaller.m_UserLogger(sTrace);
														Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
													}
												}
											}
											catch (Exception e)
											{
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_FILE_IO"), e.Message);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												Migrator.m_bErrors = true;
											}
										}
										else if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\PrinterConfigDir"))
										{
											//
											// Determine if this path is a default value
											//

											string szDefaultValue = Migrator.GetRoamableRootFolder(oCaller.m_srcProdInfo.m_regRootKey) + @"plotters";
											try
											{
												// A custom plotter folder gets a PC3 subfolder named
												// with the destination product and a wizard shortcut
												// inside it. When the source uses the default
												// folder, the rewritten value from above is kept as
												// the copy target.
												if (!EqualsIgnoreCase(szDefaultValue, sSrcStringVal))
												{
													//
													// Create the "PMP Files\AddPlWiz" directory
													//
													sDestExpandedStringVal = sSrcStringVal + @"\" + oCaller.m_LocalResources.GetString("PC3_FILES_DIR");
													sDestExpandedStringVal = String.Format(sDestExpandedStringVal, oCaller.destProdInfo().m_productName);
													Directory.CreateDirectory(sDestExpandedStringVal);
													WshShell myShell = new WshShell();
													IWshShortcut myShortcut = (IWshShortcut)myShell.CreateShortcut(sDestExpandedStringVal + "\\" + oCaller.m_LocalResources.GetString("ADD_PLOT_WIZARD_LNK") + ".lnk");
													myShortcut.TargetPath = Migrator.GetAppInstallDir(DestRootKey) + "AddPlWiz.exe";
													myShortcut.Description = "Autodesk Hardcopy Add-A-Plotter Wizard";
													myShortcut.WorkingDirectory = sDestExpandedStringVal;
													myShortcut.IconLocation = Migrator.GetAppInstallDir(DestRootKey) + "AddPlWiz.exe, 0";
													myShortcut.Save();
												}
												//
												// Copy *.PC3 files there
												//
												StringCollection oFilesMoved = FileMigrator.CopyFilesToNewDir(sSrcStringVal, sDestExpandedStringVal, "*.pc3", false);
												if (oFilesMoved.Count > 0)
												{
													string sFiles = "";
													foreach (string sFile in oFilesMoved)
													{
														sFiles = sFiles + String.Format("\"{0}\" ", sFile);
													}
													string sSummary = oCaller.m_LocalResources.GetString("PRINTERCONFIG_SUMMARY");
													sTrace = string.Format(sSummary, oFilesMoved.Count, sSrcStringVal, sDestExpandedStringVal, sFiles);
													oCaller.m_UserLogger(sTrace);
													Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.FileCopy, sTrace);
												}
											}
											catch (Exception e)
											{
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_FILE_IO"), e.Message);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												Migrator.m_bErrors = true;
												sTrace = String.Format(oCaller.m_LocalResources.GetString("ERROR_SETTING_TO_DEFAULT"), szDefaultValue);
												oCaller.m_UserLogger(sTrace);
												Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.Error, sTrace);
												// On any failure the value written back is the
												// source default plotter folder, unless the rule
												// result is Ignore.
												sDestExpandedStringVal = szDefaultValue;
											}
										}
										if (result != RegWalker.RegEntryAction.Ignore)
										{
											//
											// We're migrating this entry, check to see if we should log a string about migrating it
											//
											if (oRule.LogString != null)
											{
												string outString = null;

												try
												{
													// GetString may throw for an unknown name. In that
													// case the rule's raw LogString is used as the
													// format text.
													outString = oCaller.m_LocalResources.GetString(oRule.LogString);
												}
												catch
												{
													outString = oRule.LogString;
												}

												if (outString != null)
												{
													sTrace = string.Format(outString, sDestExpandedStringVal, oCaller.m_DestProfile.VersionName);
													oCaller.m_UserLogger(sTrace);
													Migrator.logger.LogXMLElement(LogOperation.Registry, LogCategory.DetailInfo, sTrace);
												}
											}
											//
											// We need to change the string entries based on the destination info
											//
											oRegEntry.sStringVal = sDestExpandedStringVal;
										}
									}
									else if (oRegEntry.eValType == RegEntry.ValType.DWord)
									{
										if (EndsWithIgnoreCase(oRegEntry.sKey, @"General\NoStartUpDialog"))
										{
											//
											// The NoStartup dialog flag doesn't want to migrate in Tab.  So we have to set it here in a special case
											//
											RegistryKey rk = Registry.CurrentUser;
											string szDestKey;
											// The destination key is built by removing the value
											// name from the source key under the destination
											// Profiles tree. The destination value
											// UseStartUpDialog is set to 0, and the source entry
											// itself is never copied.
											szDestKey = DestRootKey + @"\Profiles\" + oRegEntry.sKey.Replace("NoStartUpDialog", "");
											RegistryKey oRK = rk.OpenSubKey(szDestKey, true);
											if (oRK != null)
											{
												oRK.SetValue("UseStartUpDialog", 0);
												oRK.Close();
											}
											result = RegWalker.RegEntryAction.Ignore;
										}
										else if (EndsWithIgnoreCase(oRegEntry.sKey, @"General Configuration\Use TODAY as Startup dialog"))
										{
											//
											// RDT bug exists where this flag wants to get written to a different place in the FixedProfile...,
											// in 2004, it was necessary to force write this value to the appropriate spot
											//
											RegistryKey rk = Registry.CurrentUser;
											string szDestKey;
											szDestKey = DestRootKey + @"\Profiles\" + oRegEntry.sKey.Replace(@"\General Configuration\Use TODAY as Startup dialog", @"\General");

											RegistryKey oRK = rk.OpenSubKey(szDestKey, true);
											// This sets the value only if NoStartUpDialog has not
											// already set it. When the value exists, oRK is not
											// closed here.
											if (oRK != null && oRK.GetValue("UseStartUpDialog") == null)
											{
												oRK.SetValue("UseStartUpDialog", 1);
												oRK.Close();
											}
											result = RegWalker.RegEntryAction.Ignore;
										}
									}
									return result;
								}

							case MigrationAppProfileTransRuleAction.COPY:
								return RegWalker.RegEntryAction.Copy;

							case MigrationAppProfileTransRuleAction.IGNORE:
								return RegWalker.RegEntryAction.Ignore;
						}
					}
				}
			}

			// With no matching rule, a string value is copied only if encoding leaves it unchanged
			// and it differs from the destination default. Other value types are always copied,
			// and keys are recursed into.
			if (oRegEntry.eType == RegEntry.Type.Value)
			{
				if (oRegEntry.eValType == RegEntry.ValType.String)
				{
					//
					// Code specific for Editor\General dealing directly with paths and file names
					//
					string sSrcStringVal = oRegEntry.sStringVal;
					// Only Encode is applied, with no destination expansion, so a string holding
					// source folders is ignored.
					string sDestExpandedStringVal = oCaller.m_SrcEnvVars.Encode(sSrcStringVal);

					if (EqualsIgnoreCase(sSrcStringVal, sDestExpandedStringVal))
					{
						//
						// Check to see if this is a default entry - if so we can ignore it
						//
						string sDefault = null;
						if (oRegEntry.sKey != null && oRegEntry.sKey.Length > 0)
						{
							sDefault = (string)oCaller.GetDefaultEntry(oRegEntry.sKey, DestRootKey);
						}

						if (sDefault != null && EqualsIgnoreCase(sDefault, sSrcStringVal))
						{
							//
							// default
							//
							return RegWalker.RegEntryAction.Ignore;
						}
						else
						{
							//
							// non-default
							//
							return RegWalker.RegEntryAction.Copy;
						}
					}
					return RegWalker.RegEntryAction.Ignore;
				}
				else
					return RegWalker.RegEntryAction.Copy;
			}
			else
			{
				return RegWalker.RegEntryAction.Migrate;
			}
		}

		#endregion

	}
}
