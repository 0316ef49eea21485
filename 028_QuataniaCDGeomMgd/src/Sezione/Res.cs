/*
 * Twelve consecutive codes, 2700 to 2711, starting with VUOTO, METRI, PERC and GR_CENT, followed
 * by RS, RD, HS and HD variants.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public enum Res
    {
        VUOTO	= 2700,
        METRI	= 2701,
        PERC	= 2702,
        GR_CENT	= 2703,
        RS		= 2704,
        RD		= 2705,
        mRS		= 2706,
        mRD		= 2707,
        HS		= 2708,
        HD		= 2709,
        mHS		= 2710,
        mHD		= 2711
    }
}
