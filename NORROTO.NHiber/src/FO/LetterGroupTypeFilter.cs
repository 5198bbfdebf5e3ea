/*
 * Supplies a filter item that limits a criteria query on the TypeGroup column. It keeps rows whose
 * value is in one string list and drops rows whose value is in another. LetterGroupTypeSpec
 * carries the title and creates LetterGroupTypeFilter items, which read their Title, id and
 * mandatory tables back from it. The item writes nothing into SQL text or parameter lists and
 * works only through PrepareCriteria. Unlike the client and service filters, it does not depend on
 * a current user.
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
using NORROTO.NHiber;

namespace NORROTO.FO
{
    [Serializable]
    public class LetterGroupTypeSpec : FilterItemSpec
    {
        GALRIRIX.Common.DataMap.ITableD table;
        string title = string.Empty;
        string parentObject = string.Empty;
        /// <summary>
        /// This constructor leaves table null, so GetMandatoryTables on this spec adds no table.
        /// </summary>
        public LetterGroupTypeSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        /// <summary>
        /// Either array may be null. A null or empty array adds no condition for that side.
        /// </summary>
        public IFilterItem CreateField(string[] states, string[] statesExcept)
        {
            return new LetterGroupTypeFilter(this, states, statesExcept);
        }

        public override IFilterItem CreateField()
        {
            // Both lists stay null, so the resulting item adds no condition.
            return new LetterGroupTypeFilter(this);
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
    public class LetterGroupTypeFilter : CustomFilterItem, INhibernateFilter
    {
        LetterGroupTypeSpec fieldSpec = null;
        string[] states = null;
        string[] statesExcept = null;
        /// <summary>
        /// The setter ignores its value; Title and id both come from the spec, so items made from
        /// one spec share an id.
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

        public LetterGroupTypeFilter(LetterGroupTypeSpec fieldSpec)
        {
            this.fieldSpec = fieldSpec;
        }

        public LetterGroupTypeFilter(LetterGroupTypeSpec fieldSpec, string[] states, string[] statesExcept)
        {
            this.fieldSpec = fieldSpec;
            this.states = states;
            this.statesExcept = statesExcept;
        }

        /// <summary>
        /// These hooks are empty; this item contributes only through PrepareCriteria.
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
            // For states {"A","B"} this adds "TypeGroup in (?,?)" with both values bound as
            // strings. When both lists are given, the two restrictions are added separately and
            // NHibernate combines them with AND.
            if (states != null && states.Length > 0)
            {
                criteria.Add(Expression.Sql(string.Format("TypeGroup in ({0})", string.Join(",", Enumerable.Repeat("?", states.Length))), states, Enumerable.Repeat<IType>(NHibernateUtil.String, states.Length).ToArray()));
            }
            if (statesExcept != null && statesExcept.Length > 0)
            {
                criteria.Add(Expression.Sql(string.Format("TypeGroup not in ({0})", string.Join(",", Enumerable.Repeat("?", statesExcept.Length))), statesExcept, Enumerable.Repeat<IType>(NHibernateUtil.String, statesExcept.Length).ToArray()));
            }
        }

        /// <summary>
        /// The clone shares the spec and both array references and copies IsFilled.
        /// </summary>
        public override object Clone()
        {
            LetterGroupTypeFilter b = new LetterGroupTypeFilter(this.fieldSpec);
            b.IsFilled = this.IsFilled;
            b.states = this.states;
            b.statesExcept = this.statesExcept;
            return b;
        }
    }
}
