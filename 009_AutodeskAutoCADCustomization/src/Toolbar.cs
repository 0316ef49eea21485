/*
 * Holds one toolbar of a customization tree: its translatable name and description, aliases,
 * orientation, visibility, default position, row count, and an ordered collection of buttons,
 * flyouts and controls. Setters store only changed values and bump the revision, while the
 * Serialized* properties and the copy constructor's alias assignment bypass that. After
 * deserialization PostProcess runs from the ToolbarRoot downward: it ensures the item collection
 * exists and knows its toolbar, recurses into each item, fills an empty description from migrated
 * help strings and registers the name and description with the UID table. Edits to the item list
 * raise FireModifiedEvent rather than a revision bump.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Toolbar
    /// </summary>
    [XmlType]
    public class Toolbar : AcCustElement, IPropertyProvider, IAcCustContainer
    {
        /// <summary>
        /// May stay null; the Aliases getter returns an empty array in that case.
        /// </summary>
        string[] m_aliases;
        
        XlateString m_description;
        XlateString m_name;
        /// <summary>
        /// A public field rather than a property, so assigning it links nothing: the constructors
        /// pass this to the collection, and PostProcess sets its Toolbar afterwards.
        /// </summary>
        [XmlElement("ToolbarFlyout", typeof(ToolbarFlyout)), XmlElement("ToolbarButton", typeof(ToolbarButton)), XmlElement("ToolbarControl", typeof(ToolbarControl))]
        public ToolbarItemCollection ToolbarItems;

        ToolbarOrient m_toolbarOrient;
        ToolbarVisible m_toolbarVisible;
        /// <summary>
        /// Set only through xval, yval and rows, so every real change to them bumps the revision.
        /// </summary>
        int m_xval, m_yval, m_rows;

        [XmlElement("Alias", typeof(string))]
        public string[] Aliases
        {
            get 
            {
                if (m_aliases == null)
                {
                    return new string[0];
                }

                return m_aliases;
            }
            set 
            { 
                // An array that StringArrayUtils.Equals judges equal is neither stored nor counted
                // as a change.
                if (!StringArrayUtils.Equals(m_aliases, value, true))
                {
                    m_aliases = value;
                    UpdateRevision();
                }
            }
        }

        [XmlIgnore]
        public string Description
        {
            get { return XlateString.ToString(m_description); }
            set
            {
                // Compares plain text first, so setting the same text again keeps the existing
                // XlateString.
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
            // Raw setter for XmlSerializer and for help-string migration in PostProcess: no
            // comparison and no revision bump.
            set { m_description = value; }
        }

        [XmlIgnore]
        public string Name
        {
            get { return XlateString.ToString(m_name); }
            set
            {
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
            set { m_name = value; }
        }

        [XmlAttribute]
        public ToolbarOrient ToolbarOrient
        {
            get { return m_toolbarOrient; }
            set
            {
                // Assigning the current orientation is a no-op, as with every other setter here.
                if (m_toolbarOrient != value)
                {
                    m_toolbarOrient = value;
                    UpdateRevision();
                }
            }
        }

        [XmlAttribute]
        public ToolbarVisible ToolbarVisible
        {
            get { return m_toolbarVisible; }
            set
            {
                if (m_toolbarVisible != value)
                {
                    m_toolbarVisible = value;
                    UpdateRevision();
                }
            }
        }

        [XmlAttribute]
        public int xval
        {
            get { return m_xval; }
            set
            {
                if (m_xval != value)
                {
                    m_xval = value;
                    UpdateRevision();
                }
            }
        }

        [XmlAttribute]
        public int yval
        {
            get { return m_yval; }
            set
            {
                if (m_yval != value)
                {
                    m_yval = value;
                    UpdateRevision();
                }
            }
        }

        [XmlAttribute]
        public int rows
        {
            get { return m_rows; }
            set
            {
                if (m_rows != value)
                {
                    m_rows = value;
                    UpdateRevision();
                }
            }
        }

        [XmlIgnore]
        public new ToolbarRoot Parent
        {
            // The cast throws when the parent is not a ToolbarRoot.
            get { return (ToolbarRoot)base.Parent; }
            set { base.Parent = value; }
        }

        /// <summary>
        /// For XmlSerializer.
        /// </summary>
        public Toolbar()
            : base(null)
        {
        }

        /// <summary>A toolbar kept by another element than a ToolbarRoot (a dashboard tool panel's menu group).</summary>
        protected Toolbar(PostProcessable par)
            : base(par)
        {
            // Creates the item collection owned by this toolbar; the Toolbar(ToolbarRoot)
            // constructor leaves ToolbarItems null.
            ToolbarItems = new ToolbarItemCollection(this);
        }

        /// <summary>A new toolbar of the menu group, shown floating, under the first free default name (which is its
        /// alias too), added after the group's other toolbars.</summary>
        public Toolbar(MenuGroup group)
            : this(group.MenuRoot.ToolbarRoot)
        {
            ToolbarRoot root = group.MenuRoot.ToolbarRoot;
            string name = null;
            // Tries the localized default name followed by 1, 2, 3 and so on, and takes the first
            // that no toolbar uses as a name (case-insensitively) or as an alias. If the name
            // ending in 1 is another toolbar's name and the one ending in 2 another's alias, this
            // toolbar gets the one ending in 3. Starting from null makes the condition true on
            // entry, so the body runs at least once.
            for (int i = 1; name == null || !root.IsNameFree(name) || root.FindToolbarWithAlias(name) != null; i++)
                name = LocalResources.GetString("CSTW_DefaultTBName") + i;
            // Each setter below bumps the revision, and the chosen name also becomes the only
            // alias.
            Name = name;
            Aliases = new[] { name };
            // Needed because the chained Toolbar(ToolbarRoot) constructor creates no item
            // collection.
            ToolbarItems = new ToolbarItemCollection(this);
            ToolbarOrient = ToolbarOrient.floating;
            ToolbarVisible = ToolbarVisible.show;
            xval = 200;
            yval = 200;
            rows = 1;
            // Appended last through the root's list itself, not through AddToolbar.
            root.Toolbars.Add(this);
        }

        public Toolbar(ToolbarRoot par)
            : base(par)
        {
        }

        /// <summary>
        /// Copies the properties, but not the items.
        /// </summary>
        public Toolbar(Toolbar tbIn, ToolbarRoot par)
            : base(par)
        {
            this.Name = tbIn.Name;
            this.Description = tbIn.Description;
            // Reads the source's Aliases getter, so this toolbar shares the source's array (or
            // gets a fresh empty one) and no revision is counted for it; the items are not copied.
            this.m_aliases = tbIn.Aliases;
            this.ToolbarItems = new ToolbarItemCollection(this);
            this.ToolbarOrient = tbIn.ToolbarOrient;
            this.ToolbarVisible = tbIn.ToolbarVisible;
            this.UID = tbIn.UID;
            this.xval = tbIn.xval;
            this.yval = tbIn.yval;
            this.rows = tbIn.rows;
        }

        /// <summary>
        /// Copies property values of the passed in Toolbar object to "this" Toolbar object
        /// and clears the items.
        /// </summary>
        /// <param name="tbIn"></param>
        public void Replace(Toolbar tbIn)
        {
            // tbIn must not be null. Unlike the copy constructor, this copies neither Aliases nor
            // UID; items are cleared, and one modified event is fired after all the changes.
            Name = tbIn.Name;
            Description = tbIn.Description;
            this.ToolbarItems.Clear();
            this.ToolbarOrient = tbIn.ToolbarOrient;
            this.ToolbarVisible = tbIn.ToolbarVisible;
            this.xval = tbIn.xval;
            this.yval = tbIn.yval;
            this.rows = tbIn.rows;
            this.FireModifiedEvent();
        }

        public ArrayList moveItems(object insertBefore, ArrayList movedItems)
        {
            // The live collection is reordered in place, the change is announced with
            // FireModifiedEvent, and that same collection is returned.
            Util.moveItems(ToolbarItems, insertBefore, movedItems);
            FireModifiedEvent();
            return ToolbarItems;
        }

        public bool deleteElement(object item)
        {
            // Returns false without any event when item is not in this toolbar.
            if (ToolbarItems.Contains(item))
            {
                ToolbarItems.Remove(item);
                FireModifiedEvent();
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Item recursion, XLUID creation, XLUID table registration
        /// </summary>
        public override void PostProcess(PostProcessable tbr)
        {
            // The parent passed in must be a ToolbarRoot; the cast throws otherwise.
            base.PostProcess((ToolbarRoot)tbr);

            // A null collection becomes an empty one, and its Toolbar link is set in either case
            // before the items are post-processed.
            if (ToolbarItems == null)
                ToolbarItems = new ToolbarItemCollection();
            ToolbarItems.Toolbar = this;

            foreach (AcCustElement ae in ToolbarItems)
            {
                ae.PostProcess(this);
            }

            CustWrap cw = GetCUI();
            // A description is migrated only when the UID is set and the current description is
            // empty; the XlateString found is stored raw, without a revision bump.
            if (cw.IsMigratingHelpStrings() && UID != null && (Description == null || Description.Length == 0))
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
        /// toolbar description, because of the way we delay help string migration.  So we delay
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
            // Returns TB followed by UserPrefix(); buttons and controls use TBB and TBC.
            return "TB" + UserPrefix();
        }

        #region IPropertyProvider interface
        
        public string getUid()
        {
            return UID;
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            // Lists Name, Description, visibility, orientation, default X and Y, rows, Aliases and
            // UID; the enum entries use EnumDescConverter and the numbers use
            // NumberErrorReflector.
            PropertyBagWithObject pbag = new PropertyBagWithObject(this, resolver);

            pbag.Properties.Add(new PropertySpecWithMemberName("Name", LocalResources.GetString("PROP_Name_Name"), 
                typeof(string), Util.PROP_CAT_General, LocalResources.GetString("PROP_DESC_Toolbar_Name"), this.Name));

            string tbComponentString = LocalResources.GetString("NAME_Toolbar");
            string descProp_Description = string.Format(LocalResources.GetString("PROP_DESC_Description"), tbComponentString);
            pbag.Properties.Add(new PropertySpecWithMemberName("Description", LocalResources.GetString("PROP_Name_Description"), 
                typeof(string), Util.PROP_CAT_General, descProp_Description, Description));

            pbag.Properties.Add(new PropertySpecWithMemberName("ToolbarVisible", LocalResources.GetString("PROP_Name_Visibility"),
                typeof(ToolbarVisible), Util.PROP_CAT_Appearance, LocalResources.GetString("PROP_Description_Visibility"), 
                this.ToolbarVisible, "", typeof(EnumDescConverter)));

            pbag.Properties.Add(new PropertySpecWithMemberName("ToolbarOrient", LocalResources.GetString("PROP_Name_Orientation"),
                typeof(ToolbarOrient), Util.PROP_CAT_Appearance, LocalResources.GetString("PROP_Description_Toolbar_Orientation"), 
                this.ToolbarOrient, "", typeof(EnumDescConverter)));

            pbag.Properties.Add(new PropertySpecWithMemberName("xval", LocalResources.GetString("PROP_Name_Default_X_Location"),
                typeof(int), Util.PROP_CAT_Appearance, LocalResources.GetString("PROP_Description_Default_X_Location"), 
                this.xval, "", typeof(NumberErrorReflector)));

            pbag.Properties.Add(new PropertySpecWithMemberName("yval", LocalResources.GetString("PROP_Name_Default_Y_Location"), 
                typeof(int), Util.PROP_CAT_Appearance, LocalResources.GetString("PROP_Description_Default_Y_Location"), 
                this.yval, "", typeof(NumberErrorReflector)));

            pbag.Properties.Add(new PropertySpecWithMemberName("rows", LocalResources.GetString("PROP_Name_Rows"), 
                typeof(int), Util.PROP_CAT_Appearance, LocalResources.GetString("PROP_Description_Rows"), this.rows, "", typeof(NumberErrorReflector)));

            // Clears the alias editor's static list of existing aliases, so a list left there by
            // PopMenu.GetPropertyBag is not carried over to a toolbar.
            AliasEditor.ExistingAliases = null;

            // A read-only resolver gets the aliases as one string, and an editable one gets them
            // as a string array.
            string descProp_Aliases = string.Format(LocalResources.GetString("PROP_Description_Aliases"), tbComponentString);
            // since TypeConverter doesn"t play nice with string[] object in 
            // PropertySpec I need to convert it to a string first
            pbag.Properties.Add(new PropertySpecWithMemberName(
                "Aliases", LocalResources.GetString("PROP_Name_Aliases"), 
                (resolver.isReadOnly()) ? typeof(string) : typeof(string[]), 
                Util.PROP_CAT_Advanced, descProp_Aliases, 
                Aliases, typeof(AliasEditor), typeof(AliasConverter)));

            string descProp_Uid = string.Format(LocalResources.GetString("PROP_Description_UID"), tbComponentString);
            pbag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "UID", LocalResources.GetString("PROP_Name_UID"), 
                typeof(string), Util.PROP_CAT_Advanced, descProp_Uid, this.UID, true));

            return pbag;
        }

        public void UpdateViews(IUidResolver resolver)
        {
            resolver.makeDirty();
            // Besides marking the resolver dirty, this retitles the toolbar preview on the main
            // form with the current name, so it relies on that static form being set up.
            MainForm.mainTab.ToolbarPreview.setTitle(this.Name);
        }
        #endregion
    }
}
