using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Drag and drop among the items of the toolbar preview (DragDropToolBarButton, DragDropToolBarComboBox,
	/// DragDropToolbarButtonSeparator): a left press and a move past the system's drag distance drags the
	/// item; dropped on another item of the same toolbar it moves before that item, on an item of another
	/// toolbar a copy goes there; the preview is then drawn again.
	/// </summary>
	internal static class DragDropHelper
	{
		/// <summary>The preview item the drag carries, if any.</summary>
		private static DragDropToolbarBase draggedItem(IDataObject data)
		{
			foreach (Type type in new[] { typeof(DragDropToolBarButton), typeof(DragDropToolBarComboBox), typeof(DragDropToolbarButtonSeparator) })
			{
				DragDropToolbarBase item = data.GetData(type) as DragDropToolbarBase;
				if (item != null)
					return item;
			}
			return null;
		}

		public static void OnDragOver(Control target, DragEventArgs e)
		{
			DragDropToolbarBase item = draggedItem(e.Data);
			e.Effect = item != null && item != target ? DragDropEffects.Move : DragDropEffects.None;
		}

		public static void OnDragDrop(Control target, DragEventArgs e)
		{
			DragDropToolbarBase item = draggedItem(e.Data);
			DragDropToolbarBase dropTarget = target as DragDropToolbarBase;
			if (item == null || dropTarget == null || item == dropTarget)
				return;
			Toolbar toolbar = dropTarget.Toolbar;
			if (item.Toolbar == toolbar)
			{
				ArrayList moved = new ArrayList();
				moved.Add(item.ToolbarItem);
				toolbar.CustomizationSection.MoveItems((IList)toolbar.ToolbarItems, (IList)toolbar.ToolbarItems, dropTarget.ToolbarItem, moved);
			}
			else
			{
				// the constructors that take the target toolbar and an index add the copy there
				int index = toolbar.ToolbarItems.IndexOf(dropTarget.ToolbarItem);
				if (item.ToolbarItem is ToolbarFlyout)
					new ToolbarFlyout(item.ToolbarItem as ToolbarFlyout, toolbar, index);
				else if (item.ToolbarItem is ToolbarButton)
					new ToolbarButton(item.ToolbarItem as ToolbarButton, toolbar, index);
			}
			MainForm.updateToolbarPreview(toolbar);
		}

		/// <summary>Outlines the pressed item, the source of a drag that may follow.</summary>
		public static void DrawSourceToolbarButtonBorder(Control item)
		{
			using (Graphics g = item.CreateGraphics())
				ControlPaint.DrawBorder(g, item.ClientRectangle, SystemColors.Highlight, ButtonBorderStyle.Dotted);
		}

		/// <summary>
		/// Starts dragging the item once the mouse, held down since previousPoint, has moved past the drag
		/// distance; previousPoint is Point.Empty while no press is in progress and is reset when the drag starts.
		/// </summary>
		public static void OnMouseMove(Control item, MouseEventArgs e, ref Point previousPoint)
		{
			if (e.Button != MouseButtons.Left || previousPoint == Point.Empty)
				return;
			Size drag = SystemInformation.DragSize;
			if (Math.Abs(e.X - previousPoint.X) < drag.Width / 2 && Math.Abs(e.Y - previousPoint.Y) < drag.Height / 2)
				return;
			previousPoint = Point.Empty;
			item.DoDragDrop(item, DragDropEffects.Move);
		}
	}
}
