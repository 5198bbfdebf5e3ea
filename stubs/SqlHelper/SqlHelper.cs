// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper (Data Access Application Block), which no
// registry serves: the members the code calls, handing on to System.Data.SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
	public sealed class SqlHelper
	{
		private SqlHelper()
		{
		}

		public static void FillDataset(string connectionString, CommandType commandType, string commandText,
			DataSet dataSet, string[] tableNames)
		{
			FillDataset(connectionString, commandType, commandText, dataSet, tableNames, null);
		}

		/// <summary>
		/// Fills dataSet; the n-th result set goes to the table tableNames[n].
		/// </summary>
		public static void FillDataset(string connectionString, CommandType commandType, string commandText,
			DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand(commandText, connection))
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
			{
				command.CommandType = commandType;
				if (commandParameters != null)
				{
					foreach (SqlParameter p in commandParameters)
						if (p != null) command.Parameters.Add(p);
				}
				if (tableNames != null)
				{
					for (int i = 0; i < tableNames.Length; i++)
						adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
				}
				connection.Open();
				adapter.Fill(dataSet);
				command.Parameters.Clear();
			}
		}
	}
}
