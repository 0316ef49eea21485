/*
 * A standard cross-section. setBlocco binds a typed block to a CAD object id and returns the
 * block. The section works in a virtual environment that it can compute and draw for a given
 * record. getMessaggiErrore returns its error messages.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public interface ISezioneTipo : ICDObjectMgd
    {
        ISezioneTipoBlocco setBlocco(ISezioneTipo.TipoBlocco tipo, Quatania.CADInterfaceMgd.IObjectIdMgd BlockId);
        ISezioneTipoAmbiente getAmbienteVirtuale();
        int CalcolaInAmbienteVirtuale();
        int GrDrawInAmbienteVirtuale(Quatania.CDGeomMgd.DatiTable.IDatiRecord recordCorrente);
        System.Collections.ArrayList getMessaggiErrore();

        #region TipoBlocco
        /// <summary>
        /// The five block kinds are numbered 0 to 4: a central one and right/left pairs for EM and
        /// SC.
        /// </summary>
        public enum TipoBlocco
        {
            CE = 0,
            EM_DX = 1,
            EM_SX = 2,
            SC_DX = 3,
            SC_SX = 4
        }
        #endregion TipoBlocco
    }
}
