using System;

using NORROTO.UIBase;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ExplorerTaskPane;

using Action = NORROTO.UIBase.Action;

namespace Correspondence.Views
{
	/// <summary>
	/// Группа "Сортировка" панели сводки: меню сортировки с названием текущей и список полей.
	/// </summary>
	public class SortTaskGroup : Group
	{
		private SmartItem sortMenu;
		private SmartItem sortFields;

		public SortTaskGroup()
			: base("Сортировка")
		{
		}

		public void SetupGroupSorting(SmartItemClickEventHandler handler, EventHandler dropDownOpening)
		{
			PaneHelper.ClearGroup(this);
			sortMenu = PaneHelper.CreateTask(this, new Action("Сортировка", "SubMenu", "", DefaultCommand.SubMenu), handler, dropDownOpening);
			sortFields = PaneHelper.CreateTask(this, new Action(String.Empty, String.Empty), null, null);
		}

		/// <summary>
		/// Название сортировки ("По умолчанию", поле или "Сложная") и перечень её полей.
		/// </summary>
		public void SetSortTitle(string title, string names)
		{
			if (sortMenu == null)
				return;
			sortMenu.Text = String.IsNullOrEmpty(title) ? "Сортировка" : "Сортировка: " + title;
			sortFields.Text = names;
			sortFields.Visible = !String.IsNullOrEmpty(names);
		}
	}
}
