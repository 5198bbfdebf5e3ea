using NORROTO.Extra;
using System.Linq;

namespace NORROTO.Extra
{
    /// <summary>
    /// Идентификатор элемента по имени
    /// </summary>
    public class Identity : IIdentity
    {
        /// <inheritdoc />
        public string Name { get; set; }

        /// <summary>
        /// по умолчанию
        /// </summary>
        public Identity() { }

        /// <summary>
        /// конструктор
        /// </summary>
        public Identity(string n)
        {
            Name = n;
        }

        /// <summary>
        /// конструктор копирования
        /// </summary>
        public Identity(IIdentity i)
        {
            // Copies Name only; any other state of the source is ignored.
            CopyFromTo(i, this);
        }

        /// <summary>
        /// Копируем значение по полям из источника в получатель
        /// </summary>
        public static void CopyFromTo(IIdentity from, IIdentity to)
        {
            to.Name = from.Name;
        }
    }
}
