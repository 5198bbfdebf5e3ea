/*
 * Field-level attribute that tags a field with a page name fixed at construction, plus optional
 * settable strings for state, content, toolbox, toolbar, status bar and detail. Each optional
 * value stays null unless it is named in the usage, so [Page("X", State = "S")] leaves Content
 * null.
 */
using System;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for PageAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PageAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor; Name has no setter, so the page name is a required
        /// positional argument.
        /// </summary>
        private string _Name;
        private string _State;

        private string _Content;
        private string _Toolbox;
        private string _Toolbar;
        private string _Statusbar;
        private string _Detail;

        public PageAttribute(string name)
        {
            _Name = name;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public string Toolbox
        {
            get { return _Toolbox; }
            set { _Toolbox = value; }
        }

        public string Toolbar
        {
            get { return _Toolbar; }
            set { _Toolbar = value; }
        }

        public string Statusbar
        {
            get { return _Statusbar; }
            set { _Statusbar = value; }
        }

        public string Detail
        {
            get { return _Detail; }
            set { _Detail = value; }
        }
    }
}
