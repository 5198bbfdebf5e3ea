using System.Windows.Forms;
using GALRIRIX.BLL;

namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Интерфейс, предоставляющий возможность построения управления страницами
    /// </summary>
    public interface IPagerControl
    {
        /// <summary>
        /// Начало инициализации
        /// </summary>
        void BeginInit();

        /// <summary>
        /// Завершение инициализации
        /// </summary>
        void EndInit();

        /// <summary>
        /// удаляет все страницы
        /// </summary>
        void ClearPages();

        /// <summary>
        /// Инициирует создание страницы (без ее фактического доабвления)
        /// </summary>
        /// <returns></returns>
        object CreatePage();

        /// <summary>
        /// Добавляет страницу в коллекцию
        /// </summary>
        /// <param name="page"></param>
        void AddPage(object page);

        /// <summary>
        /// Формирование кнопки "следующая страница"
        /// </summary>
        /// <param name="item">Ссылка на данные страницы</param>
        /// <param name="currentPage">Номер текущей страницы</param>
        /// <param name="pagesCount">Общее количество страниц</param>
        /// <param name="gotoHandler">Делегат</param>
        void SetNextPage(object item, int currentPage, int pagesCount, GoTo gotoHandler);

        /// <summary>
        /// Формирование кнопки "предыдущая страница"
        /// </summary>
        /// <param name="item">Ссылка на данные страницы</param>
        /// <param name="currentPage">Номер текущей страницы</param>
        /// <param name="pagesCount">Общее количество страниц</param>
        /// <param name="gotoHandler">Делегат</param>
        void SetPreviousPage(object item, int currentPage, int pagesCount, GoTo gotoHandler);

        /// <summary>
        /// Настраивает свойства страницы
        /// </summary>
        /// <param name="item">Ссылка на данные страницы</param>
        /// <param name="text">Текст навигационной секции, который пользователем воспринимается как номер страницы</param>
        /// <param name="gotoHandler">Делегат</param>
        /// <returns>Настроенная страница</returns>
        object SetPage(object item, string text, object gotoHandler);

        /// <summary>
        /// Возвращает ширину страницы, при текущих настройка страницы
        /// </summary>
        /// <param name="page">Страница</param>
        /// <returns>ширина страницы</returns>
        int GetPageWidth(object page);

        /// <summary>
        /// Задает расположение и устанавливает страницу наиболее подходящей для отображения
        /// </summary>
        /// <param name="page">Страница</param>
        /// <param name="currentPosition">Текущая позиция</param>
        void SetPageLocation(object page, int currentPosition);

        /// <summary>
        /// Устанавливает страницу как текущую
        /// </summary>
        /// <param name="page"></param>
        void SetCurrentPage(object page);

        /// <summary>
        /// Заполняет информационную панель
        /// </summary>
        /// <param name="text">Текст</param>
        void SetInfo(string text);

        /// <summary>
        /// Отключает видимость страницы
        /// </summary>
        /// <param name="page">Ссылка на данные страницы</param>
        void HidePage(object page);

        /// <summary>
        /// Отображает настройки страничного режима
        /// </summary>
        /// <param name="portitionSize">Размер порции</param>
        /// <param name="position">Позиция</param>
        /// <param name="fitPortionSizeToWindow">Подстраивать под окно</param>
        IPagerOptionsForm DoPagerOptions(int portitionSize, int position, bool fitPortionSizeToWindow);
    }

    /// <summary>
    /// Интерфейс формы настроек страничного режима
    /// </summary>
    public interface IPagerOptionsForm
    {
        /// <summary>
        /// Размер страницы
        /// </summary>
        int PortionSize { get; }

        /// <summary>
        /// Позиция ползунка
        /// </summary>
        int Position { get; }

		/// <summary>
        /// Подстраивать под окно
        /// </summary>
        bool FitPortionSizeToWindow { get; }

        /// <summary>
        /// Check for DialogResult.OK before reading the other values. In frmSettingsPager,
        /// PortionSize stays 0 and FitPortionSizeToWindow stays true unless the user saved with
        /// valid input.
        /// </summary>
        DialogResult DialogResult { get; }
    }

    /// <summary>
    /// Implemented by a view that exposes the NamedCustomDBFilter it applies. This lets shared code
    /// reach the filter without knowing the view's own type.
    /// </summary>
    public interface IFilterOwner
    {
        /// <summary>
        /// Фильтр
        /// </summary>
        GALRIRIX.Filters.Interface.NamedCustomDBFilter Filter { get; }
    }
}
