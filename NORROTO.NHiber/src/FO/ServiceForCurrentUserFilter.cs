/*
 * Supplies a filter item that limits a criteria query to rows whose id_ServiceBox is the incoming
 * service box of some user group the current user belongs to. ServiceForCurrentUserSpec carries
 * the title and an optional table, and it creates ServiceForCurrentUserFilter items that read
 * their Title, id and mandatory tables from it. The item writes nothing into SQL text or
 * parameters. It acts only in PrepareCriteria, and only while a current sender is set.
 */
using System;
using System.Text;
using NORROTO.NHiber;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;
using System.Collections;
using GALRIRIX.Common.DataMap;
using NHibernate.Criterion;

namespace NORROTO.FO
{
    [Serializable]
    public class ServiceForCurrentUserSpec : FilterItemSpec
    {
        GALRIRIX.Common.DataMap.ITableD table;
        string title = string.Empty;

        /// <summary>
        /// Stores the table so GetMandatoryTables can ask it for its tables.
        /// </summary>
        public ServiceForCurrentUserSpec(FilterItemsSpecs specs, GALRIRIX.Common.DataMap.ITableD table, string title)
            : base(specs)
        {
            this.title = title;
            this.table = table;
        }

        public ServiceForCurrentUserSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        public override IFilterItem CreateField()
        {
            return new ServiceForCurrentUserFilter(this);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return null;
        }

        /// <summary>
        /// Adds nothing when the spec was built without a table.
        /// </summary>
        public override void GetMandatoryTables(Hashtable TableNames)
        {
            if (table != null)
                table.GetTables(TableNames);
        }

        public override string Title
        {
            get
            {
                return title;
            }
        }
    }

    [Serializable]
    public class ServiceForCurrentUserFilter : CustomFilterItem, INhibernateFilter
    {
        ServiceForCurrentUserSpec fieldSpec = null;
        /// <summary>
        /// The setter discards its value, so Title and id follow the spec's title.
        /// </summary>
        public override string Title { get { return Specification.Title; } set { } }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        public override FilterItemSpec Specification
        {
            get { return this.fieldSpec; }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        public ServiceForCurrentUserFilter(ServiceForCurrentUserSpec fieldSpec)
        {
            this.fieldSpec = fieldSpec;
        }

        /// <summary>
        /// These hooks are empty; the restriction comes only from PrepareCriteria.
        /// </summary>
        public override void PrepareDescription(StringBuilder text)
        {
        }

        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {
        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {
        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {
        }

        /// <summary>
        /// Настройвает критерий для фильтра, чтобы можно было бы отобразить только сервисы текущего пользователя
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="parentAlias"></param>
        public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            IUser user = BaseFO.CurrentSender;
            // Without a current sender the criteria are left unchanged.
            if (user != null)
            {
                // The cast throws InvalidCastException if the current sender does not implement
                // IUserProxy.
                Guid uid = ((NORROTO.NHiber.IUserProxy)user).UserId;

                // The subquery gathers id_ServiceBoxIn from UserGroup rows joined to
                // UserGroup_User on GroupId for this user. The user id is written into the SQL
                // text wrapped in braces instead of being bound as a parameter. A user who belongs
                // to no group yields an empty subquery, so no rows match.
                criteria.Add(Expression.Sql(string.Format("id_ServiceBox in (\r\nselect ug.id_ServiceBoxIn \r\nfrom UserGroup ug\r\ninner join UserGroup_User ugu on ugu.GroupId=ug.GroupId\r\nwhere ugu.UserId={0})", "{" + uid + "}")));
            }
        }

        public override object Clone()
        {
            // The clone shares the spec and copies IsFilled.
            ServiceForCurrentUserFilter b = new ServiceForCurrentUserFilter(this.fieldSpec);
            b.IsFilled = this.IsFilled;
            return b;
        }
    }
}
