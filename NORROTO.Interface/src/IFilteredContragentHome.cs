using System.Collections;

namespace NORROTO
{
    /// <summary>
    /// Данные из могут фильтроваться для пользователя, для которого задана сессия.
    /// </summary>
    public interface IFilteredContragentHome : ISimpleContragentHome
    {
        /// <summary>
        /// Получить коллекцию контрагентов отфильтрованных определенным способом.
        /// </summary>
        IList GetContragents(QuerySpecificator spec);


        /// <summary>
        /// Получить коллекцию контрагентов отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция контрагентов</returns>
        IList GetContragents(QuerySpecificator spec, ref int count);
    }
}
