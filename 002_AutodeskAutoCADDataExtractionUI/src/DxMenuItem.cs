namespace Autodesk.AutoCAD.DataExtractionUI
{
    /// <summary>
    /// A menu item of the module's menus. MenuId is the command id of the item, the value
    /// TrackPopupMenu returns when the item is chosen.
    /// </summary>
    public class DxMenuItem : System.Windows.Forms.MenuItem
    {
        public int MenuId
        {
            get { return MenuID; }
        }
    }
}
