using System;
using System.Xml.Serialization;

namespace CustomMigrator
{
	// The instruction file, read by XmlSerializer:
	// <Migration FileVersion="..."><AppProfile VersionName="...">
	//   <EnvVar Name="..." Value="..."/>...
	//   <TransRule SrcRegKey="General\Name" SrcRelease="ALL|R16.2|" Action="MIGRATE|COPY|IGNORE" LogString="..."/>...
	// </AppProfile></Migration>

	[XmlRoot("Migration")]
	public class Migration
	{
		[XmlAttribute]
		public string FileVersion;
		[XmlElement("AppProfile")]
		public MigrationAppProfile[] AppProfile;
	}

	public class MigrationAppProfile
	{
		[XmlAttribute]
		public string VersionName;
		[XmlElement("EnvVar")]
		public MigrationAppProfileEnvVar[] EnvVar;
		[XmlElement("TransRule")]
		public MigrationAppProfileTransRule[] TransRule;
	}

	public class MigrationAppProfileEnvVar
	{
		[XmlAttribute]
		public string Name;
		[XmlAttribute]
		public string Value;
	}

	public class MigrationAppProfileTransRule
	{
		/// <summary>The value or key the rule is for: its last names, e.g. General\PrinterConfigDir.</summary>
		[XmlAttribute]
		public string SrcRegKey;
		/// <summary>The source release it applies to; ALL or empty for every one.</summary>
		[XmlAttribute]
		public string SrcRelease = "";
		[XmlAttribute]
		public MigrationAppProfileTransRuleAction Action;
		/// <summary>A string name, or the text itself, logged for a migrated value ({0} value, {1} VersionName).</summary>
		[XmlAttribute]
		public string LogString;
	}

	public enum MigrationAppProfileTransRuleAction
	{
		MIGRATE,
		COPY,
		IGNORE,
	}
}
