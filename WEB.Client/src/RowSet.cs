/*
 * Exposes a Row array through IRowSet, with count, enumeration and indexing all reading one array.
 */
namespace WEB.Client.API {
    using NORROTO.Extra;
    using System.Linq;

    public class RowSet : NORROTO.Extra.IRowSet {
        /// <summary>
        /// Must be assigned before use, since nothing here checks it for null.
        /// </summary>
        public Row[] m_Rows;

        public int Count { get { return m_Rows.Length; } }

        /// <summary>
        /// OfType drops null entries, so enumeration can yield fewer rows than Count.
        /// </summary>
        public System.Collections.Generic.IEnumerator<NORROTO.Extra.IRow> GetEnumerator() { return m_Rows.OfType<NORROTO.Extra.IRow>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        NORROTO.Extra.IRow NORROTO.Extra.IRowSet.this[int index] { get { return this.m_Rows[index]; } }
    }


}
