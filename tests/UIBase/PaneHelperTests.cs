/*
 * Builds Xceed SmartUI task pane groups and tool bars from action arrays through PaneHelper and
 * ToolBarHelper. It clicks every item and records which commands reach the handler or the view's
 * controller. The first test checks the item type chosen for each kind of action and the tool bar
 * placed inside a group. The second routes tool bar clicks to a BaseController subclass. Both
 * tests belong to the WinForms collection, so they do not run in parallel with its other tests.
 */
using System.Collections.Generic;
using System.Linq;
using GALRIRIX.Common.UI.Base;
using GALRIRIX.Common.UI.Helpers;
using NORROTO.UIBase;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xunit;
using Action = NORROTO.UIBase.Action;

namespace Tests.UIBase
{
    [Collection("WinForms")]
    public class PaneHelperTests
    {
        /// <summary>
        /// A controller that only records each command it is asked to run and reports no command as
        /// checked.
        /// </summary>
        private class RecordingController : BaseController
        {
            public readonly List<string> Done = new List<string>();

            public RecordingController(IView view) : base(view) { }

            public override void DoCommand(string command) { Done.Add(command); }

            public override bool CheckedCommand(string command) { return false; }
        }

        /// <summary>
        /// A task pane group built from a controller's Action[] as the toolbox views build it: a click on a
        /// task reaches the handler with its action; separators, the More toggle, labels and actions
        /// without a command are placed but do not run it; a tool bar built from tasks sits in the group.
        /// </summary>
        [Fact]
        public void PaneGroupAndToolBarFromActionsReachTheHandler()
        {
            List<string> clicked = new List<string>();
            // Each created item carries its Action in Tag, and the handler records that action's
            // command.
            SmartItemClickEventHandler handler = delegate(object sender, SmartItemClickEventArgs e) { clicked.Add(((Action)((SmartItem)sender).Tag).Command); };
            Action open = new Action("Открыть", "Edit", "edit.png", DefaultCommand.Open);
            Action[] actions =
            {
                open, new Action("Удалить", "Delete", "", DefaultCommand.Delete), new EmptyAction(),
                new MoreAction("More"), new Action("Отправитель:", "", "filter.png"), new Action("Нет команды", null)
            };

            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                SmartExplorerTaskPane pane = new SmartExplorerTaskPane();
                Group group = new Group("Действия");
                pane.Items.Add(group);
                form.Controls.Add(pane);
                PaneHelper.SetUpGroup(group, actions, handler, null);

                // There is one item per action, in order: the two commands become tasks, the empty
                // action a separator, More a task, the action with an empty command and an image a
                // label, and the one with a null command a task.
                SmartItem[] items = group.Items.Cast<SmartItem>().ToArray();
                Assert.Equal(new[] { typeof(Task), typeof(Task), typeof(SeparatorMenuItem), typeof(Task), typeof(LabelTool), typeof(Task) }, items.Select(i => i.GetType()).ToArray());
                // An empty image name is filled from the command, so Delete gives delete.png.
                Assert.Equal("delete.png", actions[1].ImageName);
                Assert.NotNull(items[0].Image);
                Assert.Equal("Больше…", items[3].Text);
                // The task for the null command is placed disabled.
                Assert.False(items[5].Enabled);
                foreach (SmartItem item in items)
                {
                    item.DoClick();
                }
                // Clicking every item reaches the handler only for Edit, Delete and the More
                // toggle; the separator, the label and the disabled task add nothing.
                Assert.Equal(new[] { "Edit", "Delete", "More" }, clicked.ToArray());

                clicked.Clear();
                // A task created without a group is then placed in a tool bar that is built inside
                // the group.
                SmartItem tool = PaneHelper.CreateTask(null, open, handler, null);
                ToolBarControls bar = PaneHelper.CreateToolBar(group, new[] { tool }, handler);
                form.Show();
                // The group's last item holds the tool bar object in its Tag, and the tool bar
                // control is added to the pane itself.
                Assert.Same(bar, group.Items[group.Items.Count - 1].Tag);
                Assert.Contains(bar.toolbar, pane.Controls.Cast<System.Windows.Forms.Control>());
                // Clicking the tool bar's first item reaches the same handler with the open
                // action.
                bar.toolbar.Items[0].DoClick();
                Assert.Equal(new[] { "Edit" }, clicked.ToArray());
                form.Close();
                PaneHelper.DisposePane(pane, handler);
            }
        }

        /// <summary>A tool bar set up from GALRIRIX's actions (ToolBarHelper): a click on a tool reaches the view's controller; a separator runs nothing.</summary>
        [Fact]
        public void ToolBarClickReachesTheControllerCommand()
        {
            // The controller is constructed with the view; the state object is created with the
            // view too and is not kept.
            BaseView view = new BaseView();
            RecordingController controller = new RecordingController(view);
            new BaseState(view);
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                SmartToolBar toolBar = new SmartToolBar();
                form.Controls.Add(toolBar);
                // The Empty action becomes a separator, and the Checked action still runs its
                // command when clicked.
                ToolBarHelper.SetUpToolBar(toolBar, new[]
                {
                    new GALRIRIX.Common.UI.Base.Action("Open", "Открыть"),
                    new GALRIRIX.Common.UI.Base.Action("", "", "", ActionTypes.Empty),
                    new GALRIRIX.Common.UI.Base.Action("Flag", "Отметить", "", ActionTypes.Checked),
                }, view, typeof(PaneHelperTests));
                form.Show();
                foreach (SmartItem item in toolBar.Items)
                {
                    item.DoClick();
                }
                // Open and Flag arrive in tool bar order, so a click on the checked action counts
                // as a command as well.
                Assert.Equal(new[] { "Open", "Flag" }, controller.Done);
                form.Close();
            }
        }
    }
}
