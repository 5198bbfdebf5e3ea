/*
 * Describes one filter item bound to a database column. Each constructor copies the table name
 * from the owning specs and keeps the source column and SQL type. It passes the title to the base
 * with a null second argument. Some overloads also set the base's Separator and
 * VisibleCompareVariantEndWith. TableName and FieldName return the stored table and column, and
 * DbType fulfils IFFilterItemSpec. Serialization adds these three values to the base data, with
 * the type stored as its enum name.
 */
using System;
using System.Data;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate 
{
	[Serializable]
	public class SOrFNhISpec : SOrFISpec, IFFilterItemSpec
	{

		private string _TableName;		
		private string _SourceColumn ;
		private System.Data.SqlDbType _DbType ;
	 

		public SOrFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title,SqlDbType _DbType)
			: base (specs, null, _Title)
		{
			// The table name is copied once here, so later changes to specs.TableName do not reach
			// this item.
			_TableName = specs.TableName;
			this._SourceColumn = _SourceColumn;			
			this._DbType = _DbType;			
		}

          
        public SOrFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType, string separator)
            : base(specs, null, _Title)
        {
            _TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
            this.Separator = separator;
        }


		public SOrFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title,SqlDbType _DbType, bool _VisibleCompareVariantEndWith)
			: base (specs, null, _Title)
		{
			_TableName = specs.TableName;
			this._SourceColumn = _SourceColumn;			
			this._DbType = _DbType;			
			this.VisibleCompareVariantEndWith = _VisibleCompareVariantEndWith;
		}
              
        public SOrFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType, string separator, bool _VisibleCompareVariantEndWith)
            : base(specs, null, _Title)
        {
            _TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
            this.Separator = separator;
            this.VisibleCompareVariantEndWith = _VisibleCompareVariantEndWith;
        }

     
		override public string TableName
		{
			get
			{
				return _TableName;
			}
		}

        override public string FieldName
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
				return _DbType;
			}
		}

		override public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData( info, context);
			info.AddValue("_TableName", _TableName );			
			info.AddValue("_SourceColumn", _SourceColumn);			
			// The type is stored as its name, for example "NVarChar". The protected constructor
			// must parse it back under the same key.
			info.AddValue("_DbType", _DbType.ToString());		 
		}
		
		protected SOrFNhISpec(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info,context)
		{
			_TableName = info.GetString("_TableName");		
			_SourceColumn = info.GetString("_SourceColumn");			
			// Enum.Parse throws if the stored name is not a SqlDbType member.
			_DbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), info.GetString("_DbType"));		
		}

		
	}
}
