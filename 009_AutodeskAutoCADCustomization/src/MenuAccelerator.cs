using System;
using System.Text;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Represents a Menu Accelerator
    /// </summary>
    [XmlTypeAttribute]
    public class MenuAccelerator : Reference, IPropertyProvider
    {
        public MenuAccelerator() : base(null) { }
        
        /// <summary>
        /// Empty or null key strings are normalized to "" before building the combo; with both
        /// empty the combo is forced to non-virtual so a blank shortcut never claims a virtual key.
        /// </summary>
        /// <summary>A shortcut key (none chosen yet) running mac, placed at index of the group's shortcut keys (last
        /// when index is out of range).</summary>
        public MenuAccelerator(MenuMacro mac, MenuGroup group, int index)
            : this(mac, null, null, false, group.MenuRoot.AcceleratorRoot)
        {
            if (index >= 0 && index < group.Accelerators.Count)
                group.Accelerators.Insert(index, this);
            else
                group.Accelerators.Add(this);
        }

        public MenuAccelerator(MenuMacro mac, string accelKeys, string key, bool bUseV, AcceleratorRoot par) : base(par, mac.UID)
        {
            if (accelKeys == null)
                accelKeys = "";
            if (key == null)
                key = "";
            if (accelKeys.Length == 0 && key.Length == 0)
                bUseV = false;
            m_keyCombo = new AccelKeyCombo(accelKeys, key, bUseV);
        }

        /// <summary>
        /// Gets or sets the Key/Accelerator combo object
        /// </summary>
        public AccelKeyCombo KeyCombo
        {
            get { return m_keyCombo; }
            set
            {
                // Assigning the same combo object does not bump the revision; only a different
                // reference counts as a change.
                if (m_keyCombo != value)
                {
                    m_keyCombo = value;
                    UpdateRevision();
                }
            }
        }

        /// <summary>
        /// Gets the prefix for the attribute="value" pair that uniquely identify a menu accelerator in the cui
        /// </summary>
        /// <returns>string of the unique identifier for the menu accelerator</returns>
        public override string GetUIDPrefix()
        {
            return "MA" + UserPrefix();
        }

        /// <summary>
        /// Gets or sets the parent menu accelerator root of this menu accelerator object
        /// </summary>
        [XmlIgnore]
        public new AcceleratorRoot Parent
        {
            get
            {
                return (AcceleratorRoot)base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        /// <summary>
        /// Processes a menu accelerator object to ensure that it is minimal and consistent with itself, 
        /// and it's parent menu accelerator root
        /// </summary>
        /// <param name="mr">contrainer object</param>
        public override void PostProcess(PostProcessable mr)
        {
            // The container must be an AcceleratorRoot; any other PostProcessable throws
            // InvalidCastException here.
            base.PostProcess(((AcceleratorRoot)mr));
        }

        /// <summary>
        /// Defines serialization relationship between the property names and 
        /// the fields they map to when editing in the propert grid
        /// </summary>
        /// <param name="resolver">Object for resolving the selected a specific object with property</param>
        /// <returns>the property bag</returns>
        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);
            // Name and command properties are shown only when the accelerator refers to a macro;
            // the shortcut-keys entry is always added.
            if (MacroID != null)
            {
                addProperties(bag, resolver, /* std macro */ false, /* incl name */ true);
            }

            // Accelerator Keys:
            string dispname = LocalResources.GetString("PROP_Name_Shortcut_keys");
            string catname = Util.PROP_CAT_Access;
            string desc = LocalResources.GetString("PROP_Description_Shortcut_keys");
            Type editorType = typeof(KeysEditor);
            PropertySpec ps = new PropertySpecWithMemberNameAndObject(this, "KeyCombo", dispname, typeof(AccelKeyCombo), catname, desc, m_keyCombo, editorType);
            bag.Properties.Add(ps);

            return bag;
        }

        /// <summary>
        /// Updates views when a member has been modified
        /// </summary>
        /// <param name="resolver">Object for resolving the selected a specific object with property</param>
        public void UpdateViews(IUidResolver resolver)
        {
            // update the command display accelerators
            ShortcutsInterface.updateAcceleratorValues(Autodesk.AutoCAD.Customization.MainForm.mainTab.ShortcutsGroup, resolver, this);
            
            // Marks the file modified after the shortcut list has been refreshed with the new key
            // values.
            resolver.makeDirty();
        }

        // IPropertyProvider implementation
        public string getUid()
        {
            return this.UID;
        }

        // private member variables//
        AccelKeyCombo m_keyCombo;
    }

}
