/*
 * Row-styling callbacks for an invoice grid; the public Styler applies DoNothing, which leaves
 * rows unchanged.
 */
using NORROTO;
using Xceed.Grid;
using System.Drawing;
using System.Collections;

namespace Correspondence
{
	internal class InvoiceRowStyler
	{
		static public readonly RowAction Styler = new RowAction(DoNothing);

		private InvoiceRowStyler()
		{
		}

		/// <summary>
		/// Finds the bound object at the row's index in the grid's IList data source and colours
		/// the row red if its runtime type name is PaidPaymentInvoice, blue otherwise.
		/// </summary>
		protected static void ColorRow(DataRow row)
		{
            IList dataSource = (IList)row.ParentGrid.DataSource;
            object o = dataSource[row.Index];
			row.ForeColor = o.GetType().Name != "PaidPaymentInvoice" ? Color.Blue : Color.Red;
			row.Tag = "Счёт";
		}

		protected static void DoNothing(DataRow row)
		{
		}
	}
}
