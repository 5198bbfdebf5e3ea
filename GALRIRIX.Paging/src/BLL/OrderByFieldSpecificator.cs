/*
 * Describes one sort column: a column name, the property name used for the NHibernate order, and a
 * direction that can be stored inverted.
 */
namespace GALRIRIX.BLL
{
    public class OrderByFieldSpecificator
    {
        /// <summary>
        /// With one argument the column name doubles as the field name, and the order is not
        /// reverted.
        /// </summary>
        public OrderByFieldSpecificator(string columnName) : this(columnName, columnName, false)
        {
        }

        public OrderByFieldSpecificator(string columnName, string fullFieldName) : this(columnName, fullFieldName, false)
        {
        }

        public OrderByFieldSpecificator(string columnName, string fullFieldName, bool revertOrder)
        {
            _columnName = columnName;
            _fullFieldName = fullFieldName;
            _revertOrder = revertOrder;
        }

        public string ColumnName
        {
            get { return _columnName; }
        }
        private string _columnName = string.Empty;
        
        public string FieldName
        {
            get { return _fullFieldName; }
        }
        private string _fullFieldName = string.Empty;

        /// <summary>
        /// The getter flips the stored direction when revertOrder was set, while the setter stores
        /// it as given; e.g. with revertOrder true, setting Desc reads back Asc.
        /// </summary>
        public OrderType Order
        {
            get
            {
                if (_revertOrder)
                {
                    if (_orderType == OrderType.Asc)
                        return OrderType.Desc;
                    else
                        return OrderType.Asc;
                }
                else
                    return _orderType;
            }
            set { _orderType = value; }
        }
        private bool _revertOrder = false;
        private OrderType _orderType = OrderType.Asc;
    }
}
