/*
 * Owns the ordered list of toolbars under one menu root and answers name and alias lookups over
 * them, each compared case-insensitively with the invariant culture. Deleting a toolbar here also
 * removes it from workspaces, through the parent customization wrapper or through this one when
 * there is no parent. PostProcess, called with the parent MenuRoot after deserialization, makes
 * sure the list exists and has this root as owner, then post-processes every toolbar with this
 * root as its parent.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// ToolbarRoot
    /// </summary>
    [XmlType]
    public class ToolbarRoot : PostProcessable, IAcCustContainer
    {
        [XmlElement("Toolbar", typeof(Toolbar))]
        public ToolbarCollection Toolbars;

        /// <summary>The name of the menu group the toolbars are of.</summary>
        [XmlIgnore]
        public string Name => Parent?.Parent?.Name;

        [XmlIgnore]
        public new MenuRoot Parent
        {
            get { return (MenuRoot)base.Parent; }
            set { base.Parent = value; }
        }

        /// <summary>
        /// Required for serialization.
        /// </summary>
        public ToolbarRoot()
            : base(null)
        {
        }

        public ToolbarRoot(MenuRoot par)
            : base(par)
        {
            // The parameterless constructor leaves Toolbars null; PostProcess creates it in that
            // case.
            Toolbars = new ToolbarCollection();
            Toolbars.Owner = this;
        }

        public bool AddToolbar(Toolbar pm, object obj)
        {
            // Inserts pm before obj when obj is in the list, and appends it when obj is null or
            // absent; the result is always true.
            int ix = -1;
            if (obj != null)
            {
                ix = Toolbars.IndexOf(obj);
            }

            if ((obj != null) && (ix != -1))
            {
                Toolbars.Insert(ix, pm);
            }
            else
            {
                Toolbars.Add(pm);
            }

            return true;
        }

        public ArrayList moveItems(object insertBefore, ArrayList movedItems)
        {
            // Unlike Toolbar.moveItems, no modified event or revision follows the reorder.
            Util.moveItems(Toolbars, insertBefore, movedItems);
            return Toolbars;
        }

        public bool deleteElement(object item)
        {
            // Only a Toolbar that is in this list is removed; anything else returns false and
            // changes nothing.
            if ((item is Toolbar) && Toolbars.Contains(item))
            {
                Toolbars.Remove(item);
                CustWrap cw = GetCUI();

                // Workspace cleanup goes through the parent wrapper when there is one, otherwise
                // through this wrapper, and this wrapper is passed along with the toolbar.
                CustWrap parent = cw.ParentCUI != null ? cw.ParentCUI : cw;
                // remove from workspaces within this cui
                parent.RemoveWSToolbarFromAllWorkspaces(item as Toolbar, cw);
                return true; 
            }
                
            return false;
        }

        /// <summary>
        /// A null name is never free, and a missing list makes every name free; "toolbar1" is not
        /// free when a toolbar is named "Toolbar1". Toolbars without a name are skipped.
        /// </summary>
        public bool IsNameFree(String tbName)
        {
            if (tbName == null)
            {
                return false; // a silly question
            }

            if (Toolbars == null)
            {
                return true; // everything's free
            }

            foreach (Toolbar t in Toolbars)
            {
                if (t.Name != null)
                {
                    if (String.Compare(t.Name, tbName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public Toolbar FindToolbarWithName(String tbName)
        {
            if (tbName == null)
            {
                return null;
            }

            if (Toolbars == null)
            {
                return null;
            }

            foreach (Toolbar tb in Toolbars)
            {
                if (tb.Name != null)
                {
                    if (String.Compare(tb.Name, tbName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return tb;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Checks every alias of every toolbar in list order and returns the first toolbar with a
        /// matching alias.
        /// </summary>
        public Toolbar FindToolbarWithAlias(String tbAlias)
        {
            if (tbAlias == null)
            {
                return null;
            }

            if (Toolbars == null)
            {
                return null;
            }

            foreach (Toolbar tb in Toolbars)
            {
                foreach (String a in tb.Aliases)
                {
                    if (String.Compare(a, tbAlias, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return tb;
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// Item Recursion.
        /// </summary>
        public override void PostProcess(PostProcessable mr)
        {
            base.PostProcess((MenuRoot)mr);

            if (Toolbars == null)
                Toolbars = new ToolbarCollection();
            // The owner is set whether or not the list was just created here.
            Toolbars.Owner = this;

            foreach (Toolbar tb in Toolbars)
            {
                tb.PostProcess(this);
            }
        }
    }
}
