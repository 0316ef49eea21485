namespace Quatania.CDGeomMgd.Serie
{
    /// <summary>
    /// Codes of the info chart: the point count, then X, Y and text of the point whose index is
    /// in DatoMgd.intero; the same codes as SERIE_DATA.
    /// </summary>
    public enum CDInfoDataCode
    {
        INFO_POINTS_NUMBER = (int)SERIE_DATA.DATA_COUNT,
        INFO_POINT_X = (int)SERIE_DATA.DATA_POINT_X,
        INFO_POINT_Y = (int)SERIE_DATA.DATA_POINT_Y,
        INFO_POINT_TEXT = (int)SERIE_DATA.POINT_DESCRIPTION
    }
}
