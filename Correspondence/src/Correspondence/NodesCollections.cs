/*
 * Builds Xceed SmartUI menus from lists of actions. Leaf actions in command menus run through an
 * ICommandTarget. Parent-group entries call their ParentAction handler, and sender entries set
 * CurrentSender and update a LinkLabel. MenuBuilderBase builds the items and handles their clicks.
 * ContextMenuBuilder chooses one of the three builders and shows the result as a popup near a
 * point. Which builder applies depends on how the instance was constructed, so the action list
 * must hold the types that builder casts to.
 */
using NORROTO;
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using NORROTO.UIBase;
using NORROTO.UIBase.Icons;
using LookupTables;
using GALRIRIX.Economic.Subjects;

namespace Correspondence
{
    /// <summary>
    /// Plain holder for two strings with public fields.
    /// </summary>
    internal class NamePair
	{
		public string First;
		public string Second;

        public NamePair() { }

		public NamePair(string First, string Second)
		{
			this.First = First;
			this.Second = Second;
		}
	}

    internal class MenuBuilderBase
    {
        protected IEnumerable actions;
        protected ICommandTarget controller;
        protected SmartItemClickEventHandler clickHandler;
        protected LinkLabel linkLabel;

        /// <summary>
        /// Each constructor fills a different subset of fields: command menus need controller, an
        /// optional handler replaces the default click, and sender menus need linkLabel.
        /// </summary>
        public MenuBuilderBase(IEnumerable actions, ICommandTarget controller)
        {
            this.controller = controller;
            this.actions = actions;
        }

        public MenuBuilderBase(IEnumerable actions, ICommandTarget controller, SmartItemClickEventHandler handler)
        {
            this.clickHandler = handler;
            this.controller = controller;
            this.actions = actions;
        }

        public MenuBuilderBase(IEnumerable actions, LinkLabel label)
        {
            this.linkLabel = label;
            this.actions = actions;
        }

        /// <summary>
        /// Recursive builder: a title of "-" makes a separator, an action with SubActions becomes a
        /// popup filled by a recursive call, and any other action becomes a leaf whose checked and
        /// enabled state come from controller, so controller must be non-null here.
        /// </summary>
        protected void BuildMenuItems(SmartItem item, IEnumerable actions)
        {
            Xceed.SmartUI.Controls.MenuBar.MenuItem menuitem = null;
            foreach (NORROTO.UIBase.Action e in actions)
            {
                if (e.Title == "-")
                {
                    menuitem = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
                }
                else
                {
                    if (e.SubActions == null)
                    {
                        if (this.controller.IsCommandChecked(e.Command))
                        {
                            menuitem = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem(e.Title);
                            ((Xceed.SmartUI.Controls.MenuBar.CheckMenuItem)menuitem).Checked = true;
                        }
                        else
                        {
                            menuitem = new Xceed.SmartUI.Controls.MenuBar.MenuItem(e.Title);
                        }
                        menuitem.Tag = e;
                        menuitem.Enabled = this.controller.IsCommandEnabled(e.Command);
                        // A handler given to the constructor replaces the default, which sends the
                        // tagged action's Command to controller.DoCommand.
                        menuitem.Click += (clickHandler != null) ? clickHandler : new SmartItemClickEventHandler(this.SmartMenuControl_Click_1);

                        if (e.Font != null)
                        {
                            menuitem.Font = (Font)e.Font;
                        }
                    }
                    else
                    {
                        menuitem = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem(e.Title);
                        BuildMenuItems(menuitem, e.SubActions);
                    }
                    // Separators skip this lookup; popups and leaves get an icon only when
                    // IconList returns an image.
                    Image im = IconList.GetImage(e.ImageName);

                    if (im != null)
                    {
                        menuitem.Image = im;
                    }
                }
                item.Items.Add(menuitem);
            }
        }

		/// <summary>
		/// One enabled item per ParentAction; clicking it calls the action's updateHandler with its
		/// parentGroup.
		/// </summary>
		protected void BuildParentItems(SmartItem item, IEnumerable links)
		{
            Xceed.SmartUI.Controls.MenuBar.MenuItem menuitem = null;
            foreach (ParentAction e in links)
            {
                menuitem = new Xceed.SmartUI.Controls.MenuBar.MenuItem(e.Title);
                menuitem.Tag = e;
                menuitem.Enabled = true;
                menuitem.Click += new SmartItemClickEventHandler(this.Chapter_Click);

                if (e.Font != null)
                {
                    menuitem.Font = (Font)e.Font;
                }
                item.Items.Add(menuitem);
            }
		}

		/// <summary>
		/// Starts with an italic placeholder item whose Tag is null, then adds one item per member,
		/// skipping members whose GlobalName is null.
		/// </summary>
		protected void BuildSelectItems(SmartItem item, IEnumerable links)
		{
            Xceed.SmartUI.Controls.MenuBar.MenuItem menuitem = null;

            menuitem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("не выбран ");
            menuitem.Tag = null;
            menuitem.Enabled = true;
            menuitem.Click += (clickHandler != null) ? clickHandler : new SmartItemClickEventHandler(this.SenderMenu_Click);
            menuitem.Font = new Font("Tahoma", 8.25f, FontStyle.Italic);
            item.Items.Add(menuitem);

            foreach (IEconomicMember link in links)
            {
                if (link.GlobalName != null)
                {
                    menuitem = new Xceed.SmartUI.Controls.MenuBar.MenuItem(link.GlobalName);
                    menuitem.Tag = link;
                    menuitem.Enabled = true;
                    menuitem.Click += (clickHandler != null) ? clickHandler : new SmartItemClickEventHandler(this.SenderMenu_Click);
                    item.Items.Add(menuitem);
                }
            }
		}

