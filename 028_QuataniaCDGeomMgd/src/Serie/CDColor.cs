/*
 * Colour codes 1 to 11. Members are listed out of numeric order, so Red 2 precedes Green 4.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDColor
    {
        ByBlock =		1,
        Blue =			6,
        Green =			4,
        Cyan =			5,
        Red =			2,
        Magenta =		7,
        Yellow =		3,
        White =			8,
        Black =			9,
        ByLayer =		10,
        None =			11
    }
}
