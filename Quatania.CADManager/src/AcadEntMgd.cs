using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADManager
{
    /// <summary>
    /// Creates, selects and erases entities of the current drawing. An empty layer name puts the
    /// entity on the current layer; a layer the drawing lacks is added. An empty space name means
    /// model space.
    /// </summary>
    public class AcadEntMgd : IEntMgd
    {
        internal const string CDPUNTO = "CDPUNTO";

        private static Database Db()
        {
            return Application.DocumentManager.MdiActiveDocument.Database;
        }

        private static Point3d Punto(IPoint3DMgd p)
        {
            return new Point3d(p.x, p.y, p.z);
        }

        private static AcadObjectIdMgd Id(ObjectId id)
        {
            AcadObjectIdMgd r = new AcadObjectIdMgd();
            r.Id = id;
            return r;
        }

        /// <summary>
        /// Appends the entity to the named block record of the transaction's drawing.
        /// </summary>
        internal static ObjectId Aggiungi(Transaction tr, Entity ent, string lay, int colore, string spazio)
        {
            Database db = Db();
            if (string.IsNullOrEmpty(lay))
                lay = ((LayerTableRecord)tr.GetObject(db.Clayer, OpenMode.ForRead)).Name;
            LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
            if (!lt.Has(lay))
            {
                LayerTableRecord ltr = new LayerTableRecord();
                ltr.Name = lay;
                lt.Add(ltr);
                tr.AddNewlyCreatedDBObject(ltr, true);
            }
            ent.Layer = lay;
            ent.ColorIndex = colore;
            BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[string.IsNullOrEmpty(spazio) ? BlockTableRecord.ModelSpace : spazio], OpenMode.ForWrite);
            ObjectId id = btr.AppendEntity(ent);
            tr.AddNewlyCreatedDBObject(ent, true);
            return id;
        }

        private static IObjectIdMgd Aggiungi(Entity ent, string lay, int colore, string spazio)
        {
            using (Transaction tr = Db().TransactionManager.StartTransaction())
            {
                ObjectId id = Aggiungi(tr, ent, lay, colore, spazio);
                tr.Commit();
                return Id(id);
            }
        }

        public IObjectIdMgd DrawLine(IPoint3DMgd ini, IPoint3DMgd end, string layName, string linetype, int color, int paperspace)
        {
            Line line = new Line(Punto(ini), Punto(end));
            if (!string.IsNullOrEmpty(linetype))
                line.Linetype = linetype;
            return Aggiungi(line, layName, color, paperspace != 0 ? BlockTableRecord.PaperSpace : null);
        }

        public IObjectIdMgd addReferenceBlock(IObjectIdMgd blockId, string lay, double x, double y, double z, double angolo, double scala, IntPtr xdata)
        {
            BlockReference br = new BlockReference(new Point3d(x, y, z), new ObjectId(blockId.ToUnmanagedPtr()));
            br.Rotation = angolo;
            br.ScaleFactors = new Scale3d(scala);
            return Aggiungi(br, lay, 256, null);
        }

        /// <summary>
        /// Returns 1 with entId and selPoint filled when an entity is picked, 0 otherwise.
        /// </summary>
        public int selectEnt(string message, IObjectIdMgd entId, IPoint3DMgd selPoint)
        {
            PromptEntityResult res = Application.DocumentManager.MdiActiveDocument.Editor.GetEntity(message);
            if (res.Status != PromptStatus.OK)
                return 0;
            entId.SetUnmanagedPtr(res.ObjectId.OldIdPtr);
            selPoint.x = res.PickedPoint.X;
            selPoint.y = res.PickedPoint.Y;
            selPoint.z = res.PickedPoint.Z;
            return 1;
        }

        // Nessun chiamante: il CAD sostituto non ha mesh.
        public IObjectIdMgd Create3Dmesh(ArrayList punti, int M, int N, int colore, string lay)
        {
            throw new NotSupportedException("Create3Dmesh");
        }

        public IObjectIdMgd CreateTriangle(IPoint3DMgd pv1, IPoint3DMgd pv2, IPoint3DMgd pv3, int colore, string lay)
        {
            return Aggiungi(new Face(Punto(pv1), Punto(pv2), Punto(pv3), Punto(pv3), true, true, true, true), lay, colore, null);
        }

        public IObjectIdMgd AddPOINT(IPoint3DMgd pins, string lay, int colore, IntPtr xdata, IntPtr pDb, string spazio, IntPtr pBlock)
        {
            return Aggiungi(new DBPoint(Punto(pins)), lay, colore, spazio);
        }

        /// <summary>
        /// Inserts the CDPUNTO point block at pins, scaled by ht, with the attributes SIMBOLO, NOME,
        /// CODICE, DESC and QUOTA (the elevation with ndecquota decimals). The block definition, a
        /// point at the origin, is added when the drawing lacks it. Returns 1 with newEntId filled.
        /// </summary>
        public int addBlockCDPUNTO(IPoint3DMgd pins, string lay, double ht, string simbolo, string nome, string codice, string desc, IObjectIdMgd newEntId, int ndecquota)
        {
            Database db = Db();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                if (!bt.Has(CDPUNTO))
                {
                    BlockTableRecord def = new BlockTableRecord();
                    def.Name = CDPUNTO;
                    bt.Add(def);
                    tr.AddNewlyCreatedDBObject(def, true);
                    DBPoint p = new DBPoint(Point3d.Origin);
                    def.AppendEntity(p);
                    tr.AddNewlyCreatedDBObject(p, true);
                }
                BlockReference br = new BlockReference(Punto(pins), bt[CDPUNTO]);
                br.ScaleFactors = new Scale3d(ht);
                ObjectId id = Aggiungi(tr, br, lay, 256, null);
                string[,] attributi = { { "SIMBOLO", simbolo }, { "NOME", nome }, { "CODICE", codice }, { "DESC", desc },
                    { "QUOTA", pins.z.ToString("F" + ndecquota, CultureInfo.InvariantCulture) } };
                for (int i = 0; i < attributi.GetLength(0); i++)
                {
                    AttributeReference ar = new AttributeReference();
                    ar.Tag = attributi[i, 0];
                    ar.TextString = attributi[i, 1];
                    ar.Position = br.Position;
                    ar.Height = ht;
                    ar.Layer = br.Layer;
                    br.AttributeCollection.AppendAttribute(ar);
                    tr.AddNewlyCreatedDBObject(ar, true);
                }
                tr.Commit();
                newEntId.SetUnmanagedPtr(id.OldIdPtr);
                return 1;
            }
        }

        public IObjectIdMgd Create3Dpoly(ArrayList punti, int colore, string lay, short chiusa, string modelSpace, IntPtr xdata, IntPtr pDb, IntPtr pBlock, ArrayList VertexXdata)
        {
            Point3dCollection vertici = new Point3dCollection();
            foreach (IPoint3DMgd p in punti)
                vertici.Add(Punto(p));
            return Aggiungi(new Polyline3d(Poly3dType.SimplePoly, vertici, chiusa != 0), lay, colore, modelSpace);
        }

        /// <summary>
        /// Returns 1 when the entity is erased, 0 when the id names no object of the drawing.
        /// </summary>
        public int EraseObject(IObjectIdMgd id_param)
        {
            ObjectId id = new ObjectId(id_param.ToUnmanagedPtr());
            if (!id.IsValid || id.IsErased)
                return 0;
            using (Transaction tr = Db().TransactionManager.StartTransaction())
            {
                tr.GetObject(id, OpenMode.ForWrite).Erase();
                tr.Commit();
            }
            return 1;
        }

        // Nessun chiamante: il CAD sostituto non ha trasparenza.
        public int SetTransparency(IObjectIdMgd entId_param, int transp)
        {
            throw new NotSupportedException("SetTransparency");
        }

        /// <summary>
        /// Returns 1 with blockId set to the CDPUNTO block definition when the drawing holds it, 0
        /// otherwise; symId and cartId are left as they are.
        /// </summary>
        public int VerifytblCDPUNTO(IObjectIdMgd blockId, IObjectIdMgd symId, IObjectIdMgd cartId)
        {
            Database db = Db();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                if (!bt.Has(CDPUNTO))
                    return 0;
                blockId.SetUnmanagedPtr(bt[CDPUNTO].OldIdPtr);
                return 1;
            }
        }

        // Nessun chiamante: il CAD sostituto non ha tratteggi dei tipi di linea.
        public IObjectIdMgd AddLineType(string tipolineanome, string desc, bool scaledToFit, int count, double patternLength, double value1, double value2, bool isUcsOrientedAt)
        {
            throw new NotSupportedException("AddLineType");
        }
    }

    /// <summary>
    /// Block definitions brought in from drawing files, and attribute values of block references.
    /// </summary>
    public class AcadBlockMgd : IBlockMgd
    {
        /// <summary>
        /// A block already in the drawing is used as it is; else the drawing file path, or
        /// pathCD + blkName + ".dwg", is inserted as the block. Returns true with blockId set.
        /// </summary>
        public bool ImportaBloccoNelDBCorrente(string blkName, IObjectIdMgd blockId, string path, string pathCD)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            ObjectId id;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                if (bt.Has(blkName))
                {
                    blockId.SetUnmanagedPtr(bt[blkName].OldIdPtr);
                    return true;
                }
                string file = File.Exists(path) ? path : pathCD + blkName + ".dwg";
                if (!File.Exists(file))
                    return false;
                using (Database origine = new Database(false, true))
                {
                    origine.ReadDwgFile(file, FileShare.Read, true, "");
                    id = db.Insert(blkName, origine, false);
                }
                tr.Commit();
            }
            blockId.SetUnmanagedPtr(id.OldIdPtr);
            return true;
        }

        /// <summary>
        /// Returns false when the block reference has no attribute with that tag.
        /// </summary>
        public bool setBlockAttrText(IObjectIdMgd blockId, string attrTag, string attrval)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockReference br = (BlockReference)tr.GetObject(new ObjectId(blockId.ToUnmanagedPtr()), OpenMode.ForRead);
                foreach (ObjectId attId in br.AttributeCollection)
                {
                    AttributeReference ar = (AttributeReference)tr.GetObject(attId, OpenMode.ForRead);
                    if (string.Equals(ar.Tag, attrTag, StringComparison.OrdinalIgnoreCase))
                    {
                        tr.GetObject(attId, OpenMode.ForWrite);
                        ar.TextString = attrval;
                        tr.Commit();
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
