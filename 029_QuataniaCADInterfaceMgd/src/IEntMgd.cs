using System;
using System.Collections;

namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Contract for creating, selecting and erasing drawing entities; callers see only IObjectIdMgd
    /// handles, never the drawing's own types.
    /// </summary>
    public interface IEntMgd
    {
        // disegna una linea dato il punto iniziale e quello finale, il layer, il colore e il linetype
        IObjectIdMgd DrawLine(IPoint3DMgd ini, IPoint3DMgd end, string layName, string linetype, int color, int paperspace);

        // aggiunge un inserimento a partire dall'id della definizione del blocco allegato
        IObjectIdMgd addReferenceBlock(IObjectIdMgd blockId, string lay, double x, double y, double z, double angolo, double scala, IntPtr xdata);

        // richiede di selezionare una entita
        int selectEnt(string message, IObjectIdMgd entId, IPoint3DMgd selPoint);
        
        // aggiunge una POLYFACE MESH
        IObjectIdMgd Create3Dmesh(ArrayList punti, int M, int N, int colore, string lay);
        
        // aggiunge una 3DFace
        IObjectIdMgd CreateTriangle(IPoint3DMgd pv1, IPoint3DMgd pv2, IPoint3DMgd pv3, int colore, string lay);
        
        // aggiunge un punto
        IObjectIdMgd AddPOINT(IPoint3DMgd pins, string lay, int colore, IntPtr xdata, IntPtr pDb, string spazio, IntPtr pBlock);
        
        // aggiunge un blocco CDPUNTO
        int addBlockCDPUNTO(IPoint3DMgd pins, string lay, double ht, string simbolo, string nome, string codice, string desc, IObjectIdMgd newEntId, int ndecquota);
        
        // aggiunge una POLILINEA 3D
        IObjectIdMgd Create3Dpoly(ArrayList punti, int colore, string lay, short chiusa, string modelSpace, IntPtr xdata, IntPtr pDb, IntPtr pBlock, ArrayList VertexXdata);
        
        // cancella un oggetto
        int EraseObject(IObjectIdMgd id_param);
        
        // cambia il grado di trasparenza di un oggetto
        int SetTransparency(IObjectIdMgd entId_param, int transp);
        
        // verifica la predisposizione del database per i BlockCD
        int VerifytblCDPUNTO(IObjectIdMgd blockId, IObjectIdMgd symId, IObjectIdMgd cartId);
        
        /// <summary>
        /// Describes a line type from a dash count, total pattern length and two dash values, and
        /// returns the id of the new entry.
        /// </summary>
        IObjectIdMgd AddLineType(string tipolineanome, string desc, bool scaledToFit, int count, double patternLength, double value1, double value2, bool isUcsOrientedAt);
    };
}
