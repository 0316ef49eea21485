/*
 * A procedure that collects series through AddSerie and returns its data list. It redeclares
 * getDato with new.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public interface IProcedure : ICDObjectMgd
    {
        System.Collections.ArrayList getData();
        new int getDato(int tipo_dato, DatoMgd datoMgd);
        int GetChartType(DatoMgd dato, System.Collections.ArrayList dati, int numcdati, int index);
        void AddSerie(ISerie serie);
    }
}
