using System;
using System.Linq;

namespace NORROTO.Extra
{
    /// <summary>
    /// Набор изменённых данных индексной таблицы
    /// </summary>
    [Serializable]
    public class IndexChangeSetParams : TableIdentity, IIndexChangeSetParams
    {
        /// <summary>
        /// Идентификатор контракта на индекс
        /// </summary>
        public String id_IndexContract { get; set; }

        /// <summary>
        /// Идентификатор контракта на индексная таблица
        /// </summary>
        public String id_TableContract { get; set; }

        /// <summary>
        /// Идентификатор индекса
        /// </summary>
        public String id_Index { get; set; }

        /// <summary>
        /// Ревизиия, начиная с которой записи попадают в коллекцию
        /// </summary>
        public Int64 StartRevision { get; set; }

        /// <summary>
        /// Ревизиия, заканчивая которой записи попадают в коллекцию
        /// </summary>
        public Int64 FinalRevision { get; set; }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static new void CopyFromTo(IIndexChangeSetParams from, IIndexChangeSetParams to)
        {
            // The base call copies the table identity first, then the index-specific fields are
            // added. The Chunks of an IndexChangeSet are not copied.
            TableIdentity.CopyFromTo(from, to);
            to.id_IndexContract = from.id_IndexContract;
            to.id_TableContract = from.id_TableContract;
            to.id_Index = from.id_Index;
            // Start and final revisions are copied as given, with no check that StartRevision is
            // not greater than FinalRevision.
            to.StartRevision = from.StartRevision;
            to.FinalRevision = from.FinalRevision;
        }
    }

    /// <summary>
    /// Набор изменённых данных индексной таблицы
    /// </summary>
    [Serializable]
    public class IndexChangeSet : IndexChangeSetParams, IIndexChangeSet
    {
        /// <summary>
        /// Набор блоков индексных данных
        /// </summary>
        public IndexChunks Chunks { get; set; } IIndexChunks IIndexChangeSet.Chunks { get { return this.Chunks; } set { this.Chunks = (IndexChunks)value; } }
    }
}
