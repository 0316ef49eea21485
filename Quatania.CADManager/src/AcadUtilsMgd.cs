/*
 * Gives the managed code access to AutoCAD's active drawing: a unit system variable, a point
 * prompt in the editor, the layer table, and indexed-colour (ACI) lookups. All layer calls open
 * their own transaction on the active document's database. Most of them go through Modifica, which
 * looks up the layer by name, hands the record and the transaction to a small delegate, and
 * commits only when the layer exists. Results are reported as 1 or 0 integers rather than
 * exceptions or booleans.
 */
using System;
using System.Collections;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADManager
{
    /// <summary>
    /// Drawing settings and point input through the CAD editor.
    /// </summary>
    public class AcadUtilsMgd : IUtilsMgd
    {
        public int GetDecimals()
        {
            // LUPREC is AutoCAD's linear-units precision, the number of decimal places it
            // displays. GetSystemVariable returns a boxed object, hence the conversion.
            return Convert.ToInt32(Application.GetSystemVariable("LUPREC"));
        }

        /// <summary>
        /// pt, when given, is the base point of the prompt. Returns 1 with result filled when a point
        /// is given, 0 otherwise.
        /// </summary>
        public int GetPoint(IPoint3DMgd pt, string msg, IPoint3DMgd result)
        {
            PromptPointOptions opt = new PromptPointOptions(msg);
            if (pt != null)
            {
                opt.UseBasePoint = true;
                // With a base point set, the editor draws a rubber-band line from pt to the cursor
                // while it prompts.
                opt.BasePoint = new Point3d(pt.x, pt.y, pt.z);
            }
            PromptPointResult res = Application.DocumentManager.MdiActiveDocument.Editor.GetPoint(opt);
            // A cancelled or otherwise non-OK prompt returns 0 and leaves result untouched, so the
            // caller's values survive.
            if (res.Status != PromptStatus.OK)
                return 0;
            result.x = res.Value.X;
            result.y = res.Value.Y;
            result.z = res.Value.Z;
            return 1;
        }
    }

    /// <summary>
    /// Layers of the current drawing by name; the int results are 1 for done, 0 for a missing layer.
    /// </summary>
    public class AcadLayerMgd : ILayerMgd
    {
        /// <summary>
        /// The delegate receives the transaction as well as the record, so it can open further
        /// objects in the same transaction, as SetLayerLineType does.
        /// </summary>
        private delegate void LayerAction(LayerTableRecord ltr, Transaction tr);

        private static int Modifica(string layerName, OpenMode mode, LayerAction azione)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                // The early return skips Commit, and disposing an uncommitted transaction aborts
                // it, so a missing layer changes nothing.
                if (!lt.Has(layerName))
                    return 0;
                // mode only decides how the record is opened; with ForRead the delegate must not
                // write.
                azione((LayerTableRecord)tr.GetObject(lt[layerName], mode), tr);
                tr.Commit();
                return 1;
            }
        }

        public ArrayList LayerList()
        {
            ArrayList nomi = new ArrayList();
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Symbol-table enumeration can yield erased records, so they are skipped by their
                // id before the record is opened.
                foreach (ObjectId id in (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))
                    if (!id.IsErased)
                        nomi.Add(((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name);
                tr.Commit();
            }
            return nomi;
        }

        public bool FindLayer(string layerName)
        {
            // The empty delegate uses Modifica only for its existence check: 1 means found.
            return Modifica(layerName, OpenMode.ForRead, (l, t) => { }) == 1;
        }

        public int SetLayerStatus(string layerName, bool isFrozen, bool isOff, bool isLocked)
        {
            return Modifica(layerName, OpenMode.ForWrite, (l, t) => { l.IsFrozen = isFrozen; l.IsOff = isOff; l.IsLocked = isLocked; });
        }

        public int GetLayerStatus(string layerName, out bool isFrozen, out bool isOff, out bool isLocked)
        {
            // A lambda cannot assign out parameters, so it fills captured locals and they are
            // copied afterwards. A missing layer gives all false and 0.
            bool f = false, o = false, k = false;
            int r = Modifica(layerName, OpenMode.ForRead, (l, t) => { f = l.IsFrozen; o = l.IsOff; k = l.IsLocked; });
            isFrozen = f; isOff = o; isLocked = k;
            return r;
        }

        /// <summary>
        /// Returns 1 when the layer is added, 0 when it already exists.
        /// </summary>
        public int AddLayer(string layerName, int layerColor)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The table is opened for write before the existence check. An existing name
                // returns through the uncommitted transaction, which is then aborted.
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                if (lt.Has(layerName))
                    return 0;
                LayerTableRecord ltr = new LayerTableRecord();
                ltr.Name = layerName;
                // layerColor is cut to a short ACI index; for example, 1 gives red.
                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, (short)layerColor);
                lt.Add(ltr);
                // The record is added to the table before it is registered with the transaction,
                // and that order gives it its ObjectId first.
                tr.AddNewlyCreatedDBObject(ltr, true);
                tr.Commit();
                return 1;
            }
        }

        public void SetLayerColor(string layerName, int layerColor)
        {
            // Modifica's result is dropped here, so a missing layer is silently ignored.
            Modifica(layerName, OpenMode.ForWrite, (l, t) => l.Color = Color.FromColorIndex(ColorMethod.ByAci, (short)layerColor));
        }

        /// <summary>
        /// A line type the drawing does not hold leaves the layer unchanged.
        /// </summary>
        public void SetLayerLineType(string layerName, string layerLineType)
        {
            Modifica(layerName, OpenMode.ForWrite, (l, t) =>
            {
                LinetypeTable ltt = (LinetypeTable)t.GetObject(l.Database.LinetypeTableId, OpenMode.ForRead);
                if (ltt.Has(layerLineType))
                    l.LinetypeObjectId = ltt[layerLineType];
            });
        }
    }

    /// <summary>
    /// Nearest indexed colours through the CAD palette.
    /// </summary>
    public class AcadColorMgd : IColorMgd
    {
        public int getNearestACI(int red, int green, int blue)
        {
            // The byte casts keep only the low 8 bits, so 256 becomes 0 and -1 becomes 255 before
            // the lookup.
            return EntityColor.LookUpAci((byte)red, (byte)green, (byte)blue);
        }

        public int getNearestACI(uint rgb)
        {
            // rgb is unpacked as 0xRRGGBB, and any top byte is ignored. For example, 0x00FF8000
            // gives red 255, green 128, blue 0.
            return getNearestACI((int)(rgb >> 16) & 0xFF, (int)(rgb >> 8) & 0xFF, (int)rgb & 0xFF);
        }

        /// <summary>
        /// Returns 1 with rgb packed as in getNearestACI(uint), or 0 for an index outside 0-255.
        /// </summary>
        public int getNearestRGB(uint colorIndex, out uint rgb)
        {
            rgb = 0;
            // The check comes before the byte cast, which would otherwise wrap 256 to index 0.
            if (colorIndex > 255)
                return 0;
            rgb = (uint)EntityColor.LookUpRgb((byte)colorIndex);
            return 1;
        }
    }
}
