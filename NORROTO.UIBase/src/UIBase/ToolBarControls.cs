/*
 * Hosts a real toolbar inside a task pane group. A disabled placeholder task sits in the group and
 * the toolbar lives in the form's controls; each paint of the task moves the toolbar over it and
 * shows it.
 */
using System;
using System.Drawing;

using Xceed.SmartUI;
using Xceed.SmartUI.Style;
using Xceed.SmartUI.UIStyle;

using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using GALRIRIX.Common.UI;
using GALRIRIX.Common.UI.Helpers;



namespace NORROTO.UIBase
{
	public class ToolBarControls : IDisposable
	{
		public SmartItem task = new Task();
		public SmartToolBar toolbar = new SmartToolBar();

		public ToolBarControls(SmartItem[] tasks, SmartItemClickEventHandler handler)
		{
			
			task.Paint += Paint;
			
			// Lets the static Paint handler find this container from the task.
			task.Tag = this;
			task.Enabled = false;
			
			StyleHelper.ApplyStyleHooks(toolbar);
			if (toolbar.UIStyleResourceAssembly == null)
				toolbar.UIStyle = StyleSettings.GetStyle();
			toolbar.BackColor = toolbar.BackColor;
			toolbar.Items.AddRange(tasks);
			toolbar.Items.InnerMargins = new Margins(0,0,1,0);

			// Taken after the items are added, so the toolbar cannot shrink below its filled size.
			toolbar.MinimumSize = toolbar.Size;
		}

		/// <summary>
		/// Освобождает занятые ресурсы тулбара
		/// </summary>
		public virtual void Dispose()
		{
			toolbar.Dispose();
		}

		private static void Paint(object sender, SmartItemPaintEventArgs e)
		{
			SmartItem item = (SmartItem)sender;
			item.ParentSmartControl.SuspendLayout();
			ToolBarControls container = (ToolBarControls)item.Tag;
			container.OnPaint();
			container.Visible = true;
			item.ParentSmartControl.ResumeLayout(false);
		}

		public virtual void RePaint()
		{
			Point point = task.DisplayRectangle.Location;

			toolbar.Left = point.X;
			toolbar.Top = point.Y - 3;
			toolbar.Height = task.DisplayRectangle.Height;

			toolbar.Width = task.ParentItem.Bounds.Width - toolbar.Left + 4;

		}

		public virtual void OnPaint()
		{
			Point point = task.DisplayRectangle.Location;

			toolbar.Left = point.X;
			toolbar.Top = point.Y - 3;
			toolbar.Height = task.DisplayRectangle.Height;

			// Width is the group width minus Left plus 4, and the top is raised 3 pixels; e.g. a
			// 200-wide group and a Left of 10 give a width of 194.
			toolbar.Width = task.ParentItem.Bounds.Width - toolbar.Left + 4;

		}

		public virtual bool Visible
		{
			set
			{
				toolbar.Visible = value;
			}
		}

	}
}
