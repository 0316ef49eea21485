/*
 * Keeps per-product update revisions in the current user's registry, picks the highlight items
 * that fall between each product's previous and current revision, and gathers each product's
 * profile list. The Updates constructor runs a fixed sequence: it reads the first-run marker,
 * builds one PerProductUpdateState per service-pack product, selects highlights, and then collects
 * profile data. Highlight selection needs the ProductInfo attached in the first step, and it
 * writes the adjusted revisions back. The static members reach the live instance through
 * AcSeamless.SeamlessObj, keying it by the running product's Root\ProdID. Utils holds shared path,
 * registry, key-splitting and file-comparison helpers.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Exception = System.Exception;

namespace Autodesk.AutoCAD.AcSeamless
{
	internal class Updates
	{
		/// <summary>
		/// Names of values stored under each product's Root\Update\ProdID key; CurrentRevision is
		/// also written under the current profile key.
		/// </summary>
		private const string UPDATES_PREV_REV_KEY = "PreviousRevision";
		private const string UPDATES_CURR_REV_KEY = "CurrentRevision";
		private const string UPDATES_IS_FIRST_UPDATE = "IsFirstUpdate";

		private const string LAST_RUN_TIME = "LastRunTime";
		private const string UPDATES_LAST_UPDATE_DATETIME = "LastUpdate";
		private const string UPDATES_VISITED_TABS = "VisitedTabs";

		/// <summary>
		/// Used both as a registry subkey segment and as a folder name beside the executing
		/// assembly.
		/// </summary>
		internal const string UPDATESFOLDER = "Update";

		/// <summary>
		/// Set by InitPerLanguageRegistry: true once a LastRunTime value exists under the user's
		/// product root key.
		/// </summary>
		private bool userFirstRunDone;

		public List<HighlightItem> HighlightItems { get; set; }
		public bool IsFirstUpdate { get; set; }
		public bool FirstUpdateShown { get; set; }
		public bool UpdatePresent { get; set; }
		/// <summary>
		/// Set by InitPerProductRegistry when the installed revision is newer than the stored one;
		/// the constructor then keeps it only if some highlight item matched.
		/// </summary>
		public bool NewUpdatePresent { get; set; }

		public bool UserFirstRunDone
		{
			get { return userFirstRunDone; }
			set { userFirstRunDone = value; }
		}

		/// <summary>
		/// Reads false and ignores writes when there is no live AcSeamless instance.
		/// </summary>
		public static bool CurrentUserFirstRunDone
		{
			get 
			{
				return AcSeamless.SeamlessObj != null 
					&& AcSeamless.SeamlessObj.ProductUpdateInfo.UserFirstRunDone;
			}
			set
			{
				if(AcSeamless.SeamlessObj != null)
				{
					AcSeamless.SeamlessObj.ProductUpdateInfo.UserFirstRunDone = value;
				}
			}
		}

		/// <summary>
		/// Looks up the state under Root\ProdID of the running product, e.g.
		/// "Software\Vendor\R1\PROD-2:409" gives "Software\Vendor\R1\PROD-2". The state is a
		/// struct, so a value read here is a copy and edits must be assigned back. The setter only
		/// replaces an existing entry; a null value or an unknown key is ignored.
		/// </summary>
		public static PerProductUpdateState? CurrentProductUpdateState
		{ 
			get 
			{
				if(AcSeamless.SeamlessObj != null)
				{
					var productKey = Utils.SplitProductRegistryKey(null);
					if (productKey != null)
					{
						string key = $@"{productKey.Value.Root}\{productKey.Value.ProdID}";
						if (AcSeamless.SeamlessObj.ProductUpdateInfo.ProductUpdateStates.TryGetValue(key, out var updateState))
						{
							return updateState;
						}
					}

				}
				return null;
			} 
			set
			{
				if (AcSeamless.SeamlessObj != null && value != null)
				{
					var productKey = Utils.SplitProductRegistryKey(null);
					if (productKey != null)
					{
						string key = $@"{productKey.Value.Root}\{productKey.Value.ProdID}";
						var states = AcSeamless.SeamlessObj.ProductUpdateInfo.ProductUpdateStates;
						if (states.ContainsKey(key))
							states[key] = value.Value;
					}
				}
			} 
		}
		/// <summary>
		/// Uses the short product name, the text before the first hyphen in ProdID, plus the
		/// literal suffix "-1001", so it can find a different entry from CurrentProductUpdateState.
		/// </summary>
		public static PerProductUpdateState? BaseProductUpdateState
		{
			get
			{
				if (AcSeamless.SeamlessObj != null)
				{
					var productKey = Utils.SplitProductRegistryKey(null);
					if (productKey != null)
					{
						string key = $@"{productKey.Value.Root}\{productKey.Value.ProdShortName}-{"1001"}";
						if (AcSeamless.SeamlessObj.ProductUpdateInfo.ProductUpdateStates.TryGetValue(key, out var updateState))
						{
							return updateState;
						}
					}
				}
				return null;
			}
		}

		public static string CurrentProductUpdateRegistryKey
		{
			get
			{
				try
				{
					// If there is no current state, .Value throws InvalidOperationException; a
					// null ProdInfo throws NullReferenceException. Both are caught below and
					// turned into null.
					var key = CurrentProductUpdateState.Value.ProdInfo.productRootKey;
					return GetProductUpdateHKCU(key);
				}
				catch{ }
				return null;
			}
		}

		public static string ProductRootKey
		{
			get
			{
				var productKey = Utils.SplitProductRegistryKey(null);
				return productKey != null ? $@"{productKey.Value.Root}\{productKey.Value.ProdID}" : null;
			}
		}

		/// <summary>
		/// Stops at the first failing step and returns false. The badge serialization runs before
		/// the current state is read, so the bytes written are whatever VisitedTabs holds after
		/// that call.
		/// </summary>
		public static bool CommitSerialization()
		{
			if (!BadgeAnimationsManager.SerializeVisitedTabs())
				return false;

			if (CurrentProductUpdateState == null)
				return false;

			var visitedTabs = CurrentProductUpdateState.Value.VisitedTabs;

			if (ProductRootKey == null)
				return false;

			// Resolves to Root\Update\ProdID, the same key InitPerProductRegistry reads
			// VisitedTabs from.
			var path = GetProductUpdateHKCU(ProductRootKey);
			if (path == null)
				return false;
			using (var key = Utils.OpenRegistry(path, true))
			{
				if (key == null)
					return false;

				key.SetValue(UPDATES_VISITED_TABS, visitedTabs, Microsoft.Win32.RegistryValueKind.Binary);
			}
			return true;
		}

		/// <summary>
		/// Keyed by ProductInfo.productRootKey. Entries are added only by InitPerProductRegistry,
		/// and the first state added for a key is kept.
		/// </summary>
		public Dictionary<string, PerProductUpdateState> ProductUpdateStates { get; set; } = new Dictionary<string, PerProductUpdateState>();
		/// <summary>
		/// A value type: each read from ProductUpdateStates is a copy, so the constructor and
		/// InitProfileInfo write the modified copy back by key.
		/// </summary>
		public struct PerProductUpdateState
		{
			public bool UpdateRegistry { get; set; }
			public bool IsFirstHighlight { get; set; }
			public uint? UpdatesPrevRevValue { get; set; }
			public uint? UpdatesCurrRevValue { get; set; }
			public ProductInfo ProdInfo { get; set; }
			public List<ProfileData> ProfileInfo { get; set; }
			public byte[] VisitedTabs { get; set; }
			public DateTime? LastUpdate { get; set; }

			public override bool Equals(object obj)
			{
				// Only the product root key takes part, so two states with different revisions
				// compare equal; two null ProdInfo values also compare equal.
				return obj is PerProductUpdateState && ProdInfo?.productRootKey == (((PerProductUpdateState)obj).ProdInfo?.productRootKey);
			}

			public override int GetHashCode()
			{
				return ProdInfo.productRootKey.GetHashCode();
			}
		}

		/// <summary>
		/// One entry per profile under a product's language subkey; LanguageCode comes from the hex
		/// part of the subkey name.
		/// </summary>
		public struct ProfileData
		{
			public int LanguageCode { get; set; }
			public string Name { get; set; }
			public string MenuFile { get; set; }
			public bool? IsAutoCADProfile { get; set; }
		}

		public Updates()
		{
			InitPerLanguageRegistry();

			ServicePackInfo servicePackInfo = new ServicePackInfo();

			List<ProductInfo> productInfo = servicePackInfo.getProductInfo();

			foreach (var info in productInfo)
			{
				Logger.Log(0, $@"[Registry] ServicePack Name: ""{info.name}"" Update Version: {info.update}");
				// Products without an update revision or a root key get no state at all.
				if(info.update != null && !string.IsNullOrEmpty(info.productRootKey))
				{
					InitPerProductRegistry(info.productRootKey, (uint)info.update);
					var key = info.productRootKey;
					// InitPerProductRegistry adds nothing when the update path cannot be built,
					// hence the ContainsKey check before attaching ProductInfo.
					if (!string.IsNullOrEmpty(key) && ProductUpdateStates.ContainsKey(key))
					{
						PerProductUpdateState productData = ProductUpdateStates[key];
						productData.ProdInfo = info;
						ProductUpdateStates[key] = productData;
						Logger.Log(1, $@"Previous Version:{productData.UpdatesPrevRevValue} Current Version:{productData.UpdatesCurrRevValue}");
					}
				}
			}

			// Must follow the loop, because states without ProdInfo or a highlights file are
			// skipped.
			InitHighlightsList();

			// After this line NewUpdatePresent stays true only if the installed revision rose and
			// at least one highlight item was selected.
			NewUpdatePresent = UpdatePresent && NewUpdatePresent;

			// The && binds first: the flag is set when an earlier update is still in view, or when
			// this is a first update that has matching items.
			RibbonUtilContent.NewHighlightsAvaliable = FirstUpdateShown || IsFirstUpdate && UpdatePresent;

			InitProfileInfo();
		}

		private void InitHighlightsList()
		{
			Logger.Log(1, "Initializing Highlights...");

			HighlightItems = new List<HighlightItem>();
			foreach (var productKeyAndData in ProductUpdateStates)
			{
				var data = productKeyAndData.Value;
				if (data.ProdInfo == null || string.IsNullOrWhiteSpace(data.ProdInfo.highlightsFile))
					continue;

				Logger.Log(2, $@"{data.ProdInfo.name} PrevVer{data.UpdatesPrevRevValue} CurrVer{data.UpdatesCurrRevValue}");

				bool updatePresent = false;

				// Items with a version in (prev, curr] are taken. For example, prev 2 and curr 4
				// select versions 3 and 4 and skip 2 and 5. If either revision is null, the lifted
				// comparisons are false and nothing is taken.
				uint? prevUpdate = data.UpdatesPrevRevValue;
				uint? currUpdate = data.UpdatesCurrRevValue;
				try
				{
					HighlightList list = HighlightList.LoadXML(data.ProdInfo.highlightsFile);
					if(list != null)
					{
						foreach (var item in list.Items)
						{
							if (item.UpdateVersion > prevUpdate && item.UpdateVersion <= currUpdate)
							{
								if (!updatePresent)
									UpdatePresent = true;
								updatePresent = true;
								HighlightItems.Add(item);

								Logger.Log(3, $@"Adding HighlightItem - ID {item.Id} | {item.ElementID} | {item.HelpID} - Version {item.UpdateVersion}");
							}
							else
							{
								Logger.Log(3, $@"Skipping HighlightItem - ID {item.Id} | {item.ElementID} | {item.HelpID} - Version {item.UpdateVersion}");
							}
						}
					}
				}
				catch (Exception ex)
				{
					Logger.LogAndAssert(1, $"HighlightFeaturedUpdates exception: {ex.ToString()}");
				}

				// data is a local copy, so the adjustments below reach the registry but not
				// ProductUpdateStates.
				if (data.UpdateRegistry)
				{
					var path = GetProductUpdateHKCU(data.ProdInfo.productRootKey);
					if (path == null)
						return;
					using (var key = Utils.OpenRegistry(path, true))
					{
						if (key == null)
							return;

						// A first highlight with nothing to show collapses the range. For example,
						// prev 0 and curr 5 with no items are stored as prev 5 and curr 5, so the
						// next run sees no pending update.
						if (data.IsFirstHighlight && !updatePresent)
						{
							data.UpdatesPrevRevValue = data.UpdatesCurrRevValue;
							data.IsFirstHighlight = false;
						}

						key.SetValue(UPDATES_PREV_REV_KEY, data.UpdatesPrevRevValue);
						key.SetValue(UPDATES_CURR_REV_KEY, data.UpdatesCurrRevValue);
						key.SetValue(UPDATES_IS_FIRST_UPDATE, data.IsFirstHighlight);
					}

					// The current revision is also kept per profile, and InitPerProductRegistry
					// prefers it over the product key's value. If there is no current profile,
					// OpenRegistry gets a null path, returns null, and this write is skipped.
					using (var key = Utils.OpenRegistry(GetCurrentProfileKey(), true))
					{
						if (key == null)
							continue;

						key.SetValue(UPDATES_CURR_REV_KEY, data.UpdatesCurrRevValue);
					}
				}
			}
		}

		/// <summary>
		/// Compares the stored revisions for one product with the installed revision currUpdateRev.
		/// From that it sets the highlight range, the first-highlight flag, and whether the
		/// registry needs rewriting.
		/// </summary>
		private void InitPerProductRegistry(string rootKeyStr, uint currUpdateRev)
		{
			var path = GetProductUpdateHKCU(rootKeyStr);
			if (path == null)
				return;
			PerProductUpdateState updateState = new PerProductUpdateState();

			// Opened read-only; a missing key is treated as a fresh user with both revisions at 0
			// and IsFirstHighlight true.
			using (var key = Utils.OpenRegistry(path, false))
			{
				if (key != null)
				{
					using (var profileKey = Utils.OpenRegistry(GetCurrentProfileKey(), false))
					{
						var prev = key.GetValue(UPDATES_PREV_REV_KEY);
						var curr = key.GetValue(UPDATES_CURR_REV_KEY);
						var currprofile = profileKey?.GetValue(UPDATES_CURR_REV_KEY);
						var isFirstUpdate = key.GetValue(UPDATES_IS_FIRST_UPDATE);
						var lastUpdate = key.GetValue(UPDATES_LAST_UPDATE_DATETIME);
						var visitedTabs = key.GetValue(UPDATES_VISITED_TABS);
						try
						{
							if(prev != null)
								updateState.UpdatesPrevRevValue = Convert.ToUInt32(prev);
							if(curr != null)
								updateState.UpdatesCurrRevValue = Convert.ToUInt32(currprofile ?? curr);
							updateState.IsFirstHighlight = isFirstUpdate != null ? Convert.ToBoolean(isFirstUpdate) : false;
							if (lastUpdate != null)
								updateState.LastUpdate = DateTime.Parse(lastUpdate as string);
							if (visitedTabs != null)
								updateState.VisitedTabs = (byte[])visitedTabs;
						}
						catch (Exception ex) when(ex is FormatException || ex is OverflowException)
						{
							updateState.IsFirstHighlight = false;
						}
					}
				}
				else
				{
					updateState.IsFirstHighlight = true;
					updateState.UpdatesPrevRevValue = 0;
					updateState.UpdatesCurrRevValue = 0;
					updateState.LastUpdate = default(DateTime);
					updateState.VisitedTabs = null;
				}

			}
			// This instance flag is overwritten for each product, so the last product processed
			// decides it unless a branch below sets it true.
			IsFirstUpdate = updateState.IsFirstHighlight;

			// With no stored revisions, both adopt the installed one, so the range is empty and
			// nothing is highlighted. For example, none stored and installed 3 gives prev 3 and
			// curr 3.
			if(updateState.UpdatesPrevRevValue == null || updateState.UpdatesCurrRevValue == null)
			{
				updateState.UpdatesPrevRevValue = currUpdateRev;
				updateState.UpdatesCurrRevValue = currUpdateRev;
				updateState.IsFirstHighlight = false;
				updateState.UpdateRegistry = true;
			}
			else if(updateState.UpdatesCurrRevValue < currUpdateRev)
			{
				if (updateState.UpdatesCurrRevValue == updateState.UpdatesPrevRevValue)
				{
					updateState.IsFirstHighlight = true;
					IsFirstUpdate = true;
				}
				else
				{
					FirstUpdateShown = true;
					updateState.IsFirstHighlight = false;
				}
				updateState.UpdatesPrevRevValue = updateState.UpdatesCurrRevValue;
				updateState.UpdatesCurrRevValue = currUpdateRev;
				updateState.UpdateRegistry = true;
				NewUpdatePresent = true;
				if (NewUpdatePresent)
				{
					using (var regHKCUCurrent = Utils.OpenRegistry(path, true))
					{
						if (regHKCUCurrent != null)
						{
							updateState.LastUpdate = DateTime.Now;
							// The time is stored as text with ToString() and read back later with
							// DateTime.Parse.
							regHKCUCurrent.SetValue(UPDATES_LAST_UPDATE_DATETIME, updateState.LastUpdate.Value.ToString());
						}
					}
				}
			}
			else if(updateState.UpdatesCurrRevValue > currUpdateRev)
			{
				updateState.UpdatesPrevRevValue = updateState.UpdatesCurrRevValue;
				updateState.UpdatesCurrRevValue = currUpdateRev;
				updateState.UpdateRegistry = true;
				updateState.IsFirstHighlight = false;
			}
			else
			{
				// The revision is unchanged: a range left open by an earlier run counts as an
				// update already shown, and the registry is left as it is.
				if (!IsFirstUpdate
					&& (updateState.UpdatesCurrRevValue > updateState.UpdatesPrevRevValue))
				{
					FirstUpdateShown = true;
				}
				updateState.UpdateRegistry = false;
				updateState.IsFirstHighlight = false;
			}

			string productKey = rootKeyStr;

			// TryGetValue-style guard: a second product with the same root key keeps the first
			// state.
			if (productKey != null)
			{
				if (!ProductUpdateStates.ContainsKey(productKey))
					ProductUpdateStates.Add(productKey, updateState);
			}

		}

		private void InitPerLanguageRegistry()
		{
			try
			{
				// Any exception, including a missing host, is swallowed and leaves
				// userFirstRunDone false.
				var rootKeyString = HostApplicationServices.Current.UserRegistryProductRootKey;
				if (!string.IsNullOrEmpty(rootKeyString))
				{
					using (var key = Utils.OpenRegistry(rootKeyString, false))
					{
						if (key != null)
						{
							var oldValue = key.GetValue(LAST_RUN_TIME);
							userFirstRunDone = (oldValue != null);
						}
					}
				}
			}
			catch (Exception)
			{ }
		}

		private void InitProfileInfo()
		{
			Logger.Log(0, "[Profile] Initializing...");

			// Matches subkey names like "PROD-2:409"; the part after the colon is read as hex, so
			// 409 becomes LanguageCode 1033.
			var regex = new Regex(@"(?<ProdID>[\w\-]+):(?<Lang>[A-Fa-f0-9]+)", RegexOptions.None);
			// Iterates over a snapshot of the keys, so the write-back by key at the end of each
			// pass does not disturb the enumeration.
			foreach (var productUpdateKey in ProductUpdateStates.Keys.ToList())
			{
				var key = Utils.SplitProductRegistryKey(productUpdateKey);
				if (key == null)
					continue;

				// Any failure, such as a missing Root key or a non-integer IsPureAcadProfile,
				// skips the write-back, so that product keeps whatever ProfileInfo it had.
				try
				{
					var updateState = ProductUpdateStates[productUpdateKey];
					updateState.ProfileInfo = new List<ProfileData>();

					using (var subKey = Utils.OpenRegistry(key.Value.Root, false))
					{
						foreach (string productSubKey in subKey.GetSubKeyNames())
						{
							var match = regex.Match(productSubKey);
							if (match.Success)
							{
								// Only language subkeys of this product are scanned, and each
								// profile under them adds one ProfileData.
								if (productSubKey.StartsWith(key.Value.ProdID))
								{
									using (var product = subKey.OpenSubKey(productSubKey))
									{
										if (product == null)
											continue;

										using (var profilesKey = product.OpenSubKey("Profiles"))
										{
											if (profilesKey == null)
												continue;

											foreach (string profileName in profilesKey.GetSubKeyNames())
											{
												bool? IsAutoCADProfile = default(bool?);
												using (var profileNameSubkey = profilesKey.OpenSubKey(profileName))
												{
													var IsAcadProfile = profileNameSubkey.GetValue("IsPureAcadProfile");
													// IsAutoCADProfile stays null when the value is
													// absent; any positive integer counts as true.
													if (IsAcadProfile != null)
														IsAutoCADProfile = ((int)IsAcadProfile > 0);
												}

												using (var generalConfigKey = profilesKey.OpenSubKey(profileName + @"\General Configuration"))
												{
													// Profiles without a General Configuration subkey
													// are left out.
													if (generalConfigKey == null)
														continue;

													var menuFile = (string)generalConfigKey.GetValue("MenuFile");

													updateState.ProfileInfo.Add(new ProfileData
													{
														LanguageCode = int.Parse(match.Groups["Lang"].Value, System.Globalization.NumberStyles.HexNumber),
														MenuFile = menuFile,
														Name = profileName,
														IsAutoCADProfile = IsAutoCADProfile
													});

													Logger.Log(1, $@"Profile {profileName}, MenuFile {menuFile}, IsAutoCADProfile {IsAutoCADProfile}");
												}
											}
										}
									}
								}
							}
						}
					}

					ProductUpdateStates[productUpdateKey] = updateState;
				}
				catch (Exception)
				{ }
			}
		}

		/// <summary>
		/// Builds Root\Update\ProdID; for example "Software\Vendor\R1\PROD-2:409" becomes
		/// "Software\Vendor\R1\Update\PROD-2". Returns null if either the given key or the host's
		/// own key cannot be split.
		/// </summary>
		private static string GetProductUpdateHKCU(string registryRootKey)
		{
			var productRootKey = Utils.SplitProductRegistryKey(registryRootKey);
			var acadProductRootKey = Utils.SplitProductRegistryKey(null);
			if (productRootKey != null && acadProductRootKey != null)
				return $@"{productRootKey.Value.Root}\{UPDATESFOLDER}\{productRootKey.Value.ProdID}";
			return null;
		}

		/// <summary>
		/// The Profiles key's default value names the current profile; the result is the full path
		/// to that profile, or null.
		/// </summary>
		private static string GetCurrentProfileKey()
		{
			string path = $@"{HostApplicationServices.Current.UserRegistryProductRootKey}\Profiles";
			using (var profileKey = Utils.OpenRegistry(path, false))
			{
				if (profileKey == null)
					return null;

				object value = profileKey.GetValue("");
				return value == null ? null : $@"{path}\{value}";
			}
		}
		/// <summary>
		/// Builds the layout Root\ProdID\Update from the host's key, and returns null on any
		/// failure.
		/// </summary>
		private static string GetBaseProductHKCU()
		{
			try
			{
				var productRootKey = Utils.SplitProductRegistryKey(null);
				if (productRootKey != null)
					return $@"{productRootKey.Value.Root}\{productRootKey.Value.ProdID}\{UPDATESFOLDER}";

			}
			catch (Exception)
			{
			}
			return null;
		}

	}

	/// <summary>
	/// Stateless helpers for folders, CUIX lookup, stream comparison and current-user registry
	/// access shared by the update code.
	/// </summary>
	internal static class Utils
	{
		public static string GetUserDataCacheFolder()
		{
			string userDataCache = null;
			var current = HostApplicationServices.Current;
			// Stays null when no host application services are available.
			if (current != null)
				userDataCache = CustomMigrator.MigUtil.GetUserDataCacheFolder(current.MachineRegistryProductRootKey);
			return userDataCache;
		}
		public static string GetLanguageFolder()
		{ 
			return CustomMigrator.MigUtil.GetProductLanguageFolder();
		}
		public static string GetUserSupportFolder()
		{
			string userSupportFolder = null;
			var current = HostApplicationServices.Current;
			if (current != null)
				userSupportFolder = System.IO.Path.Combine(current.RoamableRootFolder, "Support");
			return userSupportFolder;
		}
		public static string GetApplicationFolder()
		{
			return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
		}

		public static string GetCurrentProfileCUIXPath()
		{
			string productKey = HostApplicationServices.Current.UserRegistryProductRootKey;
			// The CPROFILE system variable names the active profile. A MenuFile without an
			// extension gets ".cuix", and the path is returned only if the file exists.
			string profileKeyName = Application.GetSystemVariable("CPROFILE") as string;

			string profileRegKeyPath = $@"{productKey}\Profiles\{profileKeyName}\General Configuration";
			var profileKey = Registry.CurrentUser.OpenSubKey(profileRegKeyPath);
			if (profileKey != null)
			{
				string menuFile = profileKey.GetValue("MenuFile") as string;
				if (String.IsNullOrEmpty(System.IO.Path.GetExtension(menuFile)))
				{
					menuFile = $@"{menuFile}.cuix";
				}

				if (System.IO.File.Exists(menuFile))
					return menuFile;
				else
					Logger.Log(1, $@"[Seamless] {menuFile} does not exist.");

			}
			else
				Logger.Log(1, $@"[Seamless] {profileRegKeyPath} does not exist.");

			return null;
		}


		public static string GetLocalUpdatePath()
		{
			// Yields <assembly folder>\Update\<language folder>\Support.
			return System.IO.Path.Combine(GetGlobalUpdatePath(), GetLanguageFolder(), "Support");
		}

		public static string GetGlobalUpdatePath()
		{
			return System.IO.Path.Combine(GetApplicationFolder(), Updates.UPDATESFOLDER);
		}

		/// <summary>
		/// Tries in order: filePath as given, filePath under the local update path, then
		/// defaultFileName plus ".cuix" under that path. Returns null if none exist or there is no
		/// host.
		/// </summary>
		public static string GetMainUpdateCUIXPath(string filePath, string defaultFileName)
		{
			var current = HostApplicationServices.Current;
			if (current != null)
			{
				if (!string.IsNullOrEmpty(filePath))
				{
					if (System.IO.File.Exists(filePath))
						return filePath;

					var path2 = System.IO.Path.Combine(GetLocalUpdatePath(), filePath);
					if (System.IO.File.Exists(path2))
						return path2;
					else
						Logger.Log(1, $@"[Seamless] {filePath} does not exist.");
				}

				var fileName = $@"{defaultFileName}.cuix";
				var path = System.IO.Path.Combine(GetLocalUpdatePath(), fileName);
				if (System.IO.File.Exists(path))
					return path;
				else
					Logger.Log(1, $@"[Seamless] {path} does not exist.");
			}
			return null;
		}

		public static string GetRootUpdateCUIXPath()
		{
			string productName = GetRootProductName();
			if (!string.IsNullOrEmpty(productName))
			{
				var fileName = $@"{productName}.cuix";
				var path = System.IO.Path.Combine(GetLocalUpdatePath(), fileName);
				if (!System.IO.File.Exists(path))
					Logger.Log(1, $@"[Seamless] {path} does not exist.");
				// Unlike GetMainUpdateCUIXPath, the path is returned even when the file is
				// missing; that case is only logged.
				return path;
			}
			return null;
		}

		/// <summary>
		/// Lengths are compared up front only when both streams can seek. Data is then compared in
		/// 8-byte blocks until either read returns fewer than 8 bytes. For example, two 20-byte
		/// streams are compared as 8, 8 and 4 bytes, and the loop ends after the third block.
		/// </summary>
		public static bool IsStreamIdentical(System.IO.Stream fs1, System.IO.Stream fs2)
		{
			if (fs1 == null || fs2 == null
				|| (fs1.CanSeek && fs2.CanSeek && fs1.Length != fs2.Length))
				return false;

			byte[] fs1Bytes = new byte[8];
			byte[] fs2Bytes = new byte[8];
			bool success = true;
			do
			{
				int c = fs1.Read(fs1Bytes, 0, 8);
				int d = fs2.Read(fs2Bytes, 0, 8);

				var a = BitConverter.ToInt64(fs1Bytes, 0);
				var b = BitConverter.ToInt64(fs2Bytes, 0);
				if (a != b)
					return false;

				success = (c == 8 && d == 8);
			} while (success);

			return true;
		}

		public static bool IsFileIdentical(string path1, string path2)
		{
			var fi1 = new System.IO.FileInfo(path1);
			var fi2 = new System.IO.FileInfo(path2);

			// OpenRead throws if either file is missing or locked; the exception is not caught
			// here.
			using (var fs1 = fi1.OpenRead())
			using (var fs2 = fi2.OpenRead())
				return IsStreamIdentical(fs1, fs2);
		}

		public static void InitCUIForTest()
		{
			// Test setup: installs CUI host services and asks the UID table for non-random IDs.
			Autodesk.AutoCAD.Customization.CustomizationSection.HostServices = new CUIHostServices();
			Autodesk.AutoCAD.Customization.UIDTable.GenerateNonRandomIDs = true;
		}

		public static bool CheckCUIXForUserUpdate(string fileName)
		{
			var mainUpdateCUIX = new Autodesk.AutoCAD.Customization.CustomizationSection(fileName);
			if (mainUpdateCUIX != null)
			{
				// An element counts as user-updated when it carries a Revision whose UserVersion
				// is above zero.
				bool predicate(Autodesk.AutoCAD.Customization.CustomizationElement x) 
				{ 
					return x.Revision != null 
						&& x.Revision.UserVersion > 0;
				}
				var userUpdatedElements = RibbonHelper.RecurseCUIElements(mainUpdateCUIX, predicate, true);
				if (userUpdatedElements.Count > 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Defaults to HKEY_CURRENT_USER and uses HKEY_LOCAL_MACHINE when isHKLM is set. With
		/// forWrite, a missing key is created; read-only access returns null. An empty path gives
		/// null, and the caller disposes the key.
		/// </summary>
		public static Autodesk.AutoCAD.Runtime.RegistryKey OpenRegistry(string keyPath, bool forWrite, bool isHKLM = false)
		{
			if (string.IsNullOrEmpty(keyPath))
				return null;

			Autodesk.AutoCAD.Runtime.RegistryKey key = null;
			if (!isHKLM)
			{
				key = Autodesk.AutoCAD.Runtime.Registry.CurrentUser.OpenSubKey(keyPath, forWrite);
				if (key == null && forWrite)
				{
					key = Autodesk.AutoCAD.Runtime.Registry.CurrentUser.CreateSubKey(keyPath);
				}
			}
			else
			{
				key = Autodesk.AutoCAD.Runtime.Registry.LocalMachine.OpenSubKey(keyPath, forWrite);
				if (key == null && forWrite)
				{
					key = Autodesk.AutoCAD.Runtime.Registry.LocalMachine.CreateSubKey(keyPath);
				}
			}
			return key;
		}

		public struct RegistryKeyParts
		{
			public string Root { get; set; }
			public string ProdID { get; set; }
			public string ProdShortName { get; set; }
			public string Lang { get; set; }
		}

		public static RegistryKeyParts? SplitProductRegistryKey(string key)
		{
			var hostAppKey = string.IsNullOrEmpty(key) ? HostApplicationServices.Current.UserRegistryProductRootKey : key;
			if (!string.IsNullOrEmpty(hostAppKey))
			{
				// The match runs right to left: the optional ":digits" tail is consumed first,
				// then ProdID up to the last backslash, and Root takes the rest. For example
				// "Software\Vendor\R1\PROD-2:409" gives Root "Software\Vendor\R1", ProdID
				// "PROD-2", short name "PROD" and Lang "409".
				var regex = new Regex(@"(?<Root>.+)\\(?<ProdID>[\w\-]+)(:(?<Lang>\d+))*", RegexOptions.RightToLeft);
				var match = regex.Match(hostAppKey);
				if (match.Success)
				{
					return new RegistryKeyParts()
					{
						Root = match.Groups["Root"].Value,
						ProdID = match.Groups["ProdID"].Value,
						ProdShortName = match.Groups["ProdID"].Value.Split('-')[0],
						Lang = match.Groups["Lang"].Value
					};
				}
			}
			return null;
		}

		public static string GetRootProductName()
		{
			var productKey = SplitProductRegistryKey(null);
			if (productKey != null && productKey.HasValue)
			{
				// The lower-cased short name, e.g. "prod" for ProdID "PROD-2"; it is also the
				// default CUIX file name in GetRootUpdateCUIXPath.
				var lowerProductName = productKey.Value.ProdShortName.ToLower();
				return lowerProductName;
			}
			return null;
		}

		public static System.Globalization.CultureInfo GetCurrentLocale()
		{
			// Built from the product's LCID with user overrides allowed.
			var cultureInfo = new System.Globalization.CultureInfo(SystemObjects.DynamicLinker.ProductLcid, true);
			return cultureInfo;
		}


		public static bool IsVanillaAutoCAD()
		{
			// True when the host's product name, lower-cased, equals the root product short name;
			// false when the name is unavailable.
			var prodName = NativeMethods.UserData.GetProductName()?.ToLower();
			return prodName?.Equals(GetRootProductName()) ?? false;
		}
	}
}
