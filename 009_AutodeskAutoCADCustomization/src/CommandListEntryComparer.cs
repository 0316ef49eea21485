/*
 * Orders CommandListEntry objects for CommandList.Sort by either CommandName or Source, comparing
 * character values ordinally and ignoring case, and gets descending order by swapping the two
 * operands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using System.Diagnostics.CodeAnalysis;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Non-generic comparer because CommandList sorts its object-typed inner ArrayList.
    /// </summary>
    internal class CommandListEntryComparer : IComparer
    {
        public enum ColumnName
        {
            Name,
            Source
        }

        /// <summary>
        /// Column and direction are fixed at construction and read on every Compare call.
        /// </summary>
        ColumnName m_column;
        bool m_ascending;

        public CommandListEntryComparer(ColumnName column, bool ascending)
        {
            m_column = column;
            m_ascending = ascending;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String)")]
        public int Compare(object x, object y)
        {
            // Passing anything other than a CommandListEntry makes the casts below throw
            // InvalidCastException; null strings sort before any non-null string.
            string s1, s2;
            if (m_column == ColumnName.Name)
            {
                s1 = ((CommandListEntry)x).CommandName;
                s2 = ((CommandListEntry)y).CommandName;
            }
            else
            {
                s1 = ((CommandListEntry)x).Source;
                s2 = ((CommandListEntry)y).Source;
            }

            if (!m_ascending)
            {
                // Swapping the arguments reverses the order, so "b" now comes before "a".
                return String.Compare(s2, s1, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                return String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
