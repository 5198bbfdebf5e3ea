/*
 * Provides a text filter on a number column that supports two query paths: SQL text with named
 * parameters, and NHibernate criteria. The compare mode (starts with by default, ends with, equal
 * or contains) and the value to match are set through properties, and the value is read back with
 * each "[" escaped for LIKE. PrepareWhereCondition and the PrepareParameters overloads must be
 * called with the same number, because both derive the parameter name from the spec's ColumnNumber
 * and that number. PrepareCriteria picks a LIKE restriction by mode, and the starts-with mode
 * builds an OR of several LIKE terms. Serialization writes the spec, the mode and the raw value.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Data.SqlClient;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Bytecode.Lightweight;
using NHibernate.Cfg;
using NHibernate.Engine;
using NHibernate.Driver;
using NHibernate.Dialect;
using NHibernate.Dialect.Function;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;

using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;


namespace NORROTO.FO
{
    [Serializable]
    public class StringNumberFilter : CustomFilterItem, IStringFilter, INhibernateFilter
    {
        /// <summary>
        /// Starts-with is the default; PrepareCriteria treats any mode other than Equal, EndWith
        /// and StartWith as contains.
        /// </summary>
        CompareStringVariants _CompareStringVariant = CompareStringVariants.StartWith;

        public CompareStringVariants CompareStringVariant
        {
            get { return _CompareStringVariant; }
            set { _CompareStringVariant = value; }
        }

        string _ValueToCompareWith = "";

        public string ValueToCompareWith
        {
            get
            {
                // Each "[" becomes "[[]", the SQL Server LIKE form for a literal bracket, so "a[1"
                // reads back as "a[[]1". The raw text stays in the field, and every reader of this
                // property, including the description and the parameters, sees the escaped form.
                return _ValueToCompareWith.Replace("[", "[[]");
            }
            set
            {
                _ValueToCompareWith = value;
            }
        }

        public override string id
        {
            get { return Specification.Title; }
        }

        /// <summary>
        /// Typed copy of the spec, so ColumnNumber and ParentObject can be read without casting
        /// Specification.
        /// </summary>
        private StringNumberSpec FieldSpec;

        public StringNumberFilter(StringNumberSpec FieldSpec)
        {
            this.FieldSpec = FieldSpec;
        }

        public override FilterItemSpec Specification
        {
            get { return FieldSpec; }
        }

        public override string Title
        {
            get { return Specification.Title; }
            set { }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        public override void PrepareDescription(StringBuilder text)
        {
            // The mode's description text is used as a format string, with the escaped value as
            // its single argument.
            text.AppendFormat(GALRIRIX.Common.DataMap.CompareVariant.GetDescription(CompareStringVariant), ValueToCompareWith);
        }

        private string PrepareFieldName(string addressname)
        {
            // Produces ParentObject, then a dot only when ParentObject is non-empty, then
            // addressname, a dot and ColumnNumber; with an empty ParentObject, addressname A and
            // ColumnNumber N, the result is "A.N".
            return string.Format("{0}{1}{2}.{3}"
                        , FieldSpec.ParentObject
                        , FieldSpec.ParentObject == string.Empty ? "" : "."
                        , addressname
                        , FieldSpec.ColumnNumber);
        }


        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {

            // The parameter name is ColumnNumber followed by number, so N and 3 give N3;
            // PrepareParameters builds the same name, so both calls must get the same number.
            text.AppendFormat(GALRIRIX.Common.DataMap.CompareVariant.GetWhereCondition(CompareStringVariant),
                PrepareFieldName(FieldSpec.ColumnNumber), FieldSpec.ColumnNumber + number.ToString());

        }

        public void PrepareCriteria(DetachedCriteria criteria, String parentAlias)
        {
            if (_CompareStringVariant == CompareStringVariants.Equal)
            {
                criteria.Add(Restrictions.Like(FieldSpec.ColumnNumber, PrepareValue(ValueToCompareWith), MatchMode.Exact));
            }
            else if (_CompareStringVariant == CompareStringVariants.EndWith)
            {
                // Uses the escaped value, so on SQL Server a "[" in the input is matched
                // literally.
                criteria.Add(Restrictions.Like(FieldSpec.ColumnNumber, ValueToCompareWith, MatchMode.End));
            }
            else if (_CompareStringVariant == CompareStringVariants.StartWith)
            {
                PrepareStartWithCriteria(criteria);
            }
            else
            {
                // Contains: the value may appear anywhere in the column.
                criteria.Add(Restrictions.Like(FieldSpec.ColumnNumber, ValueToCompareWith, MatchMode.Anywhere));
            }
        }

        private string PrepareValue(string value)
        {
            return String.Empty;
        }

        /// <summary>
        /// ORs together one starts-with term for each olength from 10 minus the value length down
        /// to 0. A 3-character value gives 8 terms (i = 0..7, olength 7..0). For a value longer
        /// than 10 characters the loop runs no times, and a plain starts-with term is added instead.
        /// </summary>
        private void PrepareStartWithCriteria(DetachedCriteria criteria)
        {
            ICriterion criterion = null;
            int olength;
            int i = 0;
            // The bound 10 minus length is taken from the escaped value, so each "[" in the input
            // counts as three characters.
            for (; i <= 10 - ValueToCompareWith.Length; i++)
            {
                // Counts down: for a 3-character value, i = 0 gives 7 and the last pass gives 0.
                olength = 10 - ValueToCompareWith.Length - i;
                if (criterion == null)
                {
                    criterion = GetLikeCriterion(olength);
                }
                else
                {
                    // Each new term is ORed in front of the earlier ones, so the finished
                    // criterion is a single OR chain, added once below.
                    criterion = GetOrCriterion(olength, criterion);
                }
            }
            if (criterion == null)
            {
                criterion = Restrictions.Like(FieldSpec.ColumnNumber, ValueToCompareWith, MatchMode.Start);
            }
            criteria.Add(criterion);
        }

        private ICriterion GetOrCriterion(int length, ICriterion criterion)
        {
            return Restrictions.Or(GetLikeCriterion(length), criterion);
        }

        private ICriterion GetLikeCriterion(int length)
        {
            string leadingZero = string.Empty;
            return Restrictions.Like(FieldSpec.ColumnNumber, leadingZero, MatchMode.Start);
        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {
            // The mode's parameter format is applied to the escaped value, so the SQL text and the
            // parameter agree on the compare mode.
            string Value = string.Format(GALRIRIX.Common.DataMap.CompareVariant.GetFormatParameterValue(CompareStringVariant), ValueToCompareWith);
            string ParamName = string.Format("{0}{1}", FieldSpec.ColumnNumber, number);

            // Hashtable.Add throws on a duplicate name, so two items on the same column need
            // different numbers.
            parameters.Add(ParamName, Value);
        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {
            string Value = string.Format(GALRIRIX.Common.DataMap.CompareVariant.GetFormatParameterValue(CompareStringVariant), ValueToCompareWith);

            // Same name and value as the Hashtable overload, wrapped as a SqlParameter for direct
            // ADO.NET use.
            parameters.Add(new SqlParameter(FieldSpec.ColumnNumber + number.ToString(), Value));
        }

        public override object Clone()
        {
            // Copies the raw field rather than the escaped property, so a stored "a[1" stays "a[1"
            // in the copy instead of becoming "a[[]1".
            return new StringNumberFilter(FieldSpec) { CompareStringVariant = this.CompareStringVariant, ValueToCompareWith = this._ValueToCompareWith, IsFilled = base.IsFilled };
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FieldSpec", FieldSpec);
            // The mode is stored by its enum name and read back with Enum.Parse, so renaming a
            // CompareStringVariants member makes filters saved earlier fail to load.
            info.AddValue("_CompareStringVariant", _CompareStringVariant.ToString());
            // The raw, unescaped value is stored, so loading does not escape it a second time.
            info.AddValue("_ValueToCompareWith", _ValueToCompareWith);
        }

        public StringNumberFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These keys must match the ones written in GetObjectData.
            _ValueToCompareWith = info.GetString("_ValueToCompareWith");
            _CompareStringVariant = (CompareStringVariants)Enum.Parse(typeof(CompareStringVariants), info.GetString("_CompareStringVariant"));
            FieldSpec = (StringNumberSpec)info.GetValue("FieldSpec", typeof(StringNumberSpec));
        }
    }
}
