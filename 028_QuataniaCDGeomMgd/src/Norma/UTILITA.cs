/*
 * Two values, 0 and 1, choosing whether to recalculate everything.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum UTILITA
    {
        NON_RICALCOLARE_TUTTO 	= 0,
        RICALCOLARE_TUTTO   	= 1
    }
}
