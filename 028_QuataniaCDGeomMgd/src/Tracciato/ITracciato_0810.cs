using System;
using System.Text;
using Quatania.CDGeomMgd.DatiTable;
using System.Collections;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd.GestOggetto;

namespace Quatania.CDGeomMgd.Tracciato
{
	/// <summary>
	/// ITracciato_0810 descrive i metodi specifici di un tracciato per i tronchi 08 e 10
	/// </summary>
	public interface ITracciato_0810 : ITracciato_8
	{
		/// <summary>
		/// Removes the platforms reached through the given iterator and refreshes the rest. It
		/// returns an int status code. The overloads in this file that document their return use a
		/// value greater than 0 for success and 0 or less for an error.
		/// </summary>
		int EliminaAggiornaPiattaforma(IPiattaformaIterator_8 Piatt_da_eliminare);
		/// <summary>
		/// Adds the platforms reached through the given iterator and refreshes the rest. It returns
		/// an int status code in the same way as the removal.
		/// </summary>
		int AggiungiAggiornaPiattaforma(IPiattaformaIterator_8 Piatt_da_aggiungere);
		/// <summary>
		/// Loads the alignment from a numeric identifier. The identifier is a long, so do not
		/// narrow it to int on the way in.
		/// </summary>
		int caricaDaId(long tracIdLong);
		/// <summary>
		/// Returns a raw native address for the underlying object. The garbage collector does not
		/// track an IntPtr, so keep this managed object alive for as long as the pointer is used.
		/// </summary>
		IntPtr getUnmanagedPtr();
		/// <summary>
		/// Picks a data table by an int type code. The valid codes are not listed in this contract.
		/// </summary>
		IDatiTable getDatiTable(int tipo);
		/// <summary>
		/// Returns another object of the same interface type. Callers work on the copy when they
		/// need to leave this alignment unchanged.
		/// </summary>
		ITracciato_0810 getCopia();
		/// <summary>
		/// Refreshes the drawing with no arguments. The aggiornaDisegnoAltro overloads below add a
		/// change mask and command codes.
		/// </summary>
		int aggiornaDisegno();
		/// <summary>
		/// Takes the control-point kind as a plain int code, together with the profile object the
		/// calculation is done against.
		/// </summary>
		int CalcolaContainer(int enum_TIPOPUNTOCONTROLLO, IGestioneOggettoMgd ObjProfilo);
		/// <summary>
		/// The fullest overload. The shorter ones below drop the number of decimals, then the
		/// description kind, and leave their values to the implementation.
		/// </summary>
		string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali);
		string getDescrizioneDato(int tipo_dato, int tipo_descrizione);
		string getDescrizioneDato(int tipo_dato);
		/// <summary>
		/// ricalcola_tutto is an int used as a flag, so any convention for true and false belongs
		/// to the implementation.
		/// </summary>
		int setDato(DatoMgd datoMgd, int ricalcola_tutto);
		/// <summary>
		/// Command and event nature arrive as int codes. The event payload is the base EventArgs
		/// type, so implementations must cast it to the concrete type they expect.
		/// </summary>
		int gestisciEvento(int enum_command, int enum_naturaevento, EventArgs evento);
		IGroup getGroup(int tipo);
		/// <summary>
		/// The callee fills the caller's untyped ArrayList and writes the style path into the
		/// StringBuilder. Pass empty instances if earlier contents must not mix with the new ones.
		/// riempi_serie is an int flag.
		/// </summary>
		int getIProcedures(int GraphViewType_ProcedureCode, ArrayList procedures, int riempi_serie, StringBuilder stylepath);
		/// <summary>
		/// Returns the object that handles the profile title block, using the same object type that
		/// CalcolaContainer and getCopiaProfiliProgetto take.
		/// </summary>
		IGestioneOggettoMgd getCartiglioProfilo();
		/// <summary>
		/// Links one design profile. The overload below links separate left and right profiles.
		/// </summary>
		int AssociaProfiliProgetto(IPolilinea profiloMgd);
		int AssociaProfiliProgetto(IPolilinea profiloMgd, IPolilinea profiloDxMgd);
		/// <summary>
		/// Both out parameters must be assigned by every implementation before it returns.
		/// objProfMgd is the profile object the copies are taken from.
		/// </summary>
		int getCopiaProfiliProgetto(ref IPolilinea profiloMgd, ref IPolilinea profiloDxMgd, IGestioneOggettoMgd objProfMgd);
		/// <summary> 
		///  Questo metodo serve a richiedere l'aggiornamento completo del disegno del tracciato, comprendente profilo lato
		/// sinistro, profilo lato destro, carteglio, atlante trasversali </summary>
		/// <returns> </returns>
		int aggiornaDisegnoAltro();
		/// <summary> 
		///   Questo metodo serve a richiedere l'aggiornamento del disegno del tracciato, e dei sui elementi
		///   grafici associati, con maschera di modifica </summary>
		/// <param name="enumCDUpdate">maschera di modifica </param>
		/// <returns> </returns>
		int aggiornaDisegnoAltro(long enumCDUpdate);
		/// <summary> 
		///   Questo metodo serve a richiedere l'aggiornamento del disegno del tracciato, e dei sui elementi
		///   grafici associati, con maschera di modifica e codice di tipo modifica </summary>
		/// <param name="enumCDUpdate">maschera di modifica </param>
		/// <param name="enum_tipo_modifica">codice di tipo modifica </param>
		/// <returns> </returns>
		int aggiornaDisegnoAltro(long enumCDUpdate, int enum_tipo_modifica);
		/// <summary> 
		///   Questo metodo serve a richiedere l'aggiornamento del disegno del tracciato, e dei sui elementi
		///   grafici associati, con maschera di modifica, codice di tipo modifica e codice di stato del comando </summary>
		/// <param name="enumCDUpdate">maschera di modifica </param>
		/// <param name="enum_tipo_modifica">codice di tipo modifica </param>
		/// <param name="enumCDCOMMAND_cmtype">codice di stato del comando </param>
		/// <returns> </returns>
		int aggiornaDisegnoAltro(long enumCDUpdate, int enum_tipo_modifica, int enumCDCOMMAND_cmtype);
		/// <summary> 
		///  Questo metodo calcola un dato sul tracciato a partire dalla progressiva senza averlo prima caricato </summary>
		/// <param name="datoMgd"> dato calcolato </param>
		/// <returns> attesa valore > 0, errore valore &lt;=0 </returns>
		int getDato(DatoMgd datoMgd);
		/// <summary> 
		///  Questo metodo calcola un dato sul tracciato a partire dalla progressiva senza averlo prima caricato </summary>
		/// <param name="tipo_dato"> tipo del dato, può fare riferimento alla seguente tabella: </param>
		/// <Column1>tipo</Column1>
		/// <Column2> dato </Column2>
		/// <Column3> caratteristiche </Column3>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_azimuthplani</Column2>
		/// <Column3>Azimuth planimetrico del tracciato alla progressiva</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_pianatx</Column2>
		/// <Column3>X planimetrico del tracciato alla progressiva</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_pianaty</Column2>
		/// <Column3>Y planimetrico del tracciato alla progressiva</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_plano</Column2>
		/// <Column3>Quota planimetrica del tracciato alla progressiva</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_tipobase</Column2>
		/// <Column3>Tipo base del tracciato alla progressiva</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_azimuthpianax</Column2>
		/// <Column3>Azimuth della retta passante per due punti adiacenti distanti 30 cm</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_tangenza</Column2>
		/// <Column3>True o False se il tracciato alla progressiva è tangente o no</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_asingress</Column2>
		/// <Column3>Autodecodificato</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_azimuthasav</Column2>
		/// <Column3>Azimuth planimetrico dell'asse di avanzamento, sempre riferito al punto verde</Column3>
		/// </row>
		/// <row>
		/// <Column1>Tipo_Base_TRACCIATO</Column1>
		/// <Column2>CD_azimuthinc</Column2>
		/// <Column3>Azimuth generatico dell'asse di avanzamento </Column3>
		/// </row>
		/// <param name="prog"> valore della progressiva </param>
		/// <param name="result"> indice di errore del metodo </param>
		/// <returns> DatoMgd </returns>
		DatoMgd getDato(int tipo_dato, double prog, ref int result);
		/// <summary> 
		///  Questo metodo serve a ricavare l'indice del segmento a cui appartiene il punto passato in ingresso </summary>
		/// <param name="punto"> </param>
		/// <param name="progressiva"> </param>
		/// <returns> int </returns>
		int getDatiSuPunto(IPoint3DMgd punto, ref double progressiva);
		/// <summary> 
		///  Questo metodo recupera dei dati sul tracciato in base ad un punto assegnato nello spazio </summary>
		/// <param name="punto"> </param>
		/// <param name="progressiva"> </param>
		/// <param name="distanza"> </param>
		/// <param name="punto_proiettato"> </param>
		/// <param name="azimuth"> </param>
		/// <param name="centro"> </param>
		/// <param name="raggio"> </param>
		/// <returns> int </returns>
		int getDatiSuPunto(IPoint3DMgd punto, ref double progressiva, ref double distanza, IPoint3DMgd punto_proiettato, ref double azimuth, IPoint3DMgd centro, ref double raggio);
		/// <summary> 
		///  Questo metodo serve a ricavare svariati dati dal tracciato, riconoscendo in automatico il segmento
		/// di tracciato spettante alla progressiva </summary>
		/// <param name="progressiva"> </param>
		/// <param name="punto_su_tracciato"> </param>
		/// <param name="azimuth"> </param>
		/// <param name="centro"> </param>
		/// <param name="raggio"> </param>
		/// <returns> int </returns>
		int getDatiAProg(double progressiva, IPoint3DMgd punto_su_tracciato, ref double azimuth, IPoint3DMgd centro, ref double raggio);
	}
}

