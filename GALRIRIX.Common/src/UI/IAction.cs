using System.Collections.Generic;
using System.Drawing;

namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// A menu or task entry; the Title "-" marks a separator.
    /// </summary>
    public interface IAction
    {
        //командное действие
        string Command { get; set; }
        //шрифт
        Font Font { get; set; }
        //название картинки для меню
        string ImageName { get; set; }
        //показывает выбрана ли команда
        bool IsChecked { get; }
        // является ли это подменю
        bool IsSubMenu { get; }
        //название команды для меню
        string Title { get; set; }

        /// <summary>
        /// A non-null value makes the menu helpers show a nested pop-up instead of running Command.
        /// </summary>
        ICollection<IAction> SubActions { get; set; }
    }
}
