/*
 * Converts the grid's column list to and from GridSettings.ColumnInfo records. It copies name,
 * title, visibility, visible index and width out, and visibility, index and width back.
 */
using System.Collections.Generic;
using System.Collections;

namespace NORROTO.NHiber
{
    public class GridInfo : NORROTO.GridInfo
    {
        public GridInfo(IList columns) : base(columns)
        {
        }

        public IList GetSettingsColumns()
        {
            // Builds new records, so changes to the returned list do not reach the grid columns
            // until SetSettingsColums is called.
            ArrayList list = new ArrayList();
            foreach (NORROTO.ColumnInfo ci in Columns)
            {
                NORROTO.GridSettings.ColumnInfo nci = new NORROTO.GridSettings.ColumnInfo();
                nci.FieldName = ci.FieldName;
                nci.Title = ci.Title;
                nci.Visible = ci.Visible;
                nci.VisibleIndex = ci.VisibleIndex;
                nci.Width = ci.Width;

                list.Add(nci);
            }
            return list;
        }

        /// <summary>
        /// A null list is ignored; each entry is matched by FieldName through GetColumnByName, and
        /// the title is never copied back.
        /// </summary>
        public void SetSettingsColums(IList newColumns)
        {
            if (newColumns == null)
                return;
            foreach (NORROTO.GridSettings.ColumnInfo ci in newColumns)
            {
                NORROTO.ColumnInfo ourColumn = GetColumnByName(ci.FieldName);
                ourColumn.Visible = ci.Visible;
                ourColumn.VisibleIndex = ci.VisibleIndex;
                ourColumn.Width = ci.Width;
            }
        }
    }
}
