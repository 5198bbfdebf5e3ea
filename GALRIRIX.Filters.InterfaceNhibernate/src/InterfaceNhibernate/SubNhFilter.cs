/*
 * A sub-filter tied to an entity type. Both constructors wrap the single FromPart string in a
 * one-element array for the base. WrapSubFilter turns a given object into a SubNhFilterItem that
 * carries the parent's table name, the entity type and the optional part entity.
 */
using System;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate {
	[Serializable]
	public class SubNhFilter : SubFilter  
	{

		private Type _EntityType;
		private string _PartEntity;
		
        


	
		/// <summary>
		/// This overload leaves _PartEntity null.
		/// </summary>
		public SubNhFilter(FilterItemsNhSpecs parent, FilterItemsSpecs filters, string SubfilterName, string FromPart, Type entityType)
			: base (parent, filters,  SubfilterName, new string[] { FromPart})
		{
			_EntityType = entityType;
		}
		
		
		
		public SubNhFilter(FilterItemsNhSpecs parent, FilterItemsSpecs filters, string SubfilterName, string FromPart,string PartEntity, Type EntityType)
			: base (parent, filters,  SubfilterName, new string[] { FromPart})
		{
			_EntityType = EntityType;
			_PartEntity = PartEntity;

		}		

		protected override object WrapSubFilter(object o)
		{			
			// The cast to IFilterItem throws InvalidCastException if o is not one.
			return new SubNhFilterItem((_Parent as FilterItemsNhSpecs).TableName, (IFilterItem) o, FromPart,	SubfilterName,  real_table_number, _EntityType,_PartEntity);
		
		}



	}
}
