/*
 * Declares the integer codes and interfaces through which managed callers read and write data on
 * CAD geometry objects. Data codes sit in separate numeric blocks: 22000s for platform, 22150s for
 * geometry, 22300s for speeds, 22400s for alignments, 22450s for other data and 22500s for
 * polylines. An object implementing ICDObjectMgd hands values out through getDato into a
 * caller-supplied DatoMgd and takes them back through setDato. It lists its codes into an
 * ArrayList through getCodici and raises DatoChanged through DatoEventHandler. All these methods
 * take plain int, so enum members are cast when passed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CADFunctions;

#pragma warning disable 1591

namespace Quatania
{
  namespace CDGeomMgd
  {
    /// <summary>
    /// Codes run without gaps from 22450 to 22464; NON_ASSEGNATO_ lies far outside every other
    /// block in this file.
    /// </summary>
    public enum AltriDati {
		DESCRIZIONE = 22450,
		NUMERO_VERIFICHE = 22451,
		TIPO_ELEMENTO = 22452,
		INDICE = 22453,
		VERIFICA_COMPLESSIVA_ELEMENTO = 22454,
		VALORE_CODICE = 22455,
		INFO_CDPX = 22456,
		INFO_CDSE = 22457,
		INFO_CDRR = 22458,
		NOME_VERTEX = 22459,
		LEGGE_VERTEX = 22460,
		LAYER = 22461,
		NOME_BLOCCO = 22462,
		TIPO_LINEA = 22463,
		COLORE = 22464,
		NON_ASSEGNATO_ = 999999999
    };
    
    /// <summary>
    /// Only CM_DEFAULT is explicit, so the rest count up from it: CM_CALCOLO_ROTAZIONI is 7000,
    /// CM_EDITOR_SEZTIPO 7001 and TABLEANDINDEX 7002. Inserting a member in between shifts the
    /// later values.
    /// </summary>
    public enum CDCommand {
      CM_DEFAULT = 6999,
      CM_CALCOLO_ROTAZIONI,
      CM_EDITOR_SEZTIPO,
      TABLEANDINDEX
    };
    
    /// <summary>
    /// Each member is a distinct single bit, so several can be OR-ed into one int and tested with
    /// AND. For example CDUPDATE_PLAN_SEZ | CDUPDATE_TRAC_DIN is 9, and 9 &amp; 8 is nonzero. No
    /// member uses bit 2 (value 4). Without a Flags attribute, ToString on a combined value such as
    /// 9 prints the number.
    /// </summary>
    public enum CDUpdate {
      CDUPDATE_PLANIMETRIA_PROGETTO = (1 << 18),	// 262144
      CDUPDATE_MODELLO_TRACCIATO = (1 << 17), 	// 131072
      CDUPDATE_BLOCCA_SEZIONI_ORTOGONALI_ASSE = (1 << 16), 	// 65536
      CDUPDATE_POL3D_DA_POLPROF = (1 << 15), 	// 32768
      CDUPDATE_SCARPATE = (1 << 14), 	// 16384
      CDUPDATE_POL3D_DA_POL2D = (1 << 13), 	// 8192
      CDUPDATE_POLPROF_LIV_PROG = (1 << 12), 	// 4096
      CDUPDATE_POLPROF_DA_MOD = (1 << 11), 	// 2048
      CDUPDATE_POLPROF_DA_POL3D = (1 << 10), 	// 1024
      CDUPDATE_POL3D_ES_MOD_SEZ = (1 << 9), 	// 512
      CDUPDATE_POL3D_ES_MOD_TRAC = (1 << 8), 	// 256
      CDUPDATE_SEZ_AUT = (1 << 7),  	// 128
      CDUPDATE_POL_EST_IN_CART = (1 << 6),  	// 64
      CDUPDATE_CART_SEZ = (1 << 5),  	//32
      CDUPDATE_PROF_SEZ = (1 << 4),  	// 16
      CDUPDATE_PLAN_SEZ = (1 << 3),  	// 8 tutti i tracciati
      CDUPDATE_DIS_CIGLI = (1 << 1), 	// 2 tracciato di riferimento
      CDUPDATE_TRAC_DIN = (1 << 0)   	// 1 tracciato dinamico
    };

    /// <summary>
    /// Alignment data codes, with no gaps from 22400 to 22406.
    /// </summary>
    public enum DatiTracciato {
		NOMETRACCIATO = 22400,
		DISEGNO_IN_USCITA = 22401,
		PASSO_TRACCIATO = 22402,
		NOMETRACCIATOINTERNO = 22403,
		DATO_TIPO_TRACCIATO = 22404,
		NOME_INTERNO_INTERSEZIONE = 22405,
		NOME_INTERSEZIONE = 22406
    };

    /// <summary>
    /// Signature of the DatoChanged event on ICDObjectMgd: handlers receive the raising object as
    /// sender and a DatoEventArgs.
    /// </summary>
    public delegate void DatoEventHandler(object sender, DatoEventArgs e);
    
    /// <summary>
    /// ESTESA_U_MISURA is 0, below ESTESA at 1. After BREVE at 2 the members count up, so
    /// BREVE_U_MISURA is 3 and STRINGA_DECIMALI is 8.
    /// </summary>
    public enum Desc {
      ESTESA = 1,
      ESTESA_U_MISURA = 0,
      BREVE = 2,
      BREVE_U_MISURA,
      U_MISURA,
      STRINGA_VALORE,
      STRINGA_FORMATO,
      STRINGA_FORMATO_U_MISURA,
      STRINGA_DECIMALI
    };
    
    /// <summary>
    /// Speed codes in the 22300 block.
    /// </summary>
    public enum Dinamica {
		VELOCITA = 22300,
		VELOCITAMASSIMA = 22301,
		VELOCITAMINIMA = 22302,
		VELOCITA_INIZIO = 22302,
		VELOCITA_FINE = 22302,
    };

    /// <summary>
    /// Values are explicit and not contiguous (1, 2, 6–8, 10–12, 20, 21, 51, 61, 70), and
    /// declaration order differs from numeric order. Tests should therefore compare members, not
    /// ranges.
    /// </summary>
    public enum ElementoPlanimetrico {
		EL_RETTIFILO = 1,
		EL_ARCO = 2,
		EL_CLOTOIDE = 6,
		EL_FLESSOCLOT = 7,
		EL_CLOTOIDECONT = 8,
		EL_PARABOLA = 10,
		EL_FLESSOPARAB = 11,
		EL_PARABOLACONT = 12,
		EL_CURVA51 = 51,
		EL_CURVA61 = 61,
		EL_CURVA70 = 70,
		EL_TRANSIZIONE = 20,
		EL_CONTINUITA = 21
    };
    
    /// <summary>
    /// Geometry codes, with no gaps from 22150 to 22177. Start and end pairs sit next to each
    /// other, e.g. X_PUNTO_INIZIO 22161 and X_PUNTO_FINE 22162.
    /// </summary>
    public enum Geometria {
		PROGRESSIVA = 22150,
		VERSOCURVA = 22151,
		RAGGIO = 22152,
		PROGRESSIVA_INIZIALE = 22153,
		PROGRESSIVA_FINALE = 22154,
		LUNGHEZZA = 22155,
		PARAMETRO_RACCORDO = 22156,
		RAGGIO_INIZIO = 22157,
		RAGGIO_FINE = 22158,
		PUNTO_INIZIO = 22159,
		PUNTO_FINE = 22160,
		X_PUNTO_INIZIO = 22161,
		X_PUNTO_FINE = 22162,
		Y_PUNTO_INIZIO = 22163,
		Y_PUNTO_FINE = 22164,
		AZIMUTH_INIZIO = 22165,
		AZIMUTH_FINE = 22166,
		PUNTO = 22167,
		X_PUNTO = 22168,
		Y_PUNTO = 22169,
		Z_PUNTO = 22170,
		BULGE = 22171,
		CENTRO = 22172,
		X_CENTRO = 22173,
		Y_CENTRO = 22174,
		Z_CENTRO = 22175,
		ANGOLO_DIREZIONE = 22176,
		AZIMUTH = 22177
    };
    
    /// <summary>
    /// Shared contract of data-bearing objects. getDato fills a DatoMgd the caller supplies for one
    /// code, setDato writes one back, and the getCodici overloads fill the caller's ArrayList.
    /// </summary>
    public interface ICDObjectMgd
    {
      /// <summary>
      /// U1 marshals the bool as a single byte across the unmanaged boundary.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool isValido();
      int isA(int tipo);
      int getICDObjectType();
      int getCDIstanceType();
      int getDato(int tipo_dato, DatoMgd datoMgd);
      int setDato(DatoMgd dato);
      int setDato(DatoMgd dato, int ricalcola_tutto);
      int getCodici(ArrayList arrayCodici);
      int getCodici(ArrayList arrayCodiciMgd, ref IParametri parametriMgd); 
      int getCodici(ArrayList arrayCodiciMgd, ref IParametri parametriMgd, int richiedente); 
      String getDescrizioneTipo();
      String getDescrizioneDato(int tipo_dato);
      String getDescrizioneDato(int tipo_dato, int tipo_descrizione);
      String getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali);
      ICDObjectMgd getCopia();
      void liberaPtr();
      event DatoEventHandler DatoChanged;
      
      /// <summary>
      /// Nested in the interface, which needs C# 8 or later; callers write
      /// ICDObjectMgd.CdInterfaceTypes. Values start at 5000.
      /// </summary>
      public enum CdInterfaceTypes
      {
        OT_ICOBJECT = 5000,
        OT_ICTRACCIATO = 5001,
        OT_CPROFILO = 5002,
        OT_CNORMA = 5003,
        OT_ICASSECPOINT_CONTAINER = 5004,
        OT_ICASSECPOINT = 5005,
        OT_ICPOLILINEA = 5006,
        OT_ICDATI = 5007,
        OT_ICDEVENTARGS = 5008,
        OT_ICPARAMETRI = 5009,
        OT_ICDOBJECT_GROUP = 5010,
        OT_ICDOBJECT_GROUPMEMBER = 5011,
        OT_ICSEGMENTOTR = 5012,
        OT_ICSERIE = 5013,
        OT_ICPROCEDURE = 5014,
        OT_ICVERIFICA = 5015,
        OT_ICBITDATO = 5016,
        OT_ICDATAPOINT = 5017,
        OT_ICVERTEX = 5018,
        OT_ICSEZIONETIPO = 5019,
        OT_ICSEZIONETIPOBLOCCO = 5020,
        OT_ICSEZIONETIPOAMBIENTE = 5021,
        OT_ICRANGE = 5022,
        OT_ICCOMBO = 5024,
        OT_ICTEXT = 5025,
        OT_ICIMAGE = 5026
      }

      /// <summary>
      /// Values are grouped by hundreds per family: 1300s alignment, profile and segment, 1400s
      /// containers, 1500s section points, 1600s polylines, and so on. The IS_CNORMA members before
      /// CIRCUMVESUVIANA count up from 0, giving 0 to 4, so the explicit 5 continues that run; the
      /// road standards restart at 1000.
      /// </summary>
      public enum CdIstanceTypes
      {
        IS_CTRACCIATO = 1300,
        IS_CPROFILO = 1301,
        IS_CSEGMENTOTR = 1302,
        IS_CNORMA_RFI1987 = 0,
        IS_CNORMA_RFI_AV,
        IS_CNORMA_RFI2006PROGETTAZIONE,
        IS_CNORMA_RFI2006ESISTENTI,
        IS_CNORMA_TRENTINO,
        IS_CNORMA_CIRCUMVESUVIANA = 5,
        IS_CNORMA_ITACNR1980 = 1000,
        IS_CNORMA_ITADM2001 = 1001,
        IS_CNORMA_ROMASRO2001 = 1003,
        IS_CONTAINER = 1400,
        IS_CONTAINER_PUNTI_ASSE = 1401,
        IS_CONTAINER_CORSIE_ALLARGAMENTI = 1402,
        IS_CASSECPOINT_ROTAZIONI = 1500,
        IS_CASSECPOINT_SOPRAELEVAZIONI = 1501,
        IS_CASSECPOINT_ALLARGAMENTI_STRADA = 1502,
        IS_CASSECPOINT_ALLARGAMENTI_FERROVIA = 1503,
        IS_CASSECPOINT_CORSIE_STRADA = 1504,
        IS_CASSECPOINT_PUNTI_ASSE = 1505,
        IS_CASSECPOINT_BANCHINE = 1506,
        IS_CASSECPOINT_MARCIAPIEDI = 1507,
        IS_CASSECPOINT_PIATTAFORMA_STRADA = 1508,
        IS_CASSECPOINT_PIATTAFORMA_FERROVIA = 1509,
        IS_CPOLILINEA_DATIPOLI = 1600,
        IS_CPOLILINEA_LISTADATIPOLI = 1601,
        IS_CDOBJECT_GROUP = 1700,
        IS_CDOBJECT_GROUPMEMBER = 1701,
        IS_CDEVENTARGS_DATI_TABLE = 1800,
        /// <summary>
        /// Values 2000 and 2001 equal IParametri.TIPO.CODICIRECORD_CP_PIATTAFORMA and
        /// NUMERO_CORSIE, so an int from one enum compares equal to the other.
        /// </summary>
        IS_CPARAMETRI_CODICIRECORD_CP_PIATTAFORMA = 2000,
        IS_CPARAMETRI_NUMERO_CORSIE = 2001,
        IS_CPARAMETRI_CODICIRECORD_CP_PUNTI_ASSE = 2002,
        IS_CPARAMETRI_CODICIRECORD_CP_ALL_ALLOWED = 2003,
        IS_CPARAMETRI_CODICIRECORD_CP_NONE_ALLOWED = 2004,
        IS_CPARAMETRI_ICSEGMENTOTR = 2005,
        IS_CDATI_ROTAZIONI = 2200,
        IS_CDATI_SOPRAELEVAZIONI = 2201,
        IS_CDATI_ALLARGAMENTI_STRADA = 2202,
        IS_CDATI_ALLARGAMENTI_FERROVIA = 2203,
        IS_CDATI_CORSIE_STRADA = 2204,
        IS_CDATI_BANCHINE = 2205,
        IS_CDATI_MARCIAPIEDI = 2206,
        IS_CDATI_HCIGLI = 2207,
        IS_CSERIE = 2300,
        IS_CPROCEDURE = 2400,
        IS_CVERIFICA = 2500,
        IS_BITDATO_ROTAZIONI = 2501,
        IS_BITDATO_ALLARGAMENTI_STRADA = 2502,
        IS_BITDATO_PUNTI_ASSE = 2503,
        IS_BITDATO_PIATTAFORMA = 2504,
        IS_BITDATO_DISEGNOUSCITA = 2505
      }
    };
    
    /// <summary>
    /// Implicit values run from 1 (EV_RECORD_ADDED) to 6 (EV_NORMA_CHANGED). With no 0 member,
    /// default(NaturaEvento) matches no name.
    /// </summary>
    public enum NaturaEvento {
      EV_RECORD_ADDED = 1,
      EV_RECORD_CHANGED,
      EV_RECORD_REMOVED,
      EV_CHANGE_INIT,
      EV_CHANGE_END,
      EV_NORMA_CHANGED
    };
    
    /// <summary>
    /// Mixes three schemes: per-lane codes in the 10000 and 20000 blocks, platform data codes from
    /// 22000, and small side and interpolation selectors from -1 to 9.
    /// </summary>
    public enum Piattaforma {
      /// <summary>
      /// Each left member is its right counterpart plus 10000. For example CORSIADX is 10000 and
      /// CORSIASX 20000; ALLARGAMENTI_DX_E is 10050 and ALLARGAMENTI_SX_E 20050.
      /// </summary>
      CORSIADX = 10000,
      ALLARGAMENTI_DX_I = 10100,
      ALLARGAMENTI_DX_E = 10050,
      CORSIA_ALLARGATADX = 10150,
      CORSIASX = 20000,
      ALLARGAMENTI_SX_E = 20050,
      ALLARGAMENTI_SX_I = 20100,
      CORSIA_ALLARGATASX = 20150,
      /// <summary>
      /// Implicit numbering from 22000 gives N_CORSIESX 22001, CDMSG 22003 and LARGHEZZAINTERNADX
      /// 22013, so the explicit 22014 follows without a gap. From PENDENZATRASVERSALESX (22004)
      /// through MARCIAPIEDEDX (22035), each SX member is even and its DX partner is one higher.
      /// </summary>
      N_CARREGGIATE = 22000,
      N_CORSIESX,
      N_CORSIEDX,
      CDMSG,
      PENDENZATRASVERSALESX,
      PENDENZATRASVERSALEDX,
      PENDENZATRASVERSALEINTERNASX,
      PENDENZATRASVERSALEINTERNADX,
      SOPRAELEVAZIONESX,
      SOPRAELEVAZIONEDX,
      LARGHEZZASX,
      LARGHEZZADX,
      LARGHEZZAINTERNASX,
      LARGHEZZAINTERNADX,
      LARGHEZZACORRENTESX = 22014,
      LARGHEZZACORRENTEDX,
      LARGHEZZACORRENTEINTERNASX,
      LARGHEZZACORRENTEINTERNADX,
      /// <summary>
      /// 22018 to 22021 are left unused between the width and rotation-centre codes.
      /// </summary>
      CENTROROTAZIONESX = 22022,
      CENTROROTAZIONEDX,
      CENTROROTAZIONECORRENTESX,
      CENTROROTAZIONECORRENTEDX,
      HCIGLIO_SX = 22026,
      HCIGLIO_DX,
      HCIGLIO_INT_SX,
      HCIGLIO_INT_DX,
      BANCHINASX = 22030,
      BANCHINADX,
      BANCHINAINTERNASX,
      BANCHINAINTERNADX,
      MARCIAPIEDESX,
      MARCIAPIEDEDX,
      /// <summary>
      /// From here values are explicit and the even/odd SX–DX pairing no longer holds. For example
      /// ALLARGAMENTO_TOTALE_DX_E is 22040 and ROTAZIONE_INIZIO_SX 22048.
      /// </summary>
      ALLARGAMENTO_TOTALE_DX_E = 22040,
      ALLARGAMENTO_TOTALE_DX_I = 22041,
      ALLARGAMENTO_TOTALE_SX_I = 22042,
      ALLARGAMENTO_TOTALE_SX_E = 22043,
      SOPRAELEVAZIONE_INIZIO = 22044,
      SOPRAELEVAZIONE_FINE = 22045,
      ROTAZIONE_INIZIO_DX = 22046,
      ROTAZIONE_FINE_DX = 22047,
      ROTAZIONE_INIZIO_SX = 22048,
      ROTAZIONE_FINE_SX = 22049,
      PENDENZA_LONGITUDINALE = 22050,
      DISTANZA_ROTOLAMENTO = 22051,
      CORSIA_SUPPLEMENTARE_DX = 22052,
      CORSIA_SUPPLEMENTARE_SX = 22053,
      CORSIA_CENTRALE_LATODX = 22054,
      CORSIA_CENTRALE_LATOSX = 22055,
      CORSIA_CENTRALE = 22056,
      BANCHINA_INTERSEZIONE_SX = 22057,
      BANCHINA_INTERSEZIONE_DX = 22058,
      SCARTAMENTO = 22059,
      /// <summary>
      /// SINISTRA and DESTRA are -1 and +1, opposite in sign. INTERNO, ESTERNO and the
      /// interpolation selectors take 2 to 9 and collide with no other member here.
      /// </summary>
      SINISTRA = -1,
      DESTRA = 1,
      INTERNO = 2,
      ESTERNO = 3,
      TIPO_INTERPOLAZIONE = 4,
      TIPO_INTERPOLAZIONE_ALLARGAMENTI = 5,
      TIPO_INTERPOLAZIONE_ROTAZIONI = 6,
      TIPO_INTERPOLAZIONE_CORSIE = 7,
      TIPO_INTERPOLAZIONE_SOPRAELEVAZIONI = 8,
      TIPO_INTERPOLAZIONE_BANCHINE = 9
    };

    /// <summary>
    /// Negative values keep these two codes apart from every positive data code in this file.
    /// </summary>
    public enum Tempo {
      DATA_CREAZIONE = -88888888,
      DATA_MODIFICA =  -88888889
    }

    /// <summary>
    /// Has the same getDato, setDato and getCodici shape as ICDObjectMgd but does not derive from
    /// it, and isValido here returns int.
    /// </summary>
    public interface IParametri
    {
      int isValido();
      int isA(int tipo);
      int getTipo();
      String getDescrizioneTipo();
      /// <summary>
      /// The IParametri is passed by ref here and in getAllCodici, so the callee may replace the
      /// caller's reference.
      /// </summary>
      int getCodici(ArrayList arrayCodici, ref IParametri parametri);
      int getElencoCodici(int tipo_CDatoRES, ArrayList arrayCodici);
      int getDato(int tipo_dato, DatoMgd datoMgd);
      String getDescrizioneDato(int tipo_dato);
      String getDescrizioneDato(int tipo_dato, int tipo_descrizione);
      String getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali);
      int setDato(DatoMgd dato);
      int setDato(DatoMgd dato, int ricalcola_tutto);
      int isAllowed(int enumallowed);
      int getAllCodici(System.Collections.ArrayList arrayCodiciMgd, ref IParametri parametri);
      int setDatoAt(int index, DatoMgd datoMgd);

      public enum TIPO
      {
        // tipi concreti
        CODICIRECORD_CP_PIATTAFORMA = 2000,
        NUMERO_CORSIE,
      }

      /// <summary>
      /// ADD_RECORD_PROFILO is 1 and the rest count up to CHANGE_ICDATI_PROFILO at 6.
      /// </summary>
      public enum ALLOWED
      {
        ADD_RECORD_PROFILO = 1,       // vedere la bit_allowed incapsulata
        REMOVE_RECORD_PROFILO,        // vedere la bit_allowed incapsulata
        ADD_RECORD,
        REMOVE_RECORD,
        CHANGE_ICDATI,
        CHANGE_ICDATI_PROFILO,
      }
    };
    
    /// <summary>
    /// Adds no methods to ICDObjectMgd. Dato lists polyline codes from 22500 (POL_LAYER) to 22503
    /// (POL_NUM_VERTEX).
    /// </summary>
    public interface IPolilinea : ICDObjectMgd
    {
      public enum Dato
      {
        POL_LAYER = 22500,
        POL_NAME,
        POL_LENGTH,
        POL_NUM_VERTEX
      }
    };

    public interface IBitDato : ICDObjectMgd
    {
      /// <summary>
      /// Fills the caller's ArrayList and returns an int, in the same way as the getCodici methods.
      /// </summary>
      int getListaBit(System.Collections.ArrayList bits);
    };
    
  }
}
