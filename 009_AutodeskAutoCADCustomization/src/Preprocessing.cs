/*
 * Adds lookup, ordering, removal and reordering helpers to the workspace roots and registry
 * discovery for extension windows. PopulateFromRegistry walks the DockingTools subkeys under the
 * host's product root in HKEY_LOCAL_MACHINE, treating each subkey name as a ClassName, and relies
 * on IndexOf to add only classes not already listed. Toolbars and pop entries are found by pUID
 * alone or by pUID plus a case-insensitive MenuGroup. None of these helpers refresh views.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Autodesk.AutoCAD;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public partial class WSESW 
	{
	public string getUid()
	{
		return UID;
	}

    /// <summary>
    /// Update the Views - cause the view to refresh
    /// </summary>
    public void UpdateViews(IUidResolver resolver)
    {
        resolver.makeDirty();
    }

    /// <summary>
    /// Orders two WSESW by ClassName with culture-sensitive CompareTo; non-WSESW arguments throw
    /// InvalidCastException and a null ClassName on the first throws NullReferenceException.
    /// </summary>
    public int Compare(object obj1, object obj2)
    {
        WSESW esw1 = (WSESW)obj1;
        WSESW esw2 = (WSESW)obj2;
        return esw1.ClassName.CompareTo(esw2.ClassName);
    }
	}

	public partial class WSESWRoot
	{
    /// <summary>
    /// Discovers extension windows from the registry.
    ///
    /// Note that this routine only updates the model. It does not
    /// update the view(s).
    /// </summary>
    public void PopulateFromRegistry()
    {
        // With no current host there is no registry root to read, so the list is left as it is.
        HostApplicationServices host = HostApplicationServices.Current;
        if (host == null)
            return;

        using (Microsoft.Win32.RegistryKey dockingTools =
               Microsoft.Win32.Registry.LocalMachine.OpenSubKey(host.RegistryProductRootKey + "\\DockingTools"))
        {
            if (dockingTools == null)
                return;

            foreach (String subKey in dockingTools.GetSubKeyNames())
            {
                using (Microsoft.Win32.RegistryKey k = dockingTools.OpenSubKey(subKey))
                {
                    // Skipping class names already present means repeated calls never add
                    // duplicates and never overwrite edited entries.
                    if (IndexOf(subKey) == -1)
                    {
                        // The Name and Command values are cast to string: a missing value gives
                        // null, and a value of another registry type throws InvalidCastException.
                        WSESWs.Add(new WSESW(
                            this,
                            subKey,
                            (string) k.GetValue("Name"),
                            (string) k.GetValue("Command")));
                        
                        // The CUI is marked dirty once per added entry, so a run that adds nothing
                        // leaves it clean.
                        if(this.GetCUI() != null)
                            this.GetCUI().makeDirty();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search returning the first index whose ClassName compares equal, case-sensitively, or
    /// -1; every item is cast to WSESW.
    /// </summary>
    public int IndexOf(string className)
    {
        int count = WSESWs.Count;
        for (int i = 0; i < count; i++)
        {
            if (string.Compare(className, ((WSESW)WSESWs[i]).ClassName) == 0)
                return i;
        }
        return -1;
    }
	}

	public partial class WSToolbarRoot
	{
		 /// <summary>
		 /// Util.moveItems reorders WSToolbars, and the same list instance is returned.
		 /// </summary>
		 public System.Collections.ArrayList moveItems(object insertBefore, System.Collections.ArrayList movedItems)
		{
            Util.moveItems(WSToolbars, insertBefore, movedItems);
			return WSToolbars;
		}
		
		/// <summary>
		/// Returns true only when item is a WSToolbar present in the list; ArrayList.Remove then
		/// drops its first equal occurrence.
		/// </summary>
		public bool deleteElement(object item)
		{
			bool itemDeleted = false;
			if( item is WSToolbar)
			{
				if(WSToolbars.Contains(item))
				{
					WSToolbars.Remove(item);
					itemDeleted = true;
				}
			}

			return itemDeleted;
		}

        /// <summary>
        /// MenuGroup compares case-insensitively and pUID case-sensitively, so menu group "ACAD"
        /// matches "acad" but pUID "TB1" does not match "tb1"; items that are not WSToolbar are
        /// skipped and null means no match.
        /// </summary>
        public WSToolbar FindWSTB(string puid, string MenuGroup)
        {
            foreach (Object obj in WSToolbars)
            {
                if (obj is WSToolbar)
                {
                    WSToolbar wstb = (WSToolbar)obj;
                    if (string.Compare(wstb.MenuGroup, MenuGroup, true) == 0
                        &&
                        string.Compare(wstb.pUID, puid) == 0)
                    {
                        return wstb;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches pUID only and casts every item, so unlike FindWSTB a foreign item in the list
        /// throws InvalidCastException.
        /// </summary>
        public int IndexOf(string pUID)
        {
            int count = WSToolbars.Count;
            for (int i = 0; i < count; i++)
            {
                if (string.Compare(pUID, ((WSToolbar)WSToolbars[i]).pUID) == 0)
                    return i;
            }
            return -1;
        }
	}
	
	public partial class WSPopRoot
	{
		public System.Collections.ArrayList moveItems(object insertBefore, System.Collections.ArrayList movedItems)
		{
            Util.moveItems(WSPops, insertBefore, movedItems);
			return WSPops;
		}
		
		public bool deleteElement(object item)
		{
			bool itemDeleted = false;
			if( item is WSPop)
			{
				if(WSPops.Contains(item))
				{
					WSPops.Remove(item);
					itemDeleted = true;
				}
			}

			return itemDeleted;
		}

        /// <summary>
        /// MenuGroup compares case-insensitively and pUID case-sensitively; items that are not
        /// WSPop are skipped, the first match is returned and null means none.
        /// </summary>
        public WSPop FindWSPop(string puid, string MenuGroup)
        {
            foreach (Object obj in WSPops)
            {
                if (obj is WSPop)
                {
                    WSPop wspop = (WSPop)obj;
                    if (string.Compare(wspop.MenuGroup, MenuGroup, true) == 0
                        &&
                        string.Compare(wspop.pUID, puid) == 0)
                    {
                        return wspop;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches pUID only, ignoring MenuGroup, and returns the first hit or -1.
        /// </summary>
        public int IndexOf(string pUID)
        {
            int count = WSPops.Count;
            for (int i = 0; i < count; i++)
            {
                if (string.Compare(pUID, ((WSPop)WSPops[i]).pUID) == 0)
                    return i;
            }
            return -1;
        }
	}
}
