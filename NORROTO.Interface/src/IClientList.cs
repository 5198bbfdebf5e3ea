namespace NORROTO
{
    /// <summary>
    /// Методы коллекции клиентов.
    /// </summary>
    public interface IClientList
    {
        /// <summary>
        /// Контрагент.
        /// </summary>
        IEconomicMember Client { get; set; }
    }
}
