/*
 * Keeps one static table, shared across the process, that maps key text to a shortcut name; reinit
 * rebuilds it from the active entries of a shortcuts list.
 */
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
	public class KeyToCommandMap
	{
        private static Hashtable m_map = new Hashtable();

        private static void Clear()
        {
            m_map.Clear();
        }
	    private static void addCommandForKey(string key, string command)
        {
            // Assigning through the indexer replaces an existing entry, so when two active entries
            // share the same keys, the later one wins.
            m_map[key] = command;
        }

        public static string getCommandForKey(string key)
        {
            if (!m_map.ContainsKey(key))
                return null;

		    return (string)m_map[key];
        }

        public static void reinit(ShortcutsList shortcutsList)
        {
            int count = 0;

            // Cleared first so that inactive or removed shortcuts don't remain in the table.
            Clear();
            foreach (ShortcutsEntry entry in shortcutsList)
            {
                if (entry.Active)
                {
                    addCommandForKey(entry.Keys, entry.ShortcutName);
                    count++;
                }
            }
        }
	}
}
