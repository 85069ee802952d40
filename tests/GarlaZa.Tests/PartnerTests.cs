/*
 * Drives the partner client classes against a `Docking` instance created in a `using` block, so it
 * is disposed when the test ends even if an assertion throws. Every call passes `docking.Url` as
 * the base address. Each client reports its outcome through a bool or a null/non-null return, and
 * writes the failure or success text to an out `info` string. The first test covers product
 * queries and packing uploads for three clients, then reads back what the server kept for one
 * path. The second walks the Elladex client through calls whose later answers depend on codes
 * gathered earlier, so the steps must keep their order.
 */
using GarlaZa.DK;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static GarlaZa.DK.InterfaceDockingElladex;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 16, part 1: the Obbedor, Galvarix, ZALDARIA and Elladex clients against the stand-in.
    /// </summary>
    public class PartnerTests
    {
        [Fact]
        public void ObbedorGalvarixAndZaldariaClients()
        {
            using (var docking = new Docking())
            {
                string url = docking.Url;
                // A middle code with a comma-separated small-code list and a ratio string is
                // accepted. The next call leaves out `SmallCode` and `Scale`, and must fail with
                // the empty-code text.
                Assert.True(InterfaceDockingObbedor.PackingRelation(url, new InterfaceDockingObbedor.PackingRelationEntity { MiddleCode = "M1", SmallCode = "S1,S2", Scale = "1:1:2" }, out string info));
                Assert.False(InterfaceDockingObbedor.PackingRelation(url, new InterfaceDockingObbedor.PackingRelationEntity { MiddleCode = "M2" }, out info));
                Assert.Equal("箱码或小码为空", info);

                // `Single` throws unless exactly one product comes back, so this checks both the
                // count and that the product is `PKID` 102. With 0 as the first numeric argument,
                // the client returns null rather than an empty list.
                var products = InterfaceDockingGalvarix.GetProducts(url, 2, 1, out info);
                Assert.Equal("102/白酒", products.Single().PKID + "/" + products[0].ProductFullName);
                Assert.Null(InterfaceDockingGalvarix.GetProducts(url, 0, 1, out info));
                // One relation puts box B1 under case C1 for product 101. The success text carries
                // the count of relations in the list, here 1.
                var small = new InterfaceDockingGalvarix.SmallPackingRelationEntity { BigCode = "C1", FKProductID = 101, SmallCodeList = new[] { new InterfaceDockingGalvarix.SmallCodeEntity { SmallCode = "B1" } } };
                Assert.True(InterfaceDockingGalvarix.PackingRelation(url, new List<InterfaceDockingGalvarix.SmallPackingRelationEntity> { small }, out info));
                Assert.Equal("成功上传1箱", info);
                // The middle-level overload reuses the same small codes under B2 but names product
                // 999, and the rejection text names that id.
                var middle = new InterfaceDockingGalvarix.PackingRelationEntity { BigCode = "C2", FKProductID = 999, MiddleCodeList = new[] { new InterfaceDockingGalvarix.MiddleCodeEntity { MiddleCode = "B2", SmallCodeList = small.SmallCodeList } } };
                Assert.False(InterfaceDockingGalvarix.PackingRelation(url, new List<InterfaceDockingGalvarix.PackingRelationEntity> { middle }, out info));
                Assert.Equal("产品不存在:999", info);

                // `GetProduct` returns a list for a known `productId`. An unknown one gives null
                // and an `info` text built from error code 1001.
                Assert.Equal("P001", InterfaceDockingZALDARIA.GetProduct(url, new InterfaceDockingZALDARIA.ProductEntity { productId = "P001" }, out info).Single().productId);
                Assert.Null(InterfaceDockingZALDARIA.GetProduct(url, new InterfaceDockingZALDARIA.ProductEntity { productId = "X" }, out info));
                Assert.Equal("错误代码:1001", info);
                // `SmallCode` and `Code` are JSON arrays held as strings: a nested array of small
                // codes and a flat array of box codes. Empty arrays are refused with code 1002
                // plus the server's message.
                Assert.True(InterfaceDockingZALDARIA.PackingRelation(url, new InterfaceDockingZALDARIA.PackingRelationEntity { SmallCode = "[[\"I1\"]]", Code = "[\"B1\"]", ParentCode = "C1", ProductCode = "P001" }, out info));
                Assert.False(InterfaceDockingZALDARIA.PackingRelation(url, new InterfaceDockingZALDARIA.PackingRelationEntity { SmallCode = "[]", Code = "[]", ParentCode = "C1", ProductCode = "P001" }, out info));
                Assert.Equal("错误代码:1002;错误信息:箱码或盒码为空", info);
                // `Single` requires exactly one kept request at this path, so the rejected
                // empty-array call must not be among them. Its `SmallCode` must equal the JSON
                // string exactly as sent, so the client passes it on without re-encoding.
                Assert.Equal("[[\"I1\"]]", (string)docking.Server.KeptAt("/api/UploadLevel12").Single()["SmallCode"]);
            }
        }

        [Fact]
        public void ElladexClientAnswersFromWhatWasGathered()
        {
            using (var docking = new Docking())
            {
                string url = docking.Url;
                // These calls resolve through the `using static` import of
                // `InterfaceDockingElladex`, so they carry no class prefix.
                Assert.True(GetWarehouse(url, out var warehouses, out string info));
                Assert.Equal("S01", warehouses.Single().siteCode);
                // `GetWms` finds purchase WMS001 at site S01 and returns its goods. An unknown
                // purchase code returns false.
                Assert.True(GetWms(url, new WMSEntity { siteCode = "S01", WMSPurchase = "WMS001" }, out var wms, out info));
                Assert.Equal("纯净水", wms.goodsName);
                Assert.False(GetWms(url, new WMSEntity { siteCode = "S01", WMSPurchase = "NONE" }, out wms, out info));
                Assert.True(Product(url, new ProductEntity { WMSPurchase = "WMS001", productSku = "P001" }, out var product, out info));
                Assert.Equal(10, product.purchaseCount);

                // `fwmS` joins three codes with commas, which is why `FindBySku` later counts 3
                // for this SKU. Gathering against the unknown SKU P999 fails with a text naming
                // it.
                Assert.True(NewGather(url, new NewGatherEntity { WMSPurchase = "WMS001", productSku = "P001", fwmS = "F1,F2,F3" }, out info));
                Assert.False(NewGather(url, new NewGatherEntity { WMSPurchase = "WMS001", productSku = "P999", fwmS = "F4" }, out info));
                Assert.Equal("商品不存在:P999", info);
                Assert.True(FindBySku(url, new FindBySkuEntity { siteCode = "S01", WMSPurchase = "WMS001", sku = "P001" }, out int count, out info));
                Assert.Equal(3, count);
                // `CheckFwm` succeeds for a gathered code. Once `Untie` removes F2 from the
                // purchase, both `CheckFwm` and a second `Untie` of F2 fail.
                Assert.True(CheckFwm(url, new CheckFwmEntity { fwCode = "F2" }, out info));
                Assert.True(Untie(url, new UntieEntity { purchaseCode = "WMS001", barCode = "F2" }, out info));
                Assert.False(CheckFwm(url, new CheckFwmEntity { fwCode = "F2" }, out info));
                Assert.False(Untie(url, new UntieEntity { purchaseCode = "WMS001", barCode = "F2" }, out info));

                // Pages start at 0. With size 1, the first page holds F1, and two pages remain
                // because only F1 and F3 are left after F2 was untied.
                Assert.True(FindAll(url, new FindAllEntity { page = 0, size = 1, purchaseCode = "WMS001" }, out var all, out info));
                Assert.Equal("F1", all.content.Single().collectedCode);
                Assert.Equal(2, all.totalPages);
                // The single detail row reports a `collectionNumber` of 2, matching the two codes
                // still gathered.
                Assert.True(Deetails(url, new DeetailsEntity { page = 0, size = 10, WMSPurchase = "WMS001" }, out var details, out info));
                Assert.Equal(2, details.content.Single().collectionNumber);
                // Filtering by `barCode` returns F3, which is still gathered. F2 has been untied,
                // so the same query for it fails.
                Assert.True(Collection(url, new CollectionEntity { page = "0", size = "10", purchaseCode = "WMS001", barCode = "F3" }, out var collection, out info));
                Assert.Equal("F3", collection.content.Single().collectedCode);
                Assert.False(Collection(url, new CollectionEntity { page = "0", size = "10", purchaseCode = "WMS001", barCode = "F2" }, out collection, out info));
                // The same purchase and SKU are accepted for site S01 but refused for S02.
                Assert.True(Storage(url, new StorageEntity { siteCode = "S01", WMSPurchase = "WMS001", productSku = "P001" }, out info));
                Assert.False(Storage(url, new StorageEntity { siteCode = "S02", WMSPurchase = "WMS001", productSku = "P001" }, out info));
                // `FreePort` releases the port it finds, so nothing listens there. `FindAll` must
                // then return false instead of throwing.
                Assert.False(FindAll("http://127.0.0.1:" + TransportTests.FreePort(), new FindAllEntity { purchaseCode = "WMS001" }, out all, out info));
            }
        }
    }
}
