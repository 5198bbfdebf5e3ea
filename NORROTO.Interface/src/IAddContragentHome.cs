using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Поведение фабрики добавления группы, контрагенту.
    /// </summary>
    public interface IAddContragentHome : GALRIRIX.Economic.Subjects.IHome
    {

        /// <summary>
        /// ВОзвращает группу.
        /// </summary>
        IGroup AddGroup(ITransaction t);

        /// <summary>
        /// Возвращает пользователя.
        /// </summary>
        IUser AddUser(ITransaction t);


        /// <summary>
        /// Возвращает юридическое лицо.
        /// </summary>
        ILegalPerson AddLegalPerson(ITransaction t);

        /// <summary>
        /// Возвращает физическое лицо.
        /// </summary>
        INaturalPerson AddNaturalPerson(ITransaction t);
    }
}
