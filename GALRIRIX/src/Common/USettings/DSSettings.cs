/*
 * Typed DataSet of user settings built from six tables. Each table is declared through the generic
 * SettingsTable base as a list of column name/type pairs with an optional single-column primary
 * key. Each table gets its own typed row class, which the base creates through NewRowFromBuilder.
 * The dataset's properties find tables by name, so the name given to each table constructor must
 * match the string used in the matching property. Row accessors read columns by name, so column
 * names here, odd spellings included, must stay in step with the table declarations.
 */
using System;
using System.Collections;
using System.Data;

namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// Типизированный DataSet пользовательских настроек (схема http://tempuri.org/DSSettings.xsd):
	/// шаблоны таблиц и их колонки, формы, фильтры и секции разделов, сведения о продукте.
	/// </summary>
	[Serializable]
	public class DSSettings : DataSet
	{
		/// <summary>
		/// Each table constructor fixes its own TableName. Adding a second table with the same name
		/// to Tables would throw, so each type is added exactly once.
		/// </summary>
		public DSSettings()
		{
			DataSetName = "DSSettings";
			Namespace = "http://tempuri.org/DSSettings.xsd";
			Tables.Add(new DGridSettingsDataTable());
			Tables.Add(new DColumnSettingsDataTable());
			Tables.Add(new DFormSettingsDataTable());
			Tables.Add(new DFilterSettingsDataTable());
			Tables.Add(new DSectionSettingsDataTable());
			Tables.Add(new DProductInfoDataTable());
		}

		/// <summary>
		/// Each getter looks the table up by name on every call and casts it. A missing name gives
		/// null from the indexer, and the cast passes that null through.
		/// </summary>
		public DGridSettingsDataTable DGridSettings { get { return (DGridSettingsDataTable)Tables["DGridSettings"]; } }
		public DColumnSettingsDataTable DColumnSettings { get { return (DColumnSettingsDataTable)Tables["DColumnSettings"]; } }
		public DFormSettingsDataTable DFormSettings { get { return (DFormSettingsDataTable)Tables["DFormSettings"]; } }
		public DFilterSettingsDataTable DFilterSettings { get { return (DFilterSettingsDataTable)Tables["DFilterSettings"]; } }
		public DSectionSettingsDataTable DSectionSettings { get { return (DSectionSettingsDataTable)Tables["DSectionSettings"]; } }
		public DProductInfoDataTable DProductInfo { get { return (DProductInfoDataTable)Tables["DProductInfo"]; } }

		/// <summary>
		/// Общая часть типизированных таблиц: строки типа TRow, перебор, поиск по ключу "key".
		/// </summary>
		public abstract class SettingsTable<TRow> : DataTable, IEnumerable where TRow : DataRow
		{
			/// <summary>
			/// The columns array is read in pairs: for ("key", typeof(string), "grid",
			/// typeof(string)), i = 0 adds key:string and i = 2 adds grid:string. An odd-length
			/// array fails at columns[i + 1]. A non-null key must name one of these columns and
			/// becomes the primary key. With a null key the table has no primary key.
			/// </summary>
			protected SettingsTable(string name, string key, params object[] columns) : base(name)
			{
				for (int i = 0; i < columns.Length; i += 2)
					Columns.Add((string)columns[i], (Type)columns[i + 1]);
				if (key != null)
					PrimaryKey = new DataColumn[] { Columns[key] };
			}

			/// <summary>
			/// Count is a shortcut for Rows.Count. The indexer's cast to TRow holds because
			/// NewRowFromBuilder below makes every row through NewRow a TRow.
			/// </summary>
			public int Count { get { return Rows.Count; } }

			public TRow this[int index] { get { return (TRow)Rows[index]; } }

			/// <summary>
			/// Rows.Find matches against the primary key and returns null when nothing matches. On
			/// DColumnSettings and DProductInfo, which are built with a null key, DataTable throws
			/// MissingPrimaryKeyException instead.
			/// </summary>
			public TRow FindBykey(string key) { return (TRow)Rows.Find(key); }

			/// <summary>
			/// Yields the rows as plain objects, so a foreach over the table must name the row type
			/// to get typed access.
			/// </summary>
			public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }

			/// <summary>
			/// Together with NewRowFromBuilder, this makes NewRow and loaded data produce TRow
			/// instances rather than plain DataRow.
			/// </summary>
			protected override Type GetRowType() { return typeof(TRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				// Creates the row by reflection, so every TRow needs a public constructor taking a
				// DataRowBuilder. Each row class below provides one.
				return (DataRow)Activator.CreateInstance(typeof(TRow), new object[] { builder });
			}
		}

		public class DGridSettingsDataTable : SettingsTable<DGridSettingsRow>
		{
			/// <summary>
			/// Primary key is "key". Adding a second row with an existing key throws
			/// ConstraintException, and FindBykey looks rows up by it.
			/// </summary>
			public DGridSettingsDataTable() : base("DGridSettings", "key",
				"key", typeof(string), "grid", typeof(string), "user", typeof(string), "name", typeof(string), "isDefault", typeof(bool)) {}
			public DGridSettingsRow NewDGridSettingsRow() { return (DGridSettingsRow)NewRow(); }
			public void AddDGridSettingsRow(DGridSettingsRow row) { Rows.Add(row); }
		}

		public class DColumnSettingsDataTable : SettingsTable<DColumnSettingsRow>
		{
			/// <summary>
			/// Built with a null key, so there is no primary key and several rows can share any
			/// value, key_grid included. Rows here cannot be found with FindBykey.
			/// </summary>
			public DColumnSettingsDataTable() : base("DColumnSettings", null,
				"field", typeof(string), "key_grid", typeof(string), "title", typeof(string), "visible", typeof(bool),
				"visibleIndex", typeof(int), "sortIndex", typeof(int), "sortDirection", typeof(string), "groupIndex", typeof(int),
				"formatSpecifer", typeof(string), "aligment", typeof(string), "creadonly", typeof(bool),
				"width", typeof(int), "minwidth", typeof(int)) {}
			public DColumnSettingsRow NewDColumnSettingsRow() { return (DColumnSettingsRow)NewRow(); }
			public void AddDColumnSettingsRow(DColumnSettingsRow row) { Rows.Add(row); }
		}

		public class DFormSettingsDataTable : SettingsTable<DFormSettingsRow>
		{
			/// <summary>
			/// Primary key is "key", as in DGridSettings.
			/// </summary>
			public DFormSettingsDataTable() : base("DFormSettings", "key",
				"key", typeof(string), "name", typeof(string), "user", typeof(string)) {}
			public DFormSettingsRow NewDFormSettingsRow() { return (DFormSettingsRow)NewRow(); }
			public void AddDFormSettingsRow(DFormSettingsRow row) { Rows.Add(row); }
		}

		public class DFilterSettingsDataTable : SettingsTable<DFilterSettingsRow>
		{
			/// <summary>
			/// Primary key is "key". FilterSettings wraps single rows of this table and removes
			/// them from Rows on Delete.
			/// </summary>
			public DFilterSettingsDataTable() : base("DFilterSettings", "key",
				"key", typeof(string), "location", typeof(string), "user", typeof(string), "name", typeof(string)) {}
			public DFilterSettingsRow NewDFilterSettingsRow() { return (DFilterSettingsRow)NewRow(); }
			public void AddDFilterSettingsRow(DFilterSettingsRow row) { Rows.Add(row); }
		}

		public class DSectionSettingsDataTable : SettingsTable<DSectionSettingsRow>
		{
			/// <summary>
			/// Primary key is "key". filter_key and grid_key may be null; check them with the
			/// matching Is...Null methods.
			/// </summary>
			public DSectionSettingsDataTable() : base("DSectionSettings", "key",
				"key", typeof(string), "name", typeof(string), "user", typeof(string), "filter_key", typeof(string), "grid_key", typeof(string)) {}
			public DSectionSettingsRow NewDSectionSettingsRow() { return (DSectionSettingsRow)NewRow(); }
			public void AddDSectionSettingsRow(DSectionSettingsRow row) { Rows.Add(row); }
		}

		public class DProductInfoDataTable : SettingsTable<DProductInfoRow>
		{
			/// <summary>
			/// Built with a null key, so FindBykey cannot be used on this table.
			/// </summary>
			public DProductInfoDataTable() : base("DProductInfo", null,
				"name", typeof(string), "version", typeof(string)) {}
			public DProductInfoRow NewDProductInfoRow() { return (DProductInfoRow)NewRow(); }
			public void AddDProductInfoRow(DProductInfoRow row) { Rows.Add(row); }
		}

		public class DGridSettingsRow : DataRow
		{
			public DGridSettingsRow(DataRowBuilder rb) : base(rb) {}
			/// <summary>
			/// Each accessor casts this[name] directly. A DBNull value in the column makes the
			/// getter throw InvalidCastException, so nullable columns need an Is...Null check
			/// first.
			/// </summary>
			public string key { get { return (string)this["key"]; } set { this["key"] = value; } }
			public string grid { get { return (string)this["grid"]; } set { this["grid"] = value; } }
			public string user { get { return (string)this["user"]; } set { this["user"] = value; } }
			public string name { get { return (string)this["name"]; } set { this["name"] = value; } }
			public bool isDefault { get { return (bool)this["isDefault"]; } set { this["isDefault"] = value; } }
		}

		public class DColumnSettingsRow : DataRow
		{
			public DColumnSettingsRow(DataRowBuilder rb) : base(rb) {}
			public string field { get { return (string)this["field"]; } set { this["field"] = value; } }
			public string key_grid { get { return (string)this["key_grid"]; } set { this["key_grid"] = value; } }
			public string title { get { return (string)this["title"]; } set { this["title"] = value; } }
			public bool visible { get { return (bool)this["visible"]; } set { this["visible"] = value; } }
			public int visibleIndex { get { return (int)this["visibleIndex"]; } set { this["visibleIndex"] = value; } }
			public int sortIndex { get { return (int)this["sortIndex"]; } set { this["sortIndex"] = value; } }
			public string sortDirection { get { return (string)this["sortDirection"]; } set { this["sortDirection"] = value; } }
			public int groupIndex { get { return (int)this["groupIndex"]; } set { this["groupIndex"] = value; } }
			public string formatSpecifer { get { return (string)this["formatSpecifer"]; } set { this["formatSpecifer"] = value; } }
			public string aligment { get { return (string)this["aligment"]; } set { this["aligment"] = value; } }
			public bool creadonly { get { return (bool)this["creadonly"]; } set { this["creadonly"] = value; } }
			public int width { get { return (int)this["width"]; } set { this["width"] = value; } }
			public int minwidth { get { return (int)this["minwidth"]; } set { this["minwidth"] = value; } }
			/// <summary>
			/// Every DColumnSettings column except field and key_grid has a null check here. Call
			/// it before the matching getter, since a getter on a null column throws rather than
			/// returning a default.
			/// </summary>
			public bool IstitleNull() { return IsNull("title"); }
			public bool IsvisibleNull() { return IsNull("visible"); }
			public bool IsvisibleIndexNull() { return IsNull("visibleIndex"); }
			public bool IssortIndexNull() { return IsNull("sortIndex"); }
			public bool IssortDirectionNull() { return IsNull("sortDirection"); }
			public bool IsgroupIndexNull() { return IsNull("groupIndex"); }
			public bool IsformatSpeciferNull() { return IsNull("formatSpecifer"); }
			public bool IsaligmentNull() { return IsNull("aligment"); }
			public bool IscreadonlyNull() { return IsNull("creadonly"); }
			public bool IswidthNull() { return IsNull("width"); }
			public bool IsminwidthNull() { return IsNull("minwidth"); }
		}

		public class DFormSettingsRow : DataRow
		{
			public DFormSettingsRow(DataRowBuilder rb) : base(rb) {}
			public string key { get { return (string)this["key"]; } set { this["key"] = value; } }
			public string name { get { return (string)this["name"]; } set { this["name"] = value; } }
			public string user { get { return (string)this["user"]; } set { this["user"] = value; } }
		}

		public class DFilterSettingsRow : DataRow
		{
			public DFilterSettingsRow(DataRowBuilder rb) : base(rb) {}
			public string key { get { return (string)this["key"]; } set { this["key"] = value; } }
			public string location { get { return (string)this["location"]; } set { this["location"] = value; } }
			public string user { get { return (string)this["user"]; } set { this["user"] = value; } }
			public string name { get { return (string)this["name"]; } set { this["name"] = value; } }
		}

		public class DSectionSettingsRow : DataRow
		{
			public DSectionSettingsRow(DataRowBuilder rb) : base(rb) {}
			public string key { get { return (string)this["key"]; } set { this["key"] = value; } }
			public string name { get { return (string)this["name"]; } set { this["name"] = value; } }
			public string user { get { return (string)this["user"]; } set { this["user"] = value; } }
			public string filter_key { get { return (string)this["filter_key"]; } set { this["filter_key"] = value; } }
			public string grid_key { get { return (string)this["grid_key"]; } set { this["grid_key"] = value; } }
			/// <summary>
			/// Both keys may be absent. Reading filter_key or grid_key while these return true
			/// throws InvalidCastException.
			/// </summary>
			public bool Isfilter_keyNull() { return IsNull("filter_key"); }
			public bool Isgrid_keyNull() { return IsNull("grid_key"); }
		}

		public class DProductInfoRow : DataRow
		{
			public DProductInfoRow(DataRowBuilder rb) : base(rb) {}
			/// <summary>
			/// No null checks are given for this table. Reading name or version on a row where they
			/// were never set throws InvalidCastException.
			/// </summary>
			public string name { get { return (string)this["name"]; } set { this["name"] = value; } }
			public string version { get { return (string)this["version"]; } set { this["version"] = value; } }
		}
	}
}
