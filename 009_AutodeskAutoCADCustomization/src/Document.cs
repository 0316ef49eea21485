/*
 * Keeps a process-wide registry of open customization files, each wrapped in a Document around a
 * CustomizationSection. The static open methods go through openFile, which normalizes the path
 * with storedFilename into a key and either reuses and reference-counts an existing entry or
 * builds a new one and registers it through AddOpenedDocument. RemoveOpenedDocument drops one
 * reference and unregisters the document at zero. Static slots hold the main, enterprise and two
 * transfer-tab documents, and partial files are also indexed by upper-cased menu group name in a
 * second table. DocumentOpened is raised whenever a document is registered or restored.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public class Document
	{
		private CustomizationSection mCUIFile;
		private string mFilename;
		/// <summary>
		/// Number of opens sharing this instance: AddOpenedDocument raises it to 1, each repeat
		/// openFile of the same key adds one, and RemoveOpenedDocument subtracts one and
		/// unregisters the document at 0.
		/// </summary>
		private int mRefCount;
		private ProjectInfo mProjectInfo;
		/// <summary>
		/// Static slots shared by all callers; CloseAll resets all four, and Close also clears
		/// whichever transfer slot holds the closing document.
		/// </summary>
		private static Document mMainCUIDoc;
		private static Document mEnterpriseCUIDoc;
		private static Document mLeftXferCUIIDoc;
		private static Document mRightXferCUIDoc;
		/// <summary>
		/// Keyed by storedFilename, so paths that differ only in case or extension map to one
		/// entry.
		/// </summary>
		private static Hashtable mDocuments = new Hashtable();
		/// <summary>
		/// Partial documents keyed by menu group name in upper case, which makes group lookups
		/// case-insensitive.
		/// </summary>
		private static Hashtable mPartialGroups = new Hashtable();

		/// <summary>
		/// An unsaved document: mFilename stays null, so IsNewFile is true, Filename is empty and
		/// Save returns false until SaveAs gives it a name.
		/// </summary>
		public Document()
		{
			mCUIFile = new CustomizationSection((string)null, LocalResources.GetString("NewUnamedGroup"));
			ShouldBackup = true;
		}

		public Document(string fname)
		{
			mCUIFile = new CustomizationSection(fname);
			mFilename = fname;
			ShouldBackup = true;
		}

		public Document(string fname, bool readOnly)
		{
			mCUIFile = new CustomizationSection(fname, readOnly, true);
			mFilename = fname;
			ShouldBackup = true;
		}

		public Document(string fname, bool readOnly, bool showMsgBox)
		{
			mCUIFile = new CustomizationSection(fname, readOnly, showMsgBox);
			mFilename = fname;
			ShouldBackup = true;
		}

		/// <summary>
		/// Clears every registry and slot at once regardless of reference counts, first removing
		/// the bitmap registration of each registered document.
		/// </summary>
		public static void CloseAll()
		{
			foreach (Document doc in mDocuments.Values)
			{
				Autodesk.AutoCAD.Internal.Utils.CUIBitmapRemove(doc.Filename);
			}
			mDocuments.Clear();
			mPartialGroups.Clear();
			mRightXferCUIDoc = null;
			mLeftXferCUIIDoc = null;
			mMainCUIDoc = null;
			mEnterpriseCUIDoc = null;
		}

		/// <summary>
		/// Returns null when the user cancels the file dialog.
		/// </summary>
		public static Document OpenFileForXferTab(bool left)
		{
			string filename = openFile();
			if (filename == null)
			{
				return null;
			}
			return OpenFileForXferTab(filename, left);
		}

		public static Document OpenFileForPartial()
		{
			return OpenFileForPartial(openFile(), false);
		}

		/// <summary>
		/// Removes the partial group entry, then drops one reference; unknown file names are
		/// ignored.
		/// </summary>
		public static void RemovePartialFile(string filename)
		{
			string key = storedFilename(filename);
			if (mDocuments.Contains(key))
			{
				Document doc = mDocuments[key] as Document;
				string groupName = doc.CUIFile.MenuGroup.Name.ToUpper();
				mPartialGroups.Remove(groupName);
				RemoveOpenedDocument(doc);
			}
		}

		public static Document GetPartialDocument(string filename)
		{
			string key = storedFilename(filename);
			if (mDocuments.Contains(key))
			{
				return mDocuments[key] as Document;
			}
			return null;
		}

		/// <summary>
		/// Keeps the order of the section's PartialCuiFiles list and skips entries that are not
		/// registered, so the result can be shorter than that list.
		/// </summary>
		public static ArrayList getOrderedPartialCUIs(Document doc)
		{
			ArrayList partialCUIs = new ArrayList(doc.CUIFile.PartialCuiFiles.Count);
			foreach (string partialFile in doc.CUIFile.PartialCuiFiles)
			{
				Document partialDoc = GetPartialDocument(partialFile);
				if (partialDoc != null)
				{
					partialCUIs.Add(partialDoc.CUIFile);
				}
			}
			return partialCUIs;
		}

		public static bool IsPartialDoc(Document doc)
		{
			if (doc == null || doc.CUIFile == null || doc.CUIFile.MenuGroup.Name == null)
			{
				return false;
			}
			string groupName = doc.CUIFile.MenuGroup.Name.ToUpper();
			return mPartialGroups.Contains(groupName);
		}

		/// <summary>
		/// Main and enterprise groups are checked first and match only by exact, case-sensitive
		/// name; partial groups match case-insensitively, so "Custom" finds a partial registered as
		/// CUSTOM.
		/// </summary>
		public static CustomizationSection GetCustTabCUIFileFor(string menuGroup)
		{
			if (mMainCUIDoc != null && menuGroup == mMainCUIDoc.CUIFile.MenuGroup.Name)
			{
				return mMainCUIDoc.CUIFile;
			}
			if (mEnterpriseCUIDoc != null && menuGroup == mEnterpriseCUIDoc.CUIFile.MenuGroup.Name)
			{
				return mEnterpriseCUIDoc.CUIFile;
			}
			string groupName = menuGroup.ToUpper();
			if (mPartialGroups.Contains(groupName))
			{
				return (mPartialGroups[groupName] as Document).CUIFile;
			}
			return null;
		}

		/// <summary>
		/// Opened once and cached; later calls return the same instance without touching its
		/// reference count.
		/// </summary>
		public static Document OpenMainCUIFile()
		{
			if (mMainCUIDoc != null)
			{
				return mMainCUIDoc;
			}
			mMainCUIDoc = openFile(MainForm.MainCUIPath);
			return mMainCUIDoc;
		}

		public static Document OpenEnterpriseCUIFile()
		{
			if (mEnterpriseCUIDoc != null)
			{
				return mEnterpriseCUIDoc;
			}
			string mainPath = MainForm.MainCUIPath.Trim().ToLower();
			string enterprisePath = MainForm.EnterpriseCUIPath.Trim().ToLower();
			// When the enterprise path equals the main path, ignoring case and surrounding spaces,
			// the slot is returned while still null, so no enterprise document is opened.
			if (enterprisePath != string.Empty && mainPath == enterprisePath)
			{
				return mEnterpriseCUIDoc;
			}
			mEnterpriseCUIDoc = openFile(MainForm.EnterpriseCUIPath, true);
			// A menu group name shared with the main file is only reported; the enterprise
			// document stays loaded.
			if (EnterpriseCUIFile != null && MainCuiFile != null && EnterpriseCUIFile.MenuGroup.Name == MainCuiFile.MenuGroup.Name)
			{
				ShowAlert(LocalResources.GetString("MSG_MainEnterpriseGroupNameError"));
			}
			return mEnterpriseCUIDoc;
		}

		private static string openFile()
		{
			string filter = LocalResources.GetString("FileDialog_FilterString");
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = filter;
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return null;
			}
			return dialog.FileName;
		}

		/// <summary>
		/// Returns null after an alert when the file is the main file, cannot be opened, shares its
		/// menu group with the main file, or repeats a group already registered as a partial.
		/// </summary>
		public static Document OpenFileForPartial(string filename, bool readOnly)
		{
			string key = storedFilename(filename);
			if (mMainCUIDoc != null && key == mMainCUIDoc.Filename)
			{
				ShowAlert(LocalResources.GetString("MSG_MainAsPartial"));
				return null;
			}
			Document doc = openFile(filename, readOnly);
			if (doc == null)
			{
				return null;
			}
			string groupName = doc.CUIFile.MenuGroup.Name;
			if (mMainCUIDoc != null && mMainCUIDoc.CUIFile.MenuGroup.Name == groupName)
			{
				ShowAlert(LocalResources.GetString("MSG_SameMenuGroupAsMain"));
				return null;
			}
			// This check upper-cases the group name like the other lookups, so case doesn't matter.
			if (mPartialGroups.Contains(groupName.ToUpper()))
			{
				ShowAlert(LocalResources.GetString("MSG_MultipleMenuGroupError"));
				return null;
			}
			// When the section reports a file name that differs, ignoring case, from the one it
			// was read from, the document is saved at once.
			if (doc.CUIFile != null && !Util.IsEqualNoCase(doc.CUIFile.CUIFileName, doc.CUIFile.CUIOriginalFileName))
			{
				doc.Save();
			}
			mPartialGroups.Add(groupName.ToUpper(), doc);
			return doc;
		}

		/// <summary>
		/// One file may not be open on both transfer sides, but reopening it on the same side is
		/// allowed. Opening the main CUI path here also fills the main slot when it is empty.
		/// </summary>
		public static Document OpenFileForXferTab(string filename, bool left)
		{
			string key = storedFilename(filename);
			if (left && mRightXferCUIDoc != null && mRightXferCUIDoc.Filename == key
				|| !left && mLeftXferCUIIDoc != null && mLeftXferCUIIDoc.Filename == key)
			{
				ShowAlert(string.Format(LocalResources.GetString("MSG_FileMultipleOpenError"), key));
				return null;
			}
			Document doc = openFile(filename);
			if (doc == null)
			{
				return null;
			}
			if (left)
			{
				mLeftXferCUIIDoc = doc;
			}
			else
			{
				mRightXferCUIDoc = doc;
			}
			if (storedFilename(MainForm.MainCUIPath) == key && mMainCUIDoc == null)
			{
				mMainCUIDoc = doc;
			}
			return doc;
		}

		private static Document openFile(string filename)
		{
			return openFile(filename, false);
		}

		/// <summary>
		/// Returns null for a null or empty name; open failures become alerts instead of
		/// exceptions, with the exception's own message for FileSaveException.
		/// </summary>
		private static Document openFile(string filename, bool readOnly)
		{
			if (filename == null || filename == string.Empty)
			{
				return null;
			}
			try
			{
				string key = storedFilename(filename);
				// An already registered file is shared: the same instance comes back with one more
				// reference, and readOnly is ignored for it.
				if (mDocuments.Contains(key))
				{
					Document openedDoc = mDocuments[key] as Document;
					openedDoc.mRefCount++;
					return openedDoc;
				}
				// Filename is set to the normalized key before registration, because
				// AddOpenedDocument and later lookups depend on it.
				Document doc = new Document(filename, readOnly) { Filename = key };
				AddOpenedDocument(doc);
				return doc;
			}
			catch (FileSaveException ex)
			{
				ShowAlert(ex.Message);
			}
			catch (Exception)
			{
				ShowAlert(string.Format(LocalResources.GetString("DLG_UnableToOpenCUI_Msg"), filename));
			}
			return null;
		}

		/// <summary>
		/// A backup is requested only until the first successful save of this instance; after that
		/// ShouldBackup stays false.
		/// </summary>
		public bool Save()
		{
			try
			{
				if (mFilename == null)
				{
					return false;
				}
				mCUIFile.Save(ShouldBackup);
				ShouldBackup = false;
				return true;
			}
			catch (FileSaveException ex)
			{
				ShowAlert(ex.Message);
			}
			return false;
		}

		private static void ShowAlert(string message)
		{
			MainForm.ShowAlert(message);
		}

		/// <summary>
		/// Fails with a warning when another registered document already uses the target key;
		/// saving under the current name is allowed. On success the document is re-registered under
		/// the new key, which raises DocumentOpened again.
		/// </summary>
		public bool SaveAs(string filename)
		{
			string key = storedFilename(filename);
			if (key != Filename && mDocuments.Contains(key))
			{
				MessageBox.Show(Form.ActiveForm, LocalResources.GetString("MSG_Save_Conflict"), LocalResources.GetString("MSG_Save_Conflict_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			mCUIFile.SaveAs(filename);
			// A new document has an empty Filename and is not registered, so there is nothing to
			// remove.
			if (Filename != string.Empty)
			{
				RemoveOpenedDocument(this);
			}
			mFilename = key;
			AddOpenedDocument(this);
			return true;
		}

		/// <summary>
		/// Frees the transfer slot it occupies and drops one reference; the main and enterprise
		/// slots are left as they are.
		/// </summary>
		public void Close()
		{
			if (this == mLeftXferCUIIDoc)
			{
				mLeftXferCUIIDoc = null;
			}
			if (this == mRightXferCUIDoc)
			{
				mRightXferCUIDoc = null;
			}
			RemoveOpenedDocument(this);
		}

		public bool IsModified
		{
			get
			{
				if (mCUIFile.IsModified)
				{
					return true;
				}
				// An original file whose extension is not EXTENSION_OPC, including one with no
				// extension at all, counts as modified so it gets saved.
				string extension = Path.GetExtension(mCUIFile.CUIOriginalFileName);
				if (extension != null && string.Compare(extension, CustomizationSection.EXTENSION_OPC, StringComparison.OrdinalIgnoreCase) != 0)
				{
					return true;
				}
				return false;
			}
		}

		public bool IsNewFile
		{
			get
			{
				return mFilename == null;
			}
		}

		/// <summary>
		/// The getter normalizes on each read and returns an empty string when no name is stored;
		/// the setter stores the value as given.
		/// </summary>
		public string Filename
		{
			get
			{
				return storedFilename(mFilename);
			}
			set
			{
				mFilename = value;
			}
		}

		public CustomizationSection CUIFile
		{
			get
			{
				return mCUIFile;
			}
		}

		public ProjectInfo Project
		{
			get
			{
				return mProjectInfo;
			}
			set
			{
				mProjectInfo = value;
			}
		}

		public static Document MainCuiDoc
		{
			get
			{
				return mMainCUIDoc;
			}
		}

		public static CustomizationSection MainCuiFile
		{
			get
			{
				if (mMainCUIDoc == null)
				{
					return null;
				}
				return mMainCUIDoc.CUIFile;
			}
		}

		public static Document EnterpriseCUIDoc
		{
			get
			{
				return mEnterpriseCUIDoc;
			}
		}

		public static CustomizationSection EnterpriseCUIFile
		{
			get
			{
				if (mEnterpriseCUIDoc == null)
				{
					return null;
				}
				return mEnterpriseCUIDoc.CUIFile;
			}
		}

		public static Document LeftXferCUIDoc
		{
			get
			{
				return mLeftXferCUIIDoc;
			}
		}

		public static Document RightXferCUIDoc
		{
			get
			{
				return mRightXferCUIDoc;
			}
		}

		public static ICollection Documents
		{
			get
			{
				return mDocuments.Values;
			}
		}

		public static ICollection PartialDocuments
		{
			get
			{
				return mPartialGroups.Values;
			}
		}

		internal static void UpdateMenuGroup(object sender, MenuGroupNameChangedEventArgs eventArgs)
		{
			MenuGroup menuGroup = sender as MenuGroup;
			replaceItem(mPartialGroups, eventArgs.OldName.ToUpper(), menuGroup.Name.ToUpper());
			replaceItem(mDocuments, eventArgs.OldName, menuGroup.Name);
		}

		private static void replaceItem(Hashtable ht, string oldGrpName, string newGrpName)
		{
			if (ht.Contains(oldGrpName))
			{
				object item = ht[oldGrpName];
				ht.Remove(oldGrpName);
				ht[newGrpName] = item;
			}
		}

		/// <summary>
		/// Builds the registry key: null gives an empty string, otherwise the lower-cased path with
		/// its extension replaced by EXTENSION_OPC, so Foo.xyz and foo.XYZ give the same key.
		/// </summary>
		private static string storedFilename(string filename)
		{
			if (filename == null)
			{
				return string.Empty;
			}
			return Path.ChangeExtension(filename.ToLower(), CustomizationSection.EXTENSION_OPC);
		}

		public static event EventHandler DocumentOpened;

		private static void fireDocumentOpened(Document doc)
		{
			if (DocumentOpened != null)
			{
				DocumentOpened(doc, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Throws ArgumentNullException for a null document or section; any other failure,
		/// including a null menu group name or a key already present, is rethrown as
		/// ArgumentException wrapping the cause. On success the count rises by one, three menu
		/// group handlers are attached and DocumentOpened is raised.
		/// </summary>
		public static void AddOpenedDocument(Document doc)
		{
			if (doc == null || doc.CUIFile == null)
			{
				throw new ArgumentNullException();
			}
			try
			{
				string groupName = doc.CUIFile.MenuGroup.Name;
				string key = storedFilename(doc.Filename);
				if (groupName == null)
				{
					throw new ArgumentException();
				}
				mDocuments.Add(key, doc);
				Autodesk.AutoCAD.Internal.Utils.CUIBitmapAdd(doc.Filename);
				doc.mRefCount++;
				doc.CUIFile.MenuGroup.ShortcutKeyChanged += new ShortcutKeyChangedEventHandler(MainForm.mainTab.ShortcutsGroup.updateEntry);
				doc.CUIFile.MenuGroup.MenuGroupNameChanged += new MenuGroupNameChangedEventHandler(UpdateMenuGroup);
				doc.CUIFile.MenuGroup.DoubleClickDxfNameChanged += new DoubleClickDxfNameChangedEventHandler(CUIDoubleClickActionsNode.OnDxfNameChange);
				fireDocumentOpened(doc);
			}
			catch (Exception ex)
			{
				throw new ArgumentException("", ex);
			}
		}

		/// <summary>
		/// Returns silently for null, unnamed or unregistered documents. Only when the count
		/// reaches 0 are the registry entry, bitmap registration and partial group entry removed.
		/// </summary>
		public static void RemoveOpenedDocument(Document doc)
		{
			if (doc == null || doc.CUIFile == null || doc.Filename == null || doc.Filename == string.Empty)
			{
				return;
			}
			if (!mDocuments.Contains(doc.Filename))
			{
				return;
			}
			try
			{
				doc.mRefCount--;
				if (doc.mRefCount == 0)
				{
					mDocuments.Remove(doc.Filename);
					Autodesk.AutoCAD.Internal.Utils.CUIBitmapRemove(doc.Filename);
					// Partial removal here upper-cases the group name, like the other paths.
					mPartialGroups.Remove(doc.CUIFile.MenuGroup.Name.ToUpper());
				}
			}
			catch (Exception ex)
			{
				throw new ArgumentException("", ex);
			}
		}

		internal bool ShouldBackup { get; set; }

		/// <summary>
		/// With reset, the section is reloaded from the original customization file of the same
		/// name and written over mFilename at once; otherwise it comes from the backup beside
		/// mFilename and is only marked modified. The file name and parent section carry over to
		/// the new section.
		/// </summary>
		public void RestoreBackup(bool reset)
		{
			string sourceFile = reset
				? UserDataUtil.GetOriginalCustomizationFile(Path.GetFileName(mCUIFile.CUIFileName))
				: Path.ChangeExtension(mFilename, CustomizationSection.EXTENSION_BACKUP);
			CustomizationSection parentCUI = mCUIFile.ParentCUI;
			mCUIFile = new CustomizationSection(sourceFile);
			mCUIFile.CUIFileName = mFilename;
			mCUIFile.ParentCUI = parentCUI;
			if (reset)
			{
				mCUIFile.SaveAs(mFilename);
			}
			// Opens each partial file listed by the restored section that is not already
			// registered as a partial.
			foreach (string partialFile in CUIFile.PartialCuiFiles)
			{
				bool bAlreadyOpen = false;
				foreach (Document partialDoc in PartialDocuments)
				{
					if (partialDoc.Filename == storedFilename(partialFile))
					{
						bAlreadyOpen = true;
						break;
					}
				}
				if (!bAlreadyOpen)
				{
					OpenFileForPartial(partialFile, false);
				}
			}
			fireDocumentOpened(this);
			mCUIFile.MarkAllPartsModified();
			CIPLogRestoreBackup(reset);
		}

		private bool IsExistBackup
		{
			get
			{
				return File.Exists(Path.ChangeExtension(mFilename, CustomizationSection.EXTENSION_BACKUP));
			}
		}

		/// <summary>
		/// False while any enterprise document is loaded, for a read-only section, or when no
		/// backup file exists beside mFilename.
		/// </summary>
		public bool CanBeRestored
		{
			get
			{
				if (mEnterpriseCUIDoc != null || mCUIFile.ReadOnly || !IsExistBackup)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// False while any enterprise document is loaded, for a read-only section, when the user
		/// version is not 0, or when no original customization file is found for this name.
		/// </summary>
		public bool CanBeReset
		{
			get
			{
				if (mCUIFile.ReadOnly || mCUIFile.CuiFileVersion.UserVersion != 0 || mEnterpriseCUIDoc != null)
				{
					return false;
				}
				if (string.IsNullOrEmpty(UserDataUtil.GetOriginalCustomizationFile(Path.GetFileName(mCUIFile.CUIFileName))))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Records a waypoint only when CipUtils reports itself operational, tagged as either a
		/// reset or a restore.
		/// </summary>
		private void CIPLogRestoreBackup(bool reset)
		{
			if (Autodesk.AutoCAD.Internal.CipUtils.Instance().IsOperational())
			{
				Autodesk.AutoCAD.Internal.CipUtils.Instance().WaypointReachedWithStringAtt(
					Autodesk.AutoCAD.Internal.CipUtils.Instance().getMacroString("ACCIP_WAYPOINT_CUI_RESTORE"),
					Autodesk.AutoCAD.Internal.CipUtils.Instance().getMacroString("ACCIP_STATE_CUI_RESTORE"),
					Autodesk.AutoCAD.Internal.CipUtils.Instance().getMacroString("ACCIP_ATTRIBUTE_CUI_RESTORE"),
					reset ? "CUI Reset" : "CUI Restore");
			}
		}
	}
}
