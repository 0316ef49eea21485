/*
 * Carries the column and row of the cell whose button was clicked to ButtonClick handlers, and
 * takes back an InputValue. The editing control puts that value into its text box unless it is
 * still null.
 */
using System;

namespace Quatania.GenericForms
{
    public class DataGridViewCDTextButtonCellEventArgs : EventArgs
    {
        private int _rowIndex = -1;
        private int _columnIndex = -1;
        private string _inputValue;

        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }
        public int ColumnIndex
        {
            get
            {
                return _columnIndex;
            }
        }
        public string InputValue
        {
            get
            {
                return _inputValue;
            }
            set
            {
                _inputValue = value;
            }
        }


        // Constructors.
        public DataGridViewCDTextButtonCellEventArgs(int columnIndex, int rowIndex)
        {
            // Column comes first in the argument list, though the row field is set first.
            _rowIndex = rowIndex;
            _columnIndex = columnIndex;
            _inputValue = null;
        }
    }

}
