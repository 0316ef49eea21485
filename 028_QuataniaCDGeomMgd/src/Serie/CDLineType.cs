/*
 * Line patterns 1 to 3: continuous, dotted and dashed.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDLineType
    {
        Continuous =	1,		/* Continuous	*/
        Dot =			2,		/* Dotted		*/
        Dash =			3		/* Dashed		*/
    }
}
