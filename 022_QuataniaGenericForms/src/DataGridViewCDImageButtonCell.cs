using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Inherit this class and hook up new programmer defined image into the 
    /// data grid view.
    /// </summary>
    public class DataGridViewCDImageButtonCell : DataGridViewImageCell
	{
		/// <summary>
		/// Image cell that always enters edit mode on entry so its image button editing control is
		/// shown.
		/// </summary>
		public DataGridViewCDImageButtonCell() : base()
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
            // The base call must run first so the grid's EditingControl exists before it is cast.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            DataGridViewCDImageButtonEditingControl ctl = 
                this.DataGridView.EditingControl as DataGridViewCDImageButtonEditingControl;

			// A value that is not an Image is passed as null; a null cell value leaves the
			// control's image unchanged.
			if (this.Value != null)
			{
                ctl.Value = this.Value as Image;
			}
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            // Editing starts on every entry, because the button is only usable through the editing
            // control.
            this.DataGridView.BeginEdit(false);
        }

        public override void DetachEditingControl()
        {
            base.DetachEditingControl();
        }

        public override Type EditType
        {
            get
            {
                return typeof(Quatania.GenericForms.DataGridViewCDImageButtonEditingControl);
            }
        }

    }

}
