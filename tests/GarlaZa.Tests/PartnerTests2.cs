/*
 * Tests six more partner clients against a `Docking` instance, one `using` block per test. Syranix
 * and YSPT need a login first. The token their login returns through an out parameter is passed to
 * each later call, and an empty or wrong token makes those calls fail. Each test also builds on
 * its own earlier calls, such as uploading a Welteno order before downloading or completing it, or
 * packing a YSPT box before querying it, so the steps must stay in order. One test posts raw JSON
 * through `RequestMethods` to check that the server refuses a bad signature.
 */
using GarlaZa.DK;
using HandyFrame.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 16, part 2: the Syranix, Welteno, Veltevex, Eldeto, Velvador and YSPT clients.
    /// </summary>
    public class PartnerTests2
    {
        [Fact]
        public void SyranixLogsInPagesAndChecksTheSign()
        {
            using (var docking = new Docking())
            {
                string url = docking.Url;
                // A wrong secret fails with code 403 and the server's text. The right pair yields
                // the token used for the rest of the test.
                Assert.False(InterfaceDockingSyranix.Login(url, "client01", "wrong", out string token, out string info));
                Assert.Equal("错误代码:403;返回说明:clientId或clientScreat错误", info);
                Assert.True(InterfaceDockingSyranix.Login(url, "client01", "secret01", out token, out info));
                // With the real token, the product ids come back as 101 then 102, and order
                // matters for `Assert.Equal`. A made-up token fails.
                Assert.True(InterfaceDockingSyranix.Getproducts(url, token, 1, out var products, out info));
                Assert.Equal(new[] { 101, 102 }, products.Select(p => p.id));
                Assert.False(InterfaceDockingSyranix.Getproducts(url, "nope", 1, out products, out info));

                // One relation ties code C1 to hcode B1. The same upload with an empty token fails
                // with the 403 token message.
                var data = new[] { new InterfaceDockingSyranix.PackingRelationData { code = "C1", hcode = "B1" } };
                Assert.True(InterfaceDockingSyranix.PackingRelation(url, token, "BA1", "101", "1", "L01", data, out info));
                Assert.False(InterfaceDockingSyranix.PackingRelation(url, "", "BA1", "101", "1", "L01", data, out info));
                Assert.Equal("错误代码:403;返回说明:token无效", info);
                // Posting to the endpoint directly with `sign` set to "bad" skips the client's own
                // signing. The token travels in the header dictionary.
                string reply = RequestMethods.HttpRequestPostMethod(url + "/app/api/saveDataAcquisition", 5000, "application/json",
                    "{\"inTime\":\"2026-01-01 00:00:00\",\"sign\":\"bad\",\"productId\":\"101\",\"list\":[{\"code\":\"C1\",\"hcode\":\"B1\"}]}", new Dictionary<string, string> { { "token", token } });
                Assert.Contains("签名错误", reply);
                // Three requests reached this path (the accepted upload, the empty-token call and
                // the bad-sign post), yet exactly one of them is kept.
                Assert.Single(docking.Server.KeptAt("/app/api/saveDataAcquisition"));
            }
        }

        [Fact]
        public void WeltenoDownloadsAndTakesOrdersAndCodes()
        {
            using (var docking = new Docking())
            {
                string url = docking.Url;
                // `DownloadProducts` matches on a text fragment: one product, P001, for the first
                // call, and none for the second. The empty case gives null plus the not-found
                // text.
                Assert.Equal("P001", InterfaceDockingWelteno.DownloadProducts(url, "纯", out string info).Single().code);
                Assert.Null(InterfaceDockingWelteno.DownloadProducts(url, "无", out info));
                Assert.Equal("未找到产品", info);
                var relations = InterfaceDockingWelteno.DownloadProductRelations(url, "P002", out info);
                // The relations of P002 must come back with child quantities 2 then 1, in that
                // order.
                Assert.Equal(new[] { 2, 1 }, relations.Select(r => r.child_quantity));
                Assert.Equal("早班", InterfaceDockingWelteno.DownloadTeams(url, "T0", out info).Single().name);
                // The download gives `plan_date` as a `DateTime`, while the upload command below
                // takes its dates as strings.
                Assert.Equal(new DateTime(2026, 1, 1), InterfaceDockingWelteno.DownloadOrders(url, "NO001", "L01", out info).Single().plan_date);

                // A full command with product P001 is accepted. The second names the unknown
                // product X and leaves out the line and dates, and is refused.
                Assert.True(InterfaceDockingWelteno.UpLoadOrderInfo(url, new InterfaceDockingWelteno.AddProduceOrderCmd { orderno = "NO9", product_code = "P001", line_code = "L02", plan_date = "2026-02-01", period_date = "2027-02-01", plan_number = 5 }, out info));
                Assert.False(InterfaceDockingWelteno.UpLoadOrderInfo(url, new InterfaceDockingWelteno.AddProduceOrderCmd { orderno = "NO8", product_code = "X" }, out info));
                // An empty line code still finds NO9, and its `plan_number` of 5 reads back as
                // uploaded.
                Assert.Equal(5, InterfaceDockingWelteno.DownloadOrders(url, "NO9", "", out info).Single().plan_number);
                // A QR code with parent B1 is accepted. An empty `qrcode` is refused.
                Assert.True(InterfaceDockingWelteno.UpLoadProduction(url, new[] { new InterfaceDockingWelteno.UploadQrCodeCmd { qrcode = "Q1", product_code = "P001", parent_qrcode = "B1" } }, out info));
                Assert.False(InterfaceDockingWelteno.UpLoadProduction(url, new[] { new InterfaceDockingWelteno.UploadQrCodeCmd { qrcode = "", product_code = "P001" } }, out info));
                // NO9 can be completed because it was uploaded above. NO7 never was, so it fails.
                Assert.True(InterfaceDockingWelteno.CompletionOrders(url, "NO9", "B", "P001", 1, 0, 0, 0, out info));
                Assert.False(InterfaceDockingWelteno.CompletionOrders(url, "NO7", "B", "P001", 1, 0, 0, 0, out info));
                // The first numeric argument of the accepted completion, 1, is kept in the request
                // as the string field `upload_l1_number`.
                Assert.Equal("1", (string)docking.Server.KeptAt("/api/api/produce/finishorder").Single()["upload_l1_number"]);
            }
        }

        [Fact]
        public void EscapedPartnersVelvadorAndYspt()
        {
            using (var docking = new Docking())
            {
                string url = docking.Url;
                // `SynchronizeData` fills two out lists in one call, agents and products, and the
                // test expects exactly one agent.
                Assert.True(InterfaceDockingVeltevex.SynchronizeData(url, out var agents, out var products, out string info));
                Assert.Equal("华东经销商", agents.Single().name);
                // Two codes with `num` 2 and an order number are accepted, and the text counts 2.
                // One code against `num` 2 with no `ddno` is refused.
                Assert.True(InterfaceDockingVeltevex.PackingRelation(url, new InterfaceDockingVeltevex.PackingRelationEntity { code = "F1,F2", num = "2", proid = "101", ddno = "NO1" }, out info));
                Assert.Equal("上传成功2条", info);
                Assert.False(InterfaceDockingVeltevex.PackingRelation(url, new InterfaceDockingVeltevex.PackingRelationEntity { code = "F1", num = "2", proid = "101" }, out info));
                // Eldeto follows the same call shape. An unknown `proid` fails with the
                // product-missing text.
                Assert.True(InterfaceDockingEldeto.SynchronizeData(url, out var eAgents, out var eProducts, out info));
                Assert.Equal("纯净水", eProducts[0].title);
                Assert.False(InterfaceDockingEldeto.PackingRelation(url, new InterfaceDockingEldeto.PackingRelationEntity { code = "F1", num = "1", proid = "X" }, out info));
                Assert.Equal("产品不存在 失败", info);

                // Velvador takes the whole request as a ready-made JSON string in `jsonStr`. One
                // data item gives a count of 1, and an empty data array is refused.
                string json = "{\"appKey\":\"k\",\"produceBatch\":\"B1\",\"data\":[{\"productSn\":\"P001\",\"qrCode\":\"Q1\",\"produceTime\":\"2026-01-01\"}]}";
                Assert.True(InterfaceDockingVelvador.UpLoadProduction(url, new InterfaceDockingVelvador.RequestEntity { jsonStr = json }, out info));
                Assert.Equal("上传成功1条", info);
                Assert.False(InterfaceDockingVelvador.UpLoadProduction(url, new InterfaceDockingVelvador.RequestEntity { jsonStr = "{\"data\":[]}" }, out info));

                // A wrong password fails. The right one yields the token that every later YSPT
                // call needs.
                Assert.False(InterfaceDockingYSPT.OutsideLogin(url, "13800000000", "bad", out string token, out info));
                Assert.True(InterfaceDockingYSPT.OutsideLogin(url, "13800000000", "pass01", out token, out info));
                // The lookup returns an object whose `caseGoodsInfo.binningCount` is 2 for BOX1
                // and P002. An empty token gives null.
                Assert.Equal(2, InterfaceDockingYSPT.GetByBoxNoAndGoodsBarCode(url, token, "BOX1", "P002", out info).caseGoodsInfo.binningCount);
                Assert.Null(InterfaceDockingYSPT.GetByBoxNoAndGoodsBarCode(url, "", "BOX1", "P002", out info));
                // Box info is refused before BOX1 is packed and found after `PackingRelation`, so
                // these calls depend on their order.
                Assert.False(InterfaceDockingYSPT.GetInfoByBoxNo(url, token, "BOX1", out info));
                Assert.Equal("箱子未装箱:BOX1", info);
                var packing = new InterfaceDockingYSPT.PackingRelationEntity { boxNo = "BOX1", goodsDetails = new List<InterfaceDockingYSPT.GoodsDetails> { new InterfaceDockingYSPT.GoodsDetails { goodsTraceSourceCode = "T1", count = 2, goodsBarCode = "P001" } } };
                Assert.True(InterfaceDockingYSPT.PackingRelation(url, token, packing, out info));
                Assert.True(InterfaceDockingYSPT.GetInfoByBoxNo(url, token, "BOX1", out info));
                // The same entity is sent again with only `boxNo` changed, so the goods are
                // unchanged and only the unknown box BOX9 causes the refusal.
                packing.boxNo = "BOX9";
                Assert.False(InterfaceDockingYSPT.PackingRelation(url, token, packing, out info));
                Assert.Equal("箱子不存在", info);
            }
        }
    }
}
