using System;

namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// Класс хранит информацию о продукте
	/// Данный эла вляется классом управляющим таблицой DProductInfo
	/// </summary>
	public class ProductInfoSetting
	{
		#region поля

		/// <summary>
		/// строка таблицы DProductInfo
		/// </summary>
		private DSSettings.DProductInfoRow _ProductInfoRow;

		#endregion

		#region конструкторы

		/// <summary>
		/// ссылка на набор данных для настроек
		/// </summary>
		internal DSSettings DS
		{
			get
			{
				return (DSSettings)_ProductInfoRow.Table.DataSet;
			}
		}

		/// <summary>
		/// для создания существующего объекта
		/// </summary>
		/// <param name="row">строка</param>
		public ProductInfoSetting(DSSettings.DProductInfoRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			_ProductInfoRow = row;
		}

		/// <summary>
		/// для создания нового экземпляра
		/// </summary>
		/// <param name="name">Название продукта</param>
		/// <param name="version">Версия продукта</param>
		public ProductInfoSetting(string name, string version) : this (name, new Version(version))
		{
		}

		/// <summary>
		/// для создания нового экземпляра
		/// </summary>
		/// <param name="name">Название продукта</param>
		/// <param name="version">Версия продукта</param>
		public ProductInfoSetting(string name, Version version)
		{
			// Creates a separate DataSet; UserSettings.AddProductInfo merges it in.
			DSSettings ds = new DSSettings();
			this._ProductInfoRow = ds.DProductInfo.NewDProductInfoRow();
			this._ProductInfoRow.name = name;
			this._ProductInfoRow.version = version.ToString();
			ds.DProductInfo.AddDProductInfoRow(this._ProductInfoRow);
		}

		/// <summary>
		/// получить имя продукта
		/// </summary>
		public string Name
		{
			get
			{
				return _ProductInfoRow.name;
			}
		}

		/// <summary>
		/// получить версию продукта
		/// </summary>
		public Version Version
		{
			get
			{
				// An empty version string gives version 0.0, not an exception.
				if (_ProductInfoRow.version.Length == 0)
					return new Version();
				return new Version(_ProductInfoRow.version);
			}
		}

		#endregion
	}
}
