using System.Collections;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// определяет набор полей объекта и их значения (старое, новое, окончательное)
	/// </summary>
	public interface IObjectValues
	{
		/// <summary>
		/// Набор полей, задействованных для объекта
		/// </summary>
		IList Fields { get;}

		/// <summary>
		/// Старый объект (присутствующий в бд)
		/// </summary>
		object Old { get;}
		
		/// <summary>
		/// Новый объект
		/// </summary>
		object New { get;}
		
		/// <summary>
		/// Объединенный объект
		/// </summary>
		object Merged { get;}
		
		/// <summary>
		/// Получить строку для представления элемента в списке (самодостаточно!)
		/// </summary>
		/// <param name="o"> объект, для которого строится строка</param>
		/// <returns>
		/// несет в себе идентификацию объекта и, если можно, он из общего набора объекта
		/// </returns>
		string NameForList(object o);
		
		bool DefaultMerge();
		
		void DefaultMergeWithOldObj();
		
		void DefaultMergeWithNewObj();
	}


}
