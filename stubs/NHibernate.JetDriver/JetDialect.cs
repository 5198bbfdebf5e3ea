// Stand-in for NHibernate.JetDriver (see JetDriver.cs): Jet's dialect on NHibernate's SQLite dialect,
// with the Jet SQL functions the program calls.
using NHibernate.Dialect;
using NHibernate.Dialect.Function;

namespace NHibernate.JetDriver
{
	public class JetDialect : SQLiteDialect
	{
		public JetDialect()
		{
			RegisterFunction("len", new StandardSQLFunction("len", NHibernateUtil.Int32));
			// Associations are read by their own selects, not joined in: Jet's SQL names the given
			// conditions' columns without a table, which a joined table would make ambiguous.
			DefaultProperties[NHibernate.Cfg.Environment.MaxFetchDepth] = "0";
		}
	}
}
