/*
 * Supplies a filter item that limits a criteria query to rows whose ClientType column is one of a
 * given list of strings. ClientTypeInListSpec holds the title and an optional table, and it
 * creates ClientTypeInListFilter items that keep a reference back to it. Each item reads its
 * Title, id and mandatory tables from that spec. The item writes nothing into SQL text, parameter
 * lists or descriptions. It acts only when a caller passes it a DetachedCriteria through
 * PrepareCriteria, and then only while a current sender is set and a type list was supplied.
 */
using System;
using System.Linq;
using System.Text;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;
using System.Collections;
using GALRIRIX.Common.DataMap;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;

namespace NORROTO.FO
{
    [Serializable]
    public class ClientTypeInListSpec : FilterItemSpec
    {
        /// <summary>
        /// Stays null when the two-argument constructor is used, and then GetMandatoryTables adds
        /// no table.
        /// </summary>
        GALRIRIX.Common.DataMap.ITableD table;
        string title = string.Empty;

        public ClientTypeInListSpec(FilterItemsSpecs specs, GALRIRIX.Common.DataMap.ITableD table, string title)
            : base(specs)
        {
            this.title = title;
            this.table = table;
        }

        public ClientTypeInListSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        /// <summary>
        /// The array reference is kept as given, not copied; CreateField() passes null, which gives
        /// an item that adds no condition.
        /// </summary>
        public IFilterItem CreateField(string[] types)
        {
            return new ClientTypeInListFilter(this, types);
        }

        public override IFilterItem CreateField()
        {
            return new ClientTypeInListFilter(this, null);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return null;
        }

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
    public class ClientTypeInListFilter : CustomFilterItem, INhibernateFilter
    {
        ClientTypeInListSpec fieldSpec = null;
        string[] types = null;
        /// <summary>
        /// The setter discards its value, so the title always follows the spec. id does the same,
        /// so every item made from one spec shares one id.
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

        public ClientTypeInListFilter(ClientTypeInListSpec fieldSpec, string[] types)
        {
            this.fieldSpec = fieldSpec;
            this.types = types;
        }

        /// <summary>
        /// These hooks leave the text builder and parameter collections untouched; this item
        /// contributes only through PrepareCriteria.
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
        /// Настройвает критерий для фильтра, чтобы можно было бы отобразить только контрагентов, для которых выполняется условие
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="parentAlias"></param>
        public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            IUser user = BaseFO.CurrentSender;
            // With no current sender or a null type list, the criteria are left unchanged.
            if (user != null && types != null)
            {
                // The cast requires the current sender to implement IUserProxy; otherwise it
                // throws InvalidCastException.
                Guid? uid = user == null ? Guid.Empty : ((NORROTO.NHiber.IUserProxy)user).UserId;

                // Builds one comma-separated "?" per type, so types {"A","B"} give "?,?".
                StringBuilder sb = new StringBuilder();
                foreach (var item in types)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append("?");
                }
                // For that example this adds "ClientType in (?,?)" and binds "A" and "B"
                // positionally as NHibernate string parameters; the value array and the type array
                // both have types.Length entries to match the placeholders.
                criteria.Add(Expression.Sql(string.Format("ClientType in ({0})", sb.ToString()), types, Enumerable.Repeat<IType>(NHibernateUtil.String, types.Length).ToArray()));
            }
        }

        public override object Clone()
        {
            // The clone shares the same spec and types array and copies IsFilled.
            ClientTypeInListFilter b = new ClientTypeInListFilter(this.fieldSpec, this.types);
            b.IsFilled = this.IsFilled;
            return b;
        }
    }
}
