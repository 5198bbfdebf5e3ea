/*
 * Supplies a filter item that limits a criteria query to rows whose ErrorSynchronization column is
 * not null. LetterWithErrorSynchSpec carries the title and an optional table, and it creates
 * LetterWithErrorSynchFilter items that read their Title, id and mandatory tables from it. The
 * item holds no value and writes nothing into SQL text or parameters. It acts only in
 * PrepareCriteria, and only while a current sender is set.
 */
using System;
using System.Text;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;
using System.Collections;
using GALRIRIX.Common.DataMap;
using NHibernate.Criterion;

namespace NORROTO.FO
{
    [Serializable]
    public class LetterWithErrorSynchSpec : FilterItemSpec
    {
        GALRIRIX.Common.DataMap.ITableD table;
        string title = string.Empty;

        /// <summary>
        /// With this constructor GetMandatoryTables asks the table for its tables; the two-argument
        /// constructor leaves table null, and then none are added.
        /// </summary>
        public LetterWithErrorSynchSpec(FilterItemsSpecs specs, GALRIRIX.Common.DataMap.ITableD table, string title)
            : base(specs)
        {
            this.title = title;
            this.table = table;
        }

        public LetterWithErrorSynchSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        public override IFilterItem CreateField()
        {
            return new LetterWithErrorSynchFilter(this);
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
    public class LetterWithErrorSynchFilter : CustomFilterItem, INhibernateFilter
    {
        LetterWithErrorSynchSpec fieldSpec = null;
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

        public LetterWithErrorSynchFilter(LetterWithErrorSynchSpec fieldSpec)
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

        public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            IUser user = BaseFO.CurrentSender;
            // Without a current sender the criteria are left unchanged.
            if (user != null)
            {
                // The cast throws InvalidCastException if the current sender does not implement
                // IUserProxy.
                Guid uid = ((NORROTO.NHiber.IUserProxy)user).UserId;

                // A fixed SQL fragment with no placeholders, so no parameter values or types are
                // passed.
                criteria.Add(Expression.Sql(string.Format(@"(ErrorSynchronization is not null)")));
            }
        }

        public override object Clone()
        {
            // The clone shares the spec and copies IsFilled.
            LetterWithErrorSynchFilter b = new LetterWithErrorSynchFilter(this.fieldSpec);
            b.IsFilled = this.IsFilled;
            return b;
        }
    }
}
