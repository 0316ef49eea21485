/*
 * Holds one registry item read during a migration walk. It is either a subkey, known only by its
 * relative path, or a value, with its kind and its data in one of three typed fields. RegWalker
 * builds these, passes them to its validator callback, and writes the value back from the field
 * that matches eValType.
 */
using System;

namespace CustomMigrator
{
    public class RegEntry
    {
        //-----------------------------------------------------------
        // enums
        //-----------------------------------------------------------
        public enum Type
        {
            SubNode = 0,
            Value = 1
        }

        public enum ValType
        {
            Unknown = 0,
            String = 1,
            DWord = 2,
            Binary = 3
        }

        //-----------------------------------------------------------
        // variables
        //-----------------------------------------------------------
        public string sSrcRelease;
        /// <summary>
        /// Path relative to the walked source root, such as Opt\Color for value Color under subkey
        /// Opt.
        /// </summary>
        public string sKey;

        public Type eType;
        public ValType eValType;

        public string sStringVal;
        public int nDWordVal;
        public byte[] aArrayVal;

        //===========================================================
        //===========================================================
        public RegEntry(string sRelease, string sValueName, object oValue)
        {
            sSrcRelease = sRelease;
            sKey = sValueName;
            eType = Type.Value;
            // Types match exactly, so anything else (such as the long or string[] read for QWORD
            // and multi-string values) leaves eValType Unknown with no data set. A null oValue
            // throws here.
            if (oValue.GetType() == typeof(int))
            {
                eValType = ValType.DWord;
                nDWordVal = (int)oValue;
                return;
            }   
            if (oValue.GetType() == typeof(string))
            {
                eValType = ValType.String;
                sStringVal = (string)oValue;
                return;
            }
            if (oValue.GetType() == typeof(byte[]))
            {
                eValType = ValType.Binary;
                aArrayVal = (byte[])oValue;
            }
        }

        //===========================================================
        //===========================================================
        public RegEntry(string sSubNodeName)
        {
            // A subkey entry carries no release or value data, and eValType stays Unknown.
            sKey = sSubNodeName;
            eType = Type.SubNode;
        }
    }
}
