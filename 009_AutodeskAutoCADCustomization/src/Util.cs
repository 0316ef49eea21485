/*
 * Helpers shared by the customization classes: localized property-category names, reordering of
 * items in an ArrayList, case-insensitive string matching and small conversions between string
 * arrays and StringCollections. The members are independent static methods plus one comparer
 * class, so they can be called in any order and none of them keeps state.
 */
using System;

namespace Autodesk.AutoCAD.Customization
{
	internal class Util {
		/// <summary>
		/// The leading tabs make General, Appearance and Macro sort ahead of the untabbed
		/// categories, and in that order, wherever category names are sorted as strings.
		/// </summary>
		internal static string PROP_CAT_General { get { return "\t\t\t" + LocalResources.GetString("PROP_CAT_General"); } }
		internal static string PROP_CAT_Appearance { get { return "\t\t" + LocalResources.GetString("PROP_CAT_Appearance"); } }
		internal static string PROP_CAT_Macro { get { return "\t" + LocalResources.GetString("PROP_CAT_Macro"); } }
		internal static string PROP_CAT_Advanced { get { return LocalResources.GetString("PROP_CAT_Advanced"); } }
		internal static string PROP_CAT_Access { get { return LocalResources.GetString("PROP_CAT_Access"); } }
		internal static string PROP_CAT_Size { get { return LocalResources.GetString("PROP_CAT_Size"); } }
		internal static string PROP_CAT_Display { get { return LocalResources.GetString("PROP_CAT_Display"); } }
		internal static string PROP_CAT_DefaultGroup { get { return LocalResources.GetString("PROP_CAT_DefaultGroup"); } }
		internal static string PROP_CAT_Shortcut { get { return LocalResources.GetString("PROP_CAT_Shortcut"); } }
		internal static string PROP_CAT_Slide { get { return LocalResources.GetString("PROP_CAT_Slide"); } }

		/// <summary>
		/// Moves movedItems so that they sit just before insertBefore, or at the end when
		/// insertBefore is null; the call does nothing when insertBefore is given but is not in al.
		/// </summary>
		internal static void moveItems(System.Collections.ArrayList al, object insertBefore, System.Collections.ArrayList movedItems) {
			if (insertBefore != null && al.IndexOf(insertBefore) < 0)
				return;
			// Removal comes before the index lookup because removing items that stood ahead of
			// insertBefore shifts it: with [A,B,C,D], D moved before B gives [A,B,C], index 1,
			// then [A,D,B,C].
			foreach (Object o in movedItems)
				al.Remove(o);
			int index = insertBefore == null ? al.Count : al.IndexOf(insertBefore);
			al.InsertRange(index, movedItems);
		}

		/// <summary>Keys (strings) equal whatever their case.</summary>
		internal class CaseInsensitiveComparer : System.Collections.IEqualityComparer {
			public new bool Equals(object a, object b) {
				return StringComparer.OrdinalIgnoreCase.Equals(a, b);
			}

			public int GetHashCode(object o) {
				return StringComparer.OrdinalIgnoreCase.GetHashCode(o);
			}
		}

		/// <summary>The text on one line: each line break (\r\n, \n or \r) a space.</summary>
		internal static string ReplaceNewLineWithSpace(string s) {
			// "\r\n" is replaced first so that a Windows line break becomes one space rather than
			// two.
			return s == null ? null : s.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
		}

		internal static bool IsEqualNoCase(string a, string b) {
			// Two nulls compare equal, and a null never equals a non-null string.
			return string.Compare(a, b, StringComparison.OrdinalIgnoreCase) == 0;
		}

		internal static bool IsEmpty(string s) {
			return s == null || s == string.Empty;
		}
		internal static int CaseInsensitiveIndexOf(System.Collections.IList list, string o) {
			int count = list.Count;
			for (int i = 0; i < count; i++) {
				// String.Compare with true ignores case under the current culture, and every item
				// is cast to string, so the list must hold only strings.
				if (String.Compare((string)list[i], o, true) == 0) {
					return i;
				}
			}
			return -1;
		}
	}

	internal class StringArrayUtils
	{
		/// <summary>
		/// Compares under the invariant culture; a null array contains nothing.
		/// </summary>
		public static bool Contains(string[] a, string b, bool ignoreCase)
		{
			if (a == null)
				return false;
			for (int x=0; x<a.Length; x++)
			{
				if (String.Compare(a[x], b, ignoreCase, System.Globalization.CultureInfo.InvariantCulture) == 0 )
					return true;
			}
			return false;
		}
		/// <summary>
		/// Null and empty arrays count as equal; otherwise the lengths must match and each element
		/// of a must occur somewhere in b, so order does not matter.
		/// </summary>
		public static bool Equals(string[] a, string[] b, bool ignoreCase)
		{
            if (a == null && b == null)
            {
                return true;
            }
			if (a == null && b != null)        
            {
				if (b.Length == 0)
					return true;
				else
					return false;
            }
			if (b == null && a != null)
            {
				if (a.Length == 0)
					return true;
				else
					return false;		
			}
			if (a.Length != b.Length)
				return false;
			for (int x=0; x<a.Length; x++)
			{
				if (!(Contains(b, a[x], ignoreCase)))
					return false;
			}
			return true;
		}
		public static string[] FromCollection(System.Collections.Specialized.StringCollection col)
		{
			string[] arr = new string[col.Count];
			col.CopyTo(arr, 0);
			return arr;
		}
		public static System.Collections.Specialized.StringCollection ToCollection(string[] arr)
		{
			System.Collections.Specialized.StringCollection col = new System.Collections.Specialized.StringCollection();
			// arr must not be null.
			for (int i = 0; i < arr.Length; i++)
				col.Add(arr[i]);
			return col;
		}
		/// <summary>
		/// Returns a new array one element longer, with b last, and leaves a unchanged: a null a
		/// gives [b], and ["x"] gives ["x", b].
		/// </summary>
		public static string[] Add(string[] a, string b)
		{
			int len = 1;
			if (a != null)
				len = a.Length + 1;
			string[] newArr = new string[len];
			if (a != null)
				Array.Copy(a, 0, newArr, 0, len - 1);
			newArr[len - 1] = b;
			return newArr;
		}
	}

}
