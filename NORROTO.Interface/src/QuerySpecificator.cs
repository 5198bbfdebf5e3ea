/*
 * Holds paging, parameter and ordering settings for data queries. QuerySpecificator adds one where
 * clause, a filter and a current item, while ContragentQuerySpecificator carries separate
 * conditions for legal and natural persons.
 */
using System.Collections;
using GALRIRIX.Filters.Interface;

namespace NORROTO
{
	public class QuerySpecificatorBase
	{
		public int maxSize;
		public int position;
		public Hashtable param; // { paramName, paramValue }
		public string startWithName;
		public IOrderBySpecificator orderBySpecificator;
	}

	public class QuerySpecificator : QuerySpecificatorBase
	{
		public object CurrentItem;
		public string wherequery;
		public CustomDBFilter Filter;

		public QuerySpecificator(string wherequery, Hashtable param)
		{
			this.wherequery = wherequery;
			this.param = param;
		}

		/// <summary>
		/// Only this constructor, and the filter constructor that chains to it, set the default
		/// page of 200 items from position 0. The where-clause constructor and
		/// ContragentQuerySpecificator leave maxSize at 0.
		/// </summary>
		public QuerySpecificator()
		{
			maxSize = 200;
			position = 0;
		}

		public QuerySpecificator(int position, int maxSize)
		{
			this.maxSize = maxSize;
			this.position = position;
		}

		public QuerySpecificator(CustomDBFilter filter) : this()
		{
			Filter = filter;
		}
	}

	public class ContragentQuerySpecificator : QuerySpecificatorBase
	{
		public string wherequerylp; //Condition for LP selecting
		public string wherequerynp; //Condition for NP selecting

		public ContragentQuerySpecificator(string wherequerylp, string wherequerynp, Hashtable param)
		{
			this.wherequerynp = wherequerynp;
			this.wherequerylp = wherequerylp;
			this.param = param;
		}

		public ContragentQuerySpecificator()
		{
		}
	}
}
