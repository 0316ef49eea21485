namespace Autodesk.AutoCAD.Customization
{
  using System;

  /// <summary>The name a menu group had before it was renamed.</summary>
  public class MenuGroupNameChangedEventArgs : EventArgs
  {
    public MenuGroupNameChangedEventArgs(string oldName)
    {
      OldName = oldName;
    }

    public string OldName { get; }
  }

  public delegate void MenuGroupNameChangedEventHandler(object sender, MenuGroupNameChangedEventArgs e);
}

namespace Autodesk.AutoCAD.Customization
{
  using System;

  /// <summary>The accelerator whose shortcut key changed.</summary>
  public class ShortcutKeyChangedEventArgs : EventArgs
  {
    public ShortcutKeyChangedEventArgs(MenuAccelerator accelerator)
    {
      Accelerator = accelerator;
    }

    public MenuAccelerator Accelerator { get; }
  }

  public delegate void ShortcutKeyChangedEventHandler(object sender, ShortcutKeyChangedEventArgs e);

  /// <summary>The double-click action whose object type (DXF name) changed.</summary>
  public class DoubleClickDxfNameChangedEventArgs : EventArgs
  {
    public DoubleClickDxfNameChangedEventArgs(DoubleClickAction action)
    {
      DoubleClickActionChanged = action;
    }

    public DoubleClickAction DoubleClickActionChanged { get; }
  }

  public delegate void DoubleClickDxfNameChangedEventHandler(object sender, DoubleClickDxfNameChangedEventArgs e);
}

namespace Autodesk.AutoCAD.Customization
{
  using System.Xml.Serialization;

  /// <summary>What a double click on an object of a type (its DXF name) runs.</summary>
  public class DoubleClickAction : AcCustElement
  {
    private string dxfName;

    public DoubleClickAction() : base(null) { }

    /// <summary>A new action of the menu group, under a free name, added after its other actions.</summary>
    public DoubleClickAction(MenuGroup group) : base(group)
    {
      Name = CustomizationListView.UniqueName(LocalResources.GetString("TV_DoubleClickAction"),
        n => { foreach (DoubleClickAction a in group.DoubleClickActions) if (a.Name == n) return false; return true; });
      group.DoubleClickActions.Add(this);
    }

    [XmlAttribute]
    public string Name;

    /// <summary>The DXF name of the objects the action is for; a change is told to the menu group.</summary>
    [XmlAttribute]
    public string DxfName
    {
      get { return dxfName; }
      set
      {
        if (dxfName == value)
          return;
        dxfName = value;
        UpdateRevision();
        Parent?.OnDoubleClickDxfNameChanged(this);
      }
    }

    [XmlElement("DoubleClickCmd")]
    public DoubleClickCmd DoubleClickCmd;

    [XmlIgnore]
    public new MenuGroup Parent => base.Parent as MenuGroup;

