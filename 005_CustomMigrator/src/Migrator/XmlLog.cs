using System;
using System.ComponentModel;
using System.Xml.Linq;

namespace CustomMigrator
{
	/// <summary>
	/// The utility's XML log: a MigrationLog element holding Section elements (Name: the section's
	/// description key), each holding Entry elements (Operation and Category: their description keys;
	/// text: the message), in the order written.
	/// </summary>
	public class XmlLog : ILogXML
	{
		private readonly string m_FileName;
		private readonly XElement m_Root = new XElement("MigrationLog");
		private XElement m_Section;

		public XmlLog(string sFileName)
		{
			m_FileName = sFileName;
			m_Section = m_Root;
		}

		public void LogXMLStartSection(LogSection section)
		{
			XElement oSection = new XElement("Section", new XAttribute("Name", Key(section)));
			m_Section.Add(oSection);
			m_Section = oSection;
		}

		public void LogXMLEndSection()
		{
			m_Section = m_Section.Parent ?? m_Root;
		}

		public void LogXMLElement(LogOperation operation, LogCategory category, string message)
		{
			m_Section.Add(new XElement("Entry", new XAttribute("Operation", Key(operation)), new XAttribute("Category", Key(category)), message));
		}

		/// <summary>Writes the log to its file.</summary>
		public void Save()
		{
			m_Root.Save(m_FileName);
		}

		private static string Key(Enum value)
		{
			object[] aAttributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
			return ((DescriptionAttribute)aAttributes[0]).Description;
		}
	}
}
