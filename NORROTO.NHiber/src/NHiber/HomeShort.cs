/*
 * Variant of Home that keeps its session factory and session in instance fields instead of static
 * ones, so each object holds its own pair apart from Home's shared one. The constructor runs
 * Initialization without the creation flag. StartTransaction always replaces this object's session
 * through Flush and wraps the new one in a Transaction.
 */
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Transaction;
using NHibernate.Collection;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Cache;
using NHibernate.Loader;

using GALRIRIX.Common.DataMap;
using GALRIRIX.BLL;

using GALRIRIX.Economic.Subjects;

using NORROTO.UIBase;

namespace NORROTO.NHiber
{
	/// <summary>
	/// Summary description for NHiberHome.
	/// </summary>
	public class HomeShort : HomeBase
	{
        /// <summary>
        /// Per instance; the constructor sets it to null before Initialization runs.
        /// </summary>
        protected ISessionFactory _sessionFactory;
        public  ISession _session;

        protected override ISessionFactory SessionFactory
        {
            get
            {
                return _sessionFactory;
            }
            set
            {
                _sessionFactory = value;
            }
        }

        protected override ISession Session
        {
            get
            {
                return _session;
            }
            set
            {
                _session = value;
            }
        }
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(NORROTO.NHiber.HomeShort));

		#region constructor
		public HomeShort(string database, string connectionString)
		{
			_sessionFactory = null;
			Initialization(database, connectionString, false);
		}
		#endregion constructor

        protected override NHibernate.ISession get_session
        {
            get { return _session; }
        }

        protected override NHibernate.ISessionFactory get_sessionFactory
        {
            get { return _sessionFactory; }
        }

        #region HomeBase Members

        /// <summary>
        /// Replaces the session before every transaction, so objects loaded earlier are not in the
        /// session the transaction uses.
        /// </summary>
        public override GALRIRIX.BLL.ITransaction StartTransaction()
		{
			if (null != this)
				Flush();

            return new Transaction(this,_session);
		}

        
        /// <summary>
        /// Same as Home.Flush but on this object's own session; does nothing while the factory is
        /// null.
        /// </summary>
        public override void Flush()
		{
            log.Error("Flush {");
			if (null != _sessionFactory)
			{
				_session.Close();
				_session = _sessionFactory.OpenSession();
			}
            log.Error("Flush }");
		}
        #endregion HomeBase Members

    }//class
}//namespace
