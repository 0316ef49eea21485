using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// ToolbarButton
    /// </summary>
    [XmlType]
    public class ToolbarButton : Reference, IPropertyProvider, ToolbarItemBase
    {
        XlateString m_name;

        [XmlAttribute]
        public bool IsSeparator
        {
            // A button with no macro is a separator, so this flag is derived, not stored, and has
            // no setter.
            get { return MacroID == null; }
        }

        //
        // XML don't use
        //
        [XmlIgnore]
        public Toolbar Parent
        {
            get { return (Toolbar)base.Parent; }
            set { base.Parent = value; }
        }

        [XmlIgnore]
        public string Name
        {
            get { return XlateString.ToString(m_name); }
            set
            {
                // Comparing against the string form avoids a revision bump when the text is
                // unchanged.
                if (Name != value)
                {
                    m_name = XlateString.Assign(this, m_name, value);
                    UpdateRevision();
                }
            }
        }

        /// <summary>
        /// Raw translatable string for serialization; setting it skips the revision bump.
        /// </summary>
        public XlateString SerializedName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public ToolbarButton()
            : base(null)
        {
        }

        public ToolbarButton(Toolbar par)
            : base(par)
        {
        }

        /// <summary>A separator placed at index of the toolbar's items (last when index is out of range).</summary>
        public ToolbarButton(Toolbar par, int index)
            : this(par)
        {
            par.ToolbarItems.Place(this, index);
        }

        /// <summary>A copy of src (its command and name; a separator when src is null or one) placed at index of the
        /// toolbar's items (last when index is out of range).</summary>
        public ToolbarButton(ToolbarButton src, Toolbar par, int index)
            : this(par)
        {
            if (src != null && !src.IsSeparator)
            {
                MacroID = src.MacroID;
                Name = src.Name;
            }
            par.ToolbarItems.Place(this, index);
        }

        /// <summary>A button of macroID placed at index of the toolbar's items (last when index is out of range).</summary>
        public ToolbarButton(string macroID, string name, Toolbar par, int index)
            : this(macroID, name, par)
        {
            par.ToolbarItems.Place(this, index);
        }

        /// <summary>Whether the button ends a row of a dashboard tool panel.</summary>
        [XmlIgnore]
        public bool IsRowBreak;

        public ToolbarButton(string macroID, string name, Toolbar par)
            : base(par, macroID)
        {
            // A null name falls back to the macro's name, which needs macroID to be in the UID
            // table; otherwise the cast or the lookup fails.
            if (name == null)
            {
                // If this happens at runtime it's because the ToolbarButton has a MacroID that is not
                // in the identifier table.
                MenuMacro mm = (MenuMacro)GetCUI().UIDTable[macroID];
                name = mm.macro.Name;
            }
            Name = name;
        }

        /// <summary>
        /// Does XLUID creation, XLUID table registration.
        /// </summary>
        public override void PostProcess(PostProcessable tb)
        {
            base.PostProcess((Toolbar)tb);

            // Separators have no name to fill in or register.
            if (!IsSeparator)
            {
                CustWrap cw = GetCUI();

                // m_name should never be null for uidd cui, but the fastLoad version may skip the
                // init because we also parse the old format (non-uidd) cui here, to migrate it.
                if (m_name == null)
                {
                    MenuMacro mm = cw.getMenuMacro(MacroID);
                    Name = mm.macro.Name;
                }

                // Registers the name with the UID table only after any fallback name has been
                // assigned.
                cw.UIDTable.PostProcessXlateString(m_name);
            }
        }

        public override string GetUIDPrefix()
        {
            return "TBB" + UserPrefix();
        }

        #region IPropertyProvider interface
        public string getUid()
        {
            return UID;
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObjects pbag = new PropertyBagWithObjects(resolver);

            // Separators show only a read-only IsSeparator flag; other buttons show Name plus the
            // shared reference properties.
            if (IsSeparator)
            {
                pbag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "IsSeparator", LocalResources.GetString("PROP_Name_Is_separator"), typeof(bool), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Is_separator"), IsSeparator, true, "", typeof(LocalizedBooleanConverter)));
            }
            else
            {
                pbag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "Name", LocalResources.GetString("PROP_Name_Name"), typeof(string), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_MenuItem_Name"), Name));

                addProperties(pbag, resolver, true, false);
            }

            return pbag;
        }

        public void UpdateViews(IUidResolver resolver)
        {
            resolver.makeDirty();
        }
        #endregion
    }
}
