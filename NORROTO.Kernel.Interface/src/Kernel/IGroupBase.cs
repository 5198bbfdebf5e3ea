namespace NORROTO.Kernel
{
    /// <summary>
    /// Groups nest through id_ParentGroup pointing at another group's id_Group.
    /// </summary>
    public interface IGroupBase : IGroupWithId
    {
        /// <summary>
        /// Наименование группы.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Примечание к группе.
        /// </summary>
        string Note { get; set; }
        /// <summary>
        /// Идентификатор родительской группы.
        /// </summary>
        string id_ParentGroup { get; set; }
    }
}
