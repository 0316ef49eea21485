namespace Quatania.CDGeomMgd.Serie
{
    /// <summary>
    /// Serie data codes for the charts; the same codes as SERIE_DATA.
    /// </summary>
    public enum CDSerieDataCode
    {
        SERIE_COLOR = (int)SERIE_DATA.CDCOLOR
    }
}
