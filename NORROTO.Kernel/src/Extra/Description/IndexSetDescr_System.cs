using System;
using System.Collections.Generic;
using System.Linq;
using NORROTO.Kernel;
using System.Xml.Serialization;

namespace NORROTO.Extra.Description
{
    /// <summary>
    /// Информация об индексе таблицы
    /// </summary>
    [Serializable]
    public class IndexDescr : Identity, IIndex
    {
        /// <summary>
        /// Идентификатор индекса
        /// </summary>
        public String id_Index { get; set; }

        /// <summary>
        /// Поля индекса (кроме id_Index)
        /// </summary>
        public Identities Fields { get; set; }
        /// <summary>
        /// Стандартная реализация, одго значения из истночника
        /// </summary>
        IIdentities IIndex.Fields { get { return this.Fields; } set { this.Fields = (Identities)value; } }

        /// <summary>
        /// Идентификатор контракта индекса
        /// </summary>
        public String id_IndexContract { get; set; }

        /// <summary>
        /// Ревизия индекса
        /// </summary>
        public Int64 Revision { get; set; }

        /// <summary>
        /// Идентификатор последнего, начатого, но не вскрытого блока на индекс - для вставки
        /// </summary>
        public String id_NextChunk { get; set; }

        public IndexDescr() { }

        public IndexDescr(IIndex from)
        {
            // Revision is copied, but id_IndexContract is not and stays null in the copy.
            Identity.CopyFromTo(from, this);
            this.id_Index = from.id_Index;
            this.Revision = from.Revision;
            this.id_NextChunk = from.id_NextChunk;
            // Fields is always a new list, even when the source list is empty. The Identity items
            // are copied one by one and are not shared with the source.
            this.Fields = new Identities();
            // from.Fields must not be null. Count() and the loop both throw on null.
            this.Fields.Capacity = from.Fields.Count();
            foreach (var ci in from.Fields)
            {
                this.Fields.Add(new Identity(ci));
            }
        }
    }

    /// <summary>
    /// Определяет набор полей для определённой таблицы в базе данных
    /// </summary>
    [Serializable]
    public class IndexSetDescr : List<IndexDescr>, IIndexSet
    {
        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<IIndex> System.Collections.Generic.IEnumerable<IIndex>.GetEnumerator() { return this.OfType<IIndex>().GetEnumerator(); }
    }

}
