using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Autodesk.AutoCAD.Internal;


namespace Autodesk.AutoCAD.Customization {
	///<summary>
	/// This class provides a combo box that allows you to place separators above items
	/// and be able to still control search methods that are sensitive to what is displayed.
	///</summary>
	public class SeparatorComboBox : Autodesk.AutoCAD.Internal.OwnerDrawComboBox
    {
        /// <summary>
        /// Holds item indices; a negative value counts back from the end, so -1 marks the item
        /// before the last.
        /// </summary>
        ArrayList m_separators;
        
        public SeparatorComboBox()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            m_separators = new ArrayList();
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(JeremyDrawItem);
        }

        public void SetSeparator( int index)
        {
            m_separators.Add(index);
        }

        public void ClearSeparators()
        {
            m_separators.Clear();
        }

        /// <summary>
        /// With 5 items, a stored -1 matches index 3 and a stored 2 matches index 2.
        /// </summary>
        bool drawLineForIndex( int index)
        {
            int numItems = this.Items.Count;

            foreach (int i in m_separators)
            {
                if (0 <= i && index == i)
                    return true;
                if (0 > i && index == (i + numItems - 1))
                    return true;
            }
            return false;
        }

        ///<summary>
        /// Using separators for the combo box items requires drawing all of the items and then
        /// drawing the separators after the items. The items are draw first by the standard combo box
        /// item drawing. IF we call e.DrawBackground() to the clear the item area then the routine below
        /// will need to re-draw the item as well as draw the separators.
        ///</summary>
        ///<param name="sender">An object of the person calling the drawing method</param>
        ///<param name="e">The draw item event arguments controlling the drawing</param>
        protected void JeremyDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Only draw items that are go from the combo box item list
            int index = e.Index;
            Rectangle bounds = e.Bounds;

            // Negative indices arrive when nothing is selected; those are not drawn.
            if (index < 0 || index > this.Items.Count)
                return;

            // Draw item is only called when we are active. So we're always drawing an active combo box.
            // Simplify the code below

            // get the item object since can we pass data from the data model into the display
            // model in the draw event, but we do get the owner combobox and the data model is
            // often part of that object
            string? itemText = this.Items[index] as string;
            // Items that are not strings fall back to the first column of a DataRowView, else text
            // stays null.
            if (null == itemText)
            {
                DataRowView? row = this.Items[index] as DataRowView;
                if ((null != row) && (row.Row.ItemArray.Length > 0) && null != row.Row.ItemArray[0])
                {
                    itemText = row.Row.ItemArray[0].ToString();
                }
            }

            // draw the document pane background behind the text, if the item is not currently
            // being edited in the edit control. We don't want the background over the edit
            // control or it can obscure the edit control text.
            // remove Vista highlight rendering since we need separators.

            Brush myBrush = new SolidBrush(e.ForeColor);

            // The background is filled one pixel below the top to leave room for the line drawn on
            // the item above.
            if (!IsInEdit(e.State) || !VistaTheme)
                e.Graphics.FillRectangle(new SolidBrush(e.BackColor), bounds.Left, bounds.Top + 1, bounds.Width, bounds.Height - 1);

            e.Graphics.DrawString(itemText, e.Font, myBrush, bounds);

            // If the item is not being edited then just the draw the line separator below
            // the current index item.
            if( false == IsInEdit(e.State)  && drawLineForIndex(index))
            {
                Pen p = new Pen(e.ForeColor, 1.0f);
                // The right end is pulled in a few pixels so the line does not run all the way to the right.
                e.Graphics.DrawLine(p, bounds.Left + 2, bounds.Bottom, bounds.Right - 4, bounds.Bottom);
            }
        }
    }
}
