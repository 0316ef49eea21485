// Stands in for the parts of the CAD host API that 009 (AcCustomize, the customization library) calls: the
// host's version, the Core alias of the application, the graphics-screen switch, the window scaling helpers of
// Autodesk.Windows and the host namespaces that 009's files import. Only the members called; plain behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		/// <summary>The host's release, which the customization files record as the version that wrote them.</summary>
		public static Version Version { get; } = new Version(18, 0);

		/// <summary>Help topics are not shipped: Mono's help call reports that it cannot load the file.</summary>
		public static void InvokeHelp(string helpFile, string topic) { Help.ShowHelp(null, helpFile ?? "acad.chm", topic); }

		/// <summary>The host's options (the COM preferences object).</summary>
		public static object Preferences { get; } = new Interop.AcadPreferences();

		public static UserConfigurationManager UserConfigurationManager { get; } = new UserConfigurationManager();
	}

	/// <summary>The user's profile: named sections of named values, kept while the host runs.</summary>
	public class UserConfigurationManager
	{
		private readonly ConfigurationSection _profilo = new ConfigurationSection();
		public IConfigurationSection OpenCurrentProfile() => _profilo;
	}

	public interface IConfigurationSection
	{
		bool Contains(string name);
		void WriteProperty(string name, object value);
		IConfigurationSection OpenSubsection(string name);
	}

	internal class ConfigurationSection : IConfigurationSection
	{
		private readonly Dictionary<string, object> _valori = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, ConfigurationSection> _sezioni = new Dictionary<string, ConfigurationSection>(StringComparer.OrdinalIgnoreCase);

		public bool Contains(string name) => _valori.ContainsKey(name) || _sezioni.ContainsKey(name);
		public void WriteProperty(string name, object value) { _valori[name] = value; }
		public IConfigurationSection OpenSubsection(string name)
		{
			ConfigurationSection s;
			if (!_sezioni.TryGetValue(name, out s)) _sezioni[name] = s = new ConfigurationSection();
			return s;
		}
	}
}

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum FindFileHint { Default }

	public partial class HostApplicationServices
	{
		/// <summary>The registry keys of the product and of its user settings.</summary>
		public string RegistryProductRootKey => @"Software\Quatania\cadhost";
		public string UserRegistryProductRootKey => @"Software\Quatania\cadhost";

		/// <summary>The file as named when it exists, else the file of that name beside the host (its support folder);
		/// a file found nowhere throws the host's FilerError.</summary>
		public string FindFile(string fileName, Database database, FindFileHint hint)
		{
			if (File.Exists(fileName)) return Path.GetFullPath(fileName);
			string accanto = Path.Combine(Path.GetDirectoryName(typeof(HostApplicationServices).Assembly.Location), Path.GetFileName(fileName));
			if (File.Exists(accanto)) return accanto;
			throw new Runtime.Exception(Runtime.ErrorStatus.FilerError);
		}
	}
}

namespace Autodesk.AutoCAD.Interop
{
	/// <summary>The host's options as its COM object exposes them.</summary>
	public class AcadPreferences
	{
		public AcadPreferencesFiles Files { get; } = new AcadPreferencesFiles();
	}

	public partial class AcadPreferencesFiles
	{
		/// <summary>The folder of the user's own button images; none set.</summary>
		public string CustomIconPath { get; set; } = "";
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	/// <summary>The same application as Autodesk.AutoCAD.ApplicationServices.Application, under its core name.</summary>
	public static partial class Application
	{
		public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
	}
}

namespace Autodesk.AutoCAD.Internal
{
	public static class CoreUtils
	{
		/// <summary>Switches a text screen back to the drawing: the stand-in has no text screen.</summary>
		public static void GraphScr() { }
	}

	public static partial class Utils
	{
		/// <summary>The host is the full product, no OEM build.</summary>
		public static bool IsOEM() => false;

		/// <summary>The text with its DIESEL expressions evaluated: the stand-in evaluates none, so a text is itself.</summary>
		public static string GetDieselEvalString(string text) => text;

		/// <summary>The folder of the button images: beside the host.</summary>
		public static string IconFilePath() => Path.GetDirectoryName(typeof(Utils).Assembly.Location);

		/// <summary>The host's image cache of the open customization files: the stand-in keeps no images, so
		/// adding and removing a file changes nothing.</summary>
		public static void CUIBitmapAdd(string cuiFile) { }
		public static void CUIBitmapRemove(string cuiFile) { }
	}

	/// <summary>The host's customer-involvement logging, off in the stand-in.</summary>
	public class CipUtils
	{
		private static readonly CipUtils _istanza = new CipUtils();
		public static CipUtils Instance() => _istanza;
		public bool IsOperational() => false;
		public string getMacroString(string name) => name;
		public void WaypointReachedWithStringAtt(string waypoint, string state, string attribute, string value) { }
	}
}

namespace Autodesk.Windows.Forms
{
	public static class FormExtensions
	{
		public static void EnableDefaultAutoScale(this Form form, AutoScaleMode mode, bool enable) { form.AutoScaleMode = mode; }
	}

	public static class ContainerExtensions
	{
		/// <summary>Called as the form scales: WinForms has already scaled the controls, nothing is left to do.</summary>
		public static void OnScaleControl(this Control control, System.Drawing.SizeF factor) { }
	}
}

// Namespaces of the host that 009's files import (using directives) without calling a member in them.
namespace Autodesk.AutoCAD.PlottingServices { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.LayerManager { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Windows.ToolPalette { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.GraphicsInterface { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Interop.Common { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Internal.PropertyInspector { internal static class ImportedBy009 { } }

namespace Autodesk.AutoCAD.Internal.Forms
{
	/// <summary>Help for a dialog: a tooltip for each item of a list box (its extended help) and the dialog's help topic.</summary>
	public class HelpProvider
	{
		private readonly System.Windows.Forms.ToolTip _tooltip = new System.Windows.Forms.ToolTip();
		private readonly Dictionary<object, object> _suggerimenti = new Dictionary<object, object>();

		/// <summary>Shows the tooltip of the list item under the mouse.</summary>
		public void SetToolTip(Control control)
		{
			control.MouseMove += (s, e) =>
			{
				ListBox lista = control as ListBox;
				int i = lista?.IndexFromPoint(e.Location) ?? -1;
				object testo;
				string nuovo = i >= 0 && _suggerimenti.TryGetValue(lista.Items[i], out testo) ? testo?.ToString() : null;
				if (_tooltip.GetToolTip(control) != nuovo) _tooltip.SetToolTip(control, nuovo);
			};
		}

		public void SetToolTip(object item, object tip) { _suggerimenti[item] = tip; }

		public void InvokeHelp(string topic) { ApplicationServices.Application.InvokeHelp(null, topic); }
	}
}
