/*
 * Shows a read-only grid that sizes each column to fit its header and cell text, and ignores mouse
 * moves and presses over column headers and resize borders. AutoSizeCol() finds the bound
 * DataTable, either directly or behind a DataView, and passes each column index to the per-column
 * overload. That overload creates or reuses a table style keyed by the table name, measures text
 * through a Graphics made from the grid's window handle, and writes the resulting width into the
 * style's column style.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.AutoCAD.Internal;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// Custom DataGrid
	/// </summary>
	public class AcDxDataGrid : System.Windows.Forms.DataGrid
	{
		public AcDxDataGrid() : base()
		{

		} // constructor

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

	    /// <summary>
	    /// With no data source bound, this does nothing. A source other than a DataTable or
	    /// DataView trips a debug assertion and returns without sizing anything.
	    /// </summary>
	    public void AutoSizeCol()
	    {
	    	if(DataSource == null)
	    	{
	    		return;
	    	}
	        
	        DataTable dt = null;
	        if(DataSource is DataTable)
	        {
	            dt = DataSource as DataTable;
	        }
	        else if(DataSource is DataView )
	        {   
	            dt = ((DataView)DataSource).Table;
	        }
	        else
	        {
	            DebugUtil.Assert(false);
	            return;
	        }

	        int nCols = dt.Columns.Count;
	        for (int i=0; i<nCols;i++)
	        {
	            AutoSizeCol(i, dt);
	        }
	    } // AutoSizeCol()

	    public void AutoSizeCol(int nCol, DataTable dt)
	    {
	    	if(DataSource == null)
	    	{
	    		return;
	    	}
	        DataGridTableStyle cs;
	        
	        // Styles are matched to tables by the table name. The first call creates a style that
	        // is read-only, cannot be sorted and has no row headers. Its selection colours equal
	        // the normal window colours, so selected cells look unselected. Later calls reuse that
	        // style.
	        if(TableStyles.Contains(dt.TableName))
	        {
	            cs = TableStyles[dt.TableName];
	        }
	        else
	        {
	            cs = new DataGridTableStyle();
	            cs.AllowSorting = false;
	            cs.MappingName = dt.TableName;
	            cs.RowHeadersVisible = false;
	            cs.ReadOnly = true;
	            cs.SelectionBackColor = SystemColors.Window;
	            cs.SelectionForeColor = SystemColors.WindowText;
	            this.TableStyles.Add(cs);
	        }
	        
	        DataColumn dc = dt.Columns[nCol];        

			float maxWidth=0;

			// When the source is a DataView, rows are counted from the view, so a filtered view
			// measures only its visible rows. Cell text is read through the grid indexer, in
			// display order.
			int nRows = (DataSource is DataView) ? ((DataView)DataSource).Count : dt.Rows.Count;


			Graphics g = Graphics.FromHwnd(Handle);

			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			SizeF size;
			string text = dt.Columns[nCol].ColumnName;

			// The width starts at the header text, measured in the header font, plus 20, and grows
			// to the widest cell text. For example, a header of 80 with cells of 60 and 120 gives
			// 120, which is stored below as 130.
			size = g.MeasureString(text, this.HeaderFont, 500, stringFormat);
			maxWidth = size.Width + 20;
			for (int nRow=0; nRow<nRows;nRow++)
			{
				text = this[nRow, nCol].ToString();
				size = g.MeasureString(text, this.Font, 500, stringFormat);
				if (size.Width > maxWidth)
					maxWidth = size.Width;
			}
			g.Dispose();

            // The style must already hold a column style at index nCol that lines up with column
            // nCol of the table. Null cells are shown as blank text.
            cs.GridColumnStyles[nCol].Width = (int)maxWidth + 10;
	        cs.GridColumnStyles[nCol].NullText="";
	        
	    } // AutoSizeCol(int, DataTable)

	    /// <summary>
	    /// Hits on a column header or resize border return without calling the base handler, so
	    /// those moves never reach the grid. Every other area keeps the default behaviour.
	    /// </summary>
	    protected override void OnMouseMove(MouseEventArgs e)
	    {
	      DataGrid.HitTestInfo hittest = this.HitTest(new System.Drawing.Point(e.X, e.Y));
	      DataGrid.HitTestType type = hittest.Type;
          
	      switch (type) 
	      {
	        case DataGrid.HitTestType.ColumnHeader:
	        case DataGrid.HitTestType.ColumnResize:
	          return;
	        default:
	          base.OnMouseMove(e);
	        break;
	      }
	    } // OnMouseMove()

	    /// <summary>
	    /// Presses on headers and resize borders are swallowed in the same way, so clicking or
	    /// dragging there does not reach the grid.
	    /// </summary>
	    protected override void OnMouseDown(MouseEventArgs e)
	    {
	      DataGrid.HitTestInfo hittest = this.HitTest(new System.Drawing.Point(e.X, e.Y));
	      DataGrid.HitTestType type = hittest.Type;
          
	      switch (type) 
	      {
	        case DataGrid.HitTestType.ColumnHeader:
	        case DataGrid.HitTestType.ColumnResize:
	          return;
	        default:
	          base.OnMouseDown(e);
	        break;
	      }
	    } // OnMouseDown()
	} // class AcDxDataGrid
} // namespace Autodesk.AutoCAD.DataExtractionWizard
