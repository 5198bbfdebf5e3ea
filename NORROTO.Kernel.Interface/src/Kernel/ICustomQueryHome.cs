using NORROTO.Extra;
using NORROTO.Extra.Description;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Предоставляет возможность выполнения кастомных запросов
    /// </summary>
    public interface ICustomQueryHome
    {
        /// <summary>
        /// Проверка прав на выполнение запроса
        /// </summary>
        /// <param name="title">Заголовок запроса в выполняемой библиотеке запросов</param>
        /// <param name="permissions">Права доступа к БД</param>
        /// <returns>Сообщение о правах. null - если нет проблем.</returns>
        string CheckRightsToExecuteQuery(string title, IPermissions permissions); 

        /// <summary>
        /// Возвращает коллекцию запросов из выполняемой библиотеки
        /// </summary>
        /// <returns>Коллекция запросов из выполняемой библиотеки</returns>
        ICustomQueries GetCustomQueries();

        /// <summary>
        /// Выполняет кастомный запрос
        /// </summary>
        /// <param name="title">Заголовок выполняемого запроса. Если пуст, выполняется специальный запрос</param>
        /// <param name="query">Специальный запрос, выполняемый только при пустой записи заголовка</param>
        /// <param name="parameters">Параметры запроса</param>
        IResultSets ExecuteCustomQuery(string title, string query, IRow parameters);

        /// <summary>
        /// подготовить описание параметров запроса
        /// </summary>
        Extra.Description.IFieldSet PrepareCustomQueryParameters(string query);

    }
}
