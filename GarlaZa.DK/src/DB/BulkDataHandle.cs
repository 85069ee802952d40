using GarlaZa.DB;
using GarlaZa.Reference;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace GarlaZa
{
    /// <summary>
    /// Checks of an order's relations before they are uploaded, and the joined read of case, box
    /// and item codes.
    /// </summary>
    public static class BulkDataHandle
    {
        private static DataTable Select(DBType dbType, string sql, string orderSN, int number = 0)
        {
            DBHelperSQLite db = DBManager.GetHelper(dbType);
            var parameters = new List<SQLiteParameter> { db.CreateValueParameter("@OrderSN", orderSN), db.CreateValueParameter("@Number", number) };
            return db.Select(sql, parameters).Tables[0];
        }

        /// <summary>
        /// Box codes linked to more than one case.
        /// </summary>
        public static DataTable SelectLv2Lv3AbnormalLv2Code(string orderSN, DBType dbType)
        {
            return Select(dbType, "select Lv2Code, count(*) Count from SC_Lv2Lv3Table where OrderSN=@OrderSN group by Lv2Code having count(*)>1", orderSN);
        }

        /// <summary>
        /// Case codes whose box count is not number.
        /// </summary>
        public static DataTable SelectLv2Lv3AbnormalLv3Code(string orderSN, int number, DBType dbType)
        {
            return Select(dbType, "select Lv3Code, count(*) Count from SC_Lv2Lv3Table where OrderSN=@OrderSN group by Lv3Code having count(*)<>@Number", orderSN, number);
        }

        /// <summary>
        /// Item codes linked to more than one box.
        /// </summary>
        public static DataTable SelectLv1Lv2AbnormalLv1Code(string orderSN, DBType dbType)
        {
            return Select(dbType, "select Lv1Code, count(*) Count from SC_Lv1Lv2Table where OrderSN=@OrderSN group by Lv1Code having count(*)>1", orderSN);
        }

        /// <summary>
        /// Box codes holding more than one item.
        /// </summary>
        public static DataTable SelectLv1Lv2AbnormalLv2Code(string orderSN, DBType dbType)
        {
            return Select(dbType, "select Lv2Code, count(*) Count from SC_Lv1Lv2Table where OrderSN=@OrderSN group by Lv2Code having count(*)>1", orderSN);
        }

        /// <summary>
        /// Box codes in a case that have no item linked.
        /// </summary>
        public static DataTable SelectLv1Lv2Lv3AbnormalTable(string orderSN, DBType dbType)
        {
            return Select(dbType, "select b.Lv2Code from SC_Lv2Lv3Table b left join SC_Lv1Lv2Table a on a.Lv2Code=b.Lv2Code and a.OrderSN=b.OrderSN where b.OrderSN=@OrderSN and a.Lv2Code is null", orderSN);
        }

        /// <summary>
        /// Case (a: SC_Lv2Lv3Table) and item (b: SC_Lv1Lv2Table) rows joined on the box code, a
        /// case's rows together.
        /// </summary>
        public static Model.SC_SummaryTable[] SelectLv1Lv2Lv3TableFromStrWhere(string strWhere, DBType dbType)
        {
            DataTable dt = DBManager.GetHelper(dbType).Select("select a.Lv3Code, a.Lv2Code, b.Lv1Code from SC_Lv2Lv3Table a join SC_Lv1Lv2Table b on a.Lv2Code=b.Lv2Code where " + strWhere + " order by a.Lv3Code, a.Lv2Code").Tables[0];
            return dt.Rows.Cast<DataRow>().Select(row => new Model.SC_SummaryTable
            {
                Lv3Code = row["Lv3Code"].ToString(),
                Lv2Code = row["Lv2Code"].ToString(),
                Lv1Code = row["Lv1Code"].ToString()
            }).ToArray();
        }
    }
}
