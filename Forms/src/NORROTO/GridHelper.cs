namespace NORROTO
{
    using System.Collections;
    using System.Linq;
    using Xceed.Grid;

    /// <summary>
    /// Makes ColumnInfo items and sets an Xceed grid up from them.
    /// </summary>
    public class GridHelper
    {
        public static ColumnInfo MakeColumn(string fieldName, string title, int width, bool readOnly)
        {
            return MakeColumn(fieldName, title, width, readOnly, true, true, true);
        }

        public static ColumnInfo MakeColumn(string fieldName, string title, int width, bool readOnly, bool visible, bool canBeSorted, bool showInToolGrid)
        {
            return new ColumnInfo(fieldName, title, width, -1, SortDirection.None, -1, visible, readOnly, HorizontalAlignment.Left, null, canBeSorted, showInToolGrid);
        }

        /// <summary>
        /// The grid gets one column per ColumnInfo, in the order of their VisibleIndex, bound by
        /// field name to the items of list, grouped by the grouped columns. Columns the items have
        /// beyond those stay hidden.
        /// </summary>
        public static void SetUpGrid(GridControl grid, GridInfo gridInfo, IList list)
        {
            grid.BeginInit();
            foreach (ColumnInfo ci in gridInfo.Columns)
            {
                if (grid.Columns[ci.FieldName] == null)
                    grid.Columns.Add(new Column(ci.FieldName));
            }
            grid.DataSource = list;
            grid.EndInit();

            foreach (Column column in grid.Columns)
            {
                column.Visible = gridInfo.GetColumnByName(column.FieldName) != null;
            }

            grid.GroupTemplates.Clear();
            foreach (ColumnInfo ci in gridInfo.GroupedColumns)
                grid.GroupTemplates.Add(new Group(ci.FieldName));

            int index = 0;
            foreach (ColumnInfo ci in gridInfo.Columns.Cast<ColumnInfo>().OrderBy(c => c.VisibleIndex))
            {
                Column column = grid.Columns[ci.FieldName];
                column.Title = ci.Title;
                column.Visible = ci.Visible;
                column.VisibleIndex = index++;
                column.ReadOnly = ci.ReadOnly;
                column.HorizontalAlignment = ci.HorizontalAlignment;
                if (ci.FormatSpecifier != null)
                    column.FormatSpecifier = ci.FormatSpecifier;
                if (ci.Width > 0)
                    column.Width = ci.Width;
                column.SortIndex = ci.SortIndex;
                column.SortDirection = ci.SortDirection == string.Empty ? SortDirection.None : ci.IsSortedAscending() ? SortDirection.Ascending : SortDirection.Descending;
            }
        }

        /// <summary>
        /// Groups the grid by the named fields, in that order, and by nothing else. Grouped columns
        /// sort first (ascending unless a direction is set); the other sorted columns follow.
        /// </summary>
        public static void SetGroupsGridInfo(GridInfo gridInfo, string[] fieldNames)
        {
            IList sorted = gridInfo.SortedNoGroupedColumns;
            foreach (ColumnInfo ci in gridInfo.Columns)
            {
                int index = System.Array.IndexOf(fieldNames, ci.FieldName);
                if (index == -1 && ci.GroupIndex != -1)
                    ci.SortIndex = -1;
                ci.GroupIndex = index;
                if (index == -1)
                    continue;
                ci.SortIndex = index;
                if (ci.SortDirection == string.Empty)
                    ci.SortDirection = "A";
                sorted.Remove(ci);
            }
            foreach (ColumnInfo ci in sorted)
                ci.SortIndex = fieldNames.Length + sorted.IndexOf(ci);
        }

        /// <summary>
        /// Gives the grid's free width to the last visible column among count columns from first,
        /// so the columns fill the grid.
        /// </summary>
        public static void SetXceedColumnWidth(GridControl grid, int first, int count)
        {
            int used = 0;
            Column last = null;
            for (int i = first; i < first + count && i < grid.Columns.Count; i++)
            {
                if (!grid.Columns[i].Visible)
                    continue;
                used += grid.Columns[i].Width;
                last = grid.Columns[i];
            }
            int free = grid.ClientSize.Width - used - 4;
            if (last != null && free > 0)
                last.Width += free;
        }
    }
}
