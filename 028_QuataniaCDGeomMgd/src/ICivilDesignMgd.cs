using System.Runtime.InteropServices;
using Quatania.CDGeomMgd;



namespace Quatania.CDGeomMgd
{
	public unsafe abstract class ICivilDesignMgd
	{
	
		/// <summary>
		/// Allocates on the unmanaged heap with Marshal.StringToHGlobalUni; the caller must release
		/// it with Marshal.FreeHGlobal.
		/// </summary>
		/// <summary>The value of key in [section] of the product's DEFAULTSETTINGS.INI in cdPath; "" when absent.</summary>
		public static string getDefaultSettings(string section, string key, string cdPath)
		{
			string file = System.IO.Path.Combine(cdPath ?? "", "DEFAULTSETTINGS.INI"), cur = null;
			if (!System.IO.File.Exists(file)) return "";
			foreach (string riga in System.IO.File.ReadAllLines(file))
			{
				string r = riga.Trim();
				if (r.StartsWith("[")) cur = r.Trim('[', ']');
				else if (string.Equals(cur, section, System.StringComparison.OrdinalIgnoreCase) && r.Contains("=")
					&& string.Equals(r.Substring(0, r.IndexOf('=')).Trim(), key, System.StringComparison.OrdinalIgnoreCase))
					return r.Substring(r.IndexOf('=') + 1).Trim();
			}
			return "";
		}
		public static unsafe char *StringToUnmanaged(string str)
		{
			return (char*) Marshal.StringToHGlobalUni(str).ToPointer();
		}

	}
}
