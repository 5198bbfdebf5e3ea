using System;
using System.Data;
using System.Collections;
using Xceed.Grid;
using Xceed.Grid.Collections;

namespace GALRIRIX.Common.USettings
{
	/// <summary> 
	/// Класс хранит настройки для грида
	/// Данный эла вляется классом управляющим таблицой DColumnSettings
	/// </summary>
	public class GridSettings
	{
		#region поля

		/// <summary>
		/// к какому разделу принадлежат данные настройки
		/// </summary>
		public GridSettings DefaultSettings = null;

		/// <summary>
		/// ключ для грида (используется в таблице) по которому идет связка
		/// </summary>
		private DSSettings.DGridSettingsRow  _Row;

		/// <summary>
		/// таблица для колонок
		/// </summary>
		private DSSettings.DColumnSettingsDataTable _Table;

		/// <summary>
		/// Set by the first Update call so later calls do nothing until a new object is created.
		/// </summary>
		private bool IsUpdated = false;

		/// <summary>
		/// список колонок
		/// </summary>
		private ArrayList m_Columns;
		#endregion

		#region поля доступа

		/// <summary>
		/// ссылка на набор данных для настроек
		/// </summary>
		internal DSSettings DS
		{
			get
			{
				// The settings object never keeps its own DataSet reference; it is always the one
				// that owns the row.
				return (DSSettings)_Row.Table.DataSet;
			}
		}

		/// <summary>
		/// ключ для грида (используется в таблице) по которому идет связка
		/// </summary>
		public string Key
		{
			get
			{
				return _Row.key;
			}
		}

		/// <summary>
		/// гриды к которому принадлежат данные настройки
		/// </summary>
		public string Grid
		{
			get
			{
				return _Row.grid;
			}
		}

		/// <summary>
		/// пользователь которому принадлежат данные настройки
		/// </summary>
		public string User
		{
			get
			{
				return _Row.user;
			}
		}

		/// <summary>
		/// имя шаблона с настройками
		/// </summary>
		public string Name
		{
			get
			{
				return _Row.name;
			}
		}

