using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart 
{
    /// <summary>
    /// The use of this class is reserved to a future upgrade.
    /// </summary>
    public class BandFactoryClass
    {
        /// <summary>
        /// Every call builds a new factory; no shared instance is kept or reused.
        /// </summary>
        public static BandFactoryClass GetFactory()
        {
            return new BandFactoryClass();
        }

        public IBand GetBand()
        {
            return new Band();
        }
    }
}
