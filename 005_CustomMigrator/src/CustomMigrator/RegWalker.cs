/*
 * Copies a registry subtree from one key to another within the same hive, asking a caller-supplied
 * callback about each value and subkey. Walk opens the source, optionally clears the destination,
 * and starts the recursive MigrateNode, which writes a node's values before descending into its
 * subkeys. The source key and its name length are kept in fields during Walk and read throughout
 * the recursion to turn full key names into relative paths, so Walk calls on one instance must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace CustomMigrator
{
    public class RegWalker
    {
        //=======================================================================
        //=======================================================================
        public enum RegTree
        {
            /// <summary>
            /// Walk treats any value other than HKLM as CurrentUser.
            /// </summary>
            HKLM = 0,
            HKCU = 1,
        }

        /// <summary>
        /// Validator answers: Migrate writes the item and keeps asking inside a subkey, Copy writes
        /// it and copies a subkey's whole subtree without further calls, and Ignore skips a value,
        /// or a subkey with everything below it.
        /// </summary>
        public enum RegEntryAction
        {
            Migrate = 0,
            Copy = 1,
            Ignore = 2,
        }

        /// <summary>
        /// DestRootKey receives the root given to the constructor, not the destination node passed
        /// to Walk, and Caller is passed through unchanged.
        /// </summary>
        public delegate RegEntryAction ValidateRegEntry(RegEntry oRegEntry, string DestRootKey, object Caller);

        //=======================================================================
        //=======================================================================
        private RegistryKey m_oSourceNode;
        /// <summary>
        /// Length of the source key's full name including the hive prefix; adding one also skips
        /// the separating backslash when building relative paths.
        /// </summary>
        private int m_nSourceNameLen;
        private string m_SrcRootNode;
        private string m_DestRootNode;

        //=======================================================================
        //=======================================================================
        public RegWalker(string SrcRootNode, string DestRootNode)
        {
            m_SrcRootNode = SrcRootNode;
            m_DestRootNode = DestRootNode;
        }

        //=======================================================================
        //=======================================================================
        public bool Walk(RegTree eRegTree, string sSrcRelease, string sSourceNode, string sDestNode, ValidateRegEntry oRegEntryValidator, bool bDeleteDestNode, bool bDeletSubKeyFirst, object Caller)
        {
            RegistryKey oRegistryKey;

            if (eRegTree == RegTree.HKLM)
            {
                oRegistryKey = Registry.LocalMachine;
            }
            else
            {
                oRegistryKey = Registry.CurrentUser;
            }
            // Opened read-only, since OpenSubKey is called without the writable flag.
            m_oSourceNode = oRegistryKey.OpenSubKey(sSourceNode);

            if (m_oSourceNode == null)
            {
                // A missing source returns false before the destination is touched.
                return false;
            }
            m_nSourceNameLen = m_oSourceNode.Name.Length;

            // Existence is checked first because DeleteSubKeyTree throws when the key is absent.
            if (bDeleteDestNode && (oRegistryKey.OpenSubKey(sDestNode) != null))
            {
                oRegistryKey.DeleteSubKeyTree(sDestNode);
            }
            // CreateSubKey opens the key if it already exists, so without bDeleteDestNode values
            // are merged into whatever is there.
            RegistryKey oDestNode = oRegistryKey.CreateSubKey(sDestNode);
            MigrateNode(m_oSourceNode, sSrcRelease, oDestNode, oRegEntryValidator, Caller, true, bDeletSubKeyFirst);
            // True means only that the source existed, even if the validator ignored every item.
            return true;
        }

        //=======================================================================
        //=======================================================================
        private void MigrateNode(RegistryKey oSrcNode, string sSrcRelease, RegistryKey oDestParentNode, ValidateRegEntry oRegEntryValidator, object Caller, bool bMigrate, bool bDeleteSubKeyFirst)
        {
            {
                //-----------------------------------------------------------
                // process values
                //-----------------------------------------------------------
                string[] aValueNames = oSrcNode.GetValueNames();
                foreach (string sValueName in aValueNames)
                {
                    string sKey = oSrcNode.Name + "\\" + sValueName;
                    // Example: source name HKEY_CURRENT_USER\S\R1 has length 22, and value Color
                    // under subkey Opt gives HKEY_CURRENT_USER\S\R1\Opt\Color; removing 23
                    // characters leaves Opt\Color.
                    sKey = sKey.Remove(0, m_nSourceNameLen + 1);
                    RegEntry oRegEntry = new RegEntry(sSrcRelease, sKey, oSrcNode.GetValue(sValueName));
                    RegEntryAction eAction;
                    if (bMigrate)
                    {
                        eAction = oRegEntryValidator(oRegEntry, m_DestRootNode, Caller);
                    }
                    else
                    {
                        // Under a key the validator answered Copy, no value is passed to the
                        // validator; each is written as it is.
                        eAction = RegEntryAction.Copy;
                    }
                    // Migrate and Copy write a value the same way and differ only for subkeys.
                    if (eAction != RegEntryAction.Ignore)
                    {
                        // Unknown kinds match no case and are not written; for the rest, SetValue
                        // picks the registry kind from the .NET type (string, DWORD or binary).
                        switch (oRegEntry.eValType)
                        {
                            case RegEntry.ValType.String:
                                oDestParentNode.SetValue(sValueName, oRegEntry.sStringVal);
                                break;
                            case RegEntry.ValType.DWord:
                                oDestParentNode.SetValue(sValueName, oRegEntry.nDWordVal);
                                break;
                            case RegEntry.ValType.Binary:
                                oDestParentNode.SetValue(sValueName, oRegEntry.aArrayVal);
                                break;
                        }
                    }
                }
            }

            {
                //-----------------------------------------------------------
                // process sub keys
                //-----------------------------------------------------------
                string[] aSubKeyNames = oSrcNode.GetSubKeyNames();
                for (int i = 0; i < oSrcNode.SubKeyCount; i++)
                {
                    string sKey = oSrcNode.Name + "\\" + aSubKeyNames[i];
                    sKey = sKey.Remove(0, m_nSourceNameLen + 1);
                    RegEntryAction eAction = RegEntryAction.Migrate;
                    RegEntry oRegEntry = new RegEntry(sKey);
                    if (bMigrate)
                    {
                        eAction = oRegEntryValidator(oRegEntry, m_DestRootNode, Caller);
                    }
                    if (eAction != RegEntryAction.Ignore)
                    {
                        // Only subkeys that are not ignored are cleared, and the whole destination
                        // subtree goes, so stale values and keys below it do not survive.
                        if (bDeleteSubKeyFirst && (oDestParentNode.OpenSubKey(aSubKeyNames[i]) != null))
                        {
                            oDestParentNode.DeleteSubKeyTree(aSubKeyNames[i]);
                        }
                        RegistryKey oDestNode = oDestParentNode.CreateSubKey(aSubKeyNames[i]);
                        // Only a Migrate answer keeps the validator in the loop below this subkey;
                        // Copy passes false, so every descendant is written unchecked.
                        MigrateNode(oSrcNode.OpenSubKey(aSubKeyNames[i]), sSrcRelease, oDestNode, oRegEntryValidator, Caller, (eAction == RegEntryAction.Migrate), bDeleteSubKeyFirst);
                    }
                }
            }
        }
    }
}
