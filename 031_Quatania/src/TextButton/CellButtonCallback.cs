/*
 * Declares the handler signature taking a sender and CellButtonClickEventArgs.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace TextButton
{
	public delegate void CellButtonClickEventHandler(object sender, CellButtonClickEventArgs e);
}
