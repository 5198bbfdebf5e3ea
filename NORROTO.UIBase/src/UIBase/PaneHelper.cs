using System;
using System.Collections;
using System.Drawing;

using GALRIRIX.Common.UI;


using Xceed.SmartUI;
using Xceed.SmartUI.Style;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.PropertyGrid;
using Xceed.SmartUI.Controls.ToolBar;



using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.CheckedListBox;

using SmartPropertyGrid = Xceed.SmartUI.Controls.PropertyGrid.SmartPropertyGrid;
using MixedTool = Xceed.SmartUI.Controls.ToolBar.MixedTool;

namespace NORROTO.UIBase
{
	/// <summary>
	/// Static helpers that fill Xceed task-pane groups from Action arrays.
	/// </summary>
	public sealed class PaneHelper
	{
		/// <summary>
		/// Shared by all panes; chooses the caption of the More/Less task.
		/// </summary>
		private static bool m_showMore = false;

		private PaneHelper()
		{
		}

		public static bool ShowMore
		{
			get{ return PaneHelper.m_showMore; }
			set{ PaneHelper.m_showMore = value; }
		}

		/// <summary>
		/// Создает задачи по заданным действиям в заданной группе и обработчику событий
		/// </summary>
		/// <param name="group">Группа в панели задач</param>
		/// <param name="actions">Действия</param>
		/// <param name="handler">Обработчик событий</param>
		public static void SetUpGroup(Group group, IEnumerable actions, SmartItemClickEventHandler handler, EventHandler handlerOpenMenu)
		{
			// Если в группе первый элемент это команда зеленой галочки, то создаем галочки
			if (((ICollection)actions).Count > 0 && ((Action[])actions)[0].DefaultCmd == DefaultCommand.Checked)
			{
					// actions must be an Action[], or the cast above throws. Only the first item
					// is tested, so the whole group becomes check items when it is Checked,
					// whatever the later items are.
					foreach (Action action in actions)
					{
						if (action.isOnlyToolbar == false)
					   		CreateCheckedTask(group, action, handler);
					}
			}
			else 
			{
					foreach (Action action in actions)
					{
						if (action.isOnlyToolbar == false)
							CreateTask(group, action, handler, handlerOpenMenu);
					}
			}
		}

		/// <summary>
		/// Очищает заданную группу
		/// </summary>
		/// <param name="group">Группа панели задач</param>
		public static void ClearGroup(Group group)
		{
			group.Items.Clear();
		}

		/// <summary>
		/// Создаёт задачу с заданными свойствами
		/// </summary>
		/// <param name="group">Группа в панели задач</param>
		/// <param name="title">Заголовок задачи</param>
		/// <param name="imageName">Имя иконки</param>
		/// <param name="tag">Данные, связанные с задачей</param>
		/// <param name="handler">Обработчик событий</param>
		/// <returns>Созданная задача</returns>
		public static  SmartItem CreateTask(Group group, Action action, SmartItemClickEventHandler handler, EventHandler handlerOpenMenu)
		{
			// An action with a null Command is passed no handler, which leaves its task disabled.
			return CreateTask(group, action.Title, action.ImageName, action, action.Command == null ? null : handler, handlerOpenMenu);
		}

