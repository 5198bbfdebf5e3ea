using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Интерфейс для поставщика спец-ии поля
	/// </summary>
	public interface IFieldSpecifier
	{
		/// <summary>
		/// Имя группы поля для показа на UI
		/// </summary>
		/// <remarks>
		/// Если имя поточнее, то не помешает
		/// </remarks>
		string ReadableGroupName { get;}
		
		/// <summary>
		/// Имя поля для показа на UI
		/// </summary>
		/// <remarks>
		/// Если имя поточнее, то не помешает
		/// </remarks>
		string ReadableName { get;}
		
		/// <summary>
		/// Имя поля для обработки в коде
		/// </summary>
		/// <remarks>
		/// ВАЖНО должен быть сформирован так, чтобы разные поля имели разное имя!
		/// </remarks>
		string Name { get;}
		
		/// <summary>
		/// Является ли данное поле ключевым
		/// </summary>
		/// <remarks>
		/// ВАЖНО! поле должно быть внесено в INDEX с тем же именем что и в Name
		/// </remarks>
		bool IsKeyField { get;}

		/// <summary>
		/// Можно ли редактировать данное поле на месте
		/// </summary>
		bool CanBeEditedInPlace { get;}
		
		/// <summary>
		/// получить из объекта строковое значение поля
		/// </summary>
		string GetValue(object o);

		/// <summary>
		/// Записать в объект строковое значение поля
		/// </summary>
		void SetValue(object o, string txt);
 
		/// <summary>
		/// создать (один!) редактор по этой спец-ии поля
		/// </summary>
		/// <returns>
		/// Экземпляр класса Control, который позволяет выполнять редактирование
		/// и значения которого всегда равны результату вызова GetValue()
		/// </returns>
		Control CreateEditor();
	}
}
