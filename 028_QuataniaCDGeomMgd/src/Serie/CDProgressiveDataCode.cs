namespace Quatania.CDGeomMgd.Serie
{
    /// <summary>
    /// Codes of the chainage chart: the point count, then X and Y of the point whose index is in
    /// DatoMgd.intero; the same codes as SERIE_DATA.
    /// </summary>
    public enum CDProgressiveDataCode
    {
        PROGRESSIVE_NUMBER_PRMS_CODE = (int)SERIE_DATA.DATA_COUNT,
        PROGRESSIVE_PARAMETER_X = (int)SERIE_DATA.DATA_POINT_X,
        PROGRESSIVE_PARAMETER_Y = (int)SERIE_DATA.DATA_POINT_Y
    }
}
