/*
 * Defines string filters whose values are matched against database columns through NHibernate
 * criteria. OrStringSpec holds a title, a list of columns and a parent object. Its OrStringFilter
 * holds a comparison mode and a text value, and in PrepareCriteria it tests every column by
 * equality or LIKE and ORs the results. StringNumberSpec carries a title and a single column and
 * creates StringNumberFilter items. Both specs register the ContragentFO table as mandatory and
 * offer a string value editor, and both serialize their fields by name.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Interface;


using GALRIRIX.Common.DataMap;

using NHibernate;
using NHibernate.Criterion;

namespace NORROTO.FO
{

    /// <summary>
    /// Spec for a text filter that passes when any one of several columns fits the value.
    /// </summary>
    [Serializable]
    public class OrStringSpec : FilterItemSpec
    {
        string _Title;
        string _ParentObject = string.Empty;

        /// <summary>
        /// Property names tested by OrStringFilter.PrepareCriteria. A null array makes that method
        /// throw NullReferenceException, and an empty one leaves its disjunction with no terms.
        /// </summary>
        string[] _Columns;

        public OrStringSpec(FilterItemsSpecs specs, string _Title, string[] _Columns, string _ParentObject)
            : base(specs)
        {
            this._Title = _Title;
            this._Columns = _Columns;
            
            this._ParentObject = _ParentObject;
        }

        public override IFilterItem CreateField()
        {
            return new OrStringFilter(this);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return new EditStringValue();
        }

        public override string Title
        {
            get
            {
                return _Title;
            }
        }

        public string ParentObject
        {
            get
            {
                return _ParentObject;
            }
        }

        public string[] Columns
        {
            get
            {
                return _Columns;
            }
        }

        /// <summary>
        /// Adds the contragent table once. The key check avoids an ArgumentException when the name
        /// is already present.
        /// </summary>
        public override void GetMandatoryTables(Hashtable TableNames)
        {
            string table_name = ContragentFO.F.TableName;
            if (!TableNames.ContainsKey(table_name))
                TableNames.Add(table_name, table_name);
        }

        /// <summary>
        /// Returns a ready-made filter. The value goes through the setter, so it is stored without
        /// bracket escaping.
        /// </summary>
        public IStringFilter CreateField(CompareStringVariants compareMode, string valueToCompareWith)
        {
            IStringFilter filter = new OrStringFilter(this);
            filter.CompareStringVariant = compareMode;
            filter.ValueToCompareWith = valueToCompareWith;
            return filter;
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Fields are written by name; the serialization constructor below must read the same
            // three names.
            info.AddValue("_Title", _Title);
            info.AddValue("_Columns", _Columns);
            info.AddValue("_ParentObject", _ParentObject);
        }

        public OrStringSpec(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            _Title = info.GetString("_Title");
            _Columns = (string[])info.GetValue("_Columns", typeof(string[]));
            _ParentObject = info.GetString("_ParentObject");
        }
    }

    /// <summary>
    /// Defaults to StartWith with an empty value. With those defaults the pattern is "%", which any
    /// non-null column value matches.
    /// </summary>
    [Serializable]
    public class OrStringFilter : CustomFilterItem, IStringFilter, INhibernateFilter
    {
        OrStringSpec FieldSpec;
        

        public override string id
        {
            get
            {
                return Specification.Title;
            }
        }

        private CompareStringVariants _CompareStringVariant = CompareStringVariants.StartWith;

        public CompareStringVariants CompareStringVariant
        {
            get { return _CompareStringVariant; }
            set { _CompareStringVariant = value; }
        }
        private string _ValueToCompareWith = "";

        public string ValueToCompareWith
        {
            // Only this getter applies the escaping. PrepareDescription reads it, while
            // PrepareCriteria, Clone and serialization use the raw field.
            get { return _ValueToCompareWith.Replace("[", "[[]"); } //добавлено для стоков с [
            set { _ValueToCompareWith = value; }
        }

        public override FilterItemSpec Specification
        {
            get
            {
                return FieldSpec;
            }
        }

        public override string Title
        {
            get
            {
				return Specification.Title;
            }
            set {; }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        public OrStringFilter(OrStringSpec FieldSpec)
        {
            this.FieldSpec = FieldSpec;
        }

        public override void PrepareDescription(StringBuilder text)
        {
            // The description template for the current mode is filled with the escaped value.
            text.AppendFormat(CompareVariant.GetDescription(CompareStringVariant), ValueToCompareWith);
        }

        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {

        }

        public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            Disjunction disjunction = Restrictions.Disjunction();
            // Equal compares each column with the exact raw value. Any other mode builds one LIKE
            // pattern shared by all columns.
            if (CompareStringVariant == CompareStringVariants.Equal)
            {
                foreach (string col in FieldSpec.Columns)
                {
                    disjunction.Add(Restrictions.Eq(col, _ValueToCompareWith));
                }
            }
            else
            {
                // StartWith drops the leading %, EndWith drops the trailing one, and every other
                // mode keeps both. Example: "abc" gives "abc%" for StartWith, "%abc" for EndWith
                // and "%abc%" otherwise.
                string value = String.Format("{0}{1}{2}",
                    CompareStringVariant == CompareStringVariants.StartWith ? "" : "%",
                _ValueToCompareWith,
                    CompareStringVariant == CompareStringVariants.EndWith ? "" : "%");

                foreach (string col in FieldSpec.Columns)
                {
                    disjunction.Add(Restrictions.Like(col, value));
                }

            }
            // The whole disjunction is added as one restriction, so a row passes when any listed
            // column matches.
            criteria.Add(disjunction);
        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {

        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {

        }



        public override object Clone()
        {
            // The raw stored value is copied through the ValueToCompareWith setter, so the clone
            // holds the same unescaped text as the original.
            return new OrStringFilter(this.FieldSpec) { CompareStringVariant = this.CompareStringVariant, ValueToCompareWith = this._ValueToCompareWith, IsFilled = this.IsFilled };
        }
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("FieldSpec", FieldSpec);
            // The mode is stored as its name and parsed back with Enum.Parse, which throws
            // ArgumentException for a name the enum does not define.
            info.AddValue("_CompareStringVariant", _CompareStringVariant.ToString());
            info.AddValue("_ValueToCompareWith", _ValueToCompareWith);

        }

        public OrStringFilter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this._ValueToCompareWith  = info.GetString("_ValueToCompareWith");
            // Must read the same names that GetObjectData writes, and the spec is restored as a
            // whole object.
            _CompareStringVariant = (CompareStringVariants)Enum.Parse(typeof(CompareStringVariants), info.GetString("_CompareStringVariant"));
            FieldSpec = (OrStringSpec)info.GetValue("FieldSpec" , typeof(OrStringSpec));
        }
    }

    /// <summary>
    /// Spec holding a title and one column name for StringNumberFilter items.
    /// </summary>
    [Serializable]
    public class StringNumberSpec : FilterItemSpec
    {
        string _Title;
        
        string _ColumnNumber;

        string _ParentObject = string.Empty;

        /// <summary>
        /// With this constructor ParentObject stays at its initial String.Empty.
        /// </summary>
        public StringNumberSpec(FilterItemsSpecs specs, string _Title, string _ColumnNumber)
            : base(specs)
        {
            this._Title = _Title;
            this._ColumnNumber = _ColumnNumber;
        }


        public StringNumberSpec(FilterItemsSpecs specs, string _Title, string _ColumnNumber, string _ParentObject)
            : base(specs)
        {
            this._Title = _Title;
            this._ColumnNumber = _ColumnNumber;
            this._ParentObject = _ParentObject;
        }

        public override IFilterItem CreateField()
        {
            return new StringNumberFilter(this);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return new EditStringValue();
        }

        public override string Title
        {
            get
            {
                return _Title;
            }
        }

        public string ColumnNumber
        {
            get
            {
                return _ColumnNumber;
            }
        }

        public string ParentObject
        {
            get
            {
                return _ParentObject;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            string table_name = ContragentFO.F.TableName;
            // Adds the contragent table only if it is absent, so repeated calls do not throw.
            if (!TableNames.ContainsKey(table_name))
                TableNames.Add(table_name, table_name);
        }

        public IStringFilter CreateField(CompareStringVariants compareMode, string valueToCompareWith)
        {
            // The mode and value are set through the IStringFilter interface right after
            // construction.
            IStringFilter filter = new StringNumberFilter(this);
            filter.CompareStringVariant = compareMode;
            filter.ValueToCompareWith = valueToCompareWith;
            return filter;
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_Title", _Title);
            info.AddValue("_ColumnNumber", _ColumnNumber);
        }

        /// <summary>
        /// Only _Title and _ColumnNumber are read back, because only they are written. A
        /// deserialized spec keeps _ParentObject at its initializer value, String.Empty.
        /// </summary>
        public StringNumberSpec(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            _Title = info.GetString("_Title");
            _ColumnNumber = info.GetString("_ColumnNumber");         
        }
    }

   

}
