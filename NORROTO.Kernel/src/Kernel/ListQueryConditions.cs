using System;
using System.ComponentModel;
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Условия выборки списков: позиция и размер страницы.
    /// </summary>
    [Serializable]
    public class ListQueryConditions : IListQueryConditions
    {
        public int maxSize { get; set; }
        public int position { get; set; }

        public ListQueryConditions()
        {
            Init(this);
        }

        /// <summary>
        /// The first page of 200 rows, as QuerySpecificator takes by default.
        /// </summary>
        public static void Init(IListQueryConditions c)
        {
            c.position = 0;
            c.maxSize = 200;
        }
    }

    /// <summary>
    /// Условия выборки списков с пользовательским фильтром.
    /// </summary>
    [Serializable]
    public class FilteredListQueryConditions : ListQueryConditions, IFilteredListQueryConditions
    {
        [DefaultValue(null)]
        public ConditionList CustomConditions { get; set; }
        IConditionList IFilteredListQueryConditions.CustomConditions
        {
            get { return CustomConditions; }
            set { CustomConditions = (ConditionList)value; }
        }
    }
}
