/*
 * Builds a new SQLite relations database for each test, fills the relation tables through small
 * insert helpers, then runs the sorting handlers and the BLL classes against it. `NewDatabase`
 * sets the static `DBManager.SQLitePath` before `GetHelper`, and `StartHandle` is later handed
 * that same path, so each test calls `NewDatabase` before anything else. The handlers report
 * completion through static events. `Complete` subscribes, starts the work, blocks until one
 * completion message arrives or ten seconds pass, and unsubscribes in `finally`. The tests then
 * check which rows reached the summary table, which stayed behind, and which codes the
 * abnormal-data queries return.
 */
using GarlaZa.DB;
using GarlaZa.DK;
using GarlaZa.Reference;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 15 (sorting relation data) and the data layer under it.
    /// </summary>
    public class SortingTests
    {
        /// <summary>
        /// A new relations database for one test.
        /// </summary>
        public static DBHelperSQLite NewDatabase()
        {
            // A GUID in the file name gives each call its own database file in the output folder,
            // so rows from one test never meet another's.
            DBManager.SQLitePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Relation" + Guid.NewGuid().ToString("N") + ".db");
            return DBManager.GetHelper(DBType.SQLite);
        }

        public static void Insert(DBHelperSQLite db, string table, object row)
        {
            // Column names and parameter names both come from the row object's property names, so
            // each property must name a real column. Values go through parameters, while the table
            // and column names are concatenated into the SQL.
            var properties = row.GetType().GetProperties();
            db.Modify("insert into " + table + "(" + string.Join(",", properties.Select(p => p.Name)) + ") values (" + string.Join(",", properties.Select(p => "@" + p.Name)) + ")",
                properties.Select(p => db.CreateValueParameter("@" + p.Name, p.GetValue(row, null))).ToList());
        }

        public static void Relation(DBHelperSQLite db, string table, string child, string parent, string orderSN = "SN1", object codeDate = null)
        {
            // `SC_Lv1Lv2Table` takes the `Lv1Code`/`Lv2Code` pair, and any other table takes
            // `Lv2Code`/`Lv3Code`. The child goes in the first column and the parent in the
            // second, so `Relation(db, "SC_Lv2Lv3Table", "B1", "C1")` puts box B1 in case C1.
            // Order number, batch, product and dates are fixed, except that `orderSN` and
            // `CodeDate` can be overridden.
            string[] columns = table == "SC_Lv1Lv2Table" ? new[] { "Lv1Code", "Lv2Code" } : new[] { "Lv2Code", "Lv3Code" };
            db.Modify("insert into " + table + "(" + columns[0] + "," + columns[1] + ",OrderSN,OrderNo,BatchNo,ProductCode,CodeDate,ProduceDate,ExpiredDate) values (@c,@p,@sn,'NO1','B1','P1',@d,'2026-01-02 00:00:00','2027-01-02 00:00:00')",
                new List<SQLiteParameter> { db.CreateValueParameter("@c", child), db.CreateValueParameter("@p", parent), db.CreateValueParameter("@sn", orderSN), db.CreateValueParameter("@d", codeDate ?? "2026-01-02 08:30:00") });
        }

        private static string Complete(Action start, Action<Action<string>> subscribe, Action<Action<string>> unsubscribe)
        {
            // The blocking collection carries the message from whichever thread raises the event
            // to the test thread waiting in `TryTake`.
            var done = new BlockingCollection<string>();
            Action<string> handler = done.Add;
            // Subscribing before `start` runs means a completion raised quickly is still caught.
            subscribe(handler);
            try
            {
                start();
                // The wait lasts up to 10000 ms. Only the first message is returned, and the
                // assertion fails if none arrives in time.
                Assert.True(done.TryTake(out string info, 10000));
                return info;
            }
            finally
            {
                // Unsubscribing in `finally` removes the handler even when the wait assertion
                // throws, so a later test's run does not reach this test's collection.
                unsubscribe(handler);
            }
        }

        private static string Lv1Lv2Lv3(string orderSN)
        {
            // The event has its own delegate type, so `subscribe` wraps the `Action<string>` and
            // stores the wrapper here. `unsubscribe` can then remove that same instance.
            SortingRelatedLv1Lv2Lv3Data.CompleteEventHandler handler = null;
            return Complete(() => SortingRelatedLv1Lv2Lv3Data.StartHandle(DBManager.SQLitePath, orderSN, "NO1"),
                h => { handler = info => h(info); SortingRelatedLv1Lv2Lv3Data.CompleteEvent += handler; },
                h => SortingRelatedLv1Lv2Lv3Data.CompleteEvent -= handler);
        }

        [Fact]
        public void CompleteOrderMovesIntoTheSummaryTable()
        {
            var db = NewDatabase();
            // Items I1 and I2 go in box B1 and I3 in B2, and both boxes go in case C1. The extra
            // case row belongs to order SN2.
            Relation(db, "SC_Lv1Lv2Table", "I1", "B1");
            Relation(db, "SC_Lv1Lv2Table", "I2", "B1");
            Relation(db, "SC_Lv1Lv2Table", "I3", "B2");
            Relation(db, "SC_Lv2Lv3Table", "B1", "C1");
            Relation(db, "SC_Lv2Lv3Table", "B2", "C1");
            Relation(db, "SC_Lv2Lv3Table", "B9", "C9", "SN2");

            // Each item joins through its box to its case, giving three full chains for SN1 with
            // `CodeDate` and `BatchNo` copied from the source rows. Every SN1 source row is then
            // gone, and only the SN2 row is left in `SC_Lv2Lv3Table`.
            Assert.Equal("整理结束.", Lv1Lv2Lv3("SN1"));
            var summary = new BLL.SC_SummaryTable(DBType.SQLite).GetModelList_FromStrWhere(" OrderSN='SN1' and UpLoadState!=1");
            Assert.Equal(new[] { "I1/B1/C1", "I2/B1/C1", "I3/B2/C1" }, summary.Select(r => r.Lv1Code + "/" + r.Lv2Code + "/" + r.Lv3Code).OrderBy(s => s));
            Assert.Equal(new DateTime(2026, 1, 2, 8, 30, 0), summary[0].CodeDate);
            Assert.Equal("B1", summary[0].BatchNo);
            Assert.Equal(0, db.Scalar("select count(*) from SC_Lv1Lv2Table"));
            Assert.Equal(1, db.Scalar("select count(*) from SC_Lv2Lv3Table"));
        }

        [Fact]
        public void SourceRowsStayWhenTheCopyFails()
        {
            var db = NewDatabase();
            Relation(db, "SC_Lv1Lv2Table", "I1", "B1");
            Relation(db, "SC_Lv2Lv3Table", "B1", "C1");
            // Renaming the summary table makes the copy fail. The asserts below then require both
            // source tables to keep their rows.
            db.Modify("alter table SC_SummaryTable rename to SC_Elsewhere");
            Lv1Lv2Lv3("SN1");
            Assert.Equal(1, db.Scalar("select count(*) from SC_Lv1Lv2Table"));
            Assert.Equal(1, db.Scalar("select count(*) from SC_Lv2Lv3Table"));
        }

        [Fact]
        public void VirtualBoxCodesAreReplacedThroughTheBottleTable()
        {
            var db = NewDatabase();
            // I1 and I2 sit in box V1 and I3 in V2. The bottle table gives I1 and I2 the code R1,
            // while I3 has no entry.
            Relation(db, "SC_Lv1Lv2Table", "I1", "V1");
            Relation(db, "SC_Lv1Lv2Table", "I2", "V1");
            Relation(db, "SC_Lv1Lv2Table", "I3", "V2");
            Insert(db, "SC_BottleTable", new { TopCode = "I1", LblCode = "R1", OrderSN = "SN1" });
            Insert(db, "SC_BottleTable", new { TopCode = "I2", LblCode = "R1", OrderSN = "SN1" });
            var messages = new ConcurrentQueue<string>();
            // `MessageEvent` gets its own handler, which is removed in the `finally` below
            // whatever the outcome.
            SortingRelatedLv1Lv2Data.MessageEventHandler message = messages.Enqueue;
            SortingRelatedLv1Lv2Data.MessageEvent += message;
            SortingRelatedLv1Lv2Data.CompleteEventHandler handler = null;
            try
            {
                Complete(() => SortingRelatedLv1Lv2Data.StartHandle(DBManager.SQLitePath, "SN1", "NO1"),
                    h => { handler = info => h(info); SortingRelatedLv1Lv2Data.CompleteEvent += handler; },
                    h => SortingRelatedLv1Lv2Data.CompleteEvent -= handler);
            }
            finally
            {
                SortingRelatedLv1Lv2Data.MessageEvent -= message;
            }
            var bll = new BLL.SC_Lv1Lv2Table(DBType.SQLite);
            // After handling, I1 and I2 are found under R1 in place of V1, and I3 stays under V2.
            // Two item rows and two bottle rows are marked `HandleState` 1, and one message
            // reports a box count of 1.
            Assert.Equal(new[] { "I1", "I2" }, bll.Get_Lv1Code_FromLv2Code("R1"));
            Assert.Equal(new[] { "I3" }, bll.Get_Lv1Code_FromLv2Code("V2"));
            Assert.Equal(2, db.Scalar("select count(*) from SC_Lv1Lv2Table where HandleState=1"));
            Assert.Equal(2, db.Scalar("select count(*) from SC_BottleTable where HandleState=1"));
            Assert.Contains("数据整理结束,共整理了1箱", messages);
        }

        [Fact]
        public void DataLayerReadsGroupsAndMarks()
        {
            var db = NewDatabase();
            // The `OrderSN` contains a quote, which the where text below doubles so that it
            // matches as a literal.
            Insert(db, "GD_WorkOrder", new { OrderSN = "S'1", OrderNo = "NO1", PlanNumber = 50, TeamCode = "T1", ProduceDate = "2026-03-01 00:00:00" });
            Relation(db, "SC_Lv2Lv3Table", "B1", "C2");
            Relation(db, "SC_Lv2Lv3Table", "B2", "C1");
            Relation(db, "SC_Lv2Lv3Table", "B3", "C2");
            Relation(db, "SC_Lv1Lv2Table", "I1", "B1");
            Relation(db, "SC_Lv1Lv2Table", "I2", "B1");

            var order = new BLL.GD_WorkOrder(DBType.SQLite).GetCodeModels_FromStrWhere(" OrderSN='S''1'");
            Assert.Equal(50, order.PlanNumber);
            Assert.Equal(new DateTime(2026, 3, 1), order.ProduceDate);
            // A where clause that matches no order gives null.
            Assert.Null(new BLL.GD_WorkOrder(DBType.SQLite).GetCodeModels_FromStrWhere(" OrderSN='none'"));
            var rows = new System.Data.DataTable();
            rows.Columns.Add("Code");
            rows.Columns.Add("Team");
            rows.Rows.Add("S'1", DBNull.Value);
            // Each `DataTable` row feeds the `Team` and `Code` columns into `@Team` and `@Code`.
            // The `DBNull` in `Team` sets `TeamCode` to null, and the return value counts the one
            // row changed.
            Assert.Equal(1, db.MultyUpdateOrDelete("update GD_WorkOrder set TeamCode=@Team where OrderSN=@Code", new List<SQLiteParameter> { db.CreateMapParameter("@Team", "Team"), db.CreateMapParameter("@Code", "Code") }, rows));
            Assert.Equal(1, db.Scalar("select count(*) from GD_WorkOrder where TeamCode is null"));

            var cases = new BLL.SC_Lv2Lv3Table(DBType.SQLite);
            // The rows were inserted with cases C2, C1, C2, yet the list reads C1, C2, C2. Marking
            // C2 as uploaded flags both of its rows, so only B2 stays unuploaded.
            Assert.Equal(new[] { "C1", "C2", "C2" }, cases.GetModelList_FromStrWhere(" OrderSN='SN1' and UpLoadState!=1").Select(r => r.Lv3Code));
            cases.UpdateUpLoadStateByLv3Code(true, new List<string> { "C2" });
            Assert.Equal(new[] { "B2" }, cases.GetModelList_FromStrWhere(" OrderSN='SN1' and UpLoadState!=1").Select(r => r.Lv2Code));

            var items = new BLL.SC_Lv1Lv2Table(DBType.SQLite);
            // B1 appears once even though two item rows name it.
            Assert.Equal(new[] { "B1" }, items.Get_Lv2Code_FromStrWhere(" OrderSN='SN1' and UpLoadState!=1 "));
            // The list holds 601 codes, of which only I2 exists. I2 is the only row marked, so I1
            // alone stays unuploaded, while the query without that filter still returns both rows.
            items.UpdateUpLoadStateByLv1Code(true, Enumerable.Range(0, 600).Select(i => "X" + i).Concat(new[] { "I2" }).ToList());
            Assert.Equal(new[] { "I1" }, items.Get_Lv1Code_FromStrWhere(" OrderSN='SN1' and UpLoadState!=1"));
            Assert.Equal(new[] { "I1", "I2" }, items.GetModelList_FromStrWhere(" OrderSN='SN1' order by Lv1Code").Select(r => r.Lv1Code));

            // B1 is the only box with item rows. B2 and B3 are the boxes in the case table with no
            // item rows.
            Assert.Equal("B1", BulkDataHandle.SelectLv1Lv2AbnormalLv2Code("SN1", DBType.SQLite).Rows[0]["Lv2Code"]);
            Assert.Equal(new[] { "B2", "B3" }, BulkDataHandle.SelectLv1Lv2Lv3AbnormalTable("SN1", DBType.SQLite).Rows.Cast<System.Data.DataRow>().Select(r => r["Lv2Code"].ToString()).OrderBy(s => s));
            // With 2 passed, C1 is returned with a count of 1 because it holds one box. C2 holds
            // two boxes and is not listed.
            var odd = BulkDataHandle.SelectLv2Lv3AbnormalLv3Code("SN1", 2, DBType.SQLite);
            Assert.Equal("C1", odd.Rows[0]["Lv3Code"]);
            Assert.Equal(1L, Convert.ToInt64(odd.Rows[0]["Count"]));
            Assert.Equal(0, BulkDataHandle.SelectLv2Lv3AbnormalLv2Code("SN1", DBType.SQLite).Rows.Count);
        }
    }
}
