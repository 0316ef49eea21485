/*
 * Element types. -1 is none, and 1 to 5 cover the tangent and the curves.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDElemType
    {
        NoType =		-1,
        HTangent =		1,
        ConvexCirc =	2,
        ConcaveCirc =	3,
        ConvexParab =	4,
        ConcaveParab =	5
    }
}
