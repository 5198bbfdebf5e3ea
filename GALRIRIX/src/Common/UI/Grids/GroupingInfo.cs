/*
 * Pairs a display name with a column name; the default gives an empty column.
 */
namespace GALRIRIX.Common.UI.Grids
{
	public class GroupingInfo
	{
		public string Name;
		
		public string Column;
		
		public GroupingInfo()
		{
			Name = "Без группировки";
			Column = string.Empty;
		}

		public GroupingInfo( string name, string column)
		{
			Name = name;
			Column = column;
		}
	}
}
