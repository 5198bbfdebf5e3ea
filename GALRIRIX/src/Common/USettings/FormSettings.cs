namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// Настройки формы раздела: управляет строкой таблицы DFormSettings.
	/// </summary>
	public class FormSettings
	{
		private DSSettings.DFormSettingsRow _Row;

		/// <summary>
		/// имя формы
		/// </summary>
		public string Name
		{
			get { return _Row.name; }
		}

		internal FormSettings(DSSettings.DFormSettingsRow row)
		{
			_Row = row;
		}
	}
}
