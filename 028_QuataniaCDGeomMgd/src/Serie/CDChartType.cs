/*
 * Chart types 0 to 14. A value of 0 names no type. The members mix plain names with CHART_TYPE_
 * prefixed names from 11 onward.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDChartType
    {
        NoChartType =       0,
        Polyline =          1,
        Bar =               2,   
        Tangent =           3,
        Chainage =          4,
        Polilinea_riferimenti = 5,
        Hectometer =        6,
        Info =              7,
        Tangent_transition = 8,
        Cake  =             9,
        Draw2D =            10,
        CHART_TYPE_PROGRESSIVE = 11,
        CHART_TYPE_DIFFVELOCITY = 12,
        CHART_TYPE_SPECIAL = 13,
        CHART_TYPE_MULTIFUNCTION = 14

    }
}
