/*
 * Entity kinds: 1 static, 2 dynamic, 3 CIVIL3DALIGN.
 */
namespace Quatania.CDGeomMgd
{
    public enum TipoEntita
    {
        STATICO = 1,
        DINAMICO = 2,
        CIVIL3DALIGN = 3,
    }
}
