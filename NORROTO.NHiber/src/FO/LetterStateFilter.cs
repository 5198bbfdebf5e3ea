/*
 * Provides a filter on letter state, applied only through NHibernate criteria. LetterStateSpec
 * creates LetterStateFilter items, either with a list of states to include and a list to exclude,
 * or with neither from the parameterless CreateField. PrepareCriteria adds an IN test for the
 * include list and a NOT IN test for the exclude list, each only when its list is non-empty.
 * GetStateSql turns a list into a SQL fragment with one string parameter per value.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

using GALRIRIX.Common.DataMap;

using GALRIRIX.Filters.Interface;


using NHibernate;
using NHibernate.Criterion;
using NHibernate.Cfg;
using NHibernate.Engine;
using NHibernate.Type;

namespace NORROTO.FO
{
    [Serializable]
    public class LetterStateSpec : FilterItemSpec
    {
        private ITableD table;
        private string title = string.Empty;
        private string parentObject = string.Empty;

        public LetterStateSpec(FilterItemsSpecs specs, string _title)
            : base(specs)
        {
            this.title = _title;
        }

        /// <summary>
        /// Either array may be null or empty to skip that test; when both are given, a row must
        /// satisfy both tests.
        /// </summary>
        public IFilterItem CreateField(string[] states, string[] statesExcept)
        {
            return new LetterStateFilter(this, states, statesExcept);
        }
        
        public override IFilterItem CreateField()
        {
            return new LetterStateFilter(this);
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
            get { return title; }
        }
    }

    [Serializable]
    public class LetterStateFilter : CustomFilterItem, INhibernateFilter
    {
        public override string Title
        {
            get { return Specification.Title; }
            set { }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        private LetterStateSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get { return fieldSpec; }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        /// <summary>
        /// Null in items made by the parameterless CreateField, which then add no restriction.
        /// </summary>
        string[] states;
        string[] statesExcept;

        public LetterStateFilter(LetterStateSpec _fieldSpec)
        {
            this.fieldSpec = _fieldSpec;
        }

        public LetterStateFilter(LetterStateSpec _fieldSpec, string[] _states, string[] _statesExcept)
        {
            this.fieldSpec = _fieldSpec;
            this.states = _states;
            this.statesExcept = _statesExcept;
        }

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

        public void PrepareCriteria(NHibernate.Criterion.DetachedCriteria criteria, String parentAlias)
        {
            if (states != null && states.Length > 0)
            {
                // Criteria added one after another are combined with AND, so with both lists set a
                // state must be in states and not in statesExcept.
                criteria.Add(GetStateSql("State in ({0})", states));
            }

            if (statesExcept != null && statesExcept.Length > 0)
            {
                criteria.Add(GetStateSql("State not in ({0})", statesExcept));
            }
        }

        /// <summary>
        /// Builds a placeholder list so that the values reach the database as parameters rather
        /// than as SQL text: values "A" and "B" with "State in ({0})" give "State in (?,?)" plus
        /// two string parameters.
        /// </summary>
        private static ICriterion GetStateSql(string format, string[] values)
        {
            // marks and types need one entry per value, in the same order as values, because
            // NHibernate binds the parameters by position.
            string[] marks = new string[values.Length];
            IType[] types = new IType[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                marks[i] = "?";
                types[i] = NHibernateUtil.String;
            }
            return Expression.Sql(string.Format(format, String.Join(",", marks)), values, types);
        }

        public override object Clone()
        {
            // The copy shares the same state arrays, so changing an array's contents affects both
            // items.
            return new LetterStateFilter(fieldSpec) { IsFilled = base.IsFilled, states = this.states, statesExcept = this.statesExcept };
        }
    }
}
