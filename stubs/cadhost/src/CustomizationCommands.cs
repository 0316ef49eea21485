// Stands in for the CAD host's own customization commands, which call the customization library's bridge (handed
// to the host by that library at its start, Application.CustomizationBridge) as the host calls it through its COM
// interface: CUILOAD (a partial file added to the main file), CUIUNLOAD (a partial file or group removed), MENU (a
// menu source or customization file made the main file), -WORKSPACE Rename/Delete; a system variable typed by name
// (MENUBAR, FILEDIA, WSCURRENT …) shows and sets it; RIBBON is acknowledged (the stand-in draws no ribbon). An
// argument may follow the command on its line (as a sent command string has it), else it is prompted for.
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		/// <summary>The customization library's bridge; null while no library has handed one.</summary>
		public static object CustomizationBridge { get; set; }

		/// <summary>Whether the host shows its menu bar (the workspaces' setting when 0).</summary>
		static Application() { _variabili["MENUBAR"] = (short)0; }
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	public static partial class Application
	{
		public static UserConfigurationManager UserConfigurationManager => ApplicationServices.Application.UserConfigurationManager;
	}
}

namespace Autodesk.AutoCAD.Internal
{
	public static class CUISharedUtil
	{
		/// <summary>The registry key of the user's settings of the product.</summary>
		public static string HostUserProductRootKey => HostApplicationServices.Current.UserRegistryProductRootKey;

		/// <summary>The environment the host was built for: the stand-in is a release build (0).</summary>
		public static int BuildEnvironment() => 0;
	}
}

namespace CadHost
{
	internal static class CustomizationCommands
	{
		/// <summary>Runs the line when it is one of these commands or a system variable; false otherwise.</summary>
		internal static bool Run(string line)
		{
			string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string command = parts[0].TrimStart('_').ToUpperInvariant();
			string argument = parts.Length > 1 ? parts[1].Trim() : null;
			try { return Run(command, argument); }
			catch (Exception e) { Console.WriteLine(command + " failed: " + e.Message); return true; }
		}

		private static bool Run(string command, string argument)
		{
			switch (command)
			{
				case "CUILOAD":
					string file = Argument(argument, "Enter name of customization file to load: ");
					string main = MainFile();
					if (string.Equals(Find(file), main, StringComparison.OrdinalIgnoreCase)) { Console.WriteLine("Already loaded as the main customization file: " + main); return true; }
					string loaded = (string)Call("AddPartialMenu", Find(file) ?? file);
					Console.WriteLine(loaded == null ? "Customization file not loaded." : "Customization file loaded: " + loaded);
					return true;
				case "CUIUNLOAD":
					string group = Argument(argument, "Enter the name of a customization group or file to unload: ");
					int partials = PartialFiles();
					Call("RemovePartialMenu", Find(group) ?? group);
					Console.WriteLine(PartialFiles() < partials ? "Customization group unloaded: " + group : "Customization group or file not found: " + group);
					return true;
				case "MENU":
					string menu = Argument(argument, "Enter name of menu or customization file: ");
					string converted = (string)Call("ConvertMainMenu", Find(menu) ?? menu, false);
					if (!File.Exists(converted)) converted = null;
					if (converted != null) Application.SetSystemVariable("MENUNAME", Path.Combine(Path.GetDirectoryName(converted), Path.GetFileNameWithoutExtension(converted)));
					Console.WriteLine(converted == null ? "Menu not loaded." : "Main customization file: " + converted);
					return true;
				case "-WORKSPACE":
					string option = Argument(argument, "Enter workspace option [Rename/Delete]: ").ToUpperInvariant();
					if (option.Length > 0 && "RENAME".StartsWith(option))
					{
						string old = Argument(null, "Enter name of workspace to rename: ");
						string name = Argument(null, "Enter new name: ");
						int done = (int)Call("RenameWorkspace", old, name);
						if (done == 1 && old.Equals((string)Application.GetSystemVariable("WSCURRENT"), StringComparison.OrdinalIgnoreCase))
							Application.SetSystemVariable("WSCURRENT", name);
						Console.WriteLine("Rename workspace " + old + " to " + name + ": " + done);
					}
					else if (option.Length > 0 && "DELETE".StartsWith(option))
					{
						string name = Argument(null, "Enter name of workspace to delete: ");
						int done = (int)Call("DeleteWorkspace", name);
						if (done == 1 && name.Equals((string)Application.GetSystemVariable("WSCURRENT"), StringComparison.OrdinalIgnoreCase))
							Application.SetSystemVariable("WSCURRENT", "");
						Console.WriteLine("Delete workspace " + name + ": " + done);
					}
					else Console.WriteLine("Invalid option.");
					return true;
				case "RIBBON":
					Console.WriteLine("The ribbon shows the main customization file's tabs (this host draws no ribbon).");
					return true;
			}
			object value;
			try { value = Application.GetSystemVariable(command); }
			catch (Autodesk.AutoCAD.Runtime.Exception) { return false; }
			string typed = Argument(argument, "Enter new value for " + command + " <" + value + ">: ");
			if (typed.Length == 0) return true;
			try { Application.SetSystemVariable(command, value is short ? (object)short.Parse(typed) : typed); }
			catch (FormatException) { Console.WriteLine("Requires an integer value."); }
			return true;
		}

		/// <summary>The argument given on the command's line, else the next typed line; without quotes.</summary>
		private static string Argument(string given, string prompt)
		{
			if (given == null)
			{
				Console.Write(prompt);
				given = Host.LeggiRiga();
				Host.Eco(given);
			}
			return (given ?? "").Trim().Trim('"');
		}

		/// <summary>The file as named, else the one of that name on the host's search path (beside it); null when none.</summary>
		private static string Find(string fileName)
		{
			try { return fileName.Length == 0 ? null : HostApplicationServices.Current.FindFile(fileName, null, FindFileHint.Default); }
			catch (Autodesk.AutoCAD.Runtime.Exception) { return null; }
		}

		/// <summary>The main customization file (MENUNAME's package).</summary>
		private static string MainFile() => Path.GetFullPath((string)Application.GetSystemVariable("MENUNAME") + ".cuix");

		/// <summary>The number of partial files the main customization file lists (the PartialMenuFile elements of its package's .cui).</summary>
		private static int PartialFiles()
		{
			string main = MainFile();
			if (!File.Exists(main)) return 0;
			using (Package package = Package.Open(main, FileMode.Open, FileAccess.Read))
				return package.GetParts().Where(p => p.Uri.OriginalString.EndsWith(".cui", StringComparison.OrdinalIgnoreCase))
					.Sum(p => { using (Stream s = p.GetStream()) return XDocument.Load(s).Descendants("PartialMenuFile").Count(); });
		}

		/// <summary>Calls a member of the bridge by name, as the host calls it through its interface.</summary>
		private static object Call(string member, params object[] arguments)
		{
			object bridge = Application.CustomizationBridge;
			if (bridge == null) throw new InvalidOperationException("No customization library is loaded.");
			try { return bridge.GetType().GetMethod(member).Invoke(bridge, arguments); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}
	}
}
