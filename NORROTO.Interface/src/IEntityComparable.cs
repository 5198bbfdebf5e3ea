namespace NORROTO
{
    /// <summary>
    /// Сравнение объектов разных сессий.
    /// </summary>
    public interface IEntityComparable
    {
        /// <summary>
        /// Сравнение объектов разных сессий на равенство между собой.
        /// </summary>
        bool IsTheSameAs(IEntityComparable o);
    }
}
