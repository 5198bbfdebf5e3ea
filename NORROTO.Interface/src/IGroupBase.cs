using GALRIRIX.BLL;
using GALRIRIX.Filters.Interface;

namespace NORROTO
{
    /// <summary>
    /// Folder.
    /// </summary>
    public interface IGroupBase : IDeleteable, IEditable, IEntityComparable
    {
        /// <summary>
        /// Получить или задать имя группы.
        /// </summary>
        string GroupName { get; set; }

        /// <summary>
        /// Note.
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Код.
        /// </summary>
        string id_Group { get; set; }

        /// <summary>
        /// Код родительской группы.
        /// </summary>
        string id_ParentGroup { get; set; }

        /// <summary>
        /// Xml фильтра.
        /// </summary>
        string FilterXml { get; set; }

        /// <summary>
        /// Id_System.
        /// </summary>
        string id_System { get; set; }


        /// <summary>
        /// Определяет, является ли группа локальной.
        /// </summary>
        bool isLocalGroup { get; set; }

        /// <summary>
        /// Пользователь имеющий группу.
        /// </summary>
        IUser User { get; set; }

        /// <summary>
        /// Фильтр (Deserialize(Xml)).
        /// </summary>
        CustomDBFilter Filter { get; }

        /// <summary>
        /// Получить значение, определяющее, является ли экземпляр "Мои" или "Корзина" (пользовательские или системные папки, которые не на сервере).
        /// </summary>
        bool isUserOrSystemLocalGroup { get; }
    }
}
