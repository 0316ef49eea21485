// Stands in for the grid filter DgvFilterPopup (a modified fork that no package registry serves),
// with only the members 022 calls. It is compiled into genericforms.dll, since it works on
// CDGridControl: a click on a column header opens a filter popup for that column, and the chosen
// expression goes into the control's FilterExpressionList, after which the control reloads its rows.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.GenericForms;

namespace DgvFilterPopup
{
    /// <summary>
    /// One column filter: the operation is one of the texts CDGridControl compares against
    /// ("=", "&lt;&gt;", "&gt;", "..xxx..", "[...]", "= Ø" …); ColumnValue1 is the upper end of "[...]".
    /// </summary>
    public class CFilterExpression
    {
        public string ColumnName { get; set; }
        public string ColumnOperation { get; set; }
        public string ColumnValue { get; set; } = "";
        public string ColumnValue1 { get; set; } = "";
    }

    public class DgvFilterManager
    {
        private static readonly string[] textOperations = { "=", "<>", "..xxx..", "xxx..", "..xxx", "= Ø", "<> Ø" };
        private static readonly string[] numberOperations = { "=", "<>", ">", "<", ">=", "<=", "[...]", "= Ø", "<> Ø" };
        private readonly CDGridControl gridControl;

        /// <summary>
        /// With autoCreateFilters every filterable column (text and numbers) gets its popup on a
        /// header click; without it no popup is offered.
        /// </summary>
        public DgvFilterManager(CDGridControl gridControl, bool autoCreateFilters)
        {
            this.gridControl = gridControl;
            if (autoCreateFilters)
                gridControl.DataGridView1.ColumnHeaderMouseClick += DataGridView_ColumnHeaderMouseClick;
        }

        /// <summary>
        /// Replaces the column's expression (operation null removes it) and reloads the rows.
        /// </summary>
        private void SetFilter(DataGridViewColumn column, string operation, string value, string value1)
        {
            List<CFilterExpression> list = gridControl.FilterExpressionList ?? new List<CFilterExpression>();
            list.RemoveAll(f => f.ColumnName == column.DataPropertyName);
            if (operation != null)
                list.Add(new CFilterExpression { ColumnName = column.DataPropertyName, ColumnOperation = operation, ColumnValue = value, ColumnValue1 = value1 });
            gridControl.FilterExpressionList = list;
            column.HeaderCell.Style.Font = operation != null ? new Font(gridControl.DataGridView1.Font, FontStyle.Bold) : null;
            gridControl.aggiornaRighe(false);
        }

        private string[] OperationsFor(int columnIndex)
        {
            if (columnIndex >= gridControl.ArrayCols.Count) return null;
            switch (((DatoMgd)gridControl.ArrayCols[columnIndex]).tipo)
            {
                case 4: return textOperations;
                case 2: case 3: case 7: return numberOperations;
                default: return null;
            }
        }

        private void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            string[] operations = OperationsFor(e.ColumnIndex);
            if (e.Button != MouseButtons.Left || operations == null) return;
            DataGridView grid = gridControl.DataGridView1;
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];
            CFilterExpression current = gridControl.FilterExpressionList == null ? null
                : gridControl.FilterExpressionList.Find(f => f.ColumnName == column.DataPropertyName);
            using (FilterPopup popup = new FilterPopup(column.HeaderText, operations, current))
            {
                Rectangle header = grid.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                popup.Location = grid.PointToScreen(new Point(header.X, header.Bottom));
                DialogResult res = popup.ShowDialog(grid);
                if (res == DialogResult.OK)
                    SetFilter(column, (string)popup.Operation.SelectedItem, popup.Value.Text, popup.Value1.Text);
                else if (res == DialogResult.Abort)
                    SetFilter(column, null, null, null);
            }
        }

        /// <summary>
        /// The popup: operation, value and (for a range) upper value; Applica returns OK and
        /// Rimuovi returns Abort.
        /// </summary>
        internal class FilterPopup : Form
        {
            public readonly ComboBox Operation = new ComboBox();
            public readonly TextBox Value = new TextBox();
            public readonly TextBox Value1 = new TextBox();

            public FilterPopup(string title, string[] operations, CFilterExpression current)
            {
                Text = title;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                ClientSize = new Size(230, 90);
                Operation.DropDownStyle = ComboBoxStyle.DropDownList;
                Operation.Items.AddRange(operations);
                Operation.SetBounds(5, 5, 80, 21);
                Value.SetBounds(90, 5, 65, 21);
                Value1.SetBounds(160, 5, 65, 21);
                Operation.SelectedIndexChanged += (s, e) => Value1.Enabled = (string)Operation.SelectedItem == "[...]";
                Operation.SelectedIndex = current != null && Operation.Items.Contains(current.ColumnOperation) ? Operation.Items.IndexOf(current.ColumnOperation) : 0;
                if (current != null) { Value.Text = current.ColumnValue; Value1.Text = current.ColumnValue1; }
                Button apply = new Button { Text = "Applica", DialogResult = DialogResult.OK, Bounds = new Rectangle(5, 50, 105, 30) };
                Button remove = new Button { Text = "Rimuovi", DialogResult = DialogResult.Abort, Bounds = new Rectangle(120, 50, 105, 30) };
                Controls.AddRange(new Control[] { Operation, Value, Value1, apply, remove });
                AcceptButton = apply;
            }
        }
    }
}

namespace Quatania.DgvFilterPopup
{
    // 022's CDDictionaryControl files import the filter also under this name, and use nothing of it.
}
