/*
 * Provides an archive filter for letters that takes effect only through NHibernate criteria.
 * ArchivedLetterSpec creates ArchivedLetterFilter items. Each item keeps its spec, which supplies
 * its title and id, and a flag that chooses between the archived set and the current set.
 * PrepareCriteria splits letters at a point 365 days before the call. Archived means flagged, or
 * received before that point; current means unflagged and either received after it or with no
 * date. The SQL-text members (description, where text, parameters) add nothing.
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
    public class ArchivedLetterSpec : FilterItemSpec
    {
        private ITableD table;
        private string title = string.Empty;
        private string parentObject = string.Empty;

        public ArchivedLetterSpec(FilterItemsSpecs specs, string _title)
            : base(specs)
        {
            this.title = _title;
        }

        /// <summary>
        /// Lets the caller choose the set; the parameterless CreateField leaves isArchive at its
        /// default of true.
        /// </summary>
        public IFilterItem CreateField(bool isArchive)
        {
            return new ArchivedLetterFilter(this, isArchive);
        }

        public override IFilterItem CreateField()
        {
            return new ArchivedLetterFilter(this);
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
    public class ArchivedLetterFilter : CustomFilterItem, INhibernateFilter
    {
        public override string Title
        {
            get { return Specification.Title; }
            // Assignments are ignored; the title always comes from the spec.
            set { }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        private ArchivedLetterSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get { return fieldSpec; }
        }

        public override string id
        {
            // The id is the spec title, so two items built from specs with the same title share an
            // id.
            get { return Specification.Title; }
        }

        /// <summary>
        /// True selects archived letters and false the current ones; it is read each time
        /// PrepareCriteria runs.
        /// </summary>
        bool isArchive = true;

        public ArchivedLetterFilter(ArchivedLetterSpec _fieldSpec)
        {
            this.fieldSpec = _fieldSpec;
        }

        public ArchivedLetterFilter(ArchivedLetterSpec _fieldSpec, bool _isArchive)
        {
            this.fieldSpec = _fieldSpec;
            this.isArchive = _isArchive;
        }

        /// <summary>
        /// Empty: this filter adds nothing to the text description or the SQL where text and acts
        /// only through PrepareCriteria.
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

        public void PrepareCriteria(NHibernate.Criterion.DetachedCriteria criteria, String parentAlias)
        {
            // Despite its name this holds the cutoff, one year before the moment of the call, and
            // it is recomputed on every call; for example, a letter received 400 days earlier
            // counts as archived even when isArchived is false.
            DateTime now = DateTime.Now.AddDays(-365.0);
            if (isArchive)
            {
                // A row with no DateIncoming matches here only when isArchived is true, because a
                // less-than test on a missing date does not hold.
                criteria.Add(Restrictions.Or(
                    Restrictions.Eq("isArchived", true),
                    Restrictions.Lt("DateIncoming", now)));
            }
            else
            {
                // The IsNull test keeps undated, unflagged letters in the current set, since a
                // greater-than test alone would drop them.
                criteria.Add(Restrictions.And(
                    Restrictions.Eq("isArchived", false),
                    Restrictions.Or(
                        Restrictions.Gt("DateIncoming", now),
                        Restrictions.IsNull("DateIncoming"))));
            }
        }

        public override object Clone()
        {
            // Copies the spec reference, IsFilled and the archive flag into a new item.
            return new ArchivedLetterFilter(fieldSpec) { IsFilled = base.IsFilled, isArchive = this.isArchive };
        }
    }
}
