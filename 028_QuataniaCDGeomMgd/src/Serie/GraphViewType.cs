namespace Quatania.CDGeomMgd.Serie
{
    public enum GraphViewType
    {
        /// <summary>
        /// Values start at 1.
        /// </summary>
        Diagvis			=	1,
        Diagvel			=	2,
        Tracciato2D		=	3,
        QuotaProfilo	=	4,
        VerificaTracciato = 5,
        SlowVehicles	=	6
    }
}
