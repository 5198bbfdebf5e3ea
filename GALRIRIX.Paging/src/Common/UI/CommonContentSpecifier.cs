/*
 * Base classes for UI content specifiers that turn the currently chosen column filter values and
 * sort conditions into a QuerySpecificator for one page of a search. Callers set
 * CurrentFieldFilterSpecifiers and CurrentOrderByConditions. A subclass supplies FieldFilters and
 * overrides Search, which can call PrepareSpecificatorForSearch to merge the owner's filter with
 * the column filters. The generic class only adds a typed Search.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using GALRIRIX.BLL;
using GALRIRIX.Filters.Interface;

using GALRIRIX.Common.UI;


namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Index points into FieldFilters, whose base version is empty, so a subclass has to override
    /// it before any specifier is used.
    /// </summary>
    public class FieldFilterSpecifier
    {
        public object Value = null;
        public int Index = -1;
        public FieldFilterSpecifier(int index, object valuel)
        {
            Index = index;
            Value = valuel;
        }


    }

    public class BaseContentSpecifier
    {
        protected object _home = null;

        protected virtual IFilterItem[] FieldFilters
        {
            get { return new IFilterItem[0]; }
        }

        protected IList _currentFieldFilterSpecifiers = new ArrayList();

        public IList CurrentFieldFilterSpecifiers
        {
            set { _currentFieldFilterSpecifiers = value; }
        }

        protected IList _currentOrderByConditions = new ArrayList();

        public IList CurrentOrderByConditions
        {
            set { _currentOrderByConditions = value; }
        }

        protected IFilterOwner _content = null;

        public BaseContentSpecifier(object home, IFilterOwner content)
        {
            _home = home;
            _content = content;
        }

        public virtual IList Search(int PortionSize, int Position, ref int Count)
        {
            return new ArrayList();
        }


        protected QuerySpecificator PrepareSpecificatorForSearch(int PortionSize, int Position, FilterItemsSpecs filterSpecs)
        {
            NamedCustomDBFilter newFilter = null;
            // With no column values the owner's filter is used as it is; otherwise a new filter
            // copies the owner's items and appends one prepared item per specifier.
            if (_currentFieldFilterSpecifiers.Count > 0)
            {
                newFilter = new NamedCustomDBFilter(filterSpecs, "");
                if (_content.Filter != null)
                    newFilter.FieldFilters.AddRange(_content.Filter.FieldFilters);

                foreach (FieldFilterSpecifier spec in _currentFieldFilterSpecifiers)
                {
                    newFilter.FieldFilters.Add(PrepareFieldFilter(FieldFilters[spec.Index], spec.Value));
                }
            }

            // A fresh GetAll instance, whose paging values are then overwritten with the requested
            // page.
            QuerySpecificator querySpec = QuerySpecificator.GetAll;
            querySpec.Filter = (newFilter == null) ? _content.Filter : newFilter;
            querySpec.MaxSize = PortionSize;
            querySpec.Position = Position;
            querySpec.OrderBySpecificator = new OrderBySpecificator(_currentOrderByConditions);
            return querySpec;
        }

        /// <summary>
        /// Changes the given item in place and returns it. A string filter switches to Like with
        /// the value's text, and a null value throws. A subfilter updates its wrapped item, and
        /// other items stay as they are.
        /// </summary>
        protected virtual IFilterItem PrepareFieldFilter(IFilterItem filterItem, object valueToCompareWith)
        {
            if (filterItem is StringFieldFilter)
            {
                ((StringFieldFilter)filterItem).CompareStringVariant = GALRIRIX.Filters.Common.CompareStringVariants.Like;
                ((StringFieldFilter)filterItem).ValueToCompareWith = valueToCompareWith.ToString();
            }
            else if (filterItem is SubFilterItem)
                PrepareFieldFilter(((SubFilterItem)filterItem).Original, valueToCompareWith);

            return filterItem;
        }
    }

    public class BaseContentSpecifier<I> : BaseContentSpecifier
    {
        public BaseContentSpecifier(object home, IFilterOwner content) : base(home, content) { }

        public virtual IList<I> Search(int PortionSize, int Position, ref int Count)
        {
            return new List<I>();
        }
    }
}
