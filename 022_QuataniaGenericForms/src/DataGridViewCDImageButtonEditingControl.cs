/*
 * This file supplies a DataGridView editing control whose value is an image rather than text. The
 * grid hands it its DataGridView and row index through the interface members. A click reads the
 * grid's current cell and reports that cell's column and row to the ButtonClick handlers. It then
 * takes back any InputValue a handler set. Value and EditingControlFormattedValue both read and
 * write the button's Image, so the grid and the handler see the same picture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Editing control hosted by DataGridViewCDImageButtonCell: a flat button showing the cell's
    /// image. A click raises ButtonClick; an image the handler supplies is shown in its place.
    /// </summary>
    public class DataGridViewCDImageButtonEditingControl : Button, IDataGridViewEditingControl
    {
        DataGridView dataGridView;
        /// <summary>
        /// Only the grid reads and writes this flag, through EditingControlValueChanged; nothing in
        /// this class sets it.
        /// </summary>
        bool valueChanged = false;
        int rowIndex;

        public delegate void DataGridViewCDImageButtonCellEventHandler(
            Object sender, DataGridViewCDImageButtonCellEventArgs e);

        public event DataGridViewCDImageButtonCellEventHandler ButtonClick;

        public DataGridViewCDImageButtonEditingControl()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.ImageAlign = ContentAlignment.MiddleLeft;
            this.TabStop = false;
        }

        /// <summary>
        /// True once any handler is attached; with none, OnClick does nothing beyond the base
        /// click.
        /// </summary>
        public bool IsButtonClickHandled()
        {
            return this.ButtonClick != null;
        }

        public Image Value
        {
            get { return this.Image; }
            set { this.Image = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ButtonClick != null)
            {
                // The coordinates come from the grid's current cell, not from rowIndex, so the
                // grid must have a current cell when the button is clicked.
                DataGridViewCDImageButtonCellEventArgs args =
                    new DataGridViewCDImageButtonCellEventArgs(
                    this.dataGridView.CurrentCell.ColumnIndex,
                    this.dataGridView.CurrentCell.RowIndex);
                ButtonClick(this, args);
                // A null InputValue means the handler offered no image, so the current one stays.
                if (args.InputValue != null)
                {
                    this.Value = args.InputValue;
                }
            }
        }

        #region IDataGridViewEditingControl Members

        public object EditingControlFormattedValue
        {
            get { return this.Image; }
            // The as cast turns anything that is not an Image, including null, into null, which
            // clears the button's image.
            set { this.Image = value as Image; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Only Space presses the button; every other key stays with the grid.
            return (key & Keys.KeyCode) == Keys.Space;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            // The image never changes the control's bounds, so the grid does not move it after a
            // value change.
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        /// <summary>
        /// The grid shows this cursor over its editing panel where the control does not cover it.
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        #endregion
    }
}
