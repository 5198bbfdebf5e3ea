/*
 * Two ILookupSpec implementations supply a selection list, the text shown for each item and the
 * value each item gives. The caller gets the items from PrepareListForCombo and passes each one to
 * GetMemberToShowInList for display and to GetMemberToSelect for the value. ListLookupSpec reads
 * members by reflection or from DataRow columns. EnumLookupSpec lists the values of an enum type
 * and asks CodeAndDescriptionAttribute for each value's description and code. Both save their
 * settings by hand through ISerializable.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Список для выбора берется у объекта home (свойство или метод без параметров с именем ListName),
	/// показывается поле FieldToShowInList, выбирается поле FieldToSelect (или путь из нескольких полей)
	/// </summary>
	[Serializable]
	public class ListLookupSpec : ILookupSpec
	{
		private string _ListName;
		private string _FieldToShowInList;
		private string[] _FieldToSelect;

		public ListLookupSpec(string ListName, string FieldToShowInList, string FieldToSelect)
			: this(ListName, FieldToShowInList, new string[] { FieldToSelect })
		{
		}

		public ListLookupSpec(string ListName, string FieldToShowInList, string[] FieldToSelect)
		{
			_ListName = ListName;
			_FieldToShowInList = FieldToShowInList;
			_FieldToSelect = FieldToSelect;
		}

		public IList PrepareListForCombo(object home)
		{
			Type t = home.GetType();
			PropertyInfo pi = t.GetProperty(_ListName);
			// A property named _ListName is used in preference to a parameterless method of that
			// name; if neither exists, GetMethod returns null and the Invoke call fails.
			object list = pi != null ? pi.GetValue(home, null) : t.GetMethod(_ListName, Type.EmptyTypes).Invoke(home, null);
			// A DataTable is turned into its array of rows, so each list item is a DataRow and
			// GetMember reads it by column name.
			if (list is DataTable) return ((DataTable)list).Select();
			if (list is IList) return (IList)list;
			// Any other list must be an ICollection, or this cast throws InvalidCastException.
			return new ArrayList((ICollection)list);
		}

		public object GetMemberToShowInList(object o)
		{
			return GetMember(o, _FieldToShowInList);
		}

		public object GetMemberToSelect(object o)
		{
			// The names form a path, each applied to the previous result: for {"Owner", "Id"} the
			// result is item.Owner.Id. A null part way along stops the walk and returns null.
			foreach (string field in _FieldToSelect)
			{
				if (o == null) break;
				o = GetMember(o, field);
			}
			return o;
		}

		private static object GetMember(object o, string field)
		{
			// DataRow items take the field as a column name; any other object must have a public
			// property with that name.
			if (o is DataRow) return ((DataRow)o)[field];
			return o.GetType().GetProperty(field).GetValue(o, null);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_ListName", _ListName);
			info.AddValue("_FieldToShowInList", _FieldToShowInList);
			info.AddValue("_FieldToSelect", _FieldToSelect);
		}

		protected ListLookupSpec(SerializationInfo info, StreamingContext context)
		{
			_ListName = info.GetString("_ListName");
			_FieldToShowInList = info.GetString("_FieldToShowInList");
			_FieldToSelect = (string[])info.GetValue("_FieldToSelect", typeof(string[]));
		}
	}

	/// <summary>
	/// Список значений перечисления: показывается описание, выбирается код (CodeAndDescriptionAttribute)
	/// </summary>
	[Serializable]
	public class EnumLookupSpec : ILookupSpec
	{
		private Type _EnumType;

		public EnumLookupSpec(Type enum_type)
		{
			_EnumType = enum_type;
		}

		public IList PrepareListForCombo(object home)
		{
			return new ArrayList(Enum.GetValues(_EnumType));
		}

		public object GetMemberToShowInList(object o)
		{
			return CodeAndDescriptionAttribute.GetDescription(o);
		}

		public object GetMemberToSelect(object o)
		{
			return CodeAndDescriptionAttribute.GetCode(o);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The enum type is saved as its assembly-qualified name and found again with
			// Type.GetType when loaded.
			info.AddValue("_EnumType", _EnumType.AssemblyQualifiedName);
		}

		protected EnumLookupSpec(SerializationInfo info, StreamingContext context)
		{
			_EnumType = Type.GetType(info.GetString("_EnumType"));
		}
	}
}