namespace Quatania.CDGeomMgd.Tracciato
{

    #region Enumerazioni

    /// <summary>
    /// maschera di modifica degli elementi del tracciato, da applicare ad un tracciato caricato in memoria, ed in seguito alla modifica dei dati inseriti per esso
    /// </summary>
    public enum TIPO_MODIFICA
    {
        /// <summary>
        /// nessun aggiornamento
        /// </summary>
        MOD_NIENTE = 0x00,
        /// <summary>
        /// modifica del nome del tracciato
        /// </summary>
        MOD_NOME = 0x01,
        /// <summary>
        /// modifica della progressiva iniziale
        /// </summary>
        MOD_PROGI = 0x02,
        /// <summary>
        /// modifica della normativa associata
        /// </summary>
        MOD_NORMA = 0x04,
        /// <summary>
        /// modifica della geometria planimetrica e altimetrica
        /// </summary>
        MOD_GEOMETRICA = 0x08,
        /// <summary>
        /// modifica del nome delle curve
        /// </summary>
        MOD_NOME_CURVA = 0x10,
        /// <summary>
        /// modifica della geometria degli assi secondari e delle piattaforme
        /// </summary>
        MOD_GEOMETRIA_TRASVERSALE = 0x20,
        /// <summary>
        /// modifica di tutto
        /// </summary>
        MOD_TUTTO = 0x7fffffff
    }

