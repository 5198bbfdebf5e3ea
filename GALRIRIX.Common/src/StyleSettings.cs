/*
 * Picks the SmartUI style from the file name of the current Windows visual style, and falls back
 * to a fixed style when the lookup fails.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Xceed.SmartUI.Controls.ExplorerBar;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.CheckedListBox;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.ListView;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.Grid;
using System.Drawing.Imaging;
using GALRIRIX.Common.UI;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI.Controls.ColorCheckedListBox;
using Xceed.SmartUI.Controls.ColorListBox;
using Xceed.SmartUI.Controls.ColorComboBox;
using Xceed.SmartUI.Controls.ColorTaskPane;
using Xceed.SmartUI.Controls.Ribbon;
using Xceed.SmartUI.UIStyle;

namespace GALRIRIX.Common
{
    public class StyleSettings
    {
        public static UIStyle GetStyle()
        {
            try
            {
                // Each buffer gets a capacity of 260 characters, matching the size passed with it
                // to the theme query.
                StringBuilder szColorName = new StringBuilder(260);
                StringBuilder szTheme = new StringBuilder(260);
                StringBuilder szSize = new StringBuilder(260);
                WinAPI.GetCurrentThemeName(szTheme, 260, szColorName, 260, szSize, 260);
                // Lower-casing lets the suffix test ignore case.
                string lower = szTheme.ToString().ToLower();
                // An empty name or one ending in aero.msstyles maps to WindowsXP; every other
                // theme maps to Office2007.
                if (lower.Length == 0 || lower.EndsWith("aero.msstyles"))
                    return UIStyle.WindowsXP;
                else
                    return UIStyle.Office2007;
            }
            catch
            {
                // Any exception during the query or the check gives the same WindowsXP style as
                // the empty-name case.
                return UIStyle.WindowsXP;
            }
        }
    }
}
