using NORROTO.Extra.Description;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Представляет собой кастомный запрос, аналогичный запросам в редакторе запросов
    /// </summary>
    public interface ICustomQuery
    {
        /// <summary>
        /// Заголовок запроса
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Тело запроса
        /// </summary>
        string Query { get; set; }

        /// <summary>
        /// Параметры запроса
        /// </summary>
        IFieldSet Parameters { get; set; }
    }
}
