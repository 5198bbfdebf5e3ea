/*
 * Shows a context menu at a screen point, built from a tree of IAction objects. The controller
 * decides each item's checked and enabled state, and leaf clicks go to DoCommand unless a custom
 * handler is given. Sub-actions become nested pop-ups. The menu lives in a new undocked
 * SmartMenuBar, offset up and left from the point, and its top item's drop-down is then opened.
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
    public class PopupMenuHelper
    {
        private IEnumerable actions;
        private IController controller;
        private SmartItemClickEventHandler handler;
        private System.Type _type;

        #region Constructors
        public PopupMenuHelper(IEnumerable actions, IController controller, System.Type typeIcons)
        {
            this.controller = controller;
            this.actions = actions;
            _type = typeIcons;
        }

        public PopupMenuHelper(IEnumerable actions, IController controller, SmartItemClickEventHandler handler, System.Type typeIcons): this(actions, controller, typeIcons)
        {
            this.handler = handler;
        }
        #endregion

        #region Protected Part
        private void _PopulateMenuItem(MenuItem dropDownMenu, IEnumerable actions)
        {
            MenuItem menuItem = null;

            foreach (IAction action in actions)
            {
                menuItem = null;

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
                        _PopulateMenuItem(menuItem, action.SubActions);
                    }

                    // Icons come from the manifest resources of the type given as typeIcons; a
                    // missing resource leaves the item without an image.
                    Image image = IconList.GetImage(action.ImageName, _type);
                    if (image != null)
                    {
                        menuItem.Image = image;
                    }
                }
                dropDownMenu.Items.Add(menuItem);
            }
        }
        #endregion

        public void ShowPopupMenu(Point point)
        {
            // With no actions, no menu bar is created and nothing is shown.
            if (actions == null)
                return;

            PopupMenuItem menu = new PopupMenuItem();
            _PopulateMenuItem(menu, actions);

            SmartMenuBar menuBar = new SmartMenuBar();
            // This bar always uses the Office2003 style, whatever StyleSettings would pick.
            menuBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
            menuBar.Items.Add(menu);
            menuBar.Dock = DockStyle.None;

            // The offset moves the bar up and left by the item's size plus the item margins and 3
            // pixels; for example, an 80 by 20 item with margins of 2 moves a point at (500, 300)
            // to (415, 275).
            int width = menu.Bounds.Width;
            int x = -width - menuBar.Items.Margins.Left - 3;
            int height = menu.Bounds.Height;
            int y = -height - menuBar.Items.Margins.Top - 3;

            point.Offset(x, y);
            menuBar.Location = point;

            // Only the drop-down is opened; the bar itself is not added to any form here.
            if (menu.HasDropDown)
            {
                menu.OpenDropDown();
            }
        }

        /// <summary>
        /// Opens the menu at the current mouse position in screen coordinates.
        /// </summary>
        public void ShowPopupMenu()
        {
            ShowPopupMenu(Cursor.Position);
        }

        private void menuItem_Click(object sender, SmartItemClickEventArgs e)
        {
            // Wait cursor during the command, restored in finally even when DoCommand throws.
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