		/// <summary>
		/// Clears the item first so repeated calls replace the menu instead of appending
		/// duplicates.
		/// </summary>
		public void RebuildMenu(SmartItem item)
		{
			item.Items.Clear();
			BuildMenuItems(item, this.actions);
		}

		private void Chapter_Click(object sender, SmartItemClickEventArgs e)
		{
            // The finally block restores the default cursor even if the handler throws.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                Xceed.SmartUI.Controls.MenuBar.MenuItem item = sender as Xceed.SmartUI.Controls.MenuBar.MenuItem;
                if (item != null)
                {
                    ParentAction action = (ParentAction)item.Tag;
                    action.updateHandler(action.parentGroup);
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
		}

		private void SmartMenuControl_Click_1(object sender, SmartItemClickEventArgs e)
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                Xceed.SmartUI.Controls.MenuBar.MenuItem item = sender as Xceed.SmartUI.Controls.MenuBar.MenuItem;
                if (item != null)
                {
                    this.controller.DoCommand(((NORROTO.UIBase.Action)item.Tag).Command);
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
		}

		private void SenderMenu_Click(object sender, SmartItemClickEventArgs e)
		{
            Xceed.SmartUI.Controls.MenuBar.MenuItem item = sender as Xceed.SmartUI.Controls.MenuBar.MenuItem;
            // The placeholder's null Tag clears CurrentSender.Sender; a member that is not an
            // IUser throws InvalidCastException, and linkLabel is set only by the LinkLabel
            // constructor.
            CurrentSender.Sender = (IUser)item.Tag;
            linkLabel.Text = String.Empty;
            linkLabel.Text = item.Text;

            // Index 0 is the placeholder from BuildSelectItems, so the label turns italic to match
            // it.
            if( item.Index == 0 )
            {
                linkLabel.Font = new Font( "Tahoma", 8.25f, FontStyle.Italic );
            }
            else
            {
                linkLabel.Font = new Font( "Tahoma", 8.25f );
            }
		}
	}

    internal class ContextMenuBuilder : MenuBuilderBase
    {
        public ContextMenuBuilder(IEnumerable actions, ICommandTarget controller) : base(actions, controller)
        {
        }

        public ContextMenuBuilder(IEnumerable actions, ICommandTarget controller, SmartItemClickEventHandler handler) : base(actions, controller, handler)
        {
        }
        public ContextMenuBuilder(IEnumerable actions, LinkLabel label) : base(actions, label)
        {
        }

        public void ShowAt(Point pnt)
        {
            this.ShowMenuAt(pnt, true);
        }

        /// <summary>
        /// Does nothing when actions is null; otherwise user mode builds parent-group items when
        /// there is no controller and command items when there is one, while non-user mode builds
        /// sender items.
        /// </summary>
        public void ShowMenuAt(Point pnt, bool IsUserActualy)
        {
            if (actions == null)
            {
                return;
            }

            Xceed.SmartUI.Controls.MenuBar.PopupMenuItem menu = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem();
            if (IsUserActualy)
            {
                if (controller == null)
                {
                    this.BuildParentItems(menu, this.actions);
                }
                else
                {
                    this.BuildMenuItems(menu, this.actions);
                }
            }
            else
            {
                this.BuildSelectItems(menu, this.actions);
            }
            Xceed.SmartUI.Controls.MenuBar.SmartMenuBar tip = new Xceed.SmartUI.Controls.MenuBar.SmartMenuBar();
            tip.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.WindowsClassic;

            tip.Items.Add(menu);

            tip.Dock = DockStyle.None;

            int baseLeft = 0;
            // Shifts the bar up and left by the menu's size plus margin and 3 pixels; e.g. width
            // 100 with left margin 2 gives left = -105.
            int left = baseLeft - menu.Bounds.Width - tip.Items.Margins.Left - 3;
            int baseTop = 0;
            int top = baseTop - menu.Bounds.Height - tip.Items.Margins.Top - 3;


            pnt.Offset(left, top);

            tip.Location = pnt;

            // The drop-down is opened only when at least one item was built.
            if (menu.HasDropDown)
            {
                menu.OpenDropDown();
            }
        }

        public void ShowAtCursor()
        {
            // Uses the screen position of the cursor and always takes the user-mode branch of
            // ShowMenuAt.
            this.ShowAt(System.Windows.Forms.Cursor.Position);
        }
    }

	/// <summary>
	/// Menu action that carries a group and the handler to call with it, read back by
	/// Chapter_Click.
	/// </summary>
	internal class ParentAction : NORROTO.UIBase.Action
	{
        internal FormCntrLookup.ParentGroupHandler updateHandler;
		internal IGroupBase parentGroup;

		internal ParentAction(string title, FormCntrLookup.ParentGroupHandler update, IGroupBase parent): base(title, string.Empty)
		{
    		base.Title = title;
			parentGroup = parent;
			updateHandler = update;
		}
	}
}
