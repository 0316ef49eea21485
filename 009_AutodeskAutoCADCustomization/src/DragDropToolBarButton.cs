/*
 * Wraps a toolbar item in a Windows Forms button that can start and accept drag-and-drop inside
 * its ToolbarForm host. Drag-over, drop and mouse-move events are passed to DragDropHelper
 * together with this control. A left press draws the source border and records where the press
 * happened, and later mouse moves get that point by reference. Releasing the left button asks the
 * parent form to select this button and its item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
  class DragDropToolBarButton : System.Windows.Forms.Button, DragDropToolbarBase
  {
    #region Private fields

    private ToolbarItemBase mTbItem;
    /// <summary>
    /// Set on a left press and reset to Point.Empty on release. It is handed by reference to
    /// DragDropHelper, which may change it.
    /// </summary>
    private Point mPreviousMousePoint = Point.Empty;

    #endregion

    #region Public properties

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
        // The control must sit on a ToolbarForm; the toolbar is read from that form.
        return (Parent as ToolbarForm).Toolbar;
      }
    }

    #endregion

    #region Constructors

    public DragDropToolBarButton(ToolbarItemBase tbItem)
    {
      mTbItem = tbItem;
    }

    #endregion

    #region Event handlers

    protected override void OnDragEnter(DragEventArgs drgevent)
    {
      // Change the Drag&Drop effect into "scroll, copy and move"
      drgevent.Effect = DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move;

      base.OnDragEnter(drgevent);
    }

    protected override void OnDragLeave(EventArgs e)
    {
      base.OnDragLeave(e);
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
      base.OnDragDrop(drgevent);
      DragDropHelper.OnDragDrop(this, drgevent);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
      // The helper runs before the base handler, so anything it sets on the event args is already
      // there when DragOver subscribers see them.
      DragDropHelper.OnDragOver(this, e);
      base.OnDragOver(e);
    }

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
      base.OnMouseDown(mevent);
      if (mevent.Button == MouseButtons.Left)
      {
        DragDropHelper.DrawSourceToolbarButtonBorder(this);
        mPreviousMousePoint = new Point(mevent.X, mevent.Y);
      }
      Update();
    }

    protected override void OnMouseMove(MouseEventArgs mevent)
    {
      base.OnMouseMove(mevent);
      DragDropHelper.OnMouseMove(this, mevent, ref mPreviousMousePoint);
    }

    protected override void OnMouseUp(MouseEventArgs mevent)
    {
      mPreviousMousePoint = Point.Empty;
      base.OnMouseUp(mevent);
      if (mevent.Button == MouseButtons.Left)
      {
        (Parent as ToolbarForm).SelectButton(this, mTbItem, true);
      }
    }

    #endregion
  }
}
