namespace Autodesk.AutoCAD.Customization{
	using System;
	using System.Collections;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Runtime.CompilerServices;
	using Autodesk.AutoCAD.Runtime;
	using Autodesk.AutoCAD.ApplicationServices;
	using Autodesk.AutoCAD.EditorInput;
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.GraphicsInterface;
	using Autodesk.AutoCAD.MNUParser;
	using System.Collections.Specialized;
	using System.ComponentModel;

	public partial class CustWrap : IUidResolver {

		/// <summary>
		/// Initial capacity of the conversion hash tables.
		/// </summary>
		private const int initArraySize = 2000;

		public static string UserMacroGrp = "User";

		private static bool isBldEnvComp = false;
		private static bool isBldEnv = false;
		private static int currMajVer = -1;
		private static int currMinVer = -1;

		private int btnCnt = 1;
		public string CUIFileName { get; set; }
		private bool bReadOnly = false;
		private bool bShowMsgBox = true;

		private UIDTable uidTable = new UIDTable();
		private Hashtable m_macroRefTable = new Hashtable(initArraySize);
		private Hashtable m_migrateHelpStringsTable = null;
		private Hashtable m_migrateUIDToTag = null;
		private Hashtable nameAndCommandTable = new Hashtable(initArraySize);
		private Hashtable acceleratorsTable = new Hashtable();
		private MacroGroup currMacroGrp = null;
		//Used for populating XML interface. 
		// The section currently being read.
		MenuSection section = MenuSection.BLANK_LINE;

		// Some sections need to know the start line for some reason
		private int startLine = 1;
		// Used to determine if we are starting a new section.
		private bool bNewSection = false;
		// Used to remember the last popup this instance of the app worked with
		private PopMenu currPopMenu = null;

		// These are used to remember current things
		private Toolbar currToolbar = null;
		private ScreenMenu currScreenMenu = null;
		private ImageMenu currIconMenu = null;
		private TabletMenu currTabletMenu = null;
		private ButtonGroup currBtnGroup = null;
		private string currBtnNamePrefix = null;
		private Workspace currWorkspace = null;
		private StringCollection aliasList = new StringCollection();
		private Stack popStack = new Stack(10);




		private MacroType currType = MacroType.Any;

		/// <summary>
		/// Change only through makeDirty and makeClean, so that the Modified event stays in step.
		/// </summary>
		private bool isDirty_DoNotSetThisDirectly = false;

		private Hashtable mPartialCUIs = new Hashtable();
		private CustWrap mParentCUI = null;

		
		

		/// <summary>
		/// Default constructor just initializes everything.
		/// </summary>
		public CustWrap(){
			CSection =new CustSection(this);

			currMajVer = Autodesk.AutoCAD.ApplicationServices.Application.Version.Major;

			currMinVer = Autodesk.AutoCAD.ApplicationServices.Application.Version.Minor;

		}

		/// <summary>
		/// Common code used by both constructors that have file arguments.
		/// This does the work of opening a file and reading in all the
		/// menu information from it.  ConstructorGuts() will throw
		/// a FileNotFound exception if the given file is not found.
		/// </summary>
		/// <param name="fileName"> The name of the menu file to make
		/// the session for. </param>
		private void ConstructorGuts(string fileName) {
			currMajVer = Autodesk.AutoCAD.ApplicationServices.Application.Version.Major;
			currMinVer = Autodesk.AutoCAD.ApplicationServices.Application.Version.Minor;

			if (!File.Exists(fileName))
				throw(new FileNotFoundException());

			Open(fileName);

		}

		/// <summary>
		/// Constructor that opens the given menu file.
		/// The Save() method will use that file.
		/// </summary>
		public CustWrap(string fileName) {
			ConstructorGuts(fileName);
		}

		public CustWrap(string fileName, bool showMsgBox) {
			bShowMsgBox = showMsgBox;
			ConstructorGuts(fileName);
		}

