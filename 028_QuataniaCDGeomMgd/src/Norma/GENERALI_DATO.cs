/*
 * General data codes. Positive codes cover 1–5 and 100–101. Negative codes from -1000 to -995 mark
 * where the string, integer and real sections start and end, and -994 is the bitmap code.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum GENERALI_DATO
    {
        TIPONORMA					=	1,
        NOMENORMA					=	3,
        TIPOSTRADA_LINEA			=	2,
        CODSTRADA_LINEA				=	101,
        DESCRIZIONETIPO				=	4,
        TIPOPERSONALIZZATO			=	5,
        CODNORMA					=	100,
        ENUM_INIZIO_STRINGHE		=	-1000,
        ENUM_FINE_STRINGHE			=	-999,
        ENUM_INIZIO_INTERI			=	-998,
        ENUM_FINE_INTERI			=	-997,
        ENUM_INIZIO_REALI			=	-996,
        ENUM_FINE_REALI				=	-995,
        NORME_BITMAP				=	-994
    }
}
