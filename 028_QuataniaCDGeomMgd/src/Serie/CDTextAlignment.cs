/*
 * The value is 3 × row + column, with column 1–3 and row 0 inline, 1 over, 2 below. For example,
 * CenterBelow = 3 × 2 + 2 = 8.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDTextAlignment
    {
        Left =			1,
        Center =		2,
        Right =			3,
        LeftOver =		4,
        CenterOver =	5,
        RightOver =		6,
        LeftBelow =		7,
        CenterBelow =	8,
        RightBelow =	9
    }
}
