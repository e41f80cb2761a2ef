// Stand-in for the OLE DB provider and the Jet engine, which cannot be had off Windows.
// Only the members that SqlHelper and Form1 call. The SQL and its parameters go to MariaDB
// through MySqlConnector; the Data Source file's name (Chinese, from Data\Chinese.mdb) names the
// database on this machine, which stubs/start-db.sh loads.
using System;
using System.Collections.Generic;
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal readonly MySqlConnection Connection;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			string file = (string)builder["Data Source"];
			file = file.Substring(file.LastIndexOfAny(new char[] {'\\', '/'}) + 1);
			int dot = file.LastIndexOf('.');
			string database = dot < 0 ? file : file.Substring(0, dot);
			Connection = new MySqlConnection("Server=localhost;User ID=chinesestudy;Password=chinesestudy;Database=" + database);
		}

		public void Dispose()
		{
			Connection.Dispose();
		}
	}

	public class OleDbParameter
	{
		public string ParameterName;
		public object Value;

		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}
	}

	public class OleDbCommand
	{
		public string CommandText;
		public CommandType CommandType = CommandType.Text;
		public readonly List<OleDbParameter> Parameters = new List<OleDbParameter>();
		internal readonly OleDbConnection Connection;

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}
	}

	public class OleDbDataAdapter
	{
		private readonly OleDbCommand command;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			command = selectCommand;
		}

		/// <summary>
		/// Like OLE DB, binds the parameters to the ? marks by position, not by name.
		/// </summary>
		public int Fill(DataSet dataSet)
		{
			MySqlCommand cmd = new MySqlCommand(command.CommandText, command.Connection.Connection);
			cmd.CommandType = command.CommandType;
			foreach (OleDbParameter p in command.Parameters)
				cmd.Parameters.Add(new MySqlParameter { Value = p.Value });
			return new MySqlDataAdapter(cmd).Fill(dataSet);
		}
	}
}
