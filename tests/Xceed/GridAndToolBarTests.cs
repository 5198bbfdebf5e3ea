using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GALRIRIX.Common.UI.Base;
using GALRIRIX.Common.UI.Grids;
using GALRIRIX.Common.UI.Helpers;
using Xceed.Grid;
using Xceed.SmartUI.Controls.ToolBar;
using Xunit;
using Action = GALRIRIX.Common.UI.Base.Action;

// Namespace Tests.XceedUI, not Tests.Xceed: a namespace Tests.Xceed would hide the Xceed.* namespaces
// from the other test folders (Tests.*), which name Xceed types in full.

namespace Tests.XceedUI
{
    [Collection("WinForms")]
    public class GridAndToolBarTests
    {
        public class Letter
        {
            public string Subject { get; set; }
            public string From { get; set; }
        }

        private class RecordingController : BaseController
        {
            public readonly List<string> Done = new List<string>();

            public RecordingController(IView view) : base(view) { }

            public override void DoCommand(string command) { Done.Add(command); }

            public override bool CheckedCommand(string command) { return false; }
        }

        private static void Mouse(Control control, string method, Point at)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        [Fact]
        public void QuickSearchSelectsTheFirstBoundRowThatMatches()
        {
            ArrayList letters = new ArrayList();
            foreach (string s in new[] { "Счёт", "Акт сверки", "Договор", "Акт приёмки" })
                letters.Add(new Letter { Subject = s, From = "ООО Ромашка" });
            using (Form form = new Form())
            {
                GridControl grid = new GridControl();
                grid.Dock = DockStyle.Fill;
                grid.FixedHeaderRows.Add(new ColumnManagerRow());
                form.Controls.Add(grid);
                grid.DataSource = letters;
                form.Show();
                Application.DoEvents();

                QuickSearchHelper.QuickSearch(grid, "акт", Color.White, Color.Yellow);

                Assert.Equal(4, grid.DataRows.Count);
                Assert.Same(grid.DataRows[1], grid.CurrentRow);
                Assert.Equal(new object[] { grid.DataRows[1] }, new ArrayList(grid.SelectedRows).ToArray());
                Assert.Equal(Color.Yellow, grid.DataRows[3].BackColor);
                Assert.Equal(Color.White, grid.DataRows[2].BackColor);
                form.Close();
            }
        }

        [Fact]
        public void ToolBarClickReachesTheControllerCommand()
        {
            BaseView view = new BaseView();
            RecordingController controller = new RecordingController(view);
            new BaseState(view);
            using (Form form = new Form())
            {
                SmartToolBar toolBar = new SmartToolBar();
                form.Controls.Add(toolBar);
                ToolBarHelper.SetUpToolBar(toolBar, new[]
                {
                    new Action("Open", "Открыть"),
                    new Action("", "", "", ActionTypes.Empty),
                    new Action("Flag", "Отметить", "", ActionTypes.Checked),
                }, view, typeof(GridAndToolBarTests));
                form.Show();
                Application.DoEvents();

                foreach (int i in new[] { 0, 2 })
                {
                    Rectangle bounds = toolBar.Items[i].Bounds;
                    Point inside = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                    Mouse(toolBar, "OnMouseDown", inside);
                    Mouse(toolBar, "OnMouseUp", inside);
                }

                Assert.Equal(new[] { "Open", "Flag" }, controller.Done);
                Assert.True(((CheckTool)toolBar.Items[2]).Checked);
                form.Close();
            }
        }
    }
}
