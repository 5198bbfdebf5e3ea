/*
 * Menu item that carries a filter name alongside its displayed text, exposed read-only through
 * FilterName.
 */
using NORROTO;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using LookupTables;
using NORROTO.UIBase;
using NORROTO.UIBase.Icons;

namespace Correspondence
{
    internal class FilterMenuItem : System.Windows.Forms.MenuItem
    {
        private string filterName;

        public string FilterName
        {
            get
            {
                return filterName;
            }
        }

        public FilterMenuItem(string name, string filtername) : base(name)
        {
            filterName = filtername;
        }
    }
}
