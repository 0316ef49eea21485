using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;

namespace Quatania.ProjectManager
{
    /// <summary>
    /// The product's start in the CAD host, in place of its native module: the project manager is
    /// initialised when the host loads this module, and each command starts an entry point of a part
    /// by name through InvokeMethod. Command names follow the help topics where the parts give them.
    /// </summary>
    public class CDApplication : IExtensionApplication
    {
        public void Initialize() { CDProjectManager.inizializza(IntPtr.Zero); }

        public void Terminate() { }

        /// <summary>
        /// Opens the property palette; when it is first made, the platform tab of
        /// paletteNormativa.dll is added if that module is beside this one.
        /// </summary>
        [CommandMethod("CDEDIT")]
        public static void CDEdit()
        {
            bool nuova = CDProjectManager.getPropertyPaletteSet() == null;
            CDProjectManager.inizializzaPropertyPaletteSet(IntPtr.Zero);
            string dll = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "paletteNormativa.dll");
            if (nuova && File.Exists(dll))
            {
                Control tab = (Control)Activator.CreateInstanceFrom(dll, "Quatania.PaletteNormativaTracciato.PaletteNormativa").Unwrap();
                CDProjectManager.getPropertyPaletteSet().AddControl(tab.Name, tab);
            }
        }

        [CommandMethod("CDSEZPEDIT")]
        public static void CDSezPEdit() { CDProjectManager.InvokeMethod("SezioniParametriche.dll", "Quatania.SezioniParametriche.SezioniParametricheClass.Start"); }

        [CommandMethod("GEEXP")]
        public static void GeExp() { CDProjectManager.InvokeMethod("ge_exp.dll", "Quatania.ge_exp.Main.Start"); }

        [CommandMethod("GEIMP")]
        public static void GeImp() { CDProjectManager.InvokeMethod("geimp.dll", "geimp.Program.Start"); }

        [CommandMethod("CDSETROAD")]
        public static void CDSetRoad() { CDProjectManager.InvokeMethod("ImpostaNormative.dll", "Quatania.Normative.ImpostaNormative.ImpostaNormativeStradaliFactory"); }

        [CommandMethod("CDSETRAIL")]
        public static void CDSetRail() { CDProjectManager.InvokeMethod("ImpostaNormative.dll", "Quatania.Normative.ImpostaNormative.ImpostaNormativeFerroviarieFactory"); }

        [CommandMethod("CDRIBBON")]
        public static void CDRibbon() { CDProjectManager.InvokeMethod("cdribbon.dll", "cdribbon.CDribbonInfo.cdrib"); }

        [CommandMethod("CDEXIF")]
        public static void CDExif() { CDProjectManager.InvokeMethod("cdexif.dll", "cdexif.Program.Start"); }

        [CommandMethod("CALCROT")]
        public static void CalcRot() { CDProjectManager.InvokeMethod("calcrot.dll", "Quatania.calcRot.calcRotCommand.Start"); }

        [CommandMethod("PROFS")]
        public static void Profs() { CDProjectManager.InvokeMethod("raccordiProfiloForm.dll", "Quatania.raccordiProfiloForm.raccordiProfilo.Start"); }
    }
}
