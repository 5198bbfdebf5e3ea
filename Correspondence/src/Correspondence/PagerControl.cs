using NORROTO;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace Correspondence
{
    /// <summary>
    /// This delegate will be raised when user click on previous or next button
    /// </summary>
    public delegate void GoTo();

    /// <summary>
    /// This delegate raised when user clicked on page button
    /// </summary>
    public delegate void GoToPage(int pageNumber);

    /// <summary>
    /// Callback applied to a single grid data row.
    /// </summary>
    internal delegate void RowAction(DataRow row);

    /// <summary>
    /// The order follows the list types: Contact is 0 and AllLetter is 5. Reordering changes any
    /// stored integer values.
    /// </summary>
    internal enum ListKind: int { Contact, Letter, Incoming, Report, ArchiveLetter, AllLetter}

    /// <summary>
    /// Этот интерфейс предлагает спецификацию для работы с компонентом постраничной навигации 
    /// </summary>
    /// <remarks>Введены такие названия параметров:
    /// item - объект(стиль отображения) страницы, с которым работает клиент
    /// currentPage - номер текущей страницы
    /// pagesCount - всего страниц
    /// goHandler - обработчик событий перехода со страницы
    /// page - страница </remarks>
    public interface IPagerControl
    {
        /// <summary>
        /// Очистка страниц
        /// </summary>
        void ClearPages();

        /// <summary>
        /// Создание новой страницы
        /// </summary>
        /// <returns>страница</returns>
        object CreatePage();

        /// <summary>
        /// Добавление страницы на компонент
        /// </summary>
        /// <param name="page">страница</param>
        void AddPage(object page);

        /// <summary>
        /// метод для обработки перехода на новую страницу нажатием кнопки с возможностью различного стиля кнопмк
        /// </summary>
        /// <param name="item">объект, отображающий страницу</param>
        /// <param name="currentPage">текущая страница</param>
        /// <param name="pagesCount">количество страниц</param>
        /// <param name="gotoHandler">обработчик для перехода на новую страницу</param>
        void SetNextPage(object item, int currentPage, int pagesCount, GoTo gotoHandler);

        /// <summary>
        /// метод для обработки перехода на предыдущую страницу нажатием кнопки с возможностью различного стиля кнопмк
        /// </summary>
        /// <param name="item">объект, отображающий страницу</param>
        /// <param name="currentPage">текущая страница</param>
        /// <param name="pagesCount">количество страниц</param>
        /// <param name="gotoHandler">обработчик для перехода на предыдущую страницу</param>
        void SetPreviousPage(object item, int currentPage, int pagesCount, GoTo gotoHandler);

        /// <summary>
        /// Toggle settings for page button
        /// </summary>
        /// <param name="item">объект, отображающий страницу</param>
        /// <param name="text">текст на странице</param>
        /// <param name="gotoHandler">обработчик для перехода на новую страницу</param>
        /// <returns>Page settings</returns>
        object SetPage(object item, string text, object gotoHandler);

        /// <summary>
        /// Получить ширину страницы
        /// </summary>
        /// <param name="page">страница</param>
        /// <returns>ширину страницы</returns>
        int GetPageWidth(object page);

        /// <summary>
        /// Sets page location in the control client area
        /// </summary>
        /// <param name="page">страница</param>
        /// <param name="p">координаты</param>
        void SetPageLocation(object page, Point p);

        /// <summary>
        /// Set page with index to be current
        /// </summary>
        /// <param name="page">страница</param>
        void SetCurrentPage(object page);

        /// <summary>
        /// panel information about pages
        /// </summary>
        /// <param name="text">текст информации</param>
        void SetInfo(string text);

        /// <summary>
        /// Hides a page button without removing it from the control.
        /// </summary>
        void HidePage(object page);
        /// <summary>
        /// Shows the paging options dialog preset with the portion size, position and fit-to-window
        /// flag. The returned form carries the edited values and the DialogResult, which tells
        /// whether the user accepted them.
        /// </summary>
        IPagerOptionsForm DoPagerOptions(int portitionSize, int position, bool fitPortionSizeToWindow);
    }

    /// <summary>
    /// Read-only results of the paging options dialog. Callers should check DialogResult before
    /// applying PortionSize or Position.
    /// </summary>
    public interface IPagerOptionsForm
    {
        int PortionSize { get;}
        int Position { get;}
        bool FitPortionSizeToWindow { get;}
        DialogResult DialogResult { get;}
    }
}
