/*
 * Lets the slider control serve as a DataGridView cell editor. The formatted value is the text box
 * text. Every text change marks the value as changed, tells the grid the cell is dirty,
 * repositions the slider through the base class, and raises CDSliderEditingControlTextChanged with
 * the row index and text.
 */
using System;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    class CDSliderEditingControl:CDSliderControl ,IDataGridViewEditingControl
    {
        public string Value
        {
            set { textBox1.Text = value; }
            get { return textBox1.Text; }
        }
        private DataGridView dataGridView;
        #region IDataGridViewEditingControl Members

        public object EditingControlFormattedValue { 
            // A value that is not a string becomes null through the as cast.
            set { textBox1.Text = value as string; }
            get { return textBox1.Text; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }
        private int rowIndex;

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Page up, page down and the up and down arrows go to the grid for row navigation; all
            // other keys stay in the control.
            switch (key & Keys.KeyCode)
            {
                case Keys.Prior:
                case Keys.Next:
                case Keys.Up:
                case Keys.Down:
                    return false;
                default:
                    return true;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Rebuilds the slider range from NStep first, then positions the slider from the
            // current text.
            UpdateRange();
            OnTextChanged(new EventArgs());
            textBox1.Focus();
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get{return dataGridView;}
            set{dataGridView = value;}
        }

        private bool valueChanged;

        public bool EditingControlValueChanged
        {
            get{return valueChanged;}
            set{valueChanged = value;}
        }

        public Cursor EditingPanelCursor
        {
            get{return this.Cursor;}
        }
        #endregion
        public delegate void DataGridViewCDSliderEditingControlEventHandler(
            object sender, 
            DataGridViewCDSliderEditingControlEventArgs e);

        public event DataGridViewCDSliderEditingControlEventHandler 
            CDSliderEditingControlTextChanged;
        protected override void OnTextChanged(EventArgs eventargs)
        {
            valueChanged = true;// Serve a far scattare il cell value changed.
            // EditingControlDataGridView must be set before any text change reaches this line.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnTextChanged(eventargs);
            // The event is raised only after the slider has been repositioned, so handlers see the
            // updated state.
            if (CDSliderEditingControlTextChanged != null)
            {
                DataGridViewCDSliderEditingControlEventArgs e =
                    new DataGridViewCDSliderEditingControlEventArgs(
                    rowIndex, 
                    textBox1.Text);
                CDSliderEditingControlTextChanged(this,e);
                
            }
        }
    }
}
