namespace GALRIRIX.Common.USettings
{
	/// <summary> 
	/// Класс хранит настройки для секции
	/// Данный эла вляется классом управляющим таблицой DSectionSettings
	/// </summary>
	public class SectionSettings
	{
		#region поля
		/// <summary>
		/// строка таблицы DSectionSettings
		/// </summary>
		private DSSettings.DSectionSettingsRow _Row;
		#endregion

		#region поля доступа
		/// <summary>
		/// имя секции пользовтельского интерфейса
		/// </summary>
		public string Name
		{
			get
			{
				return _Row.name;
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
		/// фильтр декущего списка
		/// </summary>
		public FilterSettings Filter
		{
			get
			{
				// An empty or null key finds no row, so the result is null.
				return UserSettings.Instance.GetFilterSettings(_Row.Isfilter_keyNull()? "" : _Row.filter_key);
			}
			set
			{
				// Null stores an empty key, which means the section has no filter.
				if(value == null)
					_Row.filter_key = "";
				else
					_Row.filter_key = value.Key;
			}
		}

		/// <summary>
		/// настройки таблицы для секции
		/// </summary>
		public GridSettings Grid
		{
			get
			{
				// An empty or null key finds no row, so the result is null.
				return UserSettings.Instance.GetGridSettings(_Row.Isgrid_keyNull() ? "" : _Row.grid_key);
			}
			set
			{
				if(value == null)
					_Row.grid_key = "";
				else
					_Row.grid_key = value.Key;
			}
		}
		#endregion

		#region конструкторы
		/// <summary>
		/// для создания существующего объекта
		/// </summary>
		/// <param name="row">строка</param>
		internal SectionSettings(DSSettings.DSectionSettingsRow row)
		{
			_Row = row;
		}
		#endregion

		#region методы
		#region DB section
		/// <summary>
		/// обновить таблицу данных
		/// </summary>
		internal void Delete()
		{
			_Row.Table.Rows.Remove(_Row);
		}
		#endregion
		#endregion
	}
}
