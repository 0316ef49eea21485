/*
 * Type codes: a base code at 999, then six codes numbered 2000 through 2005.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum COSTANTI_IS_A
    {
        NORMA_STRADALE				=	999,
        NORMA_STRADALE_ITALIANA		=	2000,
        ST_STRADA_UNICA_CORSIA		=	2001,
        ST_STRADA_2_O_PIU_CORSIE_SENSO_MARCIA	=	2002,
        IS_STANDARD					=	2003,
        IS_POSSIBILE_SORPASSO		=	2004,
        IS_STRADA_CON_DIAGRAMMA_VEL	=	2005
    }
}
