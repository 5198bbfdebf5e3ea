/*
 * Handler signature taking a sender and DataGridCellValueCommitEventArgs when committing values.
 */
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid {
	public delegate void CellValueCommitEventHandler(object sender, DataGridCellValueCommitEventArgs e);
}
