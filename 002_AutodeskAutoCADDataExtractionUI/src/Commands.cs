 /*
  * Helpers that read the editor's implied (pickfirst) selection and pick out the object ids that
  * DxTableWrapper.IsDxTable accepts. Both methods swallow AutoCAD and system exceptions and return
  * a fallback value instead of throwing.
  */
 using System;
using System.Collections;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.DataExtractionUI
{
    public class Commands
    {
        /// <summary>
        /// Succeeds only when the implied selection holds exactly one object and that object passes
        /// IsDxTable. A selection of two tables, or one non-table, falls through to the fallback
        /// value.
        /// </summary>
        public static ObjectId SelectDxTable()
        {
            try
            {
                Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
                PromptSelectionResult res = ed.SelectImplied();
                if (res.Status == PromptStatus.OK)
                {
                    ed.GetSelection();
                    SelectionSet ss = res.Value;
                    ObjectId[] ids = ss.GetObjectIds();

                    if ((ids.Length == 1) && (DxTableWrapper.IsDxTable(ids[0])))
                    {
                        return ids[0];
                    }
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
            }
            catch (System.Exception)
            {
            }

            // This id, built from zero, is the "no table" result that callers receive on every
            // failure path.
            return new ObjectId(0);
        }

        /// <summary>
        /// Returns the passing ids, in selection order, as an ArrayList. The list is empty when
        /// nothing was preselected or nothing matched, and it is null only when an exception was
        /// caught.
        /// </summary>
        public static ArrayList SelectDxTables()
        {
            try
            {
                ArrayList tables = new ArrayList();

                Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
                PromptSelectionResult res = ed.SelectImplied();
                if (res.Status == PromptStatus.OK)
                {
                    ed.GetSelection();
                    SelectionSet ss = res.Value;
                    ObjectId[] ids = ss.GetObjectIds();
                    foreach (ObjectId id in ids)
                    {
                        if (DxTableWrapper.IsDxTable(id))
                        {
                            tables.Add(id);
                        }
                    }

                    if (tables.Count > 0)
                        return tables;
                }

                return tables;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
            }
            catch (System.Exception)
            {
            }

            return null;
        }
    }
}
