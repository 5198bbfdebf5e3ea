// Stand-in for the ADODB.Connection COM class (MDAC) that ADOX's catalog is opened on: it keeps the connection string
// of the database whose file the catalog works on.
using System;
using System.Data.Common;
using System.IO;

namespace ADODB
{
	public class Connection
	{
		public string ConnectionString { get; set; }

		/// <summary>0 closed, 1 open (ObjectStateEnum).</summary>
		public int State { get; private set; }

		public void Open(string connectionString)
		{
			DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
			jet.ConnectionString = connectionString;
			object source;
			if (!jet.TryGetValue("Data Source", out source) || !File.Exists(source.ToString().Trim()))
				throw new InvalidOperationException("Could not find the database file: " + source);
			ConnectionString = connectionString;
			State = 1;
		}

		public void Close()
		{
			State = 0;
		}
	}
}
