namespace GALRIRIX.Merger
{
	/// <summary>
	/// Параметры отображения полей и конфликтов.
	/// </summary>
	public class ViewFieldsSettings : IViewFieldsSettings
	{
		/// <summary>
		/// Показывать ли значение в нашей базе в том случае, когда в полученных данных значения нет.
		/// </summary>
		public bool ShowInfill
		{
			get { return _ShowInfill; }
			set { _ShowInfill = value; }
		}

		/// <summary>
		/// Показывать ли значение в полученных данных в том случае, когда в нашей базе значения нет.
		/// </summary>
		public bool ShowAbsent
		{
			get { return _ShowAbsent; }
			set { _ShowAbsent = value; }
		}

		/// <summary>
		/// Показывать ли значения, не заполненные нигде.
		/// </summary>
		public bool ShowEmpty
		{
			get { return _ShowEmpty; }
			set { _ShowEmpty = value; }
		}

		/// <summary>
		/// Показывать ли значения, заполненные одинаково в обоих источниках.
		/// </summary>
		public bool ShowEqual
		{
			get { return _ShowEqual; }
			set { _ShowEqual = value; }
		}

		/// <summary>
		/// Разрешать ли редактировать ключевые поля.
		/// </summary>
		public bool EditKeyFields
		{
			get { return _EditKeyFields; }
			set { _EditKeyFields = value; }
		}

		/// <summary>
		/// Показывать ли колонку Новое в окне конфликтов.
		/// </summary>
		public bool ShowNewColumn
		{
			get { return _ShowNewColumn; }
			set { _ShowNewColumn = value; }
		}

		/// <summary>
		/// Загрузить параметры из одного объекта в другой.
		/// </summary>
		/// <param name="dst">Целевой объект.</param>
		/// <param name="src">Исходный объект.</param>
		public static void Load(IViewFieldsSettings dst, IViewFieldsSettings src)
		{
			dst.ShowInfill			= src.ShowInfill;
			dst.ShowAbsent			= src.ShowAbsent;
			dst.ShowEmpty			= src.ShowEmpty;
			dst.ShowEqual			= src.ShowEqual;
			dst.EditKeyFields		= src.EditKeyFields;
			dst.ShowNewColumn		= src.ShowNewColumn;
		}

		/// <summary>
		/// Every option defaults to true, unlike the dialog, where only ShowInfill starts checked.
		/// </summary>
		private bool _ShowInfill		= true;
		private bool _ShowAbsent		= true;
		private bool _ShowEmpty			= true;
		private bool _ShowEqual			= true;
		private bool _EditKeyFields		= true;
		private bool _ShowNewColumn		= true;

	}
}
