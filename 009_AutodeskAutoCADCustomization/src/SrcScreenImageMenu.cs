/*
 * Models image (slide) menus and screen menus as XML-serializable nodes of a customization tree.
 * Each root holds a list of menus, each menu holds a collection of items, and each item refers to
 * a macro by UID or, when it has none, stands for a blank line. Setters that really change a value
 * call UpdateRevision; the Serialized* properties skip that so XML loading records no edits. After
 * loading, PostProcess runs from root to menu to item, handing each child its parent, and menus
 * then register their translatable strings with the UID table. Property bags feed a property grid,
 * and UpdateViews only marks the resolver dirty.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Customization {
  // Class providing specific structure and context for an image menu item
  [XmlType]
  public class ImageMenuItem : Reference, IPropertyProvider {
    /// <summary>
    /// Slide library and slide name stay null until assigned; each setter bumps the revision only
    /// when the new value differs from the old one.
    /// </summary>
    private string m_slideLibrary;
    private string m_slideName;
    
    //Service Methods
    [XmlAttribute]
    public bool BlankLine { 
      // An item counts as blank exactly when it references no macro, as the items made by
      // AddBlankLine do.
      get {
        return (MacroID == null); 
      } 
    }
    [XmlAttribute]
    public string SlideLibrary { 
      get {
        return m_slideLibrary;
      } 
      set {
        if(m_slideLibrary!=value) {
          m_slideLibrary = value;
          UpdateRevision();
        }
      } 
    }
    [XmlAttribute]
    public string SlideName { 
      get {
        return m_slideName;
      } 
      set {
        if(m_slideName!=value) {
          m_slideName = value;
          UpdateRevision();
        }
      } 
    }
    /// <summary>
    /// Hides the base Parent with a typed view; the cast returns null for no parent and throws when
    /// the base parent is another element type.
    /// </summary>
    [XmlIgnore]
    public new ImageMenu Parent { 
      get {
        return (ImageMenu)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }

    //Ctors
    string m_name;

    /// <summary>The label of the item: the name given it, else its command's name.</summary>
    [XmlIgnore]
    public string Name {
      // Falls back to the referenced macro's name only while no label has been assigned; with
      // neither a label nor a macro reference the result is null.
      get { return m_name ?? MenuMacroReference?.macro.Name; }
      set { m_name = value; }
    }

    /// <summary>
    /// Parameterless construction is what XmlSerializer needs and what AddBlankLine uses for a
    /// blank slide.
    /// </summary>
    public ImageMenuItem() : base(null) {}
    public ImageMenuItem(ImageMenu par) : base(par) {}
    public ImageMenuItem(ImageMenu par, MenuMacro menuMac) : this(par, menuMac, null, null) {}

    /// <summary>A slide running menuMac, placed at index of the menu's items (last when index is out of range).</summary>
    public ImageMenuItem(ImageMenu par, MenuMacro menuMac, int index) : this(par, menuMac, null, null) {
      // Only an index in 0..Count-1 inserts; anything else appends. With four items, index 2 lands
      // before the current third item, while 4 or -1 goes last. The chained constructor does not
      // add the item itself, so this is its only insertion.
      if (index >= 0 && index < par.ImageMenuItems.Count)
        par.ImageMenuItems.Insert(index, this);
      else
        par.ImageMenuItems.Add(this);
    }
    /// <summary>
    /// menuMac must not be null, since its UID is read for the base call; the slide setters run
    /// here, so a non-null slide name or library bumps the revision.
    /// </summary>
    public ImageMenuItem(ImageMenu par, MenuMacro menuMac, string sldName, string sldLib) : base(par, menuMac.UID) {
      Parent = par;
      SlideName = sldName;
      SlideLibrary = sldLib;
    }

    //overrides PostProcess for sanity checks
    public override void PostProcess(PostProcessable obj) {
      //Normal sanity checks
      base.PostProcess((ImageMenu)obj);
    }

    //overload AcCustElement.GetUIDPrefix to provide context specific behavior
    public override string GetUIDPrefix() {
      // Image items get the IMI prefix, screen items SMI, and the menus IM and SM, so the prefix
      // tells the element kind.
      return("IMI" + UserPrefix());
    }
   
    public string getUid() {
      return(UID);
    }

    /*********************************************************************/
    /*  IPropertyProvider methods                                        */
    /*********************************************************************/
    public PropertyBag GetPropertyBag(IUidResolver resolver)
    {
      // Macro-related properties are added only for items that reference a macro; the two slide
      // properties are listed for every item, blank or not.
      PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);

      if(!BlankLine)
        addProperties(bag,resolver,false,true);

      // Each spec names the member and this item as its target and carries the current value, so
      // the grid shows the slide library and name under the slide category.
      bag.Properties.Add( new PropertySpecWithMemberNameAndObject(this, "SlideLibrary",
                             LocalResources.GetString("PROP_Name_Slide_library"),
                             typeof(string),
                             Util.PROP_CAT_Slide,
                             LocalResources.GetString("PROP_Description_Slide_library"),
                             SlideLibrary));

      bag.Properties.Add( new PropertySpecWithMemberNameAndObject(this, "SlideName",
                             LocalResources.GetString("PROP_Name_Slide_name"),
                             typeof(string),
                             Util.PROP_CAT_Slide,
                             LocalResources.GetString("PROP_Description_Slide_name"),
                             SlideName));

      return bag;
    }
    /// <summary>
    /// Nothing is switched or redrawn here; marking the resolver dirty is the whole effect.
    /// </summary>
    public void UpdateViews(IUidResolver resolver) {
      // Since AllowViewSwitch is False, nothing to do here.
      resolver.makeDirty();
    }
  }

  // Class providing specific structure and context for an image menu
  [XmlType]
  public class ImageMenu : AcCustElement, IAcCustContainer, IPropertyProvider {
    /// <summary>
    /// The alias array may stay null; the Aliases getter hides that behind an empty array.
    /// </summary>
    private string[] m_aliases;

    private XlateString m_dialogTitle;
    private XlateString m_description;
    
    //Service Methods
    [XmlElement("Alias", typeof(string))]
    public string[] Aliases { 
      // A fresh empty array is returned while no aliases are set, so callers never see null; a new
      // array replaces the old one only when StringArrayUtils.Equals reports a difference.
      get {
        if(m_aliases==null)
          return new string[0];
        return m_aliases;
      } 
      set {
        if(!StringArrayUtils.Equals(m_aliases,value,true)) {
          m_aliases = value;
          UpdateRevision();
        }
      } 
    }
    [XmlIgnore]
    public string DialogTitle {
      get {
        // The dialog title is the menu's name; the string comes out of the translatable holder.
        return XlateString.ToString(m_dialogTitle);
      }
      set {
        // Comparing against the current text keeps the revision unchanged when the same title is
        // assigned again; XlateString.Assign yields the holder that replaces the old one.
        if(DialogTitle!=value) {
          m_dialogTitle = XlateString.Assign(this, m_dialogTitle, value);
          UpdateRevision();
        }
      }
    }
    /// <summary>
    /// The raw holder is read and written during XML serialization without touching the revision;
    /// PostProcess later registers it with the UID table.
    /// </summary>
    [XmlElement("DialogTitle")]
    public XlateString SerializedDialogTitle { 
      get {
        return m_dialogTitle;
      } 
      set {
        m_dialogTitle = value;
      } 
    }
    [XmlIgnore]
    public string Description {
      get {
        return XlateString.ToString(m_description);
      }
      set {
        if(Description!=value) {
          m_description = XlateString.Assign(this, m_description, value);
          UpdateRevision();
        }
      }
    }
    [XmlElement("Description")]
    public XlateString SerializedDescription { 
      get {
        return m_description;
      } 
      set {
        m_description = value;
      } 
    }
    [XmlIgnore]
    public new ImageMenuRoot Parent { 
      get {
        return (ImageMenuRoot)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }
    [XmlElement("ImageMenuItem", typeof(ImageMenuItem))]
    public ImageMenuItemCollection ImageMenuItems {
      get { return m_imageMenuItems; }
      // Assigning a collection makes this menu its Owner; assigning null just clears the field.
      set { m_imageMenuItems = value; if (value != null) value.Owner = this; }
    }
    ImageMenuItemCollection m_imageMenuItems;
    
    //Ctors
    public ImageMenu() : base(null) {}

    /// <summary>A new image menu of the group, under the first free default name, added after its other image menus.</summary>
    public ImageMenu(MenuGroup group) : this(group.MenuRoot.ImageMenuRoot, FreeName(group.MenuRoot.ImageMenuRoot.ImageMenus)) {
      // The free name is searched before this menu joins the list, and the menu is appended after
      // the group's existing image menus.
      group.MenuRoot.ImageMenuRoot.AddImageMenu(this);
    }

    /// <summary>The default image menu name with the first number no menu of the list has.</summary>
    static string FreeName(ArrayList menus) {
      // The for loop runs its body once before any test because name starts null, then keeps
      // counting while a menu already uses the name. With titles base1 and base2 taken, it tries
      // base1, then base2, then base3 and returns base3. A null list yields base1.
      string name = null;
      for (int i = 1; name == null || menus != null && System.Linq.Enumerable.Any(System.Linq.Enumerable.Cast<ImageMenu>(menus), m => m.DialogTitle == name); i++)
        name = LocalResources.GetString("CSTW_DefaultIMName") + i;
      return name;
    }
    public ImageMenu(ImageMenuRoot par, string name) : this(par, name, null, null) {}
    public ImageMenu(ImageMenuRoot par, string name, string[] aliases) : this(par, name, null, aliases) {}
    /// <summary>
    /// Title and description go through their setters, but aliases are stored directly, so they
    /// cause no revision bump; the item collection starts empty.
    /// </summary>
    public ImageMenu(ImageMenuRoot par, string name, string desc, string[] aliasList) : base(par) {
      ImageMenuItems = new ImageMenuItemCollection();
      DialogTitle = name;
      Description = desc;
      m_aliases = aliasList;
    }
    /// <summary>
    /// The copy takes the source's alias array itself, its title, description and UID, but none of
    /// its items.
    /// </summary>
    public ImageMenu(ImageMenu imageIn,ImageMenuRoot pmr) : base(pmr) {
      m_aliases=imageIn.m_aliases;
      DialogTitle=imageIn.DialogTitle;
      Description=imageIn.Description;
      UID=imageIn.UID;
      ImageMenuItems = new ImageMenuItemCollection();
    }

    //Methods
    public ImageMenuItem AddMenuItem(MenuMacro menuMac, string sldName, string sldLib) {
      // A null macro adds nothing and returns null; the item collection is created on first use.
      if (menuMac==null) return(null);
      if (ImageMenuItems==null) ImageMenuItems = new ImageMenuItemCollection();
      ImageMenuItem imageM = new ImageMenuItem(this, menuMac, sldName, sldLib);
      // The four-argument item constructor only sets the parent, so this Add is what places the
      // item last in the menu.
      ImageMenuItems.Add(imageM);
      return(imageM);
    }
    public bool ReplaceMenuItem(MenuMacro macro, int index) {
      return(true);
    }
    public void AddBlankLine() {
      if (ImageMenuItems==null) ImageMenuItems = new ImageMenuItemCollection();
      // The blank item carries no macro reference, so BlankLine is true for it.
      ImageMenuItem blank = new ImageMenuItem();
      ImageMenuItems.Add(blank);
    }

    public ArrayList moveItems(object insertBefore, ArrayList movedItems) {
      // Util.moveItems rearranges the menu's own collection, and that same collection is returned.
      Util.moveItems(ImageMenuItems, insertBefore, movedItems);
      return(ImageMenuItems);
    }

    public bool deleteElement(object item) {
      // Only an image menu item already held by this menu is removed; anything else leaves the
      // menu untouched and returns false.
      if((item is ImageMenuItem) && ImageMenuItems.Contains(item)) {
        ImageMenuItems.Remove(item);
        return(true);
      } else return(false);
    }

    //overload AcCustElement.GetUIDPrefix to provide context specific behavior
    public override string GetUIDPrefix() {
      return("IM" + UserPrefix());
    }

    /// <summary>
    /// A null source is ignored. Values are copied through the setters so real changes bump the
    /// revision, the source's UID is adopted, and this menu's items are cleared rather than copied.
    /// </summary>
    public void Replace(ImageMenu imageIn) {
      if(imageIn==null)
        return;
      Aliases = imageIn.Aliases;
      DialogTitle = imageIn.DialogTitle;
      Description = imageIn.Description;
      UID = imageIn.UID;
      ImageMenuItems.Clear();
      return;
    }

    // Overriden to handle template restoration
    public override void PostProcess(PostProcessable smr) {
      // A menu read without items comes back with no collection, so one is created before each
      // item is post-processed with this menu as its parent.
      base.PostProcess((ImageMenuRoot)smr);
      if(ImageMenuItems==null) ImageMenuItems = new ImageMenuItemCollection();
      foreach(AcCustElement element in ImageMenuItems) {
        element.PostProcess(this);
      }

      UIDTable table = GetCUI().UIDTable;

      // After the items, the description and title holders are handed to the UID table of the
      // owning customization.
      table.PostProcessXlateString(m_description);
      table.PostProcessXlateString(m_dialogTitle);
    }

    public string getUid() {
      return(UID);
    }

    /*********************************************************************/
    /*  IPropertyProvider methods                                        */
    /*********************************************************************/

    public PropertyBag GetPropertyBag(IUidResolver resolver)
    {
      // Specs in this bag name only a member, since the bag itself is bound to this menu, unlike
      // the item bags, which bind each spec to its object.
      PropertyBagWithObject bag = new PropertyBagWithObject(this, resolver);

      bag.Properties.Add( new PropertySpecWithMemberName("DialogTitle", 
                             LocalResources.GetString("PROP_Name_Name"),
                             typeof(string),
                             Util.PROP_CAT_General,
                             LocalResources.GetString("PROP_Description_ImageMenu_Name"),
                             DialogTitle));

      // The localized menu kind fills the placeholder of the shared description text, and the
      // alias description is built the same way.
      String menuName = LocalResources.GetString("NAME_ImageTileMenu");
      String s = String.Format(LocalResources.GetString("PROP_DESC_Description"), menuName);
      
      bag.Properties.Add( new PropertySpecWithMemberName("Description",
                             LocalResources.GetString("PROP_Name_Description"),
                             typeof(string),
                             Util.PROP_CAT_General,
                             s,
                             Description));

      // The alias editor's static ExistingAliases is reset before the alias spec is added.
      AliasEditor.ExistingAliases = null;
      s = String.Format(LocalResources.GetString("PROP_Description_Aliases"), menuName);
      // A read-only resolver shows the aliases as a plain string; otherwise they are edited as an
      // array with AliasEditor and AliasConverter.
      bag.Properties.Add( new PropertySpecWithMemberName("Aliases",
                             LocalResources.GetString("PROP_Name_Aliases"),
                             resolver.isReadOnly() ? typeof(string) : typeof(string[]),
                             Util.PROP_CAT_Advanced,
                             s,
                             Aliases, typeof(Autodesk.AutoCAD.Customization.AliasEditor), typeof(Autodesk.AutoCAD.Customization.AliasConverter)));

      return bag;
    }

    public void UpdateViews(IUidResolver resolver) {
      // Since AllowViewSwitch is False, nothing to do here.
      resolver.makeDirty();
    }
  }

  // Class providing specific structure and context for an image menu root node (container of image menus)
  [XmlType]
  public class ImageMenuRoot : PostProcessable, IAcCustContainer {
    /// <summary>
    /// This public list is null after either constructor until AddImageMenu or PostProcess creates
    /// it.
    /// </summary>
    [XmlElement("ImageMenu", typeof(ImageMenu))]
    public ArrayList ImageMenus;
    
    //Service Methods
    [XmlIgnore]
    public new MenuRoot Parent { 
      get {
        return (MenuRoot)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }

    //Ctors
    public ImageMenuRoot() : base(null) {}
    public ImageMenuRoot(MenuRoot par) : base(par) {}

    //methods
    public ImageMenu AddImageMenu(string name, string[] aliases) {
      // The new menu is built with this root as parent and appended after the existing ones.
      ImageMenu im = new ImageMenu(this, name, aliases);
      AddImageMenu(im);
      return(im);
    }
    public void AddImageMenu(ImageMenu im) {
      // The list is created on the first add, so menus keep the order they were added in.
      if (ImageMenus==null) ImageMenus = new ArrayList();
      ImageMenus.Add(im);
    }

    public ArrayList moveItems(object insertBefore, ArrayList movedItems) {
      Util.moveItems(ImageMenus, insertBefore, movedItems);
      return(ImageMenus);
    }

    public bool deleteElement(object item) {
      // Only an image menu already held by this root is removed; other objects return false.
      if((item is ImageMenu) && ImageMenus.Contains(item)) {
        ImageMenus.Remove(item);
        return(true);
      } else return(false);
    }

    // Overriden to handle template restoration
    public override void PostProcess(PostProcessable mr) {
      base.PostProcess((MenuRoot)mr);
      // XML input without image menus leaves the list null, so it is created before each menu is
      // post-processed with this root.
      if(ImageMenus==null) ImageMenus = new ArrayList();
      foreach(AcCustElement element in ImageMenus) {
        element.PostProcess(this);
      }
    }
  }

  // Class providing specific structure and context for a screen menu item
  [XmlType]
  public class ScreenMenuItem : Reference, IPropertyProvider {
    
    //Service methods
    [XmlAttribute]
    public bool BlankLine { 
      // A screen item with no macro reference is a blank line.
      get {
        return (MacroID == null); 
      } 
    }
    [XmlIgnore]
    public new ScreenMenu Parent { 
      get {
        return (ScreenMenu)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }

    //Ctors
    string m_name;

    /// <summary>The label of the item: the name given it, else its command's name.</summary>
    [XmlIgnore]
    public string Name {
      get { return m_name ?? MenuMacroReference?.macro.Name; }
      set { m_name = value; }
    }

    public ScreenMenuItem() : base(null) {}
    public ScreenMenuItem(ScreenMenu par) : base(par) {}
    /// <summary>
    /// menuMac must not be null; this constructor does not add the item to the menu, which
    /// AddMenuItem does.
    /// </summary>
    public ScreenMenuItem(ScreenMenu par, MenuMacro menuMac) : base(par, menuMac.UID) {}

    public string getUid() {
      return(UID);
    }
    
    /*********************************************************************/
    /*  IPropertyProvider methods                                        */
    /*********************************************************************/
    public void UpdateViews(IUidResolver resolver) {
      // Since AllowViewSwitch is False, nothing to do here.
      resolver.makeDirty();
    }
    public PropertyBag GetPropertyBag(IUidResolver resolver)
    {
      // A blank line yields an empty bag; other items get only their macro-related properties.
      PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);

      if(!BlankLine)
        addProperties(bag,resolver,false,true);

      return bag;
    }

    //overrides PostProcess for sanity checks
    public override void PostProcess(PostProcessable obj) {
      //Normal sanity checks
      base.PostProcess((ScreenMenu)obj);
    }

    //overload AcCustElement.GetUIDPrefix to provide context specific behavior
    public override string GetUIDPrefix() {
      // SMI marks screen menu items among the element prefixes.
      return("SMI" + UserPrefix());
    }
  }

  // Class providing specific structure and context for a screen menu
  [XmlType]
  public class ScreenMenu : AcCustElement, IPropertyProvider, IAcCustContainer {
    private string[] m_aliases;

    private XlateString m_name;
    private XlateString m_description;

    /// <summary>
    /// The start line is the menu's first line; menus made with the two-argument constructor start
    /// at 3.
    /// </summary>
    private int m_startLine;

    //Service Methods
    [XmlElement("Alias", typeof(string))]
    public string[] Aliases { 
      // Same rule as for image menus: null aliases read as a new empty array, and only a real
      // change bumps the revision.
      get {
        if(m_aliases==null)
          return new string[0];
        return m_aliases;
      } 
      set {
        if(!StringArrayUtils.Equals(m_aliases,value,true)) {
          m_aliases = value;
          UpdateRevision();
        }
      } 
    }
    [XmlIgnore]
    public string Name {
      get {
        return XlateString.ToString(m_name);
      }
      set {
        // The text is compared before XlateString.Assign, so reassigning the same name leaves the
        // revision as it was.
        if(Name!=value) {
          m_name = XlateString.Assign(this, m_name, value);
          UpdateRevision();
        }
      }
    }
    /// <summary>
    /// Used by XML serialization; it bypasses the revision, and PostProcess registers the holder
    /// with the UID table.
    /// </summary>
    [XmlElement("Name")]
    public XlateString SerializedName { 
      get {
        return m_name;
      } 
      set {
        m_name = value;
      } 
    }
    [XmlIgnore]
    public string Description {
      get {
        return XlateString.ToString(m_description);
      }
      set {
        if(Description!=value) {
          m_description = XlateString.Assign(this, m_description, value);
          UpdateRevision();
        }
      }
    }
    [XmlElement("Description")]
    public XlateString SerializedDescription { 
      get {
        return m_description;
      } 
      set {
        m_description = value;
      } 
    }
    [XmlAttribute]
    public int StartLine { 
      get {
        return(m_startLine);
      } 
      set {
        // Only a changed start line bumps the revision.
        if(m_startLine!=value) {
          m_startLine = value;
          UpdateRevision();
        }
      } 
    }
    [XmlIgnore]
    public new ScreenMenuRoot Parent { 
      get {
        return (ScreenMenuRoot)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }
    [XmlElement("ScreenMenuItem", typeof(ScreenMenuItem))]
    public ScreenMenuItemCollection ScreenMenuItems {
      get { return m_screenMenuItems; }
      // The collection assigned here is owned by this menu; null clears the field and leaves the
      // line count at zero.
      set { m_screenMenuItems = value; if (value != null) value.Owner = this; }
    }
    ScreenMenuItemCollection m_screenMenuItems;

    //Virtual property computed from contained CUIScreen items
    public int NumLines {
      // Counts an absent list as zero lines, which is the state when the menu was built with
      // createBlankMenuItems false and no item has been added yet.
      get {
        return(ScreenMenuItems==null ? 0 : ScreenMenuItems.Count);
      }
      set {
        // The difference between the wanted and current count decides the change: with 22 lines,
        // 20 removes the last two, while 25 appends three blank lines. Equal values change
        // nothing.
        int delta = value - NumLines;
        if(delta < 0) {
          ScreenMenuItems.RemoveRange(value, ScreenMenuItems.Count - value);
        }
        if(delta > 0) {
          for(int i=0; i<delta; i++) {
            AddBlankLine();
          }
        }
      }
    }
  
    //Ctor
    public ScreenMenu() : base(null) {}

    /// <summary>A new screen menu of the group, under the first free default name, added after its other screen menus.</summary>
    public ScreenMenu(MenuGroup group) : this(group.MenuRoot.ScreenMenuRoot, FreeName(group.MenuRoot.ScreenMenuRoot.ScreenMenus)) {
      // The free name is chosen before this menu is in the list; the menu then goes after the
      // group's other screen menus.
      group.MenuRoot.ScreenMenuRoot.AddScreenMenu(this);
    }

    /// <summary>The default screen menu name with the first number no menu of the list has.</summary>
    static string FreeName(ArrayList menus) {
      string name = null;
      // Same search as for image menus but on Name: with base1 taken and base2 free, the loop
      // tries base1, then base2, and returns base2.
      for (int i = 1; name == null || menus != null && System.Linq.Enumerable.Any(System.Linq.Enumerable.Cast<ScreenMenu>(menus), m => m.Name == name); i++)
        name = LocalResources.GetString("CSTW_DefaultScMName") + i;
      return name;
    }
    public ScreenMenu(ScreenMenuRoot par, string name) : this(par, name, null, null, 3, true) {}
    public ScreenMenu(ScreenMenuRoot par, string name, string[] aliases, int start, bool createBlankMenuItems) : this(par, name, null, aliases, start, createBlankMenuItems) {}
    public ScreenMenu(ScreenMenuRoot par, string name, string desc, string[] aliasList, int start, bool createBlankMenuItems) : base(par) {
      // With createBlankMenuItems the menu starts with 22 blank lines; without it no collection
      // exists until the first item is added, so NumLines reads 0.
      if(createBlankMenuItems) {
        ScreenMenuItems = new ScreenMenuItemCollection();
        for(int temp1=0; temp1<22; temp1++) {
          AddBlankLine();
        }
      }
      Name = name;
      Description = desc;
      // Aliases are stored directly and do not bump the revision, unlike the name, description and
      // start line set around them.
      m_aliases = aliasList;
      StartLine = start;
    }
    /// <summary>
    /// The copy shares the source's alias array, takes its UID, name, description and start line,
    /// and starts with an empty item list.
    /// </summary>
    public ScreenMenu(ScreenMenu src,ScreenMenuRoot par) : base(par) {
      UID=src.UID;
      Parent=par;
      Name=src.Name;
      Description=src.Description;
      m_aliases=src.m_aliases;
      StartLine=src.StartLine;
      ScreenMenuItems = new ScreenMenuItemCollection();
    }

    //Methods
    public ScreenMenuItem AddMenuItem(MenuMacro menuMac) {
      // A null macro adds nothing and returns null; otherwise the new item is appended last.
      if (menuMac==null) return(null);
      if (ScreenMenuItems==null)  ScreenMenuItems = new ScreenMenuItemCollection();
      ScreenMenuItem ss = new ScreenMenuItem(this, menuMac);

      ScreenMenuItems.Add(ss); 
      return(ss);
    }
    public bool ReplaceMenuItem(MenuMacro macro, int index) {
      return(true);
    }
    public void AddBlankLine() {
      if (ScreenMenuItems==null) ScreenMenuItems = new ScreenMenuItemCollection();
      // This constructor gives the blank item this menu as its parent but no macro.
      ScreenMenuItem blank = new ScreenMenuItem(this);
      ScreenMenuItems.Add(blank);
    }

    public ArrayList moveItems(object insertBefore, ArrayList movedItems) {
      Util.moveItems(ScreenMenuItems, insertBefore, movedItems);
      // Moving and deleting items call setRev, so these structural changes are recorded too.
      setRev();
      return(ScreenMenuItems);
    }

    public bool deleteElement(object item) {
      // Only a screen menu item held by this menu is removed; other objects return false.
      if((item is ScreenMenuItem) && ScreenMenuItems.Contains(item)) {
        ScreenMenuItems.Remove(item);
        setRev();
        return(true);
      } else return(false);
    }

    //overload AcCustElement.GetUIDPrefix to provide context specific behavior
    public override string GetUIDPrefix() {
      return("SM" + UserPrefix());
    }

    /// <summary>
    /// A null source is ignored; values pass through the setters so real changes bump the revision,
    /// the UID is adopted, and existing items are cleared rather than copied.
    /// </summary>
    public void Replace(ScreenMenu src) {
      if(src==null) return;
      Aliases = src.Aliases;
      Name = src.Name;
      Description = src.Description;
      StartLine = src.StartLine;
      UID = src.UID;
      ScreenMenuItems.Clear();
      return;
    }

    // Overriden to handle template restoration
    public override void PostProcess(PostProcessable smr) {
      // A collection is created when the XML held no items, each item is post-processed with this
      // menu, and then the description and name holders are registered with the UID table.
      base.PostProcess((ScreenMenuRoot)smr);
      if(ScreenMenuItems==null) ScreenMenuItems = new ScreenMenuItemCollection();
      foreach(AcCustElement element in ScreenMenuItems) {
        element.PostProcess(this);
      }

      UIDTable table = GetCUI().UIDTable;

      table.PostProcessXlateString(m_description);
      table.PostProcessXlateString(m_name);
    }

    public string getUid() {
      return(UID);
    }
    
    /*********************************************************************/
    /*  IPropertyProvider methods                                        */
    /*********************************************************************/

    public PropertyBag GetPropertyBag(IUidResolver resolver)
    {
      // The bag is bound to this menu, so each spec only names its member.
      PropertyBagWithObject bag = new PropertyBagWithObject(this, resolver);

      bag.Properties.Add( new PropertySpecWithMemberName( "Name",
                             LocalResources.GetString("PROP_Name_Name"),
                             typeof(string),
                             Util.PROP_CAT_General,
                             LocalResources.GetString("PROP_Description_ScreenMenu_Name"),
                             Name));

      String menuName = LocalResources.GetString("NAME_ScreenMenu");
      String s = String.Format(LocalResources.GetString("PROP_DESC_Description"), menuName);
      
      bag.Properties.Add( new PropertySpecWithMemberName( "Description",
                             LocalResources.GetString("PROP_Name_Description"),
                             typeof(string),
                             Util.PROP_CAT_General,
                             s,
                             Description));

      // The start line is edited as an int with NumberErrorReflector passed as the extra spec
      // type.
      bag.Properties.Add( new PropertySpecWithMemberName( "StartLine",
                             LocalResources.GetString("PROP_Name_Start_line"),
                             typeof(int),
                             Util.PROP_CAT_Appearance,
                             LocalResources.GetString("PROP_Description_Start_line"),
                             StartLine, "", typeof(NumberErrorReflector)));

      // The line count is offered as an editable int; assigning it goes through the NumLines
      // setter, which adds or removes lines at the end.
      bag.Properties.Add(new PropertySpecWithMemberName("NumLines",
                      LocalResources.GetString("PROP_Name_ScreenMenu_NoLines"), typeof(int),
                      Util.PROP_CAT_Appearance,
                      LocalResources.GetString("PROP_Description_ScreenNoLines"),
                      NumLines));

      AliasEditor.ExistingAliases = null;
      s = String.Format(LocalResources.GetString("PROP_Description_Aliases"), menuName);
      // As with image menus, a read-only resolver gets a single string instead of the array
      // editor.
      bag.Properties.Add( new PropertySpecWithMemberName("Aliases",
                             LocalResources.GetString("PROP_Name_Aliases"),
                             resolver.isReadOnly() ? typeof(string) : typeof(string[]),
                             Util.PROP_CAT_Advanced,
                             s,
                             Aliases, typeof(Autodesk.AutoCAD.Customization.AliasEditor), typeof(Autodesk.AutoCAD.Customization.AliasConverter)));

      return bag;
    }

    public void UpdateViews(IUidResolver resolver) {
      // Since AllowViewSwitch is False, nothing to do here.
      resolver.makeDirty();
    }
  }

  // Class providing specific structure and context for a screen menu root node (container of screen menus)
  [XmlType]
  public class ScreenMenuRoot : PostProcessable, IAcCustContainer {
    /// <summary>
    /// Created by the MenuRoot constructor, but null after parameterless construction until
    /// AddScreenMenu or PostProcess creates it.
    /// </summary>
    [XmlElement("ScreenMenu", typeof(ScreenMenu))]
    public ArrayList ScreenMenus;

    //Service Methods
    [XmlIgnore]
    public new MenuRoot Parent { 
      get {
        return (MenuRoot)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }

    //Ctors
    public ScreenMenuRoot() : base(null) {}
    public ScreenMenuRoot(MenuRoot par) : base(par) {
      ScreenMenus = new ArrayList();
    }

    //methods
    public ScreenMenu AddScreenMenu(string name, string[] aliases, int start) {
      // A menu added here starts with 22 blank lines, while CreateEmptyScreenMenu adds one with no
      // item collection at all.
      ScreenMenu sm = new ScreenMenu(this, name, aliases, start, true);
      AddScreenMenu(sm);
      return(sm);
    }

    public ScreenMenu CreateEmptyScreenMenu(string name, string[] aliases, int start) {
      ScreenMenu sm = new ScreenMenu(this, name, aliases, start, false);
      AddScreenMenu(sm);
      return(sm);
    }

    internal void AddScreenMenu(ScreenMenu sm) {
      // Creating the list on demand covers roots built by the parameterless constructor.
      if (ScreenMenus==null) ScreenMenus = new ArrayList();
      ScreenMenus.Add(sm);
    }

    public ArrayList moveItems(object insertBefore, ArrayList movedItems) {
      Util.moveItems(ScreenMenus, insertBefore, movedItems);
      return(ScreenMenus);
    }

    public bool deleteElement(object item) {
      // Only a screen menu held by this root is removed; anything else returns false.
      if((item is ScreenMenu) && ScreenMenus.Contains(item)) {
        ScreenMenus.Remove(item);
        return(true);
      } else return(false);
    }

    // Overriden to handle template restoration
    public override void PostProcess(PostProcessable mr) {
      base.PostProcess((MenuRoot)mr);
      // XML input without screen menus leaves the list null, so it is created before each menu is
      // post-processed with this root as its parent.
      if(ScreenMenus==null) ScreenMenus = new ArrayList();
      foreach(AcCustElement element in ScreenMenus) {
        element.PostProcess(this);
      }

    }
  }
}
