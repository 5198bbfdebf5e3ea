/*
 * List proxy that tells data binding which properties its items have: GetItemProperties returns
 * the properties of the contained type, which defaults to object, whatever the list actually
 * holds.
 */
namespace GALRIRIX.Common.Lists
{
	using System;
	using System.Collections;
	using System.ComponentModel;

	public class TypedProxyList : ListProxy, ITypedList
	{
		private System.Type _containedType = typeof (object);

		public TypedProxyList(IList l) : base(l)
		{

		}

		public TypedProxyList(IList l, Type containedType) : base(l)
		{
			_containedType = containedType;
		}

		#region ITypedList Members

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return string.Empty;
		}

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return TypeDescriptor.GetProperties(_containedType);
		}

		#endregion

	}
}
