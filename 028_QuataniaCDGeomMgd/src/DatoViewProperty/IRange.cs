/*
 * A range view property whose Dato codes are MAX 1, MIN 2 and DIVISIONI 3.
 */
namespace Quatania.CDGeomMgd.DatoViewProperty
{
    public interface IRange : ICDObjectMgd
    {
        #region Dato
        public enum Dato
        {
            MAX = 1,
            MIN = 2,
            DIVISIONI = 3
        }
        #endregion
    }
}
