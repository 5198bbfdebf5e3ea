/*
 * Describes database tables and their columns as linked lists that build themselves during
 * construction. Creating a TableDList pushes it onto the front of a DatabaseDescription's table
 * chain, and creating a UFieldD through a constructor that takes a TableDList appends the field to
 * that table's field chain. A field knows its table, column name, SQL parameter name, SqlDbType
 * and size, and can produce an SqlParameter or a "column=@param" fragment. The subclasses mark key
 * columns, guid primary keys and guid foreign keys, and the foreign keys keep the table they point
 * to. Each class writes its fields through ISerializable and reads them back in a protected
 * constructor.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace GALRIRIX.Common.DataMap
{
	/// <summary>
	/// Parent links tables into a chain that ends in null, which ContainTable and GetTables rely on
	/// to stop.
	/// </summary>
	[Serializable]
    public abstract class ITableD : ISerializable 
    {
        public abstract ITableD  Parent { get; }
        public abstract string   Name { get;}
        public abstract string   LName {get;}
        public abstract string   Description { get;}
		public abstract IEnumerable Fields{get;}


		/// <summary>
		/// Walks from this table up through Parent, comparing names exactly; e.g. for a child C
		/// with parent P, ContainTable("P") is true.
		/// </summary>
		public bool ContainTable(string TName)
		{
				
			for(ITableD t=this; t!=null; t=t.Parent)
			{
				if (TName == t.Name) return true;
			}
			return false;
		}
		/// <summary>
		/// Adds this table's name and each ancestor's name to TableNames, as both key and value,
		/// and skips names already present, so one Hashtable can gather several tables without
		/// duplicates.
		/// </summary>
		public void GetTables(Hashtable TableNames)
		{
			for(ITableD t=this; t!=null; t=t.Parent)
			{
				if (!TableNames.ContainsKey(t.Name)) TableNames.Add(t.Name,t.Name);
			}
		}
		public abstract void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);
	}

	/// <summary>
	/// _next and _table are not set by the field constructors but by TableDList.Add (or by
	/// deserialization); _next chains the fields of one table in insertion order.
	/// </summary>
	[Serializable]
	public class UFieldD:ISerializable
	{
		internal ITableD _table;
		internal UFieldD _next;
		private string   _SourceColumn;		
		private string   _ParameterName;
		private SqlDbType _dbType;
		private int      _size;
		protected string _Description = "";

		public UFieldD()
		{
		}
		public UFieldD(TableDList list, string _SourceColumn, SqlDbType _dbType,int _size)
		{
			list.Add(this);
			this._SourceColumn = _SourceColumn;
			this._ParameterName  = "@"+_SourceColumn;
			this._dbType         = _dbType;
			this._size           = _size;
		}

		public UFieldD(TableDList list, string _SourceColumn, SqlDbType _dbType,int _size, string description)
		{
			list.Add(this);
			this._SourceColumn = _SourceColumn;
			this._ParameterName  = "@"+_SourceColumn;
			this._dbType         = _dbType;
			this._size           = _size;
			this._Description    = description;
		}

		public UFieldD(TableDList list, string _SourceColumn, string _ParameterName, SqlDbType _dbType,int _size)
		{
			list.Add(this);
			this._SourceColumn = _SourceColumn;
			this._ParameterName  = _ParameterName;
			this._dbType         = _dbType;
			this._size           = _size;
		}

		public string Name 
		{
			get {return _SourceColumn;}
		}

		/// <summary>
		/// _table is null until TableDList.Add sets it, so this needs a field that was added to a
		/// table; e.g. column Code in table Orders gives "Orders.Code".
		/// </summary>
		public string FullName
		{
			get {return _table.Name + "." + _SourceColumn;}
		}

		public string ParameterName 
		{
			get {return _ParameterName;}
		}

		public string Description 
		{
			get {return _Description;}
		}

		public SqlDbType DbType 
		{
			get {return _dbType;}
		}

		public int Size 
		{
			get {return _size;}
		}

		/// <summary>
		/// Builds a new SqlParameter on each read, bound to the source column so a data adapter can
		/// fill it from a row.
		/// </summary>
		public SqlParameter SqlParameter
		{
			get {return new SqlParameter(_ParameterName,_dbType,_size,_SourceColumn);}
		}

		public void AppendParameterEquation(StringBuilder text)
		{
			text.Append(Name).Append("=").Append(ParameterName);
		}

	
		public ITableD Table
		{
			get {return _table;}
		}

		#region ISerializable Members

		/// <summary>
		/// Type and size are stored as strings: the constructor below parses _dbType with
		/// Enum.Parse and reads _size through GetInt32, which converts the string. _next and _table
		/// are stored as object references, so serializing one field brings along the fields after
		/// it and its table.
		/// </summary>
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("_SourceColumn",_SourceColumn);		
			info.AddValue("_ParameterName",_ParameterName);
			info.AddValue("_dbType",_dbType.ToString());
			info.AddValue("_size",_size.ToString());
			info.AddValue("_Description",_Description);
			info.AddValue("_next",_next);
			info.AddValue("_table",_table);
		}


		protected UFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			_SourceColumn   = info.GetString("_SourceColumn");
			_ParameterName  = info.GetString("_ParameterName");
			_dbType         = (SqlDbType)Enum.Parse(typeof(SqlDbType),info.GetString("_dbType"));
			_size           = info.GetInt32("_size");
			_Description    = info.GetString("_Description");
			_next           = (UFieldD)info.GetValue("_next",typeof(object));
			_table          = (ITableD)info.GetValue("_table",typeof(object));
		}
		#endregion
	}

	/// <summary>
	/// A table description that is also the container of its fields: _first and _last bound a
	/// singly linked chain through UFieldD._next, and _next links the tables of one
	/// DatabaseDescription.
	/// </summary>
	[Serializable]
	public class TableDList : ITableD, IEnumerable
	{
		private UFieldD    _first;
		private UFieldD    _last;
		private TableDList _parent;
		internal TableDList _next;
		private string     _ObjectName;
		private string     _Name;
		private string     _LName;

		/// <summary>
		/// Pushes the new table onto the front of the chain in dbd, so FindTableByName meets newer
		/// tables first and a later table with a name hides an earlier one with the same name.
		/// </summary>
		public TableDList(DatabaseDescription dbd, TableDList _parent, string _Name, string _LName, string _OName)
		{
			this._Name       = _Name;
			this._LName      = _LName;
			this._parent     = _parent;
			this._ObjectName = _OName;
			this._next       = dbd._first;
			dbd._first       = this;
		}

		/// <summary>
		/// Appends at the tail: with fields A then B, _first stays A, A._next becomes B and _last
		/// becomes B. Clearing map._next makes map the end of the chain, whatever it pointed to
		/// before.
		/// </summary>
		public void Add(UFieldD map)
		{
			if (_first == null) _first = map;
			map._next  = null;
			map._table = this;
			if (_last != null) _last._next = map;
			_last = map;
		}

		public void Add(object obj)
		{
			Add((UFieldD)obj);
		}

		public override ITableD Parent
		{
			get {return _parent;}
		}

		public override string Name
		{
			get {return _Name;}
		}

		public override string Description
		{
			get {return _ObjectName;}
		}

		public override string LName
		{
			get {return _LName;}
		}

		/// <summary>
		/// The table itself is the field sequence; each enumeration starts a fresh FieldDEnumerator
		/// at _first.
		/// </summary>
		public override IEnumerable Fields
		{
			get {return this;}
		}

		public IEnumerator GetEnumerator()
		{
			return new FieldDEnumerator(_first);
		}

		/// <summary>
		/// Linear search in insertion order with exact name comparison; returns the first matching
		/// field, or null.
		/// </summary>
		public UFieldD FindFieldByName(string name)
		{
			foreach(UFieldD f in this)
			{
				if (f.Name == name) return f;
			}
			return null;
		}

		#region ISerializable Members

		/// <summary>
		/// Only _first and _last are written, and the rest of the field chain comes through the
		/// _next reference each field serializes. The link to the next table is not written, so a
		/// deserialized table belongs to no DatabaseDescription chain.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("_parent",_parent);
			info.AddValue("_Name",_Name);
			info.AddValue("_LName",_LName);
			info.AddValue("_ObjectName",_ObjectName);
			info.AddValue("_last",_last);
			info.AddValue("_first",_first);
		}

		protected TableDList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			_Name       = info.GetString("_Name");
			_LName      = info.GetString("_LName");
			_ObjectName = info.GetString("_ObjectName");
			_parent     = (TableDList)info.GetValue("_parent",typeof(object));
			_first      = (UFieldD)info.GetValue("_first",typeof(object));
			_last       = (UFieldD)info.GetValue("_last",typeof(object));
		}
		#endregion
	}

	[Serializable]
	public class KFieldD : UFieldD
	{
		public KFieldD(TableDList list, string _SourceColumn, SqlDbType _dbType,int _size)
			: base(list, _SourceColumn, _dbType, _size)
		{
		}

		/// <summary>
		/// Returns the first item of e that is a KFieldD or derives from it, such as a
		/// PKGuidFieldD, or null if there is none. Each item must be a UFieldD, or the foreach cast
		/// throws.
		/// </summary>
		public static KFieldD FindFirst(IEnumerable e)
		{
			System.Type kt = typeof(KFieldD);
			foreach(UFieldD f in e)
			{
				System.Type t = f.GetType();
				if (t.IsSubclassOf(kt) || kt == t) return (KFieldD)f;
			}
			return null;
		}

		protected KFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Key column fixed to UniqueIdentifier with size 16, the byte length of a Guid.
	/// </summary>
	[Serializable]
	public class PKGuidFieldD : KFieldD
	{
		public PKGuidFieldD(TableDList list, string _SourceColumn)
			: base(list, _SourceColumn, SqlDbType.UniqueIdentifier, 16)
		{
		}

		protected PKGuidFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Guid key that also points to another table; the description is set after the base call,
	/// because PKGuidFieldD's constructor takes none.
	/// </summary>
	[Serializable]
	public class PFKGuidFieldD : PKGuidFieldD, ForeignKey
	{
		private ITableD link_to;

		public ITableD LinkTo
		{
			get {return link_to;}
		}

		public PFKGuidFieldD(TableDList list, string _SourceColumn, ITableD link_to, string description)
			: base(list, _SourceColumn)
		{
			this._Description = description;
			this.link_to      = link_to;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("link_to",link_to);
		}

		protected PFKGuidFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			link_to = (TableDList)info.GetValue("link_to",typeof(TableDList));
		}
	}

	/// <summary>
	/// Guid foreign key that is not a KFieldD, so FindFirst skips it; its target table can be
	/// replaced later through SetLinkTo.
	/// </summary>
	[Serializable]
	public class FKGuidFieldD : UFieldD, ForeignKey
	{
		private ITableD link_to;

		public ITableD LinkTo
		{
			get {return link_to;}
		}

		public void SetLinkTo(ITableD link_to)
		{
			this.link_to = link_to;
		}

		public FKGuidFieldD(TableDList list, string _SourceColumn, ITableD link_to, string description)
			: base(list, _SourceColumn, SqlDbType.UniqueIdentifier, 16, description)
		{
			this.link_to = link_to;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("link_to",link_to);
		}

		protected FKGuidFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			link_to = (ITableD)info.GetValue("link_to",typeof(ITableD));
		}
	}

	[Serializable]
	public class CFKGuidFieldD : FKGuidFieldD
	{
		public CFKGuidFieldD(TableDList list, string _SourceColumn, ITableD link_to, string description)
			: base(list, _SourceColumn, link_to, description)
		{
		}

		protected CFKGuidFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class CFieldD : UFieldD
	{
		public CFieldD(TableDList list, string _SourceColumn, SqlDbType _dbType,int _size)
			: base(list, _SourceColumn, _dbType, _size)
		{
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		protected CFieldD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
