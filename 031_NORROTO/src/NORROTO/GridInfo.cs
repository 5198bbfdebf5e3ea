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
