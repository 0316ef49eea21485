/*
 * Eleven consecutive control-point type codes, 1500 to 1510, one for each kind named, ending with
 * road intersections at 1510.
 */
namespace Quatania.CDGeomMgd.DatiTable
{
    public enum TIPOPUNTICONTROLLO
    {
        CP_ROTAZIONI			= 1500,
        CP_SOPRAELEVAZIONI		= 1501,
        CP_ALLARGAMENTI_STRADA	= 1502,
        CP_ALLARGAMENTI_FERROVIA= 1503,
        CP_CORSIE_STRADA		= 1504,
        CP_PUNTI_ASSE			= 1505,
        CP_BANCHINE				= 1506,
        CP_MARCIAPIEDI			= 1507,
        CP_PIATTAFORMA_STRADA	= 1508,
        CP_PIATTAFORMA_FERROVIA	= 1509,
        CP_INTERSEZIONI_STRADA  = 1510
    };
}
