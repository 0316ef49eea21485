namespace Quatania.CDGeomMgd.Norma
{
    /// <summary>
    /// A design norm; a norm set through setTipo can be saved under a custom name by
    /// SalvaPersonalizzata.
    /// </summary>
    public interface INormaMgd : ICDObjectMgd
    {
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
        /// <summary>
        /// Inputs are read from dati_in and results are appended to dati_out, with funzione taken
        /// from CALCOLADATO.
        /// </summary>
        int calcolaDato(int funzione, System.Collections.ArrayList dati_in, System.Collections.ArrayList dati_out);
    }
}
