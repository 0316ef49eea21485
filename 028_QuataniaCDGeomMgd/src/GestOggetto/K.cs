/*
 * Object kind codes from 0, NOTIPO, to 4, GESTIONE_OGGETTO.
 */
namespace Quatania.CDGeomMgd.GestOggetto
{
    public enum K
    {
        NOTIPO = 0,
        CD_PX = 1,
        CD_SE = 2,
        CD_RR = 3,
        GESTIONE_OGGETTO = 4
    }
}
