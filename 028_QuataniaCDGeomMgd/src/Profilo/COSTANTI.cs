/*
 * Profile codes. Four speed and verification settings sit at 1000–1003. Profile entities and their
 * data use sparse codes from 3102 to 3147.
 */
namespace Quatania.CDGeomMgd.Profilo
{
    public enum COSTANTI
    {
        VELOCITA_PROGETTO				= 1000,
        VERIFICA_SORPASSO				= 1001,
        VELOCITA_PROGETTO_UTENTE		= 1002,
        PERMETTI_VERIFICA_SORPASSO		= 1003,

        /// <summary>
        /// The profile codes are not contiguous; for example, 3104, 3106 and 3108 have no member.
        /// </summary>
        PROFILO							= 3102,
        PROFILO_STRADALE				= 3103,
        PROFILO_FERROVIARIO				= 3105,
        VERTICE							= 3107,
        RACCORDO						= 3109,
        ARCO							= 3110,
        RACCORDO_CIRCOLARE				= 3111,
        RACCORDO_PARABOLICO				= 3112,
        RACCORDO_CIRCOLARE_STRADALE		= 3113,
        RACCORDO_PARABOLICO_STRADALE	= 3114,
        RAGGIO							= 3117,
        RAGGIO_OSCULATORE				= 3118,
        PUNTO_INIZIO_RAC				= 3119,
        PUNTO_FINE_RAC					= 3120,
        IS_CONCAVO						= 3126,
        PENDENZA						= 3128,
        DIFFERENZA_PENDENZA				= 3129,
        PUNTO_PASSAGGIO					= 3136,
        PROG_VERTICE					= 3139,
        PROG_RACCORDO					= 3140,
        PROG_LIVELLETTA					= 3141,
        SVILUPPO						= 3142,
        TIPO_RACCORDO					= 3143,
        TIPO_PROFILO					= 3144,
        TIPO_ENTITA						= 3146,
        DELTA_X_RACCORDO				= 3147
    }
}
