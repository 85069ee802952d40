/*
 * A lazily created, lock-guarded single instance builds SQLite connections from a file path and
 * creates empty data adapters.
 */
using System.Data.SQLite;

namespace GarlaZa.Reference
{
	public class ConnectionFactory
	{
		public static string dbPath = "";

		private static ConnectionFactory _instance;

		private static readonly object _syncObj = new object();

		public static ConnectionFactory Instance
		{
			get
			{
				lock (_syncObj)
				{
					if (_instance == null)
					{
						_instance = new ConnectionFactory();
					}
					return _instance;
				}
			}
		}

		public SQLiteConnection CreateConnection(string dbPath)
		{
			// Both "x.db" and "Data Source=x.db" become "Data Source=x.db", because every
			// occurrence of the prefix is removed.
			return new SQLiteConnection("Data Source=" + dbPath.Replace("Data Source=", ""));
		}

		public SQLiteDataAdapter CreateDataAdpter()
		{
			return new SQLiteDataAdapter();
		}
	}
}
