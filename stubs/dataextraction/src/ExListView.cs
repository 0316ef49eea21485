// Stands in for the data-extraction engine's list view (Autodesk.AutoCAD.DataExtraction.ExListView), with
// only the members that the wizard (003) calls: a details ListView whose columns are ExColumnHeaders, sorted
// on a column by its text, with a text box over a cell (EditCell) or a column header (EditColumnLabel) for
// editing, and the events around the edit; a right click names the column under the mouse and opens the
// header menu.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.DataExtraction
{
	public class ExColumnHeader : ColumnHeader
	{
		public bool AllowCellEdit { get; set; }
	}

	public class ListViewCellEditEventArgs : EventArgs
	{
		public ListViewCellEditEventArgs(int row, int column, string label) { RowIndex = row; ColumnIndex = column; Label = label; }
		public bool CancelEdit { get; set; }
		public int ColumnIndex { get; }
		public int RowIndex { get; }
		public string Label { get; set; }
	}

	/// <summary>The list's columns, added as ExColumnHeaders.</summary>
	public class ExColumnHeaderCollection : IEnumerable
	{
		private readonly ListView.ColumnHeaderCollection _colonne;
		internal ExColumnHeaderCollection(ListView.ColumnHeaderCollection columns) { _colonne = columns; }
		public int Count => _colonne.Count;
		public ColumnHeader this[int index] => _colonne[index];
		public ExColumnHeader Add(string text, int width, HorizontalAlignment textAlign)
		{
			ExColumnHeader c = new ExColumnHeader { Text = text, Width = width, TextAlign = textAlign };
			_colonne.Add(c);
			return c;
		}
		public void AddRange(ColumnHeader[] values) { _colonne.AddRange(values); }
		public void Clear() { _colonne.Clear(); }
		public IEnumerator GetEnumerator() => _colonne.GetEnumerator();
	}

	public class ExListView : ListView
	{
		public delegate void CellEditEventHandler(object sender, ListViewCellEditEventArgs e);
		public event CellEditEventHandler BeforeCellEdit;
		public event CellEditEventHandler AfterCellEdit;
		public event CellEditEventHandler HideCellEdit;
		public event ItemCheckEventHandler AfterItemCheck;
		public event ColumnClickEventHandler ColumnRightClick;

		protected ImageList m_imageList = new ImageList();
		private readonly TextBox _editor = new TextBox { Visible = false, BorderStyle = BorderStyle.FixedSingle };
		private int _riga = -1, _colonna = -1;
		private bool _intestazione;
		private int _ordine = -1;
		private SortOrder _verso = SortOrder.None;

		public ExListView()
		{
			Columns = new ExColumnHeaderCollection(base.Columns);
			View = View.Details;
			Controls.Add(_editor);
			_editor.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Enter) { EndEditBox(); e.Handled = e.SuppressKeyPress = true; }
				else if (e.KeyCode == Keys.Escape) { ChiudiEdit(true); e.Handled = e.SuppressKeyPress = true; }
			};
			_editor.LostFocus += (s, e) => EndEditBox();
		}

		public new ExColumnHeaderCollection Columns { get; }
		public bool DoubleClickActivation { get; set; }
		public ContextMenu HeaderContextMenu { get; set; }
		public int LastRightClickedColumn { get; set; } = -1;
		public bool SortOnColumnClick { get; set; }
		/// <summary>Editing goes through EditCell; the ListView's own label edit stays off.</summary>
		public new bool LabelEdit { get; set; }
		public bool IsVerticalScrollBarVisible => Items.Count > 0 && Items[Items.Count - 1].Bounds.Bottom > ClientSize.Height;

		public virtual int SortColumn { get { return _ordine; } set { _ordine = value; } }
		public new virtual SortOrder Sorting { get { return _verso; } set { _verso = value; } }

		/// <summary>Puts the items in the order of the sort column's text (also before the list has a window).</summary>
		public new virtual void Sort()
		{
			if (_ordine < 0 || _verso == SortOrder.None) return;
			Confronto c = new Confronto(_ordine, _verso == SortOrder.Descending);
			ListViewItem[] ordinati = Items.Cast<ListViewItem>().OrderBy(i => i, c).ToArray();
			BeginUpdate();
			Items.Clear();
			Items.AddRange(ordinati);
			EndUpdate();
		}

		private class Confronto : System.Collections.Generic.IComparer<ListViewItem>
		{
			private readonly int _c; private readonly bool _giu;
			internal Confronto(int c, bool giu) { _c = c; _giu = giu; }
			public int Compare(ListViewItem x, ListViewItem y)
			{
				int r = string.Compare(Testo(x), Testo(y), StringComparison.CurrentCultureIgnoreCase);
				return _giu ? -r : r;
			}
			private string Testo(ListViewItem i) => _c < i.SubItems.Count ? i.SubItems[_c].Text : "";
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			if (!SortOnColumnClick) return;
			if (SortColumn == e.Column) Sorting = Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			else { SortColumn = e.Column; Sorting = SortOrder.Ascending; }
			Sort();
		}

		protected override void OnItemChecked(ItemCheckedEventArgs e)
		{
			base.OnItemChecked(e);
			if (e.Item.Index >= 0)
				AfterItemCheck?.Invoke(this, new ItemCheckEventArgs(e.Item.Index, e.Item.Checked ? CheckState.Checked : CheckState.Unchecked, e.Item.Checked ? CheckState.Unchecked : CheckState.Checked));
		}

		/// <summary>A right click names the column under the mouse and opens the header menu.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Right) return;
			int x = 0;
			LastRightClickedColumn = -1;
			foreach (ColumnHeader c in GetColumnHeadersInDisplayOrder())
			{
				if (e.X >= x && e.X < x + c.Width) { LastRightClickedColumn = c.Index; break; }
				x += c.Width;
			}
			if (LastRightClickedColumn < 0) return;
			ColumnRightClick?.Invoke(this, new ColumnClickEventArgs(LastRightClickedColumn));
			HeaderContextMenu?.Show(this, e.Location);
		}

		public ExColumnHeader[] GetColumnHeadersInDisplayOrder()
			=> base.Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex).OfType<ExColumnHeader>().ToArray();

		/// <summary>Width of the widest text of the column (with its header when asked), plus 10.</summary>
		public virtual int GetMaxCellWidth(int columnIndex, bool bIncludeHeader)
		{
			int w = bIncludeHeader ? TextRenderer.MeasureText(base.Columns[columnIndex].Text, Font).Width : 0;
			foreach (ListViewItem i in Items)
				if (columnIndex < i.SubItems.Count) w = Math.Max(w, TextRenderer.MeasureText(i.SubItems[columnIndex].Text, Font).Width);
			return w + 10;
		}

		/// <summary>Opens the edit box over a cell of a column that allows editing.</summary>
		public void EditCell(int row, int column)
		{
			ExColumnHeader c = base.Columns[column] as ExColumnHeader;
			if (c == null || !c.AllowCellEdit || row < 0 || row >= Items.Count) return;
			ListViewCellEditEventArgs a = new ListViewCellEditEventArgs(row, column, Items[row].SubItems[column].Text);
			BeforeCellEdit?.Invoke(this, a);
			if (a.CancelEdit) return;
			_intestazione = false;
			Apri(row, column, Items[row].SubItems[column].Bounds, a.Label);
		}

		/// <summary>Opens the edit box over a column header.</summary>
		public void EditColumnLabel(int column)
		{
			_intestazione = true;
			int x = GetColumnHeadersInDisplayOrder().TakeWhile(c => c.Index != column).Sum(c => c.Width);
			Apri(-1, column, new System.Drawing.Rectangle(x, 0, base.Columns[column].Width, Font.Height + 6), base.Columns[column].Text);
		}

		private void Apri(int row, int column, System.Drawing.Rectangle r, string testo)
		{
			_riga = row; _colonna = column;
			_editor.Bounds = r;
			_editor.Text = testo;
			_editor.Visible = true;
			_editor.BringToFront();
			_editor.Focus();
			_editor.SelectAll();
		}

		/// <summary>Closes the open edit box and keeps its text, unless the edit is cancelled.</summary>
		public void EndEditBox() { ChiudiEdit(false); }

		protected virtual void OnAfterColumnLabelEdit(LabelEditEventArgs ea) { }

		private void ChiudiEdit(bool annulla)
		{
			if (_colonna < 0) return;
			int riga = _riga, colonna = _colonna;
			_colonna = -1;
			_editor.Visible = false;
			string testo = _editor.Text;
			if (_intestazione)
			{
				LabelEditEventArgs l = new LabelEditEventArgs(colonna, annulla ? null : testo);
				if (annulla) l.CancelEdit = true;
				OnAfterColumnLabelEdit(l);
				if (!l.CancelEdit && l.Label != null) base.Columns[colonna].Text = l.Label.Trim();
				return;
			}
			ListViewCellEditEventArgs a = new ListViewCellEditEventArgs(riga, colonna, annulla ? null : testo) { CancelEdit = annulla };
			AfterCellEdit?.Invoke(this, a);
			if (!a.CancelEdit && a.Label != null) Items[riga].SubItems[colonna].Text = a.Label.Trim();
			HideCellEdit?.Invoke(this, a);
		}
	}
}
