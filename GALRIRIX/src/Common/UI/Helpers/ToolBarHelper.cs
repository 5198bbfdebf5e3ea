/*
 * Fills an Xceed toolbar from an array of Action objects and keeps the enabled and checked states
 * of its items in step with the view's controller. SetUpToolBar stores the view in the toolbar's
 * Tag, subscribes to the view state's StateChanged event and maps each action type to a tool. Menu
 * and combo children are built by SetUpMenu and SetUpComboBox. Every clickable item carries its
 * Action in Tag and runs ToolClick, which finds the view through the toolbar's Tag, runs the
 * command on its controller and refreshes nearby items. The two ChangeEnabledAndChecket overloads
 * walk the item tree recursively and ask the controller for each command's state.
 */
using System;
using Xceed.SmartUI.Controls.ToolBar;
using GALRIRIX.Common.UI.Base;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Action = GALRIRIX.Common.UI.Base.Action;

namespace GALRIRIX.Common.UI.Helpers
{
    /// <summary>
    /// Работа с панелью инструментов
    /// </summary>
    public class ToolBarHelper
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        private ToolBarHelper()
        {
        }

        /// <summary>
        /// Расставка панели инструментов
        /// </summary>
        /// <param name="toolBar">Панель инструментов</param>
        /// <param name="actions">Действия</param>
        /// <param name="view">View, для которого строят панель инструментов</param>
        /// <param name="imageResurces">Ресурсы с иконками</param>
        public static void SetUpToolBar(SmartToolBar toolBar, Action[] actions, IView view, Type imageResurces)
        {
            StyleHelper.ApplyStyleHooks(toolBar);

            // ToolClick reads the view back from ParentSmartControl.Tag, so this must be set for
            // clicks to reach a controller.
            toolBar.Tag = view;
            // The state must be a BaseState; any other IState implementation throws an
            // InvalidCastException at this cast.
            BaseState state = (BaseState)view.State;
            // The handler is static and takes the toolbar from the event args, not from this call,
            // so one method serves every toolbar.
            state.StateChanged += new StateChangedEventHandler(state_StateChanged);           
          
            SmartItem item = null;
            foreach (Action action in actions)
            {
                item = null;
                // Action types not listed below leave item null and are skipped.
                switch (action.ActionType)
                {
                    case ActionTypes.Empty:
                        // Separators also carry their Action, so ChangeEnabledAndChecket asks the
                        // controller about their Command too.
                        item = new SeparatorTool();
                        item.Tag = action;
                     break;
                    case ActionTypes.Default:
                        item = new Tool();
                        item.Tag = action;
                        // Key holds the command string on every tool type except separators.
                        item.Key = action.Command;
                        item.ToolTipText = action.Title;
                        item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        item.Click += new SmartItemClickEventHandler(ToolClick);
                        break;
                    case ActionTypes.Checked:
                        item = new CheckTool();
                        item.Tag = action;
                        item.Key = action.Command;
                        item.ToolTipText = action.Title;
                        item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        item.Click += new SmartItemClickEventHandler(ToolClick);
                        break;
                    // Menu and MixedTool tools take their drop-down items from PrSubAction through
                    // SetUpMenu, whose foreach throws on a null array.
                    case ActionTypes.Menu:
                        item = new MenuTool();
                        item.Tag = action;
                        item.Key = action.Command;
                        item.ToolTipText = action.Title;
                        item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        item.Click += new SmartItemClickEventHandler(ToolClick);
                        SetUpMenu(item, action.PrSubAction, imageResurces);
                        break;
                    case ActionTypes.MixedTool:
                        item = new MixedTool();
                        item.Tag = action;
                        item.Key = action.Command;
                        item.ToolTipText = action.Title;
                        item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        item.Click += new SmartItemClickEventHandler(ToolClick);
                        SetUpMenu(item, action.PrSubAction, imageResurces);
                        break;
                    // Text box and combo tools show the title as their Text rather than as a
                    // tooltip.
                    case ActionTypes.TextBox:
                        item = new TextBoxTool();
                        item.Tag = action;
                        item.Key = action.Command;
                        item.Text = action.Title;
                        item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        item.Click += new SmartItemClickEventHandler(ToolClick);
                        break;
                    case ActionTypes.ComboBox:
                        item = new ComboBoxTool();
                        item.Tag = action;
                        item.Key = action.Command;
                        item.Text = action.Title;
                        item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        // The combo box is sized to the layout in both directions.
                        item.FitWidthToLayout = true;
                        item.FitHeightToLayout = true;
                        item.Click += new SmartItemClickEventHandler(ToolClick);
                        SetUpComboBox(item, action.PrSubAction);
                        break;
                }

                if (item != null)
                {
                    toolBar.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Событие клика по элементу toolBar'а
        /// </summary>
        private static void ToolClick(object sender, SmartItemClickEventArgs e)
        {
            // If the control's Tag is not an IView, the click does nothing.
            IView view = e.Item.ParentSmartControl.Tag as IView;
            if (view == null) return;

            view.Controller.DoCommand(((Action)e.Item.Tag).Command);

            if (e.Item != null)
            {
                // Only the items under the clicked item's parent are refreshed; when ParentItem is
                // null the overload returns at once, and the rest of the toolbar waits for a state
                // change.
                ChangeEnabledAndChecket(e.Item.ParentItem, view);
            }
        }

        /// <summary>
        /// Событие изменения состояния
        /// </summary>
        private static void state_StateChanged(object sender, StateChangedEventArgs e)
        {
            // Only this key triggers a refresh; the sender must be the IState and Args the toolbar
            // to refresh.
            if (e.Key != "CurrentItemChanged_ToolBar")
                return;

            IState state = sender as IState;
            // If Args is not a SmartToolBar this is null, and the refresh below returns at once.
            SmartToolBar toolBar = e.Args as SmartToolBar;

            ChangeEnabledAndChecket(toolBar, state.View);
        }

        /// <summary>
        /// Обновление неактивных элементов на панели ToolBar'а
        /// </summary>
        public static void ChangeEnabledAndChecket(SmartToolBar toolBar, IView view)
        {
            if (toolBar == null) return;

            foreach (SmartItem item in toolBar.Items)
            {
                // Items not tagged with an Action keep their state, but their children are still
                // visited.
                if (item.Tag is Action)
                {
                    item.Enabled = view.Controller.EnabledCommand((item.Tag as Action).Command);
                    // Top-level Checked actions are built as CheckTool in SetUpToolBar, which is
                    // the type this cast expects.
                    if ((item.Tag as Action).ActionType == ActionTypes.Checked)
                    {
                        (item as CheckTool).Checked = view.Controller.CheckedCommand((item.Tag as Action).Command);
                    }
                }

                // Children, such as the menu entries of Menu and MixedTool tools, are handled by
                // the SmartItem overload.
                if (item.Items.Count > 0)
                {
                    ChangeEnabledAndChecket(item, view);
                }
            }
        }
        /// <summary>
        /// Обновление неактивных элементов на панели ToolBar'а
        /// </summary>
        public static void ChangeEnabledAndChecket(SmartItem item, IView view)
        {
            if (item == null) return;

            foreach (SmartItem tmpItem in item.Items)
            {
                if (tmpItem.Tag is Action)
                {
                    tmpItem.Enabled = view.Controller.EnabledCommand((tmpItem.Tag as Action).Command);
                    // Nested Checked actions are built as CheckMenuItem by SetUpMenu, so this
                    // overload casts to that type rather than CheckTool.
                    if ((tmpItem.Tag as Action).ActionType == ActionTypes.Checked)
                    {
                        (tmpItem as CheckMenuItem).Checked = view.Controller.CheckedCommand((tmpItem.Tag as Action).Command);
                    }
                }

                // Recursion follows the item tree to any depth, covering submenus built from
                // nested PrSubAction arrays.
                if (tmpItem.Items.Count > 0)
                {
                    ChangeEnabledAndChecket(tmpItem, view);
                }
            }
        }

        /// <summary>
        /// Расставляем элементы для меню
        /// </summary>
        private static void SetUpMenu(SmartItem item, Action[] actions, Type imageResurces)
        {
            SmartItem tmp_item = null;

            foreach (Action action in actions)
            {
                tmp_item = null;
                // Inside menus the mapping differs from the toolbar: Menu becomes a PopupMenuItem,
                // MixedTool becomes a Tool with its own children, and TextBox or ComboBox actions
                // are dropped; none of these items gets a Key.
                switch (action.ActionType)
                {
                    case ActionTypes.Empty:
                        tmp_item = new SeparatorMenuItem();
                        tmp_item.Tag = action;
                        break;
                    case ActionTypes.Default:
                        tmp_item = new MenuItem(action.Title);
                        tmp_item.Tag = action;
                        tmp_item.ToolTipText = action.Title;
                        tmp_item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        // Nested items share ToolClick, which looks up the view through
                        // ParentSmartControl.Tag.
                        tmp_item.Click += new SmartItemClickEventHandler(ToolClick);
                        break;
                    case ActionTypes.Checked:
                        tmp_item = new CheckMenuItem(action.Title);
                        tmp_item.Tag = action;
                        tmp_item.ToolTipText = action.Title;
                        tmp_item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        tmp_item.Click += new SmartItemClickEventHandler(ToolClick);
                        break;
                    case ActionTypes.Menu:
                        tmp_item = new PopupMenuItem(action.Title);
                        tmp_item.Tag = action;
                        tmp_item.ToolTipText = action.Title;
                        tmp_item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        tmp_item.Click += new SmartItemClickEventHandler(ToolClick);
                        SetUpMenu(tmp_item, action.PrSubAction, imageResurces);
                        break;
                    case ActionTypes.MixedTool:
                        tmp_item = new Tool(action.Title);
                        tmp_item.Tag = action;
                        tmp_item.ToolTipText = action.Title;
                        tmp_item.Image = ImageHelper.LoadImageFromResurce(imageResurces, action.ImageName);
                        tmp_item.Click += new SmartItemClickEventHandler(ToolClick);
                        SetUpMenu(tmp_item, action.PrSubAction, imageResurces);
                        break;
                }

                if (tmp_item != null)
                {
                    item.Items.Add(tmp_item);
                }
            }
        }

        /// <summary>
        /// Расставляем элементы для combo
        /// </summary>
        private static void SetUpComboBox(SmartItem item, Action[] actions)
        {
            SmartItem tmp_item = null;

            foreach (Action action in actions)
            {
                tmp_item = null;
                // Only Default actions become combo entries; every other type is left out.
                switch (action.ActionType)
                {
                    case ActionTypes.Default:
                        tmp_item = new ComboBoxItem(action.Title);
                        tmp_item.Tag = action;
                        // The entry's Key is the command and its Tag the Action, so ToolClick runs
                        // that command when the entry is clicked.
                        tmp_item.Key = action.Command;
                        tmp_item.ToolTipText = action.Title;
                        tmp_item.Click += new SmartItemClickEventHandler(ToolClick);
                        break;
                }

                if (tmp_item != null)
                {
                    item.Items.Add(tmp_item);
                }
            }
        }
    }
}
