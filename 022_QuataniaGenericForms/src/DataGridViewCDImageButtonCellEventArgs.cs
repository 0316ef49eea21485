/*
 * Carries the column and row of a grid cell to an event handler, with an InputValue image the
 * handler can set. The indices are fixed by the constructor, and the image starts as null.
 */
using System;
using System.Drawing;

namespace Quatania.GenericForms
{
    public class DataGridViewCDImageButtonCellEventArgs : EventArgs
    {
        /// <summary>
        /// The -1 defaults are always replaced by the only constructor.
        /// </summary>
        private int _rowIndex = -1;
        private int _columnIndex = -1;
        private Image _inputValue;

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
        public Image InputValue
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
        public DataGridViewCDImageButtonCellEventArgs(int columnIndex, int rowIndex)
        {
            // Arguments arrive column first, then row.
            _rowIndex = rowIndex;
            _columnIndex = columnIndex;
            _inputValue = null;
        }
    }

}
