/*
 * Fills a SmartUI menu item with entries built from a tree of IAction objects, asking the
 * controller for each command's checked and enabled state. Leaf actions run their command through
 * the controller on click unless a custom click handler was supplied. Actions with sub-actions
 * become pop-up items filled recursively. FillMenu clears the target first, so calling it again
 * rebuilds the menu with current command state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI;
using System.Windows.Forms;
using System.Drawing;
using MenuItem = Xceed.SmartUI.Controls.MenuBar.MenuItem;

namespace GALRIRIX.Common.UI
{
    public class MenuHelper
    {
        /// <summary>
        /// Top-level actions; every element is cast to IAction by the fill loop.
        /// </summary>
        protected IEnumerable actions;
        //MAIN PART=======================================
        protected IController controller;

        /// <summary>
        /// Optional click handler; when set it replaces the built-in one that calls DoCommand.
        /// </summary>
        protected SmartItemClickEventHandler handler;

        /// <summary>
        /// Type whose assembly and namespace locate the menu icons.
        /// </summary>
        private System.Type _typeIcons;

        #region Constructors
        public MenuHelper(IEnumerable actions, IController controller, System.Type typeIcons)
        {
            this.controller = controller;
            this.actions = actions;
            _typeIcons = typeIcons;
        }

        public MenuHelper(IEnumerable actions, IController controller, SmartItemClickEventHandler handler, System.Type typeIcons) : this(actions, controller, typeIcons)
        {
            this.handler = handler;
        }
        #endregion

        #region Protected Part
        protected void _PopulateMenuItem(SmartItem dropDownMenu, IEnumerable actions)
        {
            MenuItem menuItem = null;

            foreach (IAction action in actions)
            {
                // A title of exactly "-" becomes a separator, with no tag, handler or image.
                if (action.Title == "-")
                {
                    //добавляем разделитель
                    menuItem = new SeparatorMenuItem();
                }
                else
                {
                    if (action.SubActions == null)
                    {
                        //MAIN PART
                        if (controller.IsCommandChecked(action.Command))
                        {
                            menuItem = new CheckMenuItem(action.Title);
                            (menuItem as CheckMenuItem).Checked = true;
                        }
                        else
                        {
                            menuItem = new MenuItem(action.Title);
                        }
                        // The action is kept in the tag so the click handler can recover its
                        // command.
                        menuItem.Tag = action;
                        //MAIN PART
                        menuItem.Enabled = controller.IsCommandEnabled(action.Command);
                        
                        menuItem.Click += handler == null ? new SmartItemClickEventHandler(menuItem_Click) : handler;
                        if (action.Font != null)
                        {
                            menuItem.Font = action.Font;
                        }
                    }
                    else
                    {
                        menuItem = new PopupMenuItem(action.Title);
                        // Sub-menus are filled by the same rules, to any depth; the pop-up item's
                        // own command is not queried or wired.
                        _PopulateMenuItem(menuItem, action.SubActions);
                    }

                    // A missing icon resource yields null and leaves the item without an image.
                    Image image = IconList.GetImage(action.ImageName, _typeIcons);
                    if (image != null)
                    {
                        menuItem.Image = image;
                    }
                }
                dropDownMenu.Items.Add(menuItem);
            }
        }
        #endregion

        public void FillMenu(SmartItem dropDownMenu)
        {
            dropDownMenu.Items.Clear();
            _PopulateMenuItem(dropDownMenu, actions);
        }

        private void menuItem_Click(object sender, SmartItemClickEventArgs e)
        {
            // The wait cursor shows while the command runs and is reset even if it throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                MenuItem item = sender as MenuItem;
                if (item != null)
                {
                    controller.DoCommand((item.Tag as IAction).Command);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
