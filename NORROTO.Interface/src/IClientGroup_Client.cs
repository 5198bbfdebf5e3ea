using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Методы клиента группы клиентов.
    /// </summary>
    public interface IClientGroup_Client : IDeleteable, IEditable
    {
        /// <summary>
        /// Группа.
        /// </summary>
        IClientGroup ClientGroup { get; set; }

        /// <summary>
        /// Контрагент.
        /// </summary>
       IEconomicMember Client { get; set; }
    }

}
