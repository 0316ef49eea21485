/*
 * A DataGridView subclass that adds nothing to the base grid.
 */
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    public class CDDataGridView: DataGridView
    {
        public CDDataGridView() : base() 
        {
        }
    }
}
