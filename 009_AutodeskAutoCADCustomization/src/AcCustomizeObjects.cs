/*
 * Defines the XML-serialized object tree of a customization file and the version, revision and
 * translatable-string values stored in it. XmlSerializer builds these objects with their
 * parameterless constructors, which set no parent and usually leave lists and child objects null.
 * PostProcess then walks down from CustSection through Header, the workspace and tablet-menu roots
 * and their items. On the way it sets each Parent, creates any missing child or list, and
 * registers macro references and string IDs. Those registrations reach the shared UID table
 * through GetCUI, which climbs Parent links to the CustSection. So the CUI wrapper must be set on
 * the root, and each parent must be linked, before a child's PostProcess runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	#region Reference related

	/// <summary>
	/// A Reference is an element that references a macro, 
	/// for the sake of the UID registration and update process.
	/// </summary>
	public class Reference : CustomizationReference, IReference
	{
		/// <summary>
		/// UID of the referenced MenuMacro in the file's UID table; null means the element points
		/// at no macro.
		/// </summary>
		private string m_macroID;

		/// <summary>
		/// Leaves the macro ID null, so the reference starts out pointing at nothing.
		/// </summary>
		protected Reference(PostProcessable parent) : base(parent)
		{
		}

		protected Reference(PostProcessable parent, string macroID) : this(parent, macroID, null)
		{
		}

		/// <summary>
		/// The revision goes to the base class; this class only keeps the macro ID.
		/// </summary>
		protected Reference(PostProcessable parent, string macroID, Revision revision) : base(parent, revision)
		{
			m_macroID = macroID;
		}

		public override string MacroID
		{
			get
			{
				return m_macroID;
			}
			set
			{
				// Assigning the same ID again does not bump the revision, so setting a property to
				// its current value does not mark the element changed.
				if (m_macroID != value)
				{
					m_macroID = value;
					this.UpdateRevision();
				}
			}
		}

		/// <summary>
		/// Looks the ID up in the UID table of the file found through GetCUI, so the element must
		/// already be attached to a CustSection; the cast fails if the UID belongs to a different
		/// kind of element.
		/// </summary>
		public MenuMacro GetMenuMacro()
		{
			return (MenuMacro) this.GetCUI().UIDTable[this.MacroID];
		}

		/// <summary>
		/// Fills a property bag with the referenced macro's properties, when the macro resolves,
		/// followed by one entry for this element's own MacroID under the Advanced category.
		/// </summary>
		protected void addProperties(PropertyBagWithObjects bag, IUidResolver resolver, bool includeImages, bool includeName)
		{
			MenuMacro mac = GetMenuMacro();
			if (mac != null)
			{
				mac.macro.addProperties(bag, resolver, includeImages, includeName);
			}

			// The description is a localized template with the localized menu-item name put into
			// its placeholder.
			string desc = String.Format(LocalResources.GetString("PROP_Description_UID"), LocalResources.GetString("NAME_MenuItem"));
			bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "MacroID", LocalResources.GetString("PROP_Name_UID"), typeof(string), Util.PROP_CAT_Advanced,
				desc, this.MacroID, true));
		}

		/// <summary>
		/// The base call sets Parent first; GetCUI depends on that link to reach the file, so the
		/// macro reference can only be registered afterwards.
		/// </summary>
		public override void PostProcess(PostProcessable obj)
		{
			base.PostProcess(obj);
			// References without a macro, such as blank tablet lines, are not registered with the
			// file.
			if (this.MacroID != null)
				GetCUI().AddMacroRef(this.MacroID, this);
		}
	}

	#endregion

	#region Workspace related

	/// <summary>
	/// Class to represent a Workspace configuration.
	/// Workspaces are a way to categorize menu items so that the user 
	/// will see only the set of toolbars and menu items that he selects.
	/// In a menu, a Workspace is a set of toolbars and menu items that
	/// the user will see when his Workspace is selected.
	/// </summary>
	[XmlType]
	public class WorkspaceConfig : AcCustElement, IComparer
	{
		/// <summary>
		/// Translatable display name; its UID is issued from the file's UID table when the name is
		/// first set.
		/// </summary>
		private XlateString m_name;
		private bool m_display;
		private bool m_myWorkspace;

		public XlateString SerializedName
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		[XmlIgnore]
		public string Name
		{
			// Reads as null while no name object exists, so a freshly deserialized config without
			// a name reports null.
			get{ return XlateString.ToString(m_name); }
			set
			{ 
				// Compares the text, not the XlateString object, so renaming to the same text does
				// not bump the revision.
				if (Name != value)
				{
					// Assign either edits the existing string in place, keeping its UID, or
					// creates a new one with a freshly issued UID.
					m_name = XlateString.Assign(this, m_name, value);
					this.UpdateRevision();
				}	
			}
		}

		[XmlAttribute]
		public bool Display
		{
			get{ return m_display; }
			set
			{ 
				if (m_display != value) 
				{
					m_display = value; 
					this.UpdateRevision();
				}
			}
		}

		[XmlAttribute]
		public bool myWorkspace
		{
			get{ return m_myWorkspace; }
			set
			{
				if (m_myWorkspace != value)
				{
					m_myWorkspace = value;
					UpdateRevision();
				}
			}
		}

		[XmlIgnore]
		public new WorkspaceConfigRoot Parent
		{
			get { return (WorkspaceConfigRoot) base.Parent; }

			set { base.Parent = value; }
		}

		/// <summary>
		/// Serializer constructor; the parent is filled in later by PostProcess.
		/// </summary>
		public WorkspaceConfig() : base((PostProcessable)null)
		{
		}

		public WorkspaceConfig(WorkspaceConfigRoot par) : base(par)
		{
			m_display = false;
			m_myWorkspace = false;
		}

		/// <summary>
		/// Setting Name through the property, before the flags, gives the name its UID. That needs
		/// GetCUI, so the parent must already be attached to a file.
		/// </summary>
		public WorkspaceConfig(WorkspaceConfigRoot par, string name, bool display, bool myWSFlag) : base(par)
		{
			this.Name = name;
			m_display = display;
			m_myWorkspace = myWSFlag;
		}

		/// <summary>
		/// IComparer for sorting configs by display name with the current culture's string
		/// comparison; both arguments must be WorkspaceConfig instances or the casts throw.
		/// </summary>
		public int Compare(object obj1, object obj2)
		{
			WorkspaceConfig wksp1 = (WorkspaceConfig) obj1;
			WorkspaceConfig wksp2 = (WorkspaceConfig) obj2;
			return wksp1.Name.CompareTo(wksp2.Name);
		}

		public override void PostProcess(PostProcessable par)
		{
			// The cast requires the parent to be a WorkspaceConfigRoot, which
			// WorkspaceConfigRoot.PostProcess supplies.
			base.PostProcess((WorkspaceConfigRoot)par);
			UIDTable uidTab = this.GetCUI().UIDTable;
			// Lets the UID table account for the deserialized name's string ID once the config is
			// linked into the file.
			uidTab.PostProcessXlateString(m_name);
		}

		public override string GetUIDPrefix()
		{
			return ("WSC" + this.UserPrefix());
		}
	}

	[XmlType]
	public class WorkspaceConfigRoot : PostProcessable
	{
		/// <summary>
		/// Public field serialized as repeated WorkspaceConfig elements directly under this
		/// element.
		/// </summary>
		[XmlElementAttribute("WorkspaceConfig", typeof(WorkspaceConfig))]
		public ArrayList WorkspaceConfigs;

		[XmlIgnoreAttribute()]
		public new WorkspaceRoot Parent
		{
			get{ return (WorkspaceRoot) base.Parent; }
			set{ base.Parent = value; }
		}

		public WorkspaceConfigRoot() : base(null)
		{
		}

		/// <summary>
		/// Only this constructor creates the list; the serializer path relies on PostProcess to do
		/// so.
		/// </summary>
		public WorkspaceConfigRoot(WorkspaceRoot par) : base(par)
		{
			WorkspaceConfigs = new ArrayList();
		}

		/// <summary>
		/// Fills in object fields correctly after deserialization
		/// </summary>
		public override void PostProcess(PostProcessable par)
		{
			base.PostProcess((WorkspaceRoot)par);
			// A file with no WorkspaceConfig elements leaves the list null after deserialization,
			// so an empty one is created before iterating.
			if (null == WorkspaceConfigs)
			{
				WorkspaceConfigs = new ArrayList();
			}
			foreach(WorkspaceConfig wkspc in this.WorkspaceConfigs)
			{
				wkspc.PostProcess(this);
			}
		}
	}

	/// <summary>
	/// Class to represent WorkspaceRoot.  A WorkspaceRoot contains the list of available Workspaces
	/// </summary>
	[XmlType]
	public class WorkspaceRoot : PostProcessable, IAcCustContainer
	{
		/// <summary>
		/// Holds the configs next to the workspaces; may be null after deserialization until
		/// PostProcess or EnsureWorkspaceConfigRoot creates it.
		/// </summary>
		private WorkspaceConfigRoot m_workspaceConfigRoot;

		[XmlElementAttribute("Workspace", typeof(Workspace))]
		public ArrayList Workspaces;

		public WorkspaceConfigRoot WorkspaceConfigRoot
		{
			get{ return m_workspaceConfigRoot; }
			set{ m_workspaceConfigRoot = value; }
		}

		[XmlIgnoreAttribute()]
		public new Header Parent
		{
			get{ return (Header) base.Parent; }
			set{ base.Parent = value; }
		}

		public WorkspaceRoot() : base(null)
		{
		}

		public WorkspaceRoot(Header par) : base(par)
		{
			m_workspaceConfigRoot = new WorkspaceConfigRoot(this);
			Workspaces = new ArrayList();
		}

		/// <summary>
		/// Reorders the Workspaces list through Util.moveItems and returns that same list, not a
		/// copy.
		/// </summary>
		public System.Collections.ArrayList moveItems(Object insertBefore, System.Collections.ArrayList movedItems) {
			Util.moveItems(Workspaces, insertBefore, movedItems);
			return Workspaces;
		}

		/// <summary>
		/// Removes only Workspace objects that are in this list; anything else returns false and
		/// leaves the list unchanged.
		/// </summary>
		public bool deleteElement(Object item) {
			if (item is Workspace && Workspaces.Contains(item)) {
				Workspaces.Remove(item);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills in object fields correctly after deserialization
		/// </summary>
		public override void PostProcess(PostProcessable par)
		{
			// The parent must be the Header; the config root is created if missing and processed
			// before the workspaces.
			base.PostProcess((Header)par);
			if (this.WorkspaceConfigRoot == null)
			{
				m_workspaceConfigRoot = new WorkspaceConfigRoot(this);
			}
			this.WorkspaceConfigRoot.PostProcess(this);
			if (null == Workspaces)
			{
				Workspaces = new ArrayList();
			}
			foreach(Workspace ws in this.Workspaces)
			{
				ws.PostProcess(this);
			}
		}

		/// <summary>
		/// Linear search by exact, case-sensitive name; for workspaces named "A" and "B",
		/// IndexOf("B") returns 1 and IndexOf("b") returns -1.
		/// </summary>
		public int IndexOf(string wsName)
		{
			int count = this.Workspaces.Count;
			for(int i = 0; i < count; i++)
			{
				if (0 == string.Compare(wsName, ((Workspace)(Workspaces[i])).Name))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Lazily creates the config root for callers that need it before PostProcess has run.
		/// </summary>
		public void EnsureWorkspaceConfigRoot()
		{
			if (null == m_workspaceConfigRoot)
			{
				m_workspaceConfigRoot = new WorkspaceConfigRoot(this);
			}
		}
	}

	#endregion

	#region File Header related
	/// <summary>
	/// Groups the common items of the header under a single element.
	/// </summary>
	[XmlType]
	public class CommonConfiguration : PostProcessable
	{
		public CommonItems CommonItems;

		[XmlIgnore]
		[XmlAttribute]
		public new Header Parent
		{
			get{ return (Header) base.Parent; }
			set{ base.Parent = value; }
		}

		public CommonConfiguration() : base(null)
		{
		}

		/// <summary>
		/// The serializer path leaves CommonItems null; only this constructor creates it.
		/// </summary>
		public CommonConfiguration(Header par) : base(par)
		{
			this.CommonItems = new CommonItems(this);
		}

		public override void PostProcess(PostProcessable hd)
		{
			base.PostProcess((Header)hd);
			// Partial menus are searched only when the items list partial menu files and the
			// owning file has a name, which is needed to locate them.
			if (CommonItems?.PartialMenuFiles != null && GetCUI().CUIFileName != null)
				CommonItems.FindPartialMenus(GetCUI().CUIFileName);
		}
	}
	#endregion

	#region Top level structures

	/// <summary>
	/// Root element of the file; it has no parent, so GetCUI stops its climb here and reads CUI.
	/// </summary>
	[XmlRootAttribute(IsNullable = false), XmlType]
	public class CustSection : PostProcessable
	{
		/// <summary>
		/// Current file format version written to new files and compared against loaded ones.
		/// </summary>
		[XmlIgnore]
		public static int CUIFileMajorVersion = 0;
		[XmlIgnore]
		private static int CUIFileMinorVersion = 1;
		[XmlIgnore]
		private static int CUIFileIncrementalVersion = 3;
		public FileVersion FileVersion;

		private Header m_header;
		private MenuGroup m_menuGroup;
		private CustWrap m_custWrap;

		public Header Header
		{
			get { return m_header; }
			set { m_header = value; }
		}
		public MenuGroup MenuGroup
		{
			get{ return m_menuGroup; }
			set{ m_menuGroup = value; }
		}

		/// <summary>
		/// Does not call the base PostProcess, so Parent stays null and this object remains the
		/// root of the tree.
		/// </summary>
		public override void PostProcess(PostProcessable par)
		{
			// A file without a FileVersion element gets the current version; the user part is 0 in
			// a build environment and 1 otherwise.
			if (null == this.FileVersion)
			{
				this.FileVersion = new FileVersion(CustSection.CUIFileMajorVersion, CustSection.CUIFileMinorVersion, CustSection.CUIFileIncrementalVersion, 
					CustWrap.IsBldEnv() ? 0 : 1);
			}
			// A file with a newer minor version than this code supports is opened read-only; for
			// example, a stored minor of 2 against the supported 1 sets ReadOnly.
			if (this.FileVersion.MinorVersion > CustSection.CUIFileMinorVersion)
				this.CUI.ReadOnly = true;
			// The menu group is always ensured and processed, but a missing header is left null
			// and skipped.
			if (this.MenuGroup == null)
				m_menuGroup = new MenuGroup(this);
			this.MenuGroup.PostProcess(this);
			if (m_header != null)
				this.Header.PostProcess(this);
		}

		public CustWrap CUI
		{
			get{ return m_custWrap; }
			// The wrapper can be assigned exactly once and never to null; a second assignment
			// throws, so the root's link to its file cannot change.
			set
			{
				if (null == value)
					throw new ArgumentNullException("CustSection.CUI cannot be set to null.");
				if (null != m_custWrap)
					throw new ArgumentNullException("CustSection.CUI cannot be reset.");
				m_custWrap = value;
			}
		}

		public void UpdateFileVersion()
		{
			// must be kept up to date with current object and dtd versions
			// upgrade path
			this.FileVersion.SerializedMajorVersion = CustSection.CUIFileMajorVersion;
			// The user version is left as it was; only major, minor and incremental are restamped.
			this.FileVersion.SerializedMinorVersion = CustSection.CUIFileMinorVersion;
			this.FileVersion.SerializedIncrementalVersion = CustSection.CUIFileIncrementalVersion;
		}
		
		/// <summary>
		/// Serializer constructor; CUI must be assigned before PostProcess because the children
		/// call GetCUI.
		/// </summary>
		public CustSection() : base(null)
		{
		}

		/// <summary>
		/// Sets CUI first because the Header and MenuGroup constructors run with this object as
		/// parent.
		/// </summary>
		public CustSection(CustWrap cui ) : base(null)
		{
			this.CUI = cui;
			m_header = new Header(this);
			m_menuGroup = new MenuGroup(this);
			this.FileVersion = new FileVersion(CustSection.CUIFileMajorVersion, CustSection.CUIFileMinorVersion, CustSection.CUIFileIncrementalVersion,
				CustWrap.IsBldEnv() ? 0 : 1);
		}

		public CustSection(CustWrap cui, String MenuGroupName) : base(null)
		{
			this.CUI = cui;
			m_header = new Header(this);
			m_menuGroup = new MenuGroup(MenuGroupName, this);
			this.FileVersion = new FileVersion(CustSection.CUIFileMajorVersion, CustSection.CUIFileMinorVersion, CustSection.CUIFileIncrementalVersion,
				CustWrap.IsBldEnv() ? 0 : 1);
		}

		public void CreateHeader()
		{
			m_header = new Header(this);
		}

		/// <summary>
		/// Replaces any existing menu group, unlike the named overload below.
		/// </summary>
		public void CreateMenuGroup()
		{
			m_menuGroup = new MenuGroup(this);
		}

		/// <summary>
		/// Returns false and keeps the current group when one already exists.
		/// </summary>
		public bool CreateMenuGroup(String MenuGroupName)
		{
			if (MenuGroup != null)
				return false;
			m_menuGroup = new MenuGroup(MenuGroupName, this);
			return true;
		}
	}

	[XmlType]
	public class Header : PostProcessable
	{
		private CommonConfiguration m_commonConfiguration;
		private WorkspaceRoot m_workspaceRoot;

		public CommonConfiguration CommonConfiguration
		{
			get { return m_commonConfiguration; }
			set { m_commonConfiguration = value; }
		}
		
		public WorkspaceRoot WorkspaceRoot
		{
			get { return m_workspaceRoot; }
			set { m_workspaceRoot = value; }
		}

		[XmlIgnore]
		public new CustSection Parent
		{
			get{ return (CustSection) base.Parent; }
			set{ base.Parent = value; }
		}

		public Header() : base(null)
		{
		}

		/// <summary>
		/// Builds both children eagerly; the serializer path relies on PostProcess instead.
		/// </summary>
		public Header(CustSection par) : base(par)
		{
			m_commonConfiguration = new CommonConfiguration(this);
			m_workspaceRoot = new WorkspaceRoot(this);
		}

		public override void PostProcess(PostProcessable par)
		{
			// Links to the CustSection first, then creates and processes CommonConfiguration
			// before WorkspaceRoot.
			base.PostProcess((CustSection)par);
			if (this.CommonConfiguration == null)
				m_commonConfiguration = new CommonConfiguration(this);
			this.CommonConfiguration.PostProcess(this);
			if (this.WorkspaceRoot == null)
				m_workspaceRoot = new WorkspaceRoot(this);
			this.WorkspaceRoot.PostProcess(this);
		}
	}

	/// <summary>
	/// Format version of the file as a whole, stored as four attributes.
	/// </summary>
	[XmlType]
	public class FileVersion
	{
		private int m_majorVersion;
		private int m_minorVersion;
		private int m_incrementalVersion;
		private int m_userVersion;

		/// <summary>
		/// Read-only accessors for callers; the Serialized* pairs exist so XmlSerializer can read
		/// and write the same fields.
		/// </summary>
		public int MajorVersion
		{
			get{ return m_majorVersion; }
		}
		[XmlAttribute]
		public int SerializedMajorVersion
		{
			get{ return m_majorVersion; }
			set{ m_majorVersion = value; }
		}

		public int MinorVersion
		{
			get{ return m_minorVersion; }
		}
		[XmlAttribute]
		public int SerializedMinorVersion
		{
			get{ return m_minorVersion; }
			set{ m_minorVersion = value; }
		}

		public int IncrementalVersion
		{
			get{ return m_incrementalVersion; }
		}
		[XmlAttribute]
		public int SerializedIncrementalVersion
		{
			get{ return m_incrementalVersion; }
			set{ m_incrementalVersion = value; }
		}

		public int UserVersion
		{
			get{ return m_userVersion; }
		}
		[XmlAttribute]
		public int SerializedUserVersion
		{
			get{ return m_userVersion; }
			set{ m_userVersion = value; }
		}

		public FileVersion()
		{
		}

		public FileVersion(int major, int minor, int incremental, int user)
		{
			m_majorVersion = major;
			m_minorVersion = minor;
			m_incrementalVersion = incremental;
			m_userVersion = user;
		}

		/// <summary>
		/// Requires the exact same runtime type and compares major, minor and user only; the
		/// incremental part is ignored, so 0.1.3 with user 1 equals 0.1.2 with user 1.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			FileVersion rev = (FileVersion)obj;
			return this.MajorVersion == rev.MajorVersion &&
				this.MinorVersion == rev.MinorVersion &&
				this.UserVersion == rev.UserVersion;
		}

		/// <summary>
		/// XORs the same three parts that Equals compares, so equal versions hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return this.MajorVersion ^ this.MinorVersion ^ this.UserVersion;
		}

		/// <summary>
		/// Goes through object.Equals, so two nulls are equal and a null never equals an instance.
		/// </summary>
		public static bool operator == (FileVersion rev1, FileVersion rev2)
		{
			return object.Equals(rev1, rev2);
		}

		public static bool operator != (FileVersion rev1, FileVersion rev2)
		{
			return !object.Equals(rev1, rev2);
		}
	}

	/// <summary>
	/// Per-element revision stamp with major, minor and user parts.
	/// </summary>
	[XmlType]
	public sealed class Revision
	{
		private int m_majorVersion;
		private int m_minorVersion;
		private int m_userVersion;

		public int MajorVersion
		{
			get{ return m_majorVersion; }
		}
		[XmlAttribute]
		public int SerializedMajorVersion
		{
			get{ return m_majorVersion; }
			set{ m_majorVersion = value; }
		}

		public int MinorVersion
		{
			get{ return m_minorVersion; }
		}
		[XmlAttribute]
		public int SerializedMinorVersion
		{
			get{ return m_minorVersion; }
			set{ m_minorVersion = value; }
		}

		public int UserVersion
		{
			get{ return m_userVersion; }
		}

		/// <summary>The user version under its newer name, as the property grid edits it.</summary>
		[XmlIgnore]
		public int UpdateVersion
		{
			get{ return m_userVersion; }
			set{ m_userVersion = value; }
		}

		/// <summary>
		/// Not serialized; it exists only on the object in memory.
		/// </summary>
		[XmlIgnore]
		public UpdateType UpdateType;
		[XmlAttribute]
		public int SerializedUserVersion
		{
			get{ return m_userVersion; }
			set{ m_userVersion = value; }
		}

		public Revision()
		{
		}

		public Revision(int major, int minor, int user)
		{
			m_majorVersion = major;
			m_minorVersion = minor;
			m_userVersion = user;
		}

		/// <summary>
		/// Copies the three parts, so changing the new revision leaves the source untouched.
		/// </summary>
		public Revision(Revision rev)
		{
			m_majorVersion = rev.MajorVersion;
			m_minorVersion = rev.MinorVersion;
			m_userVersion = rev.UserVersion;
		}

		public override bool Equals(object obj)
		{
			// Accepts any Revision; the class is sealed, so no subclass can slip through.
			Revision rev = obj as Revision;
			if (rev == null)
				return false;
			return this.MajorVersion == rev.MajorVersion &&
				this.MinorVersion == rev.MinorVersion &&
				this.UserVersion == rev.UserVersion;
		}

		public override int GetHashCode()
		{
			return this.MajorVersion ^ this.MinorVersion ^ this.UserVersion;
		}

		public static bool operator == (Revision rev1, Revision rev2)
		{
			return object.Equals(rev1, rev2);
		}

		public static bool operator != (Revision rev1, Revision rev2)
		{
			return !object.Equals(rev1, rev2);
		}

		/// <summary>
		/// Compares lexicographically by major, then minor, then user: (1,2,5) &lt; (1,3,0) is true
		/// because the minor part decides. Both operands must be non-null.
		/// </summary>
		public static bool operator < (Revision rev1, Revision rev2)
		{
			if (rev1.m_majorVersion < rev2.m_majorVersion)
				return true;
			if (rev1.m_majorVersion > rev2.m_majorVersion)
				return false;
			if (rev1.m_minorVersion < rev2.m_minorVersion)
				return true;
			if (rev1.m_minorVersion > rev2.m_minorVersion)
				return false;
			if (rev1.m_userVersion < rev2.m_userVersion)
				return true;
			return false;
		}

		/// <summary>
		/// Defined by swapping the operands of &lt;, so it keeps the same ordering rules.
		/// </summary>
		public static bool operator > (Revision rev1, Revision rev2)
		{
			return rev2 < rev1;
		}
	}
	#endregion


	#region TabletMenu Related Classes

    /// <summary>
    /// Class to represent the item on the tablet menu
    /// </summary>
	[XmlType]
	public class TabletMenuItem : Reference, IPropertyProvider
	{

		/// <summary>
		/// Derived, never stored: an item with no macro ID is a blank line.
		/// </summary>
		[XmlAttributeAttribute]
		public bool BlankLine
		{
			get 
			{
				if (MacroID == null)
					return true;
				else
					return false;
			}
		}

		[XmlIgnore]
		public new TabletMenu Parent
		{
			get{ return (TabletMenu) base.Parent; }
			set{ base.Parent = value; }
		}

		// For serialization
		public TabletMenuItem() : base((PostProcessable)null)
		{
		}

		/// <summary>
		/// Creates a blank line, since no macro ID is given.
		/// </summary>
		public TabletMenuItem(TabletMenu par) : base(par)
		{
		}

		/// <summary>
		/// Stores only the macro's UID; the macro itself is looked up again through GetMenuMacro.
		/// </summary>
		public TabletMenuItem(TabletMenu par, MenuMacro menuMac) : base(par, menuMac.UID)
		{
		}

		public override void PostProcess( PostProcessable obj )
		{
			base.PostProcess((TabletMenu)obj);
		}

		/// <summary>
		/// Tablet menu items get UIDs starting with "TMI" followed by the user prefix.
		/// </summary>
		public override string GetUIDPrefix()
		{
			return("TMI" + this.UserPrefix());
		}

		#region IPropertyProvider Members
		public string getUid()
		{
			return UID;
		}

		/// <summary>
		/// A blank line yields an empty bag; otherwise the macro's properties and the UID are
		/// added, without images but with the name.
		/// </summary>
		public  PropertyBag GetPropertyBag( IUidResolver resolver )
		{
			PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);

			if (!this.BlankLine)
				this.addProperties(bag, resolver, false, true);

			return bag;
		}

		/// <summary>
		/// Marks the resolver dirty so open views reload; nothing on the item itself changes.
		/// </summary>
		public void UpdateViews(IUidResolver resolver)
		{
			 resolver.makeDirty();
		}
		#endregion
	}

	[XmlType]
	public class TabletMenu : AcCustElement, IPropertyProvider
	{
		/// <summary>
		/// Null until aliases are assigned; the getter hides that null from callers.
		/// </summary>
		private string[] m_aliases;
		private ArrayList m_tabletMenuItems;
		private int m_tabletArea;
		private int m_rows;
		private int m_columns;

		[XmlElementAttribute("Alias", typeof(String))]
		public string[] Aliases
		{
			get
			{ 
				// NO public method should return a NULL
				if (m_aliases == null)
					return new String[0];
				return m_aliases; 
			}
			set
			{ 
				// Storing an equal array again does not bump the revision.
				if (!StringArrayUtils.Equals(m_aliases, value, true))
				{
					m_aliases = value;
					UpdateRevision();
				}
			}
		}

		[XmlElementAttribute("TabletMenuItem", typeof(TabletMenuItem))]
		public ArrayList TabletMenuItems
		{
			get{ return m_tabletMenuItems; }
			set{ m_tabletMenuItems = value; }
		}

		[XmlAttribute]
		public int TabletArea
		{
			get{ return m_tabletArea; }
			set
			{ 
				if (m_tabletArea != value)
				{
					m_tabletArea = value; 
					UpdateRevision();
				}
			}
		}

		/// <summary>
		/// Changing Rows recomputes the area from the current Columns and drops items beyond it.
		/// With 4 columns and 10 items, setting Rows to 2 gives an area of 8 and removes the items
		/// at positions 8 and 9.
		/// </summary>
		[XmlAttribute]
		public int Rows
		{
			get{ return m_rows; }
			set
			{
				if (m_rows != value)
				{
					// The item list must exist here, which PostProcess or the constructors ensure.
					int area = value * m_columns;
					if (area < m_tabletMenuItems.Count)
					{
						m_tabletMenuItems.RemoveRange(area, m_tabletMenuItems.Count - area);
					}
					m_rows = value;
					m_tabletArea = area;
					UpdateRevision();
				}
			}
		}

		/// <summary>
		/// Mirrors Rows: the new area is value times the current Rows, and any items past it are
		/// removed from the end.
		/// </summary>
		[XmlAttribute]
		public int Columns
		{
			get{ return m_columns; }
			set
			{
				if (m_columns != value)
				{
					int area = value * m_rows;
					if (area < m_tabletMenuItems.Count)
					{
						m_tabletMenuItems.RemoveRange(area, m_tabletMenuItems.Count - area);
					}
					m_columns = value;
					m_tabletArea = area;
					UpdateRevision();
				}
			}
		}

		[XmlIgnore]
		public new TabletMenuRoot Parent
		{
			get{ return (TabletMenuRoot) base.Parent; }
			set{ base.Parent = value; }
		}

		// for serializer only
		public TabletMenu() : base((PostProcessable)null)
		{
		}

		/// <summary>
		/// New tablet menus default to a 25 by 25 grid.
		/// </summary>
		public TabletMenu(TabletMenuRoot par, String[] aliases) : this(par, aliases, 25, 25)
		{
		}

		/// <summary>
		/// A zero row or column count is stored as 1.
		/// </summary>
		public TabletMenu(TabletMenuRoot par, String[] aliases, int rows, int cols) : base(par)
		{
			m_aliases = aliases;
			m_rows = (rows == 0) ? 1 : rows;
			m_columns = (cols == 0) ? 1 : cols;
			m_tabletArea = rows * cols;
			m_tabletMenuItems = new ArrayList();
		}

		/// <summary>
		/// Copies the grid layout and alias array but starts with no items.
		/// </summary>
		public TabletMenu(TabletMenu src, TabletMenuRoot par) : base(par)
		{
			m_rows = src.Rows;
			m_columns = src.Columns;
			m_tabletArea = src.TabletArea;
			m_aliases = src.Aliases;
			m_tabletMenuItems = new ArrayList();
		}

		/// <summary>
		/// A null macro adds nothing and returns null. An index past the end appends, an index
		/// equal to Count inserts at the end, and a negative index makes ArrayList.Insert throw.
		/// </summary>
		public TabletMenuItem AddTabletMenuItem(MenuMacro menuMac, int index)
		{
            if (menuMac == null)
                return null;

			TabletMenuItem tbi = new TabletMenuItem(this, menuMac);
			if (index > this.TabletMenuItems.Count)
			{
				TabletMenuItems.Add(tbi);
			} 
			else
			{
				TabletMenuItems.Insert(index, tbi);
			}
			return tbi;
		}

		/// <summary>
		/// Always appends; a null macro is ignored and null is returned.
		/// </summary>
		public TabletMenuItem AddTabletMenuItem(MenuMacro menuMac)
		{
            if (menuMac == null)
                return null;
			TabletMenuItem tbi = new TabletMenuItem(this, menuMac);
			TabletMenuItems.Add(tbi);
			return tbi;
		}

		/// <summary>
		/// Appends an item with no macro ID, which BlankLine reports as true.
		/// </summary>
		public void AddBlankLine() {
			TabletMenuItem tbi = new TabletMenuItem(this);
			TabletMenuItems.Add(tbi);
		}

		public override void PostProcess(PostProcessable tmr)
		{
			base.PostProcess((TabletMenuRoot)tmr);
			// A menu with no TabletMenuItem elements deserializes with a null list, so an empty
			// list is created before processing.
			if (null == m_tabletMenuItems)
			{
				m_tabletMenuItems = new ArrayList();
			}
			foreach(TabletMenuItem tmi in this.TabletMenuItems)
			{
				tmi.PostProcess(this);
			}
		}

		/// <summary>
		/// Tablet menus get UIDs starting with "TM" followed by the user prefix.
		/// </summary>
		public override string GetUIDPrefix()
		{
			return("TM" + this.UserPrefix());
		}

		#region IPropertyProvider Members
		public string getUid()
		{
			return UID;
		}

		/// <summary>
		/// Exposes Rows and Columns under the Size category and Aliases under Advanced; the
		/// property names must match the member names so the grid writes through these setters.
		/// </summary>
		public  PropertyBag GetPropertyBag( IUidResolver resolver )
		{
			PropertyBagWithObject bag = new PropertyBagWithObject(this, resolver);

			bag.Properties.Add(new PropertySpecWithMemberName("Rows", LocalResources.GetString("PROP_Name_Rows"), typeof(int), Util.PROP_CAT_Size,
				LocalResources.GetString("PROP_Description_TabletMenu_Rows"), Rows, "", typeof(NumberErrorReflector)));
			bag.Properties.Add(new PropertySpecWithMemberName("Columns", LocalResources.GetString("PROP_Name_Columns"), typeof(int), Util.PROP_CAT_Size,
				LocalResources.GetString("PROP_Description_TabletMenu_Columns"), Columns, "", typeof(NumberErrorReflector)));
			// Clears the editor's static alias list so aliases from a previously shown element are
			// not offered again.
			AliasEditor.ExistingAliases = null;
			string name = LocalResources.GetString("NAME_TabletMenu");
			string desc = String.Format(LocalResources.GetString("PROP_Description_Aliases"), name);
			// In a read-only file the aliases are offered as a plain string type instead of a
			// string array.
			bag.Properties.Add(new PropertySpecWithMemberName("Aliases", LocalResources.GetString("PROP_Name_Aliases"), 
				(resolver.isReadOnly() ? typeof(string) : typeof(string[])), Util.PROP_CAT_Advanced,
				desc, this.Aliases, 
				typeof(AliasEditor), typeof(AliasConverter)));
			return bag;
		}

		public void UpdateViews(IUidResolver resolver)
		{
			 resolver.makeDirty();
		}
		#endregion
	}

    /// <summary>
    /// Class to represent the root item of the tablet menu definition
    /// </summary>
	[XmlType]
	public class TabletMenuRoot : PostProcessable
	{
		/// <summary>
		/// Created lazily by AddTabletMenu or PostProcess; null after deserialization when no
		/// tablet menus are present.
		/// </summary>
		private ArrayList m_tabletMenus;

		[XmlElementAttribute("TabletMenu", typeof(TabletMenu))]
		public ArrayList TabletMenus
		{
			get{ return m_tabletMenus; }
			set{ m_tabletMenus = value; }
		}

		[XmlIgnore]
		public new MenuRoot Parent
		{
			get{ return (MenuRoot) base.Parent; }
			set{ base.Parent = value; }
		}

		// For Serializer only
		public TabletMenuRoot() : base(null)
		{
		}

		public TabletMenuRoot(MenuRoot par) : base(par)
		{
		}

		public TabletMenu AddTabletMenu(String[] aliases)
		{
			if (null == m_tabletMenus)
				m_tabletMenus = new ArrayList(4); // 4 is the size of the Tablet Menu array (A->D)
			TabletMenu tm = new TabletMenu(this, aliases);
			TabletMenus.Add(tm);
			return tm;
		}

		/// <summary>
		/// Each child is processed with this root as its parent; the cast to MenuRoot requires the
		/// caller to pass the menu root.
		/// </summary>
		public override void PostProcess( PostProcessable mr )
		{
			base.PostProcess((MenuRoot)mr);
			if (null == m_tabletMenus)
			{
				m_tabletMenus = new ArrayList();
			}
			foreach(AcCustElement tm in this.TabletMenus)
				tm.PostProcess(this);
		}

		/// <summary>
		/// Removes only TabletMenu objects contained in this root; anything else returns false.
		/// </summary>
		public bool deleteElement(Object item) {
			if (item is TabletMenu && TabletMenus.Contains(item)) {
				TabletMenus.Remove(item);
				return true;
			}
			return false;
		}
	}
	#endregion 

	/// <summary>
	/// Display text paired with a string UID and a flag saying whether the text is to be
	/// translated.
	/// </summary>
	[XmlType]
	public class XlateString
	{
		internal const string Prefix = "XLS";
		/// <summary>
		/// Never null once set through UID; the setter rejects null.
		/// </summary>
		private string m_uid;
		[XmlAttribute]
		public bool xlate;
		private string prvtText;

		[XmlAttribute]
		public string UID
		{
			get{ return m_uid; }
			set
			{
				if (null == value)
				{
					throw new ArgumentNullException("UID", "stringIDs must be set");
				}
				m_uid = value;
			}
		}
		[XmlText]
		public string Text
		{
			get{ return prvtText; }
			set{ prvtText = value; }
		}

		/// <summary>
		/// Deserialized strings default to translatable unless the xlate attribute says otherwise.
		/// </summary>
		public XlateString()
		{
			xlate = true;
		}

		public XlateString(String name, String uid) : this(name, uid, true) 
		{
		}

		/// <summary>
		/// A null name is stored as an empty string, so Text is non-null for strings built this
		/// way.
		/// </summary>
		public XlateString(String name, String uid, bool translate)
		{
			if (name == null)
				Text = "";
			else
				Text = name;
			UID = uid;
			xlate = translate;
		}

		/// <summary>
		/// Copying null leaves an empty object with null text and UID and xlate false, because this
		/// constructor does not chain to the parameterless one.
		/// </summary>
		public XlateString(XlateString xStr)
		{
			if (null != xStr)
			{
				Text = xStr.Text;
				xlate = xStr.xlate;
				UID = xStr.UID;
			}
		}

		/// <summary>
		/// Null-safe accessor used by owning properties: a missing string reads as null.
		/// </summary>
		public static string ToString(XlateString xlate)
		{
			if (null == xlate)
				return null;
			return xlate.Text;
		}

		/// <summary>
		/// Returns the object the caller should store. A null new value returns null, which drops
		/// the existing string. An existing string keeps its UID and only changes text. Otherwise a
		/// new string gets an ID from the target's UID table, so the target must be attached to a
		/// file.
		/// </summary>
		public static XlateString Assign(PostProcessable target, XlateString property, String newValue)
		{
			if (null == newValue)
				return null;
			if (null != property)
			{
				property.Text = newValue;
			}
			else
			{
				property = new XlateString(newValue, target.GetCUI().UIDTable.IssueStringID(property));
			}
			return property;
		}
	}
}
