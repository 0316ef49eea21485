/*
 * Shows a toolbar item as a ComboBox that can start and accept drag-and-drop inside a ToolbarForm.
 * Drag-over, drop and mouse-move events go to DragDropHelper together with this control. A left
 * press draws the source border and records the press point, which later moves receive by
 * reference and which release clears. A left release asks the parent form to select this control
 * and its item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
  class DragDropToolBarComboBox : ComboBox, DragDropToolbarBase
  {
    #region Private fields

    private ToolbarItemBase mTbItem;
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
        return (Parent as ToolbarForm).Toolbar;
      }
    }

    #endregion

    #region Constructors

    public DragDropToolBarComboBox(ToolbarItemBase tbItem)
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
      // Redraw the DragDropButton
      Refresh();

      base.OnDragLeave(e);
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
      base.OnDragDrop(drgevent);
      DragDropHelper.OnDragDrop(this, drgevent);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
      // The helper runs before the base handler, so its changes to the event args are in place
      // when DragOver subscribers run.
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
        Update();
      }
    }

    protected override void OnMouseMove(MouseEventArgs mevent)
    {
      DragDropHelper.OnMouseMove(this, mevent, ref mPreviousMousePoint);
      base.OnMouseMove(mevent);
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
