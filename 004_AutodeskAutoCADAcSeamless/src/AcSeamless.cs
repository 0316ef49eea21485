using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.AcSeamless
{
	/// <summary>
	/// The module as the host loads it: at Initialize it works out the installed updates and their highlights
	/// (Updates), at Terminate it stores the ribbon tabs visited.
	/// </summary>
	public class AcSeamless : IExtensionApplication
	{
		internal static AcSeamless SeamlessObj { get; private set; }

		internal Updates ProductUpdateInfo { get; private set; }

		public void Initialize()
		{
			SeamlessObj = this;
			ProductUpdateInfo = new Updates();
		}

		public void Terminate()
		{
			Updates.CommitSerialization();
		}
	}

	/// <summary>Writes to the host's text window, each line indented by its level (0 the outermost).</summary>
	internal static class Logger
	{
		public static void Log(int level, string message)
		{
			Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(new string(' ', 2 * level) + message + "\n");
		}

		/// <summary>Logs a failure and asserts, which the host reports; the caller goes on.</summary>
		public static void LogAndAssert(int level, string message)
		{
			Log(level, message);
			DebugUtil.Assert(false);
		}
	}
}
