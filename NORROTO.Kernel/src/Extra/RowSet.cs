using System;
using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Extra
{
    /// <summary>
    /// Набор записей
    /// </summary>
    [Serializable]
    public class RowSet : List<Row>, IRowSet
    {
        /// <summary>
        /// operator []
        /// </summary>
        IRow IRowSet.this[int index] { get { return base[index]; } }

        /// <summary>
        /// Return a new RowSet which is decrypted result of the parameter.
        /// </summary>
        public static RowSet DecryptRows(IRowSet rs)
        {
            // Capacity is preset from the source count so the list does not grow while rows are
            // added one by one. A null rs throws here, before any row is read.
            var result = new RowSet();
            result.Capacity = rs.Count;
            // Rows keep their source order, so index i of the result is the decrypted form of
            // index i of rs.
            foreach (var r in rs)
            {
                result.Add(Row.DecryptRow(r));
            }
            return result;
        }

        #region IEnumerable implementation

        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<IRow> System.Collections.Generic.IEnumerable<IRow>.GetEnumerator() { return this.OfType<IRow>().GetEnumerator(); }

        #endregion
    }

    /// <summary>
    /// Набор ключей записи
    /// </summary>
    [Serializable]
    public class Keys : List<String>, IKeys
    {
    }
}
