using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace GarlaZa.Reference
{
	/// <summary>
	/// Each call opens its own connection and closes it in finally. Writes and scalar reads run
	/// inside a single transaction.
	/// </summary>
	public class DBHelperSQLite
	{
		private readonly string _dbPath;

		/// <summary>
		/// Applied to the adapter by the next Select, then cleared, so mappings last for one query
		/// only.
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
		/// Value parameters read the Original row version.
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
		/// Binds a parameter to a DataTable column by name. MultyUpdateOrDelete reads SourceColumn
		/// to fill the value for each row.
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
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			sQLiteConnection.Open();
			sQLiteCommand.Connection = sQLiteConnection;
			SQLiteDataAdapter sQLiteDataAdapter = ConnectionFactory.Instance.CreateDataAdpter();
			sQLiteDataAdapter.SelectCommand = sQLiteCommand;
			this.AddMapping(sQLiteDataAdapter);
			DataSet result;
			try
			{
				DataSet dataSet = new DataSet();
				sQLiteDataAdapter.Fill(dataSet);
				result = dataSet;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				this.TableMapping.Clear();
				sQLiteConnection.Close();
			}
			return result;
		}

		public DataSet Select(string sql, List<SQLiteParameter> pars)
		{
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				SQLiteParameter value = pars[i];
				sQLiteCommand.Parameters.Add(value);
			}
			sQLiteConnection.Open();
			sQLiteCommand.Connection = sQLiteConnection;
			SQLiteDataAdapter sQLiteDataAdapter = ConnectionFactory.Instance.CreateDataAdpter();
			sQLiteDataAdapter.SelectCommand = sQLiteCommand;
			this.AddMapping(sQLiteDataAdapter);
			DataSet result;
			try
			{
				DataSet dataSet = new DataSet();
				sQLiteDataAdapter.Fill(dataSet);
				result = dataSet;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				this.TableMapping.Clear();
				sQLiteConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Returns null when the connection is not open. Callers throw in that case.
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

		/// <summary>
		/// VACUUM rebuilds the whole database file. It runs outside a transaction because SQLite
		/// rejects VACUUM inside one.
		/// </summary>
		public int VacuumDB()
		{
			int result = 0;
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = "VACUUM";
			sQLiteCommand.Connection = sQLiteConnection;
			sQLiteConnection.Open();
			try
			{
				result = sQLiteCommand.ExecuteNonQuery();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
			}
			return result;
		}

		public int Modify(string sql)
		{
			int result = 0;
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			sQLiteCommand.Connection = sQLiteConnection;
			sQLiteConnection.Open();
			SQLiteTransaction sQLiteTransaction = this.BeginTran(sQLiteConnection);
			if (sQLiteTransaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			sQLiteCommand.Transaction = sQLiteTransaction;
			try
			{
				result = sQLiteCommand.ExecuteNonQuery();
				sQLiteTransaction.Commit();
			}
			catch (Exception)
			{
				sQLiteTransaction.Rollback();
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
			}
			return result;
		}

		public int Modify(string sql, List<SQLiteParameter> pars)
		{
			int result = 0;
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				SQLiteParameter value = pars[i];
				sQLiteCommand.Parameters.Add(value);
			}
			sQLiteCommand.Connection = sQLiteConnection;
			sQLiteConnection.Open();
			SQLiteTransaction sQLiteTransaction = this.BeginTran(sQLiteConnection);
			if (sQLiteTransaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			sQLiteCommand.Transaction = sQLiteTransaction;
			try
			{
				result = sQLiteCommand.ExecuteNonQuery();
				sQLiteTransaction.Commit();
			}
			catch (Exception)
			{
				sQLiteTransaction.Rollback();
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Scalar results that are null or not integers come back as 0, so 0 cannot be told apart
		/// from a failure to parse.
		/// </summary>
		public int Scalar(string sql)
		{
			object obj = new object();
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			sQLiteCommand.Connection = sQLiteConnection;
			sQLiteConnection.Open();
			SQLiteTransaction sQLiteTransaction = this.BeginTran(sQLiteConnection);
			if (sQLiteTransaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			sQLiteCommand.Transaction = sQLiteTransaction;
			try
			{
				obj = sQLiteCommand.ExecuteScalar();
				sQLiteTransaction.Commit();
			}
			catch (Exception)
			{
				sQLiteTransaction.Rollback();
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
			}
			int result;
			try
			{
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
			object obj = new object();
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				SQLiteParameter value = pars[i];
				sQLiteCommand.Parameters.Add(value);
			}
			sQLiteCommand.Connection = sQLiteConnection;
			sQLiteConnection.Open();
			SQLiteTransaction sQLiteTransaction = this.BeginTran(sQLiteConnection);
			if (sQLiteTransaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			sQLiteCommand.Transaction = sQLiteTransaction;
			try
			{
				obj = sQLiteCommand.ExecuteScalar();
				sQLiteTransaction.Commit();
			}
			catch (Exception)
			{
				sQLiteTransaction.Rollback();
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
			}
			int result;
			try
			{
				result = int.Parse(obj.ToString());
			}
			catch (Exception)
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// The adapter issues InsertCommand only for rows in the Added state. All rows commit
		/// together or roll back together.
		/// </summary>
		public int MultyInsert(string sql, List<SQLiteParameter> pars, DataTable dt)
		{
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			for (int i = 0; i < pars.Count; i++)
			{
				SQLiteParameter value = pars[i];
				sQLiteCommand.Parameters.Add(value);
			}
			sQLiteCommand.Connection = sQLiteConnection;
			SQLiteDataAdapter sQLiteDataAdapter = ConnectionFactory.Instance.CreateDataAdpter();
			int result = 0;
			sQLiteDataAdapter.InsertCommand = sQLiteCommand;
			sQLiteConnection.Open();
			SQLiteTransaction sQLiteTransaction = this.BeginTran(sQLiteConnection);
			if (sQLiteTransaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			sQLiteCommand.Transaction = sQLiteTransaction;
			try
			{
				result = sQLiteDataAdapter.Update(dt);
				sQLiteTransaction.Commit();
			}
			catch (Exception)
			{
				sQLiteTransaction.Rollback();
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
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
			int num = 0;
			SQLiteConnection sQLiteConnection = ConnectionFactory.Instance.CreateConnection(this._dbPath);
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = sql;
			int i = 0;
			while (i < pars.Count)
			{
				SQLiteParameter value = pars[i];
				sQLiteCommand.Parameters.Add(value);
				i++;
			}
			sQLiteCommand.Connection = sQLiteConnection;
			sQLiteConnection.Open();
			SQLiteTransaction sQLiteTransaction = this.BeginTran(sQLiteConnection);
			if (sQLiteTransaction == null)
			{
				throw new Exception("数据库异常,一个独立的进程没有被关闭");
			}
			sQLiteCommand.Transaction = sQLiteTransaction;
			int result;
			try
			{
				i = 0;
				while (i < dt.Rows.Count)
				{
					for (int j = 0; j < sQLiteCommand.Parameters.Count; j++)
					{
						object value = dt.Rows[i][sQLiteCommand.Parameters[j].SourceColumn];
						sQLiteCommand.Parameters[j].Value = value == DBNull.Value ? value : value.ToString();
					}
					num += sQLiteCommand.ExecuteNonQuery();
					i++;
				}
				sQLiteTransaction.Commit();
				result = num;
			}
			catch (Exception)
			{
				num = 0;
				sQLiteTransaction.Rollback();
				throw;
			}
			finally
			{
				sQLiteConnection.Close();
			}
			return result;
		}
	}
}
