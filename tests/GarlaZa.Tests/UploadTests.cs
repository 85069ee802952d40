/*
 * Runs the Obbedor, Galvarix, ZALDARIA and Elladex upload jobs end to end. Each test fills a fresh
 * SQLite database with parent and child code rows and starts a job through Docking.Run against the
 * server behind docking.Url. It then checks the bodies that server kept for each path, and the
 * rows not yet marked with UpLoadState 1. Rows added without an order number are picked up by the
 * SN1 runs. Each test reruns a job to check that marked rows are not sent again.
 */
using GarlaZa.DK;
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 17, part 1: the Obbedor, Galvarix, ZALDARIA and Elladex upload jobs end to end.
    /// </summary>
    public class UploadTests
    {
        [Fact]
        public void ObbedorSendsEachCartonOnceAndMarksIt()
        {
            // Each test makes its own Docking and disposes it at the end, and NewDatabase gives it
            // a fresh database, so every test starts with its own server and rows.
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                // Product OB1 has the ratio 2:1:1, and it reaches the payload's Scale reversed, as
                // 1:1:2, as the assertion below shows.
                Docking.LocalProduct("OB1", "2:1:1", "");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I1", "M1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I2", "M1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I3", "M2");
                // Docking.Run returns the messages the job reported, in order, so the last one is
                // the job's closing message.
                var messages = Docking.Run(typeof(DataUploadingObbedor), () => DataUploadingObbedor.StartHandle("SN1", "NO1", "OB1", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传正常结束..", messages.Last());
                // The partly filled carton M2 is left for a later run.
                var sent = docking.Server.KeptAt("/api/DX/CollectMS");
                Assert.Equal(new[] { "M1:I1,I2:1:1:2" }, sent.Select(s => s["MiddleCode"] + ":" + s["SmallCode"] + ":" + s["Scale"]));
                // Only I3, the single item of M2, is still unmarked after the first run.
                Assert.Equal(1, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));
                // A second run over the same order posts nothing new, because M1's items are
                // already marked.
                Docking.Run(typeof(DataUploadingObbedor), () => DataUploadingObbedor.StartHandle("SN1", "NO1", "OB1", DBType.SQLite, docking.Url));
                Assert.Single(docking.Server.KeptAt("/api/DX/CollectMS"));

                // Rows for order SN2 are sent by UpLaodMethod, called directly rather than through
                // Docking.Run, and again only the carton holding two items, M3, goes out.
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I4", "M3", "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I5", "M3", "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I6", "M4", "SN2");
                DataUploadingObbedor.UpLaodMethod("SN2", "NO2", "OB1", DBType.SQLite, docking.Url);
                Assert.Equal("M3", (string)docking.Server.KeptAt("/api/DX/CollectMS").Last()["MiddleCode"]);
                // I3 and I6, each alone in its carton, are the two rows left unmarked.
                Assert.Equal(2, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));
            }
        }

        [Fact]
        public void GalvarixSendsCasesOfBoxesOrOfBoxesWithItems()
        {
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                // Unlike Obbedor, Galvarix also sends C2, which holds a single box, and the scale
                // string passed to StartHandle decides the payload's shape.
                Docking.LocalProduct("GA1", "2:1", "101");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B1", "C1");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B2", "C1");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B3", "C2");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B4", "C3", "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I1", "B4", "SN2");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I2", "B4", "SN2");

                var messages = Docking.Run(typeof(DataUploadingGalvarix), () => DataUploadingGalvarix.StartHandle("SN1", "NO1", "BA1", "GA1", "2:1", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传正常结束..", messages.Last());
                var cases = docking.Server.KeptAt("/api/YS/AddCode");
                // With scale 2:1 each case lists only its boxes, and ScaleStr comes out as 1:0:2;
                // C3 and the items belong to SN2, so they are left out.
                Assert.Equal(new[] { "C1:B1,B2:1:0:2", "C2:B3:1:0:2" }, cases.Select(c => c["BigCode"] + ":" + string.Join(",", c["SmallCodeList"].Select(s => s["SmallCode"])) + ":" + c["ScaleStr"]));
                // The one unmarked row is B4 in C3, which belongs to order SN2.
                Assert.Equal(1, db.Scalar("select count(*) from SC_Lv2Lv3Table where UpLoadState!=1"));

                // Scale 4:2:1 for SN2 builds a three-level record: ScaleStr is 1:2:2, and
                // MiddleCodeList holds box B4 carrying items I1 and I2.
                Docking.Run(typeof(DataUploadingGalvarix), () => DataUploadingGalvarix.StartHandle("SN2", "NO1", "BA1", "GA1", "4:2:1", DBType.SQLite, docking.Url));
                var three = docking.Server.KeptAt("/api/YS/AddCode").Last();
                Assert.Equal("1:2:2", (string)three["ScaleStr"]);
                Assert.Equal("B4:I1,I2", three["MiddleCodeList"][0]["MiddleCode"] + ":" + string.Join(",", three["MiddleCodeList"][0]["SmallCodeList"].Select(s => s["SmallCode"])));
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv2Lv3Table where UpLoadState!=1"));

                // Rerunning SN1 posts nothing, so there are still three records in all.
                Docking.Run(typeof(DataUploadingGalvarix), () => DataUploadingGalvarix.StartHandle("SN1", "NO1", "BA1", "GA1", "2:1", DBType.SQLite, docking.Url));
                Assert.Equal(3, docking.Server.KeptAt("/api/YS/AddCode").Length);

                // An unknown product code ends the run with exactly two messages.
                messages = Docking.Run(typeof(DataUploadingGalvarix), () => DataUploadingGalvarix.StartHandle("SN1", "NO1", "BA1", "NOPE", "2:1", DBType.SQLite, docking.Url));
                Assert.Equal(new[] { "系统中不存在此产品.NOPE", "数据上传异常结束.." }, messages);
                // A ratio with a zero level, here 2:0, also ends the run abnormally, and exitJob
                // is checked to be false afterwards.
                messages = Docking.Run(typeof(DataUploadingGalvarix), () => DataUploadingGalvarix.StartHandle("SN1", "NO1", "BA1", "GA1", "2:0", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传异常结束..", messages.Last());
                Assert.False(DataUploadingGalvarix.exitJob);
            }
        }

        [Fact]
        public void ZaldariaSendsEachCaseWithItsBoxesAndItems()
        {
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                // P001 has the ratio 2:1; the case C1 holds boxes B1 and B2, and each box holds
                // one item.
                Docking.LocalProduct("P001", "2:1", "");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B1", "C1");
                SortingTests.Relation(db, "SC_Lv2Lv3Table", "B2", "C1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I1", "B1");
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "I2", "B2");
                var messages = Docking.Run(typeof(DataUploadingZALDARIA), () => DataUploadingZALDARIA.StartHandle("SN1", "NO1", "BA1", "P001", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传正常结束..", messages.Last());
                // ZALDARIA posts one record per case. ParentCode is the case, while Code and
                // SmallCode hold JSON text that is parsed again here.
                var sent = docking.Server.KeptAt("/api/UploadLevel12").Single();
                Assert.Equal("C1", (string)sent["ParentCode"]);
                // Code is a flat array of box codes, and SmallCode holds one array of item codes
                // per box, in the same box order.
                Assert.Equal(new[] { "B1", "B2" }, JArray.Parse((string)sent["Code"]).Select(c => (string)c));
                Assert.Equal("[[\"I1\"],[\"I2\"]]", JArray.Parse((string)sent["SmallCode"]).ToString(Newtonsoft.Json.Formatting.None));
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv2Lv3Table where UpLoadState!=1"));
                // A rerun posts nothing more, because C1's rows are already marked.
                Docking.Run(typeof(DataUploadingZALDARIA), () => DataUploadingZALDARIA.StartHandle("SN1", "NO1", "BA1", "P001", DBType.SQLite, docking.Url));
                Assert.Single(docking.Server.KeptAt("/api/UploadLevel12"));
                // P000 has the ratio 2:0, which the job refuses.
                Docking.LocalProduct("P000", "2:0", "");
                messages = Docking.Run(typeof(DataUploadingZALDARIA), () => DataUploadingZALDARIA.StartHandle("SN1", "NO1", "BA1", "P000", DBType.SQLite, docking.Url));
                Assert.Equal("数据上传异常结束..", messages.Last());
                Assert.False(DataUploadingZALDARIA.exitJob);
            }
        }

        [Fact]
        public void ElladexGathersTheBoxCodesOfAnOrder()
        {
            using (var docking = new Docking())
            {
                var db = SortingTests.NewDatabase();
                // Fifty-two items each go into their own box, B0 to B51.
                for (int i = 0; i < 52; i++)
                    SortingTests.Relation(db, "SC_Lv1Lv2Table", "I" + i, "B" + i);
                // X1 is a second item in B0, so there are 53 rows but only 52 box codes.
                SortingTests.Relation(db, "SC_Lv1Lv2Table", "X1", "B0");
                var messages = Docking.Run(typeof(DataUploadingElladex), () => DataUploadingElladex.StartHandle("SN1", "WMS001", "BA1", "P001", DBType.SQLite, docking.Url));
                var batches = docking.Server.KeptAt("/production/newGather");
                // The 52 box codes go out comma-joined in fwmS, as a batch of 51 codes and then a
                // batch of 1; X1 adds no extra code.
                Assert.Equal(new[] { 51, 1 }, batches.Select(b => ((string)b["fwmS"]).Split(',').Length));
                // All 53 rows are marked, X1 included.
                Assert.Equal(0, db.Scalar("select count(*) from SC_Lv1Lv2Table where UpLoadState!=1"));
                // FindBySku asks the server how many codes it gathered for this order and product,
                // and the answer is all 52.
                Assert.True(InterfaceDockingElladex.FindBySku(docking.Url, new InterfaceDockingElladex.FindBySkuEntity { siteCode = "S01", WMSPurchase = "WMS001", sku = "P001" }, out int gathered, out _));
                Assert.Equal(52, gathered);
                // A rerun adds no batch.
                Docking.Run(typeof(DataUploadingElladex), () => DataUploadingElladex.StartHandle("SN1", "WMS001", "BA1", "P001", DBType.SQLite, docking.Url));
                Assert.Equal(2, docking.Server.KeptAt("/production/newGather").Length);
            }
        }
    }
}
