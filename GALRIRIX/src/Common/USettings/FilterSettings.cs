namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// Настройки фильтра раздела: управляет строкой таблицы DFilterSettings.
	/// </summary>
	public class FilterSettings
	{
		private DSSettings.DFilterSettingsRow _Row;

		/// <summary>
		/// ключ (место.пользователь)
		/// </summary>
		public string Key
		{
			get { return _Row.key; }
		}

		/// <summary>
		/// имя фильтра
		/// </summary>
		public string Name
		{
			get { return _Row.name; }
		}

		internal FilterSettings(DSSettings.DFilterSettingsRow row)
		{
			_Row = row;
		}

		internal void Delete()
		{
			_Row.Table.Rows.Remove(_Row);
		}
	}
}
