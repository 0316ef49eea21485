/*
 * A standard object. Its type is set by a code, with an optional custom name, and it can be saved
 * as a custom standard with an overwrite flag. It loads and saves defaults and lists standard and
 * custom types. It describes a datum at three levels of detail, returns a copy and can make itself
 * current. calcolaDato runs a numbered function with input and output ArrayLists.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public interface INormaMgd : ICDObjectMgd
    {
        /// <summary>The description kinds (Desc) of a lane's data: its full description and its value.</summary>
        public static class NORMA_DESCRIZIONE_INDIRIZZO_MGD
        {
            /// <summary>
            /// Both constants are int casts of Desc members, so they can be passed directly as the
            /// int tipo_descrizione of getDescrizioneDato.
            /// </summary>
            public const int descrizione = (int)Desc.ESTESA, barcode = (int)Desc.STRINGA_VALORE;
        }
        int SalvaPersonalizzata(int sovrascrivi);
        int getCodNorma();
        int setTipo(int cod);
        int setTipo(int cod, string nome_persMgd);
        string getDescrizioneDato(int tipo_dato);
        string getDescrizioneDato(int tipo_dato, int tipo_descrizione);
        string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali);
        System.Collections.ArrayList getLISTATIPI();
        System.Collections.ArrayList getLISTATIPIPersonalizzati(int tipo);
        int LeggiDefaultNorma();
        int SalvaDefaultNorma();
        ICDObjectMgd getCopia();
        int setCNorma_Corrente();
        int calcolaDato(int funzione, System.Collections.ArrayList dati_in, System.Collections.ArrayList dati_out);
    }
}
