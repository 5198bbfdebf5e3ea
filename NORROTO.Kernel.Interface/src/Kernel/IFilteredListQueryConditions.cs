using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel {
    /// <summary>
    /// Условия выборки списков объектов с возможностью привязки пользовательских фильтров.
    /// </summary>
    public interface IFilteredListQueryConditions : IListQueryConditions {
        /// <summary>
        /// Пользовательские условия из списка для построения пользовательского фильтра
        /// </summary>
        IConditionList CustomConditions { get; set; }
    }
}
