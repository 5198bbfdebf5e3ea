/*
 * Builds and shows a context menu from a tree of Action objects, asking the controller at build
 * time whether each command is enabled or checked. The menu is rebuilt on every ShowPopupMenu
 * call. _PopulateMenuItem recurses through the actions, tags each leaf item with its Action and
 * wires its Click either to the handler given to the constructor or to menuItem_Click, which
 * passes the command to controller.DoCommand. Images come only from the resource type given to the
 * first constructor; the handler constructor leaves it null, so those menus have no images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;
using GALRIRIX.Common.UI.Base;
using System.Drawing;
using Action = GALRIRIX.Common.UI.Base.Action;
using MenuItem = Xceed.SmartUI.Controls.MenuBar.MenuItem;

namespace GALRIRIX.Common.UI.Helpers
{
    /// <summary>
    /// Класс предназначенный для отображения контекстного меню
    /// </summary>
    public class PopupMenuHelper
    {
        /// <summary>
        /// Список действий
        /// </summary>
        private Action[] actions;
        /// <summary>
        /// Контроллер
        /// </summary>
        private IController controller;
        /// <summary>
        /// Ресурс с изображениями
        /// </summary>
        private Type imageResurce;
        /// <summary>
        /// Обработчика события пункта меню
        /// </summary>
        private SmartItemClickEventHandler handler;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="actions">Список действий</param>
        /// <param name="controller">Контроллер</param>
        /// <param name="imageResurce">Ресурс с изображениями</param>
        public PopupMenuHelper(Action[] actions, IController controller, Type imageResurce)
        {
            // With this constructor handler stays null, so leaf clicks go to menuItem_Click.
            this.controller = controller;
            this.actions = actions;
            this.imageResurce = imageResurce;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="actions">Список действий</param>
        /// <param name="controller">Контроллер</param>
        /// <param name="handler">Обработчик события меню</param>
        public PopupMenuHelper(Action[] actions, IController controller, SmartItemClickEventHandler handler)
        {
            // imageResurce stays null here, so _PopulateMenuItem loads no images for this menu.
            this.handler = handler;
            this.controller = controller;
            this.actions = actions;
        }

        /// <summary>
        /// Заполняем пункт меню подпунктами
        /// </summary>
        /// <param name="dropDownMenu">Сам пункт меню</param>
        /// <param name="actions">Список действий</param>
        private void _PopulateMenuItem(MenuItem dropDownMenu, IEnumerable actions)
        {
            MenuItem item;
            Image image;

            foreach (Action action in actions)
            {
                item = null;

                // Separators get no Tag, no image and no click handler.
                if (action.ActionType == ActionTypes.Empty)
                {
                    item = new SeparatorMenuItem();
                }
                else
                {
                    if (action.SubActions.Count == 0)
                    {
                        // Only actions the controller reports as checked become a CheckMenuItem;
                        // an unchecked command shows as a plain MenuItem, so the check state is
                        // fixed when the menu is built.
                        if (controller.CheckedCommand(action.Command))
                        {
                            item = new CheckMenuItem(action.Title);
                            (item as CheckMenuItem).Checked = true;
                        }
                        else
                        {
                            item = new MenuItem(action.Title);
                        }

                        // menuItem_Click reads the Action back from Tag, so every clickable item
                        // must carry it.
                        item.Tag = action;
                        item.Enabled = controller.EnabledCommand(action.Command);
                        item.Click += handler != null ? handler : this.menuItem_Click;
                    }
                    else
                    {
                        // An action with sub-actions becomes a submenu; it gets no Tag, Enabled or
                        // Click, only the children filled by the recursive call.
                        item = new PopupMenuItem(action.Title);
                        _PopulateMenuItem(item, action.SubActions);
                    }

                    // A null image from the resource leaves the item without one.
                    image = imageResurce != null ? ImageHelper.LoadImageFromResurce(imageResurce, action.ImageName) : null;
                    if (image != null)
                    {
                        item.Image = image;
                    }
                }

                dropDownMenu.Items.Add(item);
            }
        }

        /// <summary>
        /// Отобразить контекстное меню по курсору
        /// </summary>
        public void ShowPopupMenu(Point point)
        {
            if (actions == null) return;

            // The root item is only a holder; its drop-down list is what the user sees.
            PopupMenuItem menuItem = new PopupMenuItem();
            // Populate the main menu.
            this._PopulateMenuItem(menuItem, actions);

            SmartMenuBar menu = new SmartMenuBar();
            menu.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Standard2013;
            menu.Items.Add(menuItem);
            menu.Dock = DockStyle.None;

            // Worked example: with bounds 20x10, left and top margins of 2 and a point of
            // (100,100), the point moves to (75,85), placing the bar up and to the left of it.
            Rectangle rect = menuItem.Bounds;

            point.Offset(-rect.Width - menu.Items.Margins.Left - 3, 
                -rect.Height - menu.Items.Margins.Top - 3);
            menu.Location = point;            

            // With an empty actions array the root has no drop-down and nothing opens.
            if (menuItem.HasDropDown)
            {
                menuItem.OpenDropDown();
            }
        }

        /// <summary>
        /// Shows the menu at the current screen position of the cursor.
        /// </summary>
        public void ShowPopupMenu()
        {
            ShowPopupMenu(System.Windows.Forms.Cursor.Position);
        }

        /// <summary>
        /// Общий обработчик события пункта меню
        /// </summary>
        private void menuItem_Click(object sender, SmartItemClickEventArgs e)
        {
            // The finally block restores the default cursor even when the command throws or the
            // sender is not a MenuItem.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                MenuItem item = sender as MenuItem;
                if (item == null) return;

                controller.DoCommand(((Action)item.Tag).Command);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
