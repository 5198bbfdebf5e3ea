/*
 * Accepts objects whose runtime type is the given type or is assignable to it, such as a subclass
 * or an implementing class.
 */
namespace GALRIRIX.Common.Lists
{
	using System;

	public class TypeFilter : IObjectFilter
	{
		internal System.Type _type;

		public TypeFilter(System.Type type)
		{
		 	_type = type;
		}

	

		public bool IsOkFor(object cur)
		{
			System.Type t = cur.GetType();
			return t.IsSubclassOf(_type) || t.IsInstanceOfType(_type) || _type.IsAssignableFrom(t) || _type == t;
		}
	}
}
