// Stands in for the CAD host's runtime API (Autodesk.AutoCAD.Runtime): the command attribute, the
// extension-application contract and the host's exception.
using System;

namespace Autodesk.AutoCAD.Runtime
{
	/// <summary>Called by the host: Initialize when the plug-in is loaded, Terminate when the host ends.</summary>
	public interface IExtensionApplication
	{
		void Initialize();
		void Terminate();
	}

	[Flags]
	public enum CommandFlags { Modal = 0, NoBlockEditor = 0x4000000 }

	/// <summary>Marks a public method (static or instance) as the command typed by its global name.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed partial class CommandMethodAttribute : Attribute
	{
		public string GroupName { get; }
		public string GlobalName { get; }
		public CommandFlags Flags { get; }

		public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
		public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags) { GroupName = groupName; GlobalName = globalName; Flags = flags; }
		public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags) : this(groupName, globalName, flags) { }
	}

	public enum ErrorStatus { OK = 0, FilerError = 3, InvalidInput = 5, KeyNotFound = 48, NullObjectId = 73, WasErased = 84, DuplicateKey = 54, NotApplicable = 6 }

	public partial class Exception : System.Exception
	{
		public ErrorStatus ErrorStatus { get; }
		public Exception(ErrorStatus status) : base(status.ToString()) { ErrorStatus = status; }
	}
}
