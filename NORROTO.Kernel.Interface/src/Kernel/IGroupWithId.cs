namespace NORROTO.Kernel
{
    /// <summary>
    /// Smallest group contract; IGroupBase builds on it.
    /// </summary>
    public interface IGroupWithId
    {
        /// <summary>
        /// Идентификатор группы.
        /// </summary>
        string id_Group { get; set; }
    }
}
