/*
 * Handler signature taking a sender and DataGridCellEditStateEventArgs for edit-state
 * notifications.
 */
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid {
	public delegate void CellEditStateEventHandler(object sender, DataGridCellEditStateEventArgs e);
}