    /// <summary>
    /// gruppi di segmenti di tracciato
    /// </summary>
    public enum SEG_TIPO_ENUM
    {
        /// <summary>
        /// tipo parabola di continuità
        /// </summary>
        SEG_PARABOLA_CONTINUITA = 12,
        /// <summary>
        /// tipo parabola
        /// </summary>
        SEG_PARABOLA = 10,
        /// <summary>
        /// tipo clotoide di continuità  
        /// </summary>
        SEG_CLOTOIDE_CONTINUITA = 8,
        /// <summary>
        /// tipo clotoide 
        /// </summary>
        SEG_CLOTOIDE = 6,
        /// <summary>
        /// tipo arco 
        /// </summary>
        SEG_ARCO = 2,
        /// <summary>
        /// tipo rettilineo 
        /// </summary>
        SEG_RETTIFILO = 1
    }

    /// <summary>
    /// proprietà dei segmenti di tracciato
    /// </summary>
    public enum SEGMENTOTR_ENUM
    {
        /// <summary>
        /// tipo del segmento (rettifilo, arco circolare, clotoide, clotoide di continuità, parabola, parabola di continuità..)
        /// </summary>
        SEG_TIPO = 0,
        /// <summary>
        /// descrizione
        /// </summary>
        SEG_DESCRIZIONE = 1,
        /// <summary>
        /// verso della curva (destroverso, sinistroverso)
        /// </summary>
        SEG_VERSO_CURVA = 2,
        /// <summary>
        /// progressiva di inizio del segmento
        /// </summary>
        SEG_PROG_INIZIO = 3,
        /// <summary>
        /// progressiva di fine del segmento
        /// </summary>
        SEG_PROG_FINE = 4,
        /// <summary>
        /// raggio di inizio del segmento
        /// </summary>
        SEG_RAGGIO_INIZIO = 5,
        /// <summary>
        /// raggio di fine del segmento
        /// </summary>
        SEG_RAGGIO_FINE = 6,
        /// <summary>
        /// punto di inizio del segmento
        /// </summary>
        SEG_PUNTO_INIZIO = 7,
        /// <summary>
        /// punto di fine del segmento
        /// </summary>
        SEG_PUNTO_FINE = 8,
        /// <summary>
        /// azimuth di inizio del segmento
        /// </summary>
        SEG_AZIMUTH_INIZIO = 9,
        /// <summary>
        /// azimuth di fine del segmento
        /// </summary>
        SEG_AZIMUTH_FINE = 10,
        /// <summary>
        /// sopraelevazione in inizio del segmento
        /// </summary>
        SEG_SOPRAELEVAZIONE_INIZIO = 11,
        /// <summary>
        /// sopraelevazione in fine del segmento
        /// </summary>
        SEG_SOPRAELEVAZIONE_FINE = 12,
        /// <summary>
        /// pendenza segmento in %
        /// </summary>
        SEG_PENDENZA = 13,
        /// <summary>
        /// parametro A
        /// </summary>
        SEG_PARAMETRO_A = 14,
        /// <summary>
        /// rotazione dx in inizio del segmento (azimuth)
        /// </summary>
        SEG_ROTAZIONE_INIZIO_DX = 15,
        /// <summary>
        /// rotazione dx in fine del segmento (azimuth)
        /// </summary>
        SEG_ROTAZIONE_FINE_DX = 16,
        /// <summary>
        /// rotazione sx in inizio del segmento (azimuth)
        /// </summary>
        SEG_ROTAZIONE_INIZIO_SX = 17,
        /// <summary>
        /// rotazione sx in fine del segmento (azimuth)
        /// </summary>
        SEG_ROTAZIONE_FINE_SX = 18,
        /// <summary>
        /// velocità tracciato in inizio del segmento
        /// </summary>
        SEG_VELOCITA_PR_INIZIO = 19,
        /// <summary>
        /// velocità tracciato in fine del segmento
        /// </summary>
        SEG_VELOCITA_PR_FINE = 20,
        /// <summary>
        /// velocità tracciato massima del segmento
        /// </summary>
        SEG_VELOCITA_PR_MASSIMA = 21,
        /// <summary>
        /// velocità di progetto
        /// </summary>
        SEG_VELOCITA = 22,
        /// <summary>
        /// indice di sicurezza
        /// </summary>
        SEG_INDICE = 23,
        /// <summary>
        /// numero di verifiche di sicurezza sul segmento
        /// </summary>
        SEG_NUMERO_VERIFICHE = 24,
        /// <summary>
        /// sviluppo del segmento
        /// </summary>
        SEG_SVILUPPO = 25
    }

