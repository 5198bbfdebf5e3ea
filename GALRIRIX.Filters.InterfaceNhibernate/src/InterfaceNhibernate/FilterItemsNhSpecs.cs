/*
 * Marks a group of filter item specs with one table name. The *NhISpec item classes read that name
 * through TableName in their constructors. Each constructor passes null as the base's first
 * argument and forwards an optional parent and subclass name. The table name is saved and restored
 * through GetObjectData and the protected constructor.
 */
using System;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
	[Serializable]
	public class FilterItemsNhSpecs : FilterItemsSpecs
	{
	    private string _TableName;

	    public string TableName
	    {
	        get
	        {
	            return _TableName;
	        }
	    }

	    /// <summary>
	    /// The name is stored as given; the item specs copy it when they are constructed.
	    /// </summary>
	    public FilterItemsNhSpecs(string _TableName) : base(null)
	    {
	        this._TableName = _TableName;
	    }

	    public FilterItemsNhSpecs(string _TableName, FilterItemsSpecs _parent)
            : base(null,_parent)
	    {
	        this._TableName = _TableName;
	    }

	    public FilterItemsNhSpecs(string _TableName, FilterItemsSpecs _parent, string _SubClassName)
            : base(null, _parent, _SubClassName)
	    {
	        this._TableName = _TableName;
	    }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	    {
	        base.GetObjectData(info, context);

	        info.AddValue("_TableName", this._TableName);
	    }

        protected FilterItemsNhSpecs(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
	    {
	        // Reads the key with GetValue and a cast. A missing key throws SerializationException.
	        this._TableName = (string)info.GetValue("_TableName", typeof (string));
	    }
	}
}
