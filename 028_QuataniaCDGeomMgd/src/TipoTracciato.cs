/*
 * Two alignment types, 0 and 2; the value 1 is not a member.
 */
namespace Quatania.CDGeomMgd
{
    public enum TipoTracciato
    {
        TIPO_TRACCIATO_FERROVIARIO = 0,
        TIPO_TRACCIATO_STRADALE	= 2
    }
}