    public override string GetUIDPrefix() => "DC" + UserPrefix();

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      DoubleClickCmd?.PostProcess(this);
    }
  }

  /// <summary>The command a double-click action runs.</summary>
  public class DoubleClickCmd : Reference
  {
    private DoubleClickCmd() : base(null) { }

    /// <summary>The command of action: macro is a command (MenuMacro) or another action's command.</summary>
    public DoubleClickCmd(DoubleClickAction action, object macro)
      : base(action, macro is DoubleClickCmd cmd ? cmd.MacroID : ((MenuMacro)macro).ElementID) { }

    [XmlAttribute]
    public override string MacroID
    {
      get { return base.MacroID; }
      set { base.MacroID = value; }
    }

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      if (MacroID != null)
        GetCUI().AddMacroRef(MacroID, this);
    }
  }

  /// <summary>The double-click actions of a menu group.</summary>
  public class DoubleClickCollection : MenuGroupItemsCollection
  {
    /// <summary>A copy of action (of this or another file; its command copied in when it is another file's) placed
    /// before insertBefore (or last).</summary>
    public DoubleClickAction Clone(DoubleClickAction action, DoubleClickAction insertBefore)
    {
      CustWrap cui = Owner.Parent.CUI;
      DoubleClickAction copy = new DoubleClickAction(Owner) { Name = action.Name, DxfName = action.DxfName };
      MenuMacro macro = action.DoubleClickCmd?.MenuMacroReference;
      if (macro != null)
        copy.DoubleClickCmd = new DoubleClickCmd(copy, action.GetCUI() == cui ? macro : cui.CloneMenuMacro(macro));
      if (insertBefore != null && IndexOf(insertBefore) >= 0)
      {
        Remove(copy);
        Insert(IndexOf(insertBefore), copy);
      }
      return copy;
    }
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Collections.Specialized;
  using System.Xml.Serialization;

  /// <summary>An element of a customization file, versioned and named by its id: the newer name of AcCustElement's base.</summary>
  public abstract class CustomizationElement : Versionable
  {
    protected CustomizationElement(PostProcessable parent, Revision revision) : base(parent, revision) { }

    [XmlIgnore]
    public abstract string ElementID { get; set; }

    private System.Collections.Generic.Dictionary<string, bool> verticalSupport;

    /// <summary>Whether the element is supported in the given menu group's file (vertical support), as set.</summary>
    public bool GetVerticalSupport(string menuGroupName) =>
      verticalSupport != null && verticalSupport.TryGetValue(menuGroupName, out bool supported) && supported;

    public void SetVerticalSupport(string menuGroupName, bool supported) =>
      (verticalSupport ??= new System.Collections.Generic.Dictionary<string, bool>())[menuGroupName] = supported;

    /// <summary>Adds this element's rows (its own GetPropertyBag) to bag, each bound to the object it edits.</summary>
    public void FillPropertyBag(PropertyBag bag)
    {
      if (this is IPropertyProvider provider)
        bag.AddRowsOf(provider.GetPropertyBag(bag.Resolver), this);
    }
  }

  /// <summary>An element that runs a command (a menu macro) named by its id: the newer name of Reference's base.</summary>
  public abstract class CustomizationReference : AcCustElement
  {
    protected CustomizationReference(PostProcessable parent) : base(parent) { }

    protected CustomizationReference(PostProcessable parent, Revision revision) : base(parent, revision) { }

    public abstract string MacroID { get; set; }

    /// <summary>The command run, or null when the id names none.</summary>
    public MenuMacro MenuMacroReference => MacroID == null ? null : GetCUI().UIDTable[MacroID] as MenuMacro;
  }

  /// <summary>An entry of a pull-down menu: an item (PopMenuItem) or a submenu (PopMenuRef).</summary>
  public interface PopMenuItemBase { }

  /// <summary>The entries of a pull-down menu.</summary>
  public class PopMenuItemCollection : ArrayList
  {
    /// <summary>Puts item at index, or last when index is out of range; an item in the list already is moved there.</summary>
    internal void Place(object item, int index)
    {
      Remove(item);
      if (index >= 0 && index < Count)
        Insert(index, item);
      else
        Add(item);
    }

    /// <summary>A copy of item (a command or a submenu, of this or another file) placed before insertBefore (or
    /// last).</summary>
    public AcCustElement Clone(PopMenuItemBase item, PopMenuItemBase insertBefore)
    {
      PopMenu menu = (insertBefore as AcCustElement)?.Parent as PopMenu ?? Owner;
      CustWrap cui = menu.GetCUI();
      MacroCloneAction macroAction = MacroCloneAction.UseExist;
      ContainerCloneAction containerAction = ContainerCloneAction.Rename;
      if (item is PopMenuRef submenu)
        return cui.CloneSubMenuItem(submenu, submenu.GetCUI(), menu, insertBefore, ref containerAction);
      PopMenuItem menuItem = (PopMenuItem)item;
      return cui.CloneMenuItem(menuItem, menuItem.GetCUI(), menu, insertBefore, ref macroAction);
    }

    /// <summary>The menu whose entries these are.</summary>
    internal PopMenu Owner;
  }

  /// <summary>The commands (menu macros) of a macro group.</summary>
  public class MacroCollection : ArrayList
  {
    /// <summary>The tags of the commands: the macros of this model carry none.</summary>
    public ArrayList AllTags => new ArrayList();
  }

  /// <summary>Items named by aliases, with all their aliases at once.</summary>
  public abstract class AliasedCollection : ArrayList
  {
    protected abstract string[] AliasesOf(object item);

    /// <summary>The item one of whose aliases is alias (whatever its case), or null.</summary>
    protected object FindWithAlias(string alias)
    {
      foreach (object item in this)
        foreach (string a in AliasesOf(item) ?? new string[0])
          if (string.Equals(a, alias, StringComparison.OrdinalIgnoreCase))
            return item;
      return null;
    }

    public StringCollection AllAliases
    {
      get
      {
        StringCollection all = new StringCollection();
        foreach (object item in this)
          foreach (string alias in AliasesOf(item) ?? new string[0])
            all.Add(alias);
        return all;
      }
    }
  }

  public class PopMenuCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((PopMenu)item).Aliases;

    /// <summary>The PopMenuRoot keeping the list.</summary>
    internal PopMenuRoot Owner;

    public bool IsNameFree(string name) => Owner.IsNameFree(name);

    /// <summary>The first free alias of a menu (POPn), of a context menu when isContext.</summary>
    public string NextAlias(bool isContext) => Owner.nextAlias(isContext);

    /// <summary>A copy of menu (of this or another file, with its items) placed before insertBefore (or last); a name
    /// taken is dealt with as action says.</summary>
    public PopMenu Clone(PopMenu menu, PopMenu insertBefore, ref ContainerCloneAction action) =>
      Owner.GetCUI().CloneMenu(menu, menu.GetCUI(), Owner, insertBefore, ref action);
  }

  public class ToolbarCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((Toolbar)item).Aliases;

    /// <summary>The ToolbarRoot keeping the list.</summary>
    internal ToolbarRoot Owner;

    public Toolbar FindToolbarWithAlias(string alias) => (Toolbar)FindWithAlias(alias);

    public bool IsNameFree(string name) => Owner.IsNameFree(name);

    /// <summary>A copy of source (of this or another file, with its items) placed before insertBefore (or last); a
    /// name taken is dealt with as action says.</summary>
    public Toolbar Clone(Toolbar source, Toolbar insertBefore, ref ContainerCloneAction action) =>
      Owner.GetCUI().CloneToolbar(source, false, source.GetCUI(), Owner, insertBefore, ref action);

    /// <summary>A new toolbar named after the menu, with a button for each of its commands (separators kept), placed
    /// before insertBefore (or last).</summary>
    public Toolbar Clone(PopMenu source, object insertBefore, ref ContainerCloneAction action)
    {
      CustWrap cui = Owner.GetCUI();
      Toolbar toolbar = cui.CreateToolbar(CustomizationListView.UniqueName(source.Name, IsNameFree));
      if (insertBefore != null && IndexOf(insertBefore) >= 0)
      {
        Remove(toolbar);
        Insert(IndexOf(insertBefore), toolbar);
      }
      foreach (object item in source.PopMenuItems)
        if (item is PopMenuItem menuItem)
        {
          if (menuItem.IsSeparator)
            cui.CreateToolbarSeparator(toolbar);
          else if (menuItem.MenuMacroReference != null)
            cui.CreateToolbarButton(toolbar, cui.CloneMenuMacro(menuItem.MenuMacroReference).UID, menuItem.Name);
        }
      return toolbar;
    }
  }

  /// <summary>A dashboard tool panel of a menu group: a toolbar whose items are laid out in rows, a row ending at a
  /// button marked IsRowBreak.</summary>
  public class ToolPanel : Toolbar
  {
    public ToolPanel() { }

    /// <summary>A new tool panel of the group, with a free alias of its own, added to the group's tool panels
    /// (a flyout's panel too, which a flyout then shows).</summary>
    public ToolPanel(MenuGroup group, bool flyoutTemp = false) : base((PostProcessable)group)
    {
      StringCollection taken = group.ToolPanels.AllAliases;
      Aliases = new[] { CustomizationListView.UniqueName("TP_" + (flyoutTemp ? "Flyout" : "Panel"), a => !taken.Contains(a)) };
      Name = Aliases[0];
      group.ToolPanels.Add(this);
    }

    public new MenuGroup Parent => (MenuGroup)((PostProcessable)this).Parent;

    /// <summary>The number of rows: one more than the row breaks.</summary>
    public int Rows
    {
      get
      {
        int rows = 1;
        foreach (object item in ToolbarItems)
          if (item is ToolbarButton b && b.IsRowBreak)
            rows++;
        return rows;
      }
    }

    /// <summary>The index of the break that ends row (from 1), or the number of items when the row has none.</summary>
    public int indexOfRowBreak(int row)
    {
      for (int i = 0, r = 1; i < ToolbarItems.Count; i++)
        if (ToolbarItems[i] is ToolbarButton b && b.IsRowBreak && r++ == row)
          return i;
      return ToolbarItems.Count;
    }

    /// <summary>The index of the first item of row (from 1).</summary>
    public int indexOfRowStart(int row) => row <= 1 ? 0 : Math.Min(indexOfRowBreak(row - 1) + 1, ToolbarItems.Count);
  }

  public class ToolPanelCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((ToolPanel)item).Aliases;

    public ToolPanel FindToolPanelWithAlias(string alias) => (ToolPanel)FindWithAlias(alias);

    public bool IsNameFree(string name)
    {
      foreach (ToolPanel p in this)
        if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
          return false;
      return true;
    }
  }

  /// <summary>Where a tool panel shows on a dashboard panel: its upper part, or the lower part that opens on demand.</summary>
  public enum PanelPosition { Upper, Lower, BACK = Lower }

  /// <summary>A dashboard panel of a menu group: an upper tool panel and, when it has one, a lower tool panel.</summary>
  public class Panel : AcCustElement
  {
    public Panel() : base(null) { }

    /// <summary>A new panel of the set's menu group, with a free name, added after its other panels.</summary>
    public Panel(PanelSet set) : base(set.Group)
    {
      Name = CustomizationListView.UniqueName("Panel", set.Panels.IsNameFree);
      Aliases = new[] { Name };
      set.Panels.Add(this);
    }

    public string[] Aliases;

    public string Name;

    public ToolPanel UpperToolPanel;

    public ToolPanel LowerToolPanel;

    /// <summary>The lower part (null when the panel has none).</summary>
    public ToolPanel LowerPanel
    {
      get { return LowerToolPanel; }
      set { LowerToolPanel = value; }
    }

    public new MenuGroup Parent => (MenuGroup)base.Parent;
  }

  /// <summary>Puts a tool panel on a dashboard panel, at the given position.</summary>
  public class ToolPanelRef
  {
    public ToolPanelRef(ToolPanel toolPanel, Panel panel, PanelPosition position)
    {
      ToolPanel = toolPanel;
      if (position == PanelPosition.Upper)
        panel.UpperToolPanel = toolPanel;
      else
        panel.LowerToolPanel = toolPanel;
    }

    public ToolPanel ToolPanel { get; }
  }

  /// <summary>The dashboard panels of a menu group.</summary>
  public class PanelSet
  {
    public PanelSet(MenuGroup group)
    {
      Group = group;
    }

    public MenuGroup Group { get; }

    public PanelCollection Panels => Group.Panels;
  }

  public class PanelCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((Panel)item).Aliases;

    public bool IsNameFree(string name)
    {
      foreach (Panel p in this)
        if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
          return false;
      return true;
    }

    /// <summary>A copy of panel (its tool panels' items shared) placed before insertBefore (or last), under a free name.</summary>
    public Panel Clone(Panel panel, Panel insertBefore, ref ContainerCloneAction action)
    {
      Panel copy = new Panel { Name = UniqueName(panel.Name), UpperToolPanel = panel.UpperToolPanel, LowerToolPanel = panel.LowerToolPanel };
      copy.Aliases = new[] { copy.Name };
      CustomizationListView.InsertBefore(this, copy, insertBefore);
      return copy;
    }

    private string UniqueName(string name) => CustomizationListView.UniqueName(name, IsNameFree);
  }
}