		public String Open(string fileName) {
			CUIFileName = fileName;
			Stream fstr = null;

			// determine filetype
			string extension = Path.GetExtension(CUIFileName);
			// Any extension other than .cui and .cuix is treated as menu source. It is parsed, converted,
			// and immediately written out as a .cuix file next to the source.
			if (String.Compare(extension, EXTENSION_XML, true) != 0 && String.Compare(extension, EXTENSION_OPC, true) != 0) {
				// deal with source MenuFileFormat file
				//read it, create the cust file, save it, so

				try {
					// Registers BuildMenu as the parser callback. This must happen before
					// OnOpenMenuSource, which drives the callback line by line.
					InitParser(CUIFileName);

					Parser p = new Parser();
					// Need a new CustSection
					if (CSection == null)
						CSection = new CustSection(this);


					p.OnOpenMenuSource(CUIFileName);

					// this is to handle the case where there are more submenus
					// opened than there are closed at the end of the file
					if (currPopMenu != null)
						TerminateAllOpenSubMenus();
					// Change is necessary so that when we save it to file it 
					// will be in the right format
					CUIFileName = Path.ChangeExtension(CUIFileName, EXTENSION_OPC);

					// This will remove empty popmenu's from the file
					CSection.PostProcess(null);

					Save();

				}
				catch(FileSaveException){
					throw;
				}
				catch (System.IO.IOException e) {
					string msg = LocalResources.GetString("MSG_FileReadError");
					msg = string.Format(msg, Path.GetFileName(CUIFileName));
					throw new FileOpenException(msg, e);
				}
				catch (System.UnauthorizedAccessException e) {
					string msg = LocalResources.GetString("MSG_FileAccessError");
					msg = string.Format(msg, Path.GetFileName(CUIFileName));
					throw new FileOpenException(msg, e);
				}
				catch (System.Exception ex) {
					string msg = LocalResources.GetString("CSTW_Conv_Exception");
					msg = string.Format(msg, ex.ToString());
					if (bShowMsgBox) {
						MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_FailureTitle"));
					}
					else {
						Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
						doc.Editor.WriteMessage(LocalResources.GetString("CSTW_Conv_FailureTitle"));
					}
					return null;
				}
			}
			else {
				try {
					fstr = IsPackage ? MenuPackage.ReadCustomizationPart(CUIFileName) : new FileStream(CUIFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
					XmlSerializer x = new CUIParser();
					CSection = (CustSection) x.Deserialize(fstr);

					// because we add CustSection to the constructor of the other elements,
					// we must reset its CUI member here for correct serialization.
					CSection.CUI = this;
					CSection.PostProcess(null);

					fstr.Close();

					// update our read-only status if the file has the read-only bit set
					// This is *ONLY* part of the CustWrap because we need it.
					// It should be move to the DWG CUI info.
					ReadOnly = ((int)File.GetAttributes(CUIFileName) & 1) == 1;

				}
				catch (System.IO.IOException e) {
					string msg = LocalResources.GetString("MSG_FileReadError");
					msg = string.Format(msg, Path.GetFileName(CUIFileName));
					throw new FileOpenException(msg, e);
				}
				catch (System.UnauthorizedAccessException e) {
					string msg = LocalResources.GetString("MSG_FileAccessError");
					msg = string.Format(msg, Path.GetFileName(CUIFileName));
					throw new FileOpenException(msg, e);
				}
				catch(System.Exception){
					if (fstr != null)
						fstr.Close();
					if (bShowMsgBox ) {
						MessageBox.Show(LocalResources.GetString("MSG_UnknownError"), LocalResources.GetString("MSG_UnknownErrorTitle"));
					}
					else {
						Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
						doc.Editor.WriteMessage(LocalResources.GetString("MSG_UnknownError"));
					}
					return null;
				}
			}
			return CUIFileName;
		}

		/// <summary>
		/// Registers the menu builder callback with the parser
		/// and remembers the file to convert.
		/// </summary>
		/// <returns> Always true.</returns>
		public bool InitParser(string fileName) {
			MenuBuilder.SetCallback(new MenuCallback(BuildMenu));

			CUIFileName = fileName;
			return true;
		}


		/// <summary>
		/// Runs before every save. Top-level menus left empty, either directly or because all their
		/// submenus were empty, are removed from the model.
		/// </summary>
		private bool FileValidation()
		{
			ArrayList empties = FindEmptyPopMenus();
			if (empties.Count > 0)
			{
				foreach (PopMenu popMenu in empties)
				{
					this.CSection.MenuGroup.MenuRoot.PopMenuRoot.PopMenus.Remove(popMenu);
				}
			}

			return true;
		}

		private ArrayList FindEmptyPopMenus()
		{
			ArrayList empties = new ArrayList();
			ArrayList nonEmpties = new ArrayList();

			foreach (PopMenu popMenu in this.CSection.MenuGroup.MenuRoot.PopMenuRoot.PopMenus)
			{
				this.IsPopMenuEmpty(popMenu, empties, nonEmpties);
			}

			return empties;
		}

		/// <summary>
		/// Decides whether a menu is empty, removing along the way any submenu references whose
		/// target is itself empty. Results are cached in the two lists, so a menu reached through
		/// several references is evaluated only once.
		/// </summary>
		private bool IsPopMenuEmpty(PopMenu pop,
			ArrayList empties, ArrayList nonEmpties)
		{
			if (nonEmpties.Contains(pop))
			{
				return false;
			}
			if (empties.Contains(pop))
			{
				return true;
			}

			bool isEmpty = true;
			if (pop.PopMenuItems != null)
			{
				// The walk goes backwards so that RemoveAt does not shift the items still to be
				// visited.
				for (int i = pop.PopMenuItems.Count - 1 ; i >= 0 ; i--)
				{
					PopMenuRef popRef = pop.PopMenuItems[i] as PopMenuRef;
					if (popRef != null
						&& this.IsPopMenuEmpty(this.getPopMenu(popRef.pUID), empties, nonEmpties))
					{
						// A reference to an empty submenu is dropped and does not make this menu
						// non-empty. A menu holding only such references therefore becomes empty
						// too.
						pop.PopMenuItems.RemoveAt(i);
					}
					else
					{
						isEmpty = false;
					}
				}
			}

			if (isEmpty)
			{
				empties.Add(pop);	//set this menu as possible for deletion
			}
			else
			{
				nonEmpties.Add(pop);	//cache this menu as not deletable
			}
			return isEmpty;
		}

		/// <summary>
		/// This method will save the current Menu Session
		/// to file.
		/// </summary>
		/// <returns> True if the menu session was saved
		/// successfully, false otherwise. </returns>
		public bool Save() {
			// Validation runs first, so empty menus are pruned from the saved file and from the
			// live model.
			bool result = false;
			if (!FileValidation())
				return false;

			CSection.UpdateFileVersion();
			try {
				// FileMode.Create truncates any existing file. The dirty flag is cleared only
				// after the stream has closed without an exception.
				Stream fstr = IsPackage ? new MemoryStream() : new FileStream(CUIFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
				XmlSerializer x = new CUIParser();
				x.Serialize(fstr, CSection);
				if (IsPackage) {
					MenuPackage.WriteCustomizationPart(CUIFileName, ((MemoryStream)fstr).ToArray());
					SaveImages();
				}
				fstr.Close(); // This will flush the contents of the file to disk.
				makeClean();
				result = true;

			}
			// For saving, we want to throw an exception so that any information about
			// the problem can be passed back and shown to the user.
			catch (System.IO.IOException e) {
				string msgFormat = LocalResources.GetString("MSG_UnableToSaveFileIOError");
				string msg = string.Format(msgFormat, Path.GetFileName(CUIFileName));
				throw new FileSaveException(msg, e);
			}
			catch (System.UnauthorizedAccessException e) {
				string msg = string.Empty;
				// The message says write-protected when the file exists, and directory access when
				// it does not. The finally block makes sure a FileSaveException is thrown even if
				// building the message fails.
				try {
					if (File.Exists(CUIFileName)) {
						msg = LocalResources.GetString("MSG_UnableToSaveFileWriteProtected");
						msg = string.Format(msg, Path.GetFileName(CUIFileName));
					}
					else {
						msg = LocalResources.GetString("MSG_UnableToCreateFileDirAccess");
						msg = string.Format(msg, CUIFileName);
					}
				}
				finally {
					throw new FileSaveException(msg, e);
				}
			}

			return result;
		}//end of save

		/// <summary>
		/// Saves the session under the given file name.
		/// </summary>
		public void SaveAs(string filename) {
			CUIFileName = filename;
			Save();
		}



		/// <summary>
		/// Partial files are keyed by upper-cased menu-group name, so a second partial with the
		/// same group replaces the first.
		/// </summary>
		internal void addPartialCUI(CustWrap cui) {
			if (cui == null)
				return;
			cui.ParentCUI = this;
			mPartialCUIs[cui.getMenuGroupName()] = cui;
		}

		internal void removePartialCUI(CustWrap cui) {
			if (cui == null)
				return;
			if (this.mPartialCUIs.Contains(cui.getMenuGroupName())) {
				mPartialCUIs.Remove(cui.getMenuGroupName());
				cui.ParentCUI = null;
			}
		}

		internal CustWrap getPartialCUI(string menuGroup) {
			if( menuGroup==null)
				return null;
			if (mPartialCUIs.ContainsKey(menuGroup))
				return mPartialCUIs[menuGroup] as CustWrap;
			return null;
		}

		internal ICollection getPartialCUIs() {
			return mPartialCUIs.Values;
		}

		/// <summary>
		/// The order follows the partial file list in the header, not the hash table. Names with no
		/// loaded document are skipped.
		/// </summary>
		internal ArrayList getOrderedPartialCUIs() {
			ArrayList partials = new ArrayList(mPartialCUIs.Count);
			foreach(string name in CSection.Header.CommonConfiguration.CommonItems.PartialMenuFiles){
				Document item = Document.GetPartialDocument(name);
				if( item != null )
					partials.Add(item.CUIFile);
			}
			return partials;
		}

		internal CustWrap ParentCUI {
			get {
				return mParentCUI;
			}
			set {
				mParentCUI = value;
			}
		}



		/// <summary>The file is a customization package (.cuix): its customization part is read and written.</summary>
		private bool IsPackage => String.Compare(Path.GetExtension(CUIFileName), EXTENSION_OPC, true) == 0;

		public bool ReadOnly {
			get {
				return bReadOnly;
			}
			// Read-only is one-way. Once it is true, assigning false through this property has no
			// effect.
			set
			{
				if(! bReadOnly)	//only set if it is currently writeable
				{
					bReadOnly = value;
				}


			}
		}

		public bool isReadOnly() {
			return ReadOnly;
		}

		public void SetAsReadOnly() {
			bReadOnly = true;
		}

		public string FileName{
			get{
				return CUIFileName;
			}
		}

		#region serialization support




		#endregion
		#region Convert
		public ArrayList getListRefMacro(string macUID) {
       		return (ArrayList) m_macroRefTable[macUID];
    	}
		#endregion

		#region MenuGroup functions
		public string getMenuGroupName() {
			return(CSection.MenuGroup.Name.ToUpper());
		}

		public bool setMenuGroup(string name) {
			CSection.MenuGroup.Name = name.ToUpper();
			return true;
		}

		public object getMenuObj(string uid) {
			if (uid != null)
				return uidTable[uid];
			else
				return null;
		}

		public virtual MenuMacro getMenuMacro(string uid) {
			if (uid != null)
				return uidTable[uid] as MenuMacro;
			else
				return null;
		}

		public virtual PopMenu getPopMenu(string uid) {
			if (uid != null)
				return uidTable[uid] as PopMenu;
			else
				return null;
		}

		public virtual Toolbar getToolbar(string uid) {
			if (uid != null)
				return uidTable[uid] as Toolbar;
			else
				return null;
		}

		public ToolbarButton getToolbarButton(string uid) {
			if (uid != null)
				return uidTable[uid] as ToolbarButton;
			else
				return null;
		}

		public ToolbarControl getToolbarControl(string uid) {
			if (uid != null)
				return uidTable[uid] as ToolbarControl;
			else
				return null;
		}

		public ToolbarFlyout getToolbarFlyout(string uid) {
			if (uid != null)
				return uidTable[uid] as ToolbarFlyout;
			else
				return null;
		}

		public Macro getMacroForToolbarButton(ToolbarButton toolbarButton) {
			if (!toolbarButton.IsSeparator)
				return getMenuMacro(toolbarButton.MacroID).macro;
			else
				return null;
		}

		#endregion


		/// <summary>
		/// The result is computed once per process and cached in statics. It is true only when the
		/// registry value "environment" under the product's Customization key equals the second
		/// dot-separated field of _VERNUM, which is the b in a value of the form a.b.c. Any missing
		/// piece yields false.
		/// </summary>
		internal static bool IsBldEnv() {
			if (isBldEnvComp)
				return isBldEnv;
			isBldEnvComp = true;
			string rootKey = null;
			if (HostApplicationServices.Current != null)
				rootKey = HostApplicationServices.Current.RegistryProductRootKey;

			if (rootKey == null || rootKey.Length == 0)
				return false;
			rootKey += "\\Customization";
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
			key = key.OpenSubKey(rootKey);
			if (key == null)
				return false;

			String env = (String) key.GetValue("environment");
			if (env == null || env.Length == 0)
				return false;

			string currVer = null;
			try {
				currVer = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("_VERNUM") as string;
			}
			catch (System.Exception ) {
				return false;
			}
			if (currVer == null || currVer.Length == 0)
				return false;

			string[] splited = currVer.Split(new char[] { '.' });
			if (splited[1].CompareTo(env) != 0)
				return false;

			isBldEnv = true;

			return isBldEnv;
		}

		/// <summary>
		/// The third revision part is 0 inside the build environment and 1 everywhere else.
		/// </summary>
		public static Revision GetRev() {
			return(new Revision(CurrMajorVer, CurrMinorVer, (IsBldEnv() ? 0 : 1)));
		}


		#region Top level xml schema functions

		public Header EnsureHeaderSection(){
			if( CSection.Header == null)
				CSection.CreateHeader();
			return CSection.Header;
		}

		/// <summary>
		/// Creates a new CUI with the <CUI> section, <MenuGroup> section,
		/// <MacroGroup> section, and 4 button menus.
		/// </summary>
		public void EnsureDefaultDrawing() {

			// Create the CUI Section
			EnsureHeaderSection();
	
			CreateMacroGroup(this.getMenuGroupName());

			// Create the 4 UI Menus
			MenuRoot mRoot = CSection.MenuGroup.MenuRoot;
	
			// 4 AUX Buttons, each with 7 buttons
			string defaultBtnFormat = "AUX{0}";
			// There are 4 AUX groups named AUX1 to AUX4, with 7 blank buttons each.
			for (int i = 0; i < 4; i++) {
				ButtonGroup btnGroup = mRoot.MouseButtonRoot.AddButtonGroup(new string[] { string.Format(defaultBtnFormat, i + 1) });
				for (int j = 0; j < 7; j++)
					CreateBlankButton(btnGroup);
			}//4 AUX menus created
	
			// 4 button menus, each with 1 button
			defaultBtnFormat = "BUTTONS{0}";
			// There are 4 digitizer groups named BUTTONS1 to BUTTONS4, with 1 blank button each.
			for (int i = 0; i < 4; i++) {
				ButtonGroup btnGroup = mRoot.DigitizerButtonRoot.AddButtonGroup(new string[] { string.Format(defaultBtnFormat, i + 1) });
				CreateBlankButton(btnGroup);
			}//4 menus created
	


			//	Create 4 tablet menus
			for (int i=1; i <5; i++) {
				mRoot.TabletMenuRoot.AddTabletMenu(new string[1] { string.Format(LocalResources.GetString("TV_TabletMenu"), i)});
				foreach(TabletMenu tm in mRoot.TabletMenuRoot.TabletMenus) {
					tm.Rows = 3;
					tm.Columns = 3;
					for (int j=0; j < 9; j++) {
						tm.AddBlankLine();
					}//9 blank lines
				}//for menus
			}//4 menus
			// The default layout counts as unchanged, so a new file does not ask to be saved.
			makeClean();
		}

		#endregion

		#region Workspace list functions

		public WorkspaceConfigRoot startWorkspaceConfigRoot() {
			CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.Clear();
			return CSection.Header.WorkspaceRoot.WorkspaceConfigRoot;
		}

		/// <summary>
		/// BinarySearch assumes the config list is kept in the order defined by the WorkspaceConfig
		/// comparer. testconfig acts as both the search key and the comparer. An existing entry is
		/// updated in place; a missing one is appended.
		/// </summary>
		public WorkspaceConfig UpdateWorkspaceConfig(string name, bool display, bool myWSFlag) {
			WorkspaceConfig testconfig = new WorkspaceConfig(CSection.Header.WorkspaceRoot.WorkspaceConfigRoot, name, display, myWSFlag);
			int index = -1;
			index = CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.BinarySearch(testconfig, testconfig);
			WorkspaceConfig config;
			if (index >= 0) {
				config = CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs[index] as WorkspaceConfig;
				config.Display = display;
				config.myWorkspace = myWSFlag;
			}
			else {
				CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.Add(testconfig);
				config = testconfig;
			}
			makeDirty();

			return config;
		}

		internal void deleteWorkspaceConfig(string name) {

			WorkspaceConfig testconfig = new WorkspaceConfig(CSection.Header.WorkspaceRoot.WorkspaceConfigRoot, name, false, false);
			int index = -1;
			index = CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.BinarySearch(testconfig, testconfig);
			if (index >= 0) {
				CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.RemoveAt(index);
				makeDirty();
			}
		}

		/// <summary>
		/// The rename is skipped entirely when a config named newName already exists, so two
		/// configs never end up with the same name.
		/// </summary>
		internal void renameWorkspaceConfig(string oldName, string newName) {
			WorkspaceConfig testconfig = new WorkspaceConfig(CSection.Header.WorkspaceRoot.WorkspaceConfigRoot, newName, false, false);
			int index = -1;
			index = CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.BinarySearch(testconfig, testconfig);
			if (index >= 0) {
				return;
			}
			testconfig.Name = oldName;
			index = CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs.BinarySearch(testconfig, testconfig);
			if (index >= 0) {
				WorkspaceConfig config = CSection.Header.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs[index] as WorkspaceConfig;
				config.Name = newName;
				makeDirty();
			}
		}
		#endregion

		#region Workspace functions


		/// <summary>
		/// Returns null when the name is already taken. New workspaces get empty menu and toolbar
		/// lists and a set of windows read from the registry.
		/// </summary>
		public Workspace CreateWorkspace(string name) {
			if (CSection.Header.WorkspaceRoot.IndexOf(name) >= 0)
				return null;
			Workspace ws = new Workspace(CSection.Header.WorkspaceRoot);
			ws.Name = name;
			ws.WSPopRoot = new WSPopRoot(ws);
			ws.WSPopRoot.WSPops = new ArrayList();
			ws.WSToolbarRoot = new WSToolbarRoot(ws);
			ws.WSToolbarRoot.WSToolbars = new ArrayList();
			ws.WSESWRoot = new WSESWRoot(ws);
			ws.WSESWRoot.WSESWs = new ArrayList();
			ws.WSESWRoot.PopulateFromRegistry();
			CSection.Header.WorkspaceRoot.Workspaces.Add(ws);
			makeDirty();
			return ws;
		}

		/// <summary>
		/// Clones a workspace from the source workspace.
		/// </summary>
		/// <param name="wsFrom">Source Workspace</param>
		/// <param name="insertBefore">Where to insert new Workspace (before or at end of list)</param>
		/// <returns>The new workspace</returns>
		public Workspace CloneWorkspace(Workspace wsFrom, CustWrap sourceCUI, object insertBefore, ref ContainerCloneAction cAction) {
			// An insertBefore that is not in the list cancels the clone without any change.
			int insertIndex = -1;
			WorkspaceRoot myWSRoot = CSection.Header.WorkspaceRoot;
			if (insertBefore != null) {
				insertIndex = myWSRoot.Workspaces.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			bool nameFreeFlag = true;
			if (myWSRoot.Workspaces != null) {
				foreach (Workspace ws in myWSRoot.Workspaces) {
					// Name collision is checked without regard to case. The generated Rename names
					// below are compared with case.
					if (String.Compare(wsFrom.Name, ws.Name, true) == 0) {
						nameFreeFlag = false;
						break;
					}
				}
			}
			string newName = wsFrom.Name;
			Workspace retVal = null;
			bool addRetVal = true;
			int incr;
			if (nameFreeFlag) {
				// CreateWorkspace appends the workspace, so it is removed again and placed at
				// insertIndex further down.
				retVal = CreateWorkspace(newName);
				myWSRoot.Workspaces.Remove(retVal);
			}
			else {
				switch (cAction) {
				case ContainerCloneAction.Rename:
					incr = 1;
					while (!nameFreeFlag) {
						// Produces "Copy of" plus the name plus a number starting at 1, for
						// example "Copy of Drafting1", then 2, until the name is free.
						newName = LocalResources.GetString("CSTW_CopyOf") + wsFrom.Name + incr.ToString();
						nameFreeFlag = true;
						foreach (Workspace ws in myWSRoot.Workspaces) {
							if (newName == ws.Name) {
								nameFreeFlag = false;
								break;
							}
						}
						incr++;
					}
					retVal = CreateWorkspace(newName);
					myWSRoot.Workspaces.Remove(retVal);
					break;
				case ContainerCloneAction.Replace:
					// Replace reuses the workspace with that exact name and clears its menus and
					// toolbars. Only the window entries are cleared for every path.
					foreach (Workspace ws in myWSRoot.Workspaces) {
						if (newName == ws.Name) {
							retVal = ws;
							break;
						}
					}
					if (retVal == null)
						throw new ArgumentNullException();
					retVal.WSPopRoot.WSPops.Clear();
					retVal.WSToolbarRoot.WSToolbars.Clear();
					addRetVal = false;
					break;
				case ContainerCloneAction.Check:
					throw new DuplicateContainerException();
				}
			}
			if (addRetVal) {
				if (insertIndex >= 0)
					myWSRoot.Workspaces.Insert(insertIndex, retVal);
				else
					myWSRoot.Workspaces.Add(retVal);
			}
			retVal.WSESWRoot.WSESWs.Clear();
			foreach (WSESW oldesw in wsFrom.WSESWRoot.WSESWs) {
				WSESW newesw = new WSESW(retVal.WSESWRoot, oldesw);
				retVal.WSESWRoot.WSESWs.Add(newesw);
			}
			foreach (WSPop oldwspop in wsFrom.WSPopRoot.WSPops) {
				WSPop newwspop = new WSPop(retVal.WSPopRoot, oldwspop);
				retVal.WSPopRoot.WSPops.Add(newwspop);
				// Menus owned by the source file, unless it is the enterprise file, are matched in
				// this file by alias or otherwise cloned. The workspace entry is repointed to the
				// local copy. Cloning uses Check, so a clone hitting an existing menu name throws
				// DuplicateContainerException.
				if ((oldwspop.MenuGroup == sourceCUI.getMenuGroupName()) && (sourceCUI != Document.EnterpriseCUIFile))
				{
					PopMenu oldpop = sourceCUI.getPopMenu(oldwspop.pUID);
					if (oldpop != null) {
						PopMenu newpop = null;
						foreach (string s in oldpop.Aliases) {
							newpop = CSection.MenuGroup.MenuRoot.PopMenuRoot.getPopWithAlias(s);
							if (newpop != null)
								break;
						}
						ContainerCloneAction ca = ContainerCloneAction.Check;
						if (newpop == null) {
							newpop = CloneMenu(oldpop, sourceCUI, CSection.MenuGroup.MenuRoot.PopMenuRoot, null, ref ca);
						}
						newwspop.MenuGroup = getMenuGroupName();
						newwspop.pUID = newpop.UID;
					}
				}
			}
			foreach (WSToolbar oldwstb in wsFrom.WSToolbarRoot.WSToolbars) {
				WSToolbar neww = new WSToolbar(retVal.WSToolbarRoot, oldwstb);
				retVal.WSToolbarRoot.WSToolbars.Add(neww);
				if (sourceCUI != null && oldwstb.MenuGroup == sourceCUI.getMenuGroupName() && sourceCUI != Document.EnterpriseCUIFile)
				{
					Toolbar oldtb = sourceCUI.getToolbar(oldwstb.pUID);
					if (oldtb != null) {
						Toolbar newtb = null;
						foreach (string s in oldtb.Aliases) {
							newtb = CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(s);
							if (newtb != null)
								break;
						}
						ContainerCloneAction ca = ContainerCloneAction.Check;
						if (newtb == null) {
							newtb = CloneToolbar(oldtb, false, sourceCUI, CSection.MenuGroup.MenuRoot.ToolbarRoot, insertBefore, ref ca);
						}
						neww.MenuGroup = getMenuGroupName();
						neww.pUID = newtb.UID;
					}
				}
			}
			retVal.ScreenMenus = wsFrom.ScreenMenus;
			retVal.ScrollBars = wsFrom.ScrollBars;
			retVal.LayoutModelTabs = wsFrom.LayoutModelTabs;
			retVal.StartOn = wsFrom.StartOn;
			retVal.Description = wsFrom.Description;
			// The clone is always listed in the configs as displayed.
			UpdateWorkspaceConfig(newName, true, false);
			makeDirty();
			return retVal;
		}

		/// <summary>
		/// Starts a batch update of one workspace, used together with UpdateESW, UpdateWSPop and
		/// UpdateWSToolbar. It remembers the workspace in currWorkspace. For an existing workspace,
		/// its windows, menus and toolbars are cleared so the following calls rebuild them.
		/// </summary>
		public Workspace UpdateWorkspace(string Name, string UID, string scrollBars, string screenMenus, string layoutModelTabs, string startOn) {
			bool update = false;
			Workspace ws = getWorkspace(Name);
			if (ws == null) {
				int index = -1;
				index = CSection.Header.WorkspaceRoot.IndexOf(Name); 
				if (index >= 0) {
					ws = CSection.Header.WorkspaceRoot.Workspaces[index] as Workspace;
					ws.Name = Name;
					update = true;
				}
				else {
					ws = new Workspace(CSection.Header.WorkspaceRoot);
					ws.Name = Name;
					ws.UID = UID;
				}
			}
			else
				update = true;
			if (ws == null)
				return null;
			ws.Name = Name;
			TypeConverter tcOn = TypeDescriptor.GetConverter(typeof(OnOffIgnoreToggle));
			TypeConverter tcModelLayout = TypeDescriptor.GetConverter(typeof(ModelLayoutIgnoreToggle));
			// Null strings leave the current setting unchanged. Non-null values must be names the
			// enum converters accept, in the invariant culture.
			if (screenMenus != null)
				ws.ScreenMenus = (OnOffIgnoreToggle)tcOn.ConvertFromInvariantString(screenMenus);
			if (scrollBars != null)
				ws.ScrollBars = (OnOffIgnoreToggle)tcOn.ConvertFromInvariantString(scrollBars);
			if (layoutModelTabs != null)
				ws.LayoutModelTabs = (OnOffIgnoreToggle)tcOn.ConvertFromInvariantString(layoutModelTabs);
			if (startOn != null)
				ws.StartOn = (ModelLayoutIgnoreToggle)tcModelLayout.ConvertFromInvariantString(startOn);
			if (!update)
				CSection.Header.WorkspaceRoot.Workspaces.Add(ws);
			else {
				ws.WSESWRoot.WSESWs.Clear();
				ws.WSPopRoot.WSPops.Clear();
				ws.WSToolbarRoot.WSToolbars.Clear();
			}
			currWorkspace = ws;
			makeDirty();
			return ws;
		}

		/// <summary>
		/// Ends the batch begun by UpdateWorkspace by saving and clearing currWorkspace. It returns
		/// false if no batch is open.
		/// </summary>
		public bool UpdateWorkspaceComplete() {
			if (currWorkspace == null)
				return false;
			Save();
			currWorkspace = null;
			return true;
		}

		public Workspace getWorkspace(string wsName) {
			Workspace ws = null;
			if (CSection.Header == null || CSection.Header.WorkspaceRoot == null || CSection.Header.WorkspaceRoot.Workspaces == null)
				return null;
			foreach (Workspace w in CSection.Header.WorkspaceRoot.Workspaces) {
				if (String.Compare(w.Name, wsName, true) == 0) {
					ws = w;
					break;
				}
			}
			return ws;
		}

		internal void deleteWorkspace(string wsName) {
			Workspace ws = getWorkspace(wsName);
			if (ws == null)
				return;
			CSection.Header.WorkspaceRoot.Workspaces.Remove(ws);
			deleteWorkspaceConfig(wsName);
			makeDirty();
		}

		internal void renameWorkspace(string wsName, string newName) {
			Workspace ws = getWorkspace(wsName);
			if (ws == null)
				return;
			ws.Name = newName;
			renameWorkspaceConfig(wsName, newName);
			makeDirty();
		}



		public WSESW UpdateESW(string Name,
			string UID,
			int display,
			string dockFloat,
			string allowDock,
			string autoHide,
			string useTransparency,
			int transparencyAmount,
			string orientation,
			int float_x,
			int float_y,
			int float_dx,
			int float_dy,
			int dock_x,
			int dock_y,
			int dock_dx,
			int dock_dy,
			string defaultGroup,
			string className,
			string commandName,
			int commandPosition) {


			// Works only inside a batch. It needs a UID or a class name. Lookup is by UID first,
			// then by class name; when both fail, a new entry is created.
			if (currWorkspace == null || className == null && UID == null)
				return null;

			bool update = false;
			WSESW wsesw = null;
			if (UID != null)
				wsesw = uidTable[UID] as WSESW;

			if (wsesw == null) {
				// If the id is not found, try looking it up by its class name.
				int index = -1;
				index = currWorkspace.WSESWRoot.IndexOf(className);
				if (index >= 0) {
					wsesw = currWorkspace.WSESWRoot.WSESWs[index] as WSESW;
					update = true;
				}
				else {
					wsesw = new WSESW(currWorkspace.WSESWRoot, className);
					wsesw.UID = UID;
				}
			}
			else
				update = true;
			if (wsesw == null)
				return null;
			// move the UI version of the ESW to the new interface
			wsesw.Name = Name;
			wsesw.Display = (YesNoIgnoreToggle)display;

			TypeConverter cvDockFloat = TypeDescriptor.GetConverter(wsesw.DockFloat);
			if (dockFloat != null)
				wsesw.DockFloat = (DockedFloatingIgnoreToggle)cvDockFloat.ConvertFromInvariantString(dockFloat);
			TypeConverter cvYesNo = TypeDescriptor.GetConverter(wsesw.AllowDock);
			TypeConverter cvOnOf = TypeDescriptor.GetConverter(wsesw.AutoHide);
			if (allowDock != null)
				wsesw.AllowDock = (YesNoIgnoreToggle)cvYesNo.ConvertFromInvariantString(allowDock);
			if (autoHide != null)
				wsesw.AutoHide = (OnOffIgnoreToggle)cvOnOf.ConvertFromInvariantString(autoHide);
			if (useTransparency != null)
				wsesw.UseTransparency = (YesNoIgnoreToggle)cvYesNo.ConvertFromInvariantString(useTransparency);
			wsesw.TransparencyAmountProperty = transparencyAmount;
			// Orientation is always converted, so it must be a valid name even when the other
			// strings are null.
			wsesw.Orientation = (ESWOrient)TypeDescriptor.GetConverter(wsesw.Orientation).ConvertFromInvariantString(orientation);
			wsesw.xval = float_x;
			wsesw.yval = float_y;
			wsesw.Width = float_dx;
			wsesw.Height = float_dy;
			wsesw.dockxval = dock_x;
			wsesw.dockyval = dock_y;
			wsesw.dockwidth = dock_dx;
			wsesw.dockheight = dock_dy;

			wsesw.DefaultGroup = defaultGroup;
			wsesw.ClassName = className;
			wsesw.CommandName = commandName;
			wsesw.CommandPosition = commandPosition;


			if (!update)
				currWorkspace.WSESWRoot.WSESWs.Add(wsesw);
			return wsesw;
		}

		/// <summary>
		/// Returns null without change when the menu is already in the workspace for that menu
		/// group.
		/// </summary>
		public WSPop CreateWSPop(Workspace ws, PopMenu pop, string frmMenugrp) {
			WSPop wsPop = ws.WSPopRoot.FindWSPop(pop.UID, frmMenugrp);
			if (wsPop != null)
				return null;
			wsPop = new WSPop(ws.WSPopRoot, pop.UID);
			wsPop.MenuGroup = frmMenugrp;
			wsPop.Display = 1;
			ws.WSPopRoot.WSPops.Add(wsPop);
			makeDirty();
			return wsPop;
		}

		public void AddWSPopToAllWorkspaces(PopMenu pop, CustWrap cui) {
			if (CSection.Header == null || CSection.Header.WorkspaceRoot == null || CSection.Header.WorkspaceRoot.Workspaces == null)
				return;
			foreach (Workspace ws in CSection.Header.WorkspaceRoot.Workspaces) {
				CreateWSPop(ws, pop, cui.getMenuGroupName());
			}
		}

		public void RemoveWSPopFromAllWorkspaces(PopMenu pop, CustWrap cui) {
			if (CSection.Header == null || CSection.Header.WorkspaceRoot == null || CSection.Header.WorkspaceRoot.Workspaces == null)
				return;
			foreach (Workspace ws in CSection.Header.WorkspaceRoot.Workspaces) {
				WSPop wspop = FindWSPop(ws, pop, cui.getMenuGroupName());
				if (wspop != null) {
					ws.WSPopRoot.WSPops.Remove(wspop);
					makeDirty();
				}
			}
		}

		public WSPop FindWSPop(Workspace ws, PopMenu popmenu, string menuGroup) {
			if (ws == null || popmenu == null)
				throw new ArgumentNullException();
			foreach (WSPop oldwspop in ws.WSPopRoot.WSPops) {
				if (oldwspop.pUID == popmenu.UID
					&& oldwspop.MenuGroup == menuGroup) {
					return oldwspop;
				}
			}
			return null;
		}
		/// <summary>
		/// This adds a partial file name to the loaded workspace, 
		/// and will put the file in the command line list..
		/// </summary>
		/// <param name="partialFileName">CUI file name to add</param>
		/// <returns>true always</returns>
		public bool AddPartialMenu(string partialFileName) {
			EnsureHeaderSection();
			CSection.Header.CommonConfiguration.CommonItems.AddPartialMenu(partialFileName, null);
			// This will make the partial config file load the appropriate stuff into the
			//  workspaces. 
			Document doc = new Document(partialFileName);
			// Toolbars flagged as shown and menus that have a menu-bar alias are added to every
			// workspace.
			if (doc != null)
				addToolbarsAndMenusToWorkspace(doc.CUIFile);
			makeDirty();
			return true;
		}

		private void addToolbarsAndMenusToWorkspace(CustWrap cui) {
			// The ToolbarRoot and PopMenuRoot lists may be null in a partial file, so each is
			// checked.
			if (cui.CSection.MenuGroup.MenuRoot.ToolbarRoot != null && cui.CSection.MenuGroup.MenuRoot.ToolbarRoot.Toolbars != null)
			// add any flagged toolbars to all workspace by default 
				foreach (Toolbar tb in cui.CSection.MenuGroup.MenuRoot.ToolbarRoot.Toolbars) {
					if (tb.ToolbarVisible == ToolbarVisible.show)
						AddWSToolbarToAllWorkspaces(tb, cui);
				}
			if (cui.CSection.MenuGroup.MenuRoot.PopMenuRoot != null && cui.CSection.MenuGroup.MenuRoot.PopMenuRoot.PopMenus != null)
			// Insert any flagged pop menus onto the menu bar.
				foreach (PopMenu pm in cui.CSection.MenuGroup.MenuRoot.PopMenuRoot.PopMenus)
				{
					if (pm.getPopAlias() != null)
						AddWSPopToAllWorkspaces(pm, cui);
				}
		}

		/// <summary>
		/// This adds a partial CUI to the loaded workspace, 
		/// and will put the file in the command line list..
		/// 
		/// NOTE: only the toolbars and menus that are visible or top level
		/// are placed in the workspace  - not ALL toolbars and menus
		/// </summary>
		/// <param name="partialFile">CUI file to add</param>
		/// <returns>true always</returns>

		public bool AddPartialMenu(CustWrap partialFile) {
			EnsureHeaderSection();

			CSection.Header.CommonConfiguration.CommonItems.AddPartialMenu(partialFile.FileName, null);
			string popAlias;
			// Top-level menus of the partial file are placed on the profile's menu bar before the
			// partial file is registered as a child.
			foreach (PopMenu pm in partialFile.CSection.MenuGroup.MenuRoot.PopMenuRoot.PopMenus) {
				if (pm.TopLevelMenu) {
					popAlias = pm.getPopAlias();
					if (popAlias!= null && popAlias.Length > 0)
						partialFile.InsertOnMenuBar(popAlias);
				}
			}

			addToolbarsAndMenusToWorkspace(partialFile);
			addPartialCUI(partialFile);

			makeDirty();
			return true;
		}
		/// <summary>
		/// Removes a partial CUI from the current CUI
		/// </summary>
		/// <param name="cuiFile">CUI File to Remove</param>
		/// <returns>true ALWAYS</returns>
		public bool RemovePartialMenu(CustWrap cuiFile) {
			// The child is unlinked before its entry is removed from the header.
			removePartialCUI(cuiFile);
			return RemovePartialMenu(cuiFile.FileName);
		}

		/// <summary>
		/// Remove a Partial CUI from the current CUI
		/// but does NOT reset the current workspace
		/// </summary>
		/// <param name="fileName">CUI File Name</param>
		/// <returns>true ALWAYS</returns>
		public bool RemovePartialMenu(string fileName) {
			EnsureHeaderSection();
			CSection.Header.CommonConfiguration.CommonItems.RemovePartialMenu(fileName);
			makeDirty();
			return true;
		}

		public bool ReplacePartialMenuName(string newFile, string oldFile) {
			EnsureHeaderSection();
			CSection.Header.CommonConfiguration.CommonItems.ReplacePartialMenu(newFile, oldFile);
			makeDirty();
			return true;
		}

		/// <summary>
		/// Works only inside a batch. An entry is found by its target UID and menu group, and is
		/// created when missing.
		/// </summary>
		public WSPop UpdateWSPop(string UID, string menuGroup, string pUID, int display) {
			if (currWorkspace == null || menuGroup == null || (pUID == null && UID == null))
				return null;
			bool update = false;
			WSPop wsPop = currWorkspace.WSPopRoot.FindWSPop(pUID, menuGroup);
			if (wsPop != null) {
				update = true;
			}
			else {
				wsPop = new WSPop(currWorkspace.WSPopRoot, pUID);
				wsPop.UID = UID;
			}
			if (wsPop == null)
				return null;
			wsPop.Display = display;
			wsPop.MenuGroup = menuGroup;
			if (!update)
				currWorkspace.WSPopRoot.WSPops.Add(wsPop);
			makeDirty();
			return wsPop;
		}
		// DnD functions
		public WSToolbar CreateWSToolbar(Workspace ws, Toolbar tb, CustWrap tbFile) {
			// Returns null when this toolbar from this menu group is already in the workspace.
			WSToolbar wstb = ws.WSToolbarRoot.FindWSTB(tb.UID, tbFile.getMenuGroupName());
			if (wstb != null)
				return null;
			wstb = new WSToolbar(tb, tbFile.getMenuGroupName(), ws.WSToolbarRoot);
			ws.WSToolbarRoot.WSToolbars.Add(wstb);
			makeDirty();
			return wstb;
		}

		public void AddWSToolbarToAllWorkspaces(Toolbar tb, CustWrap cui) {
			if (CSection.Header == null || CSection.Header.WorkspaceRoot == null || CSection.Header.WorkspaceRoot.Workspaces == null)
				return;
			foreach (Workspace ws in CSection.Header.WorkspaceRoot.Workspaces) {
				WSToolbar wtbar = CreateWSToolbar(ws, tb, cui);
				if (wtbar != null)
					wtbar.Display = 1;
			}
		}

		public void RemoveWSToolbarFromAllWorkspaces(Toolbar tb, CustWrap cui) {
			if (CSection.Header == null || CSection.Header.WorkspaceRoot == null || CSection.Header.WorkspaceRoot.Workspaces == null)
				return;
			foreach (Workspace ws in CSection.Header.WorkspaceRoot.Workspaces) {
				WSToolbar wtbar = FindWSToolbar(ws, tb, cui.getMenuGroupName());
				if (wtbar != null) {
					ws.WSToolbarRoot.WSToolbars.Remove(wtbar);
					makeDirty();
				}
			}
		}
		public WSToolbar FindWSToolbar(Workspace ws, Toolbar toolbar, string menuGroup) {
			if (ws == null || toolbar == null)
				throw new ArgumentNullException();
			foreach (WSToolbar oldwstb in ws.WSToolbarRoot.WSToolbars) {
				if (oldwstb.pUID == toolbar.UID
					&& oldwstb.MenuGroup == menuGroup) {
					return oldwstb;
				}
			}
			return null;
		}
		/// <summary>
		/// Works only inside a batch. The orientation integer is cast directly to ToolbarOrient.
		/// </summary>
		public WSToolbar UpdateWSToolbar(string UID, string menuGroup, string pUID, int display, int toolbarOrient, int float_x, int float_y, int rows, int dock_row, int dock_column) {
			if (currWorkspace == null || menuGroup == null || (pUID == null && UID == null))
				return null;
			bool update = false;
			WSToolbar wsToolbar = null;
			wsToolbar = currWorkspace.WSToolbarRoot.FindWSTB(pUID, menuGroup);
			if (wsToolbar != null) {
				update = true;
			}
			else {
				wsToolbar = new WSToolbar(pUID, currWorkspace.WSToolbarRoot);
				wsToolbar.UID = UID;
			}
			if (wsToolbar == null)
				return null;
			wsToolbar.Display = display;
			wsToolbar.MenuGroup = menuGroup;
			wsToolbar.ToolbarOrient = (ToolbarOrient)toolbarOrient;
			wsToolbar.xval = float_x;
			wsToolbar.yval = float_y;
			wsToolbar.rows = rows;
			wsToolbar.dockrow = dock_row;
			wsToolbar.dockcolumn = dock_column;
			if (!update)
				currWorkspace.WSToolbarRoot.WSToolbars.Add(wsToolbar);
			makeDirty();
			return wsToolbar;
		}
		public void RemoveWSPop(Workspace ws, WSPop wspop) {
			ws.WSPopRoot.WSPops.Remove(wspop);
			makeDirty();
		}
		public void RemoveWSPop(Workspace ws, PopMenu popmenu, string frmMenugrp) {
			WSPop wsPop = FindWSPop(ws, popmenu, frmMenugrp);
			if (wsPop != null) {
				ws.WSPopRoot.WSPops.Remove(wsPop);
				makeDirty();
			}
		}

		public void RemoveWSToolbar(Workspace ws, WSToolbar wstb) {
			ws.WSToolbarRoot.WSToolbars.Remove(wstb);
			makeDirty();
		}

		public void RemoveWSToolbar(Workspace ws, Toolbar toolbar, string frmMenugrp) {
			WSToolbar wsTb = FindWSToolbar(ws, toolbar, frmMenugrp);
			if (wsTb != null) {
				ws.WSToolbarRoot.WSToolbars.Remove(wsTb);
				makeDirty();
			}
		}
		#endregion

		#region Customize functions
		/// <summary>
		/// When a menu group already exists it is renamed, not duplicated.
		/// </summary>
		private bool CreateMenuGroup(string grpName) {
			if(CSection.MenuGroup != null) {
				setMenuGroup(grpName);
				return true;
			}//if
			return CSection.CreateMenuGroup(grpName);

		}

		/// <summary>
		/// Renames the menu group.
		/// </summary>
		/// <param name="grpName">The new name of the menugroup.</param>
		/// <returns>The operation result.</returns>
		/// <remarks>This method tries to maintain dependenceies on the menugroup:
		/// <list type="bullet">
		/// <item><description>Partial customization files are informed on the new menugroup name.</description></item>
		/// <item><description>Workspace items are updated to reflect the new menugroup name.</description></item></list>
		/// </remarks>
		public bool RenameMenuGroup(string grpName)
		{
			// The menu group is renamed first, then everything that refers to it by name is
			// updated. The return value is false when there is no menu group.
			if(CSection.MenuGroup != null) {
				string oldName = getMenuGroupName();
				setMenuGroup(grpName);
				updateDependentMenuGroup(oldName, grpName);
				Document.UpdateMenuGroup(CSection.MenuGroup, new MenuGroupNameChangedEventArgs(oldName));
				makeDirty();
				return true;
			}
			else
				return false;
		}
		#endregion

		#region Macro functions
		private MacroGroup CreateMacroGroup(string grpName) {
			// Determine if there already is a group with this name
			MacroGroup grp = null;
			grp = GetMacroGrpByName(grpName);
			if (grp != null)
				return grp;
			// New macro groups are flagged by whether the build environment is active. This
			// determines which group GetMacroGrp picks later.
			grp = new MacroGroup(grpName, IsBldEnv(), CSection.MenuGroup);

			CSection.MenuGroup.MacroGroups.Add(grp);
			return grp;
		}

		public MacroGroup GetMacroGrpByName(string grpName) {
			if (CSection.MenuGroup.MacroGroups != null) {
				foreach (MacroGroup grp in CSection.MenuGroup.MacroGroups) {
					if (grp.Name == grpName)
						return grp;
				}
				// The user group is created on demand
				if (grpName == UserMacroGrp) {
					MacroGroup userGrp = new MacroGroup(UserMacroGrp, IsBldEnv(), CSection.MenuGroup);
					CSection.MenuGroup.MacroGroups.Add(userGrp);
					return userGrp;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the macro group new macros go to.
		/// </summary>
		public MacroGroup GetMacroGrp() {
			// In the build environment a class-A group is preferred. Otherwise the first
			// non-class-A group is used. When neither exists, the result falls back to the "User"
			// group, created if needed.
			if (CSection.MenuGroup.MacroGroups != null) {
				if (IsBldEnv()) {
					foreach (MacroGroup grp in CSection.MenuGroup.MacroGroups) {
						if (grp.IsClassA())
							return grp;
					}
				}
				foreach (MacroGroup grp in CSection.MenuGroup.MacroGroups) {
					if (!grp.IsClassA())
						return grp;
				}
			}
			return GetMacroGrpByName(UserMacroGrp);
		}


		/// <summary>
		/// This call will create a new blank macro in the Menu Macros collection,
		/// which will show up in the CUI Customize Commands treeview for immediate customization.
		/// </summary>
		/// <returns> The new blank macro.</returns>
		public MenuMacro CreateNewMenuMacro() {
			MacroGroup musr = GetMacroGrp();

			string macroName = LocalResources.GetString("CSTW_DefaultMacroName");
			string newName = macroName;
			bool found = true;
			ArrayList childList = musr.MenuMacros;
			int count = childList.Count;
			int cnt = 0;
			// Picks the first unused suffix starting at 1, such as Name1, Name2 and so on. Names
			// are checked ordinally, and only within the chosen group.
			while (found) {
				cnt++; // we want newMenugroupX where X starts at 1
				newName = macroName + cnt.ToString();
				found = false;
				for (int i = 0; i < count; i++) {
					if (String.CompareOrdinal(((MenuMacro)childList[i]).macro.Name, newName) == 0) {
						found = true;
						break;
					}
				}
			}
			MenuMacro menuMacro = new MenuMacro(musr, newName, "^C^C", null);
			musr.AddMacro(menuMacro);
			return menuMacro;
		}

		private MenuMacro CreateMenuMacro(MacroGroup grp, string name, string command, string tag) {
			return CreateMenuMacro(grp, name, command, tag, null, MacroType.Any, null, null, null, MatchHeuristics.Lenient);
		}

		private MenuMacro CreateMenuMacro(MacroGroup grp, string name, string command, string tag, string labelID) {
			return CreateMenuMacro(grp, name, command, tag, null, MacroType.Any, null, null, labelID, MatchHeuristics.Lenient);
		}

		private MenuMacro CreateMenuMacro(MacroGroup grp, string name, string command, string tag, MacroType mType, string labelID) {
			return CreateMenuMacro(grp, name, command, tag, null, mType, null, null, labelID, MatchHeuristics.Lenient);
		}

		private MenuMacro CreateMenuMacro(MacroGroup grp, string name, string command, string tag, string helpStr,
			string smlImage, string lgImage, string labelID) {
			return CreateMenuMacro(grp, name, command, tag, helpStr, MacroType.Any, smlImage, lgImage, labelID, MatchHeuristics.Lenient);
		}

		/// <summary>
		/// This allows for a consistent find of a macro based on a name/command.
		/// </summary>
		private string getNameCommand(string name, string command) {
			// The key is the lower-cased name followed by the lower-cased command. For "Line" with
			// "^C^C_line" the key is "line^c^c_line". A null name adds nothing to the key.
			string retVal = ((name!=null) ? name.ToLower() : String.Empty) + command.ToLower();
			return retVal;
		}

		private string getNameCommand(MenuMacro menuMac) {
			string retVal = ((menuMac.macro.Name!=null)? menuMac.macro.Name.ToLower() : String.Empty) + menuMac.macro.Command.ToLower();
			return retVal;
		}

		public enum MatchHeuristics {
			Lenient, Strict
		}

		private MenuMacro CreateMenuMacro(MacroGroup grp, string name, string command, string tag,
			string helpStr, MacroType mType,
			string smlImage, string lgImage, string labelID, MatchHeuristics action) {

			if (command == null) {
				return null;
			}
			if (grp == null) {
				grp = this.GetMacroGrpByName(UserMacroGrp);
				if (grp == null) {
					grp = CreateMacroGroup(UserMacroGrp);
				}
			}
			// Existing macros are reused before a new one is made. First the name and command must
			// both match. In Lenient mode the command alone is tried next, so two labels running
			// the same non-empty command share one macro, which the Merge call updates.
			MenuMacro existMacro = findSimilarMacro(name, command, mType);
			if(existMacro == null && action == MatchHeuristics.Lenient && !Util.IsEmpty(command))
			{
				existMacro = findSimilarMacro(null, command, mType);
			}
			if (existMacro != null) {
				existMacro.Merge(name, helpStr, mType, smlImage, lgImage);
			} else {
				 //get an auto-named menu macro
				MenuMacro macro = new MenuMacro(grp, name, command, tag, helpStr, mType, smlImage, lgImage, labelID);
				AddToMigrateMap(macro.UID, tag);
				grp.MenuMacros.Add(macro);
				// Only the first macro with a given name and command goes into the table. Later
				// duplicates do not overwrite it, and macros with an empty command are never
				// entered.
				if (macro.macro.Command != null && macro.macro.Command.Length > 0 && !nameAndCommandTable.Contains(getNameCommand(macro))) {
					nameAndCommandTable.Add(getNameCommand(macro), macro);
				}
				return macro;
			}
			return existMacro;
		}

		/// <summary>
		/// Strict matching means legacy items reuse a macro only when both name and command match,
		/// never on the command alone.
		/// </summary>
		private MenuMacro LegacyCreateMenuMacro(MacroGroup grp, string name, string command, string tag,
			MacroType mType, string labelID) {
			return CreateMenuMacro(grp, name, command, tag, null, mType, null, null, labelID, MatchHeuristics.Strict);
		}
		#endregion

		#region Popup functions
		private PopMenu CreatePopMenu(string name) {
			return CreatePopMenu(name, null, null);
		}

		private PopMenu CreatePopMenu(string name, string tag) {
			return CreatePopMenu(name, null, tag, null);
		}

		private PopMenu CreatePopMenu(string name, string tag, string labelID) {
			return CreatePopMenu(name, null, tag, labelID);
		}


		private PopMenu CreatePopMenu(string name, string[] aliasList) {
			return CreatePopMenu(name, aliasList, null, null);
		}

		private PopMenu CreatePopMenu(string name, string[] aliasList, string tag, string labelID) {
			if ((getMenuObj(tag)) != null) {
				tag = null;
			}
			PopMenu pop = new PopMenu(name, aliasList, tag, labelID, CSection.MenuGroup.MenuRoot.PopMenuRoot);

			if (CSection.MenuGroup.MenuRoot.PopMenuRoot.AddPopMenu(pop)) {
				return pop;
			}
			else return null;
		}

		private PopMenuItem CreatePopMenuItem(PopMenu pop, MenuMacro menuMac, string name) {
			PopMenuItem popItem = new PopMenuItem(menuMac, name, pop);
			this.AddPopMenuItem(pop, popItem, null);
			return popItem;
		}

		// the sub menu and popMenuItem alignment is taken into consideration in AddPopMenuItem
		// insertBefore could be PopMenuItem or popWithin
		private bool AddPopMenuItem(PopMenu pop, PopMenuItem popItem, object insertBefore) {
			// When insertBefore is not found, the item is appended.
			if (pop.PopMenuItems == null) {
				pop.PopMenuItems = new PopMenuItemCollection();
			}


			int insertIndex = -1;

			// there is an index to insert to
			if (insertBefore != null) {
				insertIndex = pop.PopMenuItems.IndexOf(insertBefore);
			}


			if (insertIndex != -1) {
				pop.PopMenuItems.Insert(insertIndex, popItem);
			}
			else {
				pop.PopMenuItems.Add(popItem);
			}

			return true;
		}

		private PopMenuRef CreatePopMenuRef(PopMenu pop, PopMenu popToRef) {
			return CreatePopMenuRef(pop, popToRef, null);
		}

		// create a reference type of submenu
		// insertBefore could be PopMenuItem or PopMenuRef
		private PopMenuRef CreatePopMenuRef(PopMenu pop, PopMenu popToRef, object insertBefore) {
			PopMenuRef popRef = NewPopMenuRef(pop, popToRef);
			if (popRef != null) AddPopMenuRef(pop, popRef, insertBefore);

			return popRef;
		}

		/// <summary>
		/// A menu used as a submenu has its aliases cleared here, because only top-level or
		/// shortcut menus are addressed by alias. The referenced menu itself is modified.
		/// </summary>
		internal PopMenuRef NewPopMenuRef(PopMenu pop, PopMenu popToRef) {
			popToRef.Aliases = null;
			return new PopMenuRef(popToRef, pop);
		}

		private bool AddPopMenuRef(PopMenu pop, PopMenuRef popRef, object insertBefore) {
			if (pop.PopMenuItems == null) {
				pop.PopMenuItems = new PopMenuItemCollection();
			}

			int insertIndex = -1;

			if (insertBefore != null) {
				insertIndex = pop.PopMenuItems.IndexOf(insertBefore);
			}

			if (insertIndex != -1) {
				pop.PopMenuItems.Insert(insertIndex, popRef);
			}
			else {
				pop.PopMenuItems.Add(popRef);
			}

			return true;
		}

		public PopMenuItem CreatePopMenuSeparator(PopMenu pop) {
			PopMenuItem popItem = new PopMenuItem(pop);
			this.AddPopMenuItem(pop, popItem, null);
			return popItem;
		}
		#endregion

		#region Toolbar functions

		/// <summary>
		/// This function adds a new toolbar to the toolbarList
		/// </summary>
		/// <returns> The new toolbar.</returns>
		public Toolbar CreateToolbar(string name) {
			return CreateToolbar(name, null, new string[] { name }, true, ToolbarOrient.floating, 200, 200, 1, null);
		}

		public Toolbar CreateToolbar(string name, string UID, string[] aliasList, bool bToolbarOn,
			ToolbarOrient orient, int xval, int yval, int rows, string labelID) {

			Toolbar toolbar = new Toolbar(CSection.MenuGroup.MenuRoot.ToolbarRoot);
			if (labelID != null)
				toolbar.SerializedName = new XlateString(name, labelID);
			else
				toolbar.Name = name;
			toolbar.Description = null;
			if (UID != null)
				toolbar.UID = UID;
			toolbar.Aliases = aliasList;
			toolbar.ToolbarItems = new ToolbarItemCollection(toolbar);
			toolbar.ToolbarOrient = orient;
			if (bToolbarOn)
				toolbar.ToolbarVisible = ToolbarVisible.show;
			else
				toolbar.ToolbarVisible = ToolbarVisible.hide;
			toolbar.xval = xval;
			toolbar.yval = yval;
			toolbar.rows = rows;

			if (CSection.MenuGroup.MenuRoot.ToolbarRoot.Toolbars == null)
				CSection.MenuGroup.MenuRoot.ToolbarRoot.Toolbars = new ToolbarCollection();
			CSection.MenuGroup.MenuRoot.ToolbarRoot.Toolbars.Add(toolbar);
			return toolbar;
		}

		public ToolbarButton CreateToolbarSeparator(Toolbar toolbar) {
			ToolbarButton tbb = new ToolbarButton(toolbar);
			this.AddToolbarItem(toolbar, tbb, null);
			return tbb;
		}

		public ToolbarButton CreateToolbarButton(Toolbar toolbar, string macro, string name) {
			ToolbarButton tbb = new ToolbarButton(macro, name, toolbar);
			this.AddToolbarItem(toolbar, tbb, null);
			return tbb;
		}

		//add to the toolbar's toolbarItems list
		public bool AddToolbarItem(Toolbar toolbar, Object tbItem, object insertBefore) {
			if (toolbar.ToolbarItems == null) {
				toolbar.ToolbarItems = new ToolbarItemCollection(toolbar);
			}


			int insertIndex = -1;

			// there is an index to insert to
			if (insertBefore != null) {
				insertIndex = toolbar.ToolbarItems.IndexOf(insertBefore);
			}


			if (insertIndex != -1) {
				toolbar.ToolbarItems.Insert(insertIndex, tbItem);
			}
			else {
				toolbar.ToolbarItems.Add(tbItem);
			}

			toolbar.FireModifiedEvent();
			return true;
		}

		public ToolbarControl CreateToolbarControl(Toolbar toolbar, ControlType control) {
			ToolbarControl tbb = new ToolbarControl(control, toolbar);
			this.AddToolbarItem(toolbar, tbb, null);
			return tbb;
		}

		public ToolbarFlyout CreateToolbarFlyout(Toolbar toolbar,
			string name, string uid, string refToolbar,
			string smlImage, string lgImage, bool bToolbarOwnIcon) {
			ToolbarFlyout tbb = new ToolbarFlyout(toolbar);
			tbb.UID = uid;
			tbb.FlyoutName = name;
			tbb.pTargetAlias = refToolbar;
			tbb.SmallImage = smlImage;
			tbb.LargeImage = lgImage;
			tbb.UseOwnIcon = bToolbarOwnIcon;
			this.AddToolbarItem(toolbar, tbb, null);
			return tbb;
		}
		#endregion


		#region Conv
		/// <summary>
		/// This is the Callback function passed to
		/// the parser.  For an explanation of the
		/// structure of all the structs please look into
		/// ManItemData class
		/// </summary>
		public int BuildMenu(ManItemData mcurrent) {
			// The return value is the number of warnings for this line. Labels and tags are
			// trimmed first so that all later checks and alias lookups see clean text.
			int retVal = 0;
			mcurrent.pLabel_string = mcurrent.pLabel_string.Trim();
			mcurrent.pTag_string = mcurrent.pTag_string.Trim();
			switch (mcurrent.nNewToken) {
			case (int)MenuSection.MENUGROUP_SECTION:
				if (mcurrent.pLabel_string == null) {
					string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"), mcurrent.nFileLine,
						LocalResources.GetString("CSTW_Conv_Warning_NoMenuGroupName"));
					if (bShowMsgBox) {
						System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
					}
					else {
						Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
						doc.Editor.WriteMessage(msg);
					}
					retVal += 1;
				}
				else if (CreateMenuGroup(mcurrent.pLabel_string) != true) {
					string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"), mcurrent.nFileLine,
						LocalResources.GetString("CSTW_Conv_Warning_TooManyMenuGroups"));
					if (bShowMsgBox) {
						System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
					}
					else {
						Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
						doc.Editor.WriteMessage(msg);
					}
					// A second menu-group definition aborts parsing by reporting the maximum error
					// count.
					retVal = Parser.nMaxErrs;
				}
				else {
					// The macro group is named after the menu group with "Macros" appended. For
					// menu group "ACAD" it is "ACADMacros".
					string newName = mcurrent.pLabel_string + "Macros";
					currMacroGrp = CreateMacroGroup(newName);
				}
				break;
			case (int)MenuSection.BUTTON_SECTION:
      case (int)MenuSection.AUX_SECTION:
      case (int)MenuSection.POP_SECTION:
      case (int)MenuSection.IMAGE_SECTION:
      case (int)MenuSection.SCREEN_SECTION:
      case (int)MenuSection.TABLET_SECTION:
      case (int)MenuSection.ACCELERATORS_SECTION:
      case (int)MenuSection.HELPSTRINGS_SECTION:
      case (int)MenuSection.TOOLBARS_SECTION:

        //Need a menugroup to proceed
        if (this.CSection.MenuGroup == null ||
          this.CSection.MenuGroup.Name == null)
        {
          //Default the MNU file name in this case
          string menuGroupDefaultName = null;

          menuGroupDefaultName =
            System.IO.Path.GetFileNameWithoutExtension(this.CUIFileName);

          if (menuGroupDefaultName == null ||
            menuGroupDefaultName.Length == 0)
            menuGroupDefaultName = "GROUP";

          CreateMenuGroup(menuGroupDefaultName);
        }

				// Starting a new section closes any submenus left open by the previous POP
				// section.
				if (currPopMenu != null)
					TerminateAllOpenSubMenus();

				section = (MenuSection)mcurrent.nNewToken;


				//but if we are beginning a new screen menu,
				//  then they might be aliases, and the aliaslist is
				// cleared and the label is added
				aliasList.Clear();

					//The alias is optional now.. but declare it here as a swap space
				if (mcurrent.nNewToken != (int)MenuSection.TOOLBARS_SECTION)
					aliasList.Add(mcurrent.pLabel_string);
				bNewSection = true;
				break;

			case (int)MenuSection.SUB_SECTION:
				if (this.CSection.MenuGroup == null)
				{
					string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"),
						mcurrent.nFileLine,
						LocalResources.GetString("CSTW_Conv_Warning_MenuGroupFirst"));
					if (bShowMsgBox)
					{
            System.Windows.Forms.MessageBox.Show(
               msg,
               LocalResources.GetString("CSTW_Conv_Warning_Title"));
					}
					else
					{
						Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
						doc.Editor.WriteMessage(msg);
					}
					retVal += 1;
				}
				else
				{
					aliasList.Add(mcurrent.pLabel_string);
					bNewSection = true;
				}
				break;

      case (int)MenuSection.SUB_SECTION_LINE:
        if (this.CSection.MenuGroup == null) {
          string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"),
            mcurrent.nFileLine,
            LocalResources.GetString("CSTW_Conv_Warning_MenuGroupFirst"));
          if (bShowMsgBox) {
            System.Windows.Forms.MessageBox.Show(
               msg,
               LocalResources.GetString("CSTW_Conv_Warning_Title"));
          } else {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            doc.Editor.WriteMessage(msg);
          }
          retVal += 1;
        } else {
          aliasList.Add(mcurrent.pLabel_string);
          bNewSection = true;
          // The start line is kept for the next screen menu created, which may come from a blank
          // line or from the first item.
          startLine = mcurrent.nStartLine;
        }
        break;


			case (int)MenuSection.BLANK_LINE:
				if (section == MenuSection.SCREEN_SECTION) {
					//if its a new screen menu, then we create a shell,
					//then we can use it next time around to put the 
					//new commands in
					if (bNewSection && aliasList.Count > 0) {
            currScreenMenu = CSection.MenuGroup.MenuRoot.ScreenMenuRoot.CreateEmptyScreenMenu(
								(string)aliasList[0], StringArrayUtils.FromCollection(aliasList), startLine);

						aliasList.Clear();
						bNewSection = false;
					}
					if (currScreenMenu != null)
						currScreenMenu.AddBlankLine();
				}
				break;

			case (int)MenuSection.ITEM_STRING:
				string labelID = null;
				string labelidtmp = null;
				// NOW SUPPORTS MULTIPLE labelID !
				do {
					labelidtmp = GetLabelID(ref mcurrent.pLabel_string);
					if (labelidtmp != null)
						labelID = labelidtmp;
				} while (labelidtmp != null);
				switch (section) {
				case MenuSection.TOOLBARS_SECTION:
					//New toolbar?
					if (bNewSection) {
						// See if this line really describes a new toolbar
						if (mcurrent.kToolType != 0) {	// not a standard toolbar line
							string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"), mcurrent.nFileLine,
								LocalResources.GetString("CSTW_Conv_Warning_ToolbarDef"));
							if (bShowMsgBox) {
								System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
							}
							else {
								Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
								doc.Editor.WriteMessage(msg);
							}
							retVal += 1;
						}
						// Make sure we have a valid name for the toolbar
						else if (mcurrent.pLabel_string == null || mcurrent.pLabel_string.Length == 0) {
							retVal += 1;
						}
						else {
							// Make it legal by substuting underscores for spaces
							string alias = mcurrent.pLabel_string;
							alias.Trim();
							// Spaces become underscores. "Draw Tools" gives the alias
							// "Draw_Tools". It is added only if no alias differing just in case is
							// already present.
							alias = alias.Replace(" ", "_");


							if (Util.CaseInsensitiveIndexOf(aliasList, alias) == -1)
								aliasList.Add(alias);
							// add a new toolbar
							currToolbar = CreateToolbar(mcurrent.pLabel_string,
								mcurrent.pTag_string, StringArrayUtils.FromCollection(aliasList),
								mcurrent.bToolbarOn, (ToolbarOrient)mcurrent.kOrientation,
								mcurrent.nXCoordinate, mcurrent.nYCoordinate, mcurrent.nRow, labelID);
							AddToMigrateMap(currToolbar.UID, mcurrent.pTag_string);


							aliasList.Clear();
							bNewSection = false;
						}
					}
					else {
						// Is the toolbar alias set?
						if (mcurrent.kToolType == 0) {	// standard toolbar line
							string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"),
								mcurrent.nFileLine,
								LocalResources.GetString("CSTW_Conv_Warning_NoToolbarAlias"));
							if (bShowMsgBox) {
								System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
							}
							else {
								Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
								doc.Editor.WriteMessage(msg);
							}
							retVal += 1;
						}
						// Add the items on the toolbar
						else {
							// Toolbar separator
							if (mcurrent.kToolType == 4) {
								CreateToolbarSeparator(currToolbar);
							}

							// Handle Standard buttons
							if (mcurrent.kToolType == 1) {
								MenuMacro menuMac = CreateMenuMacro(currMacroGrp, mcurrent.pLabel_string, mcurrent.pExec_string, mcurrent.pTag_string,
																																null, mcurrent.pSmlImage, mcurrent.pLgImage, labelID);
								CreateToolbarButton(currToolbar, menuMac.UID, mcurrent.pLabel_string);
							}
							// Handle Control buttons
							if (mcurrent.kToolType == 3) {
								CreateToolbarControl(currToolbar, (ControlType) mcurrent.kControlType);
							}

							// Handle Flyouts.
							if (mcurrent.kToolType == 2) {
								ToolbarFlyout flySub = CreateToolbarFlyout(currToolbar, mcurrent.pLabel_string,
									mcurrent.pTag_string, mcurrent.pToolAlias,
									mcurrent.pSmlImage, mcurrent.pLgImage, mcurrent.bToolbarOwnIcon);
								AddToMigrateMap(flySub.UID, mcurrent.pTag_string);

							}
						}
					}
					break;

				case MenuSection.HELPSTRINGS_SECTION:
					if (m_migrateHelpStringsTable == null) {
            m_migrateHelpStringsTable = new Hashtable(initArraySize);
					}

					XlateString strID = new XlateString();
					if ((labelID == null) || labelID.Length == 0) {
						// Help strings without an ID get one from the UID table, so each one can
						// be resolved later.
						labelID = this.UIDTable.IssueStringID(strID);
					}

					strID.Text = mcurrent.pLabel_string;
					strID.UID = labelID;

					// When a tag repeats, the first help string for it is kept, because tags are
					// compared upper-cased.
					XlateString simString = m_migrateHelpStringsTable[mcurrent.pTag_string.ToUpper()] as XlateString;
					if (simString != null) {
						break;
					}

					m_migrateHelpStringsTable.Add(mcurrent.pTag_string.ToUpper(), strID);
					break;

				case MenuSection.ACCELERATORS_SECTION:
					if (mcurrent.pKey == null || mcurrent.pKey.Length == 0) {
						string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"),
							mcurrent.nFileLine, LocalResources.GetString("CSTW_Conv_Warning_NoAccel"));
						if (bShowMsgBox) {
							System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
						}
						else {
							Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
							doc.Editor.WriteMessage(msg);
						}
						retVal += 1;
						break;
					}

					if (mcurrent.pAccelKeys == null || mcurrent.pAccelKeys.Length == 0) {
						if (!mcurrent.bUseVirtual) {
							string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"),
								mcurrent.nFileLine, LocalResources.GetString("CSTW_Conv_Warning_NoModifier"));
							if (bShowMsgBox) {
								System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
							}
							else {
								Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
								doc.Editor.WriteMessage(msg);
							}
							retVal += 1;
							break;
						}
					}

					//r12mcs shortcut menu figures out the name by
					// putting together the pAccelKeys + pKey (if present)
					if (!mcurrent.bUseTag) {
						string AccName = null;
						if (mcurrent.pAccelKeys == null || mcurrent.pAccelKeys.Length == 0) {
							AccName = mcurrent.pKey;
						}
						else {
							AccName = mcurrent.pAccelKeys + "+" + mcurrent.pKey;
						}
						MenuMacro mMacro = CreateMenuMacro(currMacroGrp, AccName, mcurrent.pExec_string, mcurrent.pTag_string);

						CSection.MenuGroup.MenuRoot.AcceleratorRoot.AddAccelerator(mMacro, mcurrent.pAccelKeys, mcurrent.pKey, mcurrent.bUseVirtual);
						break;
					}
					// Setup the accel based on the macro
					MenuMacro menuMacro = (MenuMacro) uidTable[mcurrent.pTag_string];
					if (menuMacro == null) {
						break;
					}
					this.CSection.MenuGroup.MenuRoot.AcceleratorRoot.AddAccelerator(menuMacro, mcurrent.pAccelKeys, mcurrent.pKey, mcurrent.bUseVirtual);
					break;

				case MenuSection.BUTTON_SECTION:
					if (bNewSection) {
						currBtnGroup = CSection.MenuGroup.MenuRoot.DigitizerButtonRoot.AddButtonGroup(StringArrayUtils.FromCollection(aliasList));
            currBtnNamePrefix = LocalResources.GetString("CSTW_Conv_ButtonMacro");
						bNewSection = false;
						aliasList.Clear();
					}
					if (currBtnGroup != null) {
						// btnCnt is shared by all button and AUX groups and is never reset. Macro
						// numbering therefore continues across groups instead of restarting at 1.
						string macroName = string.Format(currBtnNamePrefix, btnCnt);
						MenuMacro btnMacro = LegacyCreateMenuMacro(currMacroGrp, macroName, mcurrent.pExec_string, mcurrent.pTag_string, MacroType.Legacy, null);
						currBtnGroup.AddButton(btnMacro);
						btnCnt++;
					}
					break;

				case MenuSection.AUX_SECTION:
					//Starting a new AUX button group?
					if (bNewSection) {
						currBtnGroup = CSection.MenuGroup.MenuRoot.MouseButtonRoot.AddButtonGroup(StringArrayUtils.FromCollection(aliasList));
						currBtnNamePrefix = LocalResources.GetString("CSTW_Conv_ButtonMacro");
						bNewSection = false;
						aliasList.Clear();
					}
					if (currBtnGroup != null) {
						string macroName = string.Format(currBtnNamePrefix, btnCnt);
						MenuMacro mMacro = CreateMenuMacro(currMacroGrp, macroName, mcurrent.pExec_string, mcurrent.pTag_string);

						currBtnGroup.AddButton(mMacro);
						btnCnt++;
					}
					break;

				case MenuSection.IMAGE_SECTION:
					//test if label is null.. if so then enter in the pSldname
					if (mcurrent.pLabel_string == null || mcurrent.pLabel_string.Length == 0)
					{
						mcurrent.pLabel_string = mcurrent.pSldname;
					}

					if (bNewSection) {
						currIconMenu = CSection.MenuGroup.MenuRoot.ImageMenuRoot.AddImageMenu(mcurrent.pLabel_string, StringArrayUtils.FromCollection(aliasList));
						aliasList.Clear();
						bNewSection = false;
					}
					else {
						MenuMacro mMacro = LegacyCreateMenuMacro(currMacroGrp, mcurrent.pLabel_string, mcurrent.pExec_string, mcurrent.pTag_string, MacroType.Legacy, labelID);
						currIconMenu.AddMenuItem(mMacro, mcurrent.pSldname, mcurrent.pSldlib);
					}
					break;
				case MenuSection.TABLET_SECTION: 
						if( bNewSection) {
							currTabletMenu = CSection.MenuGroup.MenuRoot.TabletMenuRoot.AddTabletMenu(StringArrayUtils.FromCollection(aliasList));

							bNewSection = false;
						}
						// An exec string of a single backslash marks an empty tablet cell.
						if (mcurrent.pExec_string.Trim() == "\\") {
							currTabletMenu.AddBlankLine();
						}
						else {
							string lab;
							// An unlabeled tablet item is named after the section's first alias
							// plus its exec string. The alias list is not cleared for tablet
							// sections, so that alias stays available for every item in the
							// section.
							if (mcurrent.pLabel_string != null && mcurrent.pLabel_string.Length > 0)
								lab = mcurrent.pLabel_string;
							else
                lab = aliasList[0] + mcurrent.pExec_string;
							MenuMacro mMacro;
							mMacro = LegacyCreateMenuMacro(currMacroGrp, lab, mcurrent.pExec_string, mcurrent.pTag_string, MacroType.Legacy, null);
							currTabletMenu.AddTabletMenuItem(mMacro);
						}
					break;		

				case MenuSection.SCREEN_SECTION:
					if (bNewSection) {
            currScreenMenu = CSection.MenuGroup.MenuRoot.ScreenMenuRoot.CreateEmptyScreenMenu(
							(string)aliasList[0], StringArrayUtils.FromCollection(aliasList), startLine);
						aliasList.Clear();
						bNewSection = false;
					}
					if ((Util.IsEmpty(mcurrent.pLabel_string)) && (Util.IsEmpty(mcurrent.pExec_string))) {
						currScreenMenu.AddBlankLine();
					}
					else {
						MenuMacro mMacro = LegacyCreateMenuMacro(currMacroGrp, mcurrent.pLabel_string, mcurrent.pExec_string, mcurrent.pTag_string, MacroType.Legacy, labelID);
						currScreenMenu.AddMenuItem(mMacro);
					}
					break;

				case MenuSection.POP_SECTION:
					if (!mcurrent.bSeparator &&
						!mcurrent.bEndHeir) {
						if (mcurrent.pLabel_string == null ||
							mcurrent.pLabel_string.Length == 0) {
							string msg = string.Format(LocalResources.GetString("CSTW_Conv_Warning"),
								mcurrent.nFileLine,
								LocalResources.GetString("CSTW_Conv_Warning_NoMenuLabel"));
							if (bShowMsgBox) {
								System.Windows.Forms.MessageBox.Show(msg, LocalResources.GetString("CSTW_Conv_Warning_Title"));
							}
							else {
								Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
								doc.Editor.WriteMessage(msg);
							}
							retVal += 1;
							break;
						}
					}

					// A label of the form "/Xtext" names its mnemonic letter X explicitly. The two
					// prefix characters are dropped and X is searched in what is left. For "/tPrint
					// Setup" the label becomes "Print Setup", the match is found at index 4, and
					// the result is "Prin&t Setup".
					if (mcurrent.pLabel_string.StartsWith("/")) {
						string status = mcurrent.pLabel_string[1].ToString();
						mcurrent.pLabel_string = mcurrent.pLabel_string.Remove(0, 2);
						int pos = mcurrent.pLabel_string.ToUpper().IndexOf(status.ToUpper());
						if (pos >= 0)
							mcurrent.pLabel_string = mcurrent.pLabel_string.Insert(pos, "&");
					}
					else if (mcurrent.bMnemonic) {
						// if contains an Mnemonic, add an "&"
						int pos = mcurrent.pLabel_string.ToUpper().IndexOf(Char.ToUpper((char)mcurrent.Mnemonic));
						if (pos >= 0)
							mcurrent.pLabel_string = mcurrent.pLabel_string.Insert(pos, "&");
					}

					// PopMenu for the first time
					if (bNewSection) {
						currPopMenu = CreatePopMenu(mcurrent.pLabel_string, StringArrayUtils.FromCollection(aliasList), mcurrent.pTag_string, labelID);

						// This enum lookup only reads the label. Its result is not stored.
						MacroType type = (MacroType) EnumDescConverter.GetEnumValue(typeof(MacroType), mcurrent.pLabel_string, (object)MacroType.Any);
						aliasList.Clear();
						bNewSection = false;
					}
					else if (mcurrent.bPopup) {
						// Entering a submenu saves the current menu on the stack. The matching end
						// marker later links the submenu into it.
						popStack.Push(currPopMenu);
						currPopMenu = CreatePopMenu(mcurrent.pLabel_string, mcurrent.pTag_string, labelID);
					}
					else {
						// Check for blank line.
						if (mcurrent.bSeparator) {
							CreatePopMenuSeparator(currPopMenu);
						}
						else if (!Util.IsEmpty(mcurrent.pLabel_string)) {
							string lab;
							lab = mcurrent.pLabel_string;

							// The label is converted to its display name only when a drawing
							// database is available.
							if (HostApplicationServices.WorkingDatabase != null) {
								lab = XlateStringRef.GetDisplayName(lab);
							}
							MenuMacro mMacro = CreateMenuMacro(currMacroGrp, lab, mcurrent.pExec_string, mcurrent.pTag_string, currType, labelID);
							CreatePopMenuItem(currPopMenu, mMacro, mcurrent.pLabel_string);
						}
						// Each end marker closes one nesting level. The submenu just finished is
						// linked into the menu popped from the stack, and that menu becomes
						// current again. Extra end markers beyond the stack depth are ignored.
						if (mcurrent.bEndHeir) {
							for (int row = 0; row < mcurrent.nEnd_count; row++) {
								if (popStack.Count > 0) {
									PopMenu popContainer = (PopMenu)popStack.Pop();
									if (popContainer != null) {
										this.CreatePopMenuRef(popContainer, currPopMenu);
										currPopMenu = popContainer;
									}
								}
							}// for nend_count
						}//if bEndHier
					}// if ! label
					break;
				default:
					break;
				} // switch section
				break;
			default:
				break;
			} // switch nNewToken
			return retVal;
		}

		/// <summary>
		/// Closes every submenu still open at the end of a section or file. Each open submenu is
		/// referenced from its parent, working up the stack, and currPopMenu is then cleared so the
		/// next POP section starts fresh. This does nothing when there is no current menu or
		/// nothing is nested.
		/// </summary>
		private void TerminateAllOpenSubMenus() {
			if (this.currPopMenu == null) {
				return;
			}
			if (this.popStack == null || this.popStack.Count == 0) {
				return;
			}
			PopMenu popContainer = (PopMenu) popStack.Pop();
			while (popContainer != null) {
				CreatePopMenuRef(popContainer, currPopMenu);
				currPopMenu = popContainer;

				if (popStack.Count <= 0) {
					break;
				}
				popContainer = (PopMenu) popStack.Pop();
			}
			currPopMenu = null;
		}

		//It is very stricit - the XMX_ and _XMX must be the only text...
		//Only one label ID will be retrieved..
		//also returns to label without XMX
		private string GetLabelID(ref string label) {
			// Pulls one label ID out of a label wrapped as XMX_id_XMX and strips the wrapper from
			// the label passed by reference. Both markers must be present, or null is returned and
			// the label is left alone. For "XMX_ID_Open_XMX Open", open is 0 and close is 11, so
			// the ID is Substring(4, 7) = "ID_Open". Remove(0, 15) then leaves " Open". The caller
			// loops until null is returned, so when there are several wrappers the last ID found
			// wins.
			string labelID = null;

			int open = label.IndexOf("XMX_", 0);

			if (open != -1) {
				int close = label.IndexOf("_XMX", 0);

				// Both tags must be present
				if (close == -1) {
					return null;
				}

				// strip the begining tag off
				labelID = label.Substring(open + 4,
					close - (open + 4));

				// Remove the tag from the string
				label = label.Remove(open, close + 4 - open);
			}
			return labelID;
		}

		#endregion

		#region <Toolbars> functions
		/// <summary>
		/// Generates the default toolbar name with the first suffix, starting at 1, that is free
		/// both as a name and as an alias.
		/// </summary>
		public Toolbar CreateToolbar() {
			bool nameFree = false;
			string TBName = null;
			string tmp = LocalResources.GetString("CSTW_DefaultTBName");
			int cnt = 1;
			while (!nameFree) {
				TBName = tmp + cnt.ToString();
				nameFree = CSection.MenuGroup.MenuRoot.ToolbarRoot.IsNameFree(TBName);
				// Make sure there is not an alias with the same name.
				if (nameFree && CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(TBName) != null) {
					nameFree = false;
				}
				cnt++;
			}
			makeDirty();


			return CreateToolbar(TBName);
		}

		public ToolbarButton CreateToolbarButtonSeparator(Toolbar tb, object insertBefore) {
			if (tb == null)
				return null;

			ToolbarButton tbb = new ToolbarButton(tb);
			this.AddToolbarItem(tb, (Object)tbb, insertBefore);
			makeDirty();
			return tbb;
		}

		public ToolbarButton CreateToolbarButton(Toolbar tb, MenuMacro menuMac, string name, object insertBefore) {
			if (tb == null)
				return null;
			ToolbarButton tbb = new ToolbarButton(menuMac.UID, name, tb);
			this.AddToolbarItem(tb, (Object)tbb, insertBefore);
			makeDirty();
			return tbb;
		}

		public ToolbarControl CreateToolbarControl(Toolbar tb, ControlType type, object insertBefore) {
			if (tb == null)
				return null;
			ToolbarControl tbc = new ToolbarControl(type, tb);
			this.AddToolbarItem(tb, (Object)tbc, insertBefore);
			makeDirty();
			return tbc;
		}

		/// <summary>
		/// The flyout refers to the other file's toolbar through its menu group and first alias.
		/// </summary>
		public ToolbarFlyout CreateFlyout(Toolbar tb, Toolbar from, CustSection cuiFrom, object insertBefore) {
			if (tb == null)
				return null;


			ToolbarFlyout tbf = NewFlyout(tb, from, cuiFrom);
			this.AddToolbarItem(tb, (Object)tbf, insertBefore);
			makeDirty();
			return tbf;
		}
		public ToolbarFlyout NewFlyout(Toolbar tb, Toolbar from, CustSection cuiFrom) {
			if(tb==null)
				return null;
			string cuiLabel;
			cuiLabel = cuiFrom.MenuGroup.Name + from.Aliases[0];
			ToolbarFlyout tbf = new ToolbarFlyout(from.Name, from.Description, cuiFrom.MenuGroup.Name, from.Aliases[0], tb);
			return tbf;
		}
		#endregion
		#region PopupHelpers
		/// <summary>
		/// Adds the given menu alias of this menu group to the
		/// menu bar entries of the current user profile.
		/// </summary>
		private void InsertOnMenuBar(string alias) {
			// Writes the alias into the first free "popN" entry of the current profile's Menus
			// section, starting at pop1. The value is "MENUGROUP alias". For example, if pop1 and
			// pop2 exist, pop3 is written.
			if (HostApplicationServices.Current != null) {
				IConfigurationSection userConfig = Autodesk.AutoCAD.ApplicationServices.Application.UserConfigurationManager.OpenCurrentProfile();
				IConfigurationSection section = userConfig.OpenSubsection("Menus");

				int cnt = 1;
				string tmp = null;
				bool found = true;
				while (found) {
					tmp = "pop" + cnt.ToString();
					found = section.Contains(tmp);
					cnt++;
				}
				string val = string.Format("{0} {1}",getMenuGroupName(),alias);
				section.WriteProperty(tmp, val);
			}//if hostapp
		}//insertOnMenuBar
		#endregion

		#region Popup functions
		/// <summary>
		/// A top-level menu gets a generated alias and is placed on the menu bar. A non-top-level
		/// menu gets no alias.
		/// </summary>
		public PopMenu CreatePopMenu(bool topLevelPop) {
			//for the default name, start with something like newPopupX
			// and then make sure little x hasn't already been used yet
			bool nameFree = false;
			string PMName = null;
			string tmp = LocalResources.GetString("CSTW_DefaultPMName");
			int cnt = 1;
			while (!nameFree) {
				PMName = tmp + cnt.ToString();
				nameFree = CSection.MenuGroup.MenuRoot.PopMenuRoot.IsNameFree(PMName);
				cnt++;
			}
			string[] fakeAlias = null;
			//if it is a POP menu, it must have an alias in this container
			if (topLevelPop) {
				string[] tmpAliases = { CSection.MenuGroup.MenuRoot.PopMenuRoot.nextAlias(false)};
				fakeAlias = tmpAliases;
			}
			makeDirty();

			PopMenu popUp = CreatePopMenu(PMName, fakeAlias);
			if (popUp != null) {
				if (topLevelPop) {
					//insert it onto the menu bar using the alias
					InsertOnMenuBar(fakeAlias[0]);
				}
			}
			return popUp;
		}

		public PopMenuRef CreateSubmenu(PopMenu pm, PopMenu from, CustSection cuiFrom, object insertBefore) {
			// Associated with the New/Save issue potentially
			// Fixes the problem of weird tags in the that DON'T go away when they
			// remove our submenus, and then the MCS is saved out.
			makeDirty();
			return this.CreatePopMenuRef(pm, from, insertBefore);
		}

		/// <summary>
		/// This function creates a new shortcut menu.
		/// </summary>
		public PopMenu CreateShortcutMenu() {
			bool nameFree = false;
			string PMName = null;
			string tmp = LocalResources.GetString("CSTW_DefaultSMName");
			int cnt = 1;
			while (!nameFree) {
				PMName = tmp + cnt.ToString();
				nameFree = CSection.MenuGroup.MenuRoot.PopMenuRoot.IsNameFree(PMName);
				cnt++;
			}

			makeDirty();

			// Shortcut menus receive an alias from the shortcut series, because nextAlias is
			// called with true.
			string[] nextAlias = {CSection.MenuGroup.MenuRoot.PopMenuRoot.nextAlias(true)};
			return CreatePopMenu(PMName, nextAlias);
		}

		public MenuAccelerator CreateShortcutKey(MenuMacro mac, object insertBefore) {
			// Evaluate insertBefore
			int insertIndex = -1;
			// An insertBefore that is not in the list cancels the operation without any change.
			if (insertBefore != null) {
				insertIndex = this.CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			MenuAccelerator menAcc = new MenuAccelerator(mac, null, null, false, CSection.MenuGroup.MenuRoot.AcceleratorRoot);
			// string pAccelKeys, string pKey, public bool bUseVirtual
			if (menAcc != null) {
				if (insertIndex >= 0) {
					this.CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators.Insert(insertIndex, menAcc);
				}
				else {
					this.CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators.Add(menAcc);
				}
			}
			makeDirty();
			return menAcc;
		}

		public Override CreateTemporaryOverride(MenuMacro mac, object insertBefore) {
			// Evaluate insertBefore
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = this.CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			Override ovr = new Override(this.CSection.MenuGroup.MenuRoot.OverrideRoot, mac);
			if (ovr != null) {
				if (insertIndex >= 0) {
					this.CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides.Insert(insertIndex, ovr);
				}
				else {
					this.CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides.Add(ovr);
				}
			}
			makeDirty();
			return ovr;
		}

		/// <summary>
		/// Builds an override with a key-down item that runs the given macro and a key-up item that
		/// runs a new empty macro. It uses the first free default name, starting at 1. The key
		/// starts out empty and has to be set by the caller.
		/// </summary>
		public Override CreateTemporaryOverride(MenuMacro macro) {
			string nameFree = LocalResources.GetString("CSTW_DefaultTOName");
			string name;
			OverrideRoot overs = this.CSection.MenuGroup.MenuRoot.OverrideRoot;
			int num = 0;
			do {
				num++;
				name = nameFree + num.ToString();
			} while (!overs.IsNameFree(name));

			Override ovr = new Override(overs);
			ovr.Name = name;
			overs.AddOverride(ovr);
			if (ovr.OverrideItems == null) {
				ovr.OverrideItems = new ArrayList();
			}
			OverrideItem item = new OverrideItem(macro.UID, OverrideKeyState.Down, ovr);
			ovr.OverrideItems.Add(item);
			// The key-up macro is created in the group returned by GetMacroGrp, with its command
			// emptied so that releasing the key does nothing.
			MenuMacro newMacro = CreateNewMenuMacro();
			newMacro.macro.Command = String.Empty;
			item = new OverrideItem(newMacro.UID, OverrideKeyState.Up, ovr);
			ovr.OverrideItems.Add(item);

			ovr.Key = new OverrideKey(String.Empty);

			makeDirty();
			return ovr;
		}



		#endregion

		#region Button functions

		public ButtonItem CreateBlankButton(ButtonGroup btnGroup) {
			ButtonItem btn = new ButtonItem(btnGroup);

			btnGroup.ButtonItems.Add(btn);
			makeDirty();
			return btn;
		}

		public ButtonItem CreateButton(ButtonGroup btnGroup, string macro) {
			ButtonItem btn = new ButtonItem(btnGroup);
			btn.MacroID= macro;


			btnGroup.ButtonItems.Add(btn);
			makeDirty();
			return btn;
		}

		public void ButtonItemAssignMacro(ButtonItem btn, MenuMacro macro) {
			btn.MacroID = macro.UID;
		}

		/// <summary>
		/// Blanking a button means removing the macro
		/// </summary>
		/// <param name="btn"></param>
		public void BlankButtonItem(ButtonItem btn) {
			btn.MacroID = null;
			makeDirty();
		}

		public void BlankScreenMenuItem(ScreenMenuItem smi) {
			smi.MacroID = null;
			makeDirty();
		}

		public void BlankTabletMenuItem(TabletMenuItem tbi) {
			tbi.MacroID = null;
			makeDirty();
		}

		public void BlankImageMenuItem(ImageMenuItem imi) {
			imi.MacroID = null;
			makeDirty();
		}

		public void ScreenMenuItemAssignMacro(ScreenMenuItem smi, MenuMacro menuMac) {
			smi.MacroID = menuMac.UID;
		}

		public void ImageMenuItemAssignMacro(ImageMenuItem imi, MenuMacro menuMac) {
			imi.MacroID = menuMac.UID;
		}
		#endregion
		#region Screen Menu functions

		/// <summary>
		/// This function creates a new
		/// screen menu, appends it to the
		/// screen menu root and returns the reference
		/// so we can use it right away
		/// </summary>
		/// <returns> The screenMenu.</returns>
		public ScreenMenu CreateScreenMenu() {
			bool nameFree = false;
			string SMName = null;
			string tmp = LocalResources.GetString("CSTW_DefaultScMName");
			int cnt = 1;
			while (!nameFree) {
				SMName = tmp + cnt.ToString();
				nameFree = true;
				if (this.CSection.MenuGroup.MenuRoot.ScreenMenuRoot.ScreenMenus == null)
					break;
				foreach (ScreenMenu sm in this.CSection.MenuGroup.MenuRoot.ScreenMenuRoot.ScreenMenus) {
					if (SMName == sm.Name) {
						nameFree = false;
						break;
					}
				}
				cnt++;
			}
			ScreenMenu screenMenu = new ScreenMenu(CSection.MenuGroup.MenuRoot.ScreenMenuRoot, SMName);
			CSection.MenuGroup.MenuRoot.ScreenMenuRoot.AddScreenMenu(screenMenu);
			makeDirty();
			return screenMenu;

		}
		#endregion

		#region Image Menu functions

		/// <summary>
		/// This function creates a new
		/// image menu, appends it to the
		/// image menu root and returns the reference
		/// so we can use it right away
		/// </summary>
		/// <returns> The image. </returns>
		public ImageMenu CreateImageMenu() {
			bool nameFree = false;
			string imMenu = null;
			string tmp = LocalResources.GetString("CSTW_DefaultIMName");

			int cnt = 1;
			while (!nameFree) {
				imMenu = tmp + cnt.ToString();
				nameFree = true;
				if (this.CSection.MenuGroup.MenuRoot.ImageMenuRoot.ImageMenus == null)
					break;
				foreach (ImageMenu im in this.CSection.MenuGroup.MenuRoot.ImageMenuRoot.ImageMenus) {
					if (imMenu == im.DialogTitle) {
						nameFree = false;
						break;
					}
				}
				cnt++;
			}
			ImageMenu imageMenu = new ImageMenu(CSection.MenuGroup.MenuRoot.ImageMenuRoot, imMenu);
			CSection.MenuGroup.MenuRoot.ImageMenuRoot.AddImageMenu(imageMenu);
			makeDirty();
			return imageMenu;

		}

		#endregion

		#region ImageMenu slide functions

		/// <summary>
		/// This function appends a new image in the image
		/// menu's list of images
		/// </summary>
		/// <param name="im"></param>
		public ImageMenuItem CreateImageSlide(ImageMenu im, object insertBefore) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = im.ImageMenuItems.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			ImageMenuItem imi = new ImageMenuItem(im);
			if (insertIndex >= 0)
				im.ImageMenuItems.Insert(insertIndex, imi);
			else
				im.ImageMenuItems.Add(imi);
			makeDirty();
			return imi;
		}

		#endregion

		/// <summary>
		/// This function creates a new separator MenuItem and 
		/// returns a reference to it
		/// </summary>
		/// <param name="pm"></param>
		public PopMenuItem CreatePopMenuItemSeparator(PopMenu pm, object insertBefore) {
			if (pm == null)
				return null;
			PopMenuItem pmi = new PopMenuItem(pm);
			this.AddPopMenuItem(pm, pmi, insertBefore);
			makeDirty();
			return pmi;
		}

		/// <summary>
		/// This function creates a new MenuItem, appends it to the given popupMenu
		/// and returns a reference to it
		/// </summary>
		/// <param name="pm"></param>
		public PopMenuItem CreatePopMenuItem(PopMenu pm, MenuMacro menuMac, string name, object insertBefore) {
			if (pm == null)
				return null;
			PopMenuItem pmi = new PopMenuItem(menuMac, name, pm);
			this.AddPopMenuItem(pm, pmi, insertBefore);
			makeDirty();
			return pmi;
		}

		/// <summary>
		/// This function creates a new shortcut key for the
		/// given macro and returns a reference to it
		/// </summary>
		/// <param name="menuMac"></param>
		public MenuAccelerator CreateMenuAccelerator(MenuMacro menuMac, object insertBefore) {
			// Macro must not be null
			if (menuMac == null) {
				return null; // User tried to do an action without specifying a macro
			}

			MenuAccelerator acc = this.CSection.MenuGroup.MenuRoot.AcceleratorRoot.AddAccelerator(menuMac,
																																															null, null, false, insertBefore);

			makeDirty();
			return acc;
		}

		private TabletMenuItem createBlankTabletMenuItem(TabletMenu tm) {
			TabletMenuItem pmi = new TabletMenuItem(tm);
			return pmi;
		}

		/// <summary>
		/// This function creates a new blank MenuItem and returns a reference
		/// to it
		/// </summary>
		/// <param name="tm"></param>
		public TabletMenuItem CreateBlankTabletMenuItem(TabletMenu tm) {
			if (tm == null)
				throw new ArgumentNullException();

			tm.AddBlankLine();
			// The new blank line is the last item.
			return tm.TabletMenuItems[tm.TabletMenuItems.Count - 1] as TabletMenuItem;
		}

		/// <summary>
		/// Assigns the macro's UID to the tablet menu item.
		/// </summary>
		/// <param name="tmi"></param>
		/// <param name="menuMac"></param>
		public void TabletMenuItemAssignMacro(TabletMenuItem tmi, MenuMacro menuMac) {
			tmi.MacroID = menuMac.UID;
		}


		#region Workspace item functions

		/// <summary>
		/// This function copies a menu macro into this
		/// customization file, reusing a similar macro if one
		/// already exists.
		/// </summary>
		/// <param name="sourceMenuMacro"></param>
		public MenuMacro CloneMenuMacro(MenuMacro sourceMenuMacro, MacroCloneAction macroAction) {
			// Reuses a macro with the same name and command. It then tries command only, and the
			// collision action decides what happens. Replace overwrites the found macro, Check
			// throws, and Rename and UseExist keep it. Only when nothing similar exists is a copy
			// made.
			MenuMacro result = findSimilarMacro(sourceMenuMacro);
			MacroGroup musr = GetMacroGrp();
			if (result == null) {
				if (sourceMenuMacro.macro.Command.Length > 0)
					result = findSimilarMacro(null, sourceMenuMacro.macro.Command, sourceMenuMacro.macro.type);
				if (result == null)
					result = new MenuMacro(sourceMenuMacro, musr);
				else {
					string newName = null, macroName = LocalResources.GetString("CSTW_DefaultMacroName");
					bool nameFree = false;
					int cnt = 1;
					MenuMacro macTmp;
					switch (macroAction) {
					case MacroCloneAction.Replace: // Replace Macro
						result.Replace(sourceMenuMacro);
						break;

					case MacroCloneAction.Check:
						throw new DuplicateMacroException();

					case MacroCloneAction.Rename:
						while (!nameFree) {
							newName = macroName + cnt.ToString();
							macTmp = findSimilarMacro(newName, null, MacroType.Any);
							if (macTmp == null) {
								nameFree = true;
							}
							cnt++;
						}
						break;

					case MacroCloneAction.UseExist:
						break;
					}
				}
				if (result != null) {
					musr.AddMacro(result);
				}
			}
			makeDirty();
			return result;
		}

		public MenuMacro CloneMenuMacro(MenuMacro sourceMenuMacro) {
			MacroGroup musr = GetMacroGrp();
			MenuMacro retVal = new MenuMacro(sourceMenuMacro, musr);
			if (retVal != null)
				musr.AddMacro(retVal);
			makeDirty();
			return retVal;
		}

		/// <summary>
		/// Searches through the CUI for a MenuMacro
		/// that is named srcName AND ALSO has
		/// srcCommand as the command to execute
		/// </summary>
		/// <param name="srcName"></param>
		/// <param name="srcCommand"></param>
		/// <param name="srcType"></param>
		/// <returns></returns>
		private MenuMacro findSimilarMacro(string srcName, string srcCommand, MacroType srcType) {
			// Macros used by temporary overrides are never shared, so every override gets its own
			// macro.
			if (srcType == MacroType.Overrides)
				return null;

			if (CSection.MenuGroup.MacroGroups != null)
				foreach (MacroGroup mug in CSection.MenuGroup.MacroGroups) {
					foreach (MenuMacro mMac in mug.MenuMacros) {
						Macro item = mMac.macro;
						if (item.type == MacroType.Overrides)
							continue;
						// r12mcs doesn't consider Menu codes to be any different
						// unless a caMenu to other menus, so their macros names conflict
						if (!((srcType == MacroType.Legacy || item.type == MacroType.Legacy) && srcType != MacroType.Legacy)) {
							// A null name or command acts as a wildcard. Comparisons ignore case,
							// so "LINE" and "line" count as the same.
							if (srcName == null || (String.Compare(srcName, item.Name, true) == 0)) {
								if (srcCommand == null || (String.Compare(srcCommand, item.Command, true) == 0))
									return mMac;
							}
						}
					}
				}
			return null;
		}

		private MenuMacro findSimilarMacro(MenuMacro srcMacro) {
			Macro src = srcMacro.macro;
			return findSimilarMacro(src.Name, src.Command, src.type);
		}

		/// <summary>
		/// Returns the macro in this file to use for a source macro. The one with the same UID is
		/// kept when its name and command match, ignoring case. Otherwise a similar macro is looked
		/// for, and failing that the source macro is cloned.
		/// </summary>
		private MenuMacro getTargetMacro(string srcMacroID, CustWrap sourceCUI) {
			MenuMacro srcMacro = sourceCUI.getMenuMacro(srcMacroID);
			MenuMacro destMacro = null;
			if (srcMacro != null) {
				Macro srcMac = srcMacro.macro;
				Macro destMac = null;
				destMacro = getMenuMacro(srcMacroID);
				if (destMacro != null)
					destMac = destMacro.macro;
				// not already there OR different from the one in the destination
				if (destMac == null || (destMac.type == MacroType.Overrides) ||
					(string.Compare(srcMac.Name, destMac.Name, true) != 0) ||
					(string.Compare(srcMac.Command, destMac.Command, true) != 0)) {
					// Macro MUST be in the destination or we have to create it
					destMacro = findSimilarMacro(srcMac.Name, srcMac.Command, srcMac.type);
					if (destMacro == null) {
						destMacro = CloneMenuMacro(srcMacro);
					}
				}
			}
			return destMacro;
		}

		/// <summary>
		/// This function copies over the Tooltitem using the UID
		/// from the macro that was cloned.
		/// </summary>
		/// <param name="destinationTb"></param>
		/// <param name="sourceTBB"></param>
		/// <param name="sourceCUI"></param>
		/// <remarks>if the macro does not already exist in the destination
		/// we simply clone it from the source.</remarks>
		public ToolbarButton CloneToolbarButton(ToolbarButton sourceTBB, CustWrap sourceCUI, Toolbar destinationTb, object insertBefore, ref MacroCloneAction maction) {
			ToolbarButton tbb = null;

			if (!sourceTBB.IsSeparator) {
				// for dnd from another CUI, there are two steps - #1: get macro srcMacro, #2: find referenced macro in destMacro
				MenuMacro destMacro = getTargetMacro(sourceTBB.MacroID, sourceCUI);
				if (destMacro != null) {
					tbb = CreateToolbarButton(destinationTb, destMacro, sourceTBB.Name, insertBefore);
				}
				// else, could not create macro - no CHANGE to the destination CUI file
			}
			else {
				tbb = CreateToolbarButtonSeparator(destinationTb, insertBefore);
			}
			makeDirty();
			return tbb;
		}

		public ToolbarControl CloneToolbarControl(ToolbarControl sourceTBC, CustWrap sourceCUI, Toolbar destinationTb, object insertBefore) {
			ToolbarControl tbc = CreateToolbarControl(destinationTb, sourceTBC.Control, insertBefore);
			makeDirty();
			return tbc;
		}

		/// <summary>
		/// This function copies over the flyout along with the toolbar.
		/// </summary>
		/// <param name="sourceFlyout"></param>
		/// <param name="sourceCUI"></param>
		/// <param name="destinationTb"></param>
		/// <remarks>if the toolbar alias for the flyout does not already exist
		/// we clone away like a bandit!
		/// </remarks>
		public ToolbarFlyout CloneFlyout(ToolbarFlyout sourceFlyout, CustWrap sourceCUI, Toolbar destinationTb, object insertBefore, ref ContainerCloneAction cAction) {
			// Only for flyouts owned by the source file, excluding the enterprise file and
			// circular flyouts, is the target toolbar made available here, found by alias or
			// cloned. It returns null when the source toolbar for the flyout is missing.
			if (sourceCUI != null
				&& sourceFlyout.GetCUI() == sourceCUI && sourceFlyout.GetCUI() != Document.EnterpriseCUIFile && !sourceFlyout.IsCircular)
			{
				Toolbar destinationToolbar = sourceCUI.CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(sourceFlyout.UnqualifiedAlias);
				if (destinationToolbar == null) {
					// The toolbar referenced by the flyout is missing
					return null;
				}
				else {
					Toolbar retTlbr = null;
					// Try to see if this toolbar already exists
					if (destinationToolbar.Aliases.Length > 0) {
						foreach (string alias in destinationToolbar.Aliases) {
							retTlbr = CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(alias);
							if (retTlbr != null)
								break;
						}
					}

					// create the toolbar referenced by the flyout in the target file if not there
					if (retTlbr == null) {
						retTlbr = CloneToolbar(destinationToolbar, false, sourceCUI, CSection.MenuGroup.MenuRoot.ToolbarRoot, insertBefore, ref cAction);
					}
				} //else
			} // from a different CUI
      ToolbarFlyout clone = new ToolbarFlyout(sourceFlyout, destinationTb);
			this.AddToolbarItem(destinationTb, clone, insertBefore);
			makeDirty();
			return clone;
		} //method

		public Toolbar CloneToolbar(Toolbar sourceToolbar, bool generateNewName, CustWrap sourceCUI, ToolbarRoot destinationTbRoot, object insertBefore, ref ContainerCloneAction cAction) {
			Toolbar destToolbar = null;
			bool addIt = true;
			// boolean variable used to make sure the same toolbar is not added
			// Only happens in the situation of drag and drop between different CUI
			// AND if they specify to create a new toolbar out of an item of the CUI

			string dupAlias = null;
			// A toolbar is a duplicate when its name is taken or any of its aliases exists here.
			// Check throws, Rename makes a renamed copy, and Replace overwrites in place without
			// adding.
			bool dupExists = !CSection.MenuGroup.MenuRoot.ToolbarRoot.IsNameFree(sourceToolbar.Name.ToString());

			if (!dupExists && sourceToolbar.Aliases.Length > 0) {
				foreach (string alias in sourceToolbar.Aliases) {
					destToolbar = CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(alias);
					if (destToolbar != null) {
						dupExists = true;
						dupAlias = alias;
						break;
					}
				}
			}
			if (dupExists)
			{
				if (cAction == (ContainerCloneAction) ContainerCloneAction.Check) {
					throw new DuplicateContainerException(dupAlias);
				}

				else if (cAction == (ContainerCloneAction) ContainerCloneAction.Rename) {
					int cnt = 0;
					string toolName = LocalResources.GetString("CSTW_CopyOf") + sourceToolbar.Name.ToString();
					// The loop continues only while the name is taken and also present as an
					// alias. Suffixes start after the plain "Copy of" name, giving 1, 2 and so on.
					while (!CSection.MenuGroup.MenuRoot.ToolbarRoot.IsNameFree(toolName)
						&& CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(toolName) != null) {
						cnt++;
						toolName = LocalResources.GetString("CSTW_CopyOf") + sourceToolbar.Name.ToString() + cnt.ToString();
					}
					destToolbar = new Toolbar(sourceToolbar, destinationTbRoot);
					//Ensure unique
					destToolbar.Name = toolName;
					// Aliases already used in the target root are dropped from the copy, so
					// aliases stay unique.
					destToolbar.Aliases = stripDuplicateAliases(
						StringArrayUtils.Add(destToolbar.Aliases, toolName),
						destinationTbRoot);
				}
				else if (cAction == (ContainerCloneAction) ContainerCloneAction.Replace) {
					try {
						if (destToolbar == null) {
						destToolbar = CSection.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithName(
							sourceToolbar.Name.ToString());
						}
						if (destToolbar != null)
							destToolbar.Replace(sourceToolbar);
						addIt = false;
					}
					catch {
						throw;
					}
				}
			}
			else // no duplicates OR new toolbar
			{
				destToolbar = new Toolbar(sourceToolbar, destinationTbRoot);
			}

			// add all items from the source toolbar to the destination toolbar through their respective methods
			foreach (Object source in sourceToolbar.ToolbarItems) {
				// Items are copied with UseExist for macros and Replace for nested containers, so
				// copying a toolbar never stops to ask.
				MacroCloneAction mAction = MacroCloneAction.UseExist;
				ContainerCloneAction ccaction = (ContainerCloneAction) ContainerCloneAction.Replace;
				if ((source as ToolbarButton) != null) {
					CloneToolbarButton((ToolbarButton) source, sourceCUI, destToolbar, null, ref mAction);
				}
				if ((source as ToolbarFlyout) != null) {
					CloneFlyout((ToolbarFlyout) source, sourceCUI, destToolbar, null, ref ccaction);
				}
				if ((source as ToolbarControl) != null) {
					CloneToolbarControl((ToolbarControl) source, sourceCUI, destToolbar, null);
				}
			}
			if (addIt) {
				destinationTbRoot.AddToolbar(destToolbar, insertBefore);
			}
			makeDirty();
			return destToolbar;
		}

		/// <summary>
		/// Returns the aliases that are not yet used by any toolbar in the root. A null input
		/// returns null.
		/// </summary>
		private string[] stripDuplicateAliases(string[] aliases, ToolbarRoot tbroot) {
			if (aliases != null) {
				StringCollection sc = StringArrayUtils.ToCollection(aliases);
				foreach (string alias in aliases) {
					if (tbroot.FindToolbarWithAlias(alias) != null) {
						// remove
						sc.Remove(alias);
					}
				}
				return StringArrayUtils.FromCollection(sc);
			}//if
			return null;
		}
		/// <summary>
		/// This function copies over out popmenu using the UID from
		/// the macro that we cloned.
		/// </summary>
		/// <param name="popMenu"></param>
		/// <param name="sourceMenuItem"></param>
		/// <param name="sourceCUI"></param>
		/// <remarks>If the macro does not already exist in the destination CUI file
		/// we simply clone it from the source CUI file.
		/// </remarks>
		public PopMenuItem CloneMenuItem(PopMenuItem sourceMenuItem,
			CustWrap sourceCUI,
			PopMenu popMenu, object insertBefore, ref MacroCloneAction maction) {

			PopMenuItem clone = null;
			if (!sourceMenuItem.IsSeparator) {
				// for dnd from another CUI, there are two steps - #1: get macro srcMacro, #2: find referenced macro in destMacro
				MenuMacro destMacro = getTargetMacro(sourceMenuItem.MacroID, sourceCUI);
				clone = CreatePopMenuItem(popMenu, destMacro, sourceMenuItem.Name, insertBefore);
			}
			else {
				clone = CreatePopMenuItemSeparator(popMenu, insertBefore);
			}
			makeDirty();
			return clone;
		}

		/// <summary>
		/// Clones the submenu referenced by the given item together
		/// with its items and references the copy from the given menu.
		/// </summary>
		/// <param name="sourcePopMenuRef"></param>
		/// <param name="sourceCUI"></param>
		/// <param name="popMenu"></param>
		public PopMenuRef CloneSubMenuItem(PopMenuRef sourcePopMenuRef, CustWrap sourceCUI, PopMenu popMenu, object insertBefore, ref ContainerCloneAction cAction) {
			PopMenu submenu = sourceCUI.getPopMenu(sourcePopMenuRef.pUID);
			if (submenu == null)
				return null;
			// Submenus are always copied as new menus, even when the name is already present.
			// Nested references are copied recursively.
			PopMenu destination = new PopMenu(submenu, popMenu.Parent);

			foreach (Object source in submenu.PopMenuItems) {
				MacroCloneAction maction = MacroCloneAction.UseExist;
				ContainerCloneAction ccation = (ContainerCloneAction) ContainerCloneAction.Replace;
				if (source is PopMenuItem)
					CloneMenuItem((PopMenuItem) source, sourceCUI, destination, null, ref maction);
				if (source is PopMenuRef)
					CloneSubMenuItem((PopMenuRef) source, sourceCUI, destination, null, ref ccation);
			}
			CSection.MenuGroup.MenuRoot.PopMenuRoot.AddPopMenu(destination);


			makeDirty();
			return CreatePopMenuRef(popMenu, destination, insertBefore);
		}

		/// <summary>
		/// This function copies over a popmenu together with its items.
		/// </summary>
		/// <param name="sourceMenu"></param>
		/// <param name="sourceCUI"></param>
		/// <param name="popMenuRoot"></param>
		/// <remarks>If the macro does not already exist in the destination CUI file
		/// we simply clone it from the source CUI file.
		/// </remarks>
		public PopMenu CloneMenu(PopMenu sourceMenu,
			CustWrap sourceCUI,
			PopMenuRoot popMenuRoot,
			object insertBefore,
			ref ContainerCloneAction cAction) {

			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = popMenuRoot.PopMenus.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			// The name check uses this file's menu root even when popMenuRoot is passed in.
			bool nameFreeFlag = CSection.MenuGroup.MenuRoot.PopMenuRoot.IsNameFree(sourceMenu.Name.ToString());
			string newName = sourceMenu.Name;
			PopMenu destination = null;
			bool addDestination = true;
			int cnt;
			if (nameFreeFlag) {
				destination = new PopMenu(sourceMenu, popMenuRoot);
				destination.Name = newName;
			}
			else {
				switch (cAction) {
				case ContainerCloneAction.Rename:
					cnt = 0;
					newName = LocalResources.GetString("CSTW_CopyOf") + sourceMenu.Name.ToString();
					while (!CSection.MenuGroup.MenuRoot.PopMenuRoot.IsNameFree(newName)) {
						cnt++;
						newName = LocalResources.GetString("CSTW_CopyOf") + sourceMenu.Name.ToString() + cnt.ToString();
					}
					destination = new PopMenu(sourceMenu, popMenuRoot);
					destination.Name = newName;
					break;
				case ContainerCloneAction.Replace:
					destination = CSection.MenuGroup.MenuRoot.PopMenuRoot.getPopWithName(newName);
					if (destination == null)
						throw new ArgumentNullException();
					destination.Replace(sourceMenu);
					addDestination = false;
					break;

				case ContainerCloneAction.Check:
					throw new DuplicateContainerException();
				}

			}
			//Ensure unique alias!!
			string[] destinationAliasNames = new string[destination.Aliases.Length];
			Array.Copy(destination.Aliases, destinationAliasNames, destination.Aliases.Length);

			// Any alias already used in the target root is replaced with the next free alias of
			// the same kind, shortcut or not.
			for (int i = 0; i < destination.Aliases.Length; i++) {
				if (popMenuRoot.getPopWithAlias(destination.Aliases[i]) != null)
					//find next unique alias
					destinationAliasNames[i] = popMenuRoot.nextAlias(destination.IsShortcut);
			}
			destination.Aliases = destinationAliasNames;

			if (addDestination) {
				popMenuRoot.AddPopMenu(destination, insertBefore);

			}
			// This is required for the case where a popup was added to the shortcut menu, and
			// which might not have been previously part of the shortcut menu. This will have to
			// be own alias, since it did not necessarily have any when it was a top level pop menu
			if (!destination.TopLevelMenu)
				destination.Aliases = StringArrayUtils.Add(destination.Aliases, popMenuRoot.nextAlias(false));
			foreach (Object source in sourceMenu.PopMenuItems) {
				MacroCloneAction maction = MacroCloneAction.UseExist;
				ContainerCloneAction ccation = (ContainerCloneAction) ContainerCloneAction.Replace;
				if (source is PopMenuItem)
					CloneMenuItem((PopMenuItem) source, sourceCUI, destination, null, ref maction);
				if (source is PopMenuRef)
					CloneSubMenuItem((PopMenuRef) source, sourceCUI, destination, null, ref ccation);
			}
			makeDirty();
			return destination;
		}//CloneMenu


		/// <summary>
		/// This function clones an image menu item from one menu file
		/// to another.
		/// </summary>
		/// <param name="sourceImageMenuItem"></param>
		/// <param name="sourceCUI"></param>
		public ImageMenuItem CloneImageMenuItem(ImageMenuItem sourceImageMenuItem, CustWrap sourceCUI, ImageMenu imageMenu, object insertBefore, ref MacroCloneAction maction) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = imageMenu.ImageMenuItems.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			MenuMacro destMacro = getTargetMacro(sourceImageMenuItem.MacroID, sourceCUI);
			ImageMenuItem retVal = new ImageMenuItem(imageMenu, destMacro, sourceImageMenuItem.SlideName, sourceImageMenuItem.SlideLibrary);
			if (insertIndex >= 0)
				imageMenu.ImageMenuItems.Insert(insertIndex, retVal);
			else
				imageMenu.ImageMenuItems.Add(retVal);
			makeDirty();
			return retVal;

		}


		public ImageMenu CloneImageMenu(ImageMenu sourceImageMenu, CustWrap sourceCUI, ImageMenuRoot imageMenuRoot, object insertBefore, ref ContainerCloneAction cAction) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = imageMenuRoot.ImageMenus.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			//walker start on the iconMenus (in root)
			bool nameFlag = true;
			string newName = sourceImageMenu.DialogTitle;

			if (CSection.MenuGroup.MenuRoot.ImageMenuRoot.ImageMenus != null)
				foreach (ImageMenu im in CSection.MenuGroup.MenuRoot.ImageMenuRoot.ImageMenus) {
					if (newName == im.DialogTitle) {
						nameFlag = false;
						break;
					}
				}
			string iconTitle = sourceImageMenu.DialogTitle;
			ImageMenu retVal = null;
			bool addRetVal = true;
			if (nameFlag) {
				retVal = new ImageMenu(sourceImageMenu, imageMenuRoot);
				retVal.DialogTitle = iconTitle;
			}
			else {
				switch (cAction) {
				case ContainerCloneAction.Rename:
					newName = LocalResources.GetString("CSTW_CopyOf") + newName;
					int cnt = 1;
					while (!nameFlag) {
						iconTitle = newName + cnt.ToString();
						nameFlag = true;
						foreach (ImageMenu im in CSection.MenuGroup.MenuRoot.ImageMenuRoot.ImageMenus) {
							if (iconTitle == im.DialogTitle.ToString()) {
								nameFlag = false;
								break;
							}
						}
						cnt++;
					}
					retVal = new ImageMenu(sourceImageMenu, imageMenuRoot);
					retVal.DialogTitle = iconTitle;
					break;

				case ContainerCloneAction.Replace:
					foreach (ImageMenu im in CSection.MenuGroup.MenuRoot.ImageMenuRoot.ImageMenus) {
						if (iconTitle == im.DialogTitle) {
							retVal = im;
							break;
						}
					}
					if (retVal == null)
						throw new ArgumentNullException();
					retVal.Replace(sourceImageMenu);
					addRetVal = false;
					break;
				case ContainerCloneAction.Check:
					throw new DuplicateContainerException();
				}
			}
			if (addRetVal) {
				if (insertIndex >= 0)
					imageMenuRoot.ImageMenus.Insert(insertIndex, retVal);
				else
					imageMenuRoot.ImageMenus.Add(retVal);
			}
			foreach (Object source in sourceImageMenu.ImageMenuItems) {
				MacroCloneAction caction = MacroCloneAction.UseExist;
				CloneImageMenuItem((ImageMenuItem) source, sourceCUI, retVal, null, ref caction);
			}
			makeDirty();
			return retVal;
		}

		/// <summary>
		/// Blank lines are copied as blank items. Other items are relinked through getTargetMacro.
		/// </summary>
		public ScreenMenuItem CloneScreenMenuItem(ScreenMenuItem sourceScreenMenuItem, CustWrap sourceCUI, ScreenMenu screenMenu, object insertBefore, ref MacroCloneAction maction) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = screenMenu.ScreenMenuItems.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			ScreenMenuItem retVal;
			if (!sourceScreenMenuItem.BlankLine) {
				MenuMacro destMacro = getTargetMacro(sourceScreenMenuItem.MacroID, sourceCUI);
				retVal = new ScreenMenuItem(screenMenu, destMacro);
			}
			else {
				retVal = createBlankScreenMenuItem(screenMenu);
			}
			if (insertIndex >= 0)
				screenMenu.ScreenMenuItems.Insert(insertIndex, retVal);
			else
				screenMenu.ScreenMenuItems.Add(retVal);
			makeDirty();
			return retVal;
		}


		/// <summary>
		/// This function clones a screen menu from one menu file code
		/// to another.  Only if they don't already have a page with
		/// that name.
		/// </summary>
		/// <param name="sourceScreenMenu"></param>
		/// <param name="sourceCUI"></param>
		public ScreenMenu CloneScreenMenu(ScreenMenu sourceScreenMenu, CustWrap sourceCUI, ScreenMenuRoot screenMenuRoot, object insertBefore, ref ContainerCloneAction cAction) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = screenMenuRoot.ScreenMenus.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			//walker start on the screenMenus (in root)
			bool nameFlag = true;
			string newName = sourceScreenMenu.Name;
			if (CSection.MenuGroup.MenuRoot.ScreenMenuRoot.ScreenMenus != null)
				foreach (ScreenMenu sm in CSection.MenuGroup.MenuRoot.ScreenMenuRoot.ScreenMenus) {
					if (newName == sm.Name) {
						nameFlag = false;
						break;
					}
				}
			string screenName = sourceScreenMenu.Name;
			ScreenMenu retVal = null;
			bool addRetVal = true;
			if (nameFlag) {
				retVal = new ScreenMenu(sourceScreenMenu, screenMenuRoot);
				retVal.Name = screenName;
			}
			else {
				switch (cAction) {
				case ContainerCloneAction.Rename:
					newName = LocalResources.GetString("CSTW_CopyOf") + newName;
					int cnt = 1;
					while (!nameFlag) {
						screenName = newName + cnt.ToString();
						nameFlag = true;
						foreach (ScreenMenu sm in CSection.MenuGroup.MenuRoot.ScreenMenuRoot.ScreenMenus) {
							if (screenName == sm.Name) {
								nameFlag = false;
								break;
							}
						}
						cnt++;
					}
					retVal = new ScreenMenu(sourceScreenMenu, screenMenuRoot);
					retVal.Name = screenName;
					break;

				case ContainerCloneAction.Replace:
					foreach (ScreenMenu sm in CSection.MenuGroup.MenuRoot.ScreenMenuRoot.ScreenMenus) {
						if (screenName == sm.Name) {
							retVal = sm;
							break;
						}
					}
					if (retVal == null)
						throw new ArgumentNullException();
					retVal.Replace(sourceScreenMenu);
					addRetVal = false;
					break;
				case ContainerCloneAction.Check:
					throw new DuplicateContainerException();
				}
			}
			if (addRetVal) {
				if (insertIndex >= 0)
					screenMenuRoot.ScreenMenus.Insert(insertIndex, retVal);
				else
					screenMenuRoot.ScreenMenus.Add(retVal);
			}
			foreach (Object source in sourceScreenMenu.ScreenMenuItems) {
				MacroCloneAction caction = MacroCloneAction.UseExist;
				CloneScreenMenuItem((ScreenMenuItem) source, sourceCUI, retVal, null, ref caction);
			}
			makeDirty();
			return retVal;
		}

		private ScreenMenuItem createBlankScreenMenuItem(ScreenMenu sm) {
			ScreenMenuItem retVal = new ScreenMenuItem(sm);
			return retVal;
		}


		/// <summary>
		/// Tablet menus are always added without a name check. Items are cloned with UseExist.
		/// </summary>
		public TabletMenu CloneTabletMenu(TabletMenu sourceTabletMenu, CustWrap sourceCUI, TabletMenuRoot tabletMenuRoot, object insertBefore, ref ContainerCloneAction cAction) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = tabletMenuRoot.TabletMenus.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			TabletMenu retVal = new TabletMenu(sourceTabletMenu, tabletMenuRoot);
			if (insertIndex >= 0)
				tabletMenuRoot.TabletMenus.Insert(insertIndex, retVal);
			else
				tabletMenuRoot.TabletMenus.Add(retVal);

			// clone all the items
			foreach (Object source in sourceTabletMenu.TabletMenuItems) {
				MacroCloneAction caction = MacroCloneAction.UseExist;
				CloneTabletMenuItem((TabletMenuItem) source, sourceCUI, retVal, null, ref caction);
			}
			makeDirty();

			return retVal;
		}


		/// <summary>
		/// This function clones a tablet menu item from one menu file code
		/// to another.
		/// </summary>
		/// <param name="sourceTabletMenuItem"></param>
		/// <param name="sourceCUI"></param>
		public TabletMenuItem CloneTabletMenuItem(TabletMenuItem sourceTabletMenuItem, CustWrap sourceCUI, TabletMenu tabletMenu, object insertBefore, ref MacroCloneAction maction) {
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = tabletMenu.TabletMenuItems.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}
			TabletMenuItem retVal = null;
			if (!sourceTabletMenuItem.BlankLine) {
				MenuMacro destMacro = getTargetMacro(sourceTabletMenuItem.MacroID, sourceCUI);
				retVal = new TabletMenuItem(tabletMenu, destMacro);
			}
			else {
				retVal = createBlankTabletMenuItem(tabletMenu);
			}
			if (insertIndex >= 0)
				tabletMenu.TabletMenuItems.Insert(insertIndex, retVal);
			else
				tabletMenu.TabletMenuItems.Add(retVal);
			makeDirty();
			return retVal;
		}


		public ButtonItem CloneButtonItem(ButtonItem sourceButtonItem, CustWrap sourceCUI, ButtonGroup btnGroup) {
			MenuMacro destMacro = getTargetMacro(sourceButtonItem.MacroID, sourceCUI);
			ButtonItem retVal = new ButtonItem(destMacro, btnGroup);
			btnGroup.ButtonItems.Add(retVal);
			makeDirty();
			return retVal;
		}

		public ButtonGroup CloneButtonGroup(ButtonGroup srcBtnGrp, CustWrap sourceCUI, ButtonRoot btnRoot, object insertBefore) {
			// At most 4 button groups are allowed per root. A fifth clone returns null.
			if (btnRoot.ButtonGroups.Count >= 4)
				return null;
			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = btnRoot.ButtonGroups.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			ButtonGroup retVal = new ButtonGroup(btnRoot, srcBtnGrp.Aliases);
			if (insertIndex >= 0)
				btnRoot.ButtonGroups.Insert(insertIndex, retVal);
			else
				btnRoot.ButtonGroups.Add(retVal);
			foreach (ButtonItem source in srcBtnGrp.ButtonItems) {
				CloneButtonItem(source, sourceCUI, retVal);
			}
			makeDirty();
			return retVal;
		}

		#endregion
		#region Accelerator
		/// <summary>
		/// This function clones a shortcut key from one menu file code
		/// to another.
		/// </summary>
		/// <param name="srcMenuAccl"></param>
		/// <param name="sourceCUI"></param>
		/// <returns>null if insertBefore is not found in the destination,
		///  otherwise it returns a valid MenuAccelerator reference.
		///  </returns>
		public MenuAccelerator CloneAccelerator(MenuAccelerator srcMenuAccl, CustWrap sourceCUI, object insertBefore) {
			if (CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators == null) {
				CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators = new ArrayList();
			}

			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			MenuMacro destMacro = getTargetMacro(srcMenuAccl.MacroID, sourceCUI);

			// The key character is taken from the virtual or the plain form, depending on
			// bUseVirtual.
			MenuAccelerator retVal = new MenuAccelerator(destMacro, srcMenuAccl.KeyCombo.accKeys.ToString(),
				srcMenuAccl.KeyCombo.bUseVirtual ? srcMenuAccl.KeyCombo.VirtualChar : srcMenuAccl.KeyCombo.AccelChar,
				srcMenuAccl.KeyCombo.bUseVirtual,
				CSection.MenuGroup.MenuRoot.AcceleratorRoot);
			retVal.Parent = CSection.MenuGroup.MenuRoot.AcceleratorRoot;
			if (insertIndex >= 0)
				CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators.Insert(insertIndex, retVal);
			else
				CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators.Add(retVal);

			return retVal;

		}

		public Override CloneTemporaryOverride(Override srcOvr, CustWrap sourceCUI, object insertBefore) {
			if (CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides == null) {
				CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides = new ArrayList();
			}

			int insertIndex = -1;
			if (insertBefore != null) {
				insertIndex = CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides.IndexOf(insertBefore);
				if (insertIndex < 0) {
					return null;
				}
			}

			MenuMacro destMacroDown = null;
			MenuMacro destMacroUp = null;
			// An override keeps one key-down and one key-up macro. If there are several of the
			// same state, the last one wins.
			foreach (OverrideItem item in srcOvr.OverrideItems) {
				MenuMacro res = getTargetMacro(item.MacroID, sourceCUI);
				if (item.KeyState == OverrideKeyState.Up) {
					destMacroUp = res;
				}
				else {
					destMacroDown = res;
				}
			}

			Override retVal = new Override(
					CSection.MenuGroup.MenuRoot.OverrideRoot,
					srcOvr,
					destMacroDown,
					destMacroUp);
			if (insertIndex >= 0)
				CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides.Insert(insertIndex, retVal);
			else
				CSection.MenuGroup.MenuRoot.OverrideRoot.Overrides.Add(retVal);

			return retVal;
		}

		#endregion

		/// <summary>
		/// The dirty flag is set only when the container reports a change by returning a non-null
		/// list.
		/// </summary>
		public System.Collections.ArrayList moveItems(IAcCustContainer container, Object insertBefore,
			System.Collections.ArrayList movedItems) {
			ArrayList retVal = container.moveItems(insertBefore, movedItems);
			if (retVal != null)
				makeDirty();
			return retVal;
		}

		/// <summary>
		/// Moves every reference, and the reference-table and UID-table entries, from oldUid to
		/// newUid. References to the old UID are lost if this is skipped.
		/// </summary>
		public void updateMenuMacroUid(string oldUid, string newUid) {
			ArrayList refMacroList = this.getListRefMacro(oldUid);
			if (refMacroList != null) {
				foreach (IReference referenceObj in refMacroList) {
					if (referenceObj != null)
						referenceObj.MacroID = newUid;
				}
			}
			m_macroRefTable.Remove(oldUid);
			m_macroRefTable[newUid] = refMacroList;
			MenuMacro mMac = (MenuMacro) uidTable[oldUid];
			// This update the uidTable
			uidTable.Remove(oldUid);
			uidTable[newUid] = mMac;
		}

		public void PrepareForUpdate(Versionable element) {
			element.prepForUpdate();
		}

		/// <summary>
		/// Updates dependent Widgets after the menugroup has been renamed.
		/// </summary>
		/// <param name="oldName">The menugroup name before.</param>
		/// <param name="newName">The menugroup name after.</param>
		/// <remarks>This method updates:
		/// <list type="number"><item><description>Flyouts.</description></item>
		/// <item><description>Macros.</description></item>
		/// <item><description>Workspaces.</description></item>
		/// <item><description>Partial customization files.</description></item></list>
		/// </remarks>
		private void updateDependentMenuGroup(string oldName, string newName)
		{
			// A main file updates its workspaces and all partials. A partial delegates to its
			// parent and then re-keys itself in the parent's table under the new name.
			if (this.CSection.MenuGroup != null)
			{
				this.renameMenuGroupInFlyouts(oldName, newName);
				this.renameMenuGroupInMacros(oldName, newName);
				if (ParentCUI == null)
				{	//only do the rest if this cui is not a partial!
					foreach (Workspace space in this.CSection.Header.WorkspaceRoot.Workspaces)
					{
						foreach (WSPop pop in space.WSPopRoot.WSPops)
						{
							if (pop.MenuGroup == oldName)
							{
								pop.MenuGroup = newName;
								makeDirty();
							}
						}
						foreach (WSToolbar toolbar in space.WSToolbarRoot.WSToolbars)
						{
							if (toolbar.MenuGroup == oldName)
							{
								toolbar.MenuGroup = newName;
								makeDirty();
							}
						}
					}

					ICollection partials = this.getPartialCUIs();
					foreach(CustWrap partial in partials)
					{
						partial.renameMenuGroupInFlyouts(oldName, newName);
						partial.renameMenuGroupInMacros(oldName, newName);
					}
				}
				else
				{
					this.ParentCUI.updateDependentMenuGroup(oldName, newName);

					//update parent caches menugroup name
					this.ParentCUI.mPartialCUIs.Remove(oldName);
					this.ParentCUI.mPartialCUIs[newName] = this;
					makeDirty();
				}
			}
		}//updateDependentMenugroup

		private void renameMenuGroupInMacros(string oldName, string newName)
		{

			foreach (MacroGroup group in this.CSection.MenuGroup.MacroGroups)
			{
				foreach (MenuMacro macro in group.MenuMacros)
				{
					macro.RenameMenuGroup(oldName, newName);
				}
			}
		}//renameMenuGroupInMacros

		private void renameMenuGroupInFlyouts(string oldName, string newName)
		{
			ToolbarRoot root = this.CSection.MenuGroup.MenuRoot.ToolbarRoot;
			foreach (Toolbar bar in root.Toolbars)
			{
				foreach (Object tbItem in bar.ToolbarItems)
				{
					ToolbarFlyout flySub = tbItem as ToolbarFlyout;
					if (flySub != null && flySub.MenuGrp == oldName)
					{
						flySub.MenuGrp = newName;
						makeDirty();
					}
				}
			}
		}//renameMenuGroupInFlyouts

		#region Member Variables

    /// <summary>
    /// The CUSTOMIZED part of the XML file.
    /// </summary>
    public CustSection CSection;


		#endregion

		#region isDirty
		private System.EventHandler _Modified;

		public UIDTable UIDTable {
			get {
				return this.uidTable;
			}
		}

		/// <summary>
		/// The UID-to-tag map is filled only while converting. Tags are stored upper-cased so that
		/// they match the help-string keys. Empty tags are ignored.
		/// </summary>
		private void AddToMigrateMap(string uid, string tag) {
			if (m_migrateUIDToTag == null) {
				m_migrateUIDToTag = new Hashtable(initArraySize);
			}

			if (Util.IsEmpty(tag))
				return;
			m_migrateUIDToTag.Add(uid, tag.ToUpper());
		}

		public void AddMacroRef(string uid, PostProcessable o) {
			ArrayList lst = (ArrayList) m_macroRefTable[uid];
			if (lst == null) {
				lst = new ArrayList();
				m_macroRefTable.Add(uid, lst);
			}
			if (!lst.Contains(o))
				lst.Add(o);
		}


		public bool IsMigratingHelpStrings() {
			if (m_migrateHelpStringsTable != null && m_migrateHelpStringsTable.Count > 0) {
				return true;
			}
			return false;
		}


		// A UID can be shared by more than one tag for the same item, such as an Accelerator
		// and a Menu.
		public XlateString LookupMigratedHelpString(string uid) {
			string tag = (string) m_migrateUIDToTag[uid];

			// Was there anything with that uid?
			if (tag == null) {
				return null;
			}

			// Then lookup the help string based on the tag from the file
			return (XlateString) m_migrateHelpStringsTable[tag];
		}


		public bool IsDirty { get { return isDirty_DoNotSetThisDirectly; } }
		public static int CurrMajorVer { get { return currMajVer; } }
		public static int CurrMinorVer { get { return currMinVer; } }

		/// <summary>
		/// Subscribing and unsubscribing are synchronized so that handlers can be attached from
		/// other threads.
		/// </summary>
		public event EventHandler Modified {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				_Modified += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				_Modified -= value;
			}
		}

		private void fireModifiedEvent() {
			if (_Modified != null) {
				_Modified(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Every edit goes through here, so listeners are notified. makeClean does not raise the
		/// event.
		/// </summary>
		public void makeDirty() {
			isDirty_DoNotSetThisDirectly = true;
			fireModifiedEvent();
		}

		public void makeClean() {
			isDirty_DoNotSetThisDirectly = false;
		}
		#endregion
    #region enums

    /// <summary>
    /// These values must equal the parser's nNewToken codes, because BuildMenu casts and compares
    /// them directly.
    /// </summary>
    private enum MenuSection {
      BUTTON_SECTION = 258,
      AUX_SECTION = 259,
      POP_SECTION = 260,
      IMAGE_SECTION = 261,
      SCREEN_SECTION = 262,
      TABLET_SECTION = 263,
      MENUGROUP_SECTION = 264,
      USER_SECTION = 265,
      SUB_SECTION_LINE = 266,
      SUB_SECTION = 267,
      TAG = 268,
      BLANK_LINE = 269,
      EXEC_STRING = 270,
      ACCELERATORS_SECTION = 271,
      HELPSTRINGS_SECTION = 272,
      TOOLBARS_SECTION = 273,
      ITEM_STRING = 283
    }

    public static string EXTENSION_TEMPLATE = ".mnu";
    public static string EXTENSION_SOURCE = ".mns";
    public static string EXTENSION_COMPILED = ".mnc";
    public static string EXTENSION_XML = ".cui";
    public static string EXTENSION_RESOURCE = ".mnr";
    public static string EXTENSION_OPC = ".cuix";
    public static string EXTENSION_BACKUP = ".bak";
    #endregion

  }//end class


}//end namespace
