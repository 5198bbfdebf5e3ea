using GALRIRIX.BLL;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Делегат для отработки событий навигации
	/// </summary>
    public delegate void GoTo();
	
	/// <summary>
	/// Делегат для отработки событий навигации
	/// </summary>
	public delegate void GoToPage(int pageNumber);
}
