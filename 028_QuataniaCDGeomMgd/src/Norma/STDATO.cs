/*
 * Data codes for a road standard, grouped into ranges bounded by MIN and MAX markers. Strings run
 * 1–8, integers 100–109 and reals 1000–1036. Right lanes use 10000–10010 and left lanes
 * 20000–20010. Members are not listed in numeric order, so check the value, not the position, when
 * placing a new code.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum STDATO
    {
        /// <summary>
        /// Each MIN marker shares its value with the first code of its range; here both
        /// STMIN_CD_CCODICE_DATO_STRINGA and STTIPONORMA are 1. Enum.ToString on such a shared
        /// value may return either name.
        /// </summary>
        STMIN_CD_CCODICE_DATO_STRINGA			=	1,
        STTIPONORMA								=	1,
        STTIPOSTRADA							=	2,
        STNOMENORMA								=	3,
        STSTRADAPERSONALIZZATA					=	5,
        STDESCRIZIONESTRADA						=	4,
        STLAYER									=	6,
        STLIVELLOSERVIZIO						=	7,
        /// <summary>
        /// The string MAX, 8, is one past the last string code, 7. The integer MAX, 109, is two
        /// past the last integer code, 107.
        /// </summary>
        STMAX_CD_CCODICE_DATO_STRINGA			=	8,
        STMIN_CD_CCODICE_DATO_INTERO			=	100,
        STCODNORMA								=	100,
        STCODSTRADA								=	101,
        STCARREGGIATE							=	102,
        STCORSIESX								=	103,
        STCORSIEDX								=	104,
        STTIPOCOEFFADLONG						=	105,
        STCORSIE								=	106,
        STTIPO_RACCORDO_PROFILO					=	107,
        STMAX_CD_CCODICE_DATO_INTERO			=	109,
        STMIN_CD_CCODICE_DATO_REALE				=	1000,
        STVELOCITAMINIMA						=	1000,
        STVELOCITAMASSIMA						=	1001,
        STPENDENZATRASVERSALEMASSIMA			=	1002,
        STPENDENZATRASVERSALEMINIMA				=	1003,
        STPENDENZATRASVERSALECORRENTESX			=	1004,
        STPENDENZATRASVERSALECORRENTEDX			=	1005,
        STPENDENZALONGITUDINALEMASSIMA			=	1006,
        STPERCENTUALETRAFFICOPESANTE			=	1007,
        STLARGHEZZACORRENTESX					=	1008,
        STLARGHEZZACORRENTEDX					=	1009,
        STLARGHEZZACORRENTEINTERNASX			=	1010,
        STLARGHEZZACORRENTEINTERNADX			=	1011,
        STCENTROROTAZIONESX						=	1012,
        STCENTROROTAZIONEDX						=	1013,
        STRAGGIO_OLTRE							=	1014,
        STBANCHINADX							=	1015,
        STBANCHINASX							=	1016,
        STBANCHINAINTERNADX						=	1017,
        STBANCHINAINTERNASX						=	1018,
        STMARCIAPIEDEDX							=	1019,
        STMARCIAPIEDESX							=	1020,
        STALTEZZAOSTACOLOCAMBIOCORSIA			=	1021,
        STALTEZZAOSTACOLOARRESTO				=	1022,
        STALTEZZAOSTACOLOSORPASSO				=	1023,
        /// <summary>
        /// The real codes listed here stop at 1023, and then 1032–1034 appear at the end of the
        /// enum. Values 1024–1031, 1035 and 1036 have no member.
        /// </summary>
        STMAX_CD_CCODICE_DATO_REALE				=	1036,
        /// <summary>
        /// Left lane n has code 20000 + n for n from 0 to 9. For example, lane 4 is 20004. MAX,
        /// 20010, is one past the last lane.
        /// </summary>
        STMIN_CD_CCODICE_DATO_CORSIASX			=	20000,
        STCORSIASX0								=	20000,
        STCORSIASX1								=	20001,
        STCORSIASX2								=	20002,
        STCORSIASX3								=	20003,
        STCORSIASX4								=	20004,
        STCORSIASX5								=	20005,
        STCORSIASX6								=	20006,
        STCORSIASX7								=	20007,
        STCORSIASX8								=	20008,
        STCORSIASX9								=	20009,
        STMAX_CD_CCODICE_DATO_CORSIASX			=	20010,
        /// <summary>
        /// Right lane n has code 10000 + n, so lane 3 is 10003. These codes are numerically below
        /// the left lanes even though they are listed after them.
        /// </summary>
        STMIN_CD_CCODICE_DATO_CORSIADX			=	10000,
        STCORSIADX0								=	10000,
        STCORSIADX1								=	10001,
        STCORSIADX2								=	10002,
        STCORSIADX3								=	10003,
        STCORSIADX4								=	10004,
        STCORSIADX5								=	10005,
        STCORSIADX6								=	10006,
        STCORSIADX7								=	10007,
        STCORSIADX8								=	10008,
        STCORSIADX9								=	10009,
        STMAX_CD_CCODICE_DATO_CORSIADX			=	10010,
        /// <summary>
        /// These three codes, 1032–1034, fall inside the real range 1000–1036 although they are
        /// listed after the lane codes.
        /// </summary>
        STCOEFF_RID_ALL							=	1034,
        STCOEFF_ARCO							=	1033,
        STCOEFF_RID								=	1032
    }
}
