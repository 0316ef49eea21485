/*
 * Represents one entry of a button group: a reference to a menu macro by its UID, or a blank line
 * when no macro is set. It links to its parent during post-processing and gives the property grid
 * the macro's properties, except for blank lines.
 */
using System.Xml.Serialization;
using System.Xml;

namespace Autodesk.AutoCAD.Customization
{
	[XmlType()]
	public class ButtonItem : Reference, IPropertyProvider
	{
		[XmlAttribute]
		public bool BlankLine
		{
			// An entry without a macro UID counts as a blank line.
			get { return MacroID == null; }
		}
		[XmlIgnore]
		public new AcCustElement Parent
		{
			get { return (AcCustElement)base.Parent; }
			set { base.Parent = value; }
		}
		public ButtonItem() : base(null) {}
		public ButtonItem(AcCustElement par) : base(par) {}
		public ButtonItem(ButtonGroup par, MenuMacro menuMac) : this(menuMac, par) {}

		/// <summary>
		/// menuMac must not be null, because its UID is read here; the group's AddButton checks for
		/// null before calling.
		/// </summary>
		public ButtonItem(MenuMacro menuMac, AcCustElement par)
			: base(par, menuMac.UID) {}

		public override void PostProcess(PostProcessable obj)
		{
			base.PostProcess((AcCustElement)obj);
		}

		public override string GetUIDPrefix()
		{
			return "BI" + UserPrefix();
		}

        public string getUid()
        {
            return null;
        }

	    public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);
            // Blank lines have no macro, so their property bag stays empty.
            if(!this.BlankLine)
            {
                addProperties(bag, resolver, false, true);
            }
            return bag;
        }
        public void UpdateViews(IUidResolver resolver)
        {
            resolver.makeDirty();
        }
	}
}
