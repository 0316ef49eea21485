/*
 * Ten single-bit law flags that can be OR-ed together. For example, LEGGE_X | LEGGE_Y = 0x1 | 0x4
 * = 0x5.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public enum TipoLegge
    {
        LEGGE_X		= 0x1,
        LEGGE_XR	= 0x2,
        LEGGE_Y		= 0x4,
        LEGGE_YR	= 0x8,
        LEGGE_V		= 0x10,
        LEGGE_PAD	= 0x20,
        LEGGE_PPAD	= 0x40,
        LEGGE_P2P	= 0x80,
        LEGGE_POP	= 0x100,
        LEGGE_ET	= 0x200
    }
}
