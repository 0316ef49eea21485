using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// PopMenuRef
	/// </summary>
    [XmlType, XmlRoot(IsNullable = false)]
    public class PopMenuRef : AcCustElement, IPropertyProvider, PopMenuItemBase
	{
		/// <summary>
		/// UID of the pop menu this entry points to as a submenu.
		/// </summary>
		string	m_pUID;

        [XmlAttribute]
        public string pUID
		{
            get { return m_pUID; }
			set
			{
				if (m_pUID != value)
				{
					m_pUID = value;
					UpdateRevision();
				}
			}
		}

        /// <summary>The id of the menu shown as the submenu.</summary>
        [XmlIgnore]
        public string MenuReference => pUID;

        //
        // XML don't use
        //
        [XmlIgnore]
        public PopMenu Parent
        {
            get { return (PopMenu)base.Parent; }
            set { base.Parent = value; }
        }

        public PopMenuRef()
            : base(null)
        {
        }

        /// <summary>A submenu showing pm, placed at index of par's items (last when index is out of range).</summary>
        public PopMenuRef(PopMenu pm, PopMenu par, int index)
            : this(pm, par)
        {
            par.PopMenuItems.Place(this, index);
        }

        public PopMenuRef(PopMenu pm, PopMenu par)
            : base(par)
        {
            // Goes through the setter, so building the reference bumps its revision.
            pUID = pm.UID;
        }

        /// <summary>
        /// Doesn't do anything more than call base class for now.
        /// </summary>
        public override void PostProcess(PostProcessable pm)
        {
            base.PostProcess((PopMenu)pm);
        }

        public override string GetUIDPrefix()
        {
            return "PMR" + UserPrefix();
        }

        #region IPropertyProvider interface
        public string getUid()
        {
            return UID;
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            // Shows the target menu's submenu properties; an unresolved UID gives an empty bag.
            PopMenu pm = resolver.getPopMenu(pUID);
            if (pm != null)
            {
                return pm.GetPropertyBagForSubMenu(resolver);
            }

            return new PropertyBagWithObjects(resolver);
        }

        public void UpdateViews(IUidResolver resolver)
        {
            resolver.makeDirty();
        }
        #endregion
    }
}
