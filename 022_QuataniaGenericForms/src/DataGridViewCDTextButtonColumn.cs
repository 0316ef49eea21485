using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Text column whose new cells are DataGridViewCDTextButtonCell. TextBoxEditingReadOnly makes
    /// every cell's text box read-only, so the value comes only from the button.
    /// </summary>
    public class DataGridViewCDTextButtonColumn : DataGridViewTextBoxColumn
    {
        private bool _textBoxEditingReadOnly = false;

        public DataGridViewCDTextButtonColumn() : base()
        {
            this.CellTemplate = new DataGridViewCDTextButtonCell();
        }

        public bool TextBoxEditingReadOnly
        {
            get { return _textBoxEditingReadOnly; }
            set { _textBoxEditingReadOnly = value; }
        }

        public override object Clone()
        {
            DataGridViewCDTextButtonColumn col = (DataGridViewCDTextButtonColumn)base.Clone();
            col.TextBoxEditingReadOnly = _textBoxEditingReadOnly;
            return col;
        }
    }
}
