/*
 * Gives out a new DBHelperSQLite over SQLitePath on every call. When the file is absent, it first
 * runs the CREATE statements for five tables. The relation tables are built from the three shared
 * column-list constants, so each one carries the same order, date and state columns that
 * RelationRow fills.
 */
using GarlaZa.Reference;
using System.IO;
using System.Windows.Forms;

namespace GarlaZa.DB
{
    /// <summary>
    /// Turns a DBType into a DBHelperSQLite over the relations database, creating its tables when
    /// the file does not exist yet.
    /// </summary>
    public static class DBManager
    {
        /// <summary>
        /// The relations database; by default beside the program.
        /// </summary>
        public static string SQLitePath = Application.StartupPath + "\\RelationData.db";

        /// <summary>
        /// These are the date columns shared by every relation table.
        /// </summary>
        private const string Dates = "[CodeDate] DATETIME, [ProduceDate] DATETIME, [ExpiredDate] DATETIME";
        /// <summary>
        /// HandleState and UpLoadState default to 0, so a new row counts as neither handled nor
        /// uploaded until something sets it, as UpdateUpLoadState does.
        /// </summary>
        private const string States = "[HandleState] BOOL DEFAULT 0, [UpLoadState] BOOL DEFAULT 0, [OtherAttribute] NVARCHAR2(500)";
        /// <summary>
        /// These are the order columns each relation table carries, which let BulkDataHandle filter
        /// its checks by OrderSN.
        /// </summary>
        private const string Order = "[OrderSN] NVARCHAR2(100), [OrderNo] NVARCHAR2(100), [BatchNo] NVARCHAR2(100), [ProductCode] NVARCHAR2(100)";

        public static DBHelperSQLite GetHelper(DBType dbType)
        {
            DBHelperSQLite db = new DBHelperSQLite(SQLitePath);
            // The schema is written only when the file is absent. An existing file is used as it
            // stands, whatever tables it holds.
            if (!File.Exists(SQLitePath))
            {
                string[] tables =
                {
                    "CREATE TABLE [GD_WorkOrder] (" + Order + ", [PackingRatio] NVARCHAR2(100), [CreationDate] DATETIME, [ProduceDate] DATETIME, [ExpiredDate] DATETIME, "
                    + "[ProduceType] INTEGER, [PlanNumber] INTEGER, [OrderState] INTEGER, [HandleCount] INTEGER, [CompanyCode] NVARCHAR2(100), [FactoryCode] NVARCHAR2(100), "
                    + "[ShopCode] NVARCHAR2(100), [LineCode] NVARCHAR2(100), [TeamCode] NVARCHAR2(100), [OtherAttribute] NVARCHAR2(500))",
                    "CREATE TABLE [SC_Lv1Lv2Table] ([Lv1Code] NVARCHAR2(200), [Lv2Code] NVARCHAR2(200), " + Order + ", " + Dates + ", " + States + ")",
                    "CREATE TABLE [SC_Lv2Lv3Table] ([Lv2Code] NVARCHAR2(200), [Lv3Code] NVARCHAR2(200), " + Order + ", " + Dates + ", " + States + ")",
                    "CREATE TABLE [SC_SummaryTable] ([Lv1Code] NVARCHAR2(200), [Lv2Code] NVARCHAR2(200), [Lv3Code] NVARCHAR2(200), " + Order + ", " + Dates + ", " + States + ")",
                    "CREATE TABLE [SC_BottleTable] ([TopCode] NVARCHAR2(200), [LblCode] NVARCHAR2(200), [OrderSN] NVARCHAR2(100), [HandleState] BOOL DEFAULT 0)"
                };
                // Each CREATE runs as a separate Modify call, in the order listed.
                foreach (string sql in tables)
                    db.Modify(sql);
            }
            // Callers get a fresh helper each time; TableBase keeps its own for the life of the
            // instance.
            return db;
        }
    }
}
