/*
 * Holds one grid column's settings as public fields; the constructor overloads differ only in
 * which extra settings they fill. Overloads with a leading int also set DefaultVisibleIndex.
 * Fields an overload does not take keep their defaults: SortIndex and DefaultVisibleIndex stay -1,
 * and SortDir and ColumnType hold their enums' default value.
 */
using Xceed.Grid;

namespace GALRIRIX.Common.UI.Grids
{
	/// <summary>
	/// Информация о колонках
	/// </summary>
	public class ColumnInfo
	{
		
		public string FieldName;
		
		public string Title;
		
		public int Width;
		
		public bool ReadOnly;
		
		public bool Visible;
		
		public SortDirection SortDir;
		
		public GridColumnTypes ColumnType;
		
		/// <summary>
		/// Stays -1 unless a sorting overload supplies an index.
		/// </summary>
		public int SortIndex = -1;
		
		/// <summary>
		/// Stays -1 unless an overload with a leading int supplies it.
		/// </summary>
		public int DefaultVisibleIndex = -1;
		

		/// <summary>
		/// The minimal overload: no column type, sort or default visible index, so those keep their
		/// defaults.
		/// </summary>
		public ColumnInfo(string fieldName, string title, int width, bool readOnly, bool visible)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
		}
		
		/// <summary>
		/// Same as the overload above, plus defvisind stored as DefaultVisibleIndex; e.g. passing 2
		/// stores 2 instead of -1.
		/// </summary>
		public ColumnInfo(int defvisind, string fieldName, string title, int width, bool readOnly, bool visible)
		{	
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			DefaultVisibleIndex = defvisind;
		}


		public ColumnInfo(string fieldName, string title, int width, bool readOnly, bool visible, GridColumnTypes type)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			ColumnType = type;
		}
		
		public ColumnInfo(int defvisind, string fieldName, string title, int width, bool readOnly, bool visible, GridColumnTypes type)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			ColumnType = type;
			DefaultVisibleIndex = defvisind;
		}

		/// <summary>
		/// Takes the sort direction and index together; SortIndex stays -1 in the overloads without
		/// them.
		/// </summary>
		public ColumnInfo(string fieldName, string title, int width, bool readOnly, bool visible, SortDirection sortdir, int sortindex)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			SortDir = sortdir;
			SortIndex = sortindex;
		}
		
		public ColumnInfo(int defvisind, string fieldName, string title, int width, bool readOnly, bool visible, SortDirection sortdir, int sortindex)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			SortDir = sortdir;
			SortIndex = sortindex;
			DefaultVisibleIndex = defvisind;
		}


		public ColumnInfo(string fieldName, string title, int width, bool readOnly, bool visible, GridColumnTypes type, SortDirection sortdir, int sortindex)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			ColumnType = type;
			SortDir = sortdir;
			SortIndex = sortindex;
		}
		
		public ColumnInfo(int defvisind, string fieldName, string title, int width, bool readOnly, bool visible, GridColumnTypes type, SortDirection sortdir, int sortindex)
		{
			FieldName = fieldName;
			Title = title;
			Width = width;
			Visible = visible;
			ReadOnly = readOnly;
			ColumnType = type;
			SortDir = sortdir;
			SortIndex = sortindex;
			DefaultVisibleIndex = defvisind;
		}


		/// <summary>
		/// Для дебаггинга.
		/// </summary>
		public override string ToString()
		{
			// Title is returned as is, so a null title gives a null string.
			return Title;
		}
		
	}
}
