/*
 * A section block exposing its vertex table. It can update its drawing definition and save to a
 * DWG file path.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public interface ISezioneTipoBlocco : ICDObjectMgd
    {
        Quatania.CDGeomMgd.DatiTable.IDatiTable getICVertexGroup();
        int UpdateDefinizioneBloccoInDrawing();
        int SaveDwg(string fullFileName);
    }
}
