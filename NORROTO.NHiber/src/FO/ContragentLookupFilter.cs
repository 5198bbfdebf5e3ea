/*
 * Provides a lookup filter that limits letters to chosen counterparties, built on the shared
 * lookup spec and filter. ContragentLookupSpec supplies the title, an editor and the table the
 * filter needs, and it creates ContragentLookupFilter items. The filter turns the values picked in
 * the lookup (ValuesToCompareWith) into an OR of equality tests on the EconomicMemberLetters
 * association, and it also always lets through rows whose em_type is 3. Both classes write their
 * own fields into the serialization data alongside the base data, and the filter's Clone reuses
 * that path.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Controls;


using NHibernate;
using NHibernate.Criterion;
using NHibernate.Cfg;
using NHibernate.Engine;

namespace NORROTO.FO
{
    [Serializable]
    public class ContragentLookupSpec : LookupFISpec
    {
        /// <summary>
        /// Kept alongside the title passed to the base, so that Title and serialization read it
        /// from here.
        /// </summary>
        private string _Title;

        public ContragentLookupSpec(FilterItemsSpecs specs, UFieldD map, string _Title, string ListName, string FieldToShowInList, string FieldToSelect)
            : base(specs, map, _Title, ListName, FieldToShowInList, FieldToSelect, ":")
        {
            this._Title = _Title;
        }

        public override IFilterItem CreateField()
        {
            return new ContragentLookupFilter(this);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            // Returns a lookup value editor bound to home, so this item can be edited by the user.
            return new EditLookupValue(home);
        }

        public override string Title
        {
            get { return _Title; }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            // Adds the counterparty table with its own name as the key. The ContainsKey check is
            // needed because Hashtable.Add throws on a duplicate key, which happens when several
            // items register the same table.
            string tableName = ContragentFO.F.TableName;

            if (!TableNames.ContainsKey(tableName))
            {
                TableNames.Add(tableName, tableName);
            }
        }

        #region Serialization
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            // The key "a_Title" must match the one read back in the deserialization constructor
            // below.
            info.AddValue("a_Title", _Title);
        }

        public ContragentLookupSpec(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _Title = info.GetString("a_Title");
        }
        #endregion
    }

    [Serializable]
    public class ContragentLookupFilter : LookupFieldFilter, INhibernateFilter
    {
        /// <summary>
        /// Kept in its own typed field so that PrepareCriteria can read FieldName without casting
        /// Specification.
        /// </summary>
        private ContragentLookupSpec FieldSpec;

        public override string id
        {
            get { return this.Specification.Title; }
        }

        public override string Title
        {
            get { return this.Specification.Title; }
            set { }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        public ContragentLookupFilter(ContragentLookupSpec FieldSpec)
            : base(FieldSpec, false)
        {
            this.FieldSpec = FieldSpec;
        }

        #region INhibernateCompatibleFilter Members

        public void PrepareCriteria(NHibernate.Criterion.DetachedCriteria criteria, String parentAlias)
        {
            // Each value is compared with the FieldName property reached through the
            // EconomicMemberLetters association; a FieldName of X gives "EconomicMemberLetters.X".
            string propertyName = string.Format("EconomicMemberLetters.{0}", FieldSpec.FieldName);

            ICriterion exp = null;

            foreach (object o in ValuesToCompareWith)
            {
                if (exp == null)
                {
                    exp = Restrictions.Eq(propertyName, o);
                }
                else
                {
                    // Each new equality is placed on the left of the growing OR, so values A then
                    // B give Or(Eq(B), Eq(A)); the order does not change which rows match.
                    exp = Restrictions.Or(Restrictions.Eq(propertyName, o), exp);
                }
            }

            // Rows with em_type 3 pass whatever values are picked. The number is parsed to a
            // short, so the parameter is sent as a 16-bit value.
            exp = Restrictions.Or(Restrictions.Eq("em_type", short.Parse("3")), exp);

            criteria.Add(exp);
        }

        #endregion

        public override object Clone()
        {
            // The copy is built from the same data that serialization writes, so the spec,
            // IsFilled and the selected values are carried over.
            StreamingContext context = new StreamingContext(StreamingContextStates.Clone);
            SerializationInfo info = new SerializationInfo(typeof(ContragentLookupFilter), new FormatterConverter());
            GetObjectData(info, context);
            return new ContragentLookupFilter(info, context) { IsFilled = base.IsFilled };
        }

        #region Serialization
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Stored under "FieldSpec", the key that the deserialization constructor reads back
            // and casts to ContragentLookupSpec.
            info.AddValue("FieldSpec", FieldSpec);
        }

        public ContragentLookupFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            FieldSpec = (ContragentLookupSpec)info.GetValue("FieldSpec", typeof(ContragentLookupSpec));
        }
       
        #endregion
    }
}
