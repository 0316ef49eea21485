using System;
using System.Xml.Serialization;
using System.Xml;

namespace Autodesk.AutoCAD.Customization
{
	[XmlType()]
	public class AccelKeyCombo
	{
		private AccelKeys m_accKeys;
		private string m_accelChar;
		private string m_virtualChar;

		[XmlAttribute]
		public AccelKeys accKeys
		{
			get { return this.m_accKeys; }
			set { this.m_accKeys = value; }
		}
		[XmlAttribute]
		public string AccelChar
		{
			get { return m_accelChar; }
			set { m_accelChar = value; }
		}
		[XmlAttribute]
		public string VirtualChar
		{
			get { return m_virtualChar; }
			set { m_virtualChar = value; }
		}
		[XmlAttribute]
		public bool bUseVirtual
		{
			// A combo counts as virtual whenever VirtualChar is non-null. AccelChar is then
			// ignored by ToString.
			get { return (null != m_virtualChar); }
		}

		public override bool Equals(object obj)
		{
			AccelKeyCombo akc = obj as AccelKeyCombo;
			if(akc == null)
			{
				return false;
			}
			return ((this.m_accelChar == akc.m_accelChar)
				&&  (this.m_accKeys   == akc.m_accKeys  )
				&&  (this.m_virtualChar == akc.m_virtualChar)
				);
		}

		public override int GetHashCode()
		{
			// This hash is reference-based, so two Equals-equal combos can hash differently. Don't
			// use combos as dictionary keys.
			return base.GetHashCode();
		}

		private static System.Enum convertLocalisedEnumDescription(System.Type enumType, string s)
		{
			// The keys dialog writes Ctrl, Alt, Shift; the descriptions put Shift before Alt, so
			// the modifiers are compared in any order.
			string[] wanted = s.Split('+');
			System.Array.Sort(wanted, System.StringComparer.Ordinal);
			foreach(System.Enum o in System.Enum.GetValues(enumType))
			{
				string[] parts = EnumDescConverter.GetEnumDescription(enumType, o).Split('+');
				System.Array.Sort(parts, System.StringComparer.Ordinal);
				if(string.Join("+", parts) == string.Join("+", wanted))
				{
					return o;
				}
			}
			// Returns null when no localized description matches. The call site then
			// falls back to NONE.
			return null;
		}
		/// <summary>For the reader of the customization file, which sets the keys from their attributes.</summary>
		public AccelKeyCombo()
		{
		}
		public AccelKeyCombo(AccelKeys accKeys, string accelChar, string virtualChar)
		{
			m_accKeys = accKeys;
			m_accelChar = accelChar;
			m_virtualChar = virtualChar;
		}
		public AccelKeyCombo(string keyString)
		{
			string keyStringSerialized = keyString;
			
			// split up the string at +-chars
			string[] tmp = keyStringSerialized.Split('+');
			int count = tmp.Length;
			// With no '+', the modifiers stay at the default enum value. For example,
			// "Ctrl+Shift+F1" joins "Ctrl+Shift" as the modifier description and keeps "F1" as the
			// key.
			if(1 < count)
			{
				// localized enums may consist of more than 1 keyword, e.g.
				//    Ctrl+Shift+F1
				// all parts but the last one are joined again
				// to the localized modifier name
				string localizedEnumName = tmp[0].Trim();
				int i;
				int iLast = count - 1;
				for(i = 1; i < iLast; i++)
				{
					localizedEnumName += "+" + tmp[i].Trim();
				}
				// have to convert from localized
				// name to single unlocalized Enum
				System.Enum parsedKeys
					= convertLocalisedEnumDescription(
						typeof(AccelKeys),
						localizedEnumName
					);
				m_accKeys = parsedKeys == null ? AccelKeys.NONE : (AccelKeys)parsedKeys;
			}
			string key = tmp[count - 1].Trim();
			// a key name longer than one character is a VirtualKey
			bool bUseV = 1 < key.Length;
			if(bUseV)
			{
				// ctrl+delete
				this.m_virtualChar = key;
			}
			else
			{
				m_accelChar = key;
			}
		}
		public AccelKeyCombo(string modKeys, string key, bool bUseV)
		{
			// Modifiers are parsed as one enum name with '+' removed and case ignored. For
			// example, "Ctrl+Shift" parses as "CtrlShift". Unknown names fall back to NONE.
			modKeys = modKeys == null ? null : modKeys.Replace("+", "");
			if(modKeys == null || modKeys.Length == 0)
				this.m_accKeys = AccelKeys.NONE;
			else
			{
				try
				{
					this.m_accKeys = (AccelKeys)Enum.Parse(typeof(AccelKeys), modKeys, true);
				}
				catch(ArgumentException)
				{
					this.m_accKeys = AccelKeys.NONE;
				}
			}

			// Virtual Keys are handled differently
			if(bUseV)
				this.m_virtualChar = key;
			else
				this.m_accelChar = key;
		}
		public AccelKeyCombo(AccelKeyCombo keyCombo)
		{
			if(keyCombo != null)
			{
				m_accelChar = keyCombo.AccelChar;
				m_virtualChar = keyCombo.VirtualChar;
				m_accKeys = keyCombo.accKeys;
			}
			else
			{
				// A null source gives an empty, non-virtual combo with no modifiers.
				m_accelChar = "";
				m_virtualChar = null;
				m_accKeys = AccelKeys.NONE;
			}
		}

		public override string ToString()
		{
			string mods = 
				accKeys == AccelKeys.NONE ?
					"" : 
					EnumDescConverter.GetEnumDescription(typeof(AccelKeys), accKeys);
			string key = bUseVirtual ? VirtualChar : AccelChar;
			// The '+' is added only when both a modifier text and a key are present, so a combo
			// with no modifiers renders as the key alone.
			string separator =
				((mods != null && 0 < mods.Length) && (key != null && 0 < key.Length)) ? "+" : "";
			return mods + separator + key;
		}
	}
}
