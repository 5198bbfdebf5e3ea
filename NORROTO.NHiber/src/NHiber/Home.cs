/*
 * Data-access home over NHibernate that the rest of the program reaches through the static
 * Instance, which is built lazily against a Jet database file named by Initialize. The session
 * factory and session live in static fields, so every Home, including one made by CreateDatabase,
 * reads and replaces the same pair, and Flush swaps the open session for a new one. Filter objects
 * become an HQL where text and a parameter table through PrepareFilterParams and
 * PrepareQuerySpecificator. The Get... lists take the resulting QuerySpecificator, supply a
 * default filter when none is set, and pass entity, table and key names to the inherited GetList.
 * Counts and the narrower lookups build criteria directly, partly with raw SQL conditions on
 * column names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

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
using System.IO;

namespace NORROTO.NHiber
{
	/// <summary>
	/// Summary description for NHiberHome.
	/// </summary>
	public class Home : HomeBase, IHome
	{
		/// <summary>
		/// Static, so a Home created anywhere replaces the factory used by all others; the public
		/// constructor sets it to null before Initialization runs.
		/// </summary>
		protected static ISessionFactory _sessionFactory = null;
		/// <summary>
		/// Shared open session. Flush closes it and stores a fresh one, so a reference taken before
		/// a Flush points at a closed session.
		/// </summary>
		public static ISession _session = null;

        /// <summary>
        /// Routes the base class's reads and writes of the factory to the static field, so whatever
        /// the base stores through this property lands in the shared slot.
        /// </summary>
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

        /// <summary>
        /// Same routing for the session, so base-class code and the static members here see one
        /// session.
        /// </summary>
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


        #region singleton

        private static GALRIRIX.Common.DataMap.DatabaseDescription _DatabaseDescription = null;
		/// <summary>
		/// Created on first read and the same object returned on every later read.
		/// </summary>
		public static GALRIRIX.Common.DataMap.DatabaseDescription theDatabaseDescription
		{
			get 
			{
                
                if (null == _DatabaseDescription)
					_DatabaseDescription = new GALRIRIX.Common.DataMap.DatabaseDescription(); 
				return _DatabaseDescription;
			}
		}

		/// <summary>
		/// Used by Flush and Create, which log at Error level as entry and exit markers.
		/// </summary>
		static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Home));
        /// <summary>
        /// Holds the singleton; stays null until Instance is first read, which is what
        /// DatabaseIsLoaded reports.
        /// </summary>
        static IHome _instance = null;
		/// <summary>
		/// Path used as the Data Source of the Jet connection string; set through Initialize.
		/// </summary>
		static string _dbName = "";
        /// <summary>
        /// Builds the singleton on first read with the "JetDB" database name and a Jet OLE DB
        /// connection string whose Data Source is _dbName, e.g. after Initialize("mail.mdb") the
        /// string ends in "Data Source=mail.mdb". Later Initialize calls do not change an instance
        /// already built.
        /// </summary>
        public static IHome Instance
        {
			get 
			{
                if (_instance == null)
                {
					log.Debug("loading of _instance in the Instance property");
                    // Goes through the public constructor, which resets and rebuilds the shared
                    // factory.
                    _instance = new Home("JetDB","Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _dbName);
                }
				return _instance;
			}
		}
		/// <summary>
		/// True once Instance has been read at least once; it neither opens nor tests the database.
		/// </summary>
		public static bool DatabaseIsLoaded()
		{
			return (_instance != null);
		}
		/// <summary>
		/// Must run before the first read of Instance to take effect; afterwards it only changes
		/// the stored name.
		/// </summary>
		public static void Initialize(string dbName)
		{
			_dbName = dbName;
		}
		#endregion singleton

        private string _BlockerForDuplicates = string.Empty;
        public string BlockerForDuplicates
        {
            get { return _BlockerForDuplicates; }
            set { _BlockerForDuplicates = value; }
        }

        #region filter
        /// <summary>
        /// Turns a named filter into an HQL fragment and a parameter table. Parameters come from
        /// every field filter in order, the from-part of each sub-filter item is appended once,
        /// then " WHERE " and the filter's own condition follow. filterwhere ends null only when
        /// there are no from-parts and the condition text is empty.
        /// </summary>
        public static void PrepareFilterParams(
                      GALRIRIX.Filters.Interface.NamedCustomDBFilter filter,
                      out string filterwhere,
                      out System.Collections.Hashtable filterparams)
        {
            filterwhere = string.Empty; 
            filterparams = new System.Collections.Hashtable();
            
            // The table argument is passed as null, so parameters depend only on the filter items.
            FilterPrepareParameters(filter, null, filterparams);
          
            ArrayList subf;
            // For each sub-filter item only the first entry its GetFromParts writes is used, so
            // GetFromParts must add at least one entry or subf[0] throws. The entry is skipped
            // when filterwhere already contains that text, so two items naming the same join add
            // it once.
            foreach(object f in filter.FieldFilters)
                if (f is GALRIRIX.Filters. Interface.SubFilterItem)
                {
                   subf = new ArrayList();
                   (f as GALRIRIX.Filters.Interface.SubFilterItem).GetFromParts(subf, 0);
                   if (filterwhere.IndexOf(subf[0].ToString()) < 0)
                      filterwhere += subf[0].ToString();
                }
             
            
            {
                StringBuilder sb = new StringBuilder();
                // Writes the condition for the whole filter into sb, with no table given.
                filter.PrepareWhereCondition(null, sb);
                filterwhere +=  " WHERE " + sb.ToString();
                // Exactly " WHERE " means nothing was added before or after it; when from-parts
                // exist but the condition is empty, the text keeps its trailing " WHERE ".
                if (filterwhere == " WHERE ")
                {
                    filterwhere = null;
                }
            }
            
        }

        #region parameters
        public static void FilterPrepareParameters(
                            GALRIRIX.Filters.Interface.CustomDBFilter f,
							ITableD table, 
							System.Collections.Hashtable parameters)
        {
            // Each field filter gets its zero-based position, e.g. three items get 0, 1 and 2 in
            // FieldFilters order, and adds its own entries to parameters.
            int i = 0;
            foreach (GALRIRIX.Filters.Interface.IFilterItem item in f.FieldFilters)
                item.PrepareParameters(i++, parameters);
        }

        public static  QuerySpecificator PrepareQuerySpecificator(GALRIRIX.Filters.Interface.NamedCustomDBFilter filter)
        {
            // A null filter gives a null spec. Otherwise both values are produced by
            // PrepareFilterParams, since they are out parameters the initial values here are
            // overwritten, and a null where text stays null instead of becoming empty.
            if (filter == null) return null;
            string filterwhere = string.Empty;
            System.Collections.Hashtable filterparams = new System.Collections.Hashtable();
            PrepareFilterParams(filter, out filterwhere, out filterparams);
            // Specs over the DataMap (KLADR, STREET) name their parameters the SQL way (@Code0); HQL takes :Code0.
            return new QuerySpecificator(filterwhere == null ? null : filterwhere.Replace("@", ":"), filterparams);
        }
						
		#endregion


        #endregion filter


        /// <summary>
        /// Closes the shared session and opens a new one from the factory, so everything the old
        /// session loaded is no longer attached; GetAddressInSession reloads such objects by id.
        /// Nothing happens while the factory is null.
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

		/// <summary>
		/// Flushes through the singleton rather than this object; because the session is static,
		/// the new session is the one passed to the Transaction. If the singleton was never built,
		/// no new session is opened and the current one is wrapped.
		/// </summary>
		public override GALRIRIX.BLL.ITransaction StartTransaction()
		{
			if (null != _instance)
				_instance.Flush();

            return new Transaction(this, _session);
		}

		/// <summary>
		/// Discards the shared factory first so Initialization starts from none; the false flag is
		/// the one CreateDatabase sets to true.
		/// </summary>
		public Home(string database, string connectionString)
		{
			_sessionFactory = null;
			Initialization(database, connectionString, false);
		}
        /// <summary>
        /// Leaves setup to CreateDatabase, which calls the four-argument Initialization itself.
        /// </summary>
        private Home()
        {
        }

        /// <summary>
        /// Same as the three-argument overload with isClearSQLScript false.
        /// </summary>
        public static Home CreateDatabase(string database, string connectionString)
        {
            return CreateDatabase(database, connectionString, false);
        }
        /// <summary>
        /// Builds a Home and calls Initialization with the creation flag set and isClearSQLScript
        /// passed on; unlike the public constructor it does not null the shared factory first.
        /// </summary>
        public static Home CreateDatabase(string database, string connectionString, bool isClearSQLScript)
        {
            Home home = new Home();
            home.Initialization(database, connectionString, true, isClearSQLScript);
            return home;
        }
        /// <summary>
        /// When Settings is empty, adds one settings record with no filters inside its own
        /// transaction; a failure rolls back and rethrows, so the record is either committed or not
        /// written. With existing settings it does nothing.
        /// </summary>
        protected override void SafeAddStandardObjects()
		{
			if (this.Settings.Count == 0)
			{
				// StartTransaction also replaces the session before the transaction begins.
				GALRIRIX.BLL.ITransaction t = StartTransaction();
				try
				{
					ISettings setting = AddSettings(t);
                    setting.Filters = null;
					t.Commit();
				} 
				catch (Exception e)
				{
					t.Rollback();
					throw e;
				}
			}
		}


        /// <summary>
        /// Builds the schema for cfg with NHibernate's SchemaExport: Create's first argument makes
        /// it echo the DDL script to standard output, and the second, always true here, runs the
        /// script against the database. On failure the stack trace goes to the console before the
        /// exception is rethrown.
        /// </summary>
        private void Create(Configuration cfg, bool isClearSQLScript)
        {
            // WARNING!! Be aware this may cause loss of data when structure of tables has changed
            try
            {
                log.Error("new NHibernate.Tool.hbm2ddl.SchemaExport(cfg).Create(isClearSQLScript, true)");
                new NHibernate.Tool.hbm2ddl.SchemaExport(cfg).Create(isClearSQLScript, true);
            }
            catch (System.Exception ex)
            {
                System.Console.Out.WriteLine(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the shared static session, the same object the Session property gives.
        /// </summary>
        protected override NHibernate.ISession get_session
        {
            get { return Home._session; }
        }

        protected override NHibernate.ISessionFactory get_sessionFactory
        {
            get { return Home._sessionFactory; }
        }


        #region HomeBase IHome Members
        
        /// <summary>
        /// All letters under the default letter filter, with no count computed.
        /// </summary>
        public IList Letters
        {
            get
            {
                return this.GetLetters(null);
            }
        }
        
        /// <summary>
        /// All documents under the default notification filter, with no count computed.
        /// </summary>
        public IList Documents
        {
            get
            {
                return this.GetDocuments(null);
            }
        }

        #region loading of proxies not in session
        /// <summary>
        /// Reloads an address by its AddressId in the current session, for objects loaded before a
        /// Flush closed their session; the argument must implement IAddressProxy. Null input gives
        /// null, and Get also gives null when no row has that id.
        /// </summary>
        public IAddress GetAddressInSession(IAddress address)
        {
            if (address == null)
                return null;
            return get_session.Get(typeof(NORROTO.NHiber.Address), ((IAddressProxy)address).AddressId) as IAddress;
        }
        #endregion loading of proxies not in session
        #region Эконом. субъекты

        /// <summary>
        /// True when no economic member directly below parentcode has this ShortName. Only codes
        /// that start with parentcode and are exactly five characters longer count, so for
        /// parentcode "00012" codes of length 10 are checked. Guid.Empty checks every such member;
        /// any other GroupId excludes that record, so a group keeping its own name does not clash
        /// with itself.
        /// </summary>
        public bool isUniqueGroup(string name, string parentcode, Guid GroupId)
        {
            DetachedCriteria c = DetachedCriteria.For(typeof(EconomicMember));
            c.Add(Restrictions.Eq("ShortName", name));
            c.Add(Restrictions.Like("Code", parentcode, MatchMode.Start));
            // Len runs as raw SQL on the Code column; the target length is computed here from
            // parentcode.
            c.Add(Expression.Sql(String.Format("Len(Code)={0}", parentcode.Length + 5)));
            if (GroupId != Guid.Empty)
                c.Add(Restrictions.Not(Restrictions.Eq("EconomicMemberId", GroupId)));
            return GetCountByCriteria(c, typeof(EconomicMember), "EconomicMemberId") == 0;
        }

        #region Letter & Documents

        /// <summary>
        /// Sets the parameters for the filter.
        /// </summary>
        /// <param name="q">Q.</param>
        /// <param name="param">Param.</param>
        private void FiltersFillerParam(IQuery q, Hashtable param)
        {
            // Every entry in param is visited, but bound only if its name occurs in the query
            // text, so parameters the filter made for conditions absent from this query are
            // skipped instead of NHibernate rejecting an unknown name.
            IDictionaryEnumerator enu = param.GetEnumerator();
            while (enu.MoveNext())
            {
                // Filter keys may carry a leading ":" or "@" (":p0", "@Code0"); NHibernate named parameters are
                // set without it.
                String folterparam = enu.Key.ToString().Replace(":", "").Replace("@", "");
                if (q.QueryString.IndexOf(folterparam) != -1)
                {
                    // Strings, booleans, dates and decimals use typed setters; any other value
                    // goes to SetParameter, which infers the type from the value.
                    if (enu.Value is string)
                        q.SetString(folterparam, (string)enu.Value);
                    else if (enu.Value is bool)
                        q.SetBoolean(folterparam, (bool)enu.Value);
                    else if (enu.Value is DateTime)
                        q.SetDateTime(folterparam, (DateTime)enu.Value);
                    else if (enu.Value is decimal)
                        q.SetDecimal(folterparam, (decimal)enu.Value);
                    else
                        q.SetParameter(folterparam, enu.Value);
                }
            }
        }

        /// <summary>
        /// Obtains the count of documents by their construction is generating request.
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        /// <param name="param"></param>
        private int GetCount(string sql, Hashtable param)
        {
            // Counts over the same HQL body. "FETCH " is removed because join fetching needs the
            // fetched owner in the select list, which a count(*) query lacks; e.g. "FROM Letter as
            // Letter left join FETCH Letter.To" becomes "select count(*) FROM Letter as Letter
            // left join Letter.To". The count is read from the first row through its text, so any
            // numeric result type parses.
            NHibernate.IQuery q = get_session.CreateQuery("select count(*) " + sql.Replace("FETCH ", ""));
            if (param != null)
                FiltersFillerParam(q, param);
            int IntResult = int.Parse(q.List()[0].ToString());
            return IntResult;
        }

        public int GetCountSimple(QuerySpecificator spec, string tableName)
        {
            // The alias equals the entity name, so where text that qualifies fields with that name
            // resolves; for tableName "Letter" and a null where text the query is "FROM Letter as
            // Letter".
            return GetCount(String.Format("FROM {0} as {0}{1}", tableName, spec.wherequery), spec.param);
        }

        public int CountContacts
        {
            get
            {
                // Counts every economic member, with no filter or parameters.
                return GetCount(String.Format("FROM EconomicMember as EconomicMember "), null);
            }
        }

        public IList GetLetterRecipientByLetter(Guid ltID)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(NORROTO.NHiber.Letter_Recipient));
            // Raw SQL on the Letter column, matched against the GUID in its default hyphenated
            // text form.
            cr.Add(Expression.Sql(String.Format("Letter='{0}'",ltID)));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Passes a throwaway count and asks for none to be computed.
        /// </summary>
        public IList GetLetters(QuerySpecificator spec)
        {
            int count = 0;
            return GetLetters(spec, ref count, false);
        }

        /// <summary>
        /// Same list, with the total row count written back through count.
        /// </summary>
        public IList GetLetters(QuerySpecificator spec, ref int count)
        {
            return GetLetters(spec, ref count, true);
        }

        /// <summary>
        /// A null spec becomes a new one, and a missing filter becomes one built from LetterFO.F;
        /// the filter is written into the spec the caller passed, so that spec keeps the default
        /// afterwards. GetList receives the entity type, the "Letter" table name and the "LetterId"
        /// key, and the criteria it returns are run here.
        /// </summary>
        public IList GetLetters(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.LetterFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.Letter),
                                    "Letter"/*tableName*/,
                                    "LetterId"/*koduplevel*/).List();
            return res;
        }

        /// <summary>
        /// Returns 0 for a null filter without querying. Otherwise the update condition is added to
        /// a new filter built from f, and the count is taken over LetterId with detached criteria
        /// instead of loading the letters.
        /// </summary>
        public int GetLettersCount(GALRIRIX.Filters.Interface.NamedCustomDBFilter f)
        {
            int count = 0;
            if (f != null)
            {
                GALRIRIX.Filters.Interface.CustomDBFilter lf = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(f);
                lf.FieldFilters.Add(NORROTO.FO.AllLetterFO.ff_update.CreateField(true, true));

                QuerySpecificator spec = new QuerySpecificator(lf);
                DetachedCriteria dc = QueryBuilder.BuildDetachedCriteria(
                                                        spec,
                                                        typeof(NORROTO.NHiber.Letter),
                                                        "Letter"/*tableName*/, new ArrayList());
                count = GetCountByCriteria(dc, typeof(NORROTO.NHiber.Letter), "LetterId");
            }
            return count;
        }

        /// <summary>
        /// Letters of the given type in which em is either the To or the From side, compared as
        /// entities.
        /// </summary>
        public IList GetLetterByContr(IUser em, short lType)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Letter));
            cr.Add(Restrictions.Or(Restrictions.Eq("To", em), Restrictions.Eq("From", em)));
            cr.Add(Restrictions.Eq("letterType", lType));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Letters with this id on either the FromEconomicMember or ToEconomicMember column, by raw
        /// SQL and with no type restriction.
        /// </summary>
        public IList GetLetterByContr(Guid emID)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Letter));
            cr.Add(Restrictions.Or(Expression.Sql(String.Format("FromEconomicMember='{0}'", emID)), Expression.Sql(String.Format("ToEconomicMember='{0}'", emID))));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Returns Letter_Recipient link rows for em, not letters.
        /// </summary>
        public IList GetLetterByTo(IUser em)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Letter_Recipient));
            cr.Add(Restrictions.Eq("Recipient", em));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Letters of the given type whose From is em.
        /// </summary>
        public IList GetLetterByFrom(IUser em, short lType)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Letter));
            cr.Add(Restrictions.Eq("From", em));
            cr.Add(Restrictions.Eq("letterType", lType));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Returns null, not an empty list, when id_ReplyTo is null or empty; otherwise it is bound
        /// as a positional string parameter. A non-null em narrows to its ToEconomicMember id and
        /// must implement IUserProxy.
        /// </summary>
        public IList GetSubLettersToSign(IUser em, string id_ReplyTo)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Letter));
            if (String.IsNullOrEmpty(id_ReplyTo)) return null;
            cr.Add(Expression.Sql("id_ReplyTo = ?", id_ReplyTo, NHibernateUtil.String));
            if (em != null)
            {
                Guid emid = (em as IUserProxy).UserId;

                cr.Add(Expression.Sql(String.Format("ToEconomicMember='{0}'", emid)));

            }
            // Jet stores true as -1 and false as 0, so these keep letters that are not the
            // workflow owner, need signing and are not yet signed.
            cr.Add(Expression.Sql("IsWorkflowOwner = 0"));
            cr.Add(Expression.Sql("ToSign = -1"));
            cr.Add(Expression.Sql("Signed = 0"));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Returns only the count of incoming letters marked as updated; em is not used. As in
        /// GetLettersCount, the update condition is added to a copy of f, so the caller's filter
        /// is not changed.
        /// </summary>
        public int GetIncomingUpdatedCount(IUser em, GALRIRIX.Filters.Interface.NamedCustomDBFilter f)
        {
            // Only the count is returned; the criteria GetList builds with calculateCount true are
            // not listed. A null f is replaced by a filter built from IncomingFO.F, which is also
            // handed to IncomingFO.Instance.SetFilter, so that object gets the default as a side
            // effect.
            int count = 0;
            if (f == null)
            {
                f = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(NORROTO.FO.IncomingFO.F);
                NORROTO.FO.IncomingFO.Instance.SetFilter(f);
            }
            GALRIRIX.Filters.Interface.CustomDBFilter lf = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(f);
            lf.FieldFilters.Add(NORROTO.FO.IncomingFO.ff_update.CreateField(true, true));
            QuerySpecificator spec = new QuerySpecificator(lf);
            GetList(spec, ref count, true, typeof(Letter), "Letter", "LetterId");
            return count;
        }

        /// <summary>
        /// Same as GetIncomingUpdatedCount but over all letters; f is copied in the same way.
        /// </summary>
        public int GetAllLetterUpdatedCount(IUser em, GALRIRIX.Filters.Interface.NamedCustomDBFilter f)
        {
            // A null f gets the AllLetterFO default, which is also set on AllLetterFO.Instance.
            int count = 0;
            if (f == null)
            {
                f = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(NORROTO.FO.AllLetterFO.F);
                NORROTO.FO.AllLetterFO.Instance.SetFilter(f);
            }
            GALRIRIX.Filters.Interface.CustomDBFilter lf = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(f);
            lf.FieldFilters.Add(NORROTO.FO.AllLetterFO.ff_update.CreateField(true, true));
            QuerySpecificator spec = new QuerySpecificator(lf);
            GetList(spec, ref count, true, typeof(Letter), "Letter", "LetterId");
            return count;
        }

        /// <summary>
        /// Same pattern with ReportFO's default filter and update field, still counted over Letter
        /// and LetterId.
        /// </summary>
        public int GetReportUpdatedCount(IUser em, GALRIRIX.Filters.Interface.NamedCustomDBFilter f)
        {
            int count = 0;

            if (f == null)
            {
                f = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(NORROTO.FO.ReportFO.F);
                NORROTO.FO.ReportFO.Instance.SetFilter(f);
            }
            GALRIRIX.Filters.Interface.CustomDBFilter lf = new GALRIRIX.Filters.Interface.NamedCustomDBFilter(f);
            lf.FieldFilters.Add(NORROTO.FO.ReportFO.ff_update.CreateField(true, true));
            QuerySpecificator spec = new QuerySpecificator(lf);
            GetList(spec, ref count, true, typeof(Letter), "Letter", "LetterId");
            return count;
        }

        #endregion
        #region Documents
        public IList GetDocuments(QuerySpecificator spec)
        {
            int count = 0;
            return GetDocuments(spec, ref count, false);
        }

        public IList GetDocuments(QuerySpecificator spec, ref int count)
        {
            return GetDocuments(spec, ref count, true);
        }

        /// <summary>
        /// Same scheme as GetLetters, with NotificationFO.F as the default filter over Document and
        /// DocumentId.
        /// </summary>
        public IList GetDocuments(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.NotificationFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.Document),
                                    "Document"/*tableName*/,
                                    "DocumentId"/*koduplevel*/).List();
            return res;
        }

        /// <summary>
        /// Documents whose ToUser column holds this id, by raw SQL.
        /// </summary>
        public IList GetDocumentsByContr(Guid emID)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Document));
            cr.Add(Expression.Sql(String.Format("ToUser='{0}'", emID)));
            IList res = cr.List();
            return res;
        }
        /// <summary>
        /// Documents whose To is em, compared as an entity.
        /// </summary>
        public IList GetDocumentsByTo(IUser em)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Document));
            cr.Add(Restrictions.Eq("To", em));
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Both arguments are optional filters: lt narrows by the Letter column and em by ToUser,
        /// each needing its proxy interface; with both null every document is returned.
        /// </summary>
        public IList GetDocumentsByLetter(IUser em, ILetter lt)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Document));
            if (lt != null)
            {
                Guid ltID = (lt as ILetterProxy).LetterId;
                cr.Add(Expression.Sql(String.Format("Letter='{0}'", ltID)));

            }
            if (em != null)
            {
                Guid emid = (em as IUserProxy).UserId;
                cr.Add(Expression.Sql(String.Format("ToUser='{0}'", emid)));

            }
            IList res = cr.List();
            return res;
        }

        /// <summary>
        /// Same filters as GetDocumentsByLetter, limited to documents that need signing (-1) and
        /// are not yet signed (0).
        /// </summary>
        public IList GetDocumentsToSign(IUser em, ILetter lt)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(Document));
            if (lt != null)
            {
                Guid ltID = (lt as ILetterProxy).LetterId;
                cr.Add(Expression.Sql(String.Format("Letter='{0}'", ltID)));
            }
            if (em != null)
            {
                Guid emid = (em as IUserProxy).UserId;
                cr.Add(Expression.Sql(String.Format("ToUser='{0}'", emid)));
            }
            cr.Add(Expression.Sql("ToSign = -1"));
            cr.Add(Expression.Sql("Signed = 0"));
            IList res = cr.List();
            return res;
        }


        #endregion
        #region Users Members

        public IList GetUsers(QuerySpecificator spec)
        {
            int count = 0;
            return GetUsers(spec, ref count, false);
        }

        public IList GetUsers(QuerySpecificator spec, ref int count)
        {
            return GetUsers(spec, ref count, true);
        }

        /// <summary>
        /// Default filter from ContragentFO.F; the table name passed is "Users" and the key
        /// "UserId".
        /// </summary>
        public IList GetUsers(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.ContragentFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.User),
                                    "Users"/*tableName*/,
                                    "UserId"/*koduplevel*/).List();
            return res;
        }
        #endregion

        #region Group Members
        public IList GetGroups(QuerySpecificator spec)
        {
            int count = 0;
            return GetGroups(spec, ref count, false);
        }

        public IList GetGroups(QuerySpecificator spec, ref int count)
        {
            return GetGroups(spec, ref count, true);
        }

        /// <summary>
        /// Default filter from GroupFO.F over the "UserGroup" table.
        /// </summary>
        public IList GetGroups(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.GroupFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.Group),
                                    "UserGroup"/*tableName*/,
                                    "GroupId"/*koduplevel*/).List();
            return res;
        }

        #endregion
        #region ClientGroup Members

        /// <summary>
        /// First ClientGroup whose id_Group column equals idGroup, bound as a positional string;
        /// null when none matches, and further matches are ignored.
        /// </summary>
        public IClientGroup GetClientGroup(string idGroup)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(NORROTO.NHiber.ClientGroup));
            cr.Add(Expression.Sql("id_Group = ?", idGroup, NHibernateUtil.String));
            IList lst = cr.List();
            if (lst == null || lst.Count <= 0)
            {
                return null;
            }
            return lst[0] as IClientGroup;
        }

        #endregion
        #region LetterGroup Members

        /// <summary>
        /// First LetterGroup with this id_Group, or null; further matches are ignored.
        /// </summary>
        public ILetterGroup GetLetterGroup(string idGroup)
        {
            ICriteria cr = get_session.CreateCriteria(typeof(NORROTO.NHiber.LetterGroup));
            cr.Add(Expression.Sql("id_Group = ?", idGroup, NHibernateUtil.String));
            IList lst = cr.List();
            if (lst == null || lst.Count <= 0)
            {
                return null;
            }
            return lst[0] as ILetterGroup;
        }

        #endregion
        #region ClientGroup Members


        public IList GetClientGroups(QuerySpecificator spec)
        {
            int count = 0;
            return GetClientGroups(spec, ref count, false);
        }

        public IList GetClientGroups(QuerySpecificator spec, ref int count)
        {
            return GetClientGroups(spec, ref count, true);
        }

        /// <summary>
        /// Default filter from ClientGroupFO.F over ClientGroup and ClientGroupId.
        /// </summary>
        public IList GetClientGroups(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.ClientGroupFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.ClientGroup),
                                    "ClientGroup"/*tableName*/,
                                    "ClientGroupId"/*koduplevel*/).List();
            return res;
        }

        #endregion
        #region LetterGroup Members


        public IList GetLetterGroups(QuerySpecificator spec)
        {
            int count = 0;
            return GetLetterGroups(spec, ref count, false);
        }

        public IList GetLetterGroups(QuerySpecificator spec, ref int count)
        {
            return GetLetterGroups(spec, ref count, true);
        }

        public IList GetLetterGroups(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.LetterGroupFO.F);

            // Unlike the other lists, the criteria are kept so the GroupIndex ordering can be
            // added before they run; results come back in ascending GroupIndex.
            ICriteria res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.LetterGroup),
                                    "LetterGroup"/*tableName*/,
                                    "LetterGroupId"/*koduplevel*/);
            res.AddOrder(Order.Asc("GroupIndex"));
            return res.List();
        }
        #endregion

        #region KLADR
        /// <summary>
		/// Returns the list of KLADR objects.
		/// </summary>
		/// <param name="spec"></param>
		/// <returns>Returns a collection of objects or an empty collection if there is no data.</returns>
        public IList GetKLADRs(QuerySpecificator spec)
        {
            ICriteria cr;
            // With no spec every KLADR row is returned. Otherwise wherequery is appended to "FROM
            // KLADR as KLADR", so it must be empty or begin with a space, and spec.param must not
            // be null because FiltersFillerParam enumerates it.
            if (spec == null)
            {
                cr = _session.CreateCriteria(typeof(NORROTO.NHiber.KLADR));
                return cr.List();
            }
            else
            {
                IQuery q = _session.CreateQuery("FROM KLADR as KLADR" + spec.wherequery);
                FiltersFillerParam(q, spec.param);
                return q.List();                
            }
        }
        #endregion KLADR

        #region STREET
        /// <summary>
		/// Returns the list of STREET objects.
		/// </summary>
		/// <param name="spec"></param>
		/// <returns>Returns a collection of objects or an empty collection if there is no data.</returns>
        public IList GetSTREETs(QuerySpecificator spec)
        {
            ICriteria cr;
            // Same as GetKLADRs, over STREET.
            if (spec == null)
            {
                cr = _session.CreateCriteria(typeof(NORROTO.NHiber.STREET));
                return cr.List();
            }
            else
            {
                IQuery q = _session.CreateQuery("FROM STREET as STREET" + spec.wherequery);
                FiltersFillerParam(q, spec.param);
                return q.List();
            }
        }
        #endregion STREET

        #region IHomeAddress Members
        public IList GetCountries()
        {
            // Every country, ordered ascending by the Name inside the CountryCodeName component.
            ICriteria cr = _session.CreateCriteria(typeof(NORROTO.NHiber.Country)).AddOrder(Order.Asc("CountryCodeName.Name"));
            return cr.List();
        }
        #endregion

        #region ServiceBox Members
        public IList GetServiceBox(QuerySpecificator spec)
        {
            int count = 0;
            return GetServiceBox(spec, ref count, false);
        }

        public IList GetServiceBox(QuerySpecificator spec, ref int count)
        {
            return GetServiceBox(spec, ref count, true);
        }

        public IList GetServiceBox(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            // Default filter from ServiceBoxFO.F over ServiceBox and ServiceBoxId.
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.ServiceBoxFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.ServiceBox),
                                    "ServiceBox"/*tableName*/,
                                    "ServiceBoxId"/*koduplevel*/).List();
            return res;
        }
        #endregion

        #region ServiceContract Members
        public IList GetServiceContract(QuerySpecificator spec)
        {
            int count = 0;
            return GetServiceContract(spec, ref count, false);
        }

        public IList GetServiceContract(QuerySpecificator spec, ref int count)
        {
            return GetServiceContract(spec, ref count, true);
        }

        public IList GetServiceContract(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            // Default filter from ServiceContractFO.F over ServiceContract and ServiceContractId.
            if (spec == null)
                spec = new QuerySpecificator();
            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(NORROTO.FO.ServiceContractFO.F);

            IList res = GetList(
                                    spec,
                                    ref count,
                                    calculateCount,
                                    typeof(NORROTO.NHiber.ServiceContract),
                                    "ServiceContract"/*tableName*/,
                                    "ServiceContractId"/*koduplevel*/).List();
            return res;
        }
        #endregion 

        #endregion
        #endregion
    }//class
}//namespace
