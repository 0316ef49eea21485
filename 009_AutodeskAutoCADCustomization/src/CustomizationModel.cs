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
  /// <summary>What a double click on an object of a type runs.</summary>
  public class DoubleClickAction : PostProcessable
  {
    public DoubleClickAction() : base(null) { }
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System.Collections;
  using System.Collections.Specialized;
  using System.Xml.Serialization;

  /// <summary>An element of a customization file, versioned and named by its id: the newer name of AcCustElement's base.</summary>
  public abstract class CustomizationElement : Versionable
  {
    protected CustomizationElement(PostProcessable parent, Revision revision) : base(parent, revision) { }

    [XmlIgnore]
    public abstract string ElementID { get; set; }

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
  public class PopMenuItemCollection : ArrayList { }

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
  }

  public class ToolbarCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((Toolbar)item).Aliases;
  }

  /// <summary>A dashboard tool panel of a menu group.</summary>
  public class ToolPanel : AcCustElement
  {
    public ToolPanel() : base(null) { }

    public string[] Aliases;

    public new MenuGroup Parent => (MenuGroup)base.Parent;
  }

  public class ToolPanelCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((ToolPanel)item).Aliases;
  }

  /// <summary>A panel of a menu group.</summary>
  public class Panel : AcCustElement
  {
    public Panel() : base(null) { }

    public string[] Aliases;

    public new MenuGroup Parent => (MenuGroup)base.Parent;
  }

  public class PanelCollection : AliasedCollection
  {
    protected override string[] AliasesOf(object item) => ((Panel)item).Aliases;
  }
}
