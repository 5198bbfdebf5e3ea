using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Методы группы клиентов.
    /// </summary>
    public interface IGroup : ISubject, IClientList, IFolderable, INoteable, IPostAddressed, IUserList, ILastEdited, IEditable, IDeleteable, IEntityComparable
    {
        /// <summary>
        /// Получить имя группы.
        /// </summary>
        string GroupName { get; set; }

        /// <summary>
        /// Получить идентификатор группы
        /// </summary>
        string id_Group { get; set; }

        /// <summary>
        /// Получить родительский идентификатор группы.
        /// </summary>
        string id_ParentGroup { get; set; }

        /// <summary>
        /// Получить идентификатор, используемый для входящей почты в дальнейших обращениях к Diadoc
        /// </summary>
        string id_ServiceBoxIn { get; set; }

        /// <summary>
        /// Получить идентификатор, используемый для исходящей почты в дальнейших обращениях к Diadoc
        /// </summary>
        string id_ServiceBoxOut { get; set; }

        /// <summary>
        /// Добавить пользователя.
        /// </summary>
        void AddUser(IHomeBase home, IUser u);

        /// <summary>
        /// Удалить пользователя.
        /// </summary>
        void DeleteUser(IHomeBase home, IUser u);
    }
}