    /// <summary>
    /// proprietà delle piattaforme usate come chiave di ordinamento
    /// </summary>
    public enum PIATTAFORMA_ENUM
    {
        /// <summary>
        /// progressiva piattaforma
        /// </summary>
        PROGRESSIVA = 21200
    }

    /// <summary>
    /// proprietà delle piattaforme del tracciato
    /// </summary>
    public enum PIAT_DATO
    {

        /// <summary>
        /// These six negative values only mark where the string, integer and real groups begin and
        /// end. Being negative, they can never collide with the real data codes, which all sit at
        /// 21000 and above.
        /// </summary>
        PIAT_ENUM_INIZIO_STRINGHE = -1000,

        /// <summary>
        /// Closes the string group. The string codes used are 21000, and its maximum is 21001.
        /// </summary>
        PIAT_ENUM_FINE_STRINGHE = -999,

        /// <summary>
        /// Opens the integer group. Its codes run from 21100 to 21102, and its maximum is 21103.
        /// </summary>
        PIAT_ENUM_INIZIO_INTERI = -998,

        /// <summary>
        /// Each group's MAX value sits exactly one above the highest code in that group. If you add
        /// a code, keep it below its group's maximum or raise the maximum with it.
        /// </summary>
        PIAT_ENUM_FINE_INTERI = -997,

