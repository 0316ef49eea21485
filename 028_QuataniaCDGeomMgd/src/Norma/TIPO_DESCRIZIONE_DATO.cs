/*
 * Nine description formats, 0 to 8, that combine extended or short text, unit of measure, value
 * and format strings.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum TIPO_DESCRIZIONE_DATO
    {
        ESTESA_U_MISURA = 0,
        ESTESA = 1,
        BREVE = 2,
        BREVE_U_MISURA = 3,
        U_MISURA = 4,
        STRINGA_VALORE = 5,
        STRINGA_FORMATO = 6,
        STRINGA_FORMATO_U_MISURA = 7,
        STRINGA_DECIMALI = 8
    }
}
