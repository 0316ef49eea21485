/*
 * Inclusive bounds of three data-code ranges: strings 1–6, integers 100–103 and reals 1000–1158.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum FRDATO
    {
        FRMIN_CD_CCODICE_DATO_STRINGA = 1,
        FRMIN_CD_CCODICE_DATO_INTERO = 100,
        FRMIN_CD_CCODICE_DATO_REALE = 1000,

        FRMAX_CD_CCODICE_DATO_STRINGA = 6,
        FRMAX_CD_CCODICE_DATO_INTERO = 103,
        FRMAX_CD_CCODICE_DATO_REALE = 1158
    }
}
