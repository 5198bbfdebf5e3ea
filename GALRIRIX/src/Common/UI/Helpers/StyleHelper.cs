/*
 * Picks a replacement Xceed style resource assembly from the Windows version and the current
 * visual theme, and applies it to several Xceed controls. GetAssemblyVista asks GetTheme for the
 * uppercased theme file name and color name. It then either loads Xceed.UI.WindowsXP.Silver.dll
 * from the folder of the executing assembly or returns null. Each ApplyStyleHooks overload calls
 * it anew and changes the control only when an assembly comes back; the toolbar, explorer and
 * status bar overloads also switch the control to the Silver style.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xceed.Grid;
using Xceed.SmartUI.UIStyle;
using Xceed.UI;
using Xceed.SmartUI.Controls.CheckedListBox;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI;
using UIStyle = Xceed.SmartUI.UIStyle.UIStyle;

namespace GALRIRIX.Common.UI.Helpers
{
    /// <summary>
    /// Сборка стилей
    /// </summary>
    public class StyleHelper
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        private StyleHelper()
        {
        }

        /// <summary>
        /// Метод для замены стилей под Windows XP
        /// </summary>
        public static Assembly GetAssemblyVista()
        {
            // The DLL is looked up beside this assembly; CodeBase is a URI, so it is turned into a
            // local path before taking its directory.
            string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            string theme = string.Empty;
            string color = string.Empty;

            switch ((SystemUtils.WindowsVersion)SystemUtils.GetWindowsVersion())
            {
                case SystemUtils.WindowsVersion.WindowsVista:
                    GetTheme(ref theme, ref color);
                    // On Vista any non-empty theme name selects the Silver assembly; an empty name
                    // falls through to return null.
                    if (theme != "")
                    {
                        return Assembly.LoadFrom(Path.Combine(path, "Xceed.UI.WindowsXP.Silver.dll"));                      
                    }
                    break;
                case SystemUtils.WindowsVersion.WindowsXP:
                    GetTheme(ref theme, ref color);
                    if (theme != "")
                    {
                        // Both sides are uppercase, since GetTheme uppercases its results, so the
                        // match ignores the case the system reports.
                        if (theme != "Luna.msstyles".ToUpper())
                        {
                            return Assembly.LoadFrom(Path.Combine(path, "Xceed.UI.WindowsXP.Silver.dll"));
                        }
                        else
                        {
                            // Example: LUNA.MSSTYLES with NORMALCOLOR, METALLIC or HOMESTEAD keeps
                            // the default styles and returns null. LUNA.MSSTYLES with any other
                            // color, or any other theme file, gets Silver.
                            if (color != "NormalColor".ToUpper() && color != "Metallic".ToUpper() && color != "HomeStead".ToUpper())
                            {
                                return Assembly.LoadFrom(Path.Combine(path, "Xceed.UI.WindowsXP.Silver.dll"));
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Null means the control keeps its own resources; every other Windows version also
            // lands here.
            return null;
        }

        /// <summary>
        /// Получить тему и цвет
        /// </summary>
        public static void GetTheme(ref string theme, ref string color)
        {
            StringBuilder sz_theme = new StringBuilder(260);
            StringBuilder sz_color = new StringBuilder(260);
            StringBuilder sz_size = new StringBuilder(260);

            WinAPI.GetCurrentThemeName(sz_theme, sz_theme.Capacity, sz_color, sz_color.Capacity, sz_size, sz_size.Capacity);

            // An empty theme string stays empty; otherwise only the file name part of the returned
            // path is kept, uppercased.
            if (sz_theme.ToString() == "")
            {
                theme = "";
            }
            else
            {
                theme = Path.GetFileName(sz_theme.ToString()).ToUpper();
            }
            
            // The color is uppercased even when the theme is empty, matching the uppercase
            // comparisons in GetAssemblyVista.
            color = sz_color.ToString().ToUpper();
        }

        /// <summary>
        /// Задать стили для грида
        /// </summary>
        public static void ApplyStyleHooks(GridControl grid)
        {
            Assembly asm = GetAssemblyVista();
            if (asm != null)
            {
                // The grid gets only the resource assembly; its style setting is left as it is, as
                // is the checked list's below.
                grid.ResourceAssembly = asm;
            }
        }

        /// <summary>
        /// Задать стили для чек-листа
        /// </summary>
        public static void ApplyStyleHooks(SmartCheckedListBox list)
        {
            Assembly asm = GetAssemblyVista();
            if (asm != null)
            {
                list.UIStyleResourceAssembly = asm;
            }
        }

        /// <summary>
        /// Задать стили для ToolBar'а
        /// </summary>
        public static void ApplyStyleHooks(SmartToolBar toolBar)
        {
            Assembly asm = GetAssemblyVista();
            if (asm != null)
            {
                toolBar.UIStyle = UIStyle.Silver;
                toolBar.UIStyleResourceAssembly = asm;
            }
        }

        /// <summary>
        /// Задать стили для ExplorerBar'а
        /// </summary>
        public static void ApplyStyleHooks(SmartExplorerTaskPane xceedExplorer)
        {
            Assembly asm = GetAssemblyVista();
            if (asm != null)
            {
                xceedExplorer.UIStyle = UIStyle.Silver;
                xceedExplorer.UIStyleResourceAssembly = asm;
            }
        }

        /// <summary>
        /// Задать стили для StatusBar'а
        /// </summary>
        public static void ApplyStyleHooks(SmartStatusBar statusBar)
        {
            Assembly asm = GetAssemblyVista();
            if (asm != null)
            {
                statusBar.UIStyle = UIStyle.Silver;
                statusBar.UIStyleResourceAssembly = asm;
            }
        }
    }
}