		/// <summary>
		/// The order of the checks matters: SubMenu wins over the "-" and "MoreAction" titles, and
		/// only then is an empty Command treated as a label.
		/// </summary>
		public static  SmartItem CreateTask(Group group, string title, string imageName, object tag, SmartItemClickEventHandler handler, EventHandler handlerOpenMenu)
		{
			SmartItem task = null;

			if (tag is Action && ((Action)tag).DefaultCmd == DefaultCommand.SubMenu)
			{

				task = new MixedTool(title);
				task.OpeningDropDown += handlerOpenMenu;

			}
			else if (title == "-")
				task = new SeparatorMenuItem();
			else if (title == "MoreAction")
			{
				task = new Task(m_showMore ? "Меньше…" : "Больше…");
				task.ForeColor = Color.Blue;
			}
			else if ((tag is Action) && ((Action)tag).Command == "" && ((Action)tag).DefaultCmd == DefaultCommand.None)
			{
				
				task = new LabelTool(title);
				task.ForeColor = group.ForeColor;
			}
			else task = new Task(title);

			task.Tag = tag;
			
			
			Image image = Icons.IconList.GetImage(imageName);
			if (image != null)
			{
				task.Image = image;
			}

			// Separators and labels never get the click handler. Other items without a handler are
			// drawn black.
			if (handler != null && !(task is SeparatorMenuItem) && !(task is LabelTool))
			{
				task.Click += handler;
			}
			else
			{
				if (!(task is LabelTool))
					task.ForeColor = Color.Black;
			}

			if (tag is Action && ((Action)tag).Font != null)
			{
				task.Font = ((Action)tag).Font;
			}
			// Enabled depends only on whether a handler was passed, not on the kind of item.
			task.Enabled = handler != null;

			// With a null group the task is built but not added, so the caller must place it.
			if (group != null)
				group.Items.Add(task);

			return task;
		}

		/// <summary>
		/// Создает задачу c зеленой галочкой и обработчиком событий
		/// </summary>
		/// <param name="group">Группа в панели задач</param>
		/// <param name="action">Действие</param>
		/// <param name="handler">Обработчик событий</param>
		public static void CreateCheckedTask(Group group, Action action, SmartItemClickEventHandler handler)
		{
			// Check items take only the title from the action, not its icon or font.
			CheckedListBoxItem task = new CheckedListBoxItem(action.Title);
			task.Tag = action;

			if (handler != null)
			{
				task.Click += handler;
			}
			task.Enabled = handler != null;

			group.Items.Add(task);
		}


		/// <summary>
		///Отдельный тулбар для команд
		/// </summary>
		/// <param name="group">Группа в панели задач</param>
		/// <param name="actions">Действие</param>
		/// <param name="handler">Обработчик событий</param>
		public static ToolBarControls CreateToolBar(Group group, SmartItem[] tasks, SmartItemClickEventHandler handler)
		{
			// Кладем созданный тулбар в коллекцию контролов текущей формы
			// (Чтобы этот тулбар вообще хоть как-то находился в форме)
			System.Windows.Forms.Control.ControlCollection cc = group.ParentSmartControl.Controls;
			// The real toolbar lives in the form's controls. The task added to the group only
			// reserves its place, and ToolBarControls moves the toolbar over it on every paint.
			// The returned object owns the toolbar.
			ToolBarControls controlsInside = new ToolBarControls(tasks, handler);
			cc.Add(controlsInside.toolbar);

			// Создаем контейнер для тулбара. В панели задач это должна быть задача
			// Затем заменим у этой задачи поведение на показ и отрисовку нашего тулбара
			group.Items.Add(controlsInside.task);

			return controlsInside;
		}

		/// <summary>
		/// Освобождает ресурсы отведенные для панели задач
		/// </summary>
		/// <param name="pane">Панель задач</param>
		/// <param name="handler">Обработчик нажатий</param>
		public static void DisposePane(SmartExplorerTaskPane pane, SmartItemClickEventHandler handler)
		{
			// Groups are emptied item by item; other pane items are disposed directly.
			foreach (SmartItem item in pane.Items)
			{
				if (item is Group)
				{
					DisposeGroup((Group)item, handler);
				}
				else item.Dispose();
			}
		}

		private static void DisposeGroup(Group group, SmartItemClickEventHandler handler)
		{
			foreach (SmartItem item in group.Items)
			{
				// The handler is removed only from Task items; everything else is just disposed.
				if (item is Task)
				{
					Task task = (Task)item;
					task.Click -= handler;
					task.Dispose();
				}
				else item.Dispose();
			}
		}

	}


}
