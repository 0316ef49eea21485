using System;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Text cell edited with CDSliderEditingControl. It keeps its own Min, Max and NStep between
    /// edits.
    /// </summary>
    public class DataGridViewCDSliderCell : DataGridViewTextBoxCell 
    {
        private double _min;

        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }
        private double _max = 1;

        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }
        private int _nStep = 10;

        public int NStep
        {
            get { return _nStep; }
            set { _nStep = value; }
        }

        public DataGridViewCDSliderCell():base()
        {
        }

        public override void InitializeEditingControl(int rowIndex, 
            object initialFormattedValue, 
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            // Mono's DataGridViewTextBoxCell puts its own text box in place of the grid's editing
            // control, so there the base is skipped and this cell's control stays.
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, 
                    dataGridViewCellStyle);

                CDSliderEditingControl ctl = 
                    this.DataGridView.EditingControl as CDSliderEditingControl;
                // Mono hands the grid to the control only after this call; filling the text needs it.
                ctl.EditingControlDataGridView = this.DataGridView;
                // The cell Value is cast, so it must be a string or null; any other type throws
                // InvalidCastException.
                ctl.Value = (string) this.Value;
                ctl.Min = _min;
                ctl.Max = _max;
                ctl.NStep = _nStep;
            this.DataGridView.CellEndEdit += new DataGridViewCellEventHandler(DataGridView_CellEndEdit);
            // The row grows to the control height while editing, and CellEndEdit restores the
            // template height.
            this.DataGridView.Rows[rowIndex].Height = ctl.Height;

        }

        void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ((DataGridView)sender).CellEndEdit -= new DataGridViewCellEventHandler(DataGridView_CellEndEdit);
            this.DataGridView.Rows[this.RowIndex].Height = 
                this.DataGridView.RowTemplate.Height;
            this.DataGridView.ClearSelection();
        }
        /// <summary>
        /// The range is copied back from the control so changes made from its context menu last
        /// until the next edit.
        /// </summary>
        public override void DetachEditingControl()
        {
            CDSliderEditingControl ctl = this.DataGridView.EditingControl as CDSliderEditingControl;
            _min = ctl.Min;
            _max = ctl.Max;
            _nStep = ctl.NStep;
            base.DetachEditingControl();

        }
      

        public override Type EditType
        {
            // Return the type of the editing control that this cell uses.
            get { return typeof(CDSliderEditingControl); }
        }
    }
}
