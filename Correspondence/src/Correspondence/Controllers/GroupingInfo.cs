using NORROTO;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Common.UI;

namespace Correspondence.Controllers
{
	/// <summary>
	/// класс описывающий информацию о группе, параметры группировки.
	/// Группа описывает текст меню и используемые для группирования колонки 
	/// </summary>
	public class GroupingInfo
	{
		/// <summary>
		/// Text shown for this grouping choice; the parameterless constructor sets it to the "no
		/// grouping" caption.
		/// </summary>
		public string Name;
		public string[] Columns;
		/// <summary>
		/// Default grouping: an empty column array, so callers can iterate without a null check.
		/// </summary>
		public GroupingInfo()
		{
			this.Name = "Без группировки";
			this.Columns = new string[] { }; 
		}
		public GroupingInfo(string name, string column)
		{
			this.Name = name;
			this.Columns = new string[] {column};
		}
		public GroupingInfo(string name, string[] columns)
		{  
			this.Name = name;
			this.Columns = columns;
		}
	}
}
