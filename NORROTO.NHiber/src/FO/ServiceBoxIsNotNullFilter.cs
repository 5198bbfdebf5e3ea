/*
 * Provides a filter that tests whether a given property holds a value, applied only through
 * NHibernate criteria. ServiceBoxIsNotNullSpec holds the title and the property name and creates
 * ServiceBoxIsNotNullFilter items. These default to the not-null test unless the caller passes
 * false. PrepareCriteria adds either an is-not-null restriction or an is-null restriction on that
 * property, so each item applies one of the two tests and compares no values.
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
    /// Spec for testing whether the service mailbox column is set. With the three-argument
    /// constructor the table stays null, and GetMandatoryTables then adds no table.
    /// </summary>
    [Serializable]
    public class ServiceBoxIsNotNullSpec : FilterItemSpec
    {
        private ITableD table;
        private string title = string.Empty;
        /// <summary>
        /// Handed to every filter the spec creates; each filter keeps its own copy of the name.
        /// </summary>
        private string propertyName = string.Empty;

        public ServiceBoxIsNotNullSpec(FilterItemsSpecs specs, ITableD _table, string _title, string _propertyName)
            : base(specs)
        {
            this.title = _title;
            this.table = _table;

            this.propertyName = _propertyName;
        }

        public ServiceBoxIsNotNullSpec(FilterItemsSpecs specs, string _title, string _propertyName)
            : base(specs)
        {
            this.title = _title;
            this.propertyName = _propertyName;
        }

        /// <summary>
        /// Pass false to select rows where the property is null instead.
        /// </summary>
        public IFilterItem CreateField(bool _isNotNull)
        {
            return new ServiceBoxIsNotNullFilter(this, this.propertyName, _isNotNull);
        }

        public override IFilterItem CreateField()
        {
            return new ServiceBoxIsNotNullFilter(this, this.propertyName, true);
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
    public class ServiceBoxIsNotNullFilter : CustomFilterItem, INhibernateFilter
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

        private ServiceBoxIsNotNullSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get { return fieldSpec; }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        /// <summary>
        /// True keeps rows whose property has a value; false keeps rows where it is null.
        /// </summary>
        private bool isNotNull = true;

        private string propertyName = string.Empty;

        public ServiceBoxIsNotNullFilter(ServiceBoxIsNotNullSpec _fieldSpec, string _propertyName, bool _isNotNull)
        {
            this.fieldSpec = _fieldSpec;

            this.propertyName = _propertyName;
            this.isNotNull = _isNotNull;
        }

        /// <summary>
        /// Empty: the filter adds no text description or SQL where text and works only through
        /// PrepareCriteria.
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

        #region INhibernateCompatibleFilter Members

        public void PrepareCriteria(NHibernate.Criterion.DetachedCriteria criteria, String parentAlias)
        {
            if (isNotNull)
            {
                // Restrictions.IsNotNull takes a mapped property name, so propertyName must name
                // an NHibernate property rather than a database column.
                criteria.Add(Restrictions.IsNotNull(propertyName));
            }
            else
            {
                criteria.Add(Restrictions.IsNull(propertyName));
            }
        }

        #endregion

        public override object Clone()
        {
            // Copies the spec, the property name, the direction of the test and IsFilled.
            return new ServiceBoxIsNotNullFilter(fieldSpec, propertyName, isNotNull) { IsFilled = base.IsFilled };
        }
    }
}
