/*
 * Builds read-only WinForms DataGrid table styles and full-row-selection column styles. AddStyle
 * creates and registers a style for a mapping name, then AddBoolColumn and AddTextColumn append
 * columns to that style. Each column gets empty null text and is returned so the caller can adjust
 * it further.
 */
using System;
using System.Windows.Forms;


namespace GALRIRIX.Commons.Grid
{
	public sealed class DG 
	{
		public enum Types { STRING, DATE, DOUBLE, INT, LONG };
	
		private DG() {}

		public static DataGridTableStyle AddStyle(
			DataGrid ctlGrid,
			string mappingName)
		{
			DataGridTableStyle	style = new DataGridTableStyle();
			style.MappingName = mappingName;
			style.DataGrid = ctlGrid;
			style.ReadOnly = true;
			ctlGrid.TableStyles.Add(style);
			return style;
		}
		
		public static FullRowSelectionBoolColumn AddBoolColumn(
			DataGridTableStyle	style,
			string name,
			string mappingName,
			int width,
			object trueValue,
			object falseValue)
		{
			FullRowSelectionBoolColumn col = new FullRowSelectionBoolColumn();
			col.TrueValue = trueValue;
			col.FalseValue = falseValue;
			col.HeaderText = name;
			col.MappingName = mappingName;
			col.NullText  = "";
			col.Width = width;
			col.ReadOnly = true;
			style.GridColumnStyles.Add(col);
			return col;
		}
		
		public static FullRowSelectionTextColumn AddTextColumn(
			DataGridTableStyle style,
			string name,
			string mappingName,
			int width,
			Types type)
		{
			FullRowSelectionTextColumn col = new FullRowSelectionTextColumn();
			string format = String.Empty;
			HorizontalAlignment halign = HorizontalAlignment.Left;

			// Only columns with a positive width get a type-based format and alignment; a
			// zero-width column, and any STRING column, keeps no format and left alignment.
			if(width>0)
			{
				switch(type)
				{
					case Types.DATE:
						// These are standard .NET format strings: "d" is a short date here but
						// whole digits for LONG below, "n" is a grouped number and "g" is general.
						format = "d";
						halign = HorizontalAlignment.Center;
						break;

					case Types.DOUBLE:
						format = "n";
						halign = HorizontalAlignment.Right;
						break;

					case Types.LONG:
						format = "d";
						halign = HorizontalAlignment.Right;
						break;

					case Types.INT:
						format = "g";
						halign = HorizontalAlignment.Right;
						break;
				}

			}

			col.Format = format;
			col.FormatInfo = null;
			col.Alignment = halign;
			col.HeaderText = name;
			col.MappingName = mappingName;
			col.NullText = "";
			col.Width = width;
			col.ReadOnly = true;
			style.GridColumnStyles.Add(col);
			return col;
		}

	}

}
