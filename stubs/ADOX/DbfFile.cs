// Stand-in for the ADOX COM library (see Catalog.cs): the dBase file reader that the Jet dBase ISAM is on Windows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace ADOX
{
	internal class DbfFile
	{
		internal class Field
		{
			public string Name;
			public char Type;
			public int Length;
			public int Decimals;
		}

		public readonly List<Field> Fields = new List<Field>();
		public readonly List<object[]> Rows = new List<object[]>();

		/// <summary>The code page from the language driver byte; Russian files without one are in the OEM page.</summary>
		private static Encoding EncodingOf(byte ldid)
		{
			switch (ldid)
			{
				case 0x01: return Encoding.GetEncoding(437);
				case 0x02: return Encoding.GetEncoding(850);
				case 0x03: case 0x57: return Encoding.GetEncoding(1252);
				case 0xC9: return Encoding.GetEncoding(1251);
				default: return Encoding.GetEncoding(866);
			}
		}

		public static DbfFile Read(string path)
		{
			DbfFile dbf = new DbfFile();
			byte[] data = File.ReadAllBytes(path);
			int count = BitConverter.ToInt32(data, 4);
			int headerLength = BitConverter.ToUInt16(data, 8);
			int recordLength = BitConverter.ToUInt16(data, 10);
			Encoding enc = EncodingOf(data[29]);
			for (int p = 32; p + 32 <= headerLength && data[p] != 0x0D; p += 32)
			{
				int n = Array.IndexOf<byte>(data, 0, p, 11);
				dbf.Fields.Add(new Field
				{
					Name = Encoding.ASCII.GetString(data, p, (n < 0 ? p + 11 : n) - p),
					Type = (char)data[p + 11],
					Length = data[p + 16],
					Decimals = data[p + 17]
				});
			}
			for (int r = 0; r < count; r++)
			{
				int p = headerLength + r * recordLength;
				if (p + recordLength > data.Length) break;
				if (data[p] == (byte)'*') continue;
				p++;
				object[] row = new object[dbf.Fields.Count];
				for (int i = 0; i < row.Length; i++)
				{
					Field f = dbf.Fields[i];
					row[i] = Value(f, enc.GetString(data, p, f.Length));
					p += f.Length;
				}
				dbf.Rows.Add(row);
			}
			return dbf;
		}

		private static object Value(Field f, string text)
		{
			string t = text.Trim();
			switch (f.Type)
			{
				case 'N':
				case 'F':
					if (t.Length == 0) return DBNull.Value;
					if (f.Decimals == 0) return long.Parse(t, CultureInfo.InvariantCulture);
					return double.Parse(t, CultureInfo.InvariantCulture);
				case 'D':
					if (t.Length == 0) return DBNull.Value;
					return DateTime.ParseExact(t, "yyyyMMdd", CultureInfo.InvariantCulture);
				case 'L':
					if (t.Length == 0 || t == "?") return DBNull.Value;
					return "YyTt".IndexOf(t[0]) >= 0;
				// A memo field ('M') falls here and yields only the block number stored in the
				// .dbf, whereas the Jet dBase driver returns the memo text from the .dbt file.
				default:
					return text.TrimEnd();
			}
		}

		private static string SqlType(Field f)
		{
			switch (f.Type)
			{
				case 'N': case 'F': return f.Decimals == 0 ? "INTEGER" : "REAL";
				case 'D': return "DATETIME";
				case 'L': return "BOOL";
				default: return "TEXT";
			}
		}

		public void CopyInto(SqliteConnection db, string table)
		{
			StringBuilder create = new StringBuilder();
			StringBuilder insert = new StringBuilder();
			StringBuilder values = new StringBuilder();
			foreach (Field f in Fields)
			{
				string sep = create.Length == 0 ? "" : ", ";
				create.Append(sep).Append('"').Append(f.Name).Append("\" ").Append(SqlType(f));
				insert.Append(sep).Append('"').Append(f.Name).Append('"');
				values.Append(sep).Append('?');
			}
			using (SqliteTransaction tr = db.BeginTransaction())
			{
				using (SqliteCommand cmd = db.CreateCommand())
				{
					cmd.CommandText = "create table \"" + table + "\" (" + create + ")";
					cmd.ExecuteNonQuery();
				}
				using (SqliteCommand cmd = db.CreateCommand())
				{
					cmd.CommandText = "insert into \"" + table + "\" (" + insert + ") values (" + values + ")";
					foreach (Field f in Fields)
						cmd.Parameters.Add(new SqliteParameter());
					foreach (object[] row in Rows)
					{
						for (int i = 0; i < row.Length; i++)
							cmd.Parameters[i].Value = row[i];
						cmd.ExecuteNonQuery();
					}
				}
				tr.Commit();
			}
		}
	}
}
