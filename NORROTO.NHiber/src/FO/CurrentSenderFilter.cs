/*
 * Provides a filter that limits rows to those belonging to the current sender, applied only
 * through NHibernate criteria. CurrentSenderSpec holds the column name and the title and hands the
 * column to each CurrentSenderFilter it creates. The sender is not stored in the filter:
 * PrepareCriteria reads BaseFO.CurrentSender when the query is built. The same filter therefore
 * gives different results as that value changes, and it adds nothing when the value is null.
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

namespace NORROTO.FO
{
    /// <summary>
    /// Spec for limiting rows to the current sender. With the three-argument constructor the table
    /// stays null, and GetMandatoryTables then adds no table.
    /// </summary>
    [Serializable]
    public class CurrentSenderSpec : FilterItemSpec
    {
        private ITableD table;
        private string title = string.Empty;
        private string parentObject = string.Empty;
        /// <summary>
        /// Passed to each filter by CreateField and used there as raw SQL column text.
        /// </summary>
        private string propertyName = string.Empty;

        public CurrentSenderSpec(FilterItemsSpecs specs, ITableD _table, string _title, string _propertyName)
            : base(specs)
        {
            this.title = _title;
            this.table = _table;
            this.propertyName = _propertyName;
        }

        public CurrentSenderSpec(FilterItemsSpecs specs, string _title, string _propertyName)
            : base(specs)
        {
            this.title = _title;
            this.propertyName = _propertyName;
        }
        
        public override IFilterItem CreateField()
        {
            return new CurrentSenderFilter(this, this.propertyName);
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
    public class CurrentSenderFilter : CustomFilterItem, INhibernateFilter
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

        private CurrentSenderSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get { return fieldSpec; }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        private string propertyName = string.Empty;
        
        public IEconomicMember em;
        
        public CurrentSenderFilter(CurrentSenderSpec _fieldSpec, string _propertyName)
        {
            this.fieldSpec = _fieldSpec;
            this.propertyName = _propertyName;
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
            // Read on every call rather than at construction, so a cloned or saved filter follows
            // whoever is the current sender when the query is built.
            IUser sender = BaseFO.CurrentSender;

            if (sender != null)
            {                
                // The sender must also implement IUserProxy, or this cast throws
                // InvalidCastException.
                Guid senderId = sender != null ? ((NORROTO.NHiber.IUserProxy)sender).UserId : Guid.Empty;                

                // The braces are in the argument, not in the format string, so they need no
                // escaping; the condition reads column='{G}', with G the Guid in hyphenated form.
                criteria.Add(NHibernate.Criterion.Expression.Sql(string.Format("{0}='{1}'",
                    propertyName, "{" + senderId + "}")));
            }
        }

        public override object Clone()
        {
            // Carries over the spec, the column and IsFilled; the sender is not copied, because
            // PrepareCriteria reads it anew.
            return new CurrentSenderFilter(fieldSpec, propertyName) { IsFilled = base.IsFilled };
        }
    }
}
