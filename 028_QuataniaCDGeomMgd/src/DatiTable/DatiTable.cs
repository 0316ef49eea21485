/*
 * Declares the delegate type behind IDatiTable's record events, plus two Dato codes, 22650 and
 * 22651.
 */
namespace Quatania.CDGeomMgd.DatiTable
{
    #region DatiTableEventHandler
    public delegate void DatiTableEventHandler(object sender, DatiTableEventArgs e);
    #endregion DatiTableEventHandler

    #region Dato
    public enum Dato
    {
        ICDOBJECT_CONTENUTO = 22651,
        DESCRIZIONE_GRUPPO = 22650
    }
    #endregion Dato
}
