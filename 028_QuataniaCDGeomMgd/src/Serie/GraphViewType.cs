namespace Quatania.CDGeomMgd.Serie
{
    public enum GraphViewType
    {
        /// <summary>
        /// STANDARD (0) is the plain chart style; the views start at 1.
        /// </summary>
        STANDARD		=	0,
        Diagvis			=	1,
        Diagvel			=	2,
        Tracciato2D		=	3,
        QuotaProfilo	=	4,
        VerificaTracciato = 5,
        SlowVehicles	=	6
    }
}
