/*
 * Lets a Windows Forms DataGrid column be edited through one hidden ComboBox bound to a lookup
 * table. Edit places and shows the combo over the cell with its current value selected, Commit
 * writes the combo's SelectedValue back to the row being edited, and Abort or ConcedeFocus hide
 * it. _riga holds the edited row, -1 when none, so a commit for another row writes nothing. Paint
 * draws the display text looked up from the stored value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DataGrigCustomColumns
{
	/// <summary>
	/// A DataGrid column edited with a drop-down list: the cell stores the value member of a row
	/// of the list table and shows its display member.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		private readonly ComboBox _combo = new ComboBox();
		private readonly DataTable _lista;
		private readonly string _display;
		private readonly string _value;
		private CurrencyManager _source;
		private int _riga = -1;

		public DataGridComboBoxColumn(string mappingName, DataTable lista, string displayMember,
			string valueMember, DataGrid grid)
		{
			MappingName = mappingName;
			_lista = lista;
			_display = displayMember;
			_value = valueMember;
			_combo.DropDownStyle = ComboBoxStyle.DropDownList;
			_combo.DataSource = lista;
			_combo.DisplayMember = displayMember;
			_combo.ValueMember = valueMember;
			_combo.Visible = false;
			// Tells the grid that editing has started when the user picks an item, so the grid
			// later calls Commit; this happens only while a row is open.
			_combo.SelectionChangeCommitted += delegate
			{
				if (_source != null && _riga >= 0)
					ColumnStartedEditing(_combo);
			};
			grid.Controls.Add(_combo);
		}

		private string Testo(object valore)
		{
			foreach (DataRow r in _lista.Rows)
				if (Convert.ToString(r[_value]) == Convert.ToString(valore))
					return Convert.ToString(r[_display]);
			// With no matching row, a null or DBNull value shows NullText and any other value
			// shows its own text.
			return valore == null || valore == DBNull.Value ? NullText : Convert.ToString(valore);
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly,
			string instantText, bool cellIsVisible)
		{
			if (readOnly || ReadOnly || !cellIsVisible)
				return;
			_source = source;
			_riga = rowNum;
			_combo.Bounds = bounds;
			object valore = GetColumnValueAtRow(source, rowNum);
			// A null value leaves the combo's previous selection in place.
			if (valore != null && valore != DBNull.Value)
				_combo.SelectedValue = valore;
			_combo.Visible = true;
			_combo.BringToFront();
			_combo.Focus();
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (_combo.Visible && _riga == rowNum && _combo.SelectedValue != null)
				SetColumnValueAtRow(dataSource, rowNum, _combo.SelectedValue);
			ConcedeFocus();
			return true;
		}

		protected override void Abort(int rowNum)
		{
			ConcedeFocus();
		}

		protected override void ConcedeFocus()
		{
			_combo.Visible = false;
			_riga = -1;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			g.DrawString(Testo(GetColumnValueAtRow(source, rowNum)), DataGridTableStyle.DataGrid.Font, foreBrush,
				bounds.X + 2, bounds.Y + 2);
		}
	}
}
