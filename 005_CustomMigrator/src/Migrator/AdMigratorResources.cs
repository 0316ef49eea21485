using System;
using System.Resources;

namespace CustomMigrator
{
	/// <summary>The utility's strings (AdMigratorResources.resx): log lines, messages, folder and shortcut names.</summary>
	public class AdMigratorResources
	{
		private static readonly ResourceManager m_Strings = new ResourceManager("CustomMigrator.AdMigratorResources", typeof(AdMigratorResources).Assembly);

		/// <summary>The string named sName; throws for a name it does not hold (ProfileMigrator then uses a
		/// rule's LogString as the text itself).</summary>
		public string GetString(string sName)
		{
			string sText = m_Strings.GetString(sName);
			if (sText == null)
			{
				throw new MissingManifestResourceException(sName);
			}
			return sText;
		}
	}
}
