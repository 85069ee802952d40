/*
 * Runs the Syranix, Welteno and Veltevex upload jobs end to end against the server behind
 * docking.Url. Each test checks the bodies that server kept for each path, and which rows in the
 * SQLite database are not yet marked with UpLoadState 1. These jobs also read the GD_WorkOrder
 * table, so Order writes a work order for an order number before its code rows are added. Each
 * test ends by giving its job a product whose ratio has a zero level, and expects an abnormal end
 * with exitJob false afterwards.
 */
using GarlaZa.DK;
using System.Linq;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 17, part 2: the Syranix, Welteno and Veltevex upload jobs end to end.
    /// </summary>
    public class UploadTests2
    {
        /// <summary>
        /// Writes one work order whose order number is NO- followed by orderSN, with product P001
        /// and team T01. Veltevex copies these values into each batch, and Welteno takes
        /// create_user from OtherAttribute.
        /// </summary>
        private static void Order(Reference.DBHelperSQLite db, string orderSN)
        {
            SortingTests.Insert(db, "GD_WorkOrder", new { OrderSN = orderSN, OrderNo = "NO-" + orderSN, BatchNo = "BA1", ProductCode = "P001", LineCode = "L01", TeamCode = "T01", ProduceDate = "2026-01-02 00:00:00", ExpiredDate = "2027-01-02 00:00:00", PlanNumber = 10, OtherAttribute = "张三" });
        }

        [Fact]
        public void SyranixSendsCheckedCasesWithOrWithoutItems()
        {
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                Docking.LocalProduct("SY1", "2:1", "101");
                // The token from Login is passed to every StartHandle call below.
                InterfaceDockingSyranix.Login(docking.Url, "client01", "secret01", out string token, out _);
                foreach (string sn in new[] { "SN1", "SN2", "SN3" }) Order(db, sn);
                // SN1 has boxes without items and SN2 has boxes with one item each. In SN3, box B5
                // is linked to two cases, which the job's check refuses.
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B1", "C1", "SN1");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B2", "C1", "SN1");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B3", "C2", "SN2");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B4", "C2", "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I3", "B3", "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I4", "B4", "SN2");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B5", "C3", "SN3");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B5", "C4", "SN3");

                // Each run makes one post, and each list row holds the case, box and item codes.
                // SN1 has no items, so pcode is empty, and boxCount is 1 for its single case C1.
                var messages = Docking.Run(typeof(DataUploadingSyranix), () => DataUploadingSyranix.StartHandle("SN1", "BA1", "SY1", DBType.SQLite, docking.Url, token, "L01", false));
                Assert.Equal("数据上传正常结束..", messages.Last());
                var first = docking.Server.KeptAt("/app/api/saveDataAcquisition").Single();
                Assert.Equal(new[] { "C1/B1/", "C1/B2/" }, first["list"].Select(r => r["code"] + "/" + r["hcode"] + "/" + r["pcode"]));
                Assert.Equal("1", (string)first["boxCount"]);

                // This run, with the last argument true, fills pcode with each box's item.
                Docking.Run(typeof(DataUploadingSyranix), () => DataUploadingSyranix.StartHandle("SN2", "BA1", "SY1", DBType.SQLite, docking.Url, token, "L01", true));
                var second = docking.Server.KeptAt("/app/api/saveDataAcquisition").Last();
                Assert.Equal(new[] { "C2/B3/I3", "C2/B4/I4" }, second["list"].Select(r => r["code"] + "/" + r["hcode"] + "/" + r["pcode"]));
                // SN3 has not been run yet, so the count is limited to the first two orders.
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv2Lv3Table where OrderSN in ('SN1','SN2') and UpLoadState!=1"));

                // The double link of B5 is reported in a message naming B5, and the run ends with
                // a check failure before any post, so the count stays at two.
                messages = Docking.Run(typeof(DataUploadingSyranix), () => DataUploadingSyranix.StartHandle("SN3", "BA1", "SY1", DBType.SQLite, docking.Url, token, "L01", false));
                Assert.Contains("盒码:B5关联了2条", messages);
                Assert.Equal("数据校验异常,请查看日志.", messages.Last());
                Assert.Equal(2, docking.Server.KeptAt("/app/api/saveDataAcquisition").Length);

                // SY0 has the ratio 2:0, so the run ends abnormally.
                Docking.LocalProduct("SY0", "2:0", "101");
                messages = Docking.Run(typeof(DataUploadingSyranix), () => DataUploadingSyranix.StartHandle("SN3", "BA1", "SY0", DBType.SQLite, docking.Url, token, "L01", false));
                Assert.Equal("数据上传异常结束..", messages.Last());
                Assert.False(DataUploadingSyranix.exitJob);
            }
        }

        [Fact]
        public void WeltenoSendsTheOrderEachBoxsCodesThenTheBoxes()
        {
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                Docking.LocalProduct("P001", "2:1", "");
                Order(db, "SN1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I1", "B1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I2", "B1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I3", "B2");
                // Every item row is set to product P001, the same code the job is started with.
                db.Modify("update SC_Lv1Lv2Table set ProductCode='P001'");
                // Welteno posts the order first. It then sends one code record per item, with its
                // box as parent at level 1, and after that each box with no parent at level 2.
                var messages = Docking.Run(typeof(DataUploadingWelteno), () => DataUploadingWelteno.StartHandle("SN1", "NO-SN1", "P001", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传正常结束..", messages.Last());
                Assert.Equal("NO-SN1/张三", docking.Server.KeptAt("/api/api/produce/addorders").Single()["orderno"] + "/" + docking.Server.KeptAt("/api/api/produce/addorders")[0]["create_user"]);
                var codes = docking.Server.KeptAt("/api/api/produce/uploadqrcode");
                Assert.Equal(new[] { "I1>B1:1", "I2>B1:1", "I3>B2:1", "B1>:2", "B2>:2" }, codes.Select(c => c["qrcode"] + ">" + c["parent_qrcode"] + ":" + c["packing_unit_levle"]));
                // child_relation on B1's record is 2, the number of items in B1.
                Assert.Equal(2, (int)codes[3]["child_relation"]);
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));

                // When the box records are refused, the box's items stay unsent, so the next run
                // sends both again.
                Order(db, "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I4", "B3", "SN2");
                db.Modify("update SC_Lv1Lv2Table set ProductCode='P001'");
                // Keeps a copy of the server's products so the finally block can put them back
                // after the handler empties the list.
                var products = docking.Server.Data.Products.ToList();
                // The handler waits for one exact message from the job and then empties the
                // product list, so the box records that follow are refused.
                DataUploadingWelteno.MessageEventHandler refuse = info => { if (info == "第1次数据上传成功..") docking.Server.Data.Products.Clear(); };
                // MessageEvent is static, so the handler is removed in finally; left attached, it
                // would fire in every later Welteno run.
                DataUploadingWelteno.MessageEvent += refuse;
                try
                {
                    messages = Docking.Run(typeof(DataUploadingWelteno), () => DataUploadingWelteno.StartHandle("SN2", "NO-SN2", "P001", DBType.SQLite, docking.Url));
                }
                finally
                {
                    DataUploadingWelteno.MessageEvent -= refuse;
                    docking.Server.Data.Products.AddRange(products);
                }
                // The refusal is reported, and I4 stays unmarked.
                Assert.Contains("箱码数据上传失败,原因为：码为空或产品不存在", messages);
                Assert.Equal(1, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));
                // With the products restored, the rerun sends B3 as the last code record and marks
                // I4.
                Docking.Run(typeof(DataUploadingWelteno), () => DataUploadingWelteno.StartHandle("SN2", "NO-SN2", "P001", DBType.SQLite, docking.Url));
                Assert.Equal("B3>:2", docking.Server.KeptAt("/api/api/produce/uploadqrcode").Select(c => c["qrcode"] + ">" + c["parent_qrcode"] + ":" + c["packing_unit_levle"]).Last());
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));

                // WE0 has the ratio 2:0, so the run ends abnormally.
                Docking.LocalProduct("WE0", "2:0", "");
                messages = Docking.Run(typeof(DataUploadingWelteno), () => DataUploadingWelteno.StartHandle("SN1", "NO-SN1", "WE0", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传异常结束..", messages.Last());
                Assert.False(DataUploadingWelteno.exitJob);
            }
        }

        [Fact]
        public void VeltevexSendsItemCodesInBatchesOfFifty()
        {
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                Docking.LocalProduct("VE1", "2:1", "");
                Order(db, "SN1");
                // Integer division puts two items in each box: I0 and I1 go to B0, and so on up to
                // I50, which is alone in B25.
                for (int i = 0; i < 51; i++)
                    SortingTests.Relation(db, "SC_Lv1Lv2Table", "I" + i, "B" + i / 2);
                var messages = Docking.Run(typeof(DataUploadingVeltevex), () => DataUploadingVeltevex.StartHandle("SN1", "NO-SN1", "VE1", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传正常结束..", messages.Last());
                var batches = docking.Server.KeptAt("/index/index/fw");
                // Item codes go out in batches, so the 51 codes make a batch of 50 and then a
                // batch of 1.
                Assert.Equal(new[] { "50", "1" }, batches.Select(b => (string)b["num"]));
                // ddno, shdlid and proid come from the work order, so proid is P001 even though
                // the job runs for VE1.
                Assert.Equal("NO-SN1/T01/P001", batches[0]["ddno"] + "/" + batches[0]["shdlid"] + "/" + batches[0]["proid"]);
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));
                // VE0 has the ratio 2:0, so the run ends abnormally.
                Docking.LocalProduct("VE0", "2:0", "");
                messages = Docking.Run(typeof(DataUploadingVeltevex), () => DataUploadingVeltevex.StartHandle("SN1", "NO-SN1", "VE0", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传异常结束..", messages.Last());
                Assert.False(DataUploadingVeltevex.exitJob);
            }
        }
    }
}
