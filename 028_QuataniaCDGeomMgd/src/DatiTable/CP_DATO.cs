/*
 * Two data codes, 21300 and 21301, listed in descending order.
 */
namespace Quatania.CDGeomMgd.DatiTable
{
    public enum CP_DATO
    {
        CP_CODICE = 21301,
        CP_TIPOPUNTOCONTROLLO = 21300
    }
}
