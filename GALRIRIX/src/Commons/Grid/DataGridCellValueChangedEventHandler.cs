/*
 * Handler signature taking a sender and DataGridCellEventArgs after a value change.
 */
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid {
	public delegate void CellValueChangedEventHandler(object sender, DataGridCellEventArgs e);
}
