using System;
using NORROTO.Extra;

namespace NORROTO.Extra
{


    /// <summary>
    /// Идентификатор таблицы
    /// </summary>
    /// <description>
    /// Класс используется для передачи запроса на описание таблицы и далее при передачи описаний
    /// Класс описывает поля которые не могут изменяться во времени (ID и Имя)
    /// В случае использования поставщиков следует обратить внимани на поле id_Supplier и использование идентификаторов строки
    /// </description>
    [Serializable]
    public class TableIdentity : ITableIdentity
    {

        /// <inheritdoc />
        public String id_Supplier { get; set;}

        /// <inheritdoc />
        public string Name { get; set;}

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A null id_Supplier is hashed as 0. A null Name throws here.
            return (id_Supplier == null? 0: id_Supplier.GetHashCode()) ^ Name.GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The direct cast throws InvalidCastException for any other type and
            // NullReferenceException for null, so Equals never returns false for those cases.
            TableIdentity i = (TableIdentity)obj;
            return (this.id_Supplier == i.id_Supplier && this.Name == i.Name);
        }

        /// <summary>
        /// Копируем значение по полям из источника в получатель
        /// 
        /// static позволяет копирование значения NULL в параметра получателя
        /// </summary>
        public static void CopyFromTo(ITableIdentity from, ITableIdentity to)
        {
            // Copies through interfaces, so the target may be any ITableIdentity implementation.
            to.Name = from.Name;
            to.id_Supplier = from.id_Supplier;
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TableIdentity()
        { }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public TableIdentity(ITableIdentity t)
        {
            TableIdentity.CopyFromTo(t, this);
        }

    }
}
