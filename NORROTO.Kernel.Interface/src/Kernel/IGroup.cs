namespace NORROTO.Kernel
{
    /// <summary>
    /// Описывает группу пользователей
    /// </summary>
    public interface IGroup : IUserGroupBase
    {
        /// <summary>
        /// Информация о клиенте-владельце группы
        /// </summary>
        IClient Client { get; set; }
    }
}
