using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.CustomMigrator
{
	/// <summary>Folder look-ups of the migrator that the host's own add-ons call (004).</summary>
	public static class MigUtil
	{
		/// <summary>The product's user data cache: the UserDataCache folder of its install folder, found
		/// from the product's machine registry key.</summary>
		public static string GetUserDataCacheFolder(string sMachineRegistryProductRootKey)
		{
			return Path.Combine(global::CustomMigrator.Migrator.GetAppInstallDir(sMachineRegistryProductRootKey), "UserDataCache");
		}

		/// <summary>The folder named after the product's UI language (e.g. en-US), as userdata.dll gives it.</summary>
		public static string GetProductLanguageFolder()
		{
			return Marshal.PtrToStringAuto(NativeMethod.acudGetProductUILanguage());
		}
	}
}
