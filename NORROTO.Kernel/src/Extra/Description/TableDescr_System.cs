using System;
using System.Collections.Generic;
using System.Linq;
using NORROTO.Kernel;

namespace NORROTO.Extra.Description
{
    /// <summary>
    /// Описание таблицы базы данных
    /// </summary>
    [Serializable]
    public class TableDescr : TableIdentity, ITable
    {
        /// <summary>
        /// Зашифрована или нет
        /// </summary>
        public Boolean Encrypted { get; set; }

        /// <summary>
        /// Поля таблицы
        /// </summary>
        public FieldSetDescr Fields { get; set; } IFieldSet ITable.Fields { get { return this.Fields; } set { this.Fields = (FieldSetDescr)value; } }

        /// <summary>
        /// Индексы таблицы
        /// </summary>
        public IndexSetDescr Indexes { get; set; }
        IIndexSet ITable.Indexes
        {
            get { return Indexes; }
            set { Indexes = (IndexSetDescr)value; }
        }
        /// <summary>
        /// Идентификатор таблицы в реестре услуг
        /// </summary>
        public String id_ServiceBox { get; set; }
        /// <summary>
        /// Переопределённое для сервиса имя таблицы.
        /// </summary>
        public String RealTableName { get; set; }

        /// <summary>
        /// Для описания поля типа BlobFile - услуги, в которой данные должны транслироваться в виде вложения
        /// в отчёт - а не в виде файла
        /// </summary>
        public String NameService { get; set; }
        /// <summary>
        /// Для описания поля типа BlobFile - короткое имя услуги, в которой данные должны транслироваться в виде вложения
        /// в отчёт - а не в виде файла
        /// </summary>
        public String NameSA { get; set; }
        /// <summary>
        /// Описание таблицы для просмотра
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Идентификатор таблицы в реестре услуг для таблицы с подготовленными данными, связанными с этой таблицей
        /// </summary>
        public String id_ExtraTable { get; set; }

        /// <summary>
        /// Ревизия таблицы
        /// </summary>
        public Int64 Revision { get; set; }

        /// <summary>
        /// Идентификатор контракта на таблицу
        /// </summary>
        public String id_TableContract { get; set; }

        public TableDescr() { }
        /// <summary>
        /// Copy constructor
        /// </summary>
        public TableDescr(ITable from)
        {
            // Only Encrypted, Name, id_Supplier, Fields and Indexes are copied. Revision,
            // contracts, service ids and names are left at their defaults.
            this.Encrypted = from.Encrypted;
            this.Name = from.Name;
            this.id_Supplier = from.id_Supplier;
            // from.Fields must not be null, and the result always holds its own copies of the
            // FieldDescr items.
            this.Fields = new FieldSetDescr();
            foreach (var ff in from.Fields)
            {
                this.Fields.Add(new FieldDescr(ff));
            }
            // A null Indexes on the source stays null on the copy instead of becoming an empty
            // set.
            if (from.Indexes != null)
            {
                this.Indexes = new IndexSetDescr();
                this.Indexes.Capacity = from.Indexes.Count();
                foreach (var i in from.Indexes)
                {
                    this.Indexes.Add(new IndexDescr(i));
                }
            }
        }
    }

    /// <summary>
    /// Список таблиц
    /// </summary>
    [Serializable]
    public class TableList : List<TableDescr>, ITableList
    {
        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<ITable> System.Collections.Generic.IEnumerable<ITable>.GetEnumerator() { return this.OfType<ITable>().GetEnumerator(); }
    }

}
