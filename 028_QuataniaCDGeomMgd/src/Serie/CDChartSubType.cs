/*
 * Chart subtypes 0 to 6. A value of 0 names no subtype.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDChartSubType
    {
        NoChartSubType =    0,
        No_desc         =   1,
        Desc            =   2,
        No_tacche       =   3,
        Tacche          =   4,
        CUMULATIVE      =   5,
        SEPARATE        =   6
    }
}
