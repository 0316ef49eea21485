using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>The part's commands as the host registers them.</summary>
	public class DataExtractionCommands
	{
		/// <summary>Opens the data-extraction wizard.</summary>
		[CommandMethod("EATTEXT")]
		public static void ExtractWithWizard()
		{
			new WizardManager().Run();
		}

		/// <summary>The same extraction from command-line prompts.</summary>
		[CommandMethod("-EATTEXT")]
		public static void ExtractFromCommandLine()
		{
			new DXCommandLineInterface().DoUiAndExtract();
		}
	}
}
