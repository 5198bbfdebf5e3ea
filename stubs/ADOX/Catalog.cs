// Stand-in for the ADOX COM library (Microsoft ADO Ext. for DDL and Security) over a host without Jet:
// the catalog of the .mdb file, which here is an SQLite database. Appending a table with "Jet OLEDB:Create Link"
// reads the linked dBase file into a table of that name, as the linked table would show it.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace ADOX
{
	public class Catalog
	{
		/// <summary>An open ADODB.Connection, whose connection string names the database.</summary>
		public object ActiveConnection { get; set; }

		private Tables tables;
		public Tables Tables
		{
			get { return tables ?? (tables = new Tables(this)); }
		}

		internal SqliteConnection OpenDatabase()
		{
			ADODB.Connection conn = ActiveConnection as ADODB.Connection;
			if (conn == null || conn.State == 0)
				throw new InvalidOperationException("The catalog has no open connection.");
			DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
			jet.ConnectionString = conn.ConnectionString;
			SqliteConnection db = new SqliteConnection("Data Source=" + jet["Data Source"].ToString().Trim());
			db.Open();
			return db;
		}
	}

	public class Tables
	{
		private readonly Catalog catalog;

		internal Tables(Catalog catalog)
		{
			this.catalog = catalog;
		}

		public void Append(object item)
		{
			Table table = (Table)item;
			if (!true.Equals(table.Properties["Jet OLEDB:Create Link"].Value))
				throw new NotSupportedException("Only linked tables are appended on this host.");
			string provider = table.Properties["Jet OLEDB:Link Provider String"].Value as string ?? "";
			if (!provider.StartsWith("dBase", StringComparison.OrdinalIgnoreCase))
				throw new NotSupportedException("Only dBase tables are linked on this host: " + provider);
			string dir = table.Properties["Jet OLEDB:Link Datasource"].Value.ToString();
			string remote = table.Properties["Jet OLEDB:Remote Table Name"].Value.ToString();
			DbfFile dbf = DbfFile.Read(FindFile(dir, remote + ".dbf"));
			using (SqliteConnection db = catalog.OpenDatabase())
				dbf.CopyInto(db, table.Name);
		}

		private static string FindFile(string dir, string name)
		{
			foreach (string f in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase))
					return f;
			throw new FileNotFoundException("The linked table's file is missing.", Path.Combine(dir, name));
		}
	}

	public class Table
	{
		public Catalog ParentCatalog { get; set; }
		public string Name { get; set; }

		private readonly Properties properties = new Properties();
		public Properties Properties
		{
			get { return properties; }
		}
	}

	public class Properties
	{
		private readonly Dictionary<string, Property> items = new Dictionary<string, Property>(StringComparer.OrdinalIgnoreCase);

		public Property this[object name]
		{
			get
			{
				Property p;
				if (!items.TryGetValue(name.ToString(), out p))
					items[name.ToString()] = p = new Property();
				return p;
			}
		}
	}

	public class Property
	{
		public object Value { get; set; }
	}
}
