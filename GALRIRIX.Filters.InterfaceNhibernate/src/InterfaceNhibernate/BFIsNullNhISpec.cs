/*
 * Attaches a table, column and SqlDbType to a BFIsNullISpec filter item and exposes them through
 * the IFFilterItemSpec members TableName, FieldName and DbType. The table comes from the
 * FilterItemsNhSpecs group that owns the item. None of the three values can change after
 * construction. GetObjectData and the protected constructor save and restore them next to the base
 * state.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
    [Serializable]
    public class BFIsNullNhISpec : BFIsNullISpec, IFFilterItemSpec
    {
        private string _TableName;
        private string _SourceColumn;
        private SqlDbType _DbType;

        /// <summary>
        /// Reads specs.TableName, so specs must be non-null. The base gets null as its second
        /// argument, and FieldName returns the column stored here.
        /// </summary>
        public BFIsNullNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType)
            : base(specs, null, _Title)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
        }

        public BFIsNullNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType, string separator)
            : base(specs, null, _Title)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;

        }

        /// <summary>
        /// Overrides the base so the item reports its group's table.
        /// </summary>
        public override string TableName
        {
            get
            {
                return _TableName;
            }
        }

        /// <summary>
        /// Returns the column name passed in, used as the item's field.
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
        /// Base data is written first. The enum goes in as a string so the deserializing
        /// constructor can parse it back by name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_TableName", this._TableName);
            info.AddValue("_SourceColumn", this._SourceColumn);
            info.AddValue("_DbType", this._DbType.ToString());
        }

        /// <summary>
        /// Key names must stay identical to those in GetObjectData. GetString throws
        /// SerializationException for an absent key.
        /// </summary>
        protected BFIsNullNhISpec(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this._TableName = info.GetString("_TableName");
            this._SourceColumn = info.GetString("_SourceColumn");
            // The SqlDbType enum is stored by name, as SoapFormatter (Mono) loses boxed enums.
            this._DbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), info.GetString("_DbType"));
        }
    }
}
