namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using System.Xml.Serialization;

  /// <summary>The ribbon's lists: items added take the list's owner as their parent.</summary>
  public class RibbonItemsCollectionBase<T> : CustomizationCollection<T> where T : class
  {
    public RibbonItemsCollectionBase() { }

    public RibbonItemsCollectionBase(PostProcessable owner) : base(owner) { }
  }

  public partial class RibbonItemCollection
  {
    /// <summary>A copy of item (of this or another file) placed before insertBefore (or last).</summary>
    public RibbonItem Clone(RibbonItem item, object insertBefore)
    {
      RibbonItem copy = RibbonItem.NewLike(item);
      copy.CopyFrom(item);
      CustomizationListView.InsertBefore(this, copy, insertBefore);
      return copy;
    }
  }

  public partial class RibbonPanelSourceCollection
  {
    /// <summary>Whether no panel has the given text (whatever its case).</summary>
    public bool IsTextFree(string text) => FindRibbonPanelWithText(text) == null;

    public RibbonPanelSource FindRibbonPanelWithText(string text)
    {
      foreach (RibbonPanelSource p in this)
        if (string.Equals(p.Text, text, StringComparison.OrdinalIgnoreCase))
          return p;
      return null;
    }

    /// <summary>A copy of panel (of this or another file, with its rows) placed before insertBefore (or last), under
    /// a free text.</summary>
    public RibbonPanelSource Clone(RibbonPanelSource panel, RibbonPanelSource insertBefore, ref ContainerCloneAction action)
    {
      RibbonPanelSource copy = new RibbonPanelSource();
      copy.CopyFrom(panel);
      copy.Text = CustomizationListView.UniqueName(panel.Text ?? string.Empty, IsTextFree);
      CustomizationListView.InsertBefore(this, copy, insertBefore);
      return copy;
    }
  }

  public abstract partial class RibbonItem
  {
    /// <summary>The id of the ribbon control the item shows (a control of the host's ribbon).</summary>
    [XmlAttribute]
    public string Id;

    /// <summary>Whether the editor leaves the item out of its tree.</summary>
    [XmlAttribute]
    public bool IsHiddenInEditor;

    /// <summary>A new item of the same kind as item, with no parent yet.</summary>
    internal static RibbonItem NewLike(RibbonItem item) => (RibbonItem)Activator.CreateInstance(item.GetType(), true);

    /// <summary>Takes the settings of source (those of its attributes that this kind of item has; not its id) and,
    /// for a container, copies of its items.</summary>
    public void CopyFrom(RibbonItem source)
    {
      CopySettings(source, this);
      foreach (FieldInfo f in GetType().GetFields().Where(f => typeof(RibbonItemCollection).IsAssignableFrom(f.FieldType)))
        CopyItems(f.GetValue(source) as RibbonItemCollection, (RibbonItemCollection)f.GetValue(this));
      foreach (PropertyInfo p in GetType().GetProperties().Where(p => typeof(RibbonItemCollection).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
        CopyItems(p.GetValue(source) as RibbonItemCollection, (RibbonItemCollection)p.GetValue(this));
      SetIsModified();
    }

    /// <summary>Runs the command of macro (its menu macro), under the macro's name.</summary>
    public void CopyFrom(Macro macro)
    {
      MacroID = macro.Parent.ElementID;
      Text = macro.Name;
      SetIsModified();
    }

    public void CopyFrom(MenuMacro macro) => CopyFrom(macro.macro);

    private static void CopyItems(RibbonItemCollection from, RibbonItemCollection to)
    {
      if (from == null || to == null || ReferenceEquals(from, to))
        return;
      to.Clear();
      foreach (RibbonItem item in from)
      {
        RibbonItem copy = NewLike(item);
        to.Add(copy);
        copy.CopyFrom(item);
      }
    }

    /// <summary>Copies the attributes (but the id) that from and to both have.</summary>
    internal static void CopySettings(object from, object to)
    {
      foreach (MemberInfo m in to.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
      {
        if (!m.IsDefined(typeof(XmlAttributeAttribute), true) || m.Name == "UID")
          continue;
        MemberInfo source = from.GetType().GetMember(m.Name, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
        if (source == null)
          continue;
        object value = source is FieldInfo sf ? sf.GetValue(from) : ((PropertyInfo)source).GetValue(from);
        Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        if (value == null ? type.IsValueType : !type.IsInstanceOfType(value))
          continue;
        if (m is FieldInfo field)
          field.SetValue(to, value);
        else if (((PropertyInfo)m).CanWrite)
          ((PropertyInfo)m).SetValue(to, value);
      }
    }
  }

  public partial class RibbonPanelSource
  {
    private RibbonDialogBoxLauncher dialogBoxLauncher;

    /// <summary>The button that opens the panel's dialog box (a slot every panel has; no command at first).</summary>
    [XmlElement("RibbonDialogBoxLauncher", typeof(RibbonDialogBoxLauncher))]
    public RibbonDialogBoxLauncher DialogBoxLauncher
    {
      get { return dialogBoxLauncher ?? (dialogBoxLauncher = new RibbonDialogBoxLauncher(this)); }
      set { dialogBoxLauncher = value; }
    }

    [XmlIgnore]
    public string[] Aliases => Name == null ? new string[0] : new[] { Name };
  }

  public partial class RibbonCommandButton
  {
    /// <summary>The text shown: the button's own, else its command's name.</summary>
    [XmlIgnore]
    public string DisplayName => !string.IsNullOrEmpty(Text) ? Text : MenuMacroReference?.macro.Name;
  }

  public partial class RibbonSplitButton : ICustomizationContainer
  {
    private RibbonSplitButtonCommand command;

    /// <summary>The command the button runs itself (a slot every split button has; no command at first).</summary>
    [XmlElement("RibbonSplitButtonCommand", typeof(RibbonSplitButtonCommand))]
    public RibbonSplitButtonCommand Command
    {
      get { return command ?? (command = new RibbonSplitButtonCommand(this)); }
      set { command = value; }
    }

    [XmlIgnore]
    public CustomizationCollection ContainerCollection => Items;
  }

  /// <summary>A slot of a ribbon element that runs one command (CommandID).</summary>
  public abstract class RibbonCommandHolder : RibbonItem
  {
    protected RibbonCommandHolder(PostProcessable parent) : base(parent) { }

    /// <summary>The id of the command run (the macro's), or null.</summary>
    [XmlIgnore]
    public string CommandID
    {
      get { return MacroID; }
      set { MacroID = value; SetIsModified(); }
    }
  }

  /// <summary>The button at a panel's corner that opens its dialog box.</summary>
  public class RibbonDialogBoxLauncher : RibbonCommandHolder
  {
    private RibbonDialogBoxLauncher() : base(null) { }

    public RibbonDialogBoxLauncher(RibbonPanelSource parent) : base(parent) { }
  }

  /// <summary>The command a split button runs itself.</summary>
  public class RibbonSplitButtonCommand : RibbonCommandHolder
  {
    private RibbonSplitButtonCommand() : base(null) { }

    public RibbonSplitButtonCommand(RibbonSplitButton parent) : base(parent) { }
  }

  /// <summary>A control of the host's ribbon shown by its id.</summary>
  public class RibbonControlBase : RibbonItem
  {
    protected RibbonControlBase() : base(null) { }

    public RibbonControlBase(CustomizationElement parent) : base(parent) { }
  }

  public class RibbonControl : RibbonControlBase
  {
    private RibbonControl() { }

    public RibbonControl(CustomizationElement parent) : base(parent) { }
  }

  /// <summary>A button of the host's ribbon.</summary>
  public class RibbonButton : RibbonControlBase
  {
    protected RibbonButton() { }

    public RibbonButton(CustomizationElement parent) : base(parent) { }

    [XmlAttribute]
    public RibbonButtonStyle ButtonStyle;
  }

  /// <summary>A toggle button of the host's ribbon.</summary>
  public class RibbonToggleButton : RibbonButton
  {
    private RibbonToggleButton() { }

    public RibbonToggleButton(CustomizationElement parent) : base(parent) { }
  }

  /// <summary>A drop-down list of the host's ribbon.</summary>
  public class RibbonDropDown : RibbonControlBase
  {
    protected RibbonDropDown() { }

    public RibbonDropDown(CustomizationElement parent) : base(parent) { }

    [XmlAttribute]
    public RibbonButtonStyle ButtonStyle;
  }

  /// <summary>A drop-down list of the host's ribbon filled from the drawing's data.</summary>
  public class RibbonDataBoundDropDown : RibbonDropDown
  {
    private RibbonDataBoundDropDown() { }

    public RibbonDataBoundDropDown(CustomizationElement parent) : base(parent) { }
  }

  /// <summary>A gallery of the host's ribbon.</summary>
  public class RibbonGalleryControl : RibbonControlBase
  {
    private RibbonGalleryControl() { }

    public RibbonGalleryControl(CustomizationElement parent) : base(parent) { }

    [XmlAttribute]
    public GalleryDisplayMode DisplayMode;
  }

  /// <summary>A block of a row holding other items (rows of a row panel, buttons of a fold panel).</summary>
  public abstract class AbstractRibbonSubPanel : RibbonItem
  {
    protected AbstractRibbonSubPanel(PostProcessable parent) : base(parent) { }

    [XmlIgnore]
    public abstract RibbonItemCollection Items { get; set; }

    protected override IEnumerable Children => Items;
  }

  /// <summary>A block of a row whose buttons fold to a smaller size as the ribbon narrows, between its minimum and
  /// maximum sizes.</summary>
  public class RibbonFoldPanel : AbstractRibbonSubPanel
  {
    private RibbonFoldPanel() : this(null) { }

    public RibbonFoldPanel(RibbonItem parent) : base(parent)
    {
      Items = new RibbonItemCollection(this);
    }

    [XmlElement("RibbonCommandButton", typeof(RibbonCommandButton)), XmlElement("RibbonSplitButton", typeof(RibbonSplitButton)),
     XmlElement("RibbonButton", typeof(RibbonButton)), XmlElement("RibbonToggleButton", typeof(RibbonToggleButton)),
     XmlElement("RibbonDataBoundDropDown", typeof(RibbonDataBoundDropDown))]
    public override RibbonItemCollection Items { get; set; }

    [XmlAttribute]
    public RibbonFoldPanelItemSize DefaultSize;

    [XmlAttribute]
    public RibbonFoldPanelItemSize MinimumSize;

    [XmlAttribute]
    public RibbonFoldPanelItemSize MaximumSize;

    /// <summary>The kinds of items a fold panel holds: buttons, split buttons, toggle buttons and drop-downs.</summary>
    public static bool IsValidChildType(RibbonItem item) =>
      item is RibbonCommandButton || item is RibbonSplitButton || item is RibbonButton || item is RibbonDataBoundDropDown;

    /// <summary>Whether the sizes are in order: minimum, default, maximum.</summary>
    public static bool ValidateMinMaxDefaultSize(RibbonFoldPanelItemSize min, RibbonFoldPanelItemSize max, RibbonFoldPanelItemSize defaultSize) =>
      min <= defaultSize && defaultSize <= max;
  }

  /// <summary>One of the standard commands (new, open, save …) of a quick-access toolbar, shown by its id.</summary>
  public class QuickAccessToolbarStandardItem : RibbonItem
  {
    private QuickAccessToolbarStandardItem() : base(null) { }

    public QuickAccessToolbarStandardItem(QuickAccessToolbar parent) : base(parent) { }
  }

  public partial class QuickAccessToolbar
  {
    [XmlIgnore]
    public RibbonItemCollection RibbonItems => Items;

    /// <summary>Gives the toolbar a name no other quick-access toolbar of its menu group has.</summary>
    public void GenerateUniqueName()
    {
      MenuGroup group = Parent as MenuGroup;
      string baseName = string.IsNullOrEmpty(Name) ? "QuickAccessToolbar" : Name;
      Name = CustomizationListView.UniqueName(baseName,
        n => group == null || !group.QuickAccessToolbars.Cast<QuickAccessToolbar>().Any(q => q != this && q.Name == n));
    }
  }

  /// <summary>Which tabs the ribbon shows while a contextual rule holds (Rule: the rule's id; Tabs: the tabs' ids).</summary>
  public class RibbonTabSelector : AcCustElement
  {
    public RibbonTabSelector() : base(null) { }

    [XmlAttribute]
    public string Rule;

    /// <summary>The ids of the tabs shown, separated by spaces (as written to the file).</summary>
    [XmlAttribute]
    public string TabIds = string.Empty;

    [XmlIgnore]
    public string[] Tabs
    {
      get { return TabIds.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); }
      private set { TabIds = string.Join(" ", value); }
    }

    public bool Contains(string tabId) => Tabs.Contains(tabId);

    public bool Remove(string tabId)
    {
      if (!Tabs.Contains(tabId))
        return false;
      Tabs = Tabs.Where(t => t != tabId).ToArray();
      return true;
    }

    /// <summary>Puts tabId before beforeId; false when beforeId is not shown or tabId is already.</summary>
    public bool Insert(string tabId, string beforeId)
    {
      int index = Array.IndexOf(Tabs, beforeId);
      if (index < 0 || Tabs.Contains(tabId))
        return false;
      List<string> tabs = Tabs.ToList();
      tabs.Insert(index, tabId);
      Tabs = tabs.ToArray();
      return true;
    }

    /// <summary>Puts tabId last; false when it is shown already.</summary>
    public bool Append(string tabId)
    {
      if (Tabs.Contains(tabId))
        return false;
      Tabs = Tabs.Concat(new[] { tabId }).ToArray();
      return true;
    }
  }

  public class RibbonTabSelectorCollection : RibbonItemsCollectionBase<RibbonTabSelector>
  {
    public RibbonTabSelectorCollection() { }

    public RibbonTabSelectorCollection(PostProcessable owner) : base(owner) { }
  }

  public partial class RibbonRoot
  {
    [XmlElement("RibbonTabSelector", typeof(RibbonTabSelector))]
    public RibbonTabSelectorCollection RibbonTabSelectors = new RibbonTabSelectorCollection();

    /// <summary>The panel of the given id, or null.</summary>
    public RibbonPanelSource FindPanel(string elementId)
    {
      int i = RibbonPanelSources.IndexOf(elementId);
      return i < 0 ? null : RibbonPanelSources[i];
    }

    public RibbonPanelSource FindPanelWithAlias(string alias)
    {
      foreach (RibbonPanelSource p in RibbonPanelSources)
        if (p.Aliases.Contains(alias, StringComparer.OrdinalIgnoreCase))
          return p;
      return null;
    }

    /// <summary>Removes the panel and the tabs' references to it.</summary>
    public void RemovePanel(RibbonPanelSource panel)
    {
      RibbonPanelSources.Remove(panel);
      foreach (RibbonTabSource tab in RibbonTabSources)
        for (int i = tab.Items.Count - 1; i >= 0; i--)
          if (tab.Items[i].PanelId == panel.ElementID)
            tab.Items.RemoveAt(i);
    }

    /// <summary>The panel of panelId (which may name its menu group: "GROUP.id") among the files, looked for in the
    /// file of menuGroupName first.</summary>
    public static RibbonPanelSource FindPanelSource(IEnumerable<CustomizationSection> files, string menuGroupName, string panelId)
    {
      string group = RibbonUtil.ExtractMenuGroupName(panelId) ?? menuGroupName;
      string id = RibbonUtil.ExtractId(panelId);
      foreach (CustomizationSection file in files)
        if (string.Equals(file.MenuGroupName, group, StringComparison.OrdinalIgnoreCase) && file.MenuGroup.RibbonRoot.FindPanel(id) is RibbonPanelSource p)
          return p;
      return null;
    }
  }

  public partial class RibbonTabSource
  {
    [XmlIgnore]
    public MenuGroup MenuGroup => (Parent as RibbonRoot)?.Parent as MenuGroup;

    /// <summary>The tab's reference to the panel of the given id, or null.</summary>
    public RibbonPanelSourceReference Find(string panelId)
    {
      foreach (RibbonPanelSourceReference r in Items)
        if (r.PanelId == panelId)
          return r;
      return null;
    }

    /// <summary>Takes source's name, text and panel references.</summary>
    public void CopyFrom(RibbonTabSource source)
    {
      RibbonItem.CopySettings(source, this);
      Items.Clear();
      foreach (RibbonPanelSourceReference r in source.Items)
      {
        RibbonPanelSourceReference copy = new RibbonPanelSourceReference(this);
        copy.CopyFrom(r);
        Items.Add(copy);
      }
      SetIsModified();
    }
  }

  public partial class RibbonPanelSourceReference
  {
    [XmlIgnore]
    public MenuGroup MenuGroup => ((Parent as RibbonTabSource)?.Parent as RibbonRoot)?.Parent as MenuGroup;

    public void CopyFrom(RibbonPanelSourceReference source)
    {
      RibbonItem.CopySettings(source, this);
      SetIsModified();
    }
  }

  public partial class WSRibbonTabSourceReference
  {
    /// <summary>The tab referred to, once found among the open files.</summary>
    [XmlIgnore]
    public RibbonTabSource TabSource;

    /// <summary>The panels the workspace shows on the tab (none: the tab's own).</summary>
    [XmlElement("WSRibbonPanelSourceReference", typeof(WSRibbonPanelSourceReference))]
    public WorkspaceRibbonPanelCollection Panels = new WorkspaceRibbonPanelCollection();

    /// <summary>The tab of this reference's menu group and id among the files, or null.</summary>
    public RibbonTabSource FindTabSource(IEnumerable<CustomizationSection> files)
    {
      foreach (CustomizationSection file in files)
        if (string.Equals(file.MenuGroupName, MenuGroup, StringComparison.OrdinalIgnoreCase))
          return file.MenuGroup.RibbonRoot.FindTab(TabId);
      return null;
    }

    /// <summary>A copy (menu group, tab and panels) to be given a workspace with SetParent.</summary>
    public WSRibbonTabSourceReference Clone()
    {
      WSRibbonTabSourceReference copy = new WSRibbonTabSourceReference { MenuGroup = MenuGroup, TabId = TabId, TabSource = TabSource };
      foreach (WSRibbonPanelSourceReference p in Panels)
        copy.Panels.Add(new WSRibbonPanelSourceReference { PanelId = p.PanelId });
      return copy;
    }

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      foreach (PostProcessable p in Panels)
        p.PostProcess(this);
    }
  }

  /// <summary>A panel a workspace shows on a tab, by its id ("GROUP.id" for another file's).</summary>
  public class WSRibbonPanelSourceReference : AcCustElement
  {
    public WSRibbonPanelSourceReference() : base(null) { }

    [XmlAttribute]
    public string PanelId;

    /// <summary>The panel among the files (in the tab's file when the id names no menu group), or null.</summary>
    public RibbonPanelSource FindPanelSource(IEnumerable<CustomizationSection> files) =>
      RibbonRoot.FindPanelSource(files, ((Parent as WSRibbonTabSourceReference)?.MenuGroup), PanelId);
  }

  public class WorkspaceRibbonPanelCollection : RibbonItemsCollectionBase<WSRibbonPanelSourceReference> { }

  /// <summary>Ids of ribbon elements of another file: "GROUP.id".</summary>
  public static class RibbonUtil
  {
    /// <summary>The menu group an id names, or null.</summary>
    public static string ExtractMenuGroupName(string id)
    {
      int dot = id == null ? -1 : id.IndexOf('.');
      return dot < 0 ? null : id.Substring(0, dot);
    }

    /// <summary>The id without its menu group.</summary>
    public static string ExtractId(string id)
    {
      int dot = id == null ? -1 : id.IndexOf('.');
      return dot < 0 ? id : id.Substring(dot + 1);
    }
  }
}

namespace Autodesk.AutoCAD.Customization.RibbonHelper.Utility
{
  /// <summary>A namespace the editor's tree nodes import (using directive) without calling a member in it.</summary>
  internal static class ImportedByTheEditor { }
}

namespace Autodesk.AutoCAD.Customization
{
  public partial class QuickAccessToolbarCollection
  {
    /// <summary>A copy of toolbar (of this or another file, with its items) placed before insertBefore (or last),
    /// under a name no other toolbar here has.</summary>
    public QuickAccessToolbar Clone(QuickAccessToolbar toolbar, QuickAccessToolbar insertBefore, ref ContainerCloneAction action)
    {
      QuickAccessToolbar copy = (QuickAccessToolbar)RibbonItem.NewLike(toolbar);
      CustomizationListView.InsertBefore(this, copy, insertBefore);
      copy.CopyFrom(toolbar);
      copy.GenerateUniqueName();
      return copy;
    }
  }
}
