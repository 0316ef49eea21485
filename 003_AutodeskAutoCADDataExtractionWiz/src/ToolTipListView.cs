/*
 * Shows a tooltip with the text of the list item under the mouse, and turns the control gray while
 * it is disabled, restoring its saved colours when it is enabled again. The mouse handlers track
 * the index of the hovered item, so the tooltip text is reset only when the pointer reaches a
 * different item and is switched off when it leaves all items. GetMaxCellWidth measures a column's
 * header and item text to give a width that fits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	class ToolTipListView : ListView
	{
		private System.Windows.Forms.ToolTip _toolTip = null;
		/// <summary>
		/// A value of -1 means no item is hovered, so the next item entered is treated as new.
		/// </summary>
		private int _nPrevHoverIndex=-1;
		/// <summary>
		/// These hold the colours restored on enable. They start as the window defaults, so
		/// enabling a control that was never disabled applies those defaults.
		/// </summary>
		private Color _backColor;
		private Color _foreColor;

		public ToolTipListView()
		{
			//
			// Create the ToolTip.
			//
			this._toolTip = new System.Windows.Forms.ToolTip();

			//
			// Set up the delays for the ToolTip.
			//
			this._toolTip.InitialDelay = 300;
			this._toolTip.ReshowDelay = 0;
			_backColor = SystemColors.Window;
			_foreColor = SystemColors.WindowText;
	} // constructor

		/// <summary>
		/// On disable, the current colours are saved before the gray ones are applied, so the next
		/// enable brings them back.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			if(this.Enabled)
			{
				this.BackColor = _backColor;
				this.ForeColor = _foreColor;
			}
			else
			{
				_backColor = this.BackColor;
				_foreColor = this.ForeColor;
				this.BackColor = SystemColors.InactiveBorder;
				this.ForeColor = SystemColors.GrayText;
			}
		}


		protected override void OnMouseMove(MouseEventArgs e) 
		{ 
			base.OnMouseMove(e);

			//
			// Display a ToolTip with the text of the current ListView item
			// under the mouse.
			//
			Point pt = this.PointToClient(Control.MousePosition);
			ListViewItem lvi = this.GetItemAt(pt.X,pt.Y);
			if (lvi != null)
			{
				if (lvi.Index != this._nPrevHoverIndex) 
				{
					this._nPrevHoverIndex = lvi.Index;

					if (this._toolTip != null && this._toolTip.Active)
					{
						this._toolTip.Active = false;
					}

					this._toolTip.SetToolTip(this, lvi.Text);
					this._toolTip.Active = true;
				} // if
			}
			else
			{
				// Away from any item, the index resets, so coming back onto the same item shows
				// its tip again.
				this._nPrevHoverIndex = -1;
				this._toolTip.Active = false;
			}
		} // OnMouseMove


	    protected override void OnMouseLeave(EventArgs e)
	    {
	        base.OnMouseLeave(e);
	      
	        // Leaving the control resets the index and hides the tip, just as moving off all items
	        // does.
	        this._nPrevHoverIndex = -1;
	        this._toolTip.Active = false;
	        
	    } // OnMouseLeave

	    /// <summary>
	    /// Column 0 reads the item's own Text, and other columns read SubItems. Asking for a column
	    /// beyond the item's sub-items throws.
	    /// </summary>
	    protected static string GetListViewItemText(ListViewItem lvi, int colIndex)
	    {
	      if (colIndex == 0)
	        return lvi.Text;
	      else
	        return lvi.SubItems[colIndex].Text;
	    } // GetListViewItemText 


		private float GetColumnHeaderWidth(int columnIndex)
		{
			float maxWidth = 0;
			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			SizeF size;
			string text;

			Graphics g = Graphics.FromHwnd(Handle);
			try
			{
				text = this.Columns[columnIndex].Text;

				size = g.MeasureString(text, this.Font, 500, stringFormat);
				maxWidth = size.Width;
			}
			finally
			{
				if (g != null)
					g.Dispose();
			} // finally

			return maxWidth;
		} // GetColumnHeaderWidth

		/// <summary>
		/// The result is the widest text in the column plus 10, optionally starting from the header
		/// width measured in the list font. For example, a header of 70 with items of 40 and 55
		/// gives 80.
		/// </summary>
		public virtual int GetMaxCellWidth(int columnIndex, bool bIncludeHeader)
		{
			float maxWidth=0;
			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			SizeF size;
			string text;

			Graphics g = Graphics.FromHwnd(Handle);
			try
			{
				if (bIncludeHeader)
					maxWidth = GetColumnHeaderWidth(columnIndex);
			
				foreach (ListViewItem lvi in this.Items)
				{
					text = GetListViewItemText(lvi, columnIndex);

					size = g.MeasureString(text, this.Font, 500, stringFormat);
					if (size.Width > maxWidth)
						maxWidth = size.Width;
				}
			}
			finally
			{
				if (g != null)
					g.Dispose();
			} // finally
			return (int)maxWidth + 10;
		} // GetMaxCellWidth
	}
}
