/*
 * Reads and writes single settings values, either in an INI text file or in an XML file, through
 * one interface. Both readers return null when the file or entry is absent. Both writers reread
 * the whole file, change one entry, and rewrite the file at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Quatania.SettingsIO
{
	/// <summary>
	/// A settings file of the product: values by section and key. GetValue gives null when
	/// the file, the section or the key is missing; SetValue writes the file at once.
	/// </summary>
	public interface ISettingsIO
	{
		object GetValue(string section, string key);
		void SetValue(string section, string key, object value);
	}

	/// <summary>An INI file: "[SECTION]" lines followed by "KEY=value" lines.</summary>
	public class Ini : ISettingsIO
	{
		private readonly string _path;

		public Ini(string path)
		{
			_path = path;
		}

		public object GetValue(string section, string key)
		{
			if (!File.Exists(_path))
				return null;
			string sezione = null;
			foreach (string riga in File.ReadAllLines(_path))
			{
				string r = riga.Trim();
				if (r.StartsWith("[") && r.EndsWith("]"))
					sezione = r.Substring(1, r.Length - 2).Trim();
				else if (string.Equals(sezione, section, StringComparison.OrdinalIgnoreCase) && r.IndexOf('=') > 0
					&& string.Equals(r.Substring(0, r.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return r.Substring(r.IndexOf('=') + 1).Trim();
			}
			return null;
		}

		public void SetValue(string section, string key, object value)
		{
			List<string> righe = File.Exists(_path) ? new List<string>(File.ReadAllLines(_path)) : new List<string>();
			string sezione = null;
			int fineSezione = -1;
			for (int i = 0; i < righe.Count; i++)
			{
				string r = righe[i].Trim();
				if (r.StartsWith("[") && r.EndsWith("]"))
					sezione = r.Substring(1, r.Length - 2).Trim();
				else if (string.Equals(sezione, section, StringComparison.OrdinalIgnoreCase) && r.IndexOf('=') > 0
					&& string.Equals(r.Substring(0, r.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					// The whole line is rebuilt, so the caller's casing of key replaces the
					// file's. Concatenating a null value writes "KEY=".
					righe[i] = key + "=" + value;
					File.WriteAllLines(_path, righe);
					return;
				}
				// After the loop, fineSezione points just past the last non-blank line of the
				// section. With "[A]", "x=1", "", "[B]" it is 2, so a new key lands before the
				// blank line.
				if (string.Equals(sezione, section, StringComparison.OrdinalIgnoreCase) && r.Length > 0)
					fineSezione = i + 1;
			}
			// When the section is absent, its header is appended at the end of the file and the
			// key goes directly below it.
			if (fineSezione < 0)
			{
				righe.Add("[" + section + "]");
				fineSezione = righe.Count;
			}
			righe.Insert(fineSezione, key + "=" + value);
			File.WriteAllLines(_path, righe);
		}
	}

	/// <summary>An XML file: &lt;settings&gt;&lt;SECTION&gt;&lt;KEY&gt;value&lt;/KEY&gt;&lt;/SECTION&gt;&lt;/settings&gt;.</summary>
	public class Xml : ISettingsIO
	{
		private readonly string _path;

		public Xml(string path)
		{
			_path = path;
		}

		public object GetValue(string section, string key)
		{
			if (!File.Exists(_path))
				return null;
			XmlDocument doc = new XmlDocument();
			doc.Load(_path);
			// section and key form a relative XPath under the root element, and the first match
			// wins.
			XmlNode nodo = doc.DocumentElement.SelectSingleNode(section + "/" + key);
			return nodo == null ? null : nodo.InnerText;
		}

		public void SetValue(string section, string key, object value)
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(_path))
				doc.Load(_path);
			else
				doc.AppendChild(doc.CreateElement("settings"));
			// A missing element is created; AppendChild returns the appended node, so the ?? chain
			// yields it.
			XmlNode sezione = doc.DocumentElement.SelectSingleNode(section)
				?? doc.DocumentElement.AppendChild(doc.CreateElement(section));
			XmlNode nodo = sezione.SelectSingleNode(key) ?? sezione.AppendChild(doc.CreateElement(key));
			// Convert.ToString turns a null value into an empty string.
			nodo.InnerText = Convert.ToString(value);
			doc.Save(_path);
		}
	}
}
