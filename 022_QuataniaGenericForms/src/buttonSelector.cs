using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Button laid over a grid cell; RowIndex and ColIndex remember the cell it was placed on.
    /// </summary>
    public class buttonSelector : Button
    {
        private int rowIndex = -1;
        private int colIndex = -1;

        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public int ColIndex
        {
            get { return colIndex; }
            set { colIndex = value; }
        }
    }
}
