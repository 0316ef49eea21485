/*
 * Shows a toolbar separator item as a Label, and exposes that item and the Toolbar of the
 * ToolbarForm the label must be placed on.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
  class DragDropToolbarButtonSeparator : Label, DragDropToolbarBase
  {
    private ToolbarItemBase mTbItem;

    public ToolbarItemBase ToolbarItem
    {
      get
      {
        return mTbItem;
      }
    }

    public Toolbar Toolbar
    {
      get
      {
        return (Parent as ToolbarForm).Toolbar;
      }
    }

    public DragDropToolbarButtonSeparator(ToolbarItemBase tbItem)
    {
      mTbItem = tbItem;
    }
  }
}
