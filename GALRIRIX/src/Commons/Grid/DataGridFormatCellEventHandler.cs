/*
 * Handler signature taking a sender and DataGridFormatCellEventArgs for per-cell formatting.
 */
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid {
	public delegate void FormatCellEventHandler(object sender, DataGridFormatCellEventArgs e);
}
