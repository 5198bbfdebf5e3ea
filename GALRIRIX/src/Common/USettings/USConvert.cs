/*
 * Converts a settings file from the older user_settings XML layout into the DSSettings layout,
 * rewriting the file in place. XmlToDataSet loads the file and stops if it is missing, unreadable
 * or already in the new namespace. Otherwise it backs the file up under the given suffix and
 * builds one GridSettings per item and user, with a column per child item. It then writes the data
 * set back over the original path. The class has only static members and a private constructor.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Text;
using System.IO;
using log4net;
using Xceed.Grid;

namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// конвертер для конвертации от прежних версий UserSettings
	/// </summary>
	public class USConvert
	{
		#region Constructors
		/// <summary>
		/// - делаем конструктор закрытым
		/// </summary>
		private USConvert()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// получить все записи из XML котрое будут относиться к текущим пользователям
		/// </summary>
		/// <param name="fileSettings">файлсконвертацией</param>
		/// <param name="prefix">префишик старого файла</param>
		/// <param name="users">список пользователей для выборки</param>
		public static void XmlToDataSet(string fileSettings, string prefix, string[] users)
		{
			if(!File.Exists(fileSettings))
				return;

			XmlDocument doc = new XmlDocument();
			// A null resolver keeps the loader from fetching external resources such as DTDs.
			doc.XmlResolver = null;

			StreamReader sr = null;
			bool ok = false;
			try
			{
				sr = new StreamReader(fileSettings, Encoding.Default);
				doc.Load(sr);
			}
			catch(Exception x)
			{
				// The reader is closed before the copy and delete below, since an open handle on
				// the file could make them fail.
				if(sr != null)
				{
					sr.Close();
					sr = null;
				}

				_Log.Error(x);

				// An unreadable file is moved to a .err copy, replacing any earlier one, so the
				// caller finds no file and creates fresh settings.
				if(File.Exists(fileSettings + ".err")) 
					File.Delete(fileSettings + ".err");
				File.Copy(fileSettings, fileSettings + ".err");
				File.Delete(fileSettings);

				Alert.Warning(null, "Произошла ошибка при чтении настроек разделов.\nБудут использованы предопределенные настройки.");
				// Here ok means the conversion must be skipped, not that it succeeded.
				ok = true;
			}
			finally
			{
				if(sr != null) 
					sr.Close();
			}

			if (ok)
				return;

			// A root element already in the DSSettings namespace means the file is in the current
			// format, so nothing is converted.
			if(doc.DocumentElement.NamespaceURI == "http://tempuri.org/DSSettings.xsd")
				return;


			// The old file is kept under its name plus prefix, e.g. settings.xml with .old gives
			// settings.xml.old, replacing any earlier copy.
			if(File.Exists(fileSettings + prefix)) File.Delete(fileSettings + prefix);
			File.Copy(fileSettings, fileSettings + prefix);
			

			DSSettings ds = new DSSettings();
			Hashtable ht = new Hashtable();

			XmlNodeList nl = doc.SelectNodes("user_settings/item");
			foreach(XmlNode xn in nl)
			{
				// The item's name attribute becomes the grid of the new settings and its username
				// attribute the template name; missing attributes read as empty.
				string section = xn.Attributes["name"] == null? "" : xn.Attributes["name"].InnerText;
				string grid = xn.Attributes["username"] == null ? "" : xn.Attributes["username"].InnerText;
				
				// Templates named from SystemGridSettings are emptied so the next check skips
				// them.
				if(grid.StartsWith("SystemGridSettings")) grid = "";
			
				if(section == "" || grid == "") continue;

				// Each item is copied once per listed user: section S, template T and users A and
				// B give keys S.A.T and S.B.T.
				foreach(string user in users)
				{
					string key = section + "." + user + "." + grid;
					// Repeated keys are dropped, so only the first item giving a section, user and
					// template is converted.
					if (!ht.ContainsKey(key))
					{
						ht.Add(key, key);
	
						GridSettings gs  = new GridSettings(ds, section, user, grid, false); 

						foreach(XmlNode node in xn.SelectNodes("item"))
						{
							string key_grid = node.Attributes["name"] == null ? "" : node.Attributes["name"].InnerText;
							string title = node.Attributes["Title"] == null ? "" : node.Attributes["Title"].InnerText;
							// Missing attributes default to visible and read-only true, indexes
							// and widths -1, direction None and alignment Left; present values
							// that bool.Parse or int.Parse reject throw out of the method.
							bool visible = node.Attributes["Visible"] == null ? true : bool.Parse(node.Attributes["Visible"].InnerText);
							int visibleIndex = node.Attributes["VisibleIndex"] == null ? -1 : int.Parse(node.Attributes["VisibleIndex"].InnerText);
							int sortIndex = node.Attributes["SortIndex"] == null ? -1 : int.Parse(node.Attributes["SortIndex"].InnerText);
							string sortDirection = node.Attributes["SortDirection"] == null ? "None" : node.Attributes["SortDirection"].InnerText;
							int groupIndex = node.Attributes["GroupIndex"] == null ? -1 : int.Parse(node.Attributes["GroupIndex"].InnerText);
							string formatspecifer = node.Attributes["FormatSpecifer"] == null ? "" : node.Attributes["FormatSpecifer"].InnerText;
							string aligment = node.Attributes["Aligment"] ==null ? "Left" : node.Attributes["Aligment"].InnerText;
							bool readOnly = node.Attributes["ReadOnly"] == null ? true : bool.Parse(node.Attributes["ReadOnly"].InnerText);
							int width = node.Attributes["Width"] == null ? -1 : int.Parse(node.Attributes["Width"].InnerText);
							int minWidth = node.Attributes["MinWidth"] == null ? -1 : int.Parse(node.Attributes["MinWidth"].InnerText);

							// Nameless column items are skipped, but only after their attributes
							// were parsed.
							if(key_grid == null || key_grid == "") continue;
							ColumnSettings cs = gs.AddColumnSettings(key_grid);
							cs.Title = title;
							cs.Visible = visible;
							cs.VisibleIndex = visibleIndex;
							cs.SortIndex = sortIndex;
							cs.GroupIndex = groupIndex;
							cs.FormatSpecifer = formatspecifer;
							cs.ReadOnly = readOnly;
							cs.Width = width;
							cs.MinWidth = minWidth;
							try
							{
								// An unknown direction leaves both enum properties unset; an
								// unknown alignment leaves only alignment unset; the other values
								// stay.
								cs.SortDirection = (SortDirection)Enum.Parse(typeof(SortDirection), sortDirection);
								cs.Aligment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), aligment);
							}
							catch
							{
							}
						}
					}
				}
			}
			// The result overwrites the original path without a schema, matching how
			// UserSettings.Load reads it with IgnoreSchema.
			StreamWriter sw = new StreamWriter(fileSettings, false, Encoding.Default);
			ds.WriteXml(sw, System.Data.XmlWriteMode.IgnoreSchema);
			sw.Close();
		}
		#endregion

		#region Fields
		/// <summary>
		/// логгер
		/// </summary>
		private static ILog _Log = LogManager.GetLogger(typeof(UserSettings));
		#endregion

	}
}
