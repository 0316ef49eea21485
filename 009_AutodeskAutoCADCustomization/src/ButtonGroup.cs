/*
 * Holds one group of toolbar button entries in the customization tree: its ButtonRoot parent
 * creates it, and it owns an ordered list of ButtonItem references to menu macros plus a set of
 * alias names. Adding, removing or reordering entries records a revision, and so does changing the
 * aliases. After the file is read, PostProcess links the group to its root and each item to the
 * group. GetPropertyBag exposes the aliases to the property grid, editable unless the resolver is
 * read-only.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
	[XmlType()]
	public class ButtonGroup : AcCustElement, IAcCustContainer, IPropertyProvider
	{
		// stores the Aliases
		private string[] m_aliases;

		[XmlElement("ButtonItem", typeof(ButtonItem))]
		public ArrayList ButtonItems;
		[XmlElement("Alias", typeof(string))]
		public string[] Aliases
		{
			// A null alias array reads as an empty one, so callers such as the root's group lookup
			// can loop over it without a null check.
			get
			{
				if(m_aliases == null)
					return new string[0];
				else
					return m_aliases;
			}
			set
			{
				// Assigning aliases equal to the current ones leaves the revision untouched.
				if(!StringArrayUtils.Equals(m_aliases, value, true))
				{
					m_aliases = value;
					UpdateRevision();
				}
			}
		}
		[XmlIgnore]
		public new ButtonRoot Parent
		{
			get { return (ButtonRoot)base.Parent; }
			set { base.Parent = value; }
		}
		public ButtonGroup() : base(null) {}
		/// <summary>A group of the root's buttons under the aliases (which carry the root's prefix).</summary>
		public ButtonGroup(ButtonRoot par, System.Collections.Specialized.StringCollection aliasList, BUTTONPREFIX prefix)
			: this(par, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(aliasList))) {}

		public ButtonGroup(ButtonRoot par, string[] aliasList) : base(par)
		{
			m_aliases = aliasList;
			ButtonItems = new ArrayList();
		}
		/// <summary>
		/// The new item is created from the macro's UID with this group as parent.
		/// </summary>
		public ButtonItem AddButton(MenuMacro menuMac, int btnIndex)
		{
			if(menuMac == null)
				return null;
			if(ButtonItems == null)
				ButtonItems = new ArrayList();
			ButtonItem bi = new ButtonItem(menuMac, this);
			// An index past the end appends, and an index equal to Count also lands at the end
			// through Insert. For example, with 3 items an index of 5 appends and an index of 1
			// places the new button second.
			if (btnIndex > ButtonItems.Count)
				ButtonItems.Add(bi);
			else
				ButtonItems.Insert(btnIndex, bi);
			return bi;
		}
		public ButtonItem AddButton(MenuMacro menuMac)
		{
			if(menuMac == null)
				return null;
			if(ButtonItems == null)
				ButtonItems = new ArrayList();
			ButtonItem bi = new ButtonItem(menuMac, this);
			ButtonItems.Add(bi);
			return bi;
		}
		public bool deleteElement(object item)
		{
			// Only ButtonItem instances already in this group are removed; anything else returns
			// false without touching the revision.
			if(item is ButtonItem && ButtonItems.Contains(item))
			{
				ButtonItems.Remove(item);
				setRev();
				return true;
			}
			return false;
		}
		public ArrayList moveItems(object insertBefore, ArrayList movedItems)
		{
			Util.moveItems(ButtonItems, insertBefore, movedItems);
			setRev();
			return ButtonItems;
		}
		public override void PostProcess(PostProcessable mbr)
		{
			// The base is linked to the root first, then a list missing after reading is replaced
			// by an empty one, and each item is linked to this group.
			base.PostProcess((ButtonRoot)mbr);
			if(ButtonItems == null)
				ButtonItems = new ArrayList();
			foreach(ButtonItem it in ButtonItems)
			{
				it.PostProcess(this);
			}
		}

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObject bag = new PropertyBagWithObject(this, resolver);

			string grpName = LocalResources.GetString("NAME_ButtonGroup");
			// The editor's list of existing aliases is cleared before the grid opens this group's
			// aliases.
			AliasEditor.ExistingAliases = null;
			string aliasDescr = string.Format(LocalResources.GetString("PROP_Description_Aliases"), grpName);
			// In a read-only resolver the aliases are shown as a plain string rather than an
			// editable array.
			bag.Properties.Add(new PropertySpecWithMemberName("Aliases",
															LocalResources.GetString("PROP_Name_Aliases"),
															resolver.isReadOnly() ? typeof(string) : typeof(string[]),
															Util.PROP_CAT_Advanced,
															aliasDescr,
															Aliases,
															typeof(AliasEditor),
															typeof(AliasConverter)));
            return bag;
        }
        public void UpdateViews(IUidResolver resolver)
        {
            resolver.makeDirty();
        }
		public string getUid()
		{
			return UID;
		}
		public override string GetUIDPrefix()
		{
			return "BG" + UserPrefix();
		}
	}
}
