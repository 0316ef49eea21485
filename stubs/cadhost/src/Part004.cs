// Stands in for the parts of the CAD host API that 004 (AcSeamless, the update highlights) calls: the host's
// machine registry key and roaming folder, the product's language, the registry as the host's runtime wraps it
// (over Mono's emulated registry: HKCU in ~/.mono/registry, HKLM in /etc/mono/registry or MONO_REGISTRY_PATH), the
// core alias of the system variables, and the user's current profile, which the host keeps in the registry.
using System;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public partial class HostApplicationServices
	{
		/// <summary>The product's key under HKEY_LOCAL_MACHINE (where its installed updates are recorded).</summary>
		public string MachineRegistryProductRootKey => RegistryProductRootKey;

		/// <summary>The user's roaming folder of the product.</summary>
		public string RoamableRootFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quatania", "cadhost");
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	public static partial class Application
	{
		public static object GetSystemVariable(string name) => ApplicationServices.Application.GetSystemVariable(name);
	}
}

namespace Autodesk.AutoCAD.Runtime
{
	/// <summary>The registry hives as the host's runtime hands them out.</summary>
	public static partial class Registry
	{
		public static RegistryKey CurrentUser { get; } = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
		public static RegistryKey LocalMachine { get; } = new RegistryKey(Microsoft.Win32.Registry.LocalMachine);
	}

	/// <summary>A registry key: the system's key with the members the code calls; a key that is not there is null.</summary>
	public partial class RegistryKey : IDisposable
	{
		private readonly Microsoft.Win32.RegistryKey _chiave;

		internal RegistryKey(Microsoft.Win32.RegistryKey chiave) { _chiave = chiave; }

		private static RegistryKey Di(Microsoft.Win32.RegistryKey chiave) => chiave == null ? null : new RegistryKey(chiave);

		public RegistryKey OpenSubKey(string name) => Di(_chiave.OpenSubKey(name));
		public RegistryKey OpenSubKey(string name, bool writable) => Di(_chiave.OpenSubKey(name, writable));
		public RegistryKey CreateSubKey(string subkey) => Di(_chiave.CreateSubKey(subkey));
		public string[] GetSubKeyNames() => _chiave.GetSubKeyNames();
		public object GetValue(string name) => _chiave.GetValue(name);
		public object GetValue(string name, object defaultValue) => _chiave.GetValue(name, defaultValue);
		public void SetValue(string name, object value) { _chiave.SetValue(name, value); }
		public void SetValue(string name, object value, Microsoft.Win32.RegistryValueKind valueKind) { _chiave.SetValue(name, value, valueKind); }
		public void Dispose() { _chiave.Dispose(); }
	}

	public static partial class SystemObjects
	{
		public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
	}

	public partial class DynamicLinker
	{
		/// <summary>The product's language (its locale id): the language the host runs in.</summary>
		public int ProductLcid => CultureInfo.CurrentUICulture.LCID;
	}
}

// A namespace of the host that 004's files import (using directive) without calling a member in it.
namespace Autodesk.AutoCAD.Ribbon { internal static class ImportedBy004 { } }

namespace CadHost
{
	public static class Part004
	{
		/// <summary>The user's current profile in the registry, made at the first start: the Profiles key of the
		/// product names it (its default value, CPROFILE), and its General Configuration names the main
		/// customization file (MENUNAME).</summary>
		internal static void RegistraProfilo()
		{
			using (Microsoft.Win32.RegistryKey profili = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HostApplicationServices.Current.UserRegistryProductRootKey + @"\Profiles"))
			{
				if (profili.GetValue("") == null) profili.SetValue("", Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("CPROFILE"));
				using (Microsoft.Win32.RegistryKey generale = profili.CreateSubKey(profili.GetValue("") + @"\General Configuration"))
					if (generale.GetValue("MenuFile") == null) generale.SetValue("MenuFile", Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME"));
			}
		}
	}
}
