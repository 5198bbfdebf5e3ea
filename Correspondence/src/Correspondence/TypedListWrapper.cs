using NORROTO;
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace Correspondence
{
	/// <summary>
	/// Lets data binding take column properties from a fixed element type instead of from the items
	/// themselves.
	/// </summary>
	internal class TypedListWrapper : ListWrapper, ITypedList
	{
		/// <summary>
		/// Defaults to object when no type is given to the constructor.
		/// </summary>
		private Type containedType = typeof(object);

		public TypedListWrapper(IList l) : base(l)
		{
		}

		public TypedListWrapper (IList l, Type containedType) : base (l) 
		{
			this.containedType = containedType;
		}

		#region ITypedList Members

		public string GetListName(System.ComponentModel.PropertyDescriptor[] listAccessors)
		{
			return string.Empty;
		}

		/// <summary>
		/// listAccessors is ignored, so nested lists get the same descriptors as the top level.
		/// </summary>
		public System.ComponentModel.PropertyDescriptorCollection GetItemProperties(System.ComponentModel.PropertyDescriptor[] listAccessors)
		{
			return TypeDescriptor.GetProperties(containedType);
		}

		#endregion
	}
}
