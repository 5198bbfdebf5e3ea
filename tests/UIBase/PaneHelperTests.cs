using System.Collections.Generic;
using System.Linq;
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
        /// A task pane group built from a controller's Action[] as the toolbox views build it: a click on a
        /// task reaches the handler with its action; separators, the More toggle, labels and actions
        /// without a command are placed but do not run it; a tool bar built from tasks sits in the group.
        /// </summary>
        [Fact]
        public void PaneGroupAndToolBarFromActionsReachTheHandler()
        {
            List<string> clicked = new List<string>();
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

                SmartItem[] items = group.Items.Cast<SmartItem>().ToArray();
                Assert.Equal(new[] { typeof(Task), typeof(Task), typeof(SeparatorMenuItem), typeof(Task), typeof(LabelTool), typeof(Task) }, items.Select(i => i.GetType()).ToArray());
                Assert.Equal("delete.png", actions[1].ImageName);
                Assert.NotNull(items[0].Image);
                Assert.Equal("Больше…", items[3].Text);
                Assert.False(items[5].Enabled);
                foreach (SmartItem item in items)
                {
                    item.DoClick();
                }
                Assert.Equal(new[] { "Edit", "Delete", "More" }, clicked.ToArray());

                clicked.Clear();
                SmartItem tool = PaneHelper.CreateTask(null, open, handler, null);
                ToolBarControls bar = PaneHelper.CreateToolBar(group, new[] { tool }, handler);
                form.Show();
                Assert.Same(bar, group.Items[group.Items.Count - 1].Tag);
                Assert.Contains(bar.toolbar, pane.Controls.Cast<System.Windows.Forms.Control>());
                bar.toolbar.Items[0].DoClick();
                Assert.Equal(new[] { "Edit" }, clicked.ToArray());
                form.Close();
                PaneHelper.DisposePane(pane, handler);
            }
        }
    }
}
