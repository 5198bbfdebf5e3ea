/*
 * Provides a filter that limits rows to the members of one client group or one letter group,
 * applied only through NHibernate criteria. CurrentFolderSpec holds the source column and the
 * title and creates CurrentFolderFilter items, either with a group or, from the parameterless
 * CreateField, with none. In PrepareCriteria the filter checks the group's type and takes the
 * group's id through the matching proxy interface. It then adds a raw SQL subquery that tests the
 * source column against that group's membership table. With no group, or a group of neither kind,
 * no restriction is added.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;
using NORROTO.FO;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Cfg;
using NHibernate.Engine;

namespace NORROTO.FO
{
    [Serializable]
    public class CurrentFolderSpec : FilterItemSpec
    {
        private ITableD table;
        private string title = string.Empty;
        /// <summary>
        /// Public because each filter copies it when it is created; a later change here does not
        /// reach filters already made.
        /// </summary>
        public string sourceColumn = string.Empty;

        public CurrentFolderSpec(FilterItemsSpecs specs, ITableD _table, string _sourceColumn, string _title)
            : base(specs)
        {
            this.title = _title;
            this.table = _table;
            this.sourceColumn = _sourceColumn;
        }

        public CurrentFolderSpec(FilterItemsSpecs specs, string _sourceColumn, string _title)
            : base(specs)
        {
            this.title = _title;
            this.sourceColumn = _sourceColumn;
        }

        /// <summary>
        /// The group decides which membership table the filter queries; the parameterless overload
        /// passes null, which adds no restriction.
        /// </summary>
        public IFilterItem CreateField(IGroupBase groupToCompareWith)
        {
            return new CurrentFolderFilter(this, groupToCompareWith);
        }

        public override IFilterItem CreateField()
        {
            return new CurrentFolderFilter(this, null);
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
    public class CurrentFolderFilter : CustomFilterItem, INhibernateFilter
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

        private CurrentFolderSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get { return fieldSpec; }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        private string sourceColumn = string.Empty;

        private IGroupBase groupToCompareWith;

        public CurrentFolderFilter(CurrentFolderSpec _fieldSpec, IGroupBase _groupToCompareWith)
        {
            this.fieldSpec = _fieldSpec;
            this.groupToCompareWith = _groupToCompareWith;

            // Copied once here, so the filter keeps the column it was created with.
            this.sourceColumn = _fieldSpec.sourceColumn;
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
            // The client-group test comes first, so a group that implements both interfaces is
            // treated as a client group. The group must also implement IClientGroupProxy, or the
            // cast below throws InvalidCastException.
            if (groupToCompareWith != null && groupToCompareWith is IClientGroup)
            {
                Guid cg = groupToCompareWith != null ? ((NORROTO.NHiber.IClientGroupProxy)groupToCompareWith).ClientGroupId : Guid.Empty;

                // With source column C and group id G this adds: C in (SELECT cg.ClientId FROM
                // ClientGroup_Client cg WHERE cg.ClientGroupId='G'), where G is written in the
                // default hyphenated Guid format.
                criteria.Add(NHibernate.Criterion.Expression.Sql(string.Format("{0} in (SELECT cg.ClientId FROM ClientGroup_Client cg WHERE cg.ClientGroupId='{1}')",
                    sourceColumn, cg)));                
            }
            else if (groupToCompareWith != null && groupToCompareWith is ILetterGroup)
            {
                // Same pattern for letter groups: it reads LetterGroupId through ILetterGroupProxy
                // and matches the source column against LetterGroup_Letter.LetterId.
                Guid lg = groupToCompareWith != null ? ((NORROTO.NHiber.ILetterGroupProxy)groupToCompareWith).LetterGroupId : Guid.Empty;

                criteria.Add(NHibernate.Criterion.Expression.Sql(string.Format("{0} in (SELECT lg.LetterId FROM LetterGroup_Letter lg WHERE lg.LetterGroupId='{1}')",
                    sourceColumn, lg)));                
            }
        }

        public override object Clone()
        {
            // The copy shares the same group object and reads the source column again from the
            // spec.
            return new CurrentFolderFilter(fieldSpec, groupToCompareWith) { IsFilled = base.IsFilled };
        }
    }
}
