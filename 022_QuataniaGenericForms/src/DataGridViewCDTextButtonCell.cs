namespace Quatania.GenericForms
{
	using System;
    using System.Windows.Forms;

	/// <summary>
	/// Text cell that edits through DataGridViewCDTextButtonEditingControl, with an optional
	/// per-cell or per-column read-only text box.
	/// </summary>
	public class DataGridViewCDTextButtonCell : DataGridViewTextBoxCell
	{
        bool _textBoxEditingReadOnly = false;

        public DataGridViewCDTextButtonCell()
            : base()
		{
		}

        /// <summary>
        /// Called when the DataGridView control invoked BeginEdit on its CurrentCell.
        /// Create the proper type of DataGridViewTextBoxEditingControl control here
        /// to be hosted by the DataGridView control for editing. Behaves this way
        /// in order to hook in new textboxes or different controls that inherit from
        /// the DataGridViewTextBoxEditingControl class here.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The base call must run first so the grid's EditingControl is created and attached
            // before it is cast and filled.
            // Mono's DataGridViewTextBoxCell puts its own text box in place of the grid's editing
            // control, so there the base is skipped and this cell's control stays.
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            DataGridViewCDTextButtonEditingControl ctl = 
                this.DataGridView.EditingControl as DataGridViewCDTextButtonEditingControl;
            // Mono hands the grid to the control only after this call; filling the text needs it.
            ctl.EditingControlDataGridView = this.DataGridView;

			// A null cell value shows as an empty string rather than leaving text from the
			// previously edited cell.
			if (this.Value != null)
			{
                ctl.Value = this.Value.ToString();
			}
			else
			{
                ctl.Value = "";
			}
            ctl.TextBoxReadOnly = TextBoxEditingReadOnly;
        }

        public override bool KeyEntersEditMode(KeyEventArgs e)
        {
            return base.KeyEntersEditMode(e);
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            // Read-only cells enter edit mode on entry so the button is shown and clickable
            // without typing a key.
            if (this.TextBoxEditingReadOnly == true)
            {
                this.DataGridView.BeginEdit(false);
            }
        }

        public override void DetachEditingControl()
        {
            base.DetachEditingControl();
        }

        public override Type EditType
        {
            get
            {
                return typeof(Quatania.GenericForms.DataGridViewCDTextButtonEditingControl);
            }
        }

        /// <summary>
        /// Read-only is true if either the owning column or this cell says so; the column setting
        /// wins over a false cell value.
        /// </summary>
        public bool TextBoxEditingReadOnly
        {
            get
            {
                if (this.OwningColumn != null && this.OwningColumn is DataGridViewCDTextButtonColumn)
                {
                    DataGridViewCDTextButtonColumn col = this.OwningColumn as DataGridViewCDTextButtonColumn;
                    if (col.TextBoxEditingReadOnly == true)
                        return true;
                }
                return this._textBoxEditingReadOnly; 
            }
            set 
            {
                // if the cell is being set to editing enabled, the column
                // is set to enable editing as well.
                if (this.OwningColumn != null && this.OwningColumn is DataGridViewCDTextButtonColumn)
                {
                    DataGridViewCDTextButtonColumn col = this.OwningColumn as DataGridViewCDTextButtonColumn;
                    // Only clearing read-only on a cell passes through to the column, since a
                    // column set to true would otherwise override the cell's false.
                    if (value == false)
                    {
                        col.TextBoxEditingReadOnly= value;
                    }
                }
                this._textBoxEditingReadOnly = value; 
            
            }
        }


    }
}
