namespace NORROTO
{
    /// <summary>
    /// Методы объекта добавляемого в пользовательскую группу клиентов.
    /// </summary>
    public interface IClientGroupable : ILastEdited, IFolderable, IBlocked
    {
        /// <summary>
        /// Полное имя.
        /// </summary>
        string FullName { get; set; }

        /// <summary>
        /// Получить картинку для отображения объекта.
        /// </summary>
        System.Drawing.Image Image { get; }

        /// <summary>
        /// Определяет является ли объект группой.
        /// </summary>
        bool IsGroup { get; }
    }
}
