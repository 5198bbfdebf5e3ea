/*
 * Carries the paging window, the filter that QueryBuilder reads and the sort specification for one
 * search.
 */
using NHibernate;
using NHibernate.Criterion;

using GALRIRIX.Filters.Interface;

namespace GALRIRIX.BLL
{
    public class QuerySpecificator
    {
        public int MaxSize = -1;
        public CustomDBFilter Filter;
        public int Position = 0;
        public IOrderBySpecificator OrderBySpecificator = null;

        /// <summary>
        /// MaxSize starts at -1, but this constructor sets it to 200.
        /// </summary>
        public QuerySpecificator()
        {
            MaxSize = 200;
            Position = 0;
        }
        public QuerySpecificator(int position, int maxSize)
        {
            this.MaxSize = maxSize;
            this.Position = position;
        }

        /// <summary>
        /// Returns a new instance on each read, with Position 0 and MaxSize -1; All() instead sets
        /// MaxSize 0 and Position -1.
        /// </summary>
        public static QuerySpecificator GetAll
        {
            get { return new QuerySpecificator(0, -1); }
        }

        public void All()
        {
            this.MaxSize = 0;
            this.Position = -1;
        }

    }
}
