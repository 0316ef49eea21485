namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Xml.Serialization;

  /// <summary>
  /// A list of elements of a customization file: the changes made between BeginUpdate and EndUpdate are told once,
  /// at the end.
  /// </summary>
  public class CustomizationCollection : ArrayList
  {
    private int updating;
    private bool changed;

    public void BeginUpdate() => updating++;

    public void EndUpdate()
    {
      if (--updating == 0 && changed)
      {
        changed = false;
        OnChanged();
      }
    }

    protected void Changed()
    {
      if (updating > 0)
        changed = true;
      else
        OnChanged();
    }

    protected virtual void OnChanged() { }
  }

  /// <summary>
  /// A list of elements of one kind under one owner: an element added takes the owner as its parent (and then an
  /// id), an element already in the list is not added twice, and elements are found by their id. Adding or removing
  /// an element marks the owner's file modified.
  /// </summary>
  public class CustomizationCollection<T> : CustomizationCollection where T : class
  {
    private readonly PostProcessable owner;

    public CustomizationCollection() { }

    public CustomizationCollection(PostProcessable owner)
    {
      this.owner = owner;
    }

    public new T this[int index]
    {
      get { return (T)base[index]; }
      set { base[index] = value; }
    }

    public override int Add(object value)
    {
      if (Contains(value))
        return base.IndexOf(value);
      if (owner != null && value is PostProcessable element)
        Adopt(element, owner);
      int index = base.Add(value);
      Modified();
      return index;
    }

    public override void RemoveAt(int index)
    {
      base.RemoveAt(index);
      Modified();
    }

    public override void Remove(object obj)
    {
      int index = base.IndexOf(obj);
      if (index >= 0)
        RemoveAt(index);
    }

    private void Modified() => Changed();

    protected override void OnChanged()
    {
      if (owner != null && InFile(owner))
        owner.GetCUI().makeDirty();
    }

    /// <summary>The index of the element with the given id, or -1.</summary>
    public int IndexOf(string elementId)
    {
      for (int i = 0; i < Count; i++)
        if (base[i] is AcCustElement e && e.UID == elementId)
          return i;
      return -1;
    }

    public void Remove(int index) => RemoveAt(index);

    /// <summary>Makes owner the parent of an element that has none (an element made for another parent keeps it);
    /// once the owner is in a file, an element without an id gets one.</summary>
    internal static void Adopt(PostProcessable element, PostProcessable owner)
    {
      if (element.Parent == null)
        element.Parent = owner;
      if (element is AcCustElement e && e.UID == null && InFile(owner))
        e.UID = null;
    }

    private static bool InFile(PostProcessable p)
    {
      while (p.Parent != null)
        p = p.Parent;
      return p is CustSection;
    }
  }

  public partial class RibbonPanelSourceCollection : RibbonItemsCollectionBase<RibbonPanelSource>
  {
    public RibbonPanelSourceCollection() { }
    public RibbonPanelSourceCollection(PostProcessable owner) : base(owner) { }
  }

  public class RibbonTabSourceCollection : RibbonItemsCollectionBase<RibbonTabSource>
  {
    public RibbonTabSourceCollection() { }
    public RibbonTabSourceCollection(PostProcessable owner) : base(owner) { }
  }

  public class RibbonPanelSourceReferenceCollection : RibbonItemsCollectionBase<RibbonPanelSourceReference>
  {
    public RibbonPanelSourceReferenceCollection() { }
    public RibbonPanelSourceReferenceCollection(PostProcessable owner) : base(owner) { }
  }

  public partial class RibbonItemCollection : RibbonItemsCollectionBase<RibbonItem>
  {
    public RibbonItemCollection() { }
    public RibbonItemCollection(PostProcessable owner) : base(owner) { }
  }

  public class WorkspaceRibbonTabCollection : RibbonItemsCollectionBase<WSRibbonTabSourceReference>
  {
    public WorkspaceRibbonTabCollection() { }
    public WorkspaceRibbonTabCollection(PostProcessable owner) : base(owner) { }
  }

  public partial class QuickAccessToolbarCollection : RibbonItemsCollectionBase<QuickAccessToolbar>
  {
    public QuickAccessToolbarCollection() { }
    public QuickAccessToolbarCollection(PostProcessable owner) : base(owner) { }
  }

  /// <summary>The ribbon of a menu group: its panels and the tabs that show them.</summary>
  public partial class RibbonRoot : PostProcessable
  {
    [XmlElement("RibbonPanelSource", typeof(RibbonPanelSource))]
    public RibbonPanelSourceCollection RibbonPanelSources;

    [XmlElement("RibbonTabSource", typeof(RibbonTabSource))]
    public RibbonTabSourceCollection RibbonTabSources;

    public RibbonRoot() : this(null) { }

    public RibbonRoot(MenuGroup parent) : base(parent)
    {
      RibbonPanelSources = new RibbonPanelSourceCollection(this);
      RibbonTabSources = new RibbonTabSourceCollection(this);
    }

    /// <summary>The tab with the given id, or null.</summary>
    public RibbonTabSource FindTab(string elementId)
    {
      int i = RibbonTabSources.IndexOf(elementId);
      return i < 0 ? null : RibbonTabSources[i];
    }

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      foreach (PostProcessable p in RibbonPanelSources)
        p.PostProcess(this);
      foreach (PostProcessable p in RibbonTabSources)
        p.PostProcess(this);
    }
  }

  /// <summary>Anything a ribbon panel holds; an item that runs a command names it by MacroID.</summary>
  public abstract partial class RibbonItem : CustomizationReference
  {
    private string macroID;

    protected RibbonItem(PostProcessable parent) : base(parent) { }

    [XmlAttribute]
    public string Text;

    [XmlAttribute]
    public override string MacroID
    {
      get { return macroID; }
      set { macroID = value; }
    }

    /// <summary>The command the item runs, or null.</summary>
    public MenuMacro GetMenuMacro() => MenuMacroReference;

    /// <summary>The items the item holds, if it holds any.</summary>
    protected virtual IEnumerable Children => new object[0];

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      if (MacroID != null)
        GetCUI().AddMacroRef(MacroID, this);
      foreach (PostProcessable p in Children)
        p.PostProcess(this);
    }
  }

  /// <summary>A ribbon panel: rows of items, shown on the tabs that refer to it.</summary>
  public partial class RibbonPanelSource : RibbonItem
  {
    public RibbonPanelSource() : base(null)
    {
      Items = new RibbonItemCollection(this);
    }

    public RibbonPanelSource(RibbonRoot parent) : base(parent)
    {
      Items = new RibbonItemCollection(this);
    }

    [XmlAttribute]
    public string Name;

    [XmlElement("RibbonRow", typeof(RibbonRow)), XmlElement("RibbonPanelBreak", typeof(RibbonPanelBreak))]
    public RibbonItemCollection Items;

    protected override IEnumerable Children => Items;
  }

  /// <summary>A ribbon tab: the panels it shows, by reference.</summary>
  public partial class RibbonTabSource : AcCustElement
  {
    private RibbonTabSource() : base(null)
    {
      Items = new RibbonPanelSourceReferenceCollection(this);
    }

    public RibbonTabSource(RibbonRoot parent) : base(parent)
    {
      Items = new RibbonPanelSourceReferenceCollection(this);
    }

    [XmlAttribute]
    public string Name;

    [XmlAttribute]
    public string Text;

    [XmlElement("RibbonPanelSourceReference", typeof(RibbonPanelSourceReference))]
    public RibbonPanelSourceReferenceCollection Items;

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      foreach (PostProcessable p in Items)
        p.PostProcess(this);
    }
  }

  /// <summary>A panel shown on a tab, named by the panel's id.</summary>
  public partial class RibbonPanelSourceReference : AcCustElement
  {
    private RibbonPanelSourceReference() : base(null) { }

    public RibbonPanelSourceReference(RibbonTabSource parent) : base(parent) { }

    [XmlAttribute]
    public string PanelId;
  }

  /// <summary>A row of a panel (or of a row panel).</summary>
  public partial class RibbonRow : RibbonItem
  {
    public RibbonRow() : this(null) { }

    public RibbonRow(RibbonItem parent) : base(parent)
    {
      Items = new RibbonItemCollection(this);
    }

    [XmlElement("RibbonCommandButton", typeof(RibbonCommandButton)), XmlElement("RibbonSplitButton", typeof(RibbonSplitButton)),
     XmlElement("RibbonRowPanel", typeof(RibbonRowPanel)), XmlElement("RibbonSeparator", typeof(RibbonSeparator)),
     XmlElement("RibbonFoldPanel", typeof(RibbonFoldPanel)), XmlElement("RibbonToggleButton", typeof(RibbonToggleButton)),
     XmlElement("RibbonButton", typeof(RibbonButton)), XmlElement("RibbonDataBoundDropDown", typeof(RibbonDataBoundDropDown)),
     XmlElement("RibbonGalleryControl", typeof(RibbonGalleryControl)), XmlElement("RibbonControl", typeof(RibbonControl))]
    public RibbonItemCollection Items;

    protected override IEnumerable Children => Items;
  }

  /// <summary>A block of rows inside a row.</summary>
  public partial class RibbonRowPanel : AbstractRibbonSubPanel
  {
    private RibbonRowPanel() : this(null) { }

    public RibbonRowPanel(RibbonItem parent) : base(parent)
    {
      Items = new RibbonItemCollection(this);
    }

    [XmlElement("RibbonRow", typeof(RibbonRow))]
    public override RibbonItemCollection Items { get; set; }

    protected override IEnumerable Children => Items;
  }

  /// <summary>A button that runs a command.</summary>
  public partial class RibbonCommandButton : RibbonItem
  {
    private RibbonCommandButton() : base(null) { }

    public RibbonCommandButton(RibbonItem parent) : base(parent) { }

    [XmlAttribute]
    public RibbonButtonStyle ButtonStyle;
  }

  /// <summary>A button that drops down a list of command buttons.</summary>
  public partial class RibbonSplitButton : RibbonItem
  {
    private RibbonSplitButton() : this(null) { }

    public RibbonSplitButton(RibbonItem parent) : base(parent)
    {
      Items = new RibbonItemCollection(this);
    }

    [XmlAttribute]
    public RibbonButtonStyle ButtonStyle;

    [XmlAttribute]
    public RibbonSplitButtonListStyle ListStyle;

    [XmlAttribute]
    public RibbonSplitButtonBehavior Behavior;

    [XmlAttribute]
    public string SmallImage;

    [XmlAttribute]
    public string LargeImage;

    [XmlElement("RibbonCommandButton", typeof(RibbonCommandButton)), XmlElement("RibbonSeparator", typeof(RibbonSeparator)),
     XmlElement("RibbonButton", typeof(RibbonButton)), XmlElement("RibbonToggleButton", typeof(RibbonToggleButton))]
    public RibbonItemCollection Items;

    protected override IEnumerable Children => new ArrayList(Items) { Command };
  }

  /// <summary>A separator between the items of a row.</summary>
  public partial class RibbonSeparator : RibbonItem
  {
    private RibbonSeparator() : base(null) { }

    public RibbonSeparator(CustomizationElement parent) : base(parent) { }

    [XmlAttribute]
    public RibbonSeparatorStyle SeparatorStyle;
  }

  /// <summary>Where a panel folds out: the rows after it show when the panel is expanded.</summary>
  public partial class RibbonPanelBreak : RibbonItem
  {
    private RibbonPanelBreak() : base(null) { }

    public RibbonPanelBreak(RibbonPanelSource parent) : base(parent) { }
  }

  /// <summary>The ribbon of a workspace: the tabs it shows, from any loaded file.</summary>
  public partial class WSRibbonRoot : PostProcessable
  {
    public WSRibbonRoot() : this(null) { }

    public WSRibbonRoot(Workspace parent) : base(parent)
    {
      WorkspaceTabs = new WorkspaceRibbonTabCollection(this);
    }

    [XmlElement("WSRibbonTabSourceReference", typeof(WSRibbonTabSourceReference))]
    public WorkspaceRibbonTabCollection WorkspaceTabs;

    /// <summary>The workspace's reference to the tab of the given menu group and id, or null.</summary>
    public WSRibbonTabSourceReference FindTabReference(string menuGroup, string tabId)
    {
      foreach (WSRibbonTabSourceReference r in WorkspaceTabs)
        if (string.Equals(r.MenuGroup, menuGroup, StringComparison.OrdinalIgnoreCase) && r.TabId == tabId)
          return r;
      return null;
    }

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      foreach (PostProcessable p in WorkspaceTabs)
        p.PostProcess(this);
    }
  }

  /// <summary>A tab shown by a workspace: its menu group and id.</summary>
  public partial class WSRibbonTabSourceReference : AcCustElement
  {
    private WSRibbonTabSourceReference() : base(null) { }

    [XmlAttribute]
    public string MenuGroup;

    [XmlAttribute]
    public string TabId;

    /// <summary>A reference to the tab, to be given its workspace with SetParent.</summary>
    public static WSRibbonTabSourceReference Create(RibbonTabSource tab) =>
      new WSRibbonTabSourceReference { MenuGroup = tab.GetCUI().getMenuGroupName(), TabId = tab.ElementID };

    public void SetParent(WSRibbonRoot root) => CustomizationCollection<WSRibbonTabSourceReference>.Adopt(this, root);
  }

  /// <summary>A quick-access toolbar: the command buttons shown above the ribbon.</summary>
  public partial class QuickAccessToolbar : RibbonItem
  {
    private QuickAccessToolbar() : this(null) { }

    public QuickAccessToolbar(MenuGroup parent) : base(parent)
    {
      Items = new RibbonItemCollection(this);
    }

    [XmlAttribute]
    public string Name;

    [XmlElement("RibbonCommandButton", typeof(RibbonCommandButton)), XmlElement("RibbonSeparator", typeof(RibbonSeparator)),
     XmlElement("RibbonSplitButton", typeof(RibbonSplitButton)), XmlElement("RibbonButton", typeof(RibbonButton)),
     XmlElement("RibbonToggleButton", typeof(RibbonToggleButton)), XmlElement("RibbonDataBoundDropDown", typeof(RibbonDataBoundDropDown)),
     XmlElement("RibbonControl", typeof(RibbonControl)), XmlElement("QuickAccessToolbarStandardItem", typeof(QuickAccessToolbarStandardItem))]
    public RibbonItemCollection Items;

    protected override IEnumerable Children => Items;
  }

  /// <summary>The quick-access toolbar a workspace shows: its menu group and id.</summary>
  public class WorkspaceQuickAccessToolbar : AcCustElement
  {
    public WorkspaceQuickAccessToolbar() : base(null) { }

    [XmlAttribute]
    public string MenuGroup;

    [XmlAttribute]
    public string ToolbarId;
  }
}
