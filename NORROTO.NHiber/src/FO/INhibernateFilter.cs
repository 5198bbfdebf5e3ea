/*
 * Lets a filter add its restrictions to an NHibernate DetachedCriteria under a parent alias.
 */
using NHibernate.Criterion;

namespace NORROTO.FO
{
	public interface INhibernateFilter
	{
		void PrepareCriteria(DetachedCriteria criteria, string parentAlias);
	}
}
