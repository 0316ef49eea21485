// The newer names of the first model's classes, as the editor calls them (one class under two names).
global using VersionableElement = Autodesk.AutoCAD.Customization.Versionable;
global using WorkspaceToolbar = Autodesk.AutoCAD.Customization.WSToolbar;
global using WorkspacePopMenu = Autodesk.AutoCAD.Customization.WSPop;
global using WorkspaceDockableWindow = Autodesk.AutoCAD.Customization.WSESW;
global using TemporaryOverride = Autodesk.AutoCAD.Customization.Override;

namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;

  /// <summary>
  /// The typed list the editor works on over the list a root element of the file keeps (the first model's ArrayList,
  /// which the file's reader and writer use): what is read, added, inserted or removed goes to that list, and a change
  /// marks the file modified.
  /// </summary>
  public abstract class CustomizationListView : CustomizationCollection
  {
    protected abstract ArrayList Items { get; }

    /// <summary>The element whose list this is (for the file it belongs to).</summary>
    protected abstract PostProcessable Root { get; }

    public override int Count => Items.Count;

    public override object this[int index]
    {
      get { return Items[index]; }
      set { Items[index] = value; Changed(); }
    }

    public override int Add(object value)
    {
      if (value is PostProcessable p && p.Parent == null)
        p.Parent = Root;
      int index = Items.Add(value);
      Changed();
      return index;
    }

    public override void Insert(int index, object value)
    {
      if (value is PostProcessable p && p.Parent == null)
        p.Parent = Root;
      Items.Insert(index, value);
      Changed();
    }

    public override void InsertRange(int index, ICollection c)
    {
      Items.InsertRange(index, c);
      Changed();
    }

    public override void Remove(object obj)
    {
      Items.Remove(obj);
      Changed();
    }

    public override void RemoveAt(int index)
    {
      Items.RemoveAt(index);
      Changed();
    }

    public override void Clear()
    {
      Items.Clear();
      Changed();
    }

    public override int IndexOf(object value) => Items.IndexOf(value);

    public override bool Contains(object item) => Items.Contains(item);

    public override IEnumerator GetEnumerator() => Items.GetEnumerator();

    public override void CopyTo(Array array, int arrayIndex) => Items.CopyTo(array, arrayIndex);

    public override object[] ToArray() => Items.ToArray();

    public override void Reverse(int index, int count)
    {
      Items.Reverse(index, count);
      Changed();
    }

    protected override void OnChanged()
    {
      if (Root != null && Root.Parent != null)
        Root.GetCUI().makeDirty();
    }

    /// <summary>The id of the element, or null.</summary>
    protected static string IdOf(object element) => (element as AcCustElement)?.UID;

    /// <summary>Places item in list before insertBefore, last when insertBefore is null or not in the list.</summary>
    internal static void InsertBefore(IList list, object item, object insertBefore)
    {
      int index = insertBefore == null ? -1 : list.IndexOf(insertBefore);
      if (index < 0)
        list.Add(item);
      else
        list.Insert(index, item);
    }

    /// <summary>"name", or "name1", "name2" … : the first that isFree takes.</summary>
    internal static string UniqueName(string name, Predicate<string> isFree)
    {
      string candidate = name;
      for (int i = 1; !isFree(candidate); i++)
        candidate = name + i;
      return candidate;
    }
  }

  /// <summary>The toolbars a workspace shows (its WSToolbarRoot's list).</summary>
  public class WorkspaceToolbarCollection : CustomizationListView
  {
    public WorkspaceToolbarCollection(Workspace owner)
    {
      Owner = owner;
    }

    public Workspace Owner { get; }

    protected override PostProcessable Root => Owner.WSToolbarRoot;

    protected override ArrayList Items => Owner.WSToolbarRoot.WSToolbars;
  }

  /// <summary>The menus a workspace shows (its WSPopRoot's list).</summary>
  public class WorkspacePopMenuCollection : CustomizationListView
  {
    public WorkspacePopMenuCollection(Workspace owner)
    {
      Owner = owner;
    }

    public Workspace Owner { get; }

    protected override PostProcessable Root => Owner.WSPopRoot;

    protected override ArrayList Items => Owner.WSPopRoot.WSPops;
  }

  /// <summary>The dockable windows of a workspace (its WSESWRoot's list).</summary>
  public class WorkspaceDockableWindowCollection : CustomizationListView
  {
    public WorkspaceDockableWindowCollection(Workspace owner)
    {
      Owner = owner;
    }

    public Workspace Owner { get; }

    protected override PostProcessable Root => Owner.WSESWRoot;

    protected override ArrayList Items => Owner.WSESWRoot.WSESWs;

    /// <summary>Adds the dockable windows the host knows and the workspace does not list yet.</summary>
    public void PopulateFromRegistry() => Owner.WSESWRoot.PopulateFromRegistry();
  }

  /// <summary>The workspaces of a file.</summary>
  public class WorkspaceCollection : CustomizationListView
  {
    private readonly CustomizationSection file;

    public WorkspaceCollection(CustomizationSection file)
    {
      this.file = file;
    }

    protected override PostProcessable Root => file.CSection.Header.WorkspaceRoot;

    protected override ArrayList Items => file.CSection.Header.WorkspaceRoot.Workspaces;

    /// <summary>Makes the workspace of the given id the file's default (and no other).</summary>
    public void SetDefaultWorkspace(string elementId)
    {
      foreach (Workspace w in Items)
        w.DefaultWorkspace = w.ElementID == elementId;
      Changed();
    }

    /// <summary>A copy of workspace (of this or another file) placed before insertBefore (or last); a name taken is
    /// dealt with as action says.</summary>
    public Workspace Clone(Workspace workspace, Workspace insertBefore, ref ContainerCloneAction action) =>
      file.CloneWorkspace(workspace, workspace.GetCUI(), insertBefore, ref action);
  }

  /// <summary>The temporary override keys of a menu group (its OverrideRoot's list).</summary>
  public class TemporaryOverrideCollection : CustomizationListView
  {
    private readonly MenuGroup group;

    public TemporaryOverrideCollection(MenuGroup group)
    {
      this.group = group;
    }

    protected override PostProcessable Root => group.MenuRoot.OverrideRoot;

    protected override ArrayList Items => group.MenuRoot.OverrideRoot.Overrides;

    public TemporaryOverride FindTemporaryOverrideWithName(string name)
    {
      foreach (TemporaryOverride o in Items)
        if (string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase))
          return o;
      return null;
    }

    public bool IsNameFree(string name) => FindTemporaryOverrideWithName(name) == null;

    /// <summary>A copy of source (of this or another file) placed before insertBefore (or last).</summary>
    public TemporaryOverride Clone(TemporaryOverride source, TemporaryOverride insertBefore) =>
      group.Parent.CUI.CloneTemporaryOverride(source, source.GetCUI(), insertBefore);
  }

  /// <summary>The shortcut keys of a menu group (its AcceleratorRoot's list).</summary>
  public class AcceleratorCollection : CustomizationListView
  {
    private readonly MenuGroup group;

    public AcceleratorCollection(MenuGroup group)
    {
      this.group = group;
    }

    protected override PostProcessable Root => group.MenuRoot.AcceleratorRoot;

    protected override ArrayList Items => group.MenuRoot.AcceleratorRoot.MenuAccelerators;

    /// <summary>A copy of source (of this or another file) placed before insertBefore (or last).</summary>
    public MenuAccelerator Clone(MenuAccelerator source, MenuAccelerator insertBefore) =>
      group.Parent.CUI.CloneAccelerator(source, source.GetCUI(), insertBefore);
  }

  /// <summary>The image tile menus of a menu group (its ImageMenuRoot's list).</summary>
  public partial class ImageMenuCollection : CustomizationListView
  {
    private readonly MenuGroup group;

    public ImageMenuCollection(MenuGroup group)
    {
      this.group = group;
    }

    protected override PostProcessable Root => group.MenuRoot.ImageMenuRoot;

    protected override ArrayList Items => group.MenuRoot.ImageMenuRoot.ImageMenus;
  }

  /// <summary>The screen menus of a menu group (its ScreenMenuRoot's list).</summary>
  public partial class ScreenMenuCollection : CustomizationListView
  {
    private readonly MenuGroup group;

    public ScreenMenuCollection(MenuGroup group)
    {
      this.group = group;
    }

    protected override PostProcessable Root => group.MenuRoot.ScreenMenuRoot;

    protected override ArrayList Items => group.MenuRoot.ScreenMenuRoot.ScreenMenus;
  }

  /// <summary>The tablet menus of a menu group (its TabletMenuRoot's list).</summary>
  public partial class TabletMenuCollection : CustomizationListView
  {
    private readonly MenuGroup group;

    public TabletMenuCollection(MenuGroup group)
    {
      this.group = group;
    }

    protected override PostProcessable Root => group.MenuRoot.TabletMenuRoot;

    protected override ArrayList Items => group.MenuRoot.TabletMenuRoot.TabletMenus;
  }

  /// <summary>The button groups of a ButtonRoot (the digitizer's or the mouse's).</summary>
  public class ButtonGroupCollection : CustomizationListView
  {
    public ButtonGroupCollection(ButtonRoot owner)
    {
      Owner = owner;
    }

    public ButtonRoot Owner { get; }

    protected override PostProcessable Root => Owner;

    protected override ArrayList Items => Owner.ButtonGroups;

    public ButtonGroup GetGroupByNumber(int number) => Owner.GetGroupByNumber(number);

    public ArrayList GetCustomGroups() => Owner.GetCustomGroups();
  }

  /// <summary>The mouse's button groups.</summary>
  public class MouseButtonGroupCollection : ButtonGroupCollection
  {
    public MouseButtonGroupCollection(ButtonRoot owner) : base(owner) { }
  }

  /// <summary>The LISP files a menu group loads (its MenuRoot's list).</summary>
  public class LspFileCollection : CustomizationListView
  {
    private readonly MenuGroup group;

    public LspFileCollection(MenuGroup group)
    {
      this.group = group;
    }

    protected override PostProcessable Root => group.MenuRoot;

    protected override ArrayList Items => group.MenuRoot.LSPFiles ?? (group.MenuRoot.LSPFiles = new ArrayList());
  }

  /// <summary>A list a menu group keeps (read and written with the group); a change marks its file modified.</summary>
  public class MenuGroupItemsCollection : CollectionBase
  {
    /// <summary>The menu group keeping the list.</summary>
    [System.Xml.Serialization.XmlIgnore]
    public MenuGroup Owner { get; set; }

    public object this[int index]
    {
      get { return List[index]; }
      set { List[index] = value; }
    }

    public int Add(object value) => List.Add(value);

    public void Insert(int index, object value) => List.Insert(index, value);

    public void Remove(object value)
    {
      if (List.Contains(value))
        List.Remove(value);
    }

    public int IndexOf(object value) => List.IndexOf(value);

    public bool Contains(object value) => List.Contains(value);

    protected override void OnInsertComplete(int index, object value) => Modified();

    protected override void OnRemoveComplete(int index, object value) => Modified();

    protected override void OnSetComplete(int index, object oldValue, object newValue) => Modified();

    protected override void OnClearComplete() => Modified();

    private void Modified()
    {
      if (Owner != null && Owner.Parent != null)
        Owner.Parent.CUI.makeDirty();
    }
  }

  /// <summary>The macro groups of a menu group.</summary>
  public class MacroGroupCollection : MenuGroupItemsCollection
  {
    public new MacroGroup this[int index]
    {
      get { return (MacroGroup)base[index]; }
      set { base[index] = value; }
    }
  }

  /// <summary>The partial files a main file loads, by name (its header's list).</summary>
  public class PartialCuiFileCollection : CustomizationListView
  {
    private readonly CustomizationSection file;

    public PartialCuiFileCollection(CustomizationSection file)
    {
      this.file = file;
    }

    protected override PostProcessable Root => file.CSection.Header.CommonConfiguration.CommonItems;

    protected override ArrayList Items => file.CSection.Header.CommonConfiguration.CommonItems.PartialMenuFiles;
  }

  /// <summary>What a workspace's toolbar's Display holds.</summary>
  public static class ToolbarDisplay
  {
    public const int Hide = 0;
    public const int Show = 1;
  }

  /// <summary>A toolbar a workspace shows: the toolbar's menu group and id.</summary>
  public partial class WSToolbar
  {
    [System.Xml.Serialization.XmlIgnore]
    public string ToolbarId
    {
      get { return pUID; }
      set { pUID = value; }
    }
  }

  /// <summary>A menu a workspace shows: the menu's menu group and id.</summary>
  public partial class WSPop
  {
    [System.Xml.Serialization.XmlIgnore]
    public string PopMenuID
    {
      get { return pUID; }
      set { pUID = value; }
    }
  }
}

