/*
 * Represents one entry of a pop menu: either a command item that refers to a menu macro and
 * carries a translatable name reference, or a separator, which is any item whose MacroID is null.
 * The placing constructors insert the new item into the parent's item collection themselves.
 * PostProcess rebuilds the name of items read without one from their macro, applying the old
 * mnemonic and diesel-string data that XmlSerializer stored through the write-only Old*
 * properties, and then post-processes the name reference.
 */
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// PopMenuItem.
	/// </summary>
    [XmlType]
    public class PopMenuItem : Reference, IPropertyProvider, PopMenuItemBase
	{
		XlateStringRef m_nameRef;

        //
        // (XML don't use)
        //
        private string  m_oldDieselString;
        private string m_oldMnemonic;
        /// <summary>
        /// -1 means no legacy mnemonic index was read; PostProcess puts it back to this value after
        /// using it.
        /// </summary>
        private int m_oldMnemonicIndex = -1;

        /* XML PROPERTIES */
        /// <summary>
        /// So XmlSerializer can serialize the name.
        /// </summary>
        public XlateStringRef SerializedNameRef
        {
            get { return m_nameRef; }
            set { m_nameRef = value; }
        }

        [XmlAttribute]
		public bool IsSeparator 
		{ 
			get { return MacroID == null; } 
		}
		
        [XmlAttribute]
        public bool hasDiesel
		{
			get
			{
				// Separators built by the (par) constructors have no name reference and report
				// false here.
				if (m_nameRef == null)
				{
					return false;
				}

				return m_nameRef.HasDiesel;
			}
		}

        [XmlAttribute]
        public string OldDieselString
		{
            set { m_oldDieselString = value; }
		}

        public string OldMnemonic
        {
            set { m_oldMnemonic = value; }
        }

        public int OldMnemonicIndex
        {
            set { m_oldMnemonicIndex = value; }
        }

        public string Name // Used by XML
        {
			get
			{
				// Requires m_nameRef, which only the macro constructor, XmlSerializer and
				// PostProcess set, so the Name of a separator must not be read.
				return m_nameRef.Text;
			}
			set
			{
				if (m_nameRef.Text != value)
				{
					m_nameRef.Text = value;
					UpdateRevision();
				}
			}
		}

        //
        // XML don't use
        //
        [XmlIgnore]
        public PopMenu Parent
        {
            get { return (PopMenu)base.Parent; }
            set { base.Parent = value; }
        }

        public PopMenuItem()
            : base(null)
        {
        }

        public PopMenuItem(PopMenu par)
            : base(par)
        {
        }

        /// <summary>A separator placed at index of par's items (last when index is out of range).</summary>
        public PopMenuItem(PopMenu par, int index)
            : this(par)
        {
            par.PopMenuItems.Place(this, index);
        }

        /// <summary>An item running menuMac, placed at index of par's items, else before insertBefore, else last.</summary>
        public PopMenuItem(MenuMacro menuMac, string name, PopMenuItemBase insertBefore, PopMenu par, int index)
            : this(menuMac, name, par)
        {
            // An in-range index wins; otherwise insertBefore's position is used. With 3 items,
            // index 7 and insertBefore at position 1, the item goes to position 1; with index 2 it
            // goes to 2 and insertBefore is ignored. If insertBefore is not in the list, IndexOf
            // yields -1, which Place receives as the index.
            if ((index < 0 || index >= par.PopMenuItems.Count) && insertBefore != null)
                index = par.PopMenuItems.IndexOf(insertBefore);
            par.PopMenuItems.Place(this, index);
        }

        public PopMenuItem(MenuMacro menuMac, string name, PopMenu par)
            : base(par, menuMac.UID)
        {
            // The base constructor takes the macro's UID as MacroID, so an item built here is a
            // command item whenever that UID is non-null.
            m_nameRef = new XlateStringRef(name, this);
        }

        [XmlIgnore]
        public string DisplayName => GetDisplayName();

        public string GetDisplayName()
        {
            // Separators display as a fixed "--" and never read m_nameRef.
            if (IsSeparator)
            {
                return "--";
            }

            return XlateStringRef.GetDisplayName(m_nameRef.Text);
        }

        /// <summary>
        /// XLUID creation, XLUID table registration.
        /// </summary>
        public override void PostProcess(PostProcessable pm)
        {
            base.PostProcess((PopMenu)pm);

			if (!IsSeparator)
			{
                // m_nameRef should never be null for uidd cui, but the fastLoad version may skip the
                // init because we also parse the old format (non-uidd) cui here, to migrate it.
                if (m_nameRef == null)
                {
                    // A legacy entry takes the macro's serialized name, fixed up with the old
                    // mnemonic index, mnemonic and diesel string, after which those three fields
                    // go back to their defaults.
                    CustWrap cw = GetCUI();
                    MenuMacro mm = cw.getMenuMacro(MacroID);
                    m_nameRef = new XlateStringRef(mm.macro.SerializedName, this);
                    m_nameRef.Text = XlateStringRef.FixupLegacyName(m_nameRef.Text, m_oldMnemonicIndex, m_oldMnemonic, m_oldDieselString);
                    m_oldDieselString = null;
                    m_oldMnemonicIndex = -1;
                    m_oldMnemonic = null;
                }
				// Runs for every non-separator, whether its name came from XML or was just rebuilt
				// above.
				m_nameRef.PostProcess(this);
			}
		}

        public override string GetUIDPrefix()
        {
            return "PMI" + UserPrefix();
        }

        #region IPropertyProvider interface
        public string getUid()
        {
            return UID;
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObjects pbag = new PropertyBagWithObjects(resolver);

            // A separator shows only its IsSeparator flag; a command item shows its Name and then
            // whatever the base addProperties adds.
            if (IsSeparator)
            {
                pbag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "IsSeparator", LocalResources.GetString("PROP_Name_Is_separator"), typeof(bool), Util.PROP_CAT_General,
                    LocalResources.GetString("PROP_Description_Is_separator"), IsSeparator, true, "", typeof(LocalizedBooleanConverter)));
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
