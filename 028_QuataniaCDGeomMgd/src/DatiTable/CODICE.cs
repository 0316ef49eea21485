/*
 * Each code is a distinct single bit, from 0x1 to 0x10000. Several can therefore be OR-ed into one
 * int and tested with a bitwise AND. For example, COD_ROTAZIONE_CORRENTE |
 * COD_ALLARGAMENTO_CORRENTE = 0x1 | 0x80 = 0x81.
 */
namespace Quatania.CDGeomMgd.DatiTable
{
    public enum CODICE
    {
        COD_ROTAZIONE_CORRENTE					= 0x1,
        COD_ROTAZIONE_CRESCENTE					= 0x2,
        COD_ROTAZIONE_IN_CURVA					= 0x4,
        COD_ROTAZIONE_DECRESCENTE				= 0x8,
        COD_ROTAZIONE_FALDA_UNICA				= 0x10,
        COD_ROTAZIONE_PIANA						= 0x20,
        COD_CAMBIO_PIATTAFORMA					= 0x40,
        COD_ALLARGAMENTO_CORRENTE				= 0x80,
        COD_ALLARGAMENTO_CURVA					= 0x100,
        COD_ALLARGAMENTO_INIZ_AVANTI			= 0x200,
        COD_ALLARGAMENTO_FINE_AVANTI			= 0x400,
        COD_ALLARGAMENTO_INIZ_INDIETRO			= 0x800,
        COD_ALLARGAMENTO_FINE_INDIETRO			= 0x1000,
        COD_OLD_ALLARGAMENTO_INIZIO				= 0x2000,
        COD_OLD_ALLARGAMENTO_FINE				= 0x4000,
        COD_BANCHINE							= 0x8000,
        COD_MARCIAPIEDI							= 0x10000
    }
}
