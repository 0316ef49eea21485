/*
 * Declares an interface exposing a toolbar and one of its items, read-only.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    interface DragDropToolbarBase
    {
        ToolbarItemBase ToolbarItem { get;}
        Toolbar Toolbar { get;}
    }
}
