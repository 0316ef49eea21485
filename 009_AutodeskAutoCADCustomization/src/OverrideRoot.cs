/*
 * Keeps the list of temporary overrides under the menu root. It adds overrides, moves them and
 * deletes them, and checks override names for uniqueness. Deleting an override also removes its
 * items' macros from their macro lists. Deleting a Shift override also removes one other Shift
 * override. PostProcess links each override to this root after the file is read.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace Autodesk.AutoCAD.Customization
{
	
	[XmlType()]
	public class OverrideRoot : PostProcessable, IAcCustContainer
	{
		[XmlElement("Override", typeof(Override))]
		public System.Collections.ArrayList Overrides;
		
		[XmlIgnore]
		public new MenuRoot Parent
		{
			get { return (MenuRoot)base.Parent; }
			set { base.Parent = value; }
		}

		// default contstructor for Xml Serialization
		public OverrideRoot() : base(null) {}
		public OverrideRoot(MenuRoot par) : base(par)
		{
			Overrides = new System.Collections.ArrayList();
		}
		
		internal void AddOverride(Override ov)
		{
			if(Overrides == null)
				Overrides = new System.Collections.ArrayList();
			// An override without a UID is attached to this root and its empty UID is replaced by
			// null. One that already has a UID is added as it is, keeping its parent.
			if(ov.UID == null || ov.UID.Length == 0)
			{
				if(ov.Parent != this)
					ov.Parent = this;
				ov.UID = null;
			}
			Overrides.Add(ov);
		}
		
		public System.Collections.ArrayList moveItems(
							object insertBefore,
							System.Collections.ArrayList movedItems)
		{
			Util.moveItems(Overrides, insertBefore, movedItems);
			return Overrides;
		}
		
		public bool deleteElement(object item)
        {
			if(item is Override && Overrides.Contains(item))
			{
				Overrides.Remove(item);
				Override theOverride = item as Override;
				// Each item's macro is looked up by UID and removed from the macro list it belongs
				// to; items whose macro is not found are skipped.
				foreach(OverrideItem oi in theOverride.OverrideItems)
				{
					MenuMacro mm = GetCUI().getMenuMacro(oi.MacroID);

					if(mm != null)
						mm.Parent.MenuMacros.Remove(mm);
				}

                // when deleting a Shiftkey, also delete the second one
                // (which is independent of the first one)
                if(theOverride.Key.isShiftKey())
                {
                    // The deleted override is already out of the list, so this finds another Shift
                    // override, left or right. The loop stops after the first removal because
                    // removing from the list during foreach would fail on the next step.
                    foreach(Override ov in Overrides)
                    {
                        if(ov.Key.isShiftKey())
                        {
                            Overrides.Remove(ov);
                            break;
                        }
                    }
                }

                return true;
			}
			return false;
		}

		public override void PostProcess(PostProcessable par)
		{
			base.PostProcess((MenuRoot)par);
			if(Overrides == null)
				Overrides = new System.Collections.ArrayList();
			foreach(Override ov in Overrides)
			{
				ov.PostProcess(this);
			}
		}

		/// <summary>
		/// Names are compared ignoring case with the invariant culture, and overrides without a
		/// name never block one. For example, "Snap" is taken if an override is named "SNAP".
		/// </summary>
		public bool IsNameFree(string name)
		{
			if(Overrides != null)
			{
				foreach(Override ov in Overrides)
				{
                    if(ov.Name != null)
                    {
					    if(0==string.Compare(ov.Name, name, true, CultureInfo.InvariantCulture))
						    return false;
                    }
				}
			}
			return true;
		}
	}
}
