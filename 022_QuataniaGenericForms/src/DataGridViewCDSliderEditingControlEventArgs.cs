/*
 * Carries the row index and current text of the slider editing control to handlers of its
 * text-changed event. Both are set in the constructor and remain writable.
 */
using System;

namespace Quatania.GenericForms
{
    class DataGridViewCDSliderEditingControlEventArgs:EventArgs
    {
        private int _rowIndex;

        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }
        private string _text;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public DataGridViewCDSliderEditingControlEventArgs(int rowIndex, string text):
            base()
        {
            _rowIndex = rowIndex;
            _text = text;
        }
    }
}
