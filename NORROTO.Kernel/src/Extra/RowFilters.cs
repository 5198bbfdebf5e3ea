using System;

namespace NORROTO.Extra
{
    /// <summary>
    /// Условия отборки записей по прикладным данным (записи, идентифицируемые ключом)
    /// </summary>
    public class RowConditions : NORROTO.Kernel.FilteredListQueryConditions, IRowConditions
    {
        /// <summary>
        /// Минимальная ревизия обмена
        /// </summary>
        public Int64? MinRevision { get; set; }

        /// <summary>
        /// Максимальная ревизия обмена
        /// </summary>
        public Int64? MaxRevision { get; set; }

        /// <summary>
        /// Таблица
        /// </summary>
        public TableIdentity Table { get; set; } ITableIdentity IRowConditions.Table { get { return this.Table; } set { this.Table = (TableIdentity)value; } }

        /// <summary>
        /// Ключи записей
        /// </summary>
        public Keys Keys { get; set; } IKeys IRowConditions.Keys { get { return this.Keys; } set { this.Keys = (Keys)value; } }

        /// <summary>
        /// Получатель
        /// </summary>
        public Initiator Initiator { get; set; } IInitiator IRowConditions.Initiator { get { return this.Initiator; } set { this.Initiator = (Initiator)value; } }

        /// <summary>
        /// Симметрический ключ для записей на ключе, требующих перешифровки, - последнее время перешифрования
        /// таких записей по данному ключу
        /// </summary>
        public DateTime? TimeLastEncryption { get; set; }

        /// <summary>
        /// CertificatesHash
        /// </summary>
        public string CertificatesHash { get; set; }

        /// <summary>
        /// Симметрический ключ для записей на ключе, требующих перешифровки
        /// </summary>
        public String CertificatesHashNotEqual { get; set; }

        /// <summary>
        /// Строка атрибутов, к которым следует применить отбор записей с этими же атрибутами
        /// </summary>
        public string isEncryptedTo { get; set; }
    }

    /// <summary>
    /// Типы шифрования записи
    /// </summary>
    public class RowEncryptedToType
    {
        /// <summary>
        /// Все
        /// </summary>
        public const string All = "a";
        /// <summary>
        /// Поставщик
        /// </summary>
        public const string Supplier = "s";
        /// <summary>
        /// Клиент
        /// </summary>
        public const string Client = "c";
    }

    /// <summary>
    /// Условия отборки записей по прикладным данным (записи, идентифицируемые ключом)
    /// </summary>
    public class IndexChunkConditions : NORROTO.Kernel.FilteredListQueryConditions, IIndexChunkConditions
    {
        /// <summary>
        /// id_IndexContract
        /// </summary>
        public String id_IndexContract { get; set; }

        /// <summary>
        /// Симметрический ключ для блоков, требующих перешифровки, - последнее время перешифрования
        /// таких записей по данному ключу
        /// </summary>
        public DateTime? TimeLastEncryption { get; set; }
    }
}
