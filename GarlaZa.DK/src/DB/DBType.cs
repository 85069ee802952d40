namespace GarlaZa
{
    /// <summary>
    /// The database an upload or sorting job reads its relations from.
    /// </summary>
    public enum DBType
    {
        /// <summary>
        /// The local SQLite database, at GarlaZa.DB.DBManager.SQLitePath.
        /// </summary>
        SQLite
    }
}
