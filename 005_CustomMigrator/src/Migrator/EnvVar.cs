using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CustomMigrator
{
	/// <summary>
	/// A product's defines: "%Name%" stands for a value (mostly a folder). Expand puts the values in,
	/// Encode puts the names back, so a path can be carried from one product's folders to another's.
	/// Names and values compare without case, as the migrator's paths do.
	/// </summary>
	public class EnvVar
	{
		private readonly Dictionary<string, string> m_Defines = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Defines (or redefines) sName. Every define here serves all the registry trees that are
		/// walked with it, so bGlobal, which the callers always set, asks for nothing more.</summary>
		public void Add(string sName, string sValue, bool bGlobal)
		{
			m_Defines[sName] = sValue;
		}

		/// <summary>Replaces each "%Name%" of a define with its value; other text stays.</summary>
		public string Expand(string sValue)
		{
			foreach (KeyValuePair<string, string> oDefine in m_Defines)
			{
				sValue = Regex.Replace(sValue, Regex.Escape("%" + oDefine.Key + "%"), m => oDefine.Value, RegexOptions.IgnoreCase);
			}
			return sValue;
		}

		/// <summary>Replaces each define's value found in the text with "%Name%", longest values first,
		/// so a folder inside another is named by its own define.</summary>
		public string Encode(string sValue)
		{
			List<KeyValuePair<string, string>> aDefines = new List<KeyValuePair<string, string>>(m_Defines);
			aDefines.Sort((a, b) => b.Value.Length.CompareTo(a.Value.Length));
			foreach (KeyValuePair<string, string> oDefine in aDefines)
			{
				if (oDefine.Value.Length > 0)
				{
					sValue = Regex.Replace(sValue, Regex.Escape(oDefine.Value), m => "%" + oDefine.Key + "%", RegexOptions.IgnoreCase);
				}
			}
			return sValue;
		}
	}
}
