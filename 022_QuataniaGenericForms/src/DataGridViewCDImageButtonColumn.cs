/*
 * Image column whose cells are copied from a DataGridViewCDImageButtonCell template, giving each
 * that cell's edit behavior.
 */
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    public class DataGridViewCDImageButtonColumn : DataGridViewImageColumn
	{
        public DataGridViewCDImageButtonColumn() : base()
		{
			this.CellTemplate = new DataGridViewCDImageButtonCell();
		}        

    }


}
