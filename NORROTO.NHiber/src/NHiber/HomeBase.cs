/*
 * Provides NHibernate-backed storage and lookup for contacts, users, groups, letters, documents,
 * certificates, settings and service boxes, configured for a Jet dialect. Initialization builds a
 * session factory only while SessionFactory is null, can export the schema, and then opens a
 * session into Session. In this class the session and factory properties return null, so every
 * query, save and lookup that reads get_session or get_sessionFactory depends on a subclass
 * override. Add methods stamp DateLastEdit from TimeProvider and save a new entity, FindDuplicate
 * methods fetch at most one matching row, and the InSession methods reload objects by their proxy
 * ids. The CheckAndCreate and CheckAndDelete methods wrap these calls in StartTransaction, Commit
 * and Rollback.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using log4net;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Criterion;
using NHibernate.Transform;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Type;
using NHibernate.UserTypes;
using NORROTO.Kernel;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using System.Security.Cryptography.X509Certificates;
using NORROTO.FO;
using NHibernate.JetDriver;
using System.Configuration;
using System.Security.Cryptography;
using ITransaction = GALRIRIX.BLL.ITransaction;
using ISession = NHibernate.ISession;
using Configuration = NHibernate.Cfg.Configuration;

namespace NORROTO.NHiber
{
    /// <summary>
    /// A single home object implements all of these interfaces, so callers that hold any one of
    /// them reach the same session, time provider and duplicate-search settings.
    /// </summary>
    public class HomeBase : IDisposable, IHomeBase, IAddContragentHome, GALRIRIX.Economic.Subjects.IHome, GALRIRIX.BLL.IHome, IAddObjectHome, IDuplicateHome, IGetInSessionHome, ISettingHome
    {
        /// <summary>
        /// Read only when Initialization builds a configuration; its ToString value becomes the
        /// show_sql property. Changing it afterwards has no effect on a factory that already
        /// exists.
        /// </summary>
        public static bool ShowSqlToConsol = false;

        /// <summary>
        /// Every log line in this class goes through this logger at Error level, including the "{"
        /// and "}" markers that bracket each lookup.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof (HomeBase));
        /// <summary>
        /// Backing store for the Sender property; nothing else in this class reads it.
        /// </summary>
        private ISubject _sender;
        /// <summary>
        /// Holds a client id for a single FindDuplicate(ISubject) call. FindDuplicate(ISubject,
        /// string) sets it and resets it to string.Empty in a finally block, so at any other time
        /// it should be empty.
        /// </summary>
        protected string _id_Client = string.Empty;

        /// <summary>
        /// When true, FindDuplicate matches natural persons by the first letter of their first and
        /// middle names instead of by the full names. The default is true.
        /// </summary>
        private bool _UseInitialForDuplicates = true;

        #region variables

        /// <summary>
        /// Supplies the DateLastEdit value for the Add methods. It can be replaced through the
        /// TimeProvider property.
        /// </summary>
        private GALRIRIX.Common.ITimeProvider _TimeProvider = new GALRIRIX.Common.SimpleTimeProvider();

        #endregion
        #region Sessions

        /// <summary>
        /// Your NHibernate.ISessionFactory
        /// </summary>
        protected virtual ISessionFactory SessionFactory
        {
            // The base getter returns null and the setter keeps nothing, so Initialization's
            // "SessionFactory == null" test holds on every call unless an override stores the
            // factory.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Your NHibernate.ISession
        /// </summary>
        protected virtual ISession Session
        {
            // As written here, the getter returns null and the setter discards the session that
            // Initialization opens. A live session exists only if a subclass overrides this
            // property.
            get { return null; }
            set { }
        }

        protected virtual ISession get_session
        {
            // Every query and save in this class goes through this property, or through
            // get_sessionFactory. The null returned here means an override must supply the session
            // actually used.
            get { return null; }
            set { }
        }

        protected virtual ISessionFactory get_sessionFactory
        {
            // Each FindDuplicate method calls OpenSession on this factory before it builds its
            // criteria.
            get { return null; }
        }
        #endregion

        public void Dispose()
        {
            // Closes the factory only when the SessionFactory property returns one. With the base
            // property, which always returns null, Dispose does nothing.
            ISessionFactory f= SessionFactory;
            if(f!=null)
                f.Close();
        }

        protected void Initialization(string database, string connectionString, bool create_db)
        {
            Initialization(database, connectionString, false, true);
        }

        /// <summary>
        /// Registers one mapped type. NHibernate's AddClass looks for the type's embedded .hbm.xml
        /// mapping. When that fails, the type name is logged before the exception propagates, so
        /// the log shows which mapping broke.
        /// </summary>
        private void SafeAddClass(Configuration cfg, Type t)
        {
            try
            {
                cfg.AddClass(t);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("can not add class {0}", t.Name);
                throw ex;
            }

        }

        /// <summary>
        /// Builds the configuration and factory at most once while SessionFactory is null. Every
        /// call then opens a new session into Session and runs the SafeAddStandardObjects hook. The
        /// mapped classes must all be added before BuildSessionFactory, and before SchemaExport,
        /// which reads the same configuration.
        /// </summary>
        protected void Initialization(string database, string connectionString, bool create_db, bool isClearSQLScript)
        {
            try
            {
                if (SessionFactory == null)
                {
                    Configuration configuration= new Configuration();
                    // The connection settings are set one by one: the standard driver-based
                    // connection provider, the Jet dialect from NHibernate.JetDriver, this
                    // assembly's MyDriver as the driver class, and the caller's connection string.
                    configuration.SetProperty("connection.provider", "NHibernate.Connection.DriverConnectionProvider");
                    configuration.SetProperty("dialect", "NHibernate.JetDriver.JetDialect, NHibernate.JetDriver");
                    configuration.SetProperty("connection.driver_class",
                                              "NORROTO.NHiber.MyDriver,NORROTO.NHiber");
                    configuration.SetProperty("connection.connection_string", connectionString);
                    configuration.SetProperty("show_sql", ShowSqlToConsol.ToString());

                    // Each SafeAddClass call adds one entity mapping. A failure stops the rest of
                    // the registration, and the exception leaves Initialization.
                    SafeAddClass(configuration, typeof(EconomicMember));
                    SafeAddClass(configuration, typeof(User));
                    SafeAddClass(configuration, typeof(Group));
                    SafeAddClass(configuration, typeof(Address));
                    SafeAddClass(configuration, typeof(Attachment));
                    SafeAddClass(configuration, typeof(Letter));
                    SafeAddClass(configuration, typeof(Letter_Recipient));
                    SafeAddClass(configuration, typeof(Settings));
                    SafeAddClass(configuration, typeof(Document));
                    SafeAddClass(configuration, typeof(UserGroup_User));
                    SafeAddClass(configuration, typeof(ClientGroup));
                    SafeAddClass(configuration, typeof(ClientGroup_Client));
                    SafeAddClass(configuration, typeof(LetterGroup));
                    SafeAddClass(configuration, typeof(LetterGroup_Letter));
                    SafeAddClass(configuration, typeof(Certificate));
                    SafeAddClass(configuration, typeof(Country));
                    SafeAddClass(configuration, typeof(KLADR));
                    SafeAddClass(configuration, typeof(ServiceBox));
                    if (create_db)
                    {
                        // SchemaExport works from the configuration built above. In Create, the
                        // first flag controls whether the DDL script is written to standard
                        // output, and the second makes it run against the database.
                        SchemaExport export = new SchemaExport(configuration);
                        export.Create(isClearSQLScript, true);
                    }

                    SessionFactory = configuration.BuildSessionFactory();
                }

                // Runs on every call, even when the factory was already built, so each
                // Initialization call hands Session a new session.
                Session = SessionFactory.OpenSession();
                // Hook for a subclass to seed default rows once the session is open. The base
                // version does nothing.
                SafeAddStandardObjects();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected virtual void SafeAddStandardObjects()
        {
        }

        /// <summary>
        /// Convenience overload that passes an empty join list to the full GetList.
        /// </summary>
        protected ICriteria GetList(QuerySpecificator spec,
            ref int count, bool calculateCount, Type type, string tableName,
            string idProperty, OrderByField[] orderByFields = null)
        {
            return GetList(spec, ref count, calculateCount, type, tableName, idProperty, orderByFields, new ArrayList());
        }

        /// <summary>
        /// Builds the query in three steps. QueryBuilder turns the specification into detached
        /// criteria. When requested, a row count is taken from those criteria before paging. The
        /// executable criteria then get paging, ordering and a distinct-root transformer. The
        /// returned ICriteria has not run yet, so the caller must call List.
        /// </summary>
        protected ICriteria GetList(QuerySpecificator spec,
            ref int count, bool calculateCount, Type type, string tableName,
            string idProperty, OrderByField[] orderByFields, IList requiredJoins)
        {
            DetachedCriteria critDetached = QueryBuilder.BuildDetachedCriteria(spec, type, tableName, requiredJoins);

            if (calculateCount)
            {
                // The count is taken before paging, so it covers every matching row and not just
                // the requested page.
                count = GetCountByCriteria(critDetached, type, idProperty);
            }

            // Turning the detached criteria into executable ones binds them to the current
            // session. This happens after the count, which has already reset its projection.
            ICriteria crit = critDetached.GetExecutableCriteria(Session);

            // A negative maxSize turns paging off, and Subjects uses -1 to get every row. For
            // example, position 20 and maxSize 10 return rows 21 to 30 in query order.
            if (spec.maxSize >= 0)
            {
                crit.SetFirstResult(spec.position);
                crit.SetMaxResults(spec.maxSize);
            }             

            // An order specificator with at least one condition replaces orderByFields completely.
            // The fallback fields are used only when the specification has none.
            if (spec.orderBySpecificator != null && spec.orderBySpecificator.OrderConditionCount > 0)
            {
                spec.orderBySpecificator.PrepareCriteria(crit);
            }
            else
            {
                if (orderByFields != null)
                {
                    foreach (OrderByField orderByField in orderByFields)
                    {
                        // Each field adds one ORDER BY term in array order, so the first element
                        // is the primary sort key.
                        crit.AddOrder(orderByField.OrderType == OrderType.Desc ? Order.Desc(orderByField.FieldName) : Order.Asc(orderByField.FieldName));
                    }
                }
            }
            // Joins can return the same root entity more than once. This transformer removes the
            // repeats in memory after the rows are fetched, so a page can hold fewer entities than
            // maxSize.
            crit.SetResultTransformer(new DistinctRootEntityResultTransformer());
            return crit;
        }

        /// <summary>
        /// Counts the id property over the same criteria GetList pages. Null criteria give 0
        /// without touching the session.
        /// </summary>
        protected int GetCountByCriteria(DetachedCriteria criteria, Type type, string idProperty)
        {
            if (criteria == null)
            {
                return 0;
            }

            // The executable criteria wrap the same criteria object as the detached ones, so the
            // projection set below also changes criteria.
            ICriteria crit = criteria.GetExecutableCriteria(Session);

            // Projections.Count on the id property yields a single SQL COUNT of that column, which
            // UniqueResult reads back as an int.
            ProjectionList rowCount = Projections.ProjectionList().Add(Projections.Count(idProperty));

            ICriteria hbResult = crit.SetProjection(rowCount);

            int result = hbResult.UniqueResult<int>();

            // Clears the count projection from the shared criteria. Without this, GetList's later
            // GetExecutableCriteria call would still return a count instead of entities.
            criteria.SetProjection(null);

            return result;
        }

        /// <summary>
        /// A null specification becomes a default one, and a missing filter becomes the contragent
        /// filter built from ContragentFO.F. The specification object is changed in place, so a
        /// caller's specification keeps the filter after the call.
        /// </summary>
        protected IList GetContragents(QuerySpecificator spec, ref int count, bool calculateCount)
        {
            if (spec == null)
                spec = new QuerySpecificator();

            if (spec.Filter == null)
                spec.Filter = new GALRIRIX.Filters.Interface.CustomDBFilter(ContragentFO.F);
            // Pages and counts EconomicMember rows by their EconomicMemberId property, with no
            // fallback order fields.
            IList result = GetList(spec, ref count, calculateCount, typeof (EconomicMember), "EconomicMember",
                "EconomicMemberId", null).List();
            return result;
        }

        /// <summary>
        /// Skips the count, so the local count is thrown away.
        /// </summary>
        public IList GetContragents(QuerySpecificator spec)
        {
            int count = 0;
            return GetContragents(spec, ref count, false);
        }

        /// <summary>
        /// Asks GetList to fill count with the total number of matches before paging.
        /// </summary>
        public IList GetContragents(QuerySpecificator spec, ref int count)
        {
            return GetContragents(spec, ref count, true);
        }

        public IList Contragents
        {
            // Uses a default specification. GetList applies no paging unless that default sets
            // maxSize to zero or more.
            get { return GetContragents(null); }
        }
        #region User

        protected static void AssertSessionOk(ISession s)
        {
        }

        /// <summary>
        /// Creates a natural-person row with em_type 1 and the current time, and saves it at once.
        /// The caller fills in the remaining fields on the returned object.
        /// </summary>
        internal INaturalPerson InternalAddNaturalPerson(ITransaction t)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            NaturalPerson np = new NaturalPerson();
            np.em_type = 1;
            np.DateLastEdit = TimeProvider.Now;
            s.Save(np);
            return np;
        }

        internal ILegalPerson InternalAddLegalPerson(ITransaction t)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            LegalPerson lp = new LegalPerson();
            // The legal-person counterpart stores em_type 2, while InternalAddNaturalPerson stores
            // 1.
            lp.em_type = 2;
            lp.DateLastEdit = TimeProvider.Now;
            s.Save(lp);
            return lp;
        }

        /// <summary>
        /// Public entry point that shares its implementation with the explicit
        /// GALRIRIX.Economic.Subjects.IHome method further down.
        /// </summary>
        public INaturalPerson AddNaturalPerson(ITransaction t)
        {
            return this.InternalAddNaturalPerson(t);
        }

        public ILegalPerson AddLegalPerson(ITransaction t)
        {
            return this.InternalAddLegalPerson(t);
        }

        /// <summary>
        /// Saves a new User stamped with the current time. Its other fields stay unset until the
        /// caller edits the returned object.
        /// </summary>
        public IUser AddUser(ITransaction t)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            User u = new User();
            u.DateLastEdit = TimeProvider.Now;
            s.Save(u);
            return u;
        }

        #endregion
        #region Group
        /// <summary>
        /// Saves a new Group stamped with the current time.
        /// </summary>
        public IGroup AddGroup(ITransaction t)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            Group g = new Group();
            g.DateLastEdit = TimeProvider.Now;
            s.Save(g);
            return g;
        }

        public IGroup AddGroup(ITransaction t, IGroup parentGroup)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            Group g = new Group();
            g.DateLastEdit = TimeProvider.Now;
            s.Save(g);
            return g;
        }
        #endregion
        #region Duplicates
        /// <summary>
        /// Looks up a group by id_Group, and also by id_ParentGroup when that value is not null. A
        /// null parent id therefore matches groups under any parent. The result is the first row,
        /// or null when nothing matches.
        /// </summary>
        public IGroup FindDuplicateGroup(string id_group, string id_parentgroup)
        {
            log.Error("FindDuplicateGroup id_group_" + id_group + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof (Group));
            crit.Add(Expression.Eq("id_Group", id_group));
            if (id_parentgroup != null)
                crit.Add(Expression.Eq("id_ParentGroup", id_parentgroup));


            // Only the first matching row is fetched. When several groups share the id, which one
            // comes back depends on the database's row order.
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateGroup id_group_" + id_group + " }");
            if (l.Count != 0)
                return (IGroup) l[0];
            return null;
        }

        /// <summary>
        /// Finds a user by its id_User string and returns the first match or null.
        /// </summary>
        public IUser FindDuplicateUser(string id_user)
        {
            log.Error("FindDuplicateUser  id_user_" + id_user + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof (User));
            crit.Add(Expression.Eq("id_User", id_user));
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateUser id_user_" + id_user + " }");
            if (l.Count != 0)
                return (IUser) l[0];
            return null;
        }

        /// <summary>
        /// Matches letters by message id and workflow-owner flag, and also by type unless
        /// letterType is 0. The OR clause below keeps only incoming letters addressed to the user
        /// and outgoing letters sent by the user.
        /// </summary>
        public ILetter FindDuplicateLetter(string id_message, bool isWorkflowOwner, Int16 letterType, IUser em)
        {
            log.Error("FindDuplicateLetter id_message_" + id_message + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof (Letter));
            crit.Add(Expression.Eq("id_Message", id_message));
            crit.Add(Expression.Eq("IsWorkflowOwner", isWorkflowOwner));
            if(letterType != 0)
                crit.Add(Expression.Eq("letterType", letterType));

            // Reloads the user through the session so its UserId can be read through IUserProxy. A
            // user whose id is Guid.Empty is returned as passed in.
            IUser iu = GetUserInSession(em);

            // Each branch ties the user's role to the letter type. For example, when letterType is
            // Letter.letterType_Incoming, only the first branch can hold, so the user must be the
            // recipient.
            crit.Add(Expression.Or(
                           Expression.And(
                               Expression.Eq("To.UserId", ((IUserProxy)iu).UserId),
                               Expression.Eq("letterType", Letter.letterType_Incoming)),
                           Expression.And(
                               Expression.Eq("From.UserId", ((IUserProxy)iu).UserId),
                               Expression.Eq("letterType", Letter.letterType_Outcoming))
                           ));

            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateLetter id_message_" + id_message + " }");
            if (l.Count != 0)
                return (ILetter) l[0];
            return null;
        }

        /// <summary>
        /// Works like the previous overload, but empty or null ids add no condition. With both ids
        /// empty and letterType 0, any letter of the user matches.
        /// </summary>
        public ILetter FindDuplicateLetter(string id_message, string id_messageExtra, Int16 letterType, IUser em)
        {
            log.Error("FindDuplicateLetter id_message_" + id_message + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(Letter));
            if (!string.IsNullOrEmpty(id_message))
                crit.Add(Expression.Eq("id_Message", id_message));
            if (!string.IsNullOrEmpty(id_messageExtra))
                crit.Add(Expression.Eq("id_MessageExtra", id_messageExtra));
            if (letterType != 0)
                crit.Add(Expression.Eq("letterType", letterType));

            IUser iu = GetUserInSession(em);

            crit.Add(Expression.Or(
                           Expression.And(
                               Expression.Eq("To.UserId", ((IUserProxy)iu).UserId),
                               Expression.Eq("letterType", Letter.letterType_Incoming)),
                           Expression.And(
                               Expression.Eq("From.UserId", ((IUserProxy)iu).UserId),
                               Expression.Eq("letterType", Letter.letterType_Outcoming))
                           ));

            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateLetter id_message_" + id_message + " }");
            if (l.Count != 0)
                return (ILetter)l[0];
            return null;
        }

        /// <summary>
        /// Finds one of the user's outgoing letters by the sender's message id. Unlike the
        /// overloads above, it does not reload em through GetUserInSession.
        /// </summary>
        public ILetter FindDuplicateLetter(string id_sendermessage, IUser em)
        {
            log.Error("FindDuplicateLetter id_sendermessage_" + id_sendermessage + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(Letter));
            crit.Add(Expression.Eq("id_SenderMessage", id_sendermessage));
            crit.Add(Expression.Eq("letterType", Letter.letterType_Outcoming));
            crit.Add(Expression.Eq("From.UserId", ((IUserProxy)em).UserId));
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateLetter id_sendermessage_" + id_sendermessage + " }");
            if (l.Count != 0)
                return (ILetter)l[0];
            return null;
        }

        /// <summary>
        /// Matches on id_ServiceDoc. When a user is given, it also matches the ToUser column
        /// against that user's Guid in a raw SQL fragment; a null user drops the user condition.
        /// </summary>
        public IDocument FindDuplicateDocument(string id_ServiceDoc, IUser em)
        {
            log.Error("FindDuplicateDocument id_ServiceDoc_" + id_ServiceDoc + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof (Document));
            crit.Add(Expression.Eq("id_ServiceDoc", id_ServiceDoc));
            if (em != null)
            {
                Guid id_User = (em as IUserProxy).UserId;
                // The Guid is written in its default hyphenated form without braces, and the
                // ToUser column is compared against that string.
                crit.Add(Expression.Sql(string.Format("ToUser='{0}'", id_User)));
            }
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateDocument id_ServiceDoc_" + id_ServiceDoc + " }");
            if (l.Count != 0)
                return (IDocument) l[0];
            return null;
        }

        /// <summary>
        /// With no subject, the search is by id_Client only. If the id is also empty, there is no
        /// condition at all and the first contact found is returned. With a subject, the id is
        /// stored in _id_Client for this one search and the subject is matched.
        /// </summary>
        public ISubject FindDuplicate(ISubject em, string id_Client)
        {
            if (em == null)
            {
                log.Error("FindDuplicate EconomicMember id_Client_" + id_Client + " {");
                this.get_sessionFactory.OpenSession();

                ICriteria crit = this.get_session.CreateCriteria(typeof (EconomicMember));
                if (id_Client != string.Empty)
                    crit.Add(Expression.Eq("id_Client", id_Client));
                crit.SetMaxResults(1);
                IList l = crit.List();
                log.Error("FindDuplicate EconomicMember id_Client_" + id_Client + " }");
                if (l.Count != 0)
                    return (IEconomicMember) l[0];
                return null;
            }
            // FindDuplicate(ISubject) reads the client id from this field instead of taking a
            // parameter, so it is set just before the call.
            _id_Client = id_Client;
            try
            {
                return FindDuplicate(em);
            }
            finally
            {
                // Reset even when the inner search throws, so a later FindDuplicate(ISubject) call
                // does not pick up this client id.
                _id_Client = string.Empty;
            }
        }

        /// <summary>
        /// Matches id_Group and id_ParentGroup exactly, including a null parent id, and adds the
        /// UserId column when a user is given.
        /// </summary>
        public IClientGroup FindDuplicateClientGroup(string id_group, string id_parentgroup, IUser user)
        {
            log.Error("FindDuplicateClientGroup id_group_" + id_group + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(ClientGroup));
            crit.Add(Expression.Eq("id_Group", id_group));
            crit.Add(Expression.Eq("id_ParentGroup", id_parentgroup));
            if (user != null)
            {
                Guid id_User = (user as IUserProxy).UserId;
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", id_User)));
            }
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateClientGroup id_group_" + id_group + " }");
            if (l.Count != 0)
                return (IClientGroup)l[0];
            return null;
        }

        /// <summary>
        /// Finds a client group by its id_System value, limited to the user's groups when a user is
        /// given. CheckAndCreateAutoClientGroups uses this search.
        /// </summary>
        public IClientGroup FindDuplicateClientGroup(string idSystem, IUser user)
        {
            log.Error("FindDuplicateClientGroup idSystem_" + idSystem + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(ClientGroup));
            crit.Add(Expression.Eq("id_System", idSystem));
            if (user != null)
            {
                Guid id_User = (user as IUserProxy).UserId;
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", id_User)));
            }
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateClientGroup idSystem_" + idSystem + " }");
            if (l.Count != 0)
                return (IClientGroup)l[0];
            return null;
        }

        /// <summary>
        /// Matches on the group name, and also on the parent's ClientGroupId and the user's id when
        /// those are not null. Leaving either out widens the search.
        /// </summary>
        public IClientGroup FindDuplicateClientGroup(string name, IClientGroup parentGroup, IUser user)
        {
            log.Error("FindDuplicateClientGroup name_" + name + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(ClientGroup));
            crit.Add(Expression.Eq("GroupName", name));
            if (parentGroup != null)
            {
                Guid parentGroupId = (parentGroup as IClientGroupProxy).ClientGroupId;
                crit.Add(Expression.Sql(string.Format("ParentGroup='{0}'", parentGroupId)));
            }
            if (user != null)
            {
                Guid id_User = (user as IUserProxy).UserId;
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", id_User)));
            }
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateClientGroup name_" + name + " }");
            if (l.Count != 0)
                return (IClientGroup)l[0];
            return null;
        }

        /// <summary>
        /// Unlike the client-group version, this skips the parent condition when id_parentgroup is
        /// null or empty.
        /// </summary>
        public ILetterGroup FindDuplicateLetterGroup(string id_group, string id_parentgroup, IUser user)
        {
            log.Error("FindDuplicateLetterGroup id_group_" + id_group + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(LetterGroup));
            crit.Add(Expression.Eq("id_Group", id_group));
            if (!string.IsNullOrEmpty(id_parentgroup))
                crit.Add(Expression.Eq("id_ParentGroup", id_parentgroup));
            if (user != null)
            {
                Guid id_User = (user as IUserProxy).UserId;
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", id_User)));
            }
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateLetterGroup id_group_" + id_group + " }");
            if (l.Count != 0)
                return (ILetterGroup)l[0];
            return null;
        }

        /// <summary>
        /// Always limits the search to the given user id; a Guid.Empty id is compared like any
        /// other value. CheckAndCreateAutoLetterGroups and CheckAndDeleteAutoLetterGroups both use
        /// this search.
        /// </summary>
        public ILetterGroup FindDuplicateLetterGroup(string idSystem, Guid userId)
        {
            log.Error("FindDuplicateLetterGroup idSystem_" + idSystem + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof (LetterGroup));
            crit.Add(Expression.Eq("id_System", idSystem));
            crit.Add(Expression.Sql(string.Format("UserId='{0}'", userId)));

            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateLetterGroup idSystem_" + idSystem + " }");
            if (l.Count != 0)
                return (ILetterGroup) l[0];
            return null;
        }

        /// <summary>
        /// The name, parent and user conditions work as in the ClientGroup version above, but apply
        /// to letter groups.
        /// </summary>
        public ILetterGroup FindDuplicateLetterGroup(string name, ILetterGroup parentGroup, IUser user)
        {
            log.Error("FindDuplicateLetterGroup name_" + name + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(LetterGroup));
            crit.Add(Expression.Eq("GroupName", name));
            if (parentGroup != null)
            {
                Guid parentGroupId = (parentGroup as ILetterGroupProxy).LetterGroupId;
                crit.Add(Expression.Sql(string.Format("ParentGroup='{0}'", parentGroupId)));
            }
            if (user != null)
            {
                Guid id_User = (user as IUserProxy).UserId;
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", id_User)));
            }
            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateLetterGroup name_" + name + " }");
            if (l.Count != 0)
                return (ILetterGroup)l[0];
            return null;
        }

        /// <summary>
        /// A certificate matches only when both the Base64 text of its raw encoded bytes and its
        /// thumbprint equal the stored Body and Thumbprint.
        /// </summary>
        public ICertificate FindDuplicateCertificate(X509Certificate2 cert)
        {
            log.Error("FindDuplicateCertificate {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof (Certificate));
            string b64String = System.Convert.ToBase64String(cert.RawData);
            crit.Add(Expression.Eq("Body", b64String));
            crit.Add(Expression.Eq("Thumbprint", cert.Thumbprint));

            // No row limit is set here, so every match is loaded and the first one is returned.
            IList l = crit.List();
            log.Error("FindDuplicateCertificate }");
            if (l.Count != 0)
                return (ICertificate) l[0];
            return null;
        }

        public IServiceBox FindDuplicateServiceBox(string id_servicebox)
        {
            log.Error("FindDuplicateServiceBox id_servicebox_" + id_servicebox + " {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = this.get_session.CreateCriteria(typeof(ServiceBox));
            crit.Add(Expression.Eq("id_ServiceBox", id_servicebox));

            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicateServiceBox id_servicebox_" + id_servicebox + " }");
            if (l.Count != 0)
                return (IServiceBox)l[0];
            return null;
        }

        /// <summary>
        /// Looks for a contract that links this client's EconomicMemberId to this service box's
        /// ServiceBoxId. If either argument is null, it returns null without querying.
        /// </summary>
        public IServiceContract FindDuplicateServiceContract(IEconomicMember client, IServiceBox service)
        {
            if (client != null && service != null)
            {
                log.Error("FindDuplicateServiceContract id_client_" + client.id_Client +
                          "id_service_" + service.id_ServiceBox + " {");
                this.get_sessionFactory.OpenSession();

                ICriteria crit = this.get_session.CreateCriteria(typeof(ServiceContract));
                Guid id_client = (client as IEconomicMemberProxy).EconomicMemberId;
                crit.Add(Expression.Sql(string.Format("ClientId='{0}'", id_client)));
                Guid idService = (service as IServiceBoxProxy).ServiceBoxId;
                crit.Add(Expression.Sql(string.Format("ServiceBoxId='{0}'", idService)));

                crit.SetMaxResults(1);
                IList l = crit.List();
                log.Error("FindDuplicateServiceContract }");
                if (l.Count != 0)
                    return (IServiceContract)l[0];
                return null;
            }
            return null;
        }
        #endregion
        #region AddObjects
        /// <summary>
        /// Saves a new document stamped with the current time.
        /// </summary>
        public IDocument AddDocument(ITransaction t)
        {
            Document doc = new Document();
            DateTime now = this.TimeProvider.Now;
            doc.DateLastEdit = now;
            get_session.Save(doc);
            return doc;
        }

        /// <summary>
        /// Creates an outgoing letter with its type set and To filled from CurrentSender.Sender,
        /// then saves it with the current time.
        /// </summary>
        public IOutcoming AddOutcoming(ITransaction t)
        {
            Outcoming out_letter = new Outcoming();
            out_letter.letterType= Letter.letterType_Outcoming;
            out_letter.To = CurrentSender.Sender;
            DateTime now = this.TimeProvider.Now;
            out_letter.DateLastEdit = now;
            get_session.Save(out_letter);
            return out_letter;
        }

        /// <summary>
        /// Creates an incoming letter with To filled from CurrentSender.Sender and saves it with
        /// the current time.
        /// </summary>
        public IIncoming AddIncoming(ITransaction t)
        {
            Incoming inc = new Incoming();
            inc.letterType= Letter.letterType_Incoming;
            inc.To = CurrentSender.Sender;
            DateTime now = this.TimeProvider.Now;
            inc.DateLastEdit = now;
            get_session.Save(inc);
            return inc;
        }

        /// <summary>
        /// Saves a new client group stamped with the current time.
        /// </summary>
        public IClientGroup AddClientGroup(ITransaction t)
        {
            ClientGroup ct = new ClientGroup();
            DateTime now = this.TimeProvider.Now;
            ct.DateLastEdit = now;
            get_session.Save(ct);
            return ct;
        }

        public ILetterGroup AddLetterGroup(ITransaction t)
        {
            LetterGroup ct = new LetterGroup();
            DateTime now = this.TimeProvider.Now;
            ct.DateLastEdit = now;
            // A new letter group gets the index for an empty system id.
            // CheckAndCreateAutoLetterGroups recalculates it from id_System afterwards.
            ct.GroupIndex = NORROTO.Kernel.MessageGroup.GetGroupIndex("");
            get_session.Save(ct);
            return ct;
        }

        /// <summary>
        /// The certificate, country, address, service box and contract Add methods below save bare
        /// entities without a DateLastEdit stamp.
        /// </summary>
        public ICertificate AddCertificate(ITransaction t)
        {
            Certificate cert = new Certificate();
            get_session.Save(cert);
            return cert;
        }

        public ICountry AddCountry(ITransaction t)
        {
            Country country = new Country();
            get_session.Save(country);
            return country;
        }

        public IRussianAddress AddAddress(ITransaction t)
        {
            RussianAddress addr = new RussianAddress();
            get_session.Save(addr);
            return addr;
        }

        public IServiceBox AddServiceBox(ITransaction t)
        {
            ServiceBox box = new ServiceBox();
            get_session.Save(box);
            return box;
        }

        public IServiceContract AddServiceContract(ITransaction t)
        {
            ServiceContract contract = new ServiceContract();
            get_session.Save(contract);
            return contract;
        }
        #endregion
        #region Session
        /// <summary>
        /// Loads an entity by type and id with ISession.Get, which returns null when no row has
        /// that id. Entry and exit are logged in a finally block, so the closing marker appears
        /// even when Get throws.
        /// </summary>
        private object GetInSession(Type clazz, object id)
        {
            try
            {
                log.Error("GetInSession {");
                log.ErrorFormat("GetInSession for {0} id_{1}", clazz, id);
                return get_session.Get(clazz, id);
            }
            finally
            {
                log.Error("GetInSession }");
            }
        }

        /// <summary>
        /// Null and mock persons come back unchanged because the session does not load them. Any
        /// other contact is reloaded by its EconomicMemberId, and the result is null if the row is
        /// gone.
        /// </summary>
        public IEconomicMember GetContactInSession(IEconomicMember em)
        {
            if (em == null) return null;
            if (em is NORROTO.Mock.NaturalPerson || em is NORROTO.Mock.LegalPerson)
                return em;
            return GetInSession(typeof(NORROTO.NHiber.EconomicMember),
                                (em as IEconomicMemberProxy).EconomicMemberId)
                       as IEconomicMember;
        }

        /// <summary>
        /// Reloads a contact by Guid, giving null when no row has that id or the loaded entity is
        /// not an IEconomicMember.
        /// </summary>
        public IEconomicMember GetContactInSession(Guid emID)
        {
            object en =
                GetInSession(typeof (NORROTO.NHiber.EconomicMember), emID);
            return en as IEconomicMember;
        }

        /// <summary>
        /// A user whose UserId is Guid.Empty is returned unchanged, since there is no row to load.
        /// Otherwise the session's copy is returned, or null if none exists.
        /// </summary>
        public IUser GetUserInSession(IUser us)
        {
            if (us == null) return null;
            if (((IUserProxy) us).UserId==Guid.Empty) return us;
            return GetInSession(typeof(NORROTO.NHiber.User),
                                ((IUserProxy)us).UserId)
                       as IUser;
        }
        public IUser GetUserInSession(Guid usID)
        {
            object en =
                GetInSession(typeof(NORROTO.NHiber.User), usID);
            return en as IUser;
        }

        /// <summary>
        /// Uses the same rule as GetUserInSession: null gives null, an empty GroupId returns the
        /// group unchanged, and otherwise the group is reloaded.
        /// </summary>
        public IGroup GetGroupInSession(IGroup gr)
        {
            if (gr == null) return null;
            if (((IGroupProxy)gr).GroupId == Guid.Empty) return gr;
            return GetInSession(typeof(NORROTO.NHiber.Group),
                                ((IGroupProxy)gr).GroupId)
                       as IGroup;
        }

        /// <summary>
        /// Loads a letter by id, giving null when no row has that id or the loaded entity is not an
        /// ILetter.
        /// </summary>
        public ILetter GetLetterInSession(Guid ltID)
        {
            object lt =
                GetInSession(typeof(NORROTO.NHiber.Letter), ltID);
            return lt as ILetter;
        }

        /// <summary>
        /// An empty LetterId returns the letter unchanged; otherwise the letter is reloaded through
        /// the session.
        /// </summary>
        public ILetter GetLetterInSession(ILetter lt)
        {
            if (lt == null) return null;
            if (((ILetterProxy)lt).LetterId == Guid.Empty) return lt;
            return GetInSession(typeof(NORROTO.NHiber.Letter),
                                ((ILetterProxy)lt).LetterId)
                       as ILetter;
        }

        /// <summary>
        /// An empty DocumentId returns the document unchanged; otherwise the document is reloaded
        /// through the session.
        /// </summary>
        public IDocument GetDocumentInSession(IDocument doc)
        {
            if (doc == null) return null;
            if (((IDocumentProxy)doc).DocumentId == Guid.Empty) return doc;
            return GetInSession(typeof(NORROTO.NHiber.Document),
                                ((IDocumentProxy)doc).DocumentId)
                       as IDocument;
        }

        /// <summary>
        /// Client groups are reloaded by ClientGroupId. Every other folder is cast to
        /// ILetterGroupProxy and reloaded as a LetterGroup. There is no Guid.Empty shortcut, unlike
        /// the other InSession methods.
        /// </summary>
        public IGroupBase GetFolderInSession(IGroupBase f)
        {
            if (f == null) return null;
            if (f is IClientGroup)
                return GetInSession(typeof(NORROTO.NHiber.ClientGroup),
                                    ((IClientGroupProxy)f).ClientGroupId)
                           as IClientGroup;
            return GetInSession(typeof(NORROTO.NHiber.LetterGroup),
                                ((ILetterGroupProxy)f).LetterGroupId)
                       as ILetterGroup;
        }

        /// <summary>
        /// An empty ServiceBoxId returns the object unchanged; otherwise the service box is
        /// reloaded.
        /// </summary>
        public IServiceBox GetServiceBoxInSession(IServiceBox s)
        {
            if (s == null) return null;
            if (((IServiceBoxProxy)s).ServiceBoxId == Guid.Empty) return s;
            return GetInSession(typeof(NORROTO.NHiber.ServiceBox),
                                ((IServiceBoxProxy)s).ServiceBoxId)
                       as IServiceBox;
        }

        /// <summary>
        /// An empty ServiceContractId returns the object unchanged; otherwise the contract is
        /// reloaded.
        /// </summary>
        public IServiceContract GetServiceContractInSession(IServiceContract s)
        {
            if (s == null) return null;
            if (((IServiceContractProxy)s).ServiceContractId == Guid.Empty) return s;
            return GetInSession(typeof(NORROTO.NHiber.ServiceContract),
                                ((IServiceContractProxy)s).ServiceContractId)
                       as IServiceContract;
        }

        #endregion
        #region IAddContragentHome Members

        public System.Collections.IList Subjects
        {
            get
            {
                QuerySpecificator query = new QuerySpecificator();
                // A maxSize of -1 turns GetList's paging off, so the list holds every contragent
                // that passes the default filter.
                query.maxSize = -1;
                return GetContragents(query);
            }
        }

        public ISubject Sender
        {
            get { return this._sender; }
            set { this._sender = value; }
        }

        public bool UseInitialForDuplicates
        {
            get
            {
                return this._UseInitialForDuplicates;
            }
            set
            {
                this._UseInitialForDuplicates = value;
            }
        }

        /// <summary>
        /// Builds a criteria query on the concrete class that matches the subject's Type. When
        /// _id_Client is set, it adds an id_Client condition, creating an EconomicMember query if
        /// no subject was given. It returns the first match or null.
        /// </summary>
        public ISubject FindDuplicate(ISubject em)
        {
            log.Error("FindDuplicate EconomicMember {");
            this.get_sessionFactory.OpenSession();

            ICriteria crit = null;
            if (em != null)
            {
                // Any Type assignable to INaturalPerson is searched among NaturalPerson rows.
                // Every other subject is cast to ILegalPerson.
                if (typeof(GALRIRIX.Economic.Subjects.INaturalPerson).IsAssignableFrom(em.Type))
                {
                    GALRIRIX.Economic.Subjects.INaturalPerson np = (GALRIRIX.Economic.Subjects.INaturalPerson)em;
                    crit = this.get_session.CreateCriteria(typeof(NORROTO.NHiber.NaturalPerson));
                    // With initials enabled, "Ivan" matches any first name that starts with "I".
                    if (this._UseInitialForDuplicates && !string.IsNullOrEmpty(np.FirstName))
                    {
                        crit.Add(Expression.Like("FirstName", np.FirstName[0].ToString(), MatchMode.Start));
                    }
                    else
                    {
                        crit.Add(Expression.Eq("FirstName", np.FirstName));
                    }
                    // The middle name follows the same rule as the first name: only its first
                    // character is used when initials are on and the name is not empty.
                    if (this._UseInitialForDuplicates && !string.IsNullOrEmpty(np.MiddleName))
                    {
                        crit.Add(Expression.Like("MiddleName", np.MiddleName[0].ToString(), MatchMode.Start));
                    }
                    else
                    {
                        crit.Add(Expression.Eq("MiddleName", np.MiddleName));
                    }
                    // The last name is always compared exactly, whatever the initials setting.
                    crit.Add(Expression.Eq("LastName", np.LastName));
                }
                else
                {
                    GALRIRIX.Economic.Subjects.ILegalPerson lp = (GALRIRIX.Economic.Subjects.ILegalPerson)em;
                    crit = this.get_session.CreateCriteria(typeof(NORROTO.NHiber.LegalPerson));
                    
                    // Legal persons must match on both Name and ShortName.
                    crit.Add(Expression.Eq("Name", lp.Name));
                    crit.Add(Expression.Eq("ShortName", lp.ShortName));
                }
            }

            // The client id narrows whichever query was built above. If there was no subject, it
            // becomes the only condition.
            if (_id_Client != string.Empty)
            {
                if (crit == null)
                    crit = this.get_session.CreateCriteria(typeof (EconomicMember));
                crit.Add(Expression.Eq("id_Client", _id_Client));
            }

            crit.SetMaxResults(1);
            IList l = crit.List();
            log.Error("FindDuplicate EconomicMember }");
            if (l.Count != 0)
                return (IEconomicMember)l[0];
            return null;
        }

        #endregion
        #region IHome Members

        /// <summary>
        /// Explicit implementation of GALRIRIX.Economic.Subjects.IHome. It creates the same person
        /// as the public AddLegalPerson.
        /// </summary>
        GALRIRIX.Economic.Subjects.ILegalPerson GALRIRIX.Economic.Subjects.IHome.AddLegalPerson(ITransaction t)
        {
            return this.InternalAddLegalPerson(t);
        }

        /// <summary>
        /// Explicit implementation that creates the same person as the public AddNaturalPerson.
        /// </summary>
        GALRIRIX.Economic.Subjects.INaturalPerson GALRIRIX.Economic.Subjects.IHome.AddNaturalPerson(ITransaction t)
        {
            return this.InternalAddNaturalPerson(t);
        }

        #endregion
        #region Settings

        public IList Settings
        {
            get
            {
                // Loads every Settings row with no ORDER BY, so the list follows the database's
                // row order.
                IList settings = this.get_session.CreateCriteria(typeof(Settings)).List();
                return settings;
            }
        }

        public ISettings LastSettings
        {
            get
            {
                IList lst = this.Settings;
                // Takes the last row of that unordered list as the current settings.
                return (ISettings) lst[lst.Count - 1];
            }
        }

        public ISettings AddSettings(ITransaction t)
        {
            Settings o = new Settings();
            get_session.Save(o);
            return o;
        }
        #endregion
        #region ISortOrdered Members

        public ISortOrder GetSettingsSortOrder()
        {
            ISettings Settings = LastSettings;
            // A null or empty SortOrder string gives a default SettingsSortOrder. Any other value
            // is parsed as XML.
            SettingsSortOrder setorder = Settings.SortOrder == string.Empty || Settings.SortOrder == null ? new SettingsSortOrder() : SettingsSortOrder.ParseXmlString(Settings.SortOrder);
            return setorder;
        }

        #endregion
        #region IHomeBase Members

        /// <summary>
        /// The base version returns null. The CheckAndCreate and CheckAndDelete methods call Commit
        /// and Rollback on this result, so they need an override that returns a real transaction.
        /// </summary>
        public virtual ITransaction StartTransaction()
        {
            return null;
        }

        public GALRIRIX.Common.ITimeProvider TimeProvider
        {
            get
            {
                return this._TimeProvider;
            }
            set
            {
                this._TimeProvider = value;
            }
        }

        /// <summary>
        /// The base version does nothing; any flushing is left to an override.
        /// </summary>
        public virtual void Flush()
        {
        }

        public void Delete(IDeleteable d, ITransaction t)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            // Deletion goes through the current session and is subject to that session's flushing
            // and the caller's transaction.
            s.Delete(d);
        }

        public void Edit(IEditable e, ITransaction t)
        {
            ISession s = this.get_session;
            AssertSessionOk(s);
            // Update attaches the object to the session, so its changes are written when the
            // session flushes.
            s.Update(e);
        }

        #endregion

        public void SaveInSession(object obj)
        {
            get_session.Save(obj);
        }

        public void DeleteInSession(object obj)
        {
            get_session.Delete(obj);
        }

        /// <summary>
        /// Lists documents whose Letter reference is null. When a user is given, it keeps only
        /// those whose ToUser column holds that user's Guid.
        /// </summary>
        public IList GetDocumentsWithoutLetter(IUser em)
        {
            ICriteria crit = this.get_session.CreateCriteria(typeof(Document));
            crit.Add(Expression.IsNull("Letter"));
            if (em != null)
            {
                Guid id_User = (em as IUserProxy).UserId;
                crit.Add(Expression.Sql(string.Format("ToUser='{0}'", id_User)));
            }
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the link rows between clients and client groups. A null client or null group
        /// drops that condition, so passing both as null returns every link.
        /// </summary>
        public IList GetClientGroupClient(IEconomicMember em, IClientGroup group)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(ClientGroup_Client));
            if (em != null)
                crit.Add(Expression.Sql(string.Format("ClientId='{0}'", (em as IEconomicMemberProxy).EconomicMemberId)));
            if (group != null)
                crit.Add(Expression.Sql(string.Format("ClientGroupId='{0}'", (group as IClientGroupProxy).ClientGroupId)));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the links between letters and letter groups, filtered in the same way as the
        /// client-group links.
        /// </summary>
        public IList GetLetterGroupLetter(ILetter letter, ILetterGroup group)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(LetterGroup_Letter));
            if (letter != null)
                crit.Add(Expression.Sql(string.Format("LetterId='{0}'", (letter as ILetterProxy).LetterId)));
            if (group != null)
                crit.Add(Expression.Sql(string.Format("LetterGroupId='{0}'", (group as ILetterGroupProxy).LetterGroupId)));
            IList l = crit.List();
            return l;
        }

        public IList GetClientGroupsByIdUser(Guid userId)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(ClientGroup));
            crit.Add(Expression.Sql(string.Format("UserId='{0}'", userId)));
            IList l = crit.List();
            return l;
        }
        /// <summary>
        /// Returns the user's letter groups sorted by GroupIndex in ascending order.
        /// </summary>
        public IList GetLetterGroupsByIdUser(Guid userId)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(LetterGroup));
            crit.Add(Expression.Sql(string.Format("UserId='{0}'", userId)));
            crit.AddOrder(Order.Asc("GroupIndex"));
            IList l = crit.List();
            return l;
        }
        /// <summary>
        /// Returns the user's letter groups whose TypeGroup is in the list, together with those
        /// whose isLocalGroup flag equals isLocal, sorted by GroupIndex.
        /// </summary>
        public IList GetLetterGroupsByIdUser(Guid userId, string[] types, bool isLocal)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(LetterGroup));
            crit.Add(Expression.Sql(string.Format("UserId='{0}'", userId)));
            // An empty types array becomes a single empty string, because SQL does not accept an
            // empty IN list.
            string[] values = types.Length == 0 ? new string[] { string.Empty } : types;
            string[] marks = new string[values.Length];
            object[] args = new object[values.Length];
            IType[] argTypes = new IType[values.Length];
            // Each value gets its own "?" placeholder and string parameter. For example, types
            // {"A", "B"} produce "TypeGroup in (?,?)" with "A" and "B" bound. A null entry is
            // bound as an empty string.
            for (int i = 0; i < values.Length; i++)
            {
                marks[i] = "?";
                args[i] = values[i] ?? string.Empty;
                argTypes[i] = NHibernateUtil.String;
            }
            // Because of the OR, a group passes when either its type is in the list or its local
            // flag matches. The user condition applies in both cases.
            crit.Add(Expression.Or(
                Expression.Sql(string.Format("TypeGroup in ({0})", string.Join(",", marks)), args, argTypes),
                Expression.Eq("isLocalGroup", isLocal)));
            crit.AddOrder(Order.Asc("GroupIndex"));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the child client groups of a parent. A null parent adds no condition and returns
        /// every client group.
        /// </summary>
        public IList GetClientGroupsByParentGroup(IGroupBase group)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(ClientGroup));
            if (group != null)
            {
                Guid parentGroupId = (group as IClientGroupProxy).ClientGroupId;
                crit.Add(Expression.Sql(string.Format("ParentGroup='{0}'", parentGroupId)));
            }

            IList l = crit.List();
            return l;
        }
        /// <summary>
        /// Returns the child letter groups of a parent, sorted by GroupIndex. A null parent adds no
        /// condition, so every letter group is returned.
        /// </summary>
        public IList GetLetterGroupsByParentGroup(IGroupBase group)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(LetterGroup));
            
            if (group != null)
            {
                Guid parentGroupId = (group as ILetterGroupProxy).LetterGroupId;
                // A parent without an id_Group is matched only by its Guid. A parent with one also
                // matches children whose id_ParentGroup text equals that id.
                if ((group.id_Group == null) || (group.id_Group == ""))
                    crit.Add(Expression.Sql(string.Format("ParentGroup='{0}'", parentGroupId)));
                else
                    crit.Add(Expression.Or(
                        Expression.Sql("id_ParentGroup=?", group.id_Group, NHibernateUtil.String),
                        Expression.Sql(string.Format("ParentGroup='{0}'", "{" + parentGroupId + "}"))));
            }
            crit.AddOrder(Order.Asc("GroupIndex"));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the user's outgoing letters that have no DateOutcoming yet. The user is matched
        /// through the FromEconomicMember column.
        /// </summary>
        public IList GetLetterForPost(IUser user)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(Letter));
            crit.Add(Expression.IsNull("DateOutcoming"));
            crit.Add(Expression.Sql(string.Format("FromEconomicMember='{0}'", (user as IUserProxy).UserId)));
            crit.Add(Expression.Eq("letterType", Letter.letterType_Outcoming));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the user's first outgoing letter with this id_MessageExtra, or null when none
        /// exists.
        /// </summary>
        public ILetter GetLetterByIdMessageExtra(string id_MessageExtra, IUser user)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(Letter));
            crit.Add(Expression.Sql(string.Format("FromEconomicMember='{0}'", (user as IUserProxy).UserId)));
            crit.Add(Expression.Eq("letterType", Letter.letterType_Outcoming));
            crit.Add(Expression.Eq("id_MessageExtra", id_MessageExtra));
            IList l = crit.List();
            if ((l == null) || (l.Count <= 0))
                return null;
            return l[0] as ILetter;
        }

        /// <summary>
        /// Returns every certificate whose UserId column holds this user's Guid.
        /// </summary>
        public IList GetUserCertificates(IUser user)
        {
            ICriteria crit = get_session.CreateCriteria(typeof(Certificate));
            crit.Add(Expression.Sql(string.Format("UserId='{0}'", (user as IUserProxy).UserId)));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Finds the user's letter group for idSystem and either puts it into edit under a new
        /// transaction or creates it. The name, user, local flag, system id, index and parent are
        /// then overwritten on every call. Any failure rolls the transaction back and rethrows.
        /// </summary>
        public IGroupBase CheckAndCreateAutoLetterGroups(IUser user, string groupName, string idSystem, IGroupBase parentGroup)
        {
            ILetterGroup group = FindDuplicateLetterGroup(idSystem, (user as IUserProxy).UserId);
            ITransaction t = StartTransaction();
            try
            {
                if (group != null)
                    ((IEditable)group).StartEdit(t);
                else
                    group = AddLetterGroup(t);
                group.GroupName = groupName;
                group.User = user;
                group.isLocalGroup = true;
                group.id_System = idSystem;
                // The index is recalculated from id_System, replacing the value set by
                // AddLetterGroup or stored earlier.
                group.GroupIndex = LetterGroup.GetGroupIndex(group.id_System);
                // A parent that is not an ILetterGroup becomes null through the "as" cast, which
                // clears the group's parent.
                group.ParentGroup = (parentGroup as ILetterGroup);
                t.Commit();
            }
            catch (Exception e)
            {
                t.Rollback();
                throw e;
            }

            return group;
        }

        /// <summary>
        /// Deletes the user's letter group for idSystem only when it has no child groups, inside
        /// its own transaction. The group is returned whether or not it was deleted.
        /// </summary>
        public IGroupBase CheckAndDeleteAutoLetterGroups(IUser user, string idSystem)
        {
            ILetterGroup group = FindDuplicateLetterGroup(idSystem, (user as IUserProxy).UserId);
            IList children = GetLetterGroupsByParentGroup(group);
            if ((children == null) || (children.Count == 0))
            {
                ITransaction t = StartTransaction();
                try
                {
                    // Deletion is handed to GroupClientOrLetter.DeleteGroups, with this object
                    // passed as the home.
                    NORROTO.NHiber.Util.GroupClientOrLetter.DeleteGroups(group,t,(IHome)this);
                    t.Commit();
                } 
                catch (Exception e) 
                {
                    t.Rollback();
                    throw e;
                }

            }
            return group;
        }

        /// <summary>
        /// Creates the user's client group for idSystem only when none exists yet. An existing
        /// group is returned unchanged, unlike the letter-group version, which overwrites its
        /// fields.
        /// </summary>
        public IGroupBase CheckAndCreateAutoClientGroups(IUser user, string groupName, string idSystem)
        {
            IClientGroup Group = FindDuplicateClientGroup(idSystem, user);

            if (Group == null)
            {
                ITransaction t = StartTransaction();
                try
                {
                    Group = AddClientGroup(t);
                    Group.GroupName = groupName;
                    Group.User = user;

                    Group.isLocalGroup = true;
                    Group.id_System = idSystem;
                    t.Commit();
                }
                catch (Exception e)
                {
                    t.Rollback();
                    throw e;
                }
            }

            return Group;
        }

        /// <summary>
        /// Returns the links between user groups and users. A null group or user drops that
        /// condition.
        /// </summary>
        public IList GetUserGroupUser(IGroup group, IUser user)
        {
            ICriteria crit = this.get_session.CreateCriteria(typeof(UserGroup_User));
            if (group != null)
                crit.Add(Expression.Sql(string.Format("GroupId='{0}'", (group as IGroupProxy).GroupId)));
            if (user != null)
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", (user as IUserProxy).UserId)));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Selects the user's outgoing letters, matched by FromEconomicMember, and incoming
        /// letters, matched by ToEconomicMember. The user's Guid is written in braces. Only letters
        /// with a DateOutcoming whose note was edited after its last sync are kept.
        /// </summary>
        public IList GetLetterWithChangedNote(IUser user)
        {
            string UserId = "{" + (user as IUserProxy).UserId + "}";
            ICriteria crit = this.get_session.CreateCriteria(typeof(Letter));
            crit.Add(Expression.Or(Expression.And(
                                           Expression.Sql("FromEconomicMember='" + UserId + "'"),
                                           Expression.Eq("letterType", Letter.letterType_Outcoming)),
                           Expression.And(
                               Expression.Sql("ToEconomicMember='" + UserId + "'"),
                               Expression.Eq("letterType", Letter.letterType_Incoming))));

            // GtProperty compares two columns of the same row, so a letter passes when
            // DateLastEditNote is later than DateLastSynchNote.
            crit.Add(Expression.GtProperty("DateLastEditNote", "DateLastSynchNote"));
            crit.Add(Expression.IsNotNull("DateOutcoming"));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Selects contacts that have an id_Client and whose note changed after the last sync,
        /// using the same column comparison as GetLetterWithChangedNote.
        /// </summary>
        public IList GetClietWithChangedNote()
        {
            ICriteria crit = this.get_session.CreateCriteria(typeof(EconomicMember));
            crit.Add(Expression.GtProperty("DateLastEditNote", "DateLastSynchNote"));
            crit.Add(Expression.IsNotNull("id_Client"));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the addresses of this id_Client whose addressType equals
        /// Address.address_type_Filial.
        /// </summary>
        public IList GetAddressFilial(string id_Client)
        {
            ICriteria crit = this.get_session.CreateCriteria(typeof(Address));
            crit.Add(Expression.Eq("id_Client", id_Client));
            crit.Add(Expression.Eq("addressType", Address.address_type_Filial));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the recipient rows whose Recipient column holds this contact's Guid.
        /// </summary>
        public IList GetLetterRecipientByContr(Guid emID)
        {
            ICriteria crit = this.get_session.CreateCriteria(typeof(Letter_Recipient));
            crit.Add(Expression.Sql(string.Format("Recipient='{0}'", emID)));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the recipient rows whose GroupRecipient column holds this group's Guid.
        /// </summary>
        public IList GetLetterRecipientByGroup(Guid grID)
        {
            ICriteria crit = this.get_session.CreateCriteria(typeof(Letter_Recipient));
            crit.Add(Expression.Sql(string.Format("GroupRecipient='{0}'", grID)));
            IList l = crit.List();
            return l;
        }

        /// <summary>
        /// Returns the user's certificates whose isForDiadoc flag is true. A null user gives null,
        /// not an empty list.
        /// </summary>
        public IList GetCertificateForDiadoc(IUser user)
        {
            if (user != null)
            {
                Guid id_User = (user as IUserProxy).UserId;
                ICriteria crit = this.get_session.CreateCriteria(typeof(Certificate));
                crit.Add(Expression.Sql(string.Format("UserId='{0}'", id_User)));
                crit.Add(Expression.Eq("isForDiadoc", true));
                return crit.List();
            }
            return null;
        }

    }
}
