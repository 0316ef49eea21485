/*
 * Holds one pop-up or shortcut menu of a customization tree: its translatable name and
 * description, its aliases, and an ordered collection of child items and submenu references. The
 * public setters compare with the current value and, only on a change, store the new value and
 * bump the revision. The Serialized* properties let XmlSerializer set the raw XlateString without
 * that bookkeeping. After deserialization PostProcess runs from the PopMenuRoot downward: it
 * recurses into each child, fills an empty description from migrated help strings and then
 * registers the name and description with the UID table. The alias helpers sort aliases into
 * POP1–POP499 menu aliases and POP0 or POP500–POP999 shortcut aliases.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// PopMenu.
	/// </summary>
    [XmlType]
    public class PopMenu : AcCustElement, IPropertyProvider, IAcCustContainer
	{
		/// <summary>
		/// Stored as given and may be null; the Aliases getter turns null into an empty array, so
		/// callers can iterate without a check.
		/// </summary>
		String [] m_aliases;		// Shortcut menu aliases
		XlateString m_description;
        [XmlElement("PopMenuRef", typeof(PopMenuRef)), 
        XmlElement("PopMenuItem", typeof(PopMenuItem))]
        public PopMenuItemCollection PopMenuItems
        {
            get { return m_popMenuItems; }
            // Setting the collection also makes this menu its owner; a null value is stored
            // without that step.
            set { m_popMenuItems = value; if (value != null) value.Owner = this; }
        }
        PopMenuItemCollection m_popMenuItems;
		XlateString m_name;			// Label (Name attribute in UIData)

        //
        // XML use
        //
        [XmlElement("Alias", typeof(string))]
        public string[] Aliases
		{
			get 
            {
                if (m_aliases == null)
                {
                    return new String[0];
                }

                return m_aliases; 
            }
			set 
			{ 
				// Only an array that StringArrayUtils.Equals reports as different is stored and
				// counted as a revision; assigning an equal array changes nothing.
				if (!StringArrayUtils.Equals(m_aliases, value, true))
                {
                    m_aliases = value;
                    UpdateRevision();
                }
            }
		}

        [XmlIgnore]
        public string Name
        {
            get { return XlateString.ToString(m_name); }
            set
            {
                // Compares plain text, so assigning the same text again keeps the existing
                // XlateString and its id; otherwise XlateString.Assign builds the new value, with
                // this element passed in.
                if (Name != value)
                {
                    m_name = XlateString.Assign(this, m_name, value);
                    UpdateRevision();
                }
            }
        }

        [XmlElement("Name")]
        public XlateString SerializedName
        {
            get { return m_name; }
            // Raw setter for XmlSerializer, with no comparison and no revision bump; the
            // constructor that takes a label id also sets the name through it, so that path counts
            // no revision either.
            set { m_name = value; }
        }

        [XmlIgnore]
        public string Description
        {
            get { return XlateString.ToString(m_description); }
            set
            {
                if (Description != value)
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

        [XmlAttribute]
        public bool hasDiesel
        {
            // Derived from the current name each time it is read; there is no setter, so nothing
            // is stored.
            get { return XlateStringRef.ContainsDiesel(Name); }
        }

        [XmlIgnore]
        public bool TopLevelMenu
        {
            get
            {
                // Aliases never returns null, so this is true exactly when the menu has at least
                // one alias, whatever its form.
                if ((Aliases != null) && (Aliases.Length > 0))
                {
                    return true;
                }

                return false;
            }
        }

        //
        // XML don't use
        //
        [XmlIgnore]
        public new PopMenuRoot Parent
        {
            // Hides the base Parent with a typed view; the cast throws when the parent is some
            // other kind of element.
            get { return (PopMenuRoot)base.Parent; }
            set { base.Parent = value; }
        }

		public PopMenu() : base(null)
		{
		}
		
		public PopMenu(String name, String [] aliasList, String tag, 
            String labelID, PopMenuRoot pmr) : base(pmr)
		{
			// With a label id the name is built as an XlateString carrying that id and stored raw;
			// without one the Name setter creates it and bumps the revision.
			if (labelID != null)
            {
                SerializedName = new XlateString(name, labelID);
            }
			else
            {
                Name = name;
            }

            if (tag != null)
            {
                UID = tag;
            }

            // The caller's array reference is kept as is and may be null.
            m_aliases = aliasList;
            PopMenuItems = new PopMenuItemCollection();
		}
  
        /// <summary>
        /// Dumb copy ctor.
        /// </summary>
        public PopMenu(PopMenu popIn, PopMenuRoot pmr) : base(pmr)
		{
            // Shares the source's alias array reference; the child items are not carried over and
            // start as an empty, owned collection.
            m_aliases = popIn.m_aliases;
            Description = popIn.Description;
			UID = popIn.UID;
			Name = popIn.Name;
			PopMenuItems = new PopMenuItemCollection();
		}

        /// <summary>
        /// Gets the name as it is displayed.
        /// </summary>
        public string GetDisplayName()
        {
            return XlateStringRef.GetDisplayName(Name);
        }

		/// <summary>
		/// Copies all the properties except pmItems
		/// </summary>
		/// <param name="popIn"></param>
        public void Replace(PopMenu popIn)
		{
			// A null source leaves this menu untouched.
			if (popIn == null)
            {
                return;
            }

            Aliases = popIn.Aliases;
			Description = popIn.Description;
			UID = popIn.UID;
			Name = popIn.Name;
			// Child items are cleared, not copied from popIn; because UID is copied, this menu
			// takes on the source's id.
			PopMenuItems.Clear();
		}

        public bool deleteElement(object item)
        {
            // Returns false and leaves the revision alone when item is not in this menu's own item
            // list.
            if (PopMenuItems.Contains(item))
            {
                PopMenuItems.Remove(item);
                setRev();
                return true;
            }
            return false;
        }
		
		/// <summary>
		/// Get Alias in the form POPn where n is a number.
		/// </summary>
		/// <returns></returns>
		[XmlIgnore]
		public string PopAlias => getPopAlias();

		/// <summary>
		/// Recomputed from Aliases on every read; null when no alias is in the shortcut range.
		/// </summary>
		[XmlIgnore]
		public string ShortcutAlias => getShortcutAlias();

		/// <summary>The name as a menu shows it: without the mark (&amp;) of its access key.</summary>
		[XmlIgnore]
		public string DisplayName => Name == null ? null : System.Text.RegularExpressions.Regex.Replace(Name, "&(.)", "$1");

		/// <summary>
		/// Scans the aliases in order and returns the first POP alias whose number is 1 to 499. The
		/// prefix test is case-insensitive through ToUpper, and an alias whose rest is not an
		/// integer (such as a bare "POP") is skipped. For {"POP0","pop12"} the result is "pop12".
		/// With no such alias, the first alias is returned only when there is no shortcut alias
		/// either: {"MyMenu"} gives "MyMenu", while {"MyMenu","POP500"} gives null.
		/// </summary>
		public String getPopAlias()
		{
            // Returning here on an empty list keeps the Aliases[0] fallback below from indexing an
            // empty array.
            if (Aliases.Length == 0)
			{
				return null;
			}

			foreach (String a in Aliases)
            {
                if (a.ToUpper().StartsWith("POP"))
				{
					int pop = -1;

					try
					{
                        pop = Int32.Parse(a.Substring(3));
					}
                    catch (FormatException)
					{
						continue;
					}
					if (pop > 0 && pop < 500)
					{
						return a;
					}
				}
			}

			if (getShortcutAlias() == null)
			{
                return Aliases[0];
			}

			return null;
		}

        /// <summary>
        /// Uses the same parsing as getPopAlias but accepts the shortcut numbers, so
        /// {"Edit","pop750"} returns "pop750". Aliases is never null, so a menu without aliases
        /// simply returns null.
        /// </summary>
        public string getShortcutAlias()
        {
            foreach (String a in Aliases)
            {
                if (a.ToUpper().StartsWith("POP"))
                {
                    int pop = -1;

                    try
                    {
                        pop = Int32.Parse(a.Substring(3));
                    }
                    catch (FormatException)
                    {
                        continue;
                    }
                    // Shortcut aliases are "POP0" or "POP500" to "POP999".
                    if ((pop > 499 && pop < 1000) || pop == 0)
                    {
                        return a;
                    }
                }
            }

            return null;
        }

        public bool IsShortcut
        {
            get 
            {
                // A menu counts as a shortcut menu whenever any alias is in the shortcut range,
                // even if it also has a POP1–POP499 alias.
                return (getShortcutAlias() != null);
            }
        }
        
        public ArrayList moveItems(object insertBefore, ArrayList movedItems)
        {
            // Util.moveItems reorders the live collection, then the revision is bumped and that
            // same collection is returned.
            Util.moveItems(PopMenuItems, insertBefore, movedItems);
            setRev();
            return PopMenuItems;
        }

        /// <summary>
        /// Recursion plus XLUID creation/table registration.
        /// </summary>
        public override void PostProcess(PostProcessable pmr)
        {
            // The base step runs first, with the parent cast to PopMenuRoot; the cast throws for
            // any other parent type.
            base.PostProcess((PopMenuRoot)pmr);

            // A null collection is replaced by an empty, owned one, so the loop below and later
            // callers need no null check.
            if (PopMenuItems == null)
            {
                PopMenuItems = new PopMenuItemCollection();
            }

            // Each child is post-processed with this menu as its parent.
            foreach (AcCustElement ae in PopMenuItems)
            {
                ae.PostProcess(this);
            }

            CustWrap cw = GetCUI();
            // Migration only fills a missing description: the UID must be set and the current
            // description empty, and the XlateString found is stored raw, with no revision bump.
            if (cw.IsMigratingHelpStrings() && UID != null && 
                (Description == null || Description.Length == 0))
            {
                XlateString dnew = cw.LookupMigratedHelpString(UID);
                if (dnew != null)
                {
                    SerializedDescription = dnew;
                }
            }

            // must call this AFTER we look up any migrated help strings, because migrated
            // help strings don't take effect until something else might be
            // initialize a field of this element.  
            cw.UIDTable.PostProcessXlateString(m_description);
            cw.UIDTable.PostProcessXlateString(m_name);
        }

        /// <summary>
        /// We need this method because we can't rely on XlateString being non-null for a default
        /// popmenu description, because of the way we delay help string migration.  So we delay
        /// setting this property until after help string migration is done, if and only if we
        /// know it is not being migrated by help string migration.
        /// </summary>
        /// <param name="help"></param>
        /// <param name="helpID"></param>
        public void SetHelpString(string help, string helpID)
        {
            this.SerializedDescription = new XlateString(help, helpID);
        }

        public override string GetUIDPrefix()
        {
            // Returns PM followed by UserPrefix(); the related item, reference and toolbar classes
            // use PMI, PMR, TB, TBB and TBC the same way.
            return "PM" + UserPrefix();
        }

        #region IPropertyProvider interface
        /// <summary>
        /// For IPropertyProvider.
        /// </summary>
        /// <returns></returns>
        public string getUid()
        {
            return UID;
        }

        /// <summary>
        /// Used to get properties for property grid.
        /// </summary>
        /// <returns></returns>
        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            // Lists Name, Description, Aliases and UID; the Name and Description entries receive
            // the current text, not the XlateString.
            PropertyBagWithObject pbag = new PropertyBagWithObject(this, resolver);

            pbag.Properties.Add(new PropertySpecWithMemberName("Name", LocalResources.GetString("PROP_Name_Name"), typeof(String), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_PopMenu_Name"), this.Name));

            String pmComponentString = LocalResources.GetString("NAME_PopMenu");
            String descProp_Description = String.Format(LocalResources.GetString("PROP_DESC_Description"), pmComponentString);
            pbag.Properties.Add(new PropertySpecWithMemberName("Description", LocalResources.GetString("PROP_Name_Description"),
                                 typeof(String), Util.PROP_CAT_General, descProp_Description, this.Description));

            // AliasEditor.ExistingAliases is static, so every alias under the parent root
            // overwrites it here before the Aliases entry is built; Parent must be set, or this
            // line throws.
            AliasEditor.ExistingAliases = Parent.getAllAliases();

            // A read-only resolver gets the aliases declared as a single string, and an editable
            // one gets a string array with the alias editor and converter attached.
            String descProp_Aliases = String.Format(LocalResources.GetString("PROP_Description_Aliases"), pmComponentString);
            // since TypeConverter doesn"t play nice with string[] object in 
            // PropertySpec I need to convert it to a string first
            pbag.Properties.Add(new PropertySpecWithMemberName(
                "Aliases", LocalResources.GetString("PROP_Name_Aliases"),
                (resolver.isReadOnly()) ? typeof(String) : typeof(String[]), Util.PROP_CAT_Advanced, 
                descProp_Aliases, 
                Aliases, typeof(AliasEditor), typeof(AliasConverter)));

            String descProp_Uid = String.Format(LocalResources.GetString("PROP_Description_UID"), pmComponentString);
            pbag.Properties.Add(new PropertySpecWithMemberName("UID", LocalResources.GetString("PROP_Name_UID"), typeof(String), Util.PROP_CAT_Advanced, descProp_Uid, this.UID, true));

            return pbag;
        }

        /// <summary>
        /// Used to get properties for property grid.
        /// </summary>
        /// <returns></returns>
        public PropertyBag GetPropertyBagForSubMenu(IUidResolver resolver)
        {
            // The variant that PopMenuRef.GetPropertyBag returns for a referenced menu: it shows
            // Name, Description and UID but no aliases, binds the UID entry to this menu through
            // PropertySpecWithMemberNameAndObject, and leaves AliasEditor.ExistingAliases
            // untouched.
            PropertyBagWithObject pbag = new PropertyBagWithObject(this, resolver);

            pbag.Properties.Add(new PropertySpecWithMemberName("Name", LocalResources.GetString("PROP_Name_Name"), typeof(String), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_PopMenu_Name"), this.Name));

            String pmComponentString = LocalResources.GetString("NAME_PopMenu");
            String descProp_Description = String.Format(LocalResources.GetString("PROP_DESC_Description"), pmComponentString);
            pbag.Properties.Add(new PropertySpecWithMemberName("Description", LocalResources.GetString("PROP_Name_Description"),
                                typeof(String), Util.PROP_CAT_General,
                                descProp_Description, this.Description));

            String descProp_Uid = String.Format(LocalResources.GetString("PROP_Description_UID"), pmComponentString);
            pbag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "UID", 
                LocalResources.GetString("PROP_Name_UID"), 
                typeof(String), Util.PROP_CAT_Advanced, 
                descProp_Uid, 
                this.UID, true));

            return pbag;
        }

        public void UpdateViews(IUidResolver resolver)
        {
            // Only marks the resolver dirty; unlike Toolbar.UpdateViews, no preview title is
            // changed.
            resolver.makeDirty();
        }
        #endregion
    }
}
