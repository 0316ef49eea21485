/*
 * Series data codes. Colour and line type are 2–3, point append and point are 4–5, and point
 * attributes run 6–13. Counts and procedure descriptors use 14–19.
 */
namespace Quatania.CDGeomMgd.Serie
{
    #region SERIE_DESCRIPTOR
    public enum SERIE_DATA
    {
        CDCOLOR=				2,
        LINETYPE =				3,
        DATA_POINT_APPEND =		4,
        DATA_POINT =			5,

        DATA_POINT_X =			6,
        DATA_POINT_Y =			7,
        DATA_POINT_EXTRA_Y =	8,
        DATA_POINT_ELEMTYPE =	9,
        POINT_COLOR =			10,
        POINT_DESCRIPTION =		11,
        POINT_DESC_POS =		12,
        POINT_STATE =			13,

        DATA_COUNT =			14,
        PROCEDURE_DESC =		15,
        PROCEDURE_CHARTTYPE =	16,
        PROCEDURE_CHARTTYPE_COUNT =	17,
        PROCEDURE_CHARTSUBTYPE =	18,
        PROCEDURE_CHARTSUBTYPE_COUNT =19,
        /// <summary>
        /// CODE is 1 even though it is listed last. Values 1 to 19 are each used once.
        /// </summary>
        CODE =					1
    }
    #endregion SERIE_DESCRIPTOR
}
