using System;
using System.Collections;
using System.Windows.Forms;

namespace NORROTO
{
    /// <summary>
    /// Описывает количество страниц с заданным набором колонок.
    /// Кроме того описывает расположение панелей Toolbox и IPanelInfo.
    /// </summary>
    public interface IGridColumns
    {
        /// <summary>
        /// Расположение панели Toolbox.
        /// </summary>
        DockStyle DockToolbox { get; set; }

        /// <summary>
        /// Признак видимости панели Toolbox.
        /// </summary>
        Boolean VisibleToolbox { get; set; }

        /// <summary>
        /// Признак отображения панели IPanelInfo.
        /// </summary>
        Boolean VisibleGroupView { get; set; }

        /// <summary>
        /// Страницы.
        /// </summary>
        IList Pages { get; }

        /// <summary>
        /// Получить страницу по ее имени.
        /// </summary>
        /// <param name="namePage">Имя страницы.</param>
        /// <returns>Страница.</returns>
        IPageColumnInfo GetPageToName(string namePage);

        /// <summary>
        /// Добавить страницу с заданным набором колонок.
        /// </summary>
        /// <param name="name">Имя страницы.</param>
        /// <param name="columns">Колонки страницы.</param>
        /// <param name="panelFolders">Панель IPanelInfo.</param>
        /// <param name="panelToolbox">Панель Toolbox.</param>
        void AddPage(String name, IList columns, IPanelInfo panelFolders, IPanelInfo panelToolbox); 
    }
}
