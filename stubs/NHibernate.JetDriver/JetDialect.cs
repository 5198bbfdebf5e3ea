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
		}
	}
}
