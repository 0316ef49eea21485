/*
 * Types serialized to and from a customization file's XML: a workspace, the file's list of partial
 * menu files, and a translatable text with its own UID. After deserialization, PostProcess is
 * called with the parent, so each Workspace creates any missing sub-roots (pop menus, toolbars,
 * dockable windows, ribbon) and passes itself down to them. It then registers its name and
 * description strings with the file's UID table. Property setters store a value only when it
 * changes, and then call UpdateRevision (and for most properties FireModifiedEvent).
 * GetPropertyBag exposes the editable properties to a property editor. XlateStringRef also offers
 * static helpers that turn menu labels into display text and add accelerator marks to legacy
 * names.
 */
namespace Autodesk.AutoCAD.Customization
{
	#region WSPop
	[System.Xml.Serialization.XmlTypeAttribute]
	public class Workspace : AcCustElement, IPropertyProvider
	{
		private XlateString m_name=null;
		private XlateString m_description=null;
		/// <summary>
		/// These roots stay null after the parameterless constructor until PostProcess creates
		/// them.
		/// </summary>
		public WSPopRoot WSPopRoot=null;
		public WSRibbonRoot WorkspaceRibbonRoot;
		/// <summary>
		/// No constructor creates this; PostProcess skips it when it is null.
		/// </summary>
		public WorkspaceQuickAccessToolbar WorkspaceQuickAccessToolbar;
		public WSToolbarRoot WSToolbarRoot=null;
		public WSESWRoot WSESWRoot=null;

		/// <summary>Whether the workspace shows the status bar, the navigation bar and the menu bar (ignore: as they
		/// are), and the script it runs when it is made current.</summary>
		[System.Xml.Serialization.XmlAttribute]
		public OnOffIgnoreToggle StatusBar = OnOffIgnoreToggle.ignore;

		[System.Xml.Serialization.XmlAttribute]
		public OnOffIgnoreToggle NavigationBar = OnOffIgnoreToggle.ignore;

		[System.Xml.Serialization.XmlAttribute]
		public OnOffIgnoreToggle MenuBar = OnOffIgnoreToggle.ignore;

		[System.Xml.Serialization.XmlAttribute]
		public string Script;

		/// <summary>Whether the file starts in this workspace when no other is current.</summary>
		[System.Xml.Serialization.XmlAttribute]
		public bool DefaultWorkspace;

		/// <summary>
		/// Each read builds a new wrapper collection over this workspace.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public WorkspaceToolbarCollection WorkspaceToolbars => new WorkspaceToolbarCollection(this);

		[System.Xml.Serialization.XmlIgnore]
		public WorkspacePopMenuCollection WorkspacePopMenus => new WorkspacePopMenuCollection(this);

		[System.Xml.Serialization.XmlIgnore]
		public WorkspaceDockableWindowCollection DockableWindows => new WorkspaceDockableWindowCollection(this);
		[System.Xml.Serialization.XmlAttributeAttribute] private ModelLayoutIgnoreToggle m_startOn;
		private OnOffIgnoreToggle m_scrollbars;
		private OnOffIgnoreToggle m_screenMenus;
		private OnOffIgnoreToggle m_layoutModelTabs;
		// Just used as a view for the read/write/view on/off/ignore property
		private BooleanCollection m_show = null;
		
