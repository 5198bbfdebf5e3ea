// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// a group template: the grid groups its data rows by the value of one field.
using System;

namespace Xceed.Grid
{
	public class Group
	{
		private string m_groupBy = string.Empty;
		internal object m_key;
		internal int m_level;
		internal int m_rowCount;
		internal GridControl m_grid;

		public Group()
		{
		}

		public Group(string groupBy)
		{
			m_groupBy = groupBy;
		}

		/// <summary>Field name of the column the rows are grouped by.</summary>
		public string GroupBy
		{
			get { return m_groupBy; }
			set
			{
				m_groupBy = value;
				if (m_grid != null)
					m_grid.SortChanged();
			}
		}

		public object Key
		{
			get { return m_key; }
		}

		public int Level
		{
			get { return m_level; }
		}

		public int RowCount
		{
			get { return m_rowCount; }
		}

		public string Title
		{
			get
			{
				Column column = m_grid != null ? m_grid.Columns[m_groupBy] : null;
				string name = column != null ? column.Title : m_groupBy;
				string value = m_key == null || m_key == DBNull.Value ? string.Empty : Convert.ToString(m_key);
				return name + ": " + value;
			}
		}
	}
}
