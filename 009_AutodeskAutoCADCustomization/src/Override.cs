/*
 * Models one keyboard override in the customization tree: a key, a translatable name and
 * description, and a list of items that tie macro UIDs to key-down or key-up states. Constructors
 * build a down/up item pair and create blank macros through the parent's CUI when none are given.
 * PostProcess runs after XML loading to fill out the item list and register the item and
 * description data. GetPropertyBag records whether the key was a shift key before property
 * editing, and UpdateViews later compares that with the current key to remove and re-create a
 * companion override for the other shift code, then refreshes the shortcuts view and marks the
 * data dirty.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
  [XmlTypeAttribute]
  public class Override : AcCustElement, IPropertyProvider
  {
    OverrideKey m_key;
    XlateString m_name;
    XlateString m_description;

    /// <summary>
    /// Serialized as repeated OverrideItem elements; the constructors put the key-down item at
    /// index 0 and the key-up item at index 1.
    /// </summary>
    [XmlElement("OverrideItem", typeof(OverrideItem))]
    public ArrayList OverrideItems;

    /// <summary>
    /// Shift state saved by GetPropertyBag, so maintainDuplicateShiftOverride can tell whether the
    /// key was a shift key before the latest edit.
    /// </summary>
    bool m_wasShiftKeyBefore;

    [XmlElement("Key")]
    public OverrideKey Key
    {
      get { return m_key; }
      set { if (m_key != value)
        {
          m_key = value;
          UpdateRevision();
        }
      }
    }

    [XmlIgnore]
    public string Name
    {
      get { return XlateString.ToString(m_name); }
      set { if (Name != value)
        {
          m_name = XlateString.Assign(this, m_name, value);
          UpdateRevision();
        }
      }
    }

    /// <summary>
    /// Used by the serializer; unlike Name, setting it assigns the field directly and does not
    /// update the revision.
    /// </summary>
    [XmlElement("Name")]
    public XlateString SerializedName
    {
      get { return m_name; }
      set { m_name = value; }
    }

    [XmlIgnore]
    public string Description
    {
      get { return XlateString.ToString(m_description); }
      set { if (Description != value)
        {
          m_description = XlateString.Assign(this, m_description, value);
          UpdateRevision();
        }
      }
    }

    [XmlElement("Description")]
    public XlateString SerializedDescription
    {
      get { return m_description; }
      set { m_description = value; }
    }

    [XmlIgnore]
    public new OverrideRoot Parent
    {
      get { return (OverrideRoot) base.Parent; }
      set { base.Parent = value; }
    }

    /// <summary>
    /// Leaves OverrideItems unset; PostProcess creates the list if loading leaves it null.
    /// </summary>
    public Override() : base(null)
    {
    }

    /// <summary>
    /// Starts with an empty item list, unlike the other constructors, which always add a down and
    /// an up item.
    /// </summary>
    public Override(OverrideRoot par) : base(par)
    {
      Key = new OverrideKey(string.Empty);
      OverrideItems = new ArrayList();
    }

    public Override(OverrideRoot par, MenuMacro mac) : this(par, null, mac, null)
    {
    }

    public Override(OverrideRoot par, MenuMacro mmKeyDown, MenuMacro mmKeyUp) : this(par, null, mmKeyDown, mmKeyUp)
    {
    }

    public Override(OverrideRoot par, Override src, MenuMacro mmKeyDown) : this(par, src, mmKeyDown, null)
    {
    }

    /// <summary>
    /// Parent must be set whenever a macro argument is null, because the missing macro is created
    /// through Parent.GetCUI().
    /// </summary>
    public Override(OverrideRoot par, Override src, MenuMacro mmKeyDown, MenuMacro mmKeyUp) : base(par)
    {
      if (src != null)
      {
        Key = src.Key;
        Name = src.Name;
        Description = src.Description;
      }
      else
      {
        Key = new OverrideKey(string.Empty);
        Name = string.Empty;
        Description = string.Empty;
      }

      OverrideItems = new ArrayList();

      if (mmKeyDown == null) {
        mmKeyDown = Parent.GetCUI().CreateNewMenuMacro();
      }
      OverrideItem OvItem = new OverrideItem(mmKeyDown.UID, OverrideKeyState.Down, this);

      OverrideItems.Add(OvItem);

      // A created key-up macro gets an empty command.
      if (mmKeyUp == null) {
        mmKeyUp = Parent.GetCUI().CreateNewMenuMacro();
        mmKeyUp.macro.Command = string.Empty;
      }

      OvItem = new OverrideItem(mmKeyUp.UID, OverrideKeyState.Up, this);
      OverrideItems.Add(OvItem);
    }

    /// <summary>A new override of the menu group running macro on key down, added after its other overrides.</summary>
    public Override(MenuGroup group, MenuMacro mmKeyDown) : this(group.MenuRoot.OverrideRoot, null, mmKeyDown, null)
    {
      group.TemporaryOverrides.Add(this);
    }

    /// <summary>A copy of src (its key, name and description, with new macros) added to the menu group's overrides
    /// at index (at the end when index is -1).</summary>
    public Override(MenuGroup group, Override src, int index) : this(group.MenuRoot.OverrideRoot, src, null, null)
    {
      // Any negative index appends, not only -1.
      if (index < 0)
        group.TemporaryOverrides.Add(this);
      else
        group.TemporaryOverrides.Insert(index, this);
    }

    /// <summary>
    /// A null key counts as not shift.
    /// </summary>
    public bool IsShiftKey() => Key != null && Key.isShiftKey();

    public bool IsLeftShiftKey() => Key != null && Key.isLeftShiftKey();

    public bool IsRightShiftKey() => Key != null && Key.isRightShiftKey();

    /// <summary>Takes src's key, name, description and what its keys run.</summary>
    public void Replace(Override src)
    {
      Key = src.Key;
      Name = src.Name;
      Description = src.Description;
      // Copies macro IDs pairwise up to the shorter list; if this override has 2 items and src has
      // 3, only the first 2 change.
      for (int i = 0; i < OverrideItems.Count && i < src.OverrideItems.Count; i++)
        ((OverrideItem)OverrideItems[i]).MacroID = ((OverrideItem)src.OverrideItems[i]).MacroID;
      UpdateRevision();
    }

    public OverrideItem overrideItem()
    {
      // The key-down item under the constructors' ordering; the ArrayList indexer throws if the
      // list is empty.
      return OverrideItems[0] as OverrideItem;
    }

    public override void PostProcess(PostProcessable par)
    {
      base.PostProcess((OverrideRoot) par);

      if (OverrideItems == null) {
        OverrideItems = new ArrayList();
      }

      // Adds one key-up item with a new macro; an empty list therefore ends with a single item,
      // not two.
      if (OverrideItems.Count < 2)
      {
        CustWrap wrap = GetCUI();

        MenuMacro EmptyMenuMacro = wrap.CreateNewMenuMacro();
        OverrideItem EmptyOvItem = new OverrideItem(EmptyMenuMacro.UID, OverrideKeyState.Up, this);

        OverrideItems.Add(EmptyOvItem);
      }

      foreach (OverrideItem OvItem in OverrideItems) {
        OvItem.PostProcess(this);
      }

      UIDTable table = GetCUI().UIDTable;
      table.PostProcessXlateString(m_description);
    }

    public override string GetUIDPrefix()
    {
      return "OVR" + UserPrefix();
    }

    public string getUid()
    {
      return UID;
    }

    /// <summary>
    /// Keeps a second override for the other shift code alongside a shift override, with the same
    /// name, description and macros.
    /// </summary>
    void maintainDuplicateShiftOverride(IUidResolver resolver)
    {
      bool shift = Key.isShiftKey();
      // Nothing changes when the key is not a shift key now and was not one before.
      if (m_wasShiftKeyBefore || shift)
      {
        CustWrap wrap = resolver as CustWrap;
        MenuRoot root = wrap.CSection.MenuGroup.MenuRoot;
        ArrayList OverrideList = root.OverrideRoot.Overrides;
        int indx = OverrideList.IndexOf(this);

        if (m_wasShiftKeyBefore)
        {
          // Removes the first other shift override with the same name; the break is required
          // because continuing the foreach after Remove would throw.
          foreach(Override shiftOverride in OverrideList)
          {
            if (shiftOverride != this && shiftOverride.Key.isShiftKey()
                && shiftOverride.Name.CompareTo(Name) == 0)
            {
              OverrideList.Remove(shiftOverride);
              break;
            }
          }
        }

        if (shift)
        {
          Override x = new Override(Parent);
          // The comparison ignores case; the companion takes whichever of the two codes this key
          // does not have.
          x.Key = new OverrideKey(string.Compare("0x2A", Key.Code, true) == 0 ? "0x36" : "0x2A");
          x.Name = Name;
          x.Description = Description;
          x.OverrideItems = new ArrayList();
          foreach(OverrideItem item in OverrideItems)
          {
            OverrideItem y = new OverrideItem(item.MacroID, item.KeyState, x);
            x.OverrideItems.Add(y);
          }

          // Recomputed because the removal above can shift this override's position.
          indx = OverrideList.IndexOf(this);
          OverrideList.Insert(indx +1, x);
        }
      }
      // Stores the current state so the next call compares against it.
      m_wasShiftKeyBefore = shift;
    }

    public PropertyBag GetPropertyBag(IUidResolver resolver)
    {
      // Must run before the user edits the key, or the shift-change handling in UpdateViews works
      // from a stale state.
      m_wasShiftKeyBefore = Key.isShiftKey();

      PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);

      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(
        this, "Name", LocalResources.GetString("PROP_Name_Name"), typeof(string),
        Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Shortcut_Name"),
        Name));

      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(
        this, "Description", LocalResources.GetString("PROP_Name_Description"), typeof(string),
        Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Shortcut_Description"),
        Description));

      PropertySpecWithMemberNameAndObject prop = new PropertySpecWithMemberNameAndObject(this, "Key", LocalResources.GetString("PROP_Name_Shortcut_keys"), typeof(OverrideKey), Util.PROP_CAT_Shortcut, LocalResources.GetString("PROP_Description_Shortcut_keys"), Key, typeof(KeysEditor));
      bag.Properties.Add(prop);

      // Adds one command property per item with a macro, flagged as key-down only for items in the
      // Down state.
      foreach(OverrideItem OvItem in OverrideItems)
      {
        Macro mi = OvItem.GetMenuMacro().macro;
        if (mi != null) {
          mi.addCommandProperty(bag.Properties, resolver, true, OvItem.KeyState == OverrideKeyState.Down);
        }
      }

      return bag;
    }

    /// <summary>
    /// The shift companion is handled first so the shortcuts view and the dirty flag reflect the
    /// updated list.
    /// </summary>
    public void UpdateViews(IUidResolver resolver)
    {
      maintainDuplicateShiftOverride(resolver);
      ShortcutsInterface.updateOverrideValues(MainForm.mainTab.ShortcutsGroup, resolver, this);
      resolver.makeDirty();
    }
  }
}
