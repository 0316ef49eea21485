/*
 * A plain holder for one verification result, with public fields for its description, current and
 * limit values, value type, integer result and result string. K numbers four verification kinds
 * from 1 to 4. TIPO_RISULTATO runs from -1 to 3.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public class VerificaMgd
    {
        #region K
        public enum K
        {
            RAGGIO_MINIMO_ALTIMETRIA 		= 1,
            PENDENZA_MASSIMA_ALTIMETRIA 	= 2,
            SVILUPPO_MINIMO_LIVELLETTA 		= 3,
            SVILUPPO_MINIMO_RACCORDO_ALTIMETRIA	= 4,
        };
        #endregion K
        #region TIPO_RISULTATO
        public enum TIPO_RISULTATO
        {
            SCONOSCIUTO = -1,
            NO 		= 0,
            OK  	= 1,
            LIMITE  = 2,
            SCONSIGLIATO = 3
        };
        #endregion TIPO_RISULTATO

        public string descVerifica;
        public double valCorrente;
        public double valLimite;
        public int tipoValore;
        /// <summary>
        /// This is a plain int field, so any int can be stored; nothing ties it to TIPO_RISULTATO's
        /// range.
        /// </summary>
        public int risVerifica;

        public string stringaRisultato;
    }
}
