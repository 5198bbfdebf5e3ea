/*
 * Handler signature taking a sender and DataGridCellValueChangingEventArgs while a value changes.
 */
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid {
	public delegate void CellValueChangingEventHandler(object sender, DataGridCellValueChangingEventArgs e);
}
