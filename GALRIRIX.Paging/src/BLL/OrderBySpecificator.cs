/*
 * Applies a list of sort columns to an NHibernate criteria as ascending or descending orders, in
 * list order.
 */
using System.Collections;
using NHibernate;
using NHibernate.Criterion;

namespace GALRIRIX.BLL
{
    public class OrderBySpecificator : IOrderBySpecificator
    {
        public OrderBySpecificator(IList orderByFields)
        {
            _orderByFieldSpecs = orderByFields;
        }

        public IList OrderByFieldSpecs
        {
            get { return _orderByFieldSpecs; }
        }

        /// <summary>
        /// criteria must be an ICriteria and every list element an OrderByFieldSpecificator,
        /// otherwise a cast exception is thrown.
        /// </summary>
        public void PrepareCriteria(object criteria)
        {
            foreach (OrderByFieldSpecificator spec in _orderByFieldSpecs)
            {
                ((ICriteria)criteria).AddOrder(new Order(spec.FieldName, spec.Order == OrderType.Asc));
            }
        }

        public int OrderConditionCount
        {
            get { return _orderByFieldSpecs.Count; }
        }

        private IList _orderByFieldSpecs = new ArrayList();
    }
}
