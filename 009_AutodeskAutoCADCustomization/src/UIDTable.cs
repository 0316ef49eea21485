using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Table for fast searching of UI elements by UID
	/// </summary>
	public class UIDTable
	{
		/// <summary>Asked by tests for ids that are the same on every run: the ids issued here always are (prefix
		/// and the next number).</summary>
		public static bool GenerateNonRandomIDs { get; set; }

		/// <summary>
		/// Keys are UIDs, values the AcCustElement registered under them; IssueUID and
		/// PostProcessElement are the only shown paths that fill it from IDs.
		/// </summary>
		private Hashtable m_uidTable = new Hashtable(5000);	// UID to AcCustElement
		/// <summary>
		/// Holds, per prefix, the highest number seen so far, so GenerateNewID starts counting
		/// above it instead of scanning from 1.
		/// </summary>
		private Hashtable m_lastIDForPrefixTable = new Hashtable(50);	// for issuing new IDs
		private Hashtable m_stringIds = new Hashtable(2000);	// string ID to AcCustElement

		// indexer
		public AcCustElement this[string uid]
		{
			get
			{
				return (AcCustElement)m_uidTable[uid];
			}
			set
			{
				m_uidTable[uid] = value;
			}
		}
		public bool Contains(string uid)
		{
			return m_uidTable.Contains(uid);
		}
		public void Remove(string uid)
		{
			m_uidTable.Remove(uid);
		}
		/// <summary>Every element registered under its UID: all the elements of a file read or given ids.</summary>
		public ICollection Elements => m_uidTable.Values;
		/// <summary>
		/// Issue a new UID for an item - either register the 
		/// proposed UID (if it is not null) or issue a new one
		/// </summary>
		/// <param name="proposedUID"></param>
		/// <returns></returns>
		public string IssueUID( string proposedUID, string prefix, AcCustElement item )
		{
			AcCustElement element = null;
			// A null or empty proposal is never registered; it falls through to a freshly
			// generated ID.
			if( proposedUID != null && proposedUID.Length>0 )
				element = (AcCustElement)m_uidTable[ proposedUID ];

			// A proposed UID already owned by another element is not reused; a new one is
			// generated instead.
			if( element == null && proposedUID != null && proposedUID.Length>0 )
			{	// item with the given UID does not exist
				// we can use the proposed UID - check for a number
				int num = TryParseID(prefix, proposedUID);
				// Only IDs of the form prefix_number raise the counter, e.g. "ID_0042" with prefix
				// "ID" records 42.
				if(num >= 0)
					RecordLastID(prefix, num);
	
				// Hashtable.Add throws on a duplicate key, but the lookup above guarantees the key
				// is absent here.
				this.m_uidTable.Add( proposedUID, item );
				return proposedUID;
			}

			// Issue a new ID...
			return GenerateNewID(m_uidTable, prefix, item);
		}		// IssueUID

		int TryParseID(string prefix, string uid)
		{
			// check for a number
			if(uid != null && uid.StartsWith(prefix + "_"))
			{
				try
				{
					// Takes the text after the last underscore, so "ID_Foo_0012" yields 12, while
					// "ID_Foo" throws FormatException and gives -1.
					return Int32.Parse(uid.Substring(uid.LastIndexOf("_") + 1),
						CultureInfo.InvariantCulture);
				}
				catch(FormatException)
				{
				}
			}
			// -1 means no number; callers test for a value of zero or more.
			return -1;
		}		// TryParseID

		void RecordLastID(string prefix, int number)
		{
			object objLastID = m_lastIDForPrefixTable[prefix];
			if(objLastID == null)	// no record
				m_lastIDForPrefixTable.Add(prefix, number);
			else if((int)objLastID < number)	// arrange to keep only the greatest
				m_lastIDForPrefixTable[prefix] = number;
		}		// RecordLastID

		string GenerateNewID(Hashtable idTable, string prefix, object item)
		{
			object objLastID = m_lastIDForPrefixTable[prefix];
			int num = 0;
			if(objLastID != null)
				num = (int)objLastID;

			string sNewID;
			// Loops past numbers already taken, since a table entry may exist whose number was
			// never recorded.
			do
			{
				num++;
				// Numbers up to 9998 are padded to four digits ("ID_0007"); from 9999 on, eight
				// digits are used ("ID_00009999").
				if(num < 9999)	// based on initial check, most number never exceed 9999
					sNewID = string.Format(CultureInfo.InvariantCulture,
						"{0}_{1:D4}", prefix, num);
				else
					sNewID = string.Format(CultureInfo.InvariantCulture,
						"{0}_{1:D8}", prefix, num);
			}
			while(idTable[sNewID] != null);
			// Stores the number actually used so the next call starts above it.
			m_lastIDForPrefixTable[prefix] = num;
			idTable.Add(sNewID, item);
			return sNewID;
		}		// GenerateNewID

		void PostProcessID(Hashtable idTable, string id, string prefix,
			object item, bool allowDuplicates)
		{
			if(id == null)
				return;

			int number = TryParseID(prefix, id);
			if(number >= 0)	// record this ID
				RecordLastID(prefix, number);
			
			object idOwner = idTable[id];
			// Duplicates are tolerated for translation strings, so a repeated ID keeps its first
			// owner and the later one is not added.
			if(idOwner == item || allowDuplicates)
				return;

			// With duplicates disallowed, an ID already owned by another item keeps its first
			// owner; the later item is not registered.
			if(!idTable.ContainsKey(id))
				idTable.Add(id, item);
		}		// PostProcessID

		/// <summary>
		/// Update the lookup table after loading; also
		/// record any "seen" numbered UIDs for GenerateNewID()
		/// </summary>
		/// <param name="item"></param>
		public void PostProcessElement(AcCustElement item)
		{
			PostProcessID(m_uidTable, item.UID, item.GetUIDPrefix(), item, false);
		}		// PostProcessElement

		/// <summary>
		/// Update the table after loading; also
		/// record any "seen" numbered XLS IDs for IssueStringID()
		/// </summary>
		/// <param name="str"></param>
		public void PostProcessXlateString(XlateString str)
		{
			if(str == null)
				return;
			
			// Translation strings share one "XLS" prefix, so every recorded XLS number lifts the
			// counter used by IssueStringID.
			PostProcessID(m_stringIds, str.UID, "XLS", str, true);
		}		// PostProcessXlateString

		/// <summary>
		/// Issue a new String ID with the same prefix as specified by
		/// XlateString.
		/// </summary>
		/// <param name="xlateString"></param>
		/// <returns></returns>
		public string IssueStringID(object xlateString)
		{
			return GenerateNewID(m_stringIds, "XLS", xlateString);
		}		// IssueStringID
	}
}
