using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.UserDefined
{
    /// <summary>
    /// Текущее состояние пользовательских фильтров
    /// <para>как правило это методы и свойства для класса UserFilter</para>
    /// </summary>
    public interface IUserFilterState
    {
        /// <summary>
        /// Экземпляр класса пользовательского фильтра, как правило
        /// нужно настроить его на определенный тип фильтра через
        /// свойство UserFilterType
        /// </summary>
        UserFilter UserFilterInstance { get; }
        /// <summary>
        /// Текущий тип пользовательского фильтра
        /// </summary>
        string UserFilterType { get; }
        /// <summary>
        /// Список фильтров, который необходимо фильтровать, чтобы
        /// получить список фильтров пользователя
        /// </summary>
        FilterItemsSpecs FilterSpecifications { get; }
    }
}
