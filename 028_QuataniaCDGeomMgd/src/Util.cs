/*
 * Interpolation kinds 0–4 and recalculation flags 0–1 overlap, so RICALCOLA_TUTTO equals
 * INTERP_SINUSOIDALE.
 */
namespace Quatania.CDGeomMgd
{
    public enum Util
    {
        INTERP_LINEARE = 0,
        INTERP_SINUSOIDALE = 1,
        INTERP_PARABOLICA = 2,
        INTERP_SINUSOIDALE_ALL_1515 = 3,
        INTERP_SINUSOIDALE_ALL_CNR = 4,
        NO_RICALCOLA_TUTTO = 0,
        RICALCOLA_TUTTO = 1,
    }
}
