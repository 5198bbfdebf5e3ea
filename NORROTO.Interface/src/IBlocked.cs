namespace NORROTO
{
    /// <summary>
    /// Определяет заблокирован ли объект.
    /// </summary>
    public interface IBlocked
    {
        /// <summary>
        /// Заблокирован ли объект.
        /// </summary>
        bool isBlocked { get; set; }
    }
}
