/*
 * Runs one side of a transfer view, where a customization document is opened, created or saved and
 * shown in a tree. Toolbar clicks and choices in the file drop-down both lead to the same
 * open/new/save routines. Those routines hand saving, closing and panel filling to static helpers
 * and the shared `MainForm.mainTab` instance. The recent-file list is a static list shared by
 * every instance; it is loaded from the registry when empty and written back after each change
 * through `Preferences`, which wraps one registry key. Tree selections update the status bar, and
 * expansion of container nodes is passed on to the nodes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Internal.Windows;
using static Autodesk.AutoCAD.Customization.GlobalResources;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Panel holding one customization file for the transfer view.
    /// </summary>
    public class TransferTreeView : System.Windows.Forms.UserControl
	{
		private ToolStrip ToolStrip;
		private SeparatorComboBox FileNavList;
		private TreeViewControl TreeviewControl;
		private ToolStripButton NewButton;
		private ToolStripButton OpenButton;
		private ToolStripButton SaveButton;
		private Label statusBar;
		private IContainer components;
		/// <summary>
		/// The document shown in this panel; it is null until something is opened and is replaced
		/// by the open, new and file-list handlers.
		/// </summary>
		private Document mDocument;

        public TransferTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            ToolStrip.ImageList = GetImageList(components, "newCustomizationFile_16", "openCustomizationFile_16", "saveCustomizationFile_16");
			ToolStrip.Renderer = ToolStripDefaultRenderer.Dialog;

			statusbarNoSelection();

			// Each change of tree selection rewrites the status bar text.
			TreeviewControl.ItemSelected += TreeviewControl_ItemSelected;
			toolTip = new ControlToolTip();
			toolTip.SetToolTipForChildItems(ToolStrip);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

			//If this form is re-created, then the MRU should remain.
            if (mMRUFiles.Count == 0)
            {
                // Reads the registry only when the shared list is empty, so a list already built
                // in this session is kept.
                LoadMRUFromRegistry();
            }

			// Only container nodes get the expand event; other node types pass through without any
			// call.
			TreeViewControl.TreeView.BeforeExpand += TreeView_BeforeExpand;
		}

		private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (e.Node is CUIContainerTreeNode node)
			{
				node.OnBeforeExpand(e);
			}
		}

		public TreeViewControl TreeViewControl
		{
			get
			{
				return TreeviewControl;
			}
		}

		public CustomizationSection MainCUIFile
		{
			get
			{
				return mDocument.CUIFile;
			}
		}

		public const string CustomizeDialog = "CustomizeDialog";
        const string MRU = "MRUFiles";
        const string MRUFile = "MRUFile{0}";

		/// <summary>
		/// Chooses the side: true fills the left panel through MainForm, false the right one, and
		/// the flag is also passed to each file open.
		/// </summary>
		private bool mLeftToRight = true;
		[Category("Appearance")]
		[Description("Control on Left Panel")]
		[DefaultValue(true)]
		public bool TransferLeftToRight
		{
			get { return mLeftToRight; }
			set { mLeftToRight = value; }
		}

        public Document Document
        {
            get 
            {
                return mDocument;
            }
        }

        private void InitializeComponent()
        {
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferTreeView));
			ToolStrip = new ToolStrip();
			ToolStrip.AllowClickThrough = true;
			NewButton = new ToolStripButton();
			OpenButton = new ToolStripButton();
			SaveButton = new ToolStripButton();
			FileNavList = new SeparatorComboBox();
			TreeviewControl = new TreeViewControl();
			statusBar = new Label();
			SuspendLayout();
			// 
			// ToolStrip
			// 
			resources.ApplyResources(ToolStrip, "ToolStrip");
			ToolStrip.Items.AddRange(new ToolStripItem[] {
            NewButton,
            OpenButton,
            SaveButton});
			ToolStrip.Name = "ToolStrip";
			ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			ToolStrip.BackColor = System.Drawing.Color.Transparent;
            ToolStrip.RenderMode = ToolStripRenderMode.System;
            ToolStrip.ItemClicked += ToolBar_ButtonClick;
			// 
			// NewButton
			// 
			resources.ApplyResources(NewButton, "NewButton");
			// 
			// OpenButton
			// 
			resources.ApplyResources(OpenButton, "OpenButton");
			// 
			// SaveButton
			// 
			resources.ApplyResources(SaveButton, "SaveButton");
			// 
			// FileNavList
			// 
			resources.ApplyResources(FileNavList, "FileNavList");
			FileNavList.DrawMode = DrawMode.OwnerDrawFixed;
			FileNavList.DropDownStyle = ComboBoxStyle.DropDownList;
			FileNavList.Name = "FileNavList";
			FileNavList.SelectionChangeCommitted += FileNavList_SelectionChangeCommitted;
			// 
			// TreeviewControl
			// 
			TreeviewControl.AllowDrop = true;
			resources.ApplyResources(TreeviewControl, "TreeviewControl");
			TreeviewControl.Cursor = Cursors.Arrow;
			TreeviewControl.Name = "TreeviewControl";
			// 
			// statusBar
			// 
			resources.ApplyResources(statusBar, "statusBar");
			statusBar.Name = "statusBar";
			// 
			// TransferTreeView
			// 
			Controls.AddRange(new System.Windows.Forms.Control[] { statusBar, TreeviewControl, ToolStrip, FileNavList });
			Name = "TransferTreeView";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);

		}

		#region ToolBar Visual Clues and Actions
		/// <summary>
		/// A modified document is saved first after a prompt, and a false result stops the whole
		/// open. The current document is closed only when the open returns a document, so a
		/// cancelled open leaves the panel as it was.
		/// </summary>
		private void OnOpen()
		{
			Document doc = mDocument;
            if (doc != null && doc.IsModified)
            {
                if (MainForm.SaveDocument(doc, true) == false)
                {
                    return;
                }
            }

			Document newDocument = Document.OpenFileForXferTab(mLeftToRight);

			if (newDocument != null)
			{
				MainForm tmpMainForm = MainForm.mainTab;
				tmpMainForm.CloseTransferDocument(doc, false);
				// An untitled document has an entry in the drop-down that must be removed once
				// that document is closed.
				if (doc != null && doc.CUIFile.CUIFileName == null)
				{
					MainForm.RemoveMRUEmptyDoc(FileNavList);
				}

				mDocument = newDocument;
                if (mLeftToRight)
                {
                    tmpMainForm.PopulateTransferLeftPanelFromCUI(mDocument);
                }
                else
                {
                    tmpMainForm.PopulateTransferRightPanelFromCUI(mDocument);
                }

                addToMRU(newDocument);
            }
		}

		/// <summary>
		/// Saves with the flag set to false, then brings the hosting MainForm back to the front if
		/// this panel sits in one.
		/// </summary>
		private void OnSave()
		{
			MainForm.SaveDocument(mDocument, false);
			if (FindForm() is MainForm mainForm)
            {
				mainForm.Activate();
			}
		}

        /// <summary>
        /// The old document is replaced only if MainForm agrees to close it; the new blank document
        /// comes from MainForm for this panel's side.
        /// </summary>
        private void OnNew()
        {
            MainForm mainForm = MainForm.mainTab;
            if (mDocument != null && MainForm.SaveDocument(mDocument, true) == false)
            {
                return;
            }

            if (mainForm.CloseTransferDocument(mDocument, false))
            {
                mDocument = mainForm.NewTransferDocument(mLeftToRight);
                addToMRU(mDocument);
            }
        }

        /// <summary>
        /// Fills this tree directly rather than through MainForm's panel routines, and does not
        /// close the previous document.
        /// </summary>
        internal void OnNewFile()
        {
            _ = MainForm.mainTab;
            mDocument = new Document();
            mDocument.CUIFile.EnsureMenuHasDefaults();
            TreeviewControl.PopulateAsTransferCUIFile(mDocument.CUIFile);

            addToMRU(mDocument);
        }

        internal void OnOpenMainCUI()
        {
            MainForm tmpMainForm = MainForm.mainTab;

            // mDocument is overwritten even when the open fails, which leaves it null.
            mDocument = Document.OpenFileForXferTab(MainForm.MainCUIPath, mLeftToRight);

            if (mDocument != null)
            {
                if (mLeftToRight)
                {
                    tmpMainForm.PopulateTransferLeftPanelFromCUI(mDocument);
                }
                else
                {
                    tmpMainForm.PopulateTransferRightPanelFromCUI(mDocument);
                }

                addToMRU(mDocument);
            }
        }

		/// <summary>
		/// Uses the form that hosts this control, so the panel must be placed on a MainForm.
		/// </summary>
		internal void OnRepopulate()
		{
			MainForm tmpMainForm = FindForm() as MainForm;
			if (mLeftToRight)
				tmpMainForm.PopulateTransferLeftPanelFromCUI(mDocument);
			else
				tmpMainForm.PopulateTransferRightPanelFromCUI(mDocument);
		}

		private void ToolBar_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == OpenButton)
            {
                OnOpen();
            }
            else if (e.ClickedItem == SaveButton)
            {
                OnSave();
                // Rebuilds the list after the save so that it shows the document's file name as it
                // stands after saving.
                addToMRU(mDocument);
            }
            else if (e.ClickedItem == NewButton)
            {
                OnNew();
            }
        }

		#endregion

		#region FileList Visual Clues and Actions
		/// <summary>
		/// Each list item is a data row with the title in column 0 and the file name in column 1.
		/// The New, Open and Save As items are matched by their localized titles, and any other row
		/// is treated as a file to open.
		/// </summary>
		private void FileNavList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            MainForm tmpMainForm = MainForm.mainTab;
            DataRowView selRow = FileNavList.SelectedItem as DataRowView;

            if (selRow == null)
                return;

            string rowTitle = selRow.Row.ItemArray[0] as string;
            string rowFileName = selRow.Row.ItemArray[1] as string;

            if (rowTitle == LocalResources.GetString("DLG_New"))
            {
                OnNew();
            }
            else if (rowTitle == LocalResources.GetString("DLG_Open"))
            {
                OnOpen();
            }
            else if (rowTitle == LocalResources.GetString("DLG_SaveAs"))
            {
                MainForm.SaveDocumentAs(mDocument);
                addToMRU(mDocument);
            }
            else
            {
                if (mDocument != null)
                {
                    // Ordinal comparison, so only a path of the same case counts as the current
                    // file.
                    if (String.Compare(rowFileName, mDocument.Filename, StringComparison.Ordinal) == 0)
                        return;		//They selected the same thing

                    if (mDocument.IsModified)
                    {
                        if (MainForm.SaveDocument(mDocument, true) == false)
                        {
                            // Puts the selection back on the current file, so the list does not
                            // show a file that was never opened.
                            MainForm.SelectMRU(FileNavList, mDocument.Filename); 
                            return;
                        }
                    }
                }

                // The new file is opened before the current one is closed, so a failed open can
                // keep the current document.
                Document newDocument = Document.OpenFileForXferTab(rowFileName, mLeftToRight);
                // mDocument may be null here after a failed main file open.
                if (mDocument != null && mDocument.CUIFile.CUIFileName == null)
                {
                    //Erase this bogus one
                    MainForm.RemoveMRUEmptyDoc(FileNavList);
                }

                if (newDocument == null)
					{
                        // With no current document, the null name is passed and no entry is
                        // picked.
                        MainForm.SelectMRU(FileNavList, mDocument?.Filename); 
                        return;
					}

                if (newDocument != null)
                {
                    // Closed without a prompt because any save was already dealt with above.
                    tmpMainForm.CloseTransferDocument(mDocument, false);
                    mDocument = newDocument;
                    MainForm.SelectMRU(FileNavList, mDocument.Filename); 
                    if (mLeftToRight)
                    {
                        tmpMainForm.PopulateTransferLeftPanelFromCUI(mDocument);
                    }
                    else
                    {
                        tmpMainForm.PopulateTransferRightPanelFromCUI(mDocument);
                    }
                }
            }
        }

        public static ArrayList MRUFiles
        {
            get
            {
                return mMRUFiles;
            }
        }
        /// <summary>
        /// Static, so every panel shares one list and the list outlives re-created forms.
        /// </summary>
        static ArrayList mMRUFiles = new ArrayList();

        /// <summary>
        /// Only documents whose name is not blank are added, with 5 passed as the limit. For
        /// example, a name of "  " trims to empty, so the document is marked untitled and is not
        /// added. The drop-down is rebuilt and selected either way, and the list is then persisted.
        /// </summary>
        private void addToMRU(Document doc)
        {
            bool untitled = true;
            if (doc.Filename != null && doc.Filename.Trim() != String.Empty)
            {
                MainForm.AddMRUFile(mMRUFiles, doc, 5);
                untitled = false;
            }

            MainForm.InitMRUDropDownList(FileNavList, true, true, mMRUFiles, false, untitled);
            MainForm.SelectMRU(FileNavList, doc.Filename);

            StoreMRUToRegistry();
        }

		/// <summary>
		/// Reads MRUFile1, MRUFile2 and so on under the MRUFiles subkey until a value is missing or
		/// empty. For example, if entries 1 and 2 exist and 3 does not, the list holds two names.
		/// An exception ends the loading and keeps the names read so far.
		/// </summary>
		public static void LoadMRUFromRegistry()
        {
            using (Preferences prefs = new Preferences(CustomizeDialog))
            {
                int i = 1;
                mMRUFiles.Clear();
                while (true)
                {
                    string filename = string.Empty;
                    try
                    {
                        // A missing value returns the empty default, which ends the loop.
                        filename = (string)prefs.ReadProperty(MRU, string.Format(MRUFile, i++), filename);
                        if (filename.Length == 0)
                        {
                            break;
                        }

                        mMRUFiles.Add(filename);
                    }
                    catch (System.Exception)
                    {
                        return;
                    }

                }
            }
        }

		/// <summary>
		/// Numbers the entries from 1, in list order, to match the names that LoadMRUFromRegistry
		/// reads.
		/// </summary>
		public static void StoreMRUToRegistry()
        {
            using (Preferences prefs = new Preferences(CustomizeDialog))
            {
                int i = 1;
                foreach (string shortname in mMRUFiles)
                {

                    prefs.WriteProperty(MRU, string.Format(MRUFile, i++), shortname);
                }
            }
        }
		#endregion

		#region - Transfer ToolBar Visual Cues and Actions
		ControlToolTip toolTip;

		private void statusbarNoSelection()
		{
			statusBar.Text = LocalResources.GetString("DLG_InitialSelectStatusBar");
		}
		/// <summary>
		/// An empty selection restores the starting prompt.
		/// </summary>
		private void TreeviewControl_ItemSelected(object sender, TVCItemSelectedArgs e)
		{
			if (e.TreeNodes.Count == 0)
			{
				statusbarNoSelection();
				return;
			}

			string message = string.Empty;
			//Check that the first tree node is valid otherwise, all drop targets need to
			//be invalid. This is done this way to emulate the CUI Editor behavior.
			CUITreeNode node = e.TreeNodes[0] as CUITreeNode;

			// The text is chosen from the first node, and the flag says whether more than one node
			// is selected.
			string msgStr = TreeViewControl.TreeView.getSelectedMsgFor(e.TreeNodes[0], e.TreeNodes.Count > 1);
			// For example, with three selected nodes the text is formatted with the count 3. If
			// the first node cannot be dragged, or no text exists for it, the no-transfer message
			// is shown for the whole selection.
			if (node.IsStartDragAllowed() && msgStr != string.Empty)
			{
				if (e.TreeNodes.Count == 1)
					message = msgStr;
				else
					message = string.Format(msgStr, e.TreeNodes.Count);
			}
			else
				message = LocalResources.GetString("DLG_NoTransferStatusBar");
			statusBar.Text = message;
		}
		#endregion
	}

	#region -/+ Preferences

	/// <summary>
	/// Holds one writable registry key for a dialog's settings under the current profile. The key
	/// is opened in the constructor and closed in Dispose, so the object is meant to be used in a
	/// using block.
	/// </summary>
	internal class Preferences : IDisposable
    {
        private RegistryKey keyPref_;
        /// <summary>
        /// True when the dialog's subkey did not exist before the constructor created it.
        /// </summary>
        private bool newlyCreated_;

        public bool NewlyCreatedEntry
        {
            get
            {
                return newlyCreated_;
            }
        }

        public Preferences(string subKey)
        {
            string prodRootKey;
            // Without host services, a fixed product root key path is used instead.
            if (HostApplicationServices.Current == null)
            {
                prodRootKey = "Software\\Autodesk\\AutoCAD\\R26.0\\ACAD-24242424:24242424";
            }
            else
            {
                prodRootKey = HostApplicationServices.Current.UserRegistryProductRootKey;
            }

            using (RegistryKey profiles = Registry.CurrentUser.OpenSubKey(prodRootKey + "\\Profiles", true))
            {
                // The default value of the Profiles key gives the profile subkey under which the
                // dialog settings are kept.
                using (RegistryKey prefs = profiles.OpenSubKey((string)profiles.GetValue(null) + "\\Dialogs\\" + subKey))
                {
                    newlyCreated_ = (prefs == null);
                }

                // CreateSubKey opens the key or creates it, and it stays open for the life of this
                // object.
                keyPref_ = profiles.CreateSubKey((string)profiles.GetValue(null) + "\\Dialogs\\" + subKey);
            }
        }

        /// <summary>
        /// Values are stored as invariant strings made by the type converter of the value's runtime
        /// type. A named subkey is created if needed and closed afterwards, while the root key
        /// stays open.
        /// </summary>
        public void WriteProperty(string subKey, string name, object value)
        {
            RegistryKey key = keyPref_;

            try
            {
                if (subKey != null)
                {
                    key = keyPref_.CreateSubKey(subKey);
                }

                key.SetValue(name, TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value));
            }
            finally
            {
                if (key != keyPref_)
                {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Returns curVal when the subkey or value is missing or the stored value is not a string.
        /// Otherwise the string is parsed with the converter of curVal's type; for example, a
        /// curVal of 0 and a stored "12" give the int 12.
        /// </summary>
        public Object ReadProperty(string subKey, string name, Object curVal)
        {
            RegistryKey key = keyPref_;

            try
            {
                if (subKey != null)
                {
                    key = keyPref_.OpenSubKey(subKey);
                }

                object val = null;

                if (key != null)
                {
                    val = key.GetValue(name, curVal);
                }

                var valStr = val as String;

                if (valStr == null)
                {
                    return curVal;
                }

                return TypeDescriptor.GetConverter(curVal.GetType()).ConvertFromInvariantString(valStr);
            }
            finally
            {
                if ((key != null) && (key != keyPref_))
                {
                    key.Close();
                }
            }
        }

        // allow us to automatically store/retrieve all public 'R/W properties'
        public void Store(Object o)
        {
            // Each public instance property is written as a value under the root key, using the
            // property's name.
            foreach (var p in o.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                var v = p.GetValue(o, null);
                WriteProperty(null, p.Name, v);
            }
        }

        public void Load(Object o)
        {
            // Each property's current value is the default, so settings that were never stored
            // keep their value.
            foreach (var p in o.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                var oldVal = Activator.CreateInstance(p.PropertyType);
                oldVal = p.GetValue(o, null);

                oldVal = ReadProperty(null, p.Name, oldVal);
                p.SetValue(o, oldVal, null);
            }
        }

        public void Dispose()
        {
            if (keyPref_ != null)
            {
                keyPref_.Close();
            }
        }
    }
    #endregion

	//This is persisited with the tree nodes when they are dragged in.
	//This allows the drop target container and leaf nodes to determine if they
	//can accept the drop.
	public class DropPlayloadType
	{
		public DropPlayloadType(Type nodetype, AllowedDropType dropType)
		{
			NodeType = nodetype;
			DropType = dropType;
		}

		/// <summary>
		/// Both properties are set only by the constructor.
		/// </summary>
		public System.Type NodeType { get; private set; }
		public AllowedDropType DropType { get; private set; }
	}
}
