/*
 * An image view property with a single Dato code, HAS_BUTTON = 0.
 */
namespace Quatania.CDGeomMgd.DatoViewProperty
{
    public interface IImage : ICDObjectMgd
    {
        #region Dato
        public enum Dato
        {
            HAS_BUTTON = 0
        }
        #endregion
    }
}
