/*
 * Runs SQL against a SQLite file through ConnectionFactory. Each call opens its own connection
 * from the path given at construction and closes it in a finally block before returning. Reads
 * fill a DataSet through an adapter and apply any pending TableMapping entries. Writes and scalar
 * reads run inside a transaction that commits on success, or rolls back and rethrows on failure.
 * The batch methods bind parameters to DataTable columns by SourceColumn, so parameters built with
 * CreateMapParameter supply per-row values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace GarlaZa.Reference
{
	public class DBHelperSQLite
	{
		private readonly string _dbPath;

		/// <summary>
		/// Pairs of source and dataset table names that the next Select copies into its adapter.
		/// Select clears them in its finally block, so each set applies to one query only, whether
		/// Fill succeeds or throws.
		/// </summary>
		public Dictionary<string, string> TableMapping
		{
			get;
		} = new Dictionary<string, string>();

		public DBHelperSQLite()
		{
			this._dbPath = "";
		}

		public DBHelperSQLite(string dbPath)
		{
			this._dbPath = dbPath;
		}

		private void AddMapping(SQLiteDataAdapter adpt)
		{
			foreach (KeyValuePair<string, string> keyValuePair in this.TableMapping)
			{
				adpt.TableMappings.Add(keyValuePair.Key, keyValuePair.Value);
			}
		}

		/// <summary>
		/// Builds a parameter with a fixed Value; SourceVersion only comes into play when an
		/// adapter reads the value from rows.
		/// </summary>
		public SQLiteParameter CreateValueParameter(string paramName, object paramValue)
		{
			return new SQLiteParameter
			{
				ParameterName = paramName,
				SourceVersion = DataRowVersion.Original,
				Value = paramValue
			};
		}

		/// <summary>
		/// Builds a parameter tied to a DataTable column by name. MultyInsert fills it through the
		/// adapter, and MultyUpdateOrDelete copies the cell itself.
		/// </summary>
		public SQLiteParameter CreateMapParameter(string destColumn, string sourceColumn)
		{
			return new SQLiteParameter
			{
				ParameterName = destColumn,
				SourceVersion = DataRowVersion.Original,
				SourceColumn = sourceColumn
			};
		}

		public DataSet Select(string sql)
		{
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			connection.Open();
			command.Connection = connection;
			SQLiteDataAdapter adapter = ConnectionFactory.Instance.CreateDataAdpter();
			adapter.SelectCommand = command;
			// Mappings are added before Fill so the result tables get the mapped names instead of
			// the default Table, Table1 and so on.
			this.AddMapping(adapter);
			DataSet dataSet = new DataSet();
			try
			{
				adapter.Fill(dataSet);
			}
			finally
			{
				this.TableMapping.Clear();
				connection.Close();
			}
			return dataSet;
		}

		public DataSet Select(string sql, List<SQLiteParameter> pars)
		{
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				command.Parameters.Add(pars[i]);
			}
			connection.Open();
			command.Connection = connection;
			SQLiteDataAdapter adapter = ConnectionFactory.Instance.CreateDataAdpter();
			adapter.SelectCommand = command;
			this.AddMapping(adapter);
			DataSet dataSet = new DataSet();
			try
			{
				adapter.Fill(dataSet);
			}
			finally
			{
				this.TableMapping.Clear();
				connection.Close();
			}
			return dataSet;
		}

		/// <summary>
		/// Returns null when the connection is not open, which every caller turns into an exception
		/// instead of running without a transaction.
		/// </summary>
		private SQLiteTransaction BeginTran(SQLiteConnection con)
		{
			SQLiteTransaction result = null;
			if (con.State == ConnectionState.Open)
			{
				result = con.BeginTransaction();
			}
			return result;
		}

		public int VacuumDB()
		{
			int result = 0;
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			// VACUUM rebuilds the whole database file, and SQLite refuses it inside a transaction,
			// which is why this method opens none.
			command.CommandText = "VACUUM";
			command.Connection = connection;
			connection.Open();
			try
			{
				result = command.ExecuteNonQuery();
			}
			finally
			{
				connection.Close();
			}
			return result;
		}

		public int Modify(string sql)
		{
			int result = 0;
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.Connection = connection;
			connection.Open();
			SQLiteTransaction transaction = this.BeginTran(connection);
			if (transaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			command.Transaction = transaction;
			try
			{
				// The commit sits in the same try as the statement, so a failure in either rolls
				// back and the original exception reaches the caller.
				result = command.ExecuteNonQuery();
				transaction.Commit();
			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				connection.Close();
			}
			return result;
		}

		public int Modify(string sql, List<SQLiteParameter> pars)
		{
			int result = 0;
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				command.Parameters.Add(pars[i]);
			}
			command.Connection = connection;
			connection.Open();
			SQLiteTransaction transaction = this.BeginTran(connection);
			if (transaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			command.Transaction = transaction;
			try
			{
				result = command.ExecuteNonQuery();
				transaction.Commit();
			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				connection.Close();
			}
			return result;
		}

		public int Scalar(string sql)
		{
			object obj;
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.Connection = connection;
			connection.Open();
			SQLiteTransaction transaction = this.BeginTran(connection);
			if (transaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			command.Transaction = transaction;
			try
			{
				obj = command.ExecuteScalar();
				transaction.Commit();
			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				connection.Close();
			}
			int result;
			try
			{
				// A null result, such as from a query returning no rows, makes ToString throw and
				// gives 0, as does text that is not an integer: "12" gives 12, "12.5" gives 0.
				result = int.Parse(obj.ToString());
			}
			catch (Exception)
			{
				result = 0;
			}
			return result;
		}

		public int Scalar(string sql, List<SQLiteParameter> pars)
		{
			object obj;
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				command.Parameters.Add(pars[i]);
			}
			command.Connection = connection;
			connection.Open();
			SQLiteTransaction transaction = this.BeginTran(connection);
			if (transaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			command.Transaction = transaction;
			try
			{
				obj = command.ExecuteScalar();
				transaction.Commit();
			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				connection.Close();
			}
			int result;
			try
			{
				// Same conversion as the other Scalar: anything that is not an integer string
				// gives 0, so a result of 0 can also mean a failed parse.
				result = int.Parse(obj.ToString());
			}
			catch (Exception)
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Sends the table through the adapter's InsertCommand, which fills each parameter from its
		/// SourceColumn for every row in Added state. The whole batch commits or rolls back
		/// together, and the result is the row count that Update reports.
		/// </summary>
		public int MultyInsert(string sql, List<SQLiteParameter> pars, DataTable dt)
		{
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				command.Parameters.Add(pars[i]);
			}
			command.Connection = connection;
			SQLiteDataAdapter adapter = ConnectionFactory.Instance.CreateDataAdpter();
			int result = 0;
			adapter.InsertCommand = command;
			connection.Open();
			SQLiteTransaction transaction = this.BeginTran(connection);
			if (transaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			command.Transaction = transaction;
			try
			{
				result = adapter.Update(dt);
				transaction.Commit();
			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				connection.Close();
			}
			return result;
		}

		/// <summary>
		/// Runs the command once per row, loading every parameter from its SourceColumn as a
		/// string, or as NULL where the cell is null. Returns the total rows affected. Any failure
		/// rolls back every row.
		/// </summary>
		public int MultyUpdateOrDelete(string sql, List<SQLiteParameter> pars, DataTable dt)
		{
			int count = 0;
			SQLiteConnection connection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			int i = 0;
			while (i < pars.Count)
			{
				command.Parameters.Add(pars[i]);
				i++;
			}
			command.Connection = connection;
			connection.Open();
			SQLiteTransaction transaction = this.BeginTran(connection);
			if (transaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			command.Transaction = transaction;
			try
			{
				i = 0;
				while (i < dt.Rows.Count)
				{
					for (int j = 0; j < command.Parameters.Count; j++)
					{
						// A parameter whose SourceColumn names no column in the table throws here,
						// which rolls back every earlier row.
						object value = dt.Rows[i][command.Parameters[j].SourceColumn];
						// Non-null values are bound as text: an int 42 becomes "42", and a
						// DateTime is formatted with the current culture.
						command.Parameters[j].Value = value == DBNull.Value ? value : value.ToString();
					}
					// ExecuteNonQuery gives the rows each statement touched. A row that matches
					// nothing adds 0, so the total can be less than dt.Rows.Count.
					count += command.ExecuteNonQuery();
					i++;
				}
				transaction.Commit();
			}
			catch (Exception)
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				connection.Close();
			}
			return count;
		}
	}
}