namespace Autodesk.AutoCAD.Customization
{
  /// <summary>What an element and a file have in common: the file they belong to (a file is its own) and being
  /// marked modified.</summary>
  public interface ElementBase
  {
    CustomizationSection CustomizationSection { get; }

    void SetIsModified();
  }

  /// <summary>A difference of a menu group's file from the enterprise file (vertical support).</summary>
  public class CustomizationModification
  {
    public string MenuGroupName;

    public string MenuGroupDisplayName;
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System.Collections;

  /// <summary>An item of a toolbar: a button (or separator), a flyout or a control.</summary>
  public interface ToolbarItemBase
  {
    Toolbar Parent { get; }
  }

  /// <summary>The items of a toolbar, in their order.</summary>
  public class ToolbarItemCollection : CustomizationCollection
  {
    public ToolbarItemCollection() { }

    public ToolbarItemCollection(Toolbar toolbar)
    {
      Toolbar = toolbar;
    }

    /// <summary>The toolbar whose items these are.</summary>
    internal Toolbar Toolbar;

    public new ToolbarItemBase this[int index]
    {
      get { return (ToolbarItemBase)base[index]; }
      set { base[index] = value; }
    }

    /// <summary>Puts item (made for this toolbar) at index, or last when index is out of range; an item in the list
    /// already is moved there.</summary>
    internal void Place(ToolbarItemBase item, int index)
    {
      Remove(item);
      if (index >= 0 && index < Count)
        Insert(index, item);
      else
        Add(item);
    }

