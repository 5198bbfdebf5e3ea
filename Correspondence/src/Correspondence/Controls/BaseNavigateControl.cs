using NORROTO;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Correspondence.Controllers;
using NORROTO.UIBase;
using Correspondence.Navigators;
using Correspondence.Views;
using LookupTables;

namespace Correspondence.Controls
{
    /// <summary>
    /// Базовый класс для контрола переходов
    /// </summary>
    public class BaseNavigateControl : System.Windows.Forms.UserControl
    {
        protected const string menuTitle = "...";   //Название ссылки на меню

        /// <summary>
        /// NavigatorArguments на текущем уровне в истории переходов
        /// </summary>
        protected NavigatorArguments arg;
        /// <summary>
        /// Стэк переходов
        /// </summary>
        protected NavigatorHistrory history;
        /// <summary>
        /// Контроллер для контрола переходов
        /// </summary>       
        protected NavigateController _Controller;
        /// <summary>
        /// Коллекция прав доступа
        /// </summary>
        protected ICollection _menuActions;
        /// <summary>
        /// Список контролов
        /// </summary>
        protected ArrayList _Controls;
        /// <summary>
        /// Holds the visible trail steps; rebuilt on every call to CheckHideControls.
        /// </summary>
        System.Windows.Forms.Panel pnlContainer;
        System.ComponentModel.Container components = null;
        ArrowLinkLabel lnkMenu;

        /// <summary>
        /// When the flag is set, the window handle is recreated under the new parent each time the
        /// control is re-parented.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (UseOnParentChangedToFixBugWithParkingWindow && this.Parent != null)
            {
                CreateParams.Parent = this.Parent.Handle;
                this.RecreateHandle();
            }

            base.OnParentChanged(e);
        }

        public NavigateController Controller
        {
            get
            {
                return _Controller;
            }
        }

        /// <summary>
        /// Public field so a host can switch off the handle re-creation done in OnParentChanged.
        /// </summary>
        public bool UseOnParentChangedToFixBugWithParkingWindow = true;

        /// <summary>
        /// Конструктор
        /// </summary>
        public BaseNavigateControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="state"></param>
        /// <param name="navigator"></param>
        public BaseNavigateControl(NORROTOListState state, GALRIRIX.UIProcess.IPageNavigator navigator)
        {
            InitializeComponent();
            history = state.MyHistory;
            // With an empty history the controller is built from the passed navigator; otherwise
            // from the navigator of the top history entry, and arg stays null.
            if (history.Histrory.Count == 0)
            {
                _Controller = new NavigateController(navigator, state);
                return;
            }
            arg = history.Histrory.Peek() as NavigatorArguments;
            _Controller = new NavigateController(arg.PageNavigator, state);
        }
        /// <summary>
        /// Загрузка данных
        /// </summary>
        public virtual void DataLoad(int maxWidth)
        {

        }

        protected ArrowLinkLabel MenuControl
        {
            get
            {
                return lnkMenu;
            }
        }

        /// <summary>
        /// Обработка нажатия на ссылку
        /// </summary>
        protected void lnkMenu_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Null until CheckHideControls builds the overflow menu link.
            if (MenuControl == null)
                return;

