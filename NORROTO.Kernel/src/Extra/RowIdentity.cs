using System;
using NORROTO.Extra;
using System.Linq;

namespace NORROTO.Extra
{
    /// <summary>
    /// Идентификатор строки. Определяет параметры выборки - набор фактов по запрашиваемому состоянию
    /// </summary>
    /// <description>
    /// Класс описывает выборку конкретных состояний объекта: таблица, идентификатор строки и номер ревизии.
    /// </description>
    [Serializable]
    public class RowIdentity : IRowIdentity
    {

        /// <inheritdoc />
        public TableIdentity Table { get; set; }

        ITableIdentity IRowIdentity.Table
        {
            get
            {
                return this.Table;
            }
            set
            {
                // The cast throws if value is an ITableIdentity that is not a TableIdentity.
                this.Table = (TableIdentity)value;
            }
        }

        /// <inheritdoc />
        public string id_Row { get; set; }

        /// <inheritdoc />
        public long Revision { get; set; }

        /// <summary>
        /// конструктор по умолчанию
        /// </summary>
        public RowIdentity()
        { }

        /// <summary>
        /// конструктор копирования
        /// </summary>
        /// <param name="row"></param>
        public RowIdentity(IRowIdentity row)
        {
            RowIdentity.CopyFromTo(row, this);
        }

        /// <summary>
        /// копирование из одного места в другое кроме полей в заголовке (таблица)
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public static void CopyFromToExceptTable(IRowIdentity from, IRowIdentity to)
        {
            to.id_Row = from.id_Row;
            to.Revision = from.Revision;
        }

        /// <summary>
        /// скопировать поля таблицы
        /// </summary>
        public static void CopyTableFromTo(IRowIdentity from, IRowIdentity to)
        {
            if (from.Table == null)
            {
                to.Table = null;
            }
            else
            {
                if (to.Table == null)
                {
                    // Makes a new copy so the two rows do not share one mutable TableIdentity.
                    to.Table = new TableIdentity(from.Table);
                }
                else
                {
                    // Reuses the existing target object, so other holders of that table identity
                    // see the change.
                    TableIdentity.CopyFromTo(from.Table, to.Table);
                }
            }
        }

        /// <summary>
        /// полане копирование значений
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public static void CopyFromTo(IRowIdentity from, IRowIdentity to)
        {
            // The table is copied first; id_Row and Revision follow in the next step.
            CopyTableFromTo(from, to);
            CopyFromToExceptTable(from, to);
        }
    }

}
