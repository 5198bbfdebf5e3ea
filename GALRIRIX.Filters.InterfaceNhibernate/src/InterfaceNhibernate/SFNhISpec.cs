/*
 * Binds an SFISpec filter item to a table, column and SqlDbType, exposed through TableName,
 * FieldName and DbType for IFFilterItemSpec. It adds one flag that CreateEditor passes to each new
 * EditStringValue. The table name is copied from the owning FilterItemsNhSpecs. The optional
 * separator is stored through the inherited Separator property. All four local fields, including
 * the flag, are written by GetObjectData and read by the protected constructor.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
    [Serializable]
    public class SFNhISpec : SFISpec, IFFilterItemSpec
    {
        private string _TableName;
        private string _SourceColumn;
        private SqlDbType _DbType;
        /// <summary>
        /// Starts as true, so constructors that do not take the flag leave it enabled.
        /// </summary>
        private bool _VisibleCompareVariantEndWith = true;

        /// <summary>
        /// specs must be non-null, since its TableName is read. Separator and the flag keep their
        /// defaults.
        /// </summary>
        public SFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType)
            : base(specs, null, _Title)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
        }

        /// <summary>
        /// Sets Separator after the base constructor has run, so this value replaces whatever the
        /// base assigned.
        /// </summary>
        public SFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType, string separator)
            : base(specs, null, _Title)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
            this.Separator = separator;
        }

        /// <summary>
        /// Stores the flag through its property; the value is read later, when CreateEditor runs.
        /// </summary>
        public SFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType, bool _VisibleCompareVariantEndWith)
            : base(specs, null, _Title)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
            this.VisibleCompareVariantEndWith = _VisibleCompareVariantEndWith;
        }

        /// <summary>
        /// Combines the separator and flag overloads; both are assigned after the base constructor
        /// has run.
        /// </summary>
        public SFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType, string separator, bool _VisibleCompareVariantEndWith)
            : base(specs, null, _Title)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
            this.Separator = separator;
            this.VisibleCompareVariantEndWith = _VisibleCompareVariantEndWith;
        }

        /// <summary>
        /// Returns the table copied from the group specs.
        /// </summary>
        public override string TableName
        {
            get
            {
                return _TableName;
            }
        }

        /// <summary>
        /// Field name is the column passed to the constructor.
        /// </summary>
        public override string FieldName
        {
            get
            {
                return _SourceColumn;
            }
        }

        public SqlDbType DbType
        {
            get
            {
                return this._DbType;
            }
        }

        /// <summary>
        /// The setter affects only editors created after the change, because CreateEditor reads the
        /// field at call time.
        /// </summary>
        public bool VisibleCompareVariantEndWith
        {
            get
            {
                return _VisibleCompareVariantEndWith;
            }
            set
            {
                _VisibleCompareVariantEndWith = value;
            }
        }
        /// <summary>
        /// Returns a new editor on every call, built with the current flag value; editors created
        /// earlier keep the flag they were given.
        /// </summary>
        public override IFieldValueEditor CreateEditor(object home)
        {
            return new EditStringValue(_VisibleCompareVariantEndWith);
        }

        /// <summary>
        /// Base state first, then four keys. The flag is stored as a boolean and the SqlDbType by
        /// name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_TableName", this._TableName);
            info.AddValue("_SourceColumn", this._SourceColumn);
            info.AddValue("_DbType", this._DbType.ToString());
            info.AddValue("_VisibleCompareVariantEndWith", _VisibleCompareVariantEndWith);
        }

        protected SFNhISpec(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this._TableName = info.GetString("_TableName");
            this._SourceColumn = info.GetString("_SourceColumn");
            // Parses the enum name written by GetObjectData. Enum.Parse throws ArgumentException
            // if the stored text is not a SqlDbType member name.
            this._DbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), info.GetString("_DbType"));
            // GetBoolean throws SerializationException when the key is absent, so the stream must
            // contain all four keys written above.
            this._VisibleCompareVariantEndWith = info.GetBoolean("_VisibleCompareVariantEndWith");
        }
    }
}
