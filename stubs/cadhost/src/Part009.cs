// Stands in for the parts of the CAD host API that 009 (AcCustomize, the customization library) calls: the
// host's version, the Core alias of the application, the graphics-screen switch, the window scaling helpers of
// Autodesk.Windows and the host namespaces that 009's files import. Only the members called; plain behaviour.
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		/// <summary>The host's release, which the customization files record as the version that wrote them.</summary>
		public static Version Version { get; } = new Version(18, 0);

		/// <summary>Help topics are not shipped: Mono's help call reports that it cannot load the file.</summary>
		public static void InvokeHelp(string helpFile, string topic) { Help.ShowHelp(null, helpFile ?? "acad.chm", topic); }
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	/// <summary>The same application as Autodesk.AutoCAD.ApplicationServices.Application, under its core name.</summary>
	public static class Application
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
}

namespace Autodesk.Windows.Forms
{
	public static class FormExtensions
	{
		public static void EnableDefaultAutoScale(Form form, AutoScaleMode mode, bool enable) { form.AutoScaleMode = mode; }
	}

	public static class ContainerExtensions
	{
		public static void OnScaleControl(Control control, float factor) { }
	}
}

// Namespaces of the host that 009's files import (using directives) without calling a member in them.
namespace Autodesk.AutoCAD.PlottingServices { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.LayerManager { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Windows.ToolPalette { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.GraphicsInterface { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Interop { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Interop.Common { internal static class ImportedBy009 { } }
namespace Autodesk.AutoCAD.Internal.PropertyInspector { internal static class ImportedBy009 { } }
