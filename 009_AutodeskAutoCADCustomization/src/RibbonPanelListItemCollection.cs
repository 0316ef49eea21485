/*
 * Observable list of ribbon panel items whose adds and removes raise change notifications.
 */
using System.Collections.ObjectModel;


namespace Autodesk.AutoCAD.Customization
{
    public class RibbonPanelListItemCollection:ObservableCollection<RibbonPanelListItem>
    {
    }
}
