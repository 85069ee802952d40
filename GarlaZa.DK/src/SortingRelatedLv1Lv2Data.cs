/*
 * Runs a background job for one order that finds level-1 codes present in both SC_Lv1Lv2Table and
 * SC_BottleTable. For each such code it replaces the old Lv2Code in SC_Lv1Lv2Table with the bottle
 * row's LblCode, then marks the replaced codes as handled in both tables. StartHandle stores the
 * order and the database in static fields and starts Job on a new thread. Job reports progress
 * through MessageEvent, compacts the database, and then raises CompleteEvent. All handlers run on
 * that worker thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using GarlaZa.DB;
using GarlaZa.Reference;
using System.Data;
using HandyFrame;

namespace GarlaZa.DK
{
    /// <summary>
    /// 整理已关联完成并上传成功的 包装1和包装2的数据,
    /// 用包装2的实际编码替换虚拟编码
    /// </summary>
    public class SortingRelatedLv1Lv2Data
    {
        /// <summary>
        /// Raised from the worker thread running Job, once per step and once per code replacement.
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
        public static void StartHandle(string dbPath, string orderSn,string orderNo)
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
            DataTable dt = SelectCombineLv1Lv2DataByOrderSN(orderSN);
            if (dt != null && dt.Rows.Count > 0)
            {
                MessageEvent?.Invoke("工单序列:" + orderSN + ";工单编号:" + orderNO);
                MessageEvent?.Invoke("找到待整理的数据:"+dt.Rows.Count.ToString());
                // Holds the new level-2 codes, because once a row is updated its Lv2Code already
                // carries the new value, and the state update below finds rows by that value.
                List<string> listHasCompleted = new List<string>();
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    string oldLv2Code = dt.Rows[k]["oldLv2Code"].ToString();
                    string newLv2Code  = dt.Rows[k]["newLv2Code"].ToString();
                    MessageEvent?.Invoke("将虚拟盒码:" + oldLv2Code + "替换成实际盒码:" + newLv2Code);
                    // If several joined rows share an old code, the first update rewrites all of
                    // them and the later ones match nothing. For example, rows V1→B1 and V1→B1
                    // give one success, one failure message, and B1 added only once.
                    if (UpdateLv1Lv2DataByLv2Code(newLv2Code, oldLv2Code))
                    {
                        listHasCompleted.Add(newLv2Code);
                    }
                }
                // An empty list is never passed on, so UpdateHandleStateByLv2Code never builds an
                // empty IN ().
                if (listHasCompleted.Count > 0)
                {
                    //整理完成的数据修改数据状态为1
                    if (!UpdateHandleStateByLv2Code(listHasCompleted))
                        MessageEvent?.Invoke("修改整理状态失败.");
                    MessageEvent?.Invoke("数据整理结束,共整理了" + listHasCompleted.Count.ToString() + "箱");
                }
                else
                {
                    MessageEvent?.Invoke("数据整理结束,没有整理一箱数据");
                }
            }
            else
            {
                MessageEvent?.Invoke("工单序列:" + orderSN + ";工单编号:" + orderNO + "未找到待整理数据！");
            }


            // Runs whether or not anything was found, and before CompleteEvent, so listeners hear
            // of completion only after the vacuum.
            dbHelper.VacuumDB();
            CompleteEvent?.Invoke("整理结束.");
        }

        #endregion



        #region 数据库操作过程


        private static DataTable SelectCombineLv1Lv2DataByOrderSN(string OrderSN)
        {
            StringBuilder strSql = new StringBuilder();
            // Each SC_Lv1Lv2Table row is paired with the SC_BottleTable row whose TopCode equals
            // its Lv1Code, giving the old Lv2Code and the bottle's LblCode as the new one. Rows
            // with HandleState 1 are skipped, so a rerun picks up only unhandled rows.
            strSql.Append("select a.Lv1Code oldLv1Code,a.Lv2Code oldLv2Code,b.TopCode newLv1Code,b.LblCode newLv2Code from  SC_Lv1Lv2Table a join SC_BottleTable b on a.Lv1Code=b.TopCode ");
            strSql.Append("where  a.OrderSN='" + EscapeSql(OrderSN) + "' and b.OrderSN='" + EscapeSql(OrderSN) + "' and a.HandleState!=1");
            // Tables[0] is the single result set produced by this one select.
            return dbHelper.Select(strSql.ToString()).Tables[0];
        }


        /// <summary>
        ///根据LV1替换新的LV2数据
        /// </summary>
        /// <param name="newCode"></param>
        /// <param name="oldCode"></param>
        /// <returns></returns>
        private static bool UpdateLv1Lv2DataByLv2Code(string newCode, string oldCode)
        {
            // One snapshot of the event is taken so both possible messages go to the same
            // subscriber list.
            MessageEventHandler msgEvent = MessageEvent;
            string sql = "update SC_Lv1Lv2Table set Lv2Code='" + EscapeSql(newCode) + "'  where Lv2Code ='" + EscapeSql(oldCode) + "'";
            // Success means at least one row changed; zero affected rows is reported as a failure.
            if (dbHelper.Modify(sql) > 0)
            {
                msgEvent?.Invoke("将" + oldCode + "替换成" + newCode + "成功.");
                return true;
            }
            else
            {
                msgEvent?.Invoke("将" + oldCode + "替换成" + newCode + "失败.");
                return false;
            }
        }


        /// <summary>
        /// 修改整理状态
        /// </summary>
        /// <param name="listCode"></param>
        /// <returns></returns>
        private static bool UpdateHandleStateByLv2Code(List<string> listCode)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            // Both statements list the same codes, matched by LblCode in SC_BottleTable and by
            // Lv2Code in SC_Lv1Lv2Table; e.g. [B1,B2] gives in ('B1','B2').
            strSql.Append("update SC_BottleTable set HandleState=1 where LblCode in (");
            strSql1.Append("update SC_Lv1Lv2Table set HandleState=1 where Lv2Code in (");
            for (int i = 0; i < listCode.Count; i++)
            {
                if (i == 0)
                {
                    strSql.Append("'" + EscapeSql(listCode[i]) + "'");
                    strSql1.Append("'" + EscapeSql(listCode[i]) + "'");
                }
                else
                {
                    strSql.Append(",'" + EscapeSql(listCode[i]) + "'");
                    strSql1.Append(",'" + EscapeSql(listCode[i]) + "'");
                }
            }
            strSql.Append(")");
            strSql1.Append(")");
            try
            {
                // Affected-row counts are ignored. The first update stays applied if the second
                // throws, and any exception simply returns false.
                dbHelper.Modify(strSql.ToString());
                dbHelper.Modify(strSql1.ToString());
                return true;
            }
            catch (Exception)
            {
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
