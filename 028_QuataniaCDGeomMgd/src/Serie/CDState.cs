/*
 * Point states: 0 no, 1 ok and 2 deprecated.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum CDState
    {
        NO 			= 0,    /* No			*/
        OK			= 1,    /* Ok			*/
        Deprecated	= 2        /* deprecato	*/
    }
}