        /// <summary>
        /// Opens the real-value group. PIAT_PROG is 21200 and the real maximum is 21201. The same
        /// 21200 is used as PIATTAFORMA_ENUM.PROGRESSIVA, so the sort key and the data code must
        /// change together.
        /// </summary>
        PIAT_ENUM_INIZIO_REALI = -996,

        /// <summary>
        /// Closes the real-value group. The marker values run in consecutive steps from -1000 to
        /// -995, so do not reuse any of them for data.
        /// </summary>
        PIAT_ENUM_FINE_REALI = -995,
        /// <summary>
        /// maxima codice dato delle stringhe
        /// </summary>
        PIAT_MAX_CD_CCODICE_DATO_STRINGA = 21001,
        /// <summary>
        /// massima codice dato dei valori interi
        /// </summary>
        PIAT_MAX_CD_CCODICE_DATO_INTERO = 21103,
        /// <summary>
        /// calcolo segmento delle piattaforme: CALC_ROT
        /// </summary>
        PIAT_CALC_ROT = 21102,
        /// <summary>
        /// calcolo segmento delle piattaforme : CALC_ALL
        /// </summary>
        PIAT_CALC_ALL = 21101,
        /// <summary>
        /// tipo piattaforma
        /// </summary>
        PIAT_TIPO_PIAT = 21100,
        /// <summary>
        /// progressiva piattaforma
        /// </summary>
        PIAT_PROG = 21200,
        /// <summary>
        /// stringa piattaforma
        /// </summary>
        PIAT_STRINGA = 21000,
        /// <summary>
        /// massimo codice dato dei valori reali
        /// </summary>
        PIAT_MAX_CD_CCODICE_DATO_REALE = 21201
    }

    /// <summary>
    /// tipo piattaforma del tracciato
    /// </summary>
    public enum PIAT_TIPO
    {
        /// <summary>
        /// tipo piattaforma ferroviaria
        /// </summary>
        PIAT_FERROVIARIA = -1,
        /// <summary>
        /// nessun tipo piattaforma specificato
        /// </summary>
        PIAT_STR = 999
    }

    /// <summary>
    /// se è necessario aggiornare i segmenti da disegnare delle piattaforme
    /// </summary>
    public enum PIAT_UTILITA
    {
        /// <summary>
        /// Zero refreshes the drawn segments of the given platform alone.
        /// </summary>
        NO_SEGUENTI = 0,
        /// <summary>
        /// One also refreshes the drawn segments of the platforms that follow it. The names are
        /// kept as they stand.
        /// </summary>
        ANCHE_SEGUENTI = 1
    }

    /// <summary>
    /// modalità del tracciato (ferrotranviario, carrabile)
    /// </summary>
    public enum TIPO_TRACCIATO
    {
        /// <summary>
        /// tracciato ferroviario
        /// </summary>
        TIPO_TRACCIATO_FERROVIARIO = 0,
        /// <summary>
        /// tracciato carrabile
        /// </summary>
        TIPO_TRACCIATO_STRADALE = 2
    }
    #endregion
}
