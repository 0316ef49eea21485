/*
 * Three values, -1, 0 and 1, plus ±99999 for vertical slopes.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public enum Utilita
    {
        RIPORTO					= -1,
        NEUTRO					= 0,
        STERRO					= 1,
        PENDENZA_VERTICALE_SU	= 99999,
        PENDENZA_VERTICALE_GIU	= -99999
    }
}
