/*
 * Builds the "Фильтрация" task group: a filter submenu, then one captioned text box per filter
 * field, then Find and Cancel buttons. All of them raise the one click handler passed in, and each
 * item's Tag Action identifies the command. ConditionValues reads and writes the field texts,
 * keyed by field title. RefreshFilter and the ConditionValues setter both refresh the submenu's
 * bold state. SetupGroupFilter must run first: before it, filterMenu is null and refresh and paint
 * do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using NORROTO.UIBase;
using PaneHelper = NORROTO.UIBase.PaneHelper;
using GALRIRIX.Common.UI;
using GALRIRIX.Filters.Interface;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.ToolBar;

using Action = NORROTO.UIBase.Action;

namespace Correspondence.Views
{
	/// <summary>
	/// Группа "Фильтрация" панели сводки: меню фильтров страницы, поля отбора (значение по полю,
	/// например "Наименование:"), кнопки "Найти" и "Отменить".
	/// </summary>
	public class FilterTaskGroup : Group
	{
		/// <summary>
		/// Значение, введённое в поле отбора: заголовок поля и текст.
		/// </summary>
		public class ListItem
		{
			public string Title;
			public string Value;

			public ListItem(string title, string value)
			{
				Title = title;
				Value = value;
			}
		}

		private const int DefaultItemSpacing = 7;
		private SmartItem filterMenu;
		/// <summary>
		/// Text boxes in the order of the filterFields passed to SetupGroupFilter; each Tag holds
		/// its Action.
		/// </summary>
		private readonly List<TextBoxTool> fields = new List<TextBoxTool>();
		/// <summary>
		/// Toolbars this group created; they are disposed and cleared on every rebuild.
		/// </summary>
		private readonly List<ToolBarControls> toolbars = new List<ToolBarControls>();
		/// <summary>
		/// Last filter passed to RefreshFilter; used only for the bold state.
		/// </summary>
		private NamedCustomDBFilter currentFilter;

		public FilterTaskGroup()
			: base("Фильтрация")
		{
		}

		public void SetupGroupFilter(IAction[] filterFields, SmartItemClickEventHandler handler, EventHandler dropDownOpening)
		{
			// Rebuilds from scratch: old toolbars are disposed before the lists and pane items are
			// cleared, so repeated setup does not keep stale controls.
			foreach (ToolBarControls tb in toolbars)
				tb.Dispose();
			toolbars.Clear();
			fields.Clear();
			PaneHelper.ClearGroup(this);

			filterMenu = PaneHelper.CreateTask(this, new Action("Фильтр", "SubMenu", "filter.png", DefaultCommand.SubMenu), handler, dropDownOpening);

			// Each IAction must actually be an Action, or the loop cast throws.
			foreach (Action field in filterFields)
			{
				PaneHelper.CreateTask(this, field.Title, field.ImageName, field, null, null);
				TextBoxTool text = new TextBoxTool(field.Title);
				// ConditionValues casts this Tag back to Action to read Title, so the tag type
				// must stay Action.
				text.Tag = field;
				text.Width = 150;
				text.Click += handler;
				fields.Add(text);
				toolbars.Add(PaneHelper.CreateToolBar(this, new SmartItem[] { text }, handler));
			}

			ButtonTool find = new ButtonTool("Найти");
			// The command names "Find" and "FilterCancel" let the shared handler tell the two
			// buttons apart.
			find.Tag = new Action("Найти", "Find");
			find.Click += handler;
			ButtonTool cancel = new ButtonTool("Отменить");
			cancel.Tag = new Action("Отменить", "FilterCancel");
			cancel.Click += handler;
			toolbars.Add(PaneHelper.CreateToolBar(this, new SmartItem[] { find, cancel }, handler));
			Visible = true;
		}

		/// <summary>
		/// Непустые значения полей отбора; присваивание заполняет поля по заголовкам.
		/// </summary>
		public ListItem[] ConditionValues
		{
			get
			{
				List<ListItem> items = new List<ListItem>();
				foreach (TextBoxTool text in fields)
				{
					// Text is trimmed, so a field holding only spaces counts as empty and is
					// omitted.
					string value = text.VirtualTextBox.Text.Trim();
					if (value.Length > 0)
						items.Add(new ListItem(((Action)text.Tag).Title, value));
				}
				return items.ToArray();
			}
			set
			{
				// Each field is reset to empty unless a value has its title. With duplicate titles
				// the last one wins, and a null array clears every field.
				foreach (TextBoxTool text in fields)
				{
					string v = String.Empty;
					if (value != null)
						foreach (ListItem item in value)
							if (item.Title == ((Action)text.Tag).Title)
								v = item.Value;
					text.VirtualTextBox.Text = v;
				}
				PaintIconSelectedFilter();
			}
		}

		/// <summary>
		/// Показывает имя текущего фильтра в меню фильтров.
		/// </summary>
		public void RefreshFilter(NamedCustomDBFilter filter)
		{
			currentFilter = filter;
			if (filterMenu != null)
				filterMenu.Text = (filter == null || String.IsNullOrEmpty(filter.Name)) ? "Фильтр" : "Фильтр: " + filter.Name;
			PaintIconSelectedFilter();
		}

		/// <summary>
		/// Выделяет меню фильтров, когда отбор задан (фильтр с условиями или значения полей).
		/// </summary>
		public void PaintIconSelectedFilter()
		{
			if (filterMenu == null)
				return;
			// Bold when the current filter has field conditions or any field is non-empty. A new
			// font is assigned only when boldness actually changes.
			bool selected = (currentFilter != null && currentFilter.FieldFilters.Count > 0) || ConditionValues.Length > 0;
			Font font = selected ? new Font(filterMenu.Font, FontStyle.Bold) : new Font(filterMenu.Font, FontStyle.Regular);
			if (filterMenu.Font.Bold != font.Bold)
				filterMenu.Font = font;
		}

		public void ResetItemSpacing()
		{
			ItemSpacing = DefaultItemSpacing;
		}
	}
}
