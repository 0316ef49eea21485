/*
 * Makes a DataGrid text column act as a button. The column hooks its grid's mouse events and
 * remembers the row pressed within it. It paints that row with the down bitmap and raises
 * CellButtonClick when the release lands on the same cell. Press and release are tested on the
 * whole cell, not only on the bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TextButton
{
	/// <summary>
	/// Row and column of the cell whose button was clicked.
	/// </summary>
	public class CellButtonClickEventArgs : EventArgs
	{
		public readonly int Row;
		public readonly int Column;

		public CellButtonClickEventArgs(int row, int column)
		{
			Row = row;
			Column = column;
		}
	}

	/// <summary>
	/// A text column whose cells carry a button at their right end. The button images are
	/// manifest resources of this assembly, named by ButtonUpName and ButtonDownName; a click on
	/// a cell of the column raises CellButtonClick.
	/// </summary>
	public class DataGridSimpleTextButtonColumn : DataGridTextBoxColumn
	{
		private Bitmap _buttonUp;
		private Bitmap _buttonDown;
		private DataGrid _grid;
		/// <summary>
		/// Row pressed in this column, or -1; Paint compares each row against it.
		/// </summary>
		private int _pressedRow = -1;

		public event CellButtonClickEventHandler CellButtonClick;

		public string ButtonUpName
		{
			// A name matching no manifest resource gives null; with no up bitmap, unpressed rows
			// draw as plain text.
			set { _buttonUp = Carica(value); }
		}

		public string ButtonDownName
		{
			set { _buttonDown = Carica(value); }
		}

		private static Bitmap Carica(string nome)
		{
			System.IO.Stream s = typeof(DataGridSimpleTextButtonColumn).Assembly.GetManifestResourceStream(nome);
			return s == null ? null : new Bitmap(s);
		}

		protected override void SetDataGridInColumn(DataGrid value)
		{
			// Unhooks the previous grid first, so a column that is moved or removed stops reacting
			// to that grid.
			base.SetDataGridInColumn(value);
			if (_grid != null)
			{
				_grid.MouseDown -= grid_MouseDown;
				_grid.MouseUp -= grid_MouseUp;
			}
			_grid = value;
			if (_grid != null)
			{
				_grid.MouseDown += grid_MouseDown;
				_grid.MouseUp += grid_MouseUp;
			}
		}

		private int RigaCliccata(MouseEventArgs e)
		{
			DataGrid.HitTestInfo hti = _grid.HitTest(e.X, e.Y);
			// Gives -1 for headers, empty space, other columns, or a column not yet in a table
			// style.
			if (hti.Type != DataGrid.HitTestType.Cell || DataGridTableStyle == null
				|| DataGridTableStyle.GridColumnStyles.IndexOf(this) != hti.Column)
				return -1;
			return hti.Row;
		}

		private void grid_MouseDown(object sender, MouseEventArgs e)
		{
			_pressedRow = RigaCliccata(e);
			if (_pressedRow >= 0)
				_grid.Invalidate(_grid.GetCellBounds(_pressedRow, DataGridTableStyle.GridColumnStyles.IndexOf(this)));
		}

		private void grid_MouseUp(object sender, MouseEventArgs e)
		{
			int riga = RigaCliccata(e);
			int premuta = _pressedRow;
			_pressedRow = -1;
			if (premuta >= 0)
				_grid.Invalidate();
			if (riga >= 0 && riga == premuta && CellButtonClick != null)
				CellButtonClick(this, new CellButtonClickEventArgs(riga, DataGridTableStyle.GridColumnStyles.IndexOf(this)));
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			Bitmap bmp = rowNum == _pressedRow && _buttonDown != null ? _buttonDown : _buttonUp;
			Rectangle testo = bounds;
			if (bmp != null)
				testo.Width = Math.Max(0, bounds.Width - bmp.Width);
			base.Paint(g, testo, source, rowNum, backBrush, foreBrush, alignToRight);
			if (bmp != null)
			{
				g.FillRectangle(backBrush, testo.Right, bounds.Y, bounds.Width - testo.Width, bounds.Height);
				g.DrawImage(bmp, testo.Right, bounds.Y + (bounds.Height - bmp.Height) / 2, bmp.Width, bmp.Height);
			}
		}
	}
}
