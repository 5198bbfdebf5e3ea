using System;
using System.Text;
using System.Data;
using System.Xml.Schema;
using System.IO;
using System.Collections;
using log4net;
using Xceed.Grid;

namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// слой предстваления для таблицы
	/// в USettings.xsd
	/// </summary>
	public class UserSettings
	{
		#region Fields
		/// <summary>
		/// ссылка на единственный объект данного класса
		/// </summary>
		private static UserSettings _Inst = null;
		
		/// <summary>
		/// логгер
		/// </summary>
		private static ILog _Log = LogManager.GetLogger(typeof(UserSettings));

		/// <summary>
		/// путь по умолчанию к файлу настроек
		/// </summary>
		public static string DefPath = @".";

		/// <summary>
		/// имя файла по умолчанию с настройками
		/// </summary>
		public static string DefFileName = @"settings.xml";

		/// <summary>
		/// префикс по умолчанию для старого файла настроек (при конвертации)
		/// </summary>
		public static string DefOldSettingsPrefix = ".old";

		/// <summary>
		/// префикс по умолчанию для файла с настройками
		/// </summary>
		public static string DefBakSettingsPrefix = ".bak";

		/// <summary>
		/// пользователи программы
		/// для которых будет осуществлятся конвертация
		/// </summary>
		public static ArrayList DefUsers = new ArrayList();
		#endregion
		
		#region Constructors
		public UserSettings()
		{
			Load();
		}
		#endregion

		#region Properties
		public static UserSettings Instance
		{
			get
			{
				// A lazy singleton with no locking, meant to be used only from the UI thread.
				if(_Inst == null)
					_Inst = new UserSettings();
				return _Inst;
			}
		}

		/// <summary>
		/// полный путь к файлу с настройками
		/// </summary>
		public string FullPath
		{
			get
			{
				// The default "." puts the file in the current working directory.
				return Path.Combine(DefPath, DefFileName);
			}
		}

		private DSSettings _ds = new DSSettings();
		#endregion
		
		#region Methods
		public void Reload()
		{
			_ds.Dispose();
			Load();
		}

		private void Load()
		{
			// The conversion and the file creation need the directory to exist.
			if(!Directory.Exists(Path.GetDirectoryName(FullPath)))
				Directory.CreateDirectory(Path.GetDirectoryName(FullPath));
			
			//конвертируем с прежних версий
			USConvert.XmlToDataSet(this.FullPath, DefOldSettingsPrefix, (string[]) DefUsers.ToArray(typeof(string)));

			// A new empty DSSettings is written so that reading always has a file.
			if(!File.Exists(FullPath))
				CreateFile();

			_ds = new DSSettings();
			try
			{
				using(StreamReader reader = new StreamReader(this.FullPath, Encoding.Default))
					_ds.ReadXml(reader, System.Data.XmlReadMode.IgnoreSchema);
			}
			catch(Exception x)
			{
				// A broken file is kept as .err and replaced by an empty one, and then loading
				// runs again. A second failure recurses again.
				_Log.Error(x.Message, x);

				if(File.Exists(FullPath + ".err")) 
					File.Delete(FullPath + ".err");
				File.Copy(FullPath, FullPath + ".err");
				File.Delete(FullPath);

				Alert.Warning(null, "Произошла ошибка при чтении настроек разделов.\nБудут использованы предопределенные настройки.");
				_ds = new DSSettings();
				CreateFile();
				Load();
			}
		}

		private void CreateFile()
		{
			using(StreamWriter writer = new StreamWriter(this.FullPath, false, Encoding.Default))
				_ds.WriteXml(writer, System.Data.XmlWriteMode.IgnoreSchema);
		}

		/// <summary>
		/// сохранить данные для текущего пользователя
		/// </summary>
		public void Save()
		{
			try
			{
				// AcceptChanges runs before writing, so deleted rows are left out of the file.
				_ds.AcceptChanges();
			}
			catch(Exception e)
			{
				_Log.Error(e);
			}
			using(StreamWriter writer = new StreamWriter(this.FullPath, false, Encoding.Default))
				_ds.WriteXml(writer, System.Data.XmlWriteMode.IgnoreSchema);
			// A backup copy is made after each save; if it fails, the error is only logged.
			try { File.Copy(this.FullPath, this.FullPath + DefBakSettingsPrefix, true); }
			catch(Exception e)
			{
				_Log.Error(e);
			}
		}

		/// <summary>
		/// откатиться с изменений не сохраняя их
		/// </summary>
		public void RoolBack()
		{
			// Reads the file again and drops all changes made since the last save.
			Load();
		}
	
		/// <summary>
		/// получить запись из таблицы настроек грида
		/// </summary>
		/// <param name="key">ключ записи</param>
		/// <returns>запись в представлении</returns>
		public GridSettings GetGridSettings(string key)
		{
			DSSettings.DGridSettingsRow row = _ds.DGridSettings.FindBykey(key);
			if(row != null)
				return new GridSettings(row);
			return null;
		}

		/// <summary>
		/// получить запись из таблицы настроек грида
		/// </summary>
		/// <param name="name">имя шаблона</param>
		/// <param name="user">пользователь</param>
		/// <returns>запись в представлении</returns>
		public GridSettings GetGridSettings(string grid, string user, string name)
		{
			return GetGridSettings(grid + "." + user + "." + name);
		}

		/// <summary>
		/// создать шаблон 
		/// </summary>
		/// <param name="grid">имя грида</param>
		/// <param name="user">пользователь</param>
		/// <param name="name">имя шаблона</param>
		/// <returns>запись в представлении</returns>
		public GridSettings NewGridSettings(string grid, string user, string name, bool isDefault)
		{
			DSSettings.DGridSettingsRow row = _ds.DGridSettings.NewDGridSettingsRow();
			row.key = grid + "." + user + "." + name;
			row.user = user;
			row.name = name;
			row.grid = grid;
			row.isDefault = isDefault;
			// Throws if a row with the same key already exists.
			_ds.DGridSettings.AddDGridSettingsRow(row);
			return new GridSettings(row);
		}

		/// <summary>
		/// добавить безопасно таблицу
		/// </summary>
		/// <param name="gs">таблица</param>
		public void SafeAddGridSettings(GridSettings gs)
		{
			// Rows with the same key are merged into the shared DataSet and update the existing
			// rows there.
			_ds.Merge(gs.DS);
		}
        
        /// <summary>
		/// Получить настройки для грида
        /// </summary>
        /// <param name="grid">имя грида</param>
        /// <param name="user">пользователь</param>
        /// <param name="userOnly">Только пользовательские</param>
        /// <returns>Перечень настроек</returns>
        public ArrayList GetUserGridSettings(string grid, string user, bool userOnly)
        {
            ArrayList retOnly = new ArrayList();
            // получим шаблоны пользователя для грида
            foreach (DSSettings.DGridSettingsRow row in _ds.DGridSettings)
            {
                if (userOnly)
                {
                    // The prefix grid.user. matches all of this user's templates for the grid.
                    if (row.key.StartsWith(grid + "." + user + ".") && !row.isDefault)
                        retOnly.Add(new GridSettings(row));
                }
                else
                {
                    if (row.key.StartsWith(grid + "." + user + "."))
                        retOnly.Add(new GridSettings(row));
                }
            }

            if(!userOnly)
                retOnly.Sort(new SortDefaults());

            return retOnly;
        }

        /// <summary>
        /// есть ли пользовательские настройки для таблицы
        /// </summary>
        /// <param name="grid">гриж</param>
        /// <param name="user">пользователь</param>
        /// <returns>есть ли пращлбзоаательские настройки</returns>
        public bool UseUserSettings(string grid, string user)
        {
            // ищем недефолтные шаблоны введенные пользователем
            foreach (DSSettings.DGridSettingsRow row in _ds.DGridSettings)
            {
                if (row.key.StartsWith(grid + "." + user + ".") && !row.isDefault)
                    return true;
            }

            return false;
        }

		/// <summary>
		/// удалить запись в таблице настроек грида
		/// </summary>
		/// <param name="key">строка из таблицы</param>
		public void DeleteGridSettings(string key)
		{
			GridSettings grid = GetGridSettings(key);
			if(grid != null)
				grid.Delete();
		}

        /// <summary>
        /// Получить список имен шаблонов
        /// </summary>
        /// <param name="grid">Название таблицы</param>
        /// <param name="user">Пользователь</param>
        /// <returns>Перечень доступных шаблонов</returns>
        public IList GetUserGridSettingsNames(string grid, string user)
        {
            ArrayList al = new ArrayList();
            foreach (GridSettings gs in Instance.GetUserGridSettings(grid, user, false))
                al.Add(gs.Name);
            return al;
        }

		/// <summary>
		/// получить шаблоны для всех гридов
		/// </summary>
		/// <returns>шаблоны для всех гридов</returns>
		public IList GetAllGridSettings()
		{
            ArrayList al = new ArrayList();
            foreach (DSSettings.DGridSettingsRow row in _ds.DGridSettings)
                al.Add(new GridSettings(row));

            al.Sort(new SortDefaults());

            return al;
		}

		#region Формы разделов

		/// <summary>
		/// получить настройки для раздела по умолчанию
		/// </summary>
		/// <param name="name">имя окна</param>
		/// <param name="user">пользователь</param>
		/// <returns>объект для управления</returns>
		public FormSettings GetFormSettings(string name, string user)
		{
			DSSettings.DFormSettingsRow row = _ds.DFormSettings.FindBykey(name + "." + user);
			if(row != null)
				return new FormSettings(row);
			return null;
		}

		/// <summary>
		/// получить настройки для раздела по умолчанию и если запись не создана то создать
		/// </summary>
		/// <param name="name">имя окна</param>
		/// <param name="user">пользователь</param>
		/// <returns>объект для управления</returns>
		public FormSettings GetSafeFormSettings(string name, string user)
		{
			FormSettings fs = GetFormSettings(name, user);
			if(fs != null)
				return fs;

			DSSettings.DFormSettingsRow row = _ds.DFormSettings.NewDFormSettingsRow();
			row.key = name + "." + user;
			row.user = user;
			row.name = name;
			_ds.DFormSettings.AddDFormSettingsRow(row);
			return new FormSettings(row);
		}
		#endregion

		#region Фильтры

		/// <summary>
		/// получить настройки для фильтра по умолчанию
		/// </summary>
		/// <param name="key">ключ</param>
		/// <returns>объект для управления</returns>
		public FilterSettings GetFilterSettings(string key)
		{
			DSSettings.DFilterSettingsRow row = _ds.DFilterSettings.FindBykey(key);
			if(row != null)
				return new FilterSettings(row);
			return null;
		}

		/// <summary>
		/// удалить настойки таблицы
		/// </summary>
		/// <param name="key">ключ записи</param>
		public void DeleteFilterSettings(string key)
		{
			FilterSettings filterSettings = GetFilterSettings(key);
			if(filterSettings != null)
                filterSettings.Delete();
		}

		/// <summary>
		/// получить настройки для фильтра по умолчанию
		/// </summary>
		/// <param name="name">имя фильтра</param>
		/// <param name="user">пользователь</param>
		/// <returns>объект для управления</returns>
		public FilterSettings GetFilterSettings(string location, string name, string user)
		{
			// The key is location.user, so there is only one filter per location and user; the
			// name is not part of the key.
			return GetFilterSettings(location + "." + user);
		}

		/// <summary>
		/// получить настройки для фильтра по умолчанию и если запись не создана 
		/// то создать
		/// </summary>
		/// <param name="name">имя фильтра</param>
		/// <param name="user">пользователь</param>
		/// <returns>объект для управления</returns>
		public FilterSettings GetSafeFilterSettings(string location, string name, string user)
		{
			FilterSettings fs = GetFilterSettings(location, name, user);
			if(fs != null)
			{
                // A stored filter with a different name is replaced by a new empty one.
                if(fs.Name == name)
                    return fs;
				fs.Delete();
			}
			DSSettings.DFilterSettingsRow row = _ds.DFilterSettings.NewDFilterSettingsRow();

			row.key = location + "." + user;
			row.location = location;
			row.user = user;
			row.name = name;

			_ds.DFilterSettings.AddDFilterSettingsRow(row);
			fs = new FilterSettings(row);
			
			return fs;
		}
        #endregion

		#region Секции разделов

		/// <summary>
		/// получить настройки для секции
		/// </summary>
		/// <param name="key">ключ для секции</param>
		/// <returns>объект для управления</returns>
		public SectionSettings GetSectionSettings(string key)
		{
			DSSettings.DSectionSettingsRow row = _ds.DSectionSettings.FindBykey(key);
			if(row != null)
				return new SectionSettings(row);
			return null;
		}

		/// <summary>
		/// получить настройки для секции
		/// </summary>
		/// <param name="name">имя метода</param>
		/// <param name="user">пользователь</param>
		/// <returns>объект для управления</returns>
		public SectionSettings GetSectionSettings(string name, string user)
		{
			return GetSectionSettings(name + "." + user);
		}

		/// <summary>
		/// получить настройки для секции и если запись не создана то 
		/// создать ее
		/// </summary>
		/// <param name="name">имя метода</param>
		/// <param name="user">пользователь</param>
		/// <returns>объект для управления</returns>
		public SectionSettings GetSafeSectionSettings(string name, string user)
		{
			SectionSettings ss = GetSectionSettings(name, user);
			if(ss != null) return ss;

			DSSettings.DSectionSettingsRow row = _ds.DSectionSettings.NewDSectionSettingsRow();
			row.key = name + "." + user;
			row.user = user;
			row.name = name;
			_ds.DSectionSettings.AddDSectionSettingsRow(row);
			return new SectionSettings(row);
		}
		#endregion

		#region Информация о продукте
		/// <summary>
		/// Получить информацию о продукте
		/// </summary>
		/// <returns>Информация о продукте</returns>
		public ProductInfoSetting GetProductInfo()
		{
			ProductInfoSetting ret = null;
			// Only the first product info row is used.
			if (_ds.DProductInfo.Count > 0)
				ret = new ProductInfoSetting( _ds.DProductInfo[0] );
			return ret;
		}

		/// <summary>
		/// Безопасно добавить информацию о продуукте
		/// </summary>
		/// <param name="ProductInfo">Информация о продукте</param>
		public void AddProductInfo(ProductInfoSetting ProductInfo)
		{
			// Clears first so that at most one product info row exists.
			_ds.DProductInfo.Clear();
			_ds.Merge( ProductInfo.DS );
		}
		#endregion

		/// <summary>
		/// получить сохрненные настройки секций
		/// </summary>
		/// <returns>список настроек секций</returns>
		public IList GetAllSectionSettings()
		{
			ArrayList str = new ArrayList();

            foreach (DSSettings.DSectionSettingsRow row in _ds.DSectionSettings)
                str.Add(new SectionSettings(row));

			return str;
		}

		/// <summary>
		/// очистить все 
		/// </summary>
		public void ClearSectionSettings()
		{
			_ds.DSectionSettings.Clear();
		}

		#endregion
	}

    /// <summary>
	/// класс испоьзуется для сортировки дефолтных шаблонов первыми
	/// </summary>
	public class SortDefaults : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			// Defaults sort before non-defaults; all other pairs count as equal.
			if (((GridSettings)x).IsDefault && ((GridSettings)y).IsDefault)
				return 0;
			
			if(((GridSettings)x).IsDefault && !((GridSettings)y).IsDefault)
				return -1;

			if(!((GridSettings)x).IsDefault && ((GridSettings)y).IsDefault)
				return 1;

			return 0;
		}
	}
}
