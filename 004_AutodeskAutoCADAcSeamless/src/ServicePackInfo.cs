using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.AcSeamless
{
	/// <summary>An installed product's update: its name, revision, product key and the file of its highlights.</summary>
	internal class ProductInfo
	{
		public string name;
		public uint? update;
		public string productRootKey;
		public string highlightsFile;
	}

	/// <summary>
	/// The updates installed on the machine, as the setup records them beside the products' keys: under
	/// HKLM &lt;release key&gt;\Update\&lt;product id&gt; the values Name, Update (the revision) and HighlightsFile (a
	/// file name found in the local update folder, Update\&lt;language&gt;\Support beside the module, unless it is a
	/// full path).
	/// </summary>
	internal class ServicePackInfo
	{
		public List<ProductInfo> getProductInfo()
		{
			var products = new List<ProductInfo>();
			var machineKey = Utils.SplitProductRegistryKey(HostApplicationServices.Current.MachineRegistryProductRootKey);
			if (machineKey == null)
				return products;
			using (var updates = Utils.OpenRegistry($@"{machineKey.Value.Root}\{Updates.UPDATESFOLDER}", false, true))
			{
				if (updates == null)
					return products;
				foreach (string prodID in updates.GetSubKeyNames())
				{
					using (var key = updates.OpenSubKey(prodID))
					{
						var update = key.GetValue("Update");
						var highlightsFile = key.GetValue("HighlightsFile") as string;
						products.Add(new ProductInfo
						{
							name = key.GetValue("Name") as string,
							update = update == null ? (uint?)null : Convert.ToUInt32(update),
							productRootKey = $@"{machineKey.Value.Root}\{prodID}",
							highlightsFile = string.IsNullOrEmpty(highlightsFile) ? null : System.IO.Path.Combine(Utils.GetLocalUpdatePath(), highlightsFile)
						});
					}
				}
			}
			return products;
		}
	}
}