    /// <summary>A copy of item (of this or another file; its command copied into this file as needed) placed before
    /// insertBefore (or last).</summary>
    public CustomizationElement Clone(ToolbarItemBase item, ToolbarItemBase insertBefore)
    {
      CustWrap cui = Toolbar.GetCUI();
      CustWrap source = item.Parent.GetCUI();
      MacroCloneAction macroAction = MacroCloneAction.UseExist;
      ContainerCloneAction containerAction = ContainerCloneAction.Rename;
      switch (item)
      {
        case ToolbarButton button: return cui.CloneToolbarButton(button, source, Toolbar, insertBefore, ref macroAction);
        case ToolbarControl control: return cui.CloneToolbarControl(control, source, Toolbar, insertBefore);
        default: return cui.CloneFlyout((ToolbarFlyout)item, source, Toolbar, insertBefore, ref containerAction);
      }
    }
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;

  /// <summary>The macro whose name changed.</summary>
  public class MacroNameChangedEventArgs : EventArgs
  {
    public MacroNameChangedEventArgs(Macro macro)
    {
      MacroChanged = macro;
    }

    public Macro MacroChanged { get; }
  }

  public delegate void MacroNameChangedEventHandler(object sender, MacroNameChangedEventArgs e);

  /// <summary>The workspace toolbar whose settings changed.</summary>
  public class WSToolbarChangedEventArgs : EventArgs
  {
    public WSToolbarChangedEventArgs(WorkspaceToolbar toolbar)
    {
      WorkspaceToolbarChanged = toolbar;
    }

