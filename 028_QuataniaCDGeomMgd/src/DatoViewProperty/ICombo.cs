/*
 * A combo view property. getLista fills the caller's ArrayList and returns an int. Its nested
 * enums give one Dato code and three drop-down styles.
 */
namespace Quatania.CDGeomMgd.DatoViewProperty
{
    public interface ICombo : ICDObjectMgd
    {
        int getLista(System.Collections.ArrayList items);

        #region Dato
        public enum Dato
        {
            DROPDOWNSTYLE = 0
        }
        #endregion

        #region Enum_dropDownStyle
        /// <summary>
        /// The styles start at 1, so the value 0 matches no member.
        /// </summary>
        public enum Enum_dropDownStyle
        {
            SIMPLE = 1,
            DROPDOWN = 2,
            DROPDOWNLIST = 3
        }
        #endregion
    }
}
