using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
    /// <summary>
    /// Сессия.
    /// </summary>
    public interface IHome : IFilterHome, System.IDisposable, IMasterHome, IHomeBase
    {
        /// <summary>
        /// Кол-во контактов
        /// </summary>
        int CountContacts { get; }

        /// <summary>
        /// Адрес.
        /// </summary>
        GALRIRIX.Economic.Subjects.IAddress GetAddressInSession(IAddress address);

        /// <summary>
        /// Проверить уникальность группы.
        /// </summary>
        bool isUniqueGroup(string name, string parentcode, System.Guid GroupId);
    }
}