		/// <summary>
		/// Sets the field directly, so neither a modified event nor a revision update follows.
		/// </summary>
		public XlateString SerializedName {
			get {return m_name;}
			set {m_name = value;}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public string Name
		{
			set
			{
				// Compares against the resolved text, so assigning the same name again fires no
				// event and leaves the revision unchanged.
				if (Name != value)
				{
					m_name = XlateString.Assign(this, m_name, value);
					FireModifiedEvent();
					UpdateRevision();
				}
			}
			get 
			{
				return XlateString.ToString(m_name);
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string Description
		{
			set
			{
				// Unlike Name, a change here updates the revision but fires no modified event.
				if (Description != value)
				{
					m_description = XlateString.Assign(this, m_description, value);
					UpdateRevision();
				}
			}
			get 
			{
				return XlateString.ToString(m_description);
			}
		}
		
		[System.Xml.Serialization.XmlElement("Description")]
		public XlateString SerializedDescription
		{
			set {
				m_description = value;
			}
			get {
				return m_description;
			}
		}
		
		public ModelLayoutIgnoreToggle StartOn
		{
			set 
			{
				// Like Description, only the revision is updated; no modified event is fired.
				if (m_startOn != value)
				{
					m_startOn = value;
					UpdateRevision();
				}
			}
			get 
			{
				return m_startOn;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public OnOffIgnoreToggle ScrollBars
		{
			set 
			{
				if (m_scrollbars != value)
				{
					m_scrollbars = value;
					FireModifiedEvent();
					UpdateRevision();
				}
			}
			get 
			{
				return m_scrollbars;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public OnOffIgnoreToggle ScreenMenus
		{
			set 
			{
				if (m_screenMenus != value)
				{
					m_screenMenus = value;
					FireModifiedEvent();
					UpdateRevision();
				}
			}
			get 
			{
				return m_screenMenus;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public OnOffIgnoreToggle LayoutModelTabs
		{
			set 
			{
				if (m_layoutModelTabs != value)
				{
					m_layoutModelTabs = value;
					FireModifiedEvent();
					UpdateRevision();
				}
			}
			get 
			{
				return m_layoutModelTabs;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public WorkspaceRoot Parent
		{
			get 
			{
				// Throws InvalidCastException if the base parent is not a WorkspaceRoot.
				return (WorkspaceRoot)base.Parent;
			}
			set 
			{
				base.Parent = value;
			}
		}

		/// <summary>
		/// XmlSerializer needs a parameterless constructor; the roots left null here are filled in
		/// by PostProcess.
		/// </summary>
		public Workspace()
			: base(null)
		{
			
		}
		public Workspace(WorkspaceRoot par) :
			base(par)
		{
			Parent = par;
			WSPopRoot = new WSPopRoot(this);
			WSToolbarRoot = new WSToolbarRoot(this);
			WSESWRoot = new WSESWRoot(this);
			WorkspaceRibbonRoot = new WSRibbonRoot(this);
			// These assignments go through the setters, so they fire events only where ignore
			// differs from the field's current value.
			ScreenMenus = OnOffIgnoreToggle.ignore;
			ScrollBars = OnOffIgnoreToggle.ignore;
			LayoutModelTabs = OnOffIgnoreToggle.ignore;
			StartOn = ModelLayoutIgnoreToggle.ignore;
		}
		/// <summary>A new workspace of the file, under name, showing the dockable windows the host knows, added after
		/// the file's other workspaces.</summary>
		public Workspace(CustomizationSection cui, string name) : this(cui.CSection.Header.WorkspaceRoot)
		{
			Name = name;
			// Empty lists start the workspace with no menus or toolbars; the dockable windows are
			// then filled in from what the host knows.
			WSPopRoot.WSPops = new System.Collections.ArrayList();
			WSToolbarRoot.WSToolbars = new System.Collections.ArrayList();
			WSESWRoot.WSESWs = new System.Collections.ArrayList();
			WSESWRoot.PopulateFromRegistry();
			// The workspace is added to the file's list only once it is fully set up.
			cui.Workspaces.Add(this);
		}

		/// <summary>
		/// Unlike the WorkspaceRoot-only constructor, this one leaves Parent to the base
		/// constructor and leaves the sub-roots' item lists unset.
		/// </summary>
		public Workspace(WorkspaceRoot par, string name) : base(par)
		{
			WSPopRoot = new WSPopRoot(this);
			WSToolbarRoot = new WSToolbarRoot(this);
			WSESWRoot = new WSESWRoot(this);
			WorkspaceRibbonRoot = new WSRibbonRoot(this);
			ScreenMenus = OnOffIgnoreToggle.ignore;
			ScrollBars = OnOffIgnoreToggle.ignore;
			LayoutModelTabs = OnOffIgnoreToggle.ignore;
			StartOn = ModelLayoutIgnoreToggle.ignore;
			Name = name;
		}

		public override void PostProcess(Autodesk.AutoCAD.Customization.PostProcessable wsr) 
		{
			// The base is processed first, so that GetCUI can reach the file's UID table for the
			// string registration below.
			base.PostProcess((WorkspaceRoot) wsr);

			// Check in case we dont have it. 
			if (WSPopRoot == null)
			{
				WSPopRoot = new WSPopRoot(this);
			}
			WSPopRoot.PostProcess(this);
			// Check in case we dont have it. 
			if (WSToolbarRoot == null)
			{
				WSToolbarRoot = new WSToolbarRoot(this);
			}
			WSToolbarRoot.PostProcess(this);
			// Check in case we dont have it. 
			if (WSESWRoot == null)
			{
				WSESWRoot = new WSESWRoot(this);
			}
			WSESWRoot.PostProcess(this);
			if (WorkspaceRibbonRoot == null)
				WorkspaceRibbonRoot = new WSRibbonRoot(this);
			WorkspaceRibbonRoot.PostProcess(this);
			WorkspaceQuickAccessToolbar?.PostProcess(this);

			UIDTable idt = GetCUI().UIDTable;
			idt.PostProcessXlateString(m_description);
			idt.PostProcessXlateString(m_name);
		}

		public override string GetUIDPrefix() 
		{
			// Workspace UIDs are "WS" followed by the user prefix.
			return "WS" + UserPrefix();
		}

		///<summary>
		/// A method to get the UID for this workspace.
		///</summary>
		public string getUid() {
			return UID;
		}

#region IPropertyProvider Members
		/// <summary>
		/// Returns a PropertyBag for this interface.
		/// </summary>
		public PropertyBag GetPropertyBag(IUidResolver resolver) {
			// Each call rebuilds the view and captures the current values, so the bag is a
			// snapshot that must be requested again after a change.
			m_show = new BooleanCollection(this);
			m_show.Add("LayoutModelTabs", "Display layout and model tabs");
			m_show.Add("ScreenMenus", "Display screen menus");
			m_show.Add("ScrollBars", "Display scroll bars");
			PropertyBagWithObject ret = new PropertyBagWithObject(this, resolver);
			ret.Properties.Add(
				new PropertySpecWithMemberName(
					"Name", LocalResources.GetString("PROP_Name_Name"), typeof(System.String), Util.PROP_CAT_General, 
					LocalResources.GetString("PROP_Description_Workspace_Name"),
					Name));
			// The description text is a localized format filled in with the localized name of a
			// workspace.
			string name = string.Format(LocalResources.GetString("PROP_DESC_Description"), LocalResources.GetString("NAME_Workspace"));
			ret.Properties.Add(
				new PropertySpecWithMemberName(
				"Description", LocalResources.GetString("PROP_Name_Description"), typeof(System.String), Util.PROP_CAT_General, 
				name,
				Description));
			ret.Properties.Add(
				new PropertySpecWithMemberName(
				"StartOn", LocalResources.GetString("PROP_Name_StartOn"), typeof(Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle), Util.PROP_CAT_Display,
				LocalResources.GetString("PROP_Description_Display_StartOn")
				, StartOn, "", typeof(EnumDescConverter)));
			ret.Properties.Add(
				new PropertySpecWithMemberName(
				"LayoutModelTabs", LocalResources.GetString("PROP_Name_Display_layout_and_model_tabs"), typeof(Autodesk.AutoCAD.Customization.OnOffIgnoreToggle), Util.PROP_CAT_Display,
				LocalResources.GetString("PROP_Description_Display_layout_and_model_tabs")
				, LayoutModelTabs, "", typeof(EnumDescConverter)));
			// OEM hosts do not get the screen-menus property.
			if (!Autodesk.AutoCAD.Internal.Utils.IsOEM())
				ret.Properties.Add(
					new PropertySpecWithMemberName(
					"ScreenMenus", LocalResources.GetString("PROP_Name_Display_screen_menus"), typeof(Autodesk.AutoCAD.Customization.OnOffIgnoreToggle), Util.PROP_CAT_Display,
					LocalResources.GetString("PROP_Description_Display_screen_menus")
					, ScreenMenus, "", typeof(EnumDescConverter)));
			ret.Properties.Add(
				new PropertySpecWithMemberName(
				"ScrollBars", LocalResources.GetString("PROP_Name_Display_scroll_bars"), typeof(Autodesk.AutoCAD.Customization.OnOffIgnoreToggle), Util.PROP_CAT_Display,
				LocalResources.GetString("PROP_Description_Display_scroll_bars")
				, ScrollBars, "", typeof(EnumDescConverter)));
			return ret;
		}

		public void UpdateViews(IUidResolver resolver) {
			// Property changes only mark the resolver dirty; nothing is redrawn here.
			resolver.makeDirty();
		}
#endregion
	}
	#endregion

	#region CommonItems
	[System.Xml.Serialization.XmlTypeAttribute]
	public class CommonItems : AcCustElement
	{  
		[System.Xml.Serialization.XmlElement("PartialMenuFile", typeof(System.String))]
		public System.Collections.ArrayList PartialMenuFiles=null;

		[System.Xml.Serialization.XmlIgnore()]
		public CommonConfiguration Parent 
		{
			get 
			{
				return (CommonConfiguration)base.Parent;
			}
			set 
			{
				base.Parent = value;
			}
		}

		public CommonItems() : base(null)
		{
			
		}
		public CommonItems(CommonConfiguration par) : base(par)
		{
			PartialMenuFiles = new System.Collections.ArrayList();
		}

		private int CaseInsensitiveIndexOf(string str) {
			return Util.CaseInsensitiveIndexOf(PartialMenuFiles, str);
		}

		/// <summary>
		/// Ignores null names and names already listed in any case; insertBefore is matched by
		/// exact equality, so a null, missing or differently-cased value appends the name at the
		/// end.
		/// </summary>
		public void AddPartialMenu(string fileName, object insertBefore) {
			if (fileName == null)
				return;
			if (CaseInsensitiveIndexOf(fileName) >= 0)
				return;
			int i = PartialMenuFiles.IndexOf(insertBefore);
			if (i == -1)
				PartialMenuFiles.Add(fileName);
			else
				PartialMenuFiles.Insert(i, fileName);
		}
		public void RemovePartialMenu(string fileName) {
			if (fileName == null)
				return;
			// The given path is tried first and then its bare file name, so "C:\x\a.cuix" also
			// removes an entry "a.cuix"; at most one entry is removed.
			int i = CaseInsensitiveIndexOf(fileName);
			if (i >= 0) {
				PartialMenuFiles.RemoveAt(i);
			}
			else {
				string nameOnly = System.IO.Path.GetFileName(fileName);
				i = CaseInsensitiveIndexOf(nameOnly);
				if (i >= 0) {
					PartialMenuFiles.RemoveAt(i);
				}
			}
		}
		public void ReplacePartialMenu(string newFile, string oldFile) {
			// Does nothing when oldFile is not listed; newFile is not checked for duplicates.
			int i = CaseInsensitiveIndexOf(oldFile);
			if (i >= 0) {
				PartialMenuFiles[i] = newFile;
			}
		}

		public override void PostProcess(Autodesk.AutoCAD.Customization.PostProcessable cc) 
		{
			base.PostProcess((CommonConfiguration) cc);
		}

		/// <summary>
		/// The writer keeps a partial file's bare name where the host finds it ("Loader will search path"): a name
		/// read is looked up beside the file that lists it, then by the host, and kept as it is where neither finds it.
		/// </summary>
		internal void FindPartialMenus(string cuiFile) {
			for (int i = 0; i < PartialMenuFiles.Count; i++) {
				string name = (string)PartialMenuFiles[i];
				// Path.Combine returns name itself when it is already rooted, so an existing full
				// path is kept as is.
				string beside = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(cuiFile)), name);
				try {
					// An Autodesk runtime exception from FindFile is swallowed and the entry keeps
					// its old value.
					PartialMenuFiles[i] = System.IO.File.Exists(beside) ? beside : Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.Current.FindFile(name, null, Autodesk.AutoCAD.DatabaseServices.FindFileHint.Default);
				}
				catch (Autodesk.AutoCAD.Runtime.Exception) {
				}
			}
		}
	}
	#endregion


	#region XlateString
	[System.Xml.Serialization.XmlTypeAttribute]
	public class XlateStringRef : PostProcessable
	{  
		#region XmlAccessors
		[System.Xml.Serialization.XmlAttribute()]
		public string UID
		{
			// During deserialization (Parent null) the UID read from the file is kept; once a
			// parent is set, any assigned value is ignored and the UID table issues a new ID.
			set 
			{
				if (Parent == null)
				{
					m_uid = value;
					return;
				}
				m_uid = GetCUI().UIDTable.IssueStringID(this);
			}
			get 
			{
				return m_uid;
			}
		}
		
		private string m_uid = null;
		
		[System.Xml.Serialization.XmlAttribute()]
		public bool xlate;

		private string prvtText;
		
		[System.Xml.Serialization.XmlText()]
		public string Text
		{
			set 
			{
				// Null is stored as is; any other text is trimmed.
				prvtText = value;
				if (prvtText == null)
					return;
				// Trim any leading and trailing spaces, as this can masquerde as reorderings, as well
				// as missing icons and labels
				prvtText = prvtText.Trim();
			}
			get 
			{
				return prvtText;
			}
		}
		#endregion

		public XlateStringRef() : base(null) 
		{
		}
		/// <summary>
		/// Copies the fields directly, keeping xStr's UID and skipping both trimming and UID
		/// issuance.
		/// </summary>
		public XlateStringRef(XlateString xStr, PopMenuItem par) : base(par)
		{
			prvtText = xStr.Text;
			xlate = xStr.xlate;
			m_uid = xStr.UID;
		}
		public XlateStringRef(string text, PopMenuItem par) : base(par) 
		{
			Text = text;
			xlate = true;
			// With a non-null par this issues a fresh UID, as the UID setter shows.
			UID = null;
		}

		
		///<summary>
		/// Gets the display name of a name string.
		/// Evaluates any diesel expression and removes &amp; characters (used for accelerators).
		///</summary>
		public static string GetDisplayName(string name)
		{
			if (name == null)
				return null;
			string displayName = name;
			if (ContainsDiesel(name))
			{
				displayName = Autodesk.AutoCAD.Internal.Utils.GetDieselEvalString(name);
			}
			// Removes each & not followed by another &, so "&File" becomes "File" and "A&&B"
			// becomes "A&B".
			displayName = System.Text.RegularExpressions.Regex.Replace(displayName, "&(?!&)", "");
			// Also drops any single character in parentheses: "Open (&O)" becomes "Open (O)" after
			// the line above and then "Open ".
			displayName = System.Text.RegularExpressions.Regex.Replace(displayName, @"\(.\)", "");
			return displayName;
		}
		public static bool ContainsDiesel(string str)
		{
			if (str == null)
				return false;
			return (str.StartsWith("$") || str.StartsWith("!") || str.StartsWith("~"));
		}
		public static string FixupLegacyName(string name, int mnemonicIndex, string mnemonicChar, string diesel)
		{
			// Only names without an & get one; mnemonicIndex wins when it lies inside the name,
			// otherwise the first case-insensitive match of mnemonicChar is used, so "Save" with
			// "v" gives "Sa&ve".
			if (name != null && name.IndexOf("&") == -1)
			{	
				if (mnemonicIndex != -1 && mnemonicIndex < name.Length)
				{
					name = name.Insert(mnemonicIndex, "&");
				}
				else if (!Util.IsEmpty(mnemonicChar))
				{
					mnemonicIndex = name.ToUpper().IndexOf(mnemonicChar.ToUpper());
					if (mnemonicIndex >= 0)
						name = name.Insert(mnemonicIndex, "&");
				}
			}
            if (diesel != null)
            {
                // The diesel prefix is added after the & is placed, so mnemonicIndex counts within
                // the bare name.
                name = diesel + name;
            }

			return name;
		}
		/// <summary>
		/// Returns whether the label has an diesel expression that some code
		/// needs to determine. If not, just use the Text attribute for your needs.
		/// </summary>
		public bool HasDiesel
		{
			get 
			{ 
				return ContainsDiesel(Text);
			}
		}
	}
	#endregion


}
