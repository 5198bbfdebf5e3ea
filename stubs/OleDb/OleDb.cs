// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Mono has no OleDb, and there is no Jet here):
// the members that NORROTO.Update HomeUpdate, GALRIRIX DBConverters and KLADR call, over the same database file as the
// NHibernate.JetDriver stand-in, an SQLite database (its .mdb name kept) opened through Mono.Data.Sqlite.
// Compiled as source into each project that uses OleDb, where it takes the place of the framework's types.
// As with Jet: a missing file is an error (not a new database), integers come back as Int32, and every
// provider error is an OleDbException.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbException : DbException
	{
		internal OleDbException(string message, Exception inner) : base(message, inner)
		{
		}

		internal static OleDbException From(Exception ex)
		{
			return new OleDbException(ex.Message, ex);
		}
	}

	public sealed class OleDbSchemaGuid
	{
		public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
	}

	public sealed class OleDbConnection
	{
		readonly string dataSource;
		internal SqliteConnection Connection;

		/// <summary>
		/// Takes a Jet connection string ("Provider=...;Data Source=file.mdb;...") and keeps its Data Source.
		/// </summary>
		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
			jet.ConnectionString = connectionString;
			object source;
			dataSource = jet.TryGetValue("Data Source", out source) ? source.ToString().Trim() : string.Empty;
		}

		public void Open()
		{
			if (!File.Exists(dataSource))
				throw new OleDbException(string.Format("Could not find file '{0}'.", dataSource), null);
			try
			{
				Connection = new SqliteConnection("Data Source=" + dataSource + ";FailIfMissing=True");
				Connection.Open();
			}
			catch (SqliteException ex)
			{
				Connection = null;
				throw OleDbException.From(ex);
			}
		}

		public void Close()
		{
			if (Connection != null)
			{
				Connection.Close();
				Connection = null;
			}
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand(null, this);
		}

		/// <summary>
		/// Only OleDbSchemaGuid.Tables: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE ("TABLE", "VIEW" or
		/// "SYSTEM TABLE"), filtered by the non-null restrictions in that column order.
		/// </summary>
		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			if (schema != OleDbSchemaGuid.Tables)
				throw new ArgumentException("Only OleDbSchemaGuid.Tables is supported.", "schema");
			DataTable table = new DataTable("Tables");
			table.Columns.Add("TABLE_CATALOG", typeof(string));
			table.Columns.Add("TABLE_SCHEMA", typeof(string));
			table.Columns.Add("TABLE_NAME", typeof(string));
			table.Columns.Add("TABLE_TYPE", typeof(string));
			OleDbDataReader reader = new OleDbCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view')", this).ExecuteReader();
			try
			{
				while (reader.Read())
				{
					string name = (string)reader[0];
					string type = (string)reader[1] == "view" ? "VIEW" : name.StartsWith("sqlite_") ? "SYSTEM TABLE" : "TABLE";
					object[] row = { null, null, name, type };
					bool matches = true;
					for (int i = 0; restrictions != null && i < restrictions.Length && i < row.Length; i++)
						if (restrictions[i] != null && !Equals(restrictions[i], row[i]))
							matches = false;
					if (matches)
						table.Rows.Add(row);
				}
			}
			finally
			{
				reader.Close();
			}
			return table;
		}
	}

	public sealed class OleDbCommand
	{
		readonly OleDbConnection connection;

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			this.connection = connection;
		}

		public string CommandText { get; set; }

		/// <summary>Seconds, as in OleDb.</summary>
		public int CommandTimeout { get; set; } = 30;

		SqliteCommand Create()
		{
			if (connection == null || connection.Connection == null)
				throw new InvalidOperationException("The connection is not open.");
			SqliteCommand command = connection.Connection.CreateCommand();
			command.CommandText = JetNames(CommandText);
			command.CommandTimeout = CommandTimeout;
			return command;
		}

		// Jet takes a column named INDEX (as in the dBase classifier tables) as a plain name; SQLite
		// reserves the word, so there it is quoted.
		static readonly System.Text.RegularExpressions.Regex indexName = new System.Text.RegularExpressions.Regex(
			@"(?<!\b(create|drop|unique)\s+)(?<![""\w])index(?![""\w])", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		static string JetNames(string sql)
		{
			return sql == null ? null : indexName.Replace(sql, "\"$0\"");
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = Create())
			{
				try
				{
					return command.ExecuteNonQuery();
				}
				catch (SqliteException ex)
				{
					throw OleDbException.From(ex);
				}
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			SqliteCommand command = Create();
			try
			{
				return new OleDbDataReader(command, command.ExecuteReader());
			}
			catch (SqliteException ex)
			{
				command.Dispose();
				throw OleDbException.From(ex);
			}
		}
	}

	public sealed class OleDbDataReader
	{
		readonly SqliteCommand command;
		readonly SqliteDataReader reader;

		internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
		{
			this.command = command;
			this.reader = reader;
		}

		public bool Read()
		{
			try
			{
				return reader.Read();
			}
			catch (SqliteException ex)
			{
				throw OleDbException.From(ex);
			}
		}

		/// <summary>
		/// Jet has no 64-bit integers: an SQLite integer comes back as Int32 (Jet's Long) when it fits.
		/// </summary>
		public object this[int ordinal]
		{
			get
			{
				object value = reader.GetValue(ordinal);
				if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
					return (int)(long)value;
				return value;
			}
		}

		public void Close()
		{
			reader.Close();
			command.Dispose();
		}
	}

	public sealed class OleDbParameter
	{
		public string ParameterName { get; set; }
		public DbType DbType { get; set; }
		public int Size { get; set; }
		public object Value { get; set; }
	}
}
