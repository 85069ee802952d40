/*
 * Runs a background job for one order that joins SC_Lv1Lv2Table with SC_Lv2Lv3Table on Lv2Code and
 * copies each joined row into SC_SummaryTable. Only when every row was inserted does it delete the
 * rows for those level-2 codes from both source tables. StartHandle stores the order and the
 * database in static fields and starts Job on a new thread. Job reports through MessageEvent,
 * compacts the database, and raises CompleteEvent. The select, the bulk insert and the deletes all
 * share the one static DBHelperSQLite.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using GarlaZa.DB;
using GarlaZa.Reference;
using System.Data;
using HandyFrame;
using System.Data.SQLite;

namespace GarlaZa.DK
{
    /// <summary>
    /// 整理已关联完成并上传成功的 包装1和包装2和包装3的数据,
    /// 用SC_SummaryTable替换成单个的SCLv1Lv2Table和SC_Lv2Lv3Table
    /// </summary>
    public class SortingRelatedLv1Lv2Lv3Data
    {
        /// <summary>
        /// Raised from the worker thread running Job, not from the thread that called StartHandle.
        /// </summary>
        public delegate void MessageEventHandler(string info);//消息反馈
        public static event MessageEventHandler MessageEvent;

        public delegate void CompleteEventHandler(string info);//完成反馈
        public static event CompleteEventHandler CompleteEvent;

        static Thread thread;



        public static bool exitJob = false;
        /// <summary>
        /// These are static and read by Job on the worker thread, so calling StartHandle again
        /// before CompleteEvent replaces the order and database the running job uses.
        /// </summary>
        static string orderSN = "";
        static string orderNO = "";
        static DBHelperSQLite dbHelper = null;

        #region 启动与主作业过程
        /// <summary>
        /// 从入口开始运行
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="orderSn"></param>
        /// <param name="orderNo"></param>
        public static void StartHandle(string dbPath, string orderSn, string orderNo)
        {
            orderSN = orderSn;
            orderNO = orderNo;
            dbHelper = new DBHelperSQLite(dbPath);
            thread = new Thread(Job);
            thread.Start();
            exitJob = false;
        }

        /// <summary>
        /// 整理过程主方法
        /// </summary>
        static void Job()
        {
            MessageEvent?.Invoke("开始从数据库查询待整理数据");
            DataTable dt = SelectCombineLv1Lv2Lv3DataByOrderSN(orderSN);
            if (dt != null && dt.Rows.Count > 0)
            {
                MessageEvent?.Invoke("工单序列:" + orderSN + ";工单编号:" + orderNO);
                MessageEvent?.Invoke("找到待整理的数据:" + dt.Rows.Count.ToString());
                MessageEvent?.Invoke("开始保存数据");
                // Holds the insert helper's count, or -1 if building the table or inserting
                // failed.
                int saved = AddSC_SummaryTableByList(dt);
                MessageEvent?.Invoke("数据保存完成:" + saved.ToString());
                // Deleting only on an exact match keeps the source rows whenever the summary may
                // be incomplete. With 24 joined rows, 24 saved triggers the delete, while 23 or -1
                // leaves both source tables untouched.
                if (saved == dt.Rows.Count)
                {
                    bool deleted = DeleteDataStateByLv2Code(dt);
                    MessageEvent?.Invoke("删除已整理的数据内容:" + deleted.ToString());
                }
            }
            else
            {
                MessageEvent?.Invoke("工单序列:" + orderSN + ";工单编号:" + orderNO + "未找到待整理数据！");
            }


            // Runs whether or not anything was found, and before CompleteEvent, so completion is
            // signalled only after the vacuum.
            dbHelper.VacuumDB();
            CompleteEvent?.Invoke("整理结束.");
        }

        #endregion



        #region 数据库操作过程


        private static DataTable SelectCombineLv1Lv2Lv3DataByOrderSN(string OrderSN)
        {
            StringBuilder strSql = new StringBuilder();
            // b.* brings every SC_Lv2Lv3Table column, and AddSC_SummaryTableByList reads Lv2Code
            // through OtherAttribute from the result by name, so those columns must exist there.
            // Each result row is one matching pair of records.
            strSql.Append("select a.Lv1Code,b.* from  SC_Lv1Lv2Table a join SC_Lv2Lv3Table b on a.Lv2Code=b.Lv2Code ");
            // Only SC_Lv2Lv3Table's HandleState is checked. After a full save the rows are deleted
            // rather than marked, so a rerun finds only what is left.
            strSql.Append("where  a.OrderSN='" + EscapeSql(OrderSN) + "' and b.OrderSN='" + EscapeSql(OrderSN) + "' and b.HandleState!=1");
            return dbHelper.Select(strSql.ToString()).Tables[0];
        }


        /// <summary>
        ///  根据表格添加记录
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static int AddSC_SummaryTableByList(DataTable dtData)
        {
            try
            {
                // A typed copy is built for the insert helper. Columns are added in the order the
                // fill loop indexes them, 0 to 12, so adding, removing or reordering a column
                // means changing both places.
                DataTable dt = new DataTable();
                DataColumn c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "Lv1Code"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "Lv2Code"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "Lv3Code"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "OrderSN"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "OrderNo"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "BatchNo"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "ProductCode"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(DateTime),
                    ColumnName = "CodeDate"
                };
                // The three date columns are DateTime and the two state columns bool, so a source
                // value one of these columns cannot take throws and the method returns -1.
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(DateTime),
                    ColumnName = "ProduceDate"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(DateTime),
                    ColumnName = "ExpiredDate"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(bool),
                    ColumnName = "HandleState"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(bool),
                    ColumnName = "UpLoadState"
                };
                dt.Columns.Add(c);
                c = new DataColumn()
                {
                    DataType = typeof(string),
                    ColumnName = "OtherAttribute"
                };
                dt.Columns.Add(c);

                // Values are read from the source by column name and written by position; a
                // missing source column throws, ending the method with -1.
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = dtData.Rows[i]["Lv1Code"];
                    dr[1] = dtData.Rows[i]["Lv2Code"];
                    dr[2] = dtData.Rows[i]["Lv3Code"];
                    dr[3] = dtData.Rows[i]["OrderSN"];
                    dr[4] = dtData.Rows[i]["OrderNo"];
                    dr[5] = dtData.Rows[i]["BatchNo"];
                    dr[6] = dtData.Rows[i]["ProductCode"];
                    dr[7] = dtData.Rows[i]["CodeDate"];
                    dr[8] = dtData.Rows[i]["ProduceDate"];
                    dr[9] = dtData.Rows[i]["ExpiredDate"];
                    // HandleState and UpLoadState are copied as found, not reset, so the summary
                    // keeps the source's states.
                    dr[10] = dtData.Rows[i]["HandleState"];
                    dr[11] = dtData.Rows[i]["UpLoadState"];
                    dr[12] = dtData.Rows[i]["OtherAttribute"];
                    dt.Rows.Add(dr);
                }
                // The placeholders match the DataTable column names one to one.
                StringBuilder strSql1 = new StringBuilder();
                strSql1.Append("insert into SC_SummaryTable(");
                strSql1.Append("Lv1Code,Lv2Code,Lv3Code,OrderSN,OrderNo,BatchNo,ProductCode,CodeDate,ProduceDate,ExpiredDate,HandleState,UpLoadState,OtherAttribute)");
                strSql1.Append(" values (");
                strSql1.Append("@Lv1Code,@Lv2Code,@Lv3Code,@OrderSN,@OrderNo,@BatchNo,@ProductCode,@CodeDate,@ProduceDate,@ExpiredDate,@HandleState,@UpLoadState,@OtherAttribute)");

                // There is one mapping per placeholder, named as in the insert and in dt, so a
                // column added to the SQL needs an entry here and a column above.
                List<SQLiteParameter> mapList = new List<SQLiteParameter>
                {
                    dbHelper.CreateMapParameter("Lv1Code", "Lv1Code"),
                    dbHelper.CreateMapParameter("Lv2Code", "Lv2Code"),
                    dbHelper.CreateMapParameter("Lv3Code", "Lv3Code"),
                    dbHelper.CreateMapParameter("OrderSN", "OrderSN"),
                    dbHelper.CreateMapParameter("OrderNo", "OrderNo"),
                    dbHelper.CreateMapParameter("BatchNo", "BatchNo"),
                    dbHelper.CreateMapParameter("ProductCode", "ProductCode"),
                    dbHelper.CreateMapParameter("CodeDate", "CodeDate"),
                    dbHelper.CreateMapParameter("ProduceDate", "ProduceDate"),
                    dbHelper.CreateMapParameter("ExpiredDate", "ExpiredDate"),
                    dbHelper.CreateMapParameter("HandleState", "HandleState"),
                    dbHelper.CreateMapParameter("UpLoadState", "UpLoadState"),
                    dbHelper.CreateMapParameter("OtherAttribute", "OtherAttribute")
                };
                // Job compares this return value with the joined row count to decide whether to
                // delete the source rows.
                return dbHelper.MultyInsert(strSql1.ToString(), mapList, dt);
            }
            catch (Exception ex)
            {
                // Logs the class and method name with the full exception text; the -1 that follows
                // keeps Job from deleting anything.
                DebugHelper.WriteException("Position " + System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName + "." +
                new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + "  " + ex.ToString(), ex.GetType().ToString());
                return -1;
            }
        }

        /// <summary>
        /// 删除已整理的数据
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        private static bool DeleteDataStateByLv2Code(DataTable dtData)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            // Both deletes filter on Lv2Code only, not on OrderSN or HandleState, so every row
            // with a listed code is removed. A code repeated across joined rows appears several
            // times, e.g. ('B1','B1','B2'), which matches the same rows.
            strSql.Append("delete from SC_Lv1Lv2Table where Lv2Code in (");
            strSql1.Append("delete from SC_Lv2Lv3Table where Lv2Code in (");
            // dtData always has rows here, because Job calls this only when the saved count equals
            // a row count greater than zero.
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                if (i == 0)
                {
                    strSql.Append("'" + EscapeSql(dtData.Rows[i]["Lv2Code"].ToString()) + "'");
                    strSql1.Append("'" + EscapeSql(dtData.Rows[i]["Lv2Code"].ToString()) + "'");
                }
                else
                {
                    strSql.Append(",'" + EscapeSql(dtData.Rows[i]["Lv2Code"].ToString()) + "'");
                    strSql1.Append(",'" + EscapeSql(dtData.Rows[i]["Lv2Code"].ToString()) + "'");
                }
            }
            strSql.Append(")");
            strSql1.Append(")");
            try
            {
                // SC_Lv1Lv2Table is deleted from first. If the second delete throws, the first
                // stays applied, the exception is logged, and false is returned.
                dbHelper.Modify(strSql.ToString());
                dbHelper.Modify(strSql1.ToString());
                return true;
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException("Position " + System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName + "." +
                new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + "  " + ex.ToString(), ex.GetType().ToString());
                return false;
            }
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value stays inside its quoted SQL literal, e.g. O'K
            // becomes O''K. null stays null and concatenates as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }


        #endregion

    }

}
