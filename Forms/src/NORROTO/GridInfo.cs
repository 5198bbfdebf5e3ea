namespace NORROTO
{
    using System.Collections;

    /// <summary>
    /// The columns of one grid (ColumnInfo items) in their order; GridHelper.SetUpGrid builds the
    /// grid's columns from them.
    /// </summary>
    public class GridInfo
    {
        private IList columns;

        public GridInfo(IList columns)
        {
            this.columns = columns;
        }

        public IList Columns { get { return columns; } }

        /// <summary>
        /// The layout the tool grid's "default" button would go back to; null when none is kept.
        /// </summary>
        public GridInfo DefaultGridInfo;

        /// <summary>
        /// Set by the list controller while the page keeps its default sort order.
        /// </summary>
        public bool isSortDefault;

        /// <summary>
        /// The grouped columns (GroupIndex other than -1), by group order.
        /// </summary>
        public IList GroupedColumns
        {
            get { return Select(delegate(ColumnInfo ci) { return ci.GroupIndex != -1; }, delegate(ColumnInfo ci) { return ci.GroupIndex; }); }
        }

        /// <summary>
        /// The sorted columns (SortIndex other than -1), by sort order.
        /// </summary>
        public IList SortedColumns
        {
            get { return Select(delegate(ColumnInfo ci) { return ci.SortIndex != -1; }, delegate(ColumnInfo ci) { return ci.SortIndex; }); }
        }

        /// <summary>
        /// The sorted columns that are not grouped, by sort order.
        /// </summary>
        public IList SortedNoGroupedColumns
        {
            get { return Select(delegate(ColumnInfo ci) { return ci.SortIndex > -1 && ci.GroupIndex == -1; }, delegate(ColumnInfo ci) { return ci.SortIndex; }); }
        }

        /// <summary>
        /// True when the grid is grouped by exactly these fields, in this order.
        /// </summary>
        public bool CheckGroupedColumn(string[] fieldNames)
        {
            IList grouped = GroupedColumns;
            if (grouped.Count != fieldNames.Length)
                return false;
            for (int i = 0; i < fieldNames.Length; i++)
            {
                if (((ColumnInfo)grouped[i]).FieldName != fieldNames[i])
                    return false;
            }
            return true;
        }

        private ArrayList Select(System.Predicate<ColumnInfo> match, System.Converter<ColumnInfo, int> order)
        {
            System.Collections.Generic.List<ColumnInfo> found = new System.Collections.Generic.List<ColumnInfo>();
            foreach (ColumnInfo ci in columns)
            {
                if (match(ci))
                    found.Add(ci);
            }
            found.Sort(delegate(ColumnInfo x, ColumnInfo y) { return order(x).CompareTo(order(y)); });
            return new ArrayList(found);
        }

        /// <summary>
        /// Null when no column has that field name.
        /// </summary>
        public ColumnInfo GetColumnByName(string fieldName)
        {
            foreach (ColumnInfo ci in columns)
            {
                if (ci.FieldName == fieldName)
                    return ci;
            }
            return null;
        }
    }
}
