/*
 * Integrates the product with the CAD host through the IExtensionApplication hooks. When the host
 * loads the module, Initialize sets up the project manager and attaches a handler for pick-first
 * selection changes. The handler, SelezioneCambiata, refreshes the property palette, but only
 * after CDEDIT has created it. Each remaining command passes a module file name and a full method
 * name to CDProjectManager.InvokeMethod.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;

namespace Quatania.ProjectManager
{
    /// <summary>
    /// The product's start in the CAD host, in place of its native module: the project manager is
    /// initialised when the host loads this module, and each command starts an entry point of a part
    /// by name through InvokeMethod. Command names follow the help topics where the parts give them.
    /// </summary>
    public class CDApplication : IExtensionApplication
    {
        public void Initialize()
        {
            CDProjectManager.inizializza(IntPtr.Zero);
            // The handler is attached to the document that is active when the module is loaded.
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.ImpliedSelectionChanged += SelezioneCambiata;
        }

        /// <summary>
        /// The property palette follows the pick-first selection: its objects fill the header lists
        /// (kind and id) and the first one is shown.
        /// </summary>
        private static void SelezioneCambiata(object sender, EventArgs e)
        {
            PropertyPaletteSet pps = CDProjectManager.getPropertyPaletteSet();
            // Until CDEDIT has created the palette, there is nothing to refresh.
            if (pps == null)
                return;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            PromptSelectionResult res = doc.Editor.SelectImplied();
            CADFactoryClass f = CADFactoryClass.GetFactory(CadType.Autocad);
            ArrayList ids = new ArrayList(), nomi = new ArrayList();
            // On any other status, such as no pick-first selection, both lists stay empty.
            if (res.Status == PromptStatus.OK)
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                    foreach (ObjectId id in res.Value.GetObjectIds())
                    {
                        // Each host ObjectId is wrapped in a factory-made id that carries the id's
                        // raw pointer.
                        IObjectIdMgd cdId = f.GetNewCADObjectId();
                        cdId.SetUnmanagedPtr(id.OldIdPtr);
                        ids.Add(cdId);
                        // The label is the runtime type name of the object opened for reading,
                        // followed by a space and the id's text.
                        nomi.Add(tr.GetObject(id, OpenMode.ForRead).GetType().Name + " " + id);
                    }
            // The first selected id is shown. With no selection, a new factory id is passed along
            // with the empty lists.
            pps.aggiorna(ids.Count > 0 ? (IObjectIdMgd)ids[0] : f.GetNewCADObjectId(), ids, nomi);
        }

        public void Terminate() { }

        /// <summary>
        /// Opens the property palette on the pick-first selection; when it is first made, the
        /// platform tab of paletteNormativa.dll is added if that module is beside this one.
        /// </summary>
        [CommandMethod("CDEDIT")]
        public static void CDEdit()
        {
            // This must be read before inizializzaPropertyPaletteSet, because the palette exists
            // after that call. Reading it first makes sure the tab is added only when the palette
            // is first created.
            bool nuova = CDProjectManager.getPropertyPaletteSet() == null;
            CDProjectManager.inizializzaPropertyPaletteSet(IntPtr.Zero);
            // The optional module is looked for in the folder of the executing assembly.
            string dll = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "paletteNormativa.dll");
            if (nuova && File.Exists(dll))
            {
                // CreateInstanceFrom loads the assembly from that path and creates the named type.
                // Unwrap returns the object, which must be a Control.
                Control tab = (Control)Activator.CreateInstanceFrom(dll, "Quatania.PaletteNormativaTracciato.PaletteNormativa").Unwrap();
                CDProjectManager.getPropertyPaletteSet().AddControl(tab.Name, tab);
            }
            // Refreshes the palette at once so it shows the current selection without waiting for
            // a change.
            SelezioneCambiata(null, EventArgs.Empty);
        }

        /// <summary>
        /// Each command names the module file and the full name of the entry point that
        /// InvokeMethod runs.
        /// </summary>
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

        /// <summary>
        /// The point-cloud commands all use one module. Each names the CPointCloudCommands method
        /// that opens its dialog, and all but ZFPIC skip the dialog when one is already open.
        /// </summary>
        [CommandMethod("PCLE")]
        public static void Pcle() { CDProjectManager.InvokeMethod("PointCloudInterface.dll", "PointCloudForm.CPointCloudCommands.Pcle"); }

        [CommandMethod("PCLS")]
        public static void Pcls() { CDProjectManager.InvokeMethod("PointCloudInterface.dll", "PointCloudForm.CPointCloudCommands.Pcls"); }

        [CommandMethod("PCLT")]
        public static void Pclt() { CDProjectManager.InvokeMethod("PointCloudInterface.dll", "PointCloudForm.CPointCloudCommands.Pclt"); }

        [CommandMethod("ZFGEO")]
        public static void Zfgeo() { CDProjectManager.InvokeMethod("PointCloudInterface.dll", "PointCloudForm.CPointCloudCommands.Zfgeo"); }

        [CommandMethod("ZFPIC")]
        public static void Zfpic() { CDProjectManager.InvokeMethod("PointCloudInterface.dll", "PointCloudForm.CPointCloudCommands.Zfpic"); }
    }
}
