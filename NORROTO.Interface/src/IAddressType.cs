using System;

namespace NORROTO
{
    /// <summary>
    /// Определяет вид адреса.
    /// </summary>
    public interface IAddressType
    {
        /// <summary>
        /// Вид адреса, 0 - юридический, 1 - почтовый.
        /// </summary>
        short addressType { get; set; }
        
        /// <summary>
        /// Возвращает тип реализующего адрес объекта.
        /// </summary>
        Type Type { get; }
    }
}
