/*
 * Standard type codes. Railway codes run from -1 to 5, and 6 is one past the last railway code.
 * Road codes start at the 999 base, use 1000, 1001 and 1003, and end with 1004, one past the last.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum TIPONORMA
    {
        NORMA_FERROVIARIA			= -1,
        RFI1987						= 0,
        RFI_AV						= 1,
        RFI2006PROGETTAZIONE		= 2,
        RFI2006ESISTENTI			= 3,                        
        TRENTINO					= 4,                        
        CIRCUMVESUVIANA				= 5,

        CD_CCODICE_NORMA_FERROVIA_MAX	= 6,

        NORMA_STR					= 999,
        ITACNR1980					= 1000,
        ITADM2001					= 1001,
        ROMASRO2001					= 1003,

        CD_CCODICE_NORMA_STRADA_MAX	= 1004
    }
}
