/*
 * A section environment whose GetCodici values select left, parameter or right code sets.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public interface ISezioneTipoAmbiente : ICDObjectMgd
    {
        #region GetCodici
        public enum GetCodici
        {
            CODICI_SCARPATA_SX = 1,
            CODICI_PARAMETRI = 2,
            CODICI_SCARPATA_DX = 3
        }
        #endregion GetCodici
    }
}
