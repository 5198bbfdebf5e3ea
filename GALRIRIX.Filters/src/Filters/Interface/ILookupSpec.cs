using System.Collections;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Supplies combo items and maps each item to its shown and selected values. Implementers of
	/// ISerializable also need a (SerializationInfo, StreamingContext) constructor for
	/// deserialization.
	/// </summary>
	public interface ILookupSpec : global::System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Список объектов для заполнения Combo во View
		/// </summary>
		/// <param name="home"></param>
		/// <returns></returns>
		IList PrepareListForCombo(object home);
		/// <summary>
		/// Возвращает значение, которое находится в поле Title (то что отображается в списке)
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		object GetMemberToShowInList(object o);
		/// <summary>
		/// Возвращает значение, которое выбирается в PanelSelect
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		object GetMemberToSelect(object o);

	}

}