		/// <summary>
		/// является ли текущий шаблон дефолтным для данного грида
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return _Row.isDefault;
			}
		}
		#endregion

		#region конструкторы
		/// <summary>
		/// для создания существующего объекта
		/// </summary>
		/// <param name="row">строка в содержащее насторйки для грида</param>
		internal GridSettings(DSSettings.DGridSettingsRow row)
		{
			// Column rows are taken from the same DataSet as the grid row, so both always stay
			// together.
			_Row = row;
			_Table = ((DSSettings)row.Table.DataSet).DColumnSettings;
		}

		/// <summary>
		/// для создания нового экземпляра
		/// </summary>
		/// <param name="grid">имя грида к котрому принадлежат насторйки</param>
		/// <param name="user">имя польователя котрому принадлежат насторйки</param>
		/// <param name="name">имя шаблона настроек</param>
		/// <param name="isDefault">является ли шаблон настроек дефолтным</param>
		public GridSettings(string grid, string user, string name, bool isDefault)
		{
			// Creates a separate DataSet; it reaches the shared settings only through
			// UserSettings.SafeAddGridSettings.
			DSSettings ds = new DSSettings();
			_Row = ds.DGridSettings.NewDGridSettingsRow();
			// Key format is grid.user.name, for example "Orders.admin.Main"; the UserSettings
			// lookups build the same key.
			_Row.key = grid + "." + user+ "."+name;
			_Row.grid = grid;
			_Row.user = user;
			_Row.name = name;
			_Row.isDefault = isDefault;
			_Table = ds.DColumnSettings;
			ds.DGridSettings.AddDGridSettingsRow(_Row);
		}

		/// <summary>
		/// для создания нового экземпляра
		/// </summary>
		/// <param name="grid">грид к котрому принадлежат насторйки</param>
		/// <param name="user">польователь котрому принадлежат насторйки</param>
		/// <param name="name">имя шаблона настроек</param>
		/// <param name="isDefault">является ли шаблон настроек дефолтным</param>
		internal GridSettings(DSSettings ds, string grid, string user, string name, bool isDefault)
		{
			_Row = ds.DGridSettings.NewDGridSettingsRow();
			_Row.key = grid + "." + user+ "."+name;
			_Row.grid = grid;
			_Row.user = user;
			_Row.name = name;
			_Row.isDefault = isDefault;
			_Table = ds.DColumnSettings;
			ds.DGridSettings.AddDGridSettingsRow(_Row);
		}
		#endregion

		#region методы

		/// <summary>
		/// клонироваться как объект
		/// </summary>
		/// <returns></returns>
		internal GridSettings Clone()
		{
			// The clone is never marked default and lives in its own DataSet.
			GridSettings gs = new GridSettings(this.Grid, this.User, this.Name, false);
			foreach(ColumnSettings columnSettings in this.Columns)
			{
				ColumnSettings colSettings = gs.AddColumnSettings(columnSettings.Name);
				gs.CopyColumn(columnSettings, colSettings);
			}
			return gs;
		}

		/// <summary>
		/// переименовать объект
		/// </summary>
		/// <param name="name">имя нового</param>
		public void Rename(string name)
		{
			// Columns are loaded before the key changes, because loading selects rows by the old
			// key.
			LoadColumns();

			// Every column row must get the new key, or its link to this grid would be lost.
			_Row.key = _Row.grid + "." + _Row.user+ "."+name;
			_Row.name = name;

			foreach(ColumnSettings col in Columns)
				col.GridKey = _Row.key;
		}

		#endregion

		/// <summary>
		/// колонки грида
		/// </summary>
		public ArrayList Columns
		{
			get
			{
				// Columns are loaded once on first access; later changes to the table are not seen
				// until LoadColumns runs again.
				if(m_Columns == null)
				{
					LoadColumns();
				}
				return m_Columns;
			}
		}
        
        /// <summary>
        /// Колонки грида отсортированные по дисплейному индексу
        /// </summary>
        public ArrayList ColumnsSortedByVisibleIndex
        {
            get
            {
                // Returns a copy, so sorting does not change the order of Columns.
                ArrayList ret = new ArrayList(Columns);
                ret.Sort(new SortVisibleIndex());
                return ret;
            }
        }

		/// <summary>
		/// экранировать значение для выражения фильтра
		/// </summary>
		/// <param name="value">значение</param>
		/// <returns>экранированное значение</returns>
		private static string EscapeFilterValue(string value)
		{
			// Doubles single quotes so that a name such as O'Neil stays inside the quotes of a
			// DataTable.Select expression.
			return value == null ? null : value.Replace("'", "''");
		}
        
        /// <summary>
		/// загрузить все колонки
		/// </summary>
		private void LoadColumns()
		{
			// Throws away the cached list, including any ColumnSettings created earlier.
			m_Columns = new ArrayList();

			//загружаем данные
			System.Data.DataRow[] rows = _Table.Select("key_grid='"+EscapeFilterValue(Key)+"'");
			if(rows == null)
				return;
			
			//контврутем все DataRow в объекты ColumnSettings
			foreach(System.Data.DataRow r in rows)
			{
				DSSettings.DColumnSettingsRow cr = (DSSettings.DColumnSettingsRow)r;
				m_Columns.Add(new ColumnSettings(cr));
			}
			m_Columns.Sort(new SortVisibleIndex());
		}

		/// <summary>
		/// добавить слою описания колнки
		/// </summary>
		/// <param name="name">название колонки в гриде</param>
		/// <returns>объект описывающий выбранную колонку</returns>
		public ColumnSettings AddColumnSettings(string name)
		{
			// Makes sure the cache exists, so the new column goes into the same list that Columns
			// returns.
			if(m_Columns == null)
				LoadColumns();

			ColumnSettings cs = ColumnSettings.CreateColumnSettings((DSSettings)_Row.Table.DataSet, name, Key);
			m_Columns.Add(cs);

			return cs;
		}

		/// <summary>
		/// получить настрйки для колонки
		/// </summary>
		/// <param name="name">название колонки в гриде</param>
		/// <returns>настройки для колонки</returns>
		public ColumnSettings GetColumnSettings(string name)
		{
			// Always builds a new ColumnSettings from the table and does not use the cached list,
			// so it also finds rows added after loading.
			System.Data.DataRow[] rows = _Table.Select("field='" + EscapeFilterValue(name) + "' and key_grid='" + EscapeFilterValue(Key) + "'");
			if(rows.Length>0)
				return new ColumnSettings((DSSettings.DColumnSettingsRow)rows[0]);
			return null;
		}

		/// <summary>
		/// получить колонки выводимые в гриде 
		/// </summary>
		/// <returns>ссылка на коллекцию типа ColumnSettings</returns>
		public ArrayList GetVisibleColumns()
		{
			//формируем звгружаммый список колонок
			ArrayList actColumns = new ArrayList();
			foreach(ColumnSettings cs in this.Columns)
			{
				if(cs.Visible) 
                    actColumns.Add(cs);
			}
			actColumns.Sort(new SortVisibleIndex());

			return actColumns;
		}

		/// <summary>
		/// получить колонки задейстовованные в группировке
		/// </summary>
		/// <returns>ссылка</returns>
		public ArrayList GetGroupedColumns()
		{
			//формируем звгружаммый список колонок
			ArrayList actColumns = new ArrayList();
			foreach(ColumnSettings cs in this.Columns)
			{
				// GroupIndex -1 means the column is not grouped.
				if(cs.GroupIndex != -1)
					actColumns.Add(cs);
			}
			actColumns.Sort(new SortGroupIndex());

			return actColumns;
		}

		/// <summary>
		/// получить отсортированный по индексу сборта список колонок 
		/// </summary>
		/// <returns>ссылка на коллекцию типа ColumnSettings</returns>
		public ArrayList GetSortedColumns()
		{
			//формируем звгружаммый список колонок
			ArrayList actColumns = new ArrayList();
			foreach(ColumnSettings cs in this.Columns)
			{
				// SortIndex -1 means the column is not sorted.
				if(cs.SortIndex != -1)
					actColumns.Add(cs);
			}
			actColumns.Sort(new SortSortIndex());

			return actColumns;
		}

		/// <summary>
		/// получить неагрегирующие колонки
		/// </summary>
		/// <returns>коллекция колонок</returns>
		public ArrayList GetSortedNoGroupedColumns()
		{
			ArrayList actColumns = new ArrayList();
			foreach(ColumnSettings cs in this.Columns)
			{
				// Sorted but not grouped columns; they come after the grouped ones in
				// ResetSortIndex.
				if( cs.SortIndex > -1 && cs.GroupIndex == -1)
					actColumns.Add(cs);
			}
			actColumns.Sort(new SortSortIndex());

			return actColumns;
		}

		/// <summary>
		/// сбросить порядок для сортируемых колонок
		/// </summary>
		public void ResetSortIndex()
		{
			// Grouped columns sort first, in group order, and always with a direction; None
			// becomes Ascending.
			foreach(ColumnSettings cs in this.GetGroupedColumns())
			{
				cs.SortIndex = cs.GroupIndex;
				if(cs.SortDirection == SortDirection.None)
					cs.SortDirection = SortDirection.Ascending;
			}

			ArrayList groupeColumns = this.GetSortedNoGroupedColumns();
			foreach(ColumnSettings cs in groupeColumns)
			{
				// The remaining sorted columns are numbered after the grouped ones. Example: 2
				// grouped columns and sorted columns at positions 0 and 1 get SortIndex 2 and 3.
				cs.SortIndex = this.GetGroupedColumns().Count + groupeColumns.IndexOf(cs);
			}
		}

		/// <summary>
		/// сохранить состояние для грида
		/// </summary>
		/// <param name="grid">грид</param>
		public void Save(GridControl grid)
		{
			// Only grid columns that already have settings are saved; unknown fields are skipped.
			foreach(Column col in grid.Columns)
			{
				ColumnSettings cs = GetColumnSettings(col.FieldName);
				if(cs != null)
				{
					cs.Title = col.Title;
					cs.Visible = col.Visible;
					cs.VisibleIndex = col.VisibleIndex;
					cs.SortDirection = col.SortDirection;
					cs.SortIndex = col.SortIndex;
					cs.ReadOnly = col.ReadOnly;
					cs.Width = col.Width;
					cs.Aligment = col.HorizontalAlignment;
					// Grouping is cleared first and then set again from the group templates below.
					cs.GroupIndex = -1;
				}
			}
			foreach(Group cs in grid.GroupTemplates)
			{
				ColumnSettings colset = GetColumnSettings(cs.GroupBy);
				if(colset != null)
				{
					// The group position becomes GroupIndex, so the first group gets 0.
					colset.GroupIndex = ((ReadOnlyGroupList)grid.GroupTemplates).IndexOf(cs);
				}
			}
		}

		/// <summary>
		/// установить группировку по опредленной колонке
		/// </summary>
		/// <param name="column">имя колонки</param>
		public void SetGrouping(string column, string lastgrouping)
		{
			foreach(ColumnSettings col in this.Columns)
			{
				// The column that was grouped before is shown again and loses its sort when
				// grouping moves to another column.
				if(col.Name == lastgrouping && lastgrouping != column)
				{
					col.Visible = true;
					col.SortIndex = -1;
				}

				// Only one column can be grouped, always at level 0.
				if(col.Name == column)
					col.GroupIndex = 0;
				else
					col.GroupIndex = -1;
			}
		}

		/// <summary>
		/// установить группировку по опредленной колонке
		/// </summary>
		/// <param name="column">имя колонки</param>
		public void SetGrouping(string column)
		{
			// Makes column the only grouped column at level 0 and clears grouping on all others.
			foreach(ColumnSettings col in this.Columns)
			{
				if(col.Name == column)
					col.GroupIndex = 0;
				else
					col.GroupIndex = -1;
			}
		}

		/// <summary>
		/// перекопировать поля с одной колонки на другую
		/// </summary>
		/// <param name="srcColumn">из кокой колонки</param>
		/// <param name="desColumn">в какую колонку</param>
		private void CopyColumn(ColumnSettings srcColumn, ColumnSettings desColumn)
		{
			desColumn.Title = srcColumn.Title;
			desColumn.Aligment = srcColumn.Aligment;
			desColumn.FormatSpecifer = srcColumn.FormatSpecifer;
			desColumn.GroupIndex = srcColumn.GroupIndex;
			desColumn.MinWidth = srcColumn.MinWidth;
			desColumn.ReadOnly = srcColumn.ReadOnly;
			desColumn.SortDirection = srcColumn.SortDirection;
			desColumn.SortIndex = srcColumn.SortIndex;
			desColumn.Visible = srcColumn.Visible;
			desColumn.VisibleIndex = srcColumn.VisibleIndex;
			desColumn.Width = srcColumn.Width;
		}

		/// <summary>
		/// перезагруить колонки из дефолтного шаблона
		/// с удалением всех лишних
		/// </summary>
		public void Update()
		{
			// DefaultSettings must be set before this call, or the call fails.
			if (! IsUpdated)
			{
				IsUpdated = true;

				// Columns that the default template lacks are deleted. The others take title,
				// width and format from it, while the user's layout is kept.
				foreach(ColumnSettings colSettings in Columns)
				{
					ColumnSettings srcColumn = DefaultSettings.GetColumnSettings(colSettings.Name);
					if (srcColumn == null)
						colSettings.Delete();
					else
					{
						colSettings.Title = srcColumn.Title;
						colSettings.MinWidth = srcColumn.MinWidth;
						colSettings.Aligment = srcColumn.Aligment;
						colSettings.FormatSpecifer = srcColumn.FormatSpecifer;
					}
				
				}
				// Columns that exist only in the default template are added with all their values.
				foreach(ColumnSettings colSettings in DefaultSettings.Columns)
				{
					ColumnSettings col = GetColumnSettings(colSettings.Name);
					if(col == null)
					{
						ColumnSettings newCol = AddColumnSettings(colSettings.Name);
						CopyColumn(colSettings, newCol);
					}
				}
				// Reloads so that the cache matches the table after the rows were deleted.
				LoadColumns();
			}
		}

		/// <summary>
		/// установить дефолтный шаблон
		/// </summary>
		public void SetDefault()
		{
			// Reloads first so that the update works on current rows.
			LoadColumns();
			this.Update();

			// After Update every column also exists in the default, so a default column is found
			// for each one.
			foreach(ColumnSettings col in this.Columns)
				CopyColumn(DefaultSettings.GetColumnSettings(col.Name), col);
		}

		/// <summary>
		/// получить строковое представление для объекта
		/// </summary>
		/// <returns>имя дефолтного шаблона</returns>
		public override string ToString()
		{
			return Name;
		}

		#region DB section

		/// <summary>
		/// обновить таблицу данных
		/// </summary>
		internal void Delete()
		{
			// Column rows are removed before the grid row, so no orphan column rows remain.
			foreach(ColumnSettings col in this.Columns)
				col.Delete();

			_Row.Table.Rows.Remove(_Row);
		}

		#endregion
	}


	/// <summary>
	/// Класс испоьзуется для сортировки колонок по VisibleIndex
	/// </summary>
	public class SortVisibleIndex : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			// Equal indexes compare as 0, so columns with the same index keep no defined order.
			if (((ColumnSettings)x).VisibleIndex == ((ColumnSettings)y).VisibleIndex)
				return 0;
			
			if (((ColumnSettings)x).VisibleIndex >= ((ColumnSettings)y).VisibleIndex)
				return 1;
			return -1;
		}

	}

	/// <summary>
	/// Класс испоьзуется для сортировки колонок по GroupIndex
	/// </summary>
	public class SortGroupIndex : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			if (((ColumnSettings)x).GroupIndex == ((ColumnSettings)y).GroupIndex)
				return 0;
			
			if (((ColumnSettings)x).GroupIndex >= ((ColumnSettings)y).GroupIndex)
				return 1;
			return -1;
		}

	}


	/// <summary>
	/// Класс испоьзуется для сортировки колонок по SortIndex
	/// </summary>
	public class SortSortIndex : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			if (((ColumnSettings)x).SortIndex == ((ColumnSettings)y).SortIndex)
				return 0;

			if (((ColumnSettings)x).SortIndex >= ((ColumnSettings)y).SortIndex)
				return 1;
			return -1;
		}
	}
}
