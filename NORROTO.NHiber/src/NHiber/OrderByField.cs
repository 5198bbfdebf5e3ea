/*
 * Pairs a field name with an OrderType to describe one sort key.
 */
namespace NORROTO.NHiber
{
    using GALRIRIX.Commons;

    public class OrderByField
    {
        public string FieldName;
        public OrderType OrderType;

        public OrderByField(string fieldName, OrderType orderType)
        {
            this.FieldName = fieldName;
            this.OrderType = orderType;
        }
    }
}
