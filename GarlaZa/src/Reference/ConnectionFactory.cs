using System.Data.SQLite;

namespace GarlaZa.Reference
{
	/// <summary>
	/// Lazily created, lock-guarded single instance that builds SQLite connections and adapters.
	/// </summary>
	public class ConnectionFactory
	{
		/// <summary>
		/// This static field is not read by CreateConnection, which takes its path as an argument.
		/// </summary>
		public static string dbPath = "";

		private static ConnectionFactory _instance;

		private static readonly object _syncObj = new object();

		public static ConnectionFactory Instance
		{
			get
			{
				object syncObj = ConnectionFactory._syncObj;
				ConnectionFactory instance;
				lock (syncObj)
				{
					if (ConnectionFactory._instance == null)
					{
						ConnectionFactory._instance = new ConnectionFactory();
					}
					instance = ConnectionFactory._instance;
				}
				return instance;
			}
		}

		public SQLiteConnection CreateConnection(string dbPath)
		{
			// Strips any existing "Data Source=" prefix first, so a bare path and a full
			// connection string both give the same result.
			return new SQLiteConnection("Data Source=" + dbPath.Replace("Data Source=", ""));
		}

		public SQLiteDataAdapter CreateDataAdpter()
		{
			return new SQLiteDataAdapter();
		}
	}
}
