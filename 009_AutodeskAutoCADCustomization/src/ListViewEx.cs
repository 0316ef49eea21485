using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Microsoft.Win32;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// A details list that sorts by the clicked column, keeps its column widths in the user's registry and edits a
	/// sub-item in place: StartEditing lays an editor over the cell, and Enter, Escape or leaving the editor ends
	/// the edit with SubItemEndEditing.
	/// </summary>
	public class ListViewEx : ListView
	{
		protected int m_column;
		protected bool m_ascending = true;
		private int[] m_storedWidths;
		private Control m_editor;
		private ListViewItem m_editItem;
		private int m_editSubItem;

		public event SubItemEndEditingEventHandler SubItemEndEditing;

		/// <summary>
		/// Whether a cell is edited on a double click rather than a single one; the editing itself starts when the
		/// owner calls StartEditing.
		/// </summary>
		public bool DoubleClickActivation { get; set; }

		/// <summary>
		/// Orders the rows by the column's text. Lists that hold their own rows (virtual mode) override it.
		/// </summary>
		public virtual void sortColumn(int column, bool ascending)
		{
			if (!VirtualMode)
				ListViewItemSorter = Comparer<ListViewItem>.Create((a, b) => (ascending ? 1 : -1) * string.Compare(a.SubItems[column].Text, b.SubItems[column].Text, StringComparison.CurrentCultureIgnoreCase));
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			m_ascending = e.Column != m_column || !m_ascending;
			m_column = e.Column;
			sortColumn(m_column, m_ascending);
			Invalidate();
			base.OnColumnClick(e);
		}

		/// <summary>
		/// The last column takes the width the others leave.
		/// </summary>
		protected void resizeColumns()
		{
			if (Columns.Count == 0)
				return;
			int others = Columns.Cast<ColumnHeader>().Take(Columns.Count - 1).Sum(c => c.Width);
			if (ClientSize.Width - others > 0)
				Columns[Columns.Count - 1].Width = ClientSize.Width - others;
		}

		/// <summary>
		/// The row to select once the selected rows are deleted, as its index before the delete: the first row after
		/// the last selected one, else the last row before the first selected one; -1 when every row is selected.
		/// </summary>
		protected int indexToSelectAfterDelete()
		{
			int count = VirtualMode ? VirtualListSize : Items.Count;
			if (SelectedIndices.Count == 0)
				return -1;
			int[] selected = SelectedIndices.Cast<int>().OrderBy(i => i).ToArray();
			for (int i = selected[selected.Length - 1] + 1; i < count; i++)
				if (Array.BinarySearch(selected, i) < 0)
					return i;
			for (int i = selected[0] - 1; i >= 0; i--)
				if (Array.BinarySearch(selected, i) < 0)
					return i;
			return -1;
		}

		/// <summary>
		/// Lays the editor over the sub-item with its text, for the user to change.
		/// </summary>
		public void StartEditing(Control editor, ListViewItem item, int subItem)
		{
			if (item == null)
				return;
			EndEditing(false);
			item.EnsureVisible();
			System.Drawing.Rectangle cell = item.SubItems[subItem].Bounds;
			if (subItem == 0 && Columns.Count > 1)
				cell.Width = Columns[0].Width;
			Control parent = editor.Parent ?? this;
			if (editor.Parent == null)
				editor.Parent = this;
			editor.Bounds = parent.RectangleToClient(RectangleToScreen(cell));
			editor.Text = item.SubItems[subItem].Text;
			m_editor = editor;
			m_editItem = item;
			m_editSubItem = subItem;
			editor.KeyDown += Editor_KeyDown;
			editor.Leave += Editor_Leave;
			editor.Visible = true;
			editor.BringToFront();
			editor.Focus();
		}

		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				EndEditing(e.KeyCode == Keys.Enter);
			}
		}

		private void Editor_Leave(object sender, EventArgs e)
		{
			EndEditing(true);
		}

		/// <summary>
		/// Ends the edit in progress; an accepted text goes into the sub-item unless a handler cancels it.
		/// </summary>
		public void EndEditing(bool accept)
		{
			Control editor = m_editor;
			if (editor == null)
				return;
			m_editor = null;
			editor.KeyDown -= Editor_KeyDown;
			editor.Leave -= Editor_Leave;
			SubItemEndEditingEventArgs e = new SubItemEndEditingEventArgs(m_editItem, m_editSubItem, editor.Text, !accept);
			SubItemEndEditing?.Invoke(this, e);
			if (!e.Cancel && !VirtualMode)
				m_editItem.SubItems[m_editSubItem].Text = e.DisplayText;
			editor.Visible = false;
			Focus();
		}

		private static string RegistryKeyName(string subKey)
		{
			return HostApplicationServices.Current.UserRegistryProductRootKey + "\\Dialogs\\" + subKey;
		}

		/// <summary>
		/// Reads the column widths that StoreToRegistry kept; they are given to the columns when the list is shown.
		/// </summary>
		public void LoadFromRegistry(string subKey)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName(subKey)))
			{
				string widths = key?.GetValue("ColumnWidths") as string;
				if (!string.IsNullOrEmpty(widths))
					m_storedWidths = widths.Split(',').Select(int.Parse).ToArray();
			}
		}

		public void StoreToRegistry(string subKey)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyName(subKey)))
				key.SetValue("ColumnWidths", string.Join(",", Columns.Cast<ColumnHeader>().Select(c => c.Width)));
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (m_storedWidths != null && m_storedWidths.Length == Columns.Count)
				for (int i = 0; i < m_storedWidths.Length; i++)
					Columns[i].Width = m_storedWidths[i];
		}
	}
}
