using System;
using System.Collections;
using System.Windows.Forms;
using Autodesk.AutoCAD.DataExtraction;
using DataExtraction = Autodesk.AutoCAD.DataExtraction;
using System.Data;
using System.Drawing;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// List view that displays the block summary report of the wizard.
	/// </summary>
	/// 
	public class DxListView : DataExtraction.ExListView
	{
		protected WizardManager wizardManager;
		protected const string keyIDxColumn = "IDxColumn";
		protected DataExtraction.DrawingDataSet m_dds;
		protected DataExtraction.DxBlockDataReport m_blockReport;
		protected DataTable m_dt;

		public DxListView()
		{
			cleanup();
		}
		/// <summary>
		/// Clean up the list view object.
		/// </summary>
		protected void cleanup()
		{
			Items.Clear();
			Columns.Clear();
			wizardManager = null;
			m_dds = null;
			m_blockReport = null;
			m_dt = null;
		}
		/// <summary>
		/// Initialize the listview control.
		/// Fill the column headers and entries with the columns
		/// specified, in the order specified, from the block report.
		/// </summary>
		/// <param name="wm">The Wizard manager.</param>
		public void Init(WizardManager wm)
		{
			cleanup();

			wizardManager = wm;
			m_dds = wizardManager.DataExtractionManager.DrawingDataSet;
			m_blockReport = wizardManager.DataExtractionManager.BlockReport;
			m_blockReport.Mode = DxBlockDataReport.ReportMode.InstanceCountAndAllOthers;
			// BuildSummaryTable below reads the report, so the mode is set and the report
			// refreshed before the summary table is built from it.
			m_blockReport.Update();// make sure extract to new datatable
			DebugUtil.Assert(m_blockReport != null);
			if (!(m_blockReport != null))
				return;

			// build a summary data table (default is ObjectCounts)
			m_dt = m_blockReport.BuildSummaryTable(false);
			DebugUtil.Assert(m_dt != null);

			// add the column headers
			CreateColumnHeaders();

			// Sort settings are read after the headers exist, because the template's sort column
			// is found by matching header display names.
			InitSortSettingsFromTemplate();
			// Sort rebuilds the summary table, re-points the header tags at the new columns and
			// refills the items, so this call also fills the list the first time.
			this.Sort();
		}
		/// <summary>
		/// Creates the column headers in the list view.
		/// </summary>
		protected void CreateColumnHeaders()
		{
			BeginUpdate();
			try
			{
				Items.Clear();
				Columns.Clear();

				int width;
				DataExtraction.ExColumnHeader ch;

				// now add the columns
				foreach (DataColumn dc in m_dt.Columns)
				{
					width = GetDefaultColumnWidth(dc);
					ch = Columns.Add(dc.ColumnName,
						width, HorizontalAlignment.Left)
						as DataExtraction.ExColumnHeader;
					// Each header's Tag holds its DataColumn; the column's ExtendedProperties
					// carry the IDxColumn that all visibility, filter and sort lookups go through.
					ch.Tag = dc;
				}
			}
			finally 
			{
				EndUpdate();
			}
		}
		/// <summary>
		/// Updates the column header tags.
		/// </summary>
		protected void UpdateColumnHeaderTags()
		{
			DataColumn dc;
			foreach (DataExtraction.ExColumnHeader ch in Columns)
			{
				dc = ch.Tag as DataColumn;
				// Sort replaces m_dt, so tags still point at columns of the old table; each is
				// matched by name to the new table, or set to null if the name is gone.
				if (dc != null && m_dt.Columns.Contains(dc.ColumnName))
				{
					dc = m_dt.Columns[dc.ColumnName];
				}
				else
				{
					dc = null;
				}
				ch.Tag = dc;
			}
		}
		/// <summary>
		/// Determines the default width of a column.
		/// used when adding columns to the list view control.
		/// </summary>
		/// <param name="dc">The dc.</param>
		/// <returns></returns>
		protected int GetDefaultColumnWidth(DataColumn dc)
		{
			// hidden
			if (!IsColumnVisible(dc))
				return 0;

			// Hidden columns return 0 above, which is how a column is hidden on screen;
			// UpdateTemplateColumnsFromDisplay reads a width of 4 or less back as hidden.
			float width = 0;

			// Give it room for the column header.
			// Alignment doesn't do anything, but at least
			// there's a chance it may influence the length of
			// the string measured.
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);

			SizeF calcWidth;
			using (Graphics g = Graphics.FromHwnd(this.Handle))
			{
				// measure width of column header text
				string strTextForMeasuring = dc.ColumnName;
				calcWidth = g.MeasureString(strTextForMeasuring,
					Font, 500, sf);
				// Header width is the text plus the header image width plus 10; for a 60 wide name
				// and a 16 wide image that gives 86.
				width = calcWidth.Width + (float)m_imageList.ImageSize.Width
					+ 10;

				// measure widths of all rows
				string strText;
				// A row wider than the header replaces the width without the image and padding,
				// and 10 is added once at the return in either case.
				foreach (DataRow dr in dc.Table.Rows)
				{
					strText = dr[dc.Ordinal].ToString();
					calcWidth = g.MeasureString(strText, Font, 500, sf);
					if (calcWidth.Width > width)
						width = calcWidth.Width;
				}
			}// using scope of g

			// If it isn't given ample room it truncates
			// the entire text.
			return (int)(width) + 10;
		}
		/// <summary>
		/// Fill the list view's items.
		/// [This illustrates how to create listview items from a data 
		/// table. This implementation worked, so we didn't need
		/// to do a more complex one.]
		/// </summary>
		public void FillListView()
		{
			BeginUpdate();
			try
			{
				// save the number of items
				int cntOldItems = Items.Count;

				// add entries to list view
				ListViewItem item;
				foreach (DataRow dr in m_dt.Rows)
				{
					item = CreateListViewItem(dr);
					item.UseItemStyleForSubItems = false;
					Items.Add(item);
				}

				// remove the old ones
				int k;
				// New items were added after the old ones, so removing at index 0 cntOldItems
				// times leaves only the new rows, in table order.
				for (k = 0; k < cntOldItems; k++)
				{
					Items.RemoveAt(0);
				}

				// shade columns with filters (so the
				// user knows that filtering is in effect).
				int c;
				IDxColumn idxc;
				IDxValueListFilter vlf;
				for (c = 0; c < Columns.Count; c++)
				{
					idxc = GetIDxColumn(c);
					vlf = (idxc != null) ? idxc.ValueFilter as IDxValueListFilter : null;
					// seriously inefficient! -- but want to get this in
					if (vlf != null && vlf.Count > 0)
					{
						foreach (ListViewItem i in Items)
						{
							i.SubItems[c].BackColor = Color.WhiteSmoke;
						}
					}
				}
			}
			finally 
			{
				EndUpdate();
			}
		}
		/// <summary>
		/// Creates a list view item from a DataRow.
		/// </summary>
		/// <param name="dr">The dr.</param>
		/// <returns></returns>
		public static ListViewItem CreateListViewItem(DataRow dr)
		{
			ListViewItem item = new ListViewItem(dr[0].ToString());
			item.Tag = dr;	// it's the entire record
			// Subitem j holds column j of the row, so subitem indexes match DataTable column
			// ordinals.
			for (int i = dr.Table.Columns.Count, j = 1; j < i; j++)
			{
				item.SubItems.Add(dr[j].ToString());
			}
			return item;
		}
		/// <summary>
		/// Gets the IDxColumn associated with this data column. The
		/// Ex-Column's tag is the data Column whose ExtendedProperties
		/// are keyed at keyIDxColumn, whose value is the
		/// IDxColumn to return...
		/// </summary>
		/// <param name="dc">The data column.</param>
		/// <returns></returns>
		public static DataExtraction.IDxColumn GetIDxColumn(DataColumn dc)
		{
			DebugUtil.Assert(dc != null);
			if (null == dc)
				return null;
			DebugUtil.Assert(dc.ExtendedProperties.Contains(keyIDxColumn));
			if (!dc.ExtendedProperties.Contains(keyIDxColumn))
				return null;
			return dc.ExtendedProperties[keyIDxColumn]
				as DataExtraction.IDxColumn;
		}
		/// <summary>
		/// Gets the IDx column for the given zero-based column index.
		/// </summary>
		/// <param name="index">The zero-based column index.</param>
		/// <returns>The desired IDxColumn</returns>
		public DataExtraction.IDxColumn GetIDxColumn(int index)
		{
			if (index < 0 || index >= this.Columns.Count)
			{
				return null;
			}
			DataExtraction.ExColumnHeader ch = this.Columns[index] as
				DataExtraction.ExColumnHeader;
			return GetIDxColumn(ch);
		}
		/// <summary>
		/// Gets the IDx column associated with the given Ex column header.
		/// </summary>
		/// <param name="ch">the header</param>
		/// <returns>the associated IDxColumn</returns>
		public DataExtraction.IDxColumn GetIDxColumn(
			DataExtraction.ExColumnHeader ch)
		{
			if (null == ch)
				return null;
			DataColumn dc = GetDataColumn(ch);
			return GetIDxColumn(dc);
		}
		/// <summary>
		/// Gets the data column.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		private DataColumn GetDataColumn(int index)
		{
			if (index < 0 || index >= this.Columns.Count)
			{
				return null;
			}
			DataExtraction.ExColumnHeader ch = this.Columns[index] as
				DataExtraction.ExColumnHeader;
			return GetDataColumn(ch);
		}
		/// <summary>
		/// gets the corresponding DataColumn
		/// from the row, given the ExColumnHeader
		/// </summary>
		/// <param name="ch">ExColumnHeader</param>
		/// <returns>The corresponding DataColumn or null</returns>
		private DataColumn GetDataColumn(DataExtraction.ExColumnHeader ch)
		{
			DebugUtil.Assert(ch != null, 
				"null column header in GetDataColumn");
			if (null == ch)
				return null;
			return ch.Tag as DataColumn;
		}
		/// <summary>
		/// Determines whether the specified column is visible.
		/// </summary>
		/// <param name="dc">The column to test.</param>
		/// <returns>
		/// 	<c>true</c> if visible; otherwise, <c>false</c>.
		/// </returns>
		public bool IsColumnVisible(DataColumn dc)
		{
			DebugUtil.Assert(dc != null);
			if (null == dc)
				return false;
			// If it's on the Extracted Data Table then it better have a counterpart
			// IDxColumn
			DataExtraction.IDxColumn idc = GetIDxColumn(dc);
			DebugUtil.Assert(idc != null);

			return IsColumnVisible(idc);
		}
		/// <summary>
		/// Determines whether the specified column is visible.
		/// </summary>
		/// <param name="c">The column to test.</param>
		/// <returns>
		/// 	<c>true</c> if visible; otherwise, <c>false</c>.
		/// </returns>
		public bool IsColumnVisible(DataExtraction.IDxColumn c)
		{
			//The desired visibility is indicated by the Show bit and the
			//other required flag bits (mask 13) all being set.
			return ((int)c.Flags & 13) == 13;
		}
		/// <summary>
		/// Makes the template columns match what's on the display.
		/// </summary>
		public void UpdateTemplateColumnsFromDisplay()
		{
			// reorder the template's columns so that
			// the display order is the Template's order

			DataExtraction.ExColumnHeader[] ch =
				GetColumnHeadersInDisplayOrder();

			DataExtraction.IDxColumns dxcs = m_dds.Template.ExtractSettings.Columns;
			int i = 0;
			foreach (DataExtraction.ExColumnHeader c in ch)
			{
				// Headers are matched to table columns by header text, so header text and
				// DataColumn.ColumnName must stay equal; a rename updates both.
				DataColumn dc = m_dt.Columns[c.Text];
				DataExtraction.IDxColumn idc = DxListView.GetIDxColumn(dc);
				// Each column is removed and reinserted at its display position, so after the loop
				// the template order is the display order from left to right.
				dxcs.Remove(idc);
				dxcs.Insert(i++, idc);

				// correspond to whether nonzero width
				if (c.Width > 4)
					idc.Flags |= DataExtraction.PropertyFlags.Show;
				else
					idc.Flags &= ~DataExtraction.PropertyFlags.Show;
			}
		}
		/// <summary>
		/// Builds the data table from display.
		/// This will take the current list view control from the dialog
		/// and convert it into a DataTable.
		/// The order of columns is the order from left-to-right
		/// with respect to the display order.
		/// </summary>
		/// <returns></returns>
		public DataTable BuildTableFromDisplay()
		{
			// the header control will tell us what the display order
			// is
			UpdateTemplateColumnsFromDisplay();

			// now create the DataTable:
			DataExtraction.ExColumnHeader[] ch =
				GetColumnHeadersInDisplayOrder();

			ArrayList colNames = new ArrayList(ch.Length);
			DataExtraction.IDxColumn idc;
			foreach (DataExtraction.ExColumnHeader c in ch)
			{
				idc = GetIDxColumn(c);
				if (IsColumnVisible(idc))
				{
					colNames.Add(c.Text);
				}
			}
			// All rows of the summary table are passed on; only the columns are narrowed to the
			// visible ones, in display order.
			ArrayList rows = new ArrayList(m_dt.Rows.Count);
			foreach (DataRow r in m_dt.Rows)
			{
				rows.Add(r);
			}
			return DataExtraction.DxDataReport.AssembleDataTable(rows, colNames);
		}
		/// <summary>
		/// Gets or sets the column to sort. Setting also sets the SortSetting.
		/// </summary>
		/// <value>The index of the column.</value>
		public override int SortColumn
		{
			set 
			{
				// For block report, Redim not relevant
				base.SortColumn = value;
				// m_dds is null until Init runs, so sort changes made before that are not written
				// to the template.
				if (null != m_dds)
					m_dds.Template.ExtractSettings.SortExpression = GetSortString();
			}
			get
			{
				return base.SortColumn;
			}
		}
		/// <summary>
		/// Gets or sets the current sort direction. Setting also sets the SortSetting.
		/// </summary>
		/// <value>The sort direction.</value>
		public override SortOrder Sorting
		{
			get
			{
				return base.Sorting;
			}

			set
			{
				// For block report, Redim not relevant
				base.Sorting = value;
				if (null != m_dds)
				{
					string sort = GetSortString();
					// An empty sort string is not written here, so changing direction with no sort
					// column keeps the template's sort expression.
					if (sort != null && sort.Length > 0)
						m_dds.Template.ExtractSettings.SortExpression = sort;
				}
			}
		}
		/// <summary>
		/// Sort entries by a given column.
		/// </summary>
		public override void Sort()
		{
			// Sort does not sort the list items; it rebuilds the table from the block report and
			// refills the list.
			m_dt = m_blockReport.BuildSummaryTable(false);
			DebugUtil.Assert(m_dt != null);
			UpdateColumnHeaderTags();
			FillListView();
		}
		/// <summary>
		/// Hides the column at the specified column index.
		/// </summary>
		public void HideColumn(int index)
		{
			if (index < 0)
				return;
			DataExtraction.IDxColumn idc = GetIDxColumn(index);
			DebugUtil.Assert(idc != null);
			if (null == idc)
				return;

			// turn off the show bit
			idc.Flags &= ~DataExtraction.PropertyFlags.Show;

			DataExtraction.ExColumnHeader c = Columns[index] as DataExtraction.ExColumnHeader;
			// Sorting on a hidden column is dropped, which also writes an empty sort expression to
			// the template.
			if (index == SortColumn)
				SortColumn = -1;
			c.Width = 0;
		}
		/// <summary>
		/// Un hides the column at the specified column index. This will
		/// set the show bit and size the column to its widest cell.
		/// </summary>
		public void UnHideColumn(int index)
		{
			// Syncing before and after keeps template order and Show bits matching the display on
			// both sides of the width change.
			UpdateTemplateColumnsFromDisplay();
			if (index < 0)
				return;
			DataExtraction.IDxColumn idc = GetIDxColumn(index);
			DebugUtil.Assert(idc != null);
			if (null == idc)
				return;

			// time to turn on the given column - bits
			idc.Flags |= DataExtraction.PropertyFlags.Show;

			DataExtraction.ExColumnHeader c = Columns[index] as DataExtraction.ExColumnHeader;
			DataColumn dc = GetDataColumn(c);
			DebugUtil.Assert(dc != null);
			// set the width to max cell width
			c.Width = GetMaxCellWidth(index, true);
			UpdateTemplateColumnsFromDisplay();
		}
		/// <summary>
		/// Shows all columns. This calls UnHideColumn() on any hidden columns. If
		/// no column is sorted, then it sorts by the 0th column.
		/// </summary>
		public void ShowAllColumns()
		{
			UpdateTemplateColumnsFromDisplay();
			for (int i = 0; i < Columns.Count; i++)
			{
				// check if it's hidden. if it is, then unhide it
				DataExtraction.IDxColumn idc = GetIDxColumn(i);
				DebugUtil.Assert(idc != null);
				if ((idc.Flags & DataExtraction.PropertyFlags.Show) != DataExtraction.PropertyFlags.Show)
				{
					UnHideColumn(i);
				}
			}
			// if nothing is sorted, then sort by the Block Name column.
			if (SortColumn == -1)
			{
				// Column 0 ascending is the default sort, as in InitSortSettingsFromTemplate when
				// the template has none.
				SortColumn = 0;
				Sorting = SortOrder.Ascending;
				Sort();
			}
			// sync template columns with display
			UpdateTemplateColumnsFromDisplay();
		}
		/// <summary>
		/// Gets the sort string for the current sort column.
		/// </summary>
		/// <returns></returns>
		protected string GetSortString()
		{
			if (SortColumn < 0)
			{
				return "";
			}
			else
			{
				bool bDesc = Sorting == SortOrder.Descending;
				DataExtraction.IDxColumn idc = GetIDxColumn(SortColumn);
				if (null == idc)
				{
					return "";
				}
				// The sort string uses the alias, so after a rename it names the new label; for
				// alias Count in descending order it is "[Count] DESC".
				return GetSortString(idc.DisplayNameAlias, bDesc);
			}
		}
		/// <summary>
		/// Returns the sort string based on the column and sort direction.
		/// </summary>
		/// <param name="sCol">The column to sort.</param>
		/// <param name="bDesc">true for descending false for ascending sort.</param>
		/// <returns></returns>
		protected string GetSortString(string sCol, bool bDesc)
		{
			if (sCol == null || sCol.Length < 1)
			{
				return "";
			}
			return string.Format("[{0}] {1}", sCol,
				bDesc ? "DESC" : "ASC");
		}
		/// <summary>
		/// Initializes the sort setting from template.
		/// </summary>
		protected void InitSortSettingsFromTemplate()
		{
			string sort = m_dds.Template.ExtractSettings.SortExpression;
			if (sort == null || sort.Length == 0)
			{
				// first column (block name) ascending
				SortColumn = 0;
				Sorting = SortOrder.Ascending;
				return;
			}
			// sort is either [Column] DESC or [Column] ASC (or nothing
			// meaning ASC)

			// the expression consists of a "column name" followed
			// by either nothing (=ASC) " ASC" or " DESC".

			if (sort.EndsWith(" DESC"))
			{
				// Removing " DESC" (5 characters) then the brackets turns "[Layer] DESC" into
				// "Layer"; with no suffix the sort is ascending.
				sort = sort.Substring(0, sort.Length - 5);
				Sorting = SortOrder.Descending;
			}
			else
			{
				Sorting = SortOrder.Ascending;
				if (sort.EndsWith(" ASC"))
					sort = sort.Substring(0, sort.Length - 4);
			}

			// if its surrounded by [], take those out
			if (sort.StartsWith("["))
			{
				sort = sort.Substring(1);
			}
			if (sort.EndsWith("]"))
			{
				sort = sort.Substring(0, sort.Length - 1);
			}

			// Now we'll iterate over the columns and find the
			// one with that name
			int i = 0;
			bool bFound = false;

			DataExtraction.IDxColumn idxc;
			foreach (DataExtraction.ExColumnHeader ch in Columns)
			{
				idxc = GetIDxColumn(ch);
				DebugUtil.Assert(idxc != null, "null IDxColumn associated with Column header in DxListView");
				// The parsed name is compared with DisplayNameAlias, the name the sort string is
				// written with, case sensitive; if no header matches, column 0 is used.
				bFound = (null != idxc && idxc.DisplayNameAlias.CompareTo(sort) == 0);
				if (bFound)
					break;
				i++;
			}

			if (!bFound)
				i = 0;	// just make it the first one

			SortColumn = i;
		}
		/// <summary>
		/// handles the after column label edit.
		/// validates the column label.
		/// </summary>
		/// <param name="ea">The LabelEditEventArgs.</param>
		protected override void OnAfterColumnLabelEdit(LabelEditEventArgs ea)
		{
			base.OnAfterColumnLabelEdit(ea);
			// will get called even if edit cancelled so check for existence
			// of a Label
			if (ea.CancelEdit == false
				&& ea.Label != null)
			{
				// The edit is checked only if it was not cancelled and has a label, since this
				// handler also runs on a cancelled edit.
				int col = ea.Item;
				ColumnLabelStatus status = validateColumnLabel(ea);
				if (status != ColumnLabelStatus.Ok)
				{
					string strMsg = (status == ColumnLabelStatus.Duplicate)
						? "IDS_DUPLICATE_COLUMN_NAME"
						: "IDS_INVALID_COLUMN_NAME";
					string strText = LocalResources.GetString(strMsg);
					MessageBox.Show(strText,
						string.Format(LocalResources.GetString("MsgTitle"),
						HostApplicationServices.Current.Product),
						MessageBoxButtons.OK);
					// An invalid label cancels the edit and reopens editing on the same column, so
					// the user stays there until the name is valid or the edit is cancelled.
					ea.CancelEdit = true;
					EditColumnLabel(col);
					return;
				}
				// value is ok
				string sNewName = ea.Label.Trim();
				DataExtraction.IDxColumn idc = GetIDxColumn(col);
				DataColumn dc = GetDataColumn(col);
				// DataColumn name and alias are both set so header text, table lookups by name and
				// the sort string stay in step.
				dc.ColumnName = sNewName;
				idc.DisplayNameAlias = sNewName;

				// if display only column is being edited, then it won't
				// by reflected until the next update
				// check if this is the column that's being sorted
				if (SortColumn == ea.Item
					&& m_dds != null)
				{
					// Renaming the sort column rewrites the sort expression so it uses the new
					// alias.
					m_dds.Template.ExtractSettings.SortExpression = GetSortString();
				}
			}
		}
		/// <summary>
		/// validates the column label.
		/// </summary>
		/// <param name="ea">The LabelEditEventArgs.</param>
		protected ColumnLabelStatus validateColumnLabel(LabelEditEventArgs ea)
		{
			string sNewName = ea.Label.Trim();
			if (sNewName.Length == 0)
				return ColumnLabelStatus.Invalid;
			DataExtraction.IDxColumn idxCol = this.GetIDxColumn(ea.Item);
			foreach (DataExtraction.IDxColumn dxc in m_dds.Template.ExtractSettings.Columns)
			{
				// Names are compared ignoring case against every template column except the one
				// being edited, so keeping the same name or changing only its case passes.
				if (!Object.ReferenceEquals(dxc, idxCol)
					&& string.Compare(dxc.DisplayNameAlias, sNewName, true) == 0)
					// "true" - ignore case
					return ColumnLabelStatus.Duplicate;
			}
			return ColumnLabelStatus.Ok;
		}
		protected enum ColumnLabelStatus
		{
			Ok,
			Invalid,
			Duplicate
		}
		public void FilterRows(int selectedIndex)
		{
			if (selectedIndex < 0)
				return;
			// if the user checks nothing, then clear the filter
			DataExtraction.IDxColumn idxc = this.GetIDxColumn(selectedIndex);
			DebugUtil.Assert(idxc != null);
			if (null == idxc)
				return;
			// get the filter if any
			DataExtraction.DxValueListFilter selectedFilter = null;
			if (idxc.ValueFilter is DataExtraction.DxValueListFilter)
			{
				selectedFilter = idxc.ValueFilter as DataExtraction.DxValueListFilter;
			}

			// make a new filter dialog and fill it
			FilterDialog filterDialog = new FilterDialog();
			filterDialog.Text = string.Format(
				LocalResources.GetString("IDS_FilterDialogTitle"),
				idxc.DisplayNameAlias);

			// fill the lower half with possible values
			Hashtable ht = new Hashtable();
			// this is used to remember items no longer in the list of possible values
			ArrayList removables = new ArrayList();

			// seed the checked items so we know what's already
			// there
			if (selectedFilter != null)
			{
				// Values already in the filter are seeded as checked and marked removable; any of
				// them not found again in the data is dropped below.
				foreach (string s in selectedFilter)
				{
					// seeed with selected values (so they can't be removed)
					ht[s] = true; // add to hash table
					removables.Add(s);
				}
			}
			// Instance counts are not stored per row, so for that column the values are the row
			// counts of the report items instead of extracted data.
			if (idxc.ColumnName == DataExtraction.DrawingDataSet.Schema.ColumnNames.ObjectInstanceCount)
			{
				foreach (DxDataReportItem ri in this.m_blockReport.Items)
				{
					DataRow dr = ri.Rows[0];
					string sValue = ri.RowCount.ToString();
					DataExtraction.IDxValueFormatter formatter = idxc.ValueFormatter;
					if (null != formatter)
						sValue = formatter.Format(sValue) as string;

					// deal with block filter
					DataExtraction.IDxColumn blockCol = m_blockReport.GetBlockNameColumn();
					string sBlock = dr[blockCol.ColumnName].ToString();
					formatter = blockCol.ValueFormatter;
					if (null != formatter)
						sBlock = formatter.Format(sBlock) as string;
					// needs to fit the block filter - we're going to do this
					// because we know that removing a block will make rows
					// disappear. Simply, this is harder to do for other
					// properties.
					if (blockCol.ValueFilter.IsOk(sBlock))
					{
						// put in the hash table
						if (!ht.Contains(sValue))
						{
							// add to hash, if no filter, then select it, else deselect it
							if (selectedFilter == null)
								ht[sValue] = true;
							else
								ht[sValue] = false;
						}
						// remove from removables
						removables.Remove(sValue);
					}
				}
				// remove leftover filter entries from hash table
				for (int i = 0; i < removables.Count; i++)
				{
					ht.Remove(removables[i]);
				}
			}
			else
			// the others are all pre-flat
			{
				// Build the DataTable from the data table from the
				// data extraction manager, not the block report...
				// we need access to the block name column to filter.
				foreach (DataRow dr in m_dds.ExtractedDataTable.Rows)
				{
					string sValue = dr[idxc.ColumnName].ToString();
					DataExtraction.IDxValueFormatter formatter = idxc.ValueFormatter;
					if (null != formatter)
						sValue = formatter.Format(sValue) as string;

					// deal with block filter
					DataExtraction.IDxColumn blockCol = m_blockReport.GetBlockNameColumn();
					string sBlock = dr[blockCol.ColumnName].ToString();
					formatter = blockCol.ValueFormatter;
					if (null != formatter)
						sBlock = formatter.Format(sBlock) as string;
					// needs to fit the block filter
					if (blockCol.ValueFilter.IsOk(sBlock))
					{
						// put in the hash table
						if (!ht.Contains(sValue))
						{
							// add to hash, if no filter, then select it, else deselect it
							if (selectedFilter == null)
								ht[sValue] = true;
							else
								ht[sValue] = false;
						}
						// remove from removables
						removables.Remove(sValue);
					}
				}
				// remove leftover filter entries from hash table
				for (int i = 0; i < removables.Count; i++)
				{
					ht.Remove(removables[i]);
				}
			}
			// fill the possible values list view in the filterdialog control
			foreach (DictionaryEntry ent in ht)
			{
				string item = ent.Key as string;
				ListViewItem lvi = new ListViewItem(item);
				lvi.Checked = (bool)ent.Value;
				filterDialog.lvValues.Items.Add(lvi);
			}

			// pop it up
			DialogResult result = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(
				wizardManager.WizardBase.UIRoot, filterDialog);
			if (result == DialogResult.Cancel)
				return; // get out, user canceled

			// make a new filter and load it with the checked items
			// in the FilterDialog control...
			DataExtraction.DxValueListFilter newFilter =
				new DataExtraction.DxValueListFilter();
			foreach (ListViewItem li in filterDialog.lvValues.CheckedItems)
			{
				newFilter.Add(li.Text);
			}

			// set as the filter - is there another way to tell
			// the IDxColumn to update?
			idxc.ValueFilter = newFilter;
			// if all are selected then clear valueFilter
			if (filterDialog.lvValues.Items.Count
				== filterDialog.lvValues.CheckedItems.Count)
				idxc.ValueFilter = null;

			// refresh the x-row list
			Init(this.wizardManager);
		}
		public void ResetAllFilters()
		{
			// clears all filters
			DataColumnCollection dcc = m_dt.Columns;
			foreach (DataColumn dc in dcc)
			{
				// This uses the table column ordinal as a header index, which assumes headers and
				// table columns are in the same order.
				DataExtraction.IDxColumn idxc = GetIDxColumn(dc.Ordinal);
				idxc.ValueFilter = null;
			}
			Init(this.wizardManager);
		}
		public void ResetOneFilter(int selectedIndex)
		{
			if (selectedIndex < 0)
				return;
			DataExtraction.IDxColumn idxc = this.GetIDxColumn(selectedIndex);
			DebugUtil.Assert(idxc != null);
			if (null == idxc)
				return;
			// remove filter
			if (idxc.ValueFilter != null)
			{
				idxc.ValueFilter = null;
				Init(this.wizardManager);
			}
		}
	}
}
