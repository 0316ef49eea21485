namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;

  /// <summary>Which shortcuts the list shows: of one kind, and assigned a key or not.</summary>
  public class ShortcutsFilter
  {
    public ShortcutsFilter(ShortcutsGroup.Type type, ShortcutsGroup.Status status)
    {
      Type = type;
      Status = status;
    }

    public ShortcutsGroup.Type Type { get; set; }
    public ShortcutsGroup.Status Status { get; set; }
  }

  /// <summary>One shortcut of a file: a shortcut key (accelerator) or a temporary override, its name and its keys.</summary>
  public class ShortcutsEntry
  {
    public ShortcutsEntry(CustomizationSection cui, object element, string uid, string shortcutName, string keys, ShortcutsFilter filter)
    {
      Cui = cui;
      Element = element;
      Uid = uid;
      ShortcutName = shortcutName;
      Keys = keys;
      Filter = filter;
    }

    public CustomizationSection Cui { get; }
    public object Element { get; }
    public string Uid { get; }
    public string ShortcutName { get; set; }
    public string Keys { get; set; }
    public ShortcutsFilter Filter { get; }

    /// <summary>Whether the keys run this shortcut (it has keys).</summary>
    public bool Active => Filter.Status == ShortcutsGroup.Status.Active;
  }

  /// <summary>The shortcuts of the open files.</summary>
  public class ShortcutsList : List<ShortcutsEntry>
  {
    public ShortcutsEntry Find(CustomizationSection cui, string uid) => Find(entry => entry.Cui == cui && entry.Uid == uid);
  }

  public class ShortcutsGroupEventArgs : EventArgs
  {
    public ShortcutsGroupEventArgs(ShortcutsGroupAction action, ShortcutsEntry entry)
    {
      Action = action;
      Entry = entry;
    }

    public ShortcutsGroupAction Action { get; }
    public ShortcutsEntry Entry { get; }
  }

  /// <summary>
  /// The shortcut list of the Customize window: the shortcut keys and temporary overrides of the open files with their
  /// keys, filtered by kind and by whether a key is assigned; choosing one raises ShortcutsGroupEvent (Select). The
  /// key-to-command map of the keys dialog follows the list.
  /// </summary>
  public class ShortcutsGroup : UserControl
  {
    public enum Type { All, Accelerator, TemporaryOverride }

    public enum Status { All, Active, Unassigned }

    private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
    private readonly ComboBox typeFilter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
    private readonly ComboBox statusFilter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };

    public ShortcutsGroup()
    {
      list.Columns.Add("Name", 160);
      list.Columns.Add("Keys", 100);
      list.Columns.Add("Type", 120);
      list.Columns.Add("Source", 100);
      typeFilter.Items.AddRange(new object[] { Type.All, Type.Accelerator, Type.TemporaryOverride });
      statusFilter.Items.AddRange(new object[] { Status.All, Status.Active, Status.Unassigned });
      typeFilter.SelectedItem = Type.All;
      statusFilter.SelectedItem = Status.All;
      typeFilter.SelectedIndexChanged += (s, e) => Fill();
      statusFilter.SelectedIndexChanged += (s, e) => Fill();
      list.SelectedIndexChanged += (s, e) =>
      {
        if (list.SelectedItems.Count > 0)
          ShortcutsGroupEvent?.Invoke(this, new ShortcutsGroupEventArgs(ShortcutsGroupAction.Select, (ShortcutsEntry)list.SelectedItems[0].Tag));
      };
      FlowLayoutPanel filters = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
      filters.Controls.Add(typeFilter);
      filters.Controls.Add(statusFilter);
      Controls.Add(list);
      Controls.Add(filters);
    }

    public event ShortcutsGroupEventHandler ShortcutsGroupEvent;

    public ShortcutsList Entries { get; private set; } = new ShortcutsList();

    public void Add(ShortcutsEntry entry)
    {
      Entries.Add(entry);
    }

    /// <summary>Shows the entries, of the kind given.</summary>
    public void SetEntries(ShortcutsList entries, Type type)
    {
      Entries = entries;
      if (!Equals(typeFilter.SelectedItem, type))
        typeFilter.SelectedItem = type;
      else
        Fill();
    }

    private void Fill()
    {
      KeyToCommandMap.reinit(Entries);
      list.BeginUpdate();
      list.Items.Clear();
      foreach (ShortcutsEntry entry in Entries)
      {
        if ((Type)typeFilter.SelectedItem != Type.All && (Type)typeFilter.SelectedItem != entry.Filter.Type)
          continue;
        if ((Status)statusFilter.SelectedItem != Status.All && (Status)statusFilter.SelectedItem != entry.Filter.Status)
          continue;
        list.Items.Add(new ListViewItem(new[] { entry.ShortcutName, entry.Keys, entry.Filter.Type.ToString(), entry.Cui?.getMenuGroupName() }) { Tag = entry });
      }
      list.EndUpdate();
    }

    /// <summary>Selects and shows the entry of the element; false when the list does not show it.</summary>
    public bool ScrollToSingleUid(UidPair uidPair)
    {
      foreach (ListViewItem item in list.Items)
      {
        ShortcutsEntry entry = (ShortcutsEntry)item.Tag;
        if (entry.Cui == uidPair.Cui && entry.Uid == uidPair.Uid)
        {
          item.Selected = true;
          item.EnsureVisible();
          return true;
        }
      }
      return false;
    }

    public void removeEntry(CustomizationSection cui, string uid)
    {
      Entries.RemoveAll(entry => entry.Cui == cui && entry.Uid == uid);
      Fill();
    }

    /// <summary>Adds the element's entry or gives it its new name and keys.</summary>
    internal void updateValues(CustomizationSection cui, object element, string uid, string name, string keys, Type type)
    {
      ShortcutsEntry entry = Entries.Find(cui, uid);
      if (entry == null)
        Entries.Add(entry = new ShortcutsEntry(cui, element, uid, name, keys, new ShortcutsFilter(type, Status.Active)));
      entry.ShortcutName = name;
      entry.Keys = keys;
      entry.Filter.Status = string.IsNullOrEmpty(keys) ? Status.Unassigned : Status.Active;
      Fill();
    }

    /// <summary>A shortcut key of a file was given other keys.</summary>
    public void updateEntry(object sender, ShortcutKeyChangedEventArgs e)
    {
      ShortcutsInterface.updateAcceleratorValues(this, e.Accelerator.GetCUI(), e.Accelerator);
    }
  }

  /// <summary>Keeps the shortcut list in step with edited shortcut keys and temporary overrides.</summary>
  public static class ShortcutsInterface
  {
    public static void updateAcceleratorValues(ShortcutsGroup group, IUidResolver resolver, MenuAccelerator accelerator)
    {
      group.updateValues(resolver as CustomizationSection, accelerator, accelerator.ElementID, accelerator.MenuMacroReference?.macro.Name,
        accelerator.KeyCombo?.ToString(), ShortcutsGroup.Type.Accelerator);
    }

    public static void updateOverrideValues(ShortcutsGroup group, IUidResolver resolver, Override tempOverride)
    {
      group.updateValues(resolver as CustomizationSection, tempOverride, tempOverride.ElementID, tempOverride.Name,
        tempOverride.Key?.ToString(), ShortcutsGroup.Type.TemporaryOverride);
    }
  }
}
