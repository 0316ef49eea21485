/*
 * A cursor over platform entries. next and prec move it, and isValido tests its position. getDato
 * reads a value, getCopiaNorma returns a standard copy, and getCopia returns another cursor.
 * IPiattaformaIterator_0810 adds reading and setting the standard, writing data, descriptions,
 * codes with parameters passed by ref, a type description and the underlying record.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Tracciato
{
    public interface IPiattaformaIterator_8
    {
        int getDato(DatoMgd dato);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
        void next();
        void prec();
        Quatania.CDGeomMgd.Norma.INormaMgd getCopiaNorma();
        IPiattaformaIterator_8 getCopia();
    }
    public interface IPiattaformaIterator_0810 : IPiattaformaIterator_8
    {
        Quatania.CDGeomMgd.Norma.INormaMgd getNorma();
        /// <summary>
        /// ricalcolaTutto is an int. UTILITA and Util both define 0 and 1 for not recalculating and
        /// recalculating everything.
        /// </summary>
        int setDato(DatoMgd datoMgd,int ricalcolaTutto);
        int setDato(DatoMgd datoMgd);
        int setNorma(Quatania.CDGeomMgd.Norma.INormaMgd norma);
        string getDescrizioneDato(int tipo_dato);
        string getDescrizioneDato(int tipo_dato,int tipo_descrizione);
        string getDescrizioneDato(int tipo_dato,int tipo_descrizione,int decimali);
        int getCodici(System.Collections.ArrayList arrayCodiciMgd, ref IParametri parametriMgd);
        string getDescrizioneTipo();
        Quatania.CDGeomMgd.DatiTable.IDatiRecord getDatiRecord();
    }
}
