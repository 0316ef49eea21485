/*
 * A text view property. HAS_BUTTON gets the implicit value 0 as the first member.
 */
namespace Quatania.CDGeomMgd.DatoViewProperty
{
    public interface IText : ICDObjectMgd
    {
        #region Dato
        public enum Dato
        {
            HAS_BUTTON
        }
        #endregion
    }
}
