/*
 * A sub-filter item that wraps an original filter item and records its source table name, entity
 * type and part entity. Clone copies the wrapped item through ICloneable and carries over
 * IsFilled. GetMandatoryTables contributes only the original table name. Serialization adds the
 * three fields to the base data.
 */
using System;
using System.Data;
using GALRIRIX.Filters.Interface;
using System.Runtime.Serialization;
using System.Collections;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
	[Serializable]
	public class SubNhFilterItem : SubFilterItem  
	{


		string _OriginalTableName;		
		private Type _EntityType;
		private string _PartEntity;



		/// <summary>
		/// This overload leaves EntityType and PartEntity null.
		/// </summary>
		public SubNhFilterItem(string _OriginalTableName,  IFilterItem _Original, string[] _FromPart, string _SubFilterTitle, int real_table_number) 
		: base (null, _Original, _FromPart, _SubFilterTitle, real_table_number)
		{
			this._OriginalTableName = _OriginalTableName;			
		}

		public SubNhFilterItem(string _OriginalTableName,  IFilterItem _Original, string[] _FromPart, string _SubFilterTitle, int real_table_number,Type _EntityType, string _PartEntity) 
			: base (null, _Original, _FromPart, _SubFilterTitle, real_table_number)
		{
			this._OriginalTableName = _OriginalTableName;
			this._EntityType = _EntityType;
			this._PartEntity = _PartEntity;
		}

		public Type EntityType
		{
			get
			{
				return _EntityType;
			}
		}

		public string PartEntity
		{
			get
			{
				return _PartEntity;
			}
		}

		public override object Clone() 
		{
			// The cast throws unless the wrapped item implements ICloneable.
			SubNhFilterItem res =new SubNhFilterItem(_OriginalTableName, (IFilterItem) ((ICloneable) _Original).Clone(),  _FromPart,  _SubFilterTitle, real_table_number, _EntityType,_PartEntity);
			// IsFilled is not a constructor argument, so it is copied here to keep the clone's
			// filled state.
			res.IsFilled = IsFilled;
			return res;
		}

		public override void GetMandatoryTables(Hashtable TableNames)
		{
			string  n = _OriginalTableName; 
			// The table name is both key and value. The check avoids the ArgumentException that
			// Hashtable.Add throws on a duplicate key.
			if (!TableNames.ContainsKey(n))
				TableNames.Add(n, n);
		
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			base.GetObjectData(info, context);
			info.AddValue("_OriginalTableName", _OriginalTableName);
			// The Type is stored as an object, so the protected constructor reads it with GetValue
			// and casts it back.
			info.AddValue("_EntityType", _EntityType);
			info.AddValue("_PartEntity", _PartEntity);
			
			
		}

		protected SubNhFilterItem(SerializationInfo info, StreamingContext context) :
			base ( info, context)
		{
			this._OriginalTableName = (string) info.GetValue("_OriginalTableName", typeof(string));			
			_EntityType = (Type) info.GetValue("_EntityType", typeof(Type));
			_PartEntity = (string) info.GetValue("_PartEntity", typeof(string));
		}

	
	
	
	

		
	}
}
