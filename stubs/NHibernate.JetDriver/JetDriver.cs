// Stand-in for NHibernate.JetDriver (NHContrib), which no registry serves, over a host without MS Access/Jet:
// the database file (its .mdb name kept) is an SQLite database opened through Mono.Data.Sqlite with the code's
// Jet connection string as it is (Mono.Data.Sqlite keeps its Data Source and passes over the Jet keys).
// Jet's ways that the program's SQL counts on are kept here: GUIDs as text, true as -1,
// {guid} literals, Len() and a case-insensitive LIKE with [..] classes.
using System;
using System.Data;
using System.Data.Common;
using NHibernate.Driver;
using NHibernate.SqlTypes;

namespace NHibernate.JetDriver
{
	public class JetDriver : ReflectionBasedDriver
	{
		static JetDriver()
		{
			JetFunctions.Register();
		}

		public JetDriver()
			: base("Mono.Data.Sqlite", "Mono.Data.Sqlite", "Mono.Data.Sqlite.SqliteConnection", "Mono.Data.Sqlite.SqliteCommand")
		{
		}

		public override bool UseNamedPrefixInSql { get { return true; } }
		public override bool UseNamedPrefixInParameter { get { return true; } }
		public override string NamedPrefix { get { return "@"; } }
		public override bool SupportsMultipleOpenReaders { get { return false; } }

		protected override void InitializeParameter(DbParameter dbParam, string name, SqlType sqlType)
		{
			base.InitializeParameter(dbParam, name, sqlType);
			// GUIDs are kept as their text (so the code's '{guid}' literals meet them) and true as -1, as in Jet.
			if (sqlType.DbType == DbType.Guid)
				dbParam.DbType = DbType.String;
			else if (sqlType.DbType == DbType.Boolean)
				dbParam.DbType = DbType.Int32;
		}

		public override void AdjustCommand(DbCommand command)
		{
			base.AdjustCommand(command);
			foreach (DbParameter p in command.Parameters)
			{
				if (p.Value is bool)
					p.Value = (bool)p.Value ? -1 : 0;
				else if (p.Value is Guid)
					p.Value = p.Value.ToString();
			}
			command.CommandText = JetFunctions.GuidLiterals(command.CommandText);
		}
	}
}
