using System.Data;
using System.Data.OleDb;

namespace ChineseStudy
{
	/// <summary>
	/// Runs a query over OLE DB and hands back its rows.
	/// </summary>
	public sealed class SqlHelper
	{
		private SqlHelper()
		{
		}

		/// <summary>
		/// Fills a DataSet from commandText. The parameters bind by position to its ? marks.
		/// </summary>
		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
		{
			using (OleDbConnection cn = new OleDbConnection(connectionString))
			{
				OleDbCommand cmd = new OleDbCommand(commandText, cn);
				cmd.CommandType = commandType;
				foreach (OleDbParameter p in commandParameters)
					cmd.Parameters.Add(p);

				DataSet ds = new DataSet();
				OleDbDataAdapter da = new OleDbDataAdapter(cmd);
				da.Fill(ds);
				return ds;
			}
		}
	}
}