            // Menu entries are the actions of the steps moved out of the trail.
            ContextMenuBuilder menu = new ContextMenuBuilder(_menuActions, (ICommandTarget)Controller);
            menu.ShowAt(PointToScreen(MenuControl.GetPointToShowMenu()));
        }



        /// <summary>
        /// Создать контрол
        /// </summary>
        protected void FillControls(string text, string command, int i, int count)
        {
            // The first step is plain text; later steps are links whose command ends in count - i,
            // e.g. i = 1 of 3 gives command + "2".
            if (i == 0)
            {
                _Controls.Add(ArrowLinkLabel.GetControl(text));
                return;
            }
            _Controls.Add(ArrowLinkLabel.GetControl(text, this._Controller, command + (count - i).ToString()));

        }

        /// <summary>
        /// Получить ширину всех контролов
        /// </summary>
        /// <returns>Ширина</returns>
        private int GetWidthControls()
        {
            int width = 0;
            foreach (ArrowLinkLabel control in _Controls)
            {
                width += control.GetWidth();
            }
            return width;
        }

        /// <summary>
        /// Добавить контролы для показа или скрыть их и вернуть колекцию прав для доступа
        /// </summary>
        protected IList CheckHideControls(int maxWidth)
        {
            pnlContainer.Controls.Clear();
            // Re-adds the panel because DataLoad clears this control's children.
            this.Controls.Add(pnlContainer);
            IList actions = new ArrayList();
            int widthControls = GetWidthControls();

            // A single step is never moved to the menu; if it is too wide it is cut to maxWidth
            // and a "…" marker is added.
            if (widthControls <= maxWidth || _Controls.Count == 1)
            {
                foreach (ArrowLinkLabel control in _Controls)
                {
                    if (widthControls > maxWidth)
                    {
                        control.Size = new Size(maxWidth, control.Size.Height);
                        pnlContainer.Controls.Add(ArrowLinkLabel.GetControl());
                    }
                    pnlContainer.Controls.Add(control);
                }
            }
            else
            {
                int count = _Controls.Count;
                ArrowLinkLabel tempControl = null;

                // The menu link is created before any step is removed, so its width counts in the
                // very first check.
                lnkMenu = ArrowLinkLabel.GetControl(menuTitle, new LinkLabelLinkClickedEventHandler(lnkMenu_LinkClicked));
                // Steps are removed from just before the last one backwards, keeping the first and
                // last; e.g. with 5 steps index 3 goes, then 2, then 1.
                while (widthControls > maxWidth && count >= 2)
                {
                    // At two steps the second one goes into the menu, and the menu link is rebuilt
                    // without its arrow since it now follows the first step directly.
                    if (count == 2)
                    {
                        tempControl = _Controls[1] as ArrowLinkLabel;
                        _Controls.RemoveAt(1);
                        actions.Add(tempControl.GetAction());
                        lnkMenu = ArrowLinkLabel.GetControl(menuTitle, new LinkLabelLinkClickedEventHandler(lnkMenu_LinkClicked), true);
                        widthControls = GetWidthControls() + lnkMenu.GetWidth();
                        // If the first step and the menu still do not fit, the first step is
                        // narrowed to leave room for a "…" marker.
                        if (widthControls > maxWidth)
                        {
                            ArrowLinkLabel control = ArrowLinkLabel.GetControl();
                            ArrowLinkLabel firstControl = _Controls[0] as ArrowLinkLabel;
                            firstControl.Size = new Size(maxWidth - control.Size.Width, firstControl.Size.Height);
                            pnlContainer.Controls.Add(control);
                        }
                    }
                    else
                    {
                        tempControl = _Controls[count - 2] as ArrowLinkLabel;
                        _Controls.RemoveAt(count - 2);
                        // Inserted at the front because removal runs backwards, keeping actions in
                        // trail order.
                        actions.Insert(0, tempControl.GetAction());
                        widthControls = GetWidthControls() + lnkMenu.GetWidth();
                    }
                    count = _Controls.Count;
                }

                // With several steps the menu link is added just before the last step; with one
                // step it is added after it.
                for (int i = 0; i < count; i++)
                {
                    if (count != 1)
                    {
                        if (i == count - 1)
                        {
                            pnlContainer.Controls.Add(lnkMenu);
                        }
                    }
                    pnlContainer.Controls.Add(_Controls[i] as ArrowLinkLabel);

                    if (count == 1)
                    {
                        pnlContainer.Controls.Add(lnkMenu);
                    }
                }
            }

            return actions;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(4, 3);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(146, 147);
            this.pnlContainer.TabIndex = 1;
            // 
            // BaseNavigateControl
            // 
            this.Controls.Add(this.pnlContainer);
            this.DockPadding.Left = 4;
            this.DockPadding.Top = 3;
            this.Name = "BaseNavigateControl";
            this.ResumeLayout(false);

        }
        #endregion
    }


    /// <summary>
    /// Контрол для переходов для писем избранного
    /// </summary>
    public class AllLetterNavigateControl : BaseNavigateControl
    {
        System.ComponentModel.Container components = null;

        /// <summary>
        /// Конструктор
        /// </summary>
        public AllLetterNavigateControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="state"></param>
        /// <param name="navigator"></param>
        public AllLetterNavigateControl(NORROTOListState state, GALRIRIX.UIProcess.IPageNavigator navigator)
            : base(state, navigator)
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        public override void DataLoad(int maxWidth)
        {
            this.SuspendLayout();
            // Rebuilds the whole trail from history each time it is called.
            _Controls = new ArrayList();
            this.Controls.Clear();

            // Stack.ToArray returns entries from the newest to the oldest, so index 0 is the
            // current level.
            object[] arr = history.Histrory.ToArray();
            int length = arr.Length;

            for (int i = 0; i < length; i++)
            {
                NavigatorArguments arg = arr[i] as NavigatorArguments;
                if (arg.Item is IGroupBase)
                {
                    // Only group entries add steps; count is how many entries lie after this one.
                    DataLoad(arg, arr, i, length - i - 1);
                }
            }
            // The root "All letters" step is a link only when there is history to go back through.
            if (length == 0)
            {
                _Controls.Add(ArrowLinkLabel.GetControl("Все письма", true));
            }
            else
            {
                _Controls.Add(ArrowLinkLabel.GetControl("Все письма", _Controller, "GotoUpperLevelLetter", true));
            }

            _menuActions = CheckHideControls(maxWidth);
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="arg">Аргумент</param>
        /// <param name="arr">Массив аргументов</param>
        /// <param name="index">Индекс</param>
        /// <param name="count">Количество контролов</param>
        private void DataLoad(NavigatorArguments arg, object[] arr, int index, int count)
        {
            // The newest entry gives the current folder name as plain text.
            IGroupBase group = (IGroupBase)arg.Item;
            if (index == 0)
            {
                _Controls.Add(ArrowLinkLabel.GetControl(group.GroupName));
            }

            // At depth 0 no link step is added for this entry.
            if (arg.Depth == 0)
            {
                return;
            }
            // + 1 уровень и будем уже в прошлой папке, без InBox и OutBox, ходили с её уровня, 
            // поэтому взять с 1 уровня дальше, а именно с +1 уровня
            arg = arr[index + 1] as NavigatorArguments;
            group = (IGroupBase)arg.Item;
            _Controls.Add(ArrowLinkLabel.GetControl(group.GroupName, _Controller, "GotoLetterPrefix" + count.ToString()));

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // AllLetterNavigateControl
            // 
            this.Name = "AllLetterNavigateControl";
            this.Size = new System.Drawing.Size(514, 23);
        }
        #endregion
    }

    /// <summary>
    /// Контрол переходов по папкам в окне выбора контакта
    /// </summary>
    public class ContactNavigateControl : BaseNavigateControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ContactNavigateControl()
        {
            this.Name = "ContactNavigateControl";
            this.Size = new System.Drawing.Size(514, 23);
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="parents">Папки, в которые вошли, от верхней к текущей</param>
        /// <param name="maxWidth">Ширина</param>
        /// <param name="handler">Обработчик выбора папки</param>
        internal void Initialize(IList parents, int maxWidth, FormCntrLookup.ParentGroupHandler handler)
        {
            this.SuspendLayout();
            // As in AllLetterNavigateControl: the current folder first as plain text, then the
            // folders above it as links, then the root, which goes back to the top (no folder).
            _Controls = new ArrayList();
            this.Controls.Clear();

            int length = parents.Count;
            for (int i = length - 1; i >= 0; i--)
            {
                IGroupBase group = (IGroupBase)parents[i];
                if (i == length - 1)
                    _Controls.Add(ArrowLinkLabel.GetControl(group.GroupName));
                else
                    _Controls.Add(ArrowLinkLabel.CreateGroupLabel(group.GroupName, handler, group, false));
            }
            if (length == 0)
                _Controls.Add(ArrowLinkLabel.GetControl("Адресная книга", true));
            else
                _Controls.Add(ArrowLinkLabel.CreateGroupLabel("Адресная книга", handler, null, true));

            _menuActions = CheckHideControls(maxWidth);
            this.ResumeLayout(true);
        }
    }
}