    public WorkspaceToolbar WorkspaceToolbarChanged { get; }
  }

  /// <summary>An element holding other elements in a list (a ribbon row, panel or split button).</summary>
  public interface ICustomizationContainer
  {
    CustomizationCollection ContainerCollection { get; }
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System.Collections;

  /// <summary>The slides of an image menu.</summary>
  public class ImageMenuItemCollection : ArrayList
  {
    internal ImageMenu Owner;

    /// <summary>A copy of item (of this or another file; its command copied in as needed) placed before insertBefore
    /// (or last).</summary>
    public ImageMenuItem Clone(ImageMenuItem item, ImageMenuItem insertBefore)
    {
      MacroCloneAction action = MacroCloneAction.UseExist;
      return Owner.GetCUI().CloneImageMenuItem(item, item.GetCUI(), Owner, insertBefore, ref action);
    }
  }

  /// <summary>The lines of a screen menu.</summary>
  public class ScreenMenuItemCollection : ArrayList
  {
    internal ScreenMenu Owner;

    /// <summary>A copy of item (of this or another file; its command copied in as needed) placed before insertBefore
    /// (or last).</summary>
    public ScreenMenuItem Clone(ScreenMenuItem item, ScreenMenuItem insertBefore)
    {
      MacroCloneAction action = MacroCloneAction.UseExist;
      return Owner.GetCUI().CloneScreenMenuItem(item, item.GetCUI(), Owner, insertBefore, ref action);
    }
  }

  public partial class ImageMenuCollection
  {
    /// <summary>A copy of menu (of this or another file, with its slides) placed before insertBefore (or last); a name
    /// taken is dealt with as action says.</summary>
    public ImageMenu Clone(ImageMenu menu, ImageMenu insertBefore, ref ContainerCloneAction action) =>
      group.Parent.CUI.CloneImageMenu(menu, menu.GetCUI(), group.MenuRoot.ImageMenuRoot, insertBefore, ref action);
  }

  public partial class ScreenMenuCollection
  {
    /// <summary>A copy of menu (of this or another file, with its lines) placed before insertBefore (or last); a name
    /// taken is dealt with as action says.</summary>
    public ScreenMenu Clone(ScreenMenu menu, ScreenMenu insertBefore, ref ContainerCloneAction action) =>
      group.Parent.CUI.CloneScreenMenu(menu, menu.GetCUI(), group.MenuRoot.ScreenMenuRoot, insertBefore, ref action);
  }

  public partial class TabletMenuCollection
  {
    /// <summary>A copy of menu (of this or another file, with its items) placed before insertBefore (or last).</summary>
    public TabletMenu Clone(TabletMenu menu, TabletMenu insertBefore)
    {
      ContainerCloneAction action = ContainerCloneAction.Rename;
      return group.Parent.CUI.CloneTabletMenu(menu, menu.GetCUI(), group.MenuRoot.TabletMenuRoot, insertBefore, ref action);
    }
  }
}
