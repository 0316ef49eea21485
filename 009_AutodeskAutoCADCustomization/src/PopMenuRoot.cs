/*
 * Manages the collection of pull-down and context menus under the menu root. It inserts, moves and
 * deletes menus and looks them up by name or alias. It also hands out free "POPn" aliases,
 * choosing the range by menu kind. Deleting a menu also removes it from all workspaces. After
 * reading, PostProcess sets the collection owner again and links each menu to this root.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;

namespace Autodesk.AutoCAD.Customization
{
	[XmlType()]
	public class PopMenuRoot : PostProcessable, IAcCustContainer
	{
		[XmlElement("PopMenu", typeof(PopMenu))]
		public PopMenuCollection PopMenus;
		/// <summary>The name of the menu group the menus are of.</summary>
		[XmlIgnore]
		public string Name => Parent?.Parent?.Name;

		[XmlIgnore]
		public new MenuRoot Parent
		{
			get { return (MenuRoot)base.Parent; }
			set { base.Parent = value; }
		}
		[XmlIgnore]
		protected int nextPopNum = 1;
		[XmlIgnore]
		internal int nextContextNum = 500;

		// default contstructor for Xml Serialization
		public PopMenuRoot() : base(null) {}
		public PopMenuRoot(MenuRoot par) : base(par)
		{
			PopMenus = new PopMenuCollection();
			PopMenus.Owner = this;
		}
		public bool AddPopMenu(PopMenu pm)
		{
			return AddPopMenu(pm, null);
		}
		public bool AddPopMenu(PopMenu pm, object obj)
		{
			// The new menu goes before obj when obj is in the list; otherwise, and for a null obj,
			// it is appended. The method returns true in every case.
			int at = -1;
			if(obj != null)
			{
				at = PopMenus.IndexOf(obj);
			}
			if(obj!=null && at != -1)
				PopMenus.Insert(at, pm);
			else
				PopMenus.Add(pm);
			return true;
		}
		public ArrayList moveItems(object insertBefore, ArrayList movedItems)
		{
			Util.moveItems(PopMenus, insertBefore, movedItems);
			return PopMenus;
		}
		public bool deleteElement(object item)
		{
			if(item is PopMenu && PopMenus.Contains(item))
			{
				PopMenus.Remove(item);
				CustWrap wrap = GetCUI();
				// Workspace entries are cleared through the parent customization when there is
				// one, else through this one, with the current customization passed along.
				CustWrap tmpCui = wrap.ParentCUI != null ? wrap.ParentCUI : wrap;
				tmpCui.RemoveWSPopFromAllWorkspaces(item as PopMenu, wrap);
				return true;
			}
			return false;
		}
		public bool IsNameFree(string pmName)
		{
			if(PopMenus == null)
				return true;
            foreach(PopMenu pm in PopMenus)
            {
                // This name check ignores case, while getPopWithName below needs an exact match.
                if(string.Compare(pm.Name, pmName, true) == 0)
                    return false;
            }
			return true;
		}
		public PopMenu getPopWithName(string pmName)
		{
			if(PopMenus == null)
				return null;
			foreach(PopMenu pm in PopMenus)
			{
				if(pm.Name == pmName)
					return pm;
			}
			return null;
		}
		public PopMenu getPopWithAlias(string pmAlias)
		{
			if(pmAlias == null || PopMenus == null)
				return null;
			foreach(PopMenu pm in PopMenus)
			{
				foreach(string alias in pm.Aliases)
				{
					// Aliases match ignoring case with the invariant culture, so "pop3" finds a
					// menu aliased "POP3".
					if(string.Compare(alias, pmAlias, true, CultureInfo.InvariantCulture) == 0)
						return pm;
				}
			}
			return null;
		}
		public StringCollection getAllAliases()
		{
			StringCollection retVal = new StringCollection();
			foreach(PopMenu pm in PopMenus)
			{
				foreach(string alias in pm.Aliases)
				{
					// Duplicates are dropped by StringCollection.Contains, which compares
					// case-sensitively.
					if(!retVal.Contains(alias))
						retVal.Add(alias);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns the next valid alias for a new popmenu
		/// </summary>
		/// <param name="isContext">
		/// The flag is needed for defining the alias region.
		/// New context menu requires to be in "POP500" - "POP1000"
		/// to be recognized by AutoCAD.
		/// </param>
		/// <returns>Next valid alias on success, otherwise null</returns>
		public string nextAlias(bool isContext)
		{
			string retVal;
			// A context menu first tries POP0, then POP500 through POP999.
			if(isContext)
			{
				retVal = "POP0";
				if(getPopWithAlias(retVal) == null)
					return retVal;

				for(int i = 500; i < 1000; ++i)
				{
					retVal = "POP" + i;
					if(getPopWithAlias(retVal) == null)
						return retVal;
				}
			}
			else
			{
				// For example, if POP1 and POP2 are taken, the result is "POP3". If POP1 through
				// POP499 are all used, the method falls through and returns null.
				for(int i = 1; i < 500; ++i)
				{
					retVal = "POP" + i;
					if(getPopWithAlias(retVal) == null)
						return retVal;
				}
			}
			return null;
		}

		public override void PostProcess(PostProcessable mr)
		{
			base.PostProcess((MenuRoot)mr);
			if(PopMenus == null)
				PopMenus = new PopMenuCollection();
			// The owner is not written to the file, so it is set again even when the collection
			// came from the file.
			PopMenus.Owner = this;
			foreach(PopMenu pm in PopMenus)
			{
				pm.PostProcess(this);
			}
		}
	}
}
