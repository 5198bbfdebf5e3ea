/*
 * Provides a filter that limits letters to those sent or received by the current sender, applied
 * only through NHibernate criteria. CurrentSenderLetterSpec holds two column names, one for the
 * from side and one for the to side, and passes both to each CurrentSenderLetterFilter it creates.
 * PrepareCriteria reads BaseFO.CurrentSender when the query is built and picks the column by
 * letter type. Type 1 letters are matched on the from column and type 2 letters on the to column.
 * With no current sender nothing is added.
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
    [Serializable]
    public class CurrentSenderLetterSpec : FilterItemSpec
    {
        private ITableD table;
        private string title = string.Empty;
        private string parentObject = string.Empty;
        /// <summary>
        /// Column compared with the sender when letterType is 1.
        /// </summary>
        private string propertyNameFrom = string.Empty;
        /// <summary>
        /// Column compared with the sender when letterType is 2.
        /// </summary>
        private string propertyNameTo = string.Empty;

        public CurrentSenderLetterSpec(FilterItemsSpecs specs, ITableD _table, string _title, string _propertyNameFrom, string _propertyNameTo)
            : base(specs)
        {
            this.title = _title;
            this.table = _table;
            this.propertyNameFrom = _propertyNameFrom;
            this.propertyNameTo = _propertyNameTo;
        }

        public CurrentSenderLetterSpec(FilterItemsSpecs specs, string _title, string _propertyNameFrom, string _propertyNameTo)
            : base(specs)
        {
            this.title = _title;
            this.propertyNameFrom = _propertyNameFrom;
            this.propertyNameTo = _propertyNameTo;
        }
        
        public override IFilterItem CreateField()
        {
            return new CurrentSenderLetterFilter(this, this.propertyNameFrom, this.propertyNameTo);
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
    public class CurrentSenderLetterFilter : CustomFilterItem, INhibernateFilter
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

        private CurrentSenderLetterSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get { return fieldSpec; }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        private string propertyNameFrom = string.Empty;

        private string propertyNameTo = string.Empty;

        public CurrentSenderLetterFilter(CurrentSenderLetterSpec _fieldSpec, string _propertyNameFrom, string _propertyNameTo)
        {
            this.fieldSpec = _fieldSpec;
            this.propertyNameFrom = _propertyNameFrom;
            this.propertyNameTo = _propertyNameTo;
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
            // Read on each call, so the result follows the sender that is current at query time; a
            // null sender leaves the criteria unchanged, and every letter type passes.
            IUser sender = BaseFO.CurrentSender;

            if (sender != null)
            {                
                // The sender must also implement IUserProxy, or this cast throws
                // InvalidCastException.
                Guid senderId = sender != null ? ((NORROTO.NHiber.IUserProxy)sender).UserId : Guid.Empty;                

                // Letters whose letterType is neither 1 nor 2 never match while a sender is set.
                // The Guid is inserted in braces: with a from column F, the first branch reads
                // letterType=1 and F={G}. The braces sit in the argument, so the format string
                // needs no escaping.
                criteria.Add(Restrictions.Or(
                    Restrictions.And(
                        Expression.Sql("letterType=1")
                        , Expression.Sql(string.Format("{0}={1}",
                        propertyNameFrom, "{" + senderId + "}"))),
                    Restrictions.And(
                        Expression.Sql("letterType=2")
                        , Expression.Sql(string.Format("{0}={1}",
                        propertyNameTo, "{" + senderId + "}")))
                    ));
            }
        }

        public override object Clone()
        {
            // Copies the spec, both column names and IsFilled; the sender is looked up again when
            // the copy builds its criteria.
            return new CurrentSenderLetterFilter(fieldSpec, propertyNameFrom, propertyNameTo) { IsFilled = base.IsFilled };
        }
    }
}
