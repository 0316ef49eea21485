/*
 * Lets a CDTextButtonCtrl act as a DataGridView editing control. The owning cell's
 * InitializeEditingControl sets EditingControlDataGridView, Value and TextBoxReadOnly. After that,
 * key presses and text changes set the changed flag and mark the current cell dirty, and the grid
 * reads the text back through EditingControlFormattedValue. A button click raises ButtonClick with
 * the current cell's coordinates, and the handler can return new text.
 */
namespace Quatania.GenericForms
{
	using System;
	using System.Windows.Forms;

public class DataGridViewCDTextButtonEditingControl : Quatania.GenericForms.CDTextButtonCtrl, IDataGridViewEditingControl
{
		#region IDataGridViewEditingControl Members

        DataGridView dataGridView;
        /// <summary>
        /// Reported to the grid through EditingControlValueChanged; set by typing and by text
        /// changes.
        /// </summary>
        bool valueChanged = false;
        int rowIndex; 
        /// <summary>
        /// Copied from the cell when editing starts; decides key routing, key handling and the text
        /// box's ReadOnly state.
        /// </summary>
        bool _textBoxReadOnly = false;

        // An event handler delegate type.
        public delegate void DataGridViewCDTextButtonCellEventHandler(
            Object sender, DataGridViewCDTextButtonCellEventArgs e);

        // An event that clients can use to be notified whenever the
        // element is clicked.
        public event DataGridViewCDTextButtonCellEventHandler ButtonClick;

        public bool TextBoxReadOnly
        {
            get { return _textBoxReadOnly; }
            set { _textBoxReadOnly = value; }
        }

        /// <summary>
        /// True when at least one handler is subscribed to ButtonClick.
        /// </summary>
        public bool IsButtonClickHandled()
        {
            if (this.ButtonClick == null)
                return false;
            return true;
        }

        public string Value
        {
            get { return this.textBox1.Text; }
            set { this.textBox1.Text = value; }
        }

		public object EditingControlFormattedValue
		{
			get
			{
                return this.textBox1.Text;
			}
			set
			{
				// Anything other than a string, null included, clears the text box.
				if (value is string) 
				{
                    this.textBox1.Text = (string)value;
				}
				else 
				{
                    this.textBox1.Text = null;
				}				
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return this.EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
		}

		public int EditingControlRowIndex
		{
			get
			{
				return rowIndex;
			}
			set
			{
				rowIndex = value;
			}
		}

        /// <summary>
        /// Each accepted key press replaces the whole text with the typed character rather than
        /// appending it, so text abc plus key x gives x, and the caret then moves to the end. In
        /// read-only mode the press is dropped here.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this._textBoxReadOnly == false)
            {
                this.Value = e.KeyChar.ToString();
                this.valueChanged = true;
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                textBox1.SelectionStart = textBox1.Text.Length;
                textBox1.ScrollToCaret();
            }
        }

		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
            // Masking with KeyCode drops modifiers, so Shift+Up counts as Up, and returning false
            // hands the key to the grid. When editable, Left and Right stay with the text box for
            // caret movement; when read-only they also go to the grid.
            if (_textBoxReadOnly == false)
            {
                // Let the DataGridView handle the keys listed.
                switch (key & Keys.KeyCode)
                {
                    case Keys.Escape:
                    case Keys.Prior:
                    case Keys.Next:
                    case Keys.Up:
                    case Keys.Down:
                        return false;

                    default:
                        return true;
                }
            }
            else
            {
                // Let the DataGridView handle the keys listed.
                switch (key & Keys.KeyCode)
                {
                    case Keys.Escape:
                    case Keys.Prior:
                    case Keys.Next:
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                        return false;

                    default:
                        return true;
                }

            }
        }

		public void PrepareEditingControlForEdit(bool selectAll)
		{
            // ReadOnly is set both ways on every call, so a state from an earlier edit does not
            // carry over. selectAll is not used, and focus moves to the text box only when it is
            // editable.
            if (_textBoxReadOnly == true)
            {
                this.textBox1.ReadOnly = true;
                return;
            }
            else
            {
                this.textBox1.ReadOnly = false;
                this.textBox1.Focus();
            }
		}

		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}

        public DataGridView EditingControlDataGridView
		{
			get
			{
				return dataGridView;
			}
			set
			{
				dataGridView = value;
			}
		}

		public bool EditingControlValueChanged
		{
			get
			{
				return valueChanged;
			}
			set
			{
				valueChanged = value;
			}
		}

		public Cursor EditingPanelCursor
		{
			get
			{
				return base.Cursor;
			}
		}

		#endregion
		/// <summary>
		/// EditingControlDataGridView must already be assigned, since it is used without a check;
		/// the cell assigns it before setting Value.
		/// </summary>
		protected override void OnTextChanged(EventArgs eventargs)
		{
			// Notify the DataGridView that the contents have changed.
			valueChanged = true;
			this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnTextChanged (eventargs);
        }

        protected override void OnButtonClick()
        {
            // Has anyone subscribed to this event?
            if (ButtonClick != null)
            {
                // Create a DataGridViewCDTextButtonCellEventArgs object to hold information
                // about the element that was clicked.
                DataGridViewCDTextButtonCellEventArgs e =
                    new DataGridViewCDTextButtonCellEventArgs(
                    this.dataGridView.CurrentCell.ColumnIndex,
                    this.dataGridView.CurrentCell.RowIndex);
                // Raise the event.
                ButtonClick(this, e);
                // After the handlers return, a non-null InputValue replaces the text, so a handler
                // that sets 42 leaves 42 in the box; null keeps the current text.
                if (e.InputValue != null)
                {
                    // Update the Text portion.
                    textBox1.Text = e.InputValue;
                }
            }
        }

    }

}
