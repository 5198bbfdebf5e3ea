namespace NORROTO.Kernel
{
	public interface ICorrespondentConditions : IListQueryConditions
	{
		/// <summary>
		/// Wildcards are not added automatically; the pattern is used as typed.
		/// </summary>
		string TextPattern { get; set; }                 // Строка для поиска (звездочки * должен ставить пользователь)
		string id_ViewerClient { get; set; }             // Клиент - владелец адресной книги
		string ViewerClientType { get; set; }            // Роль клиента - владельца адресной книги
		/// <summary>
		/// Role chooses whether users or groups are queried, so it changes the query itself.
		/// </summary>
		string Role { get; set; }                        // Можно по наличию интерфейса определить IGroup или IUser. Это условие влияет на запрос! (пользователей или групп)
		string id_ViewerUser { get; set; }               // Пользователь - чья адресная книга. Он выбирает сам и сам редактирует свою адресную книгу.
		bool NotShowViewerUser { get; set; }             // Не показывать просматривающего пользователя
		bool NotShowBlocked { get; set; }                // Не показывать заблокированных
	}
}
