using System;
using System.Globalization;
using Microsoft.Win32;

namespace CustomMigrator
{
	/// <summary>
	/// A product installed on the machine, known by its registry key "...\R&lt;release&gt;\&lt;product id&gt;"
	/// (the same path under HKLM and HKCU); HKLM's key holds its ProductName.
	/// </summary>
	public class ProductInfo
	{
		/// <summary>The product id: the key's last segment (e.g. CAD-09).</summary>
		public string m_product;
		/// <summary>The release: the segment before it (e.g. R17.1).</summary>
		public string m_version;
		/// <summary>The release as a number (17.1).</summary>
		public double m_dVersion;
		/// <summary>The ProductName value of the key.</summary>
		public string m_productName;
		public string m_regRootKey;

		public ProductInfo(string sRegRootKey)
		{
			m_regRootKey = sRegRootKey;
			string[] aSegments = sRegRootKey.TrimEnd('\\').Split('\\');
			m_product = aSegments[aSegments.Length - 1];
			m_version = aSegments.Length > 1 ? aSegments[aSegments.Length - 2] : "";
			double.TryParse(m_version.TrimStart('R', 'r'), NumberStyles.Float, CultureInfo.InvariantCulture, out m_dVersion);
			using (RegistryKey oKey = Registry.LocalMachine.OpenSubKey(sRegRootKey))
			{
				if (oKey == null)
				{
					throw new ArgumentException("No product under HKEY_LOCAL_MACHINE\\" + sRegRootKey);
				}
				m_productName = Convert.ToString(oKey.GetValue("ProductName"));
			}
		}

		/// <summary>The light edition: its product id starts with a name ending in LT ("CADLT-09").</summary>
		public bool isLT
		{
			get { return m_product.Split('-')[0].EndsWith("LT", StringComparison.OrdinalIgnoreCase); }
		}

		/// <summary>The full product: every product id that is not the light edition's.</summary>
		public bool isAcad
		{
			get { return !isLT; }
		}
	}
}
