/*
 * Builds the groups of an explorer task pane from IAction lists and tears them down again. Init
 * must be called first with the type whose assembly holds the task icons, since every task image
 * is loaded through that stored type. Plain groups get tasks, drop-down tools for sub-menu
 * actions, or separators. Checked groups get check-box items that paint without a selection
 * highlight. An item is enabled only when it has a handler, so actions with no command appear
 * disabled.
 */
using System;
using System.Collections.Generic;
using Xceed.SmartUI;
using System.Collections;
using System.Resources;
using Xceed.SmartUI.Controls.CheckedListBox;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using System.Drawing;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;

namespace GALRIRIX.Common.UI
{
    public class GALRIRIXCheckedListBoxItem : CheckedListBoxItem
    {
        public GALRIRIXCheckedListBoxItem(string text) : base(text)
        {
        }

        protected override void PaintForeground(SmartItemPaintEventArgs e)
        {
            // Clearing Selected before each paint keeps the item from showing a selection
            // highlight.
            this.Selected = false;
            base.PaintForeground(e);
        }
    }

    public sealed class PaneHelper
    {
        /// <summary>
        /// Shared by all callers; a later Init replaces the icon source for every task built
        /// afterwards.
        /// </summary>
        private static System.Type _type;

        private PaneHelper()
        {
        }

        public static void Init(System.Type type)
        {
            _type = type;
        }

        //SET UP PANE
        public static void SetUpCheckedGroup(Group group, ICollection<IAction> actions, System.EventHandler handler, System.EventHandler handlerOpenMenu)
        {
            // Existing items are removed first, so setting a group up again does not duplicate
            // entries.
            group.Items.Clear();
            foreach (IAction act in actions)
            {
                CreateCheckedTask(group, act, handler);
            }
        }

        public static void SetUpGroup(Group group, ICollection<IAction> actions, SmartItemClickEventHandler handler, System.EventHandler handlerOpenMenu)
        {
            group.Items.Clear();
            foreach (IAction act in actions)
            {
                CreateTask(group, act, handler, handlerOpenMenu);
            }
        }

        /// <summary>
        /// Создание задачи
        /// </summary>
        public static SmartItem CreateTask(Group group, IAction action, SmartItemClickEventHandler handler, System.EventHandler handlerOpenMenu)
        {
            // A null command drops the click handler, which later leaves the task disabled.
            return CreateTask(group, action.Title, action.ImageName, action, action.Command == null ? null : handler, handlerOpenMenu);
        }


        public static SmartItem CreateTask(Group group, string title, string imageName, object tag, SmartItemClickEventHandler handler, System.EventHandler handlerOpenMenu)
        {
            SmartItem item = null;
			// A sub-menu action becomes a drop-down tool; any other action is a plain task below.
			if ((Object)tag is IAction && ((IAction)tag).IsSubMenu)
            {
                item = new MixedTool(title);
                item.OpeningDropDown += handlerOpenMenu;
            }
            else if (title == "-")
            {
                item = new SeparatorMenuItem();
            }
            else
            {
                item = new Task(title);
            }

            item.Tag = tag;
            Image image = IconList.GetImage(imageName, _type);
            if (image != null)
            {
                item.Image = image;
            }

            // Items without a click handler, and all separators, are drawn in black.
            if ((handler != null) && (!(item is SeparatorMenuItem)))
            {
                item.Click += handler;
            }
            else
            {
                item.ForeColor = Color.Black;
            }

			if((Object)tag is IAction)
            {
                if (((IAction)tag).Font != null)
                {
                    item.Font = ((IAction)tag).Font;
                }
            }

            // Enabled depends only on whether a handler was passed; for example, a command-less
            // action coming through the IAction overload gets a null handler and is disabled.
            item.Enabled = !(handler == null);
            group.Items.Add(item);

            return item;
        }

        public static void CreateCheckedTask(Group group, IAction action, System.EventHandler handler)
        {
            CheckedListBoxItem item = new GALRIRIXCheckedListBoxItem(action.Title);
            item.Tag = action;
            if (handler != null)
            {
                item.CheckedChanged += handler;
            }
            // As with tasks, a checked item without a CheckedChanged handler is disabled.
            item.Enabled = !(handler == null);
            group.Items.Add(item);
        }

        /// <summary>
        /// Disposes every top-level pane item, going into groups so their tasks are first unhooked
        /// from the given click handler.
        /// </summary>
        public static void DisposePane(SmartExplorerTaskPane pane, SmartItemClickEventHandler handler)
        {
            foreach (SmartItem item in pane.Items)
            {
                if (item is Group)
                {
                    DisposeGroup(item as Group, handler);
                }
                else
                {
                    item.Dispose();
                }
            }
        }

        private static void DisposeGroup(Group group, SmartItemClickEventHandler handler)
        {
            Task tmp;
            foreach (SmartItem item in group.Items)
            {
                tmp = item as Task;
                if (tmp != null)
                {
                    // Only Task items are unhooked; drop-down tools and separators are just
                    // disposed.
                    tmp.Click -= handler;
                    tmp.Dispose();
                }
                else
                {
                    item.Dispose();
                }
            }
        }
    }
}
