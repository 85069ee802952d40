// Stand-in for the partners' web services, part 1: Obbedor, Galvarix, ZALDARIA and Elladex.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DockingServer
{
    public partial class Server
    {
        private void AddObbedor()
        {
            routes["/api/DX/CollectMS"] = request =>
            {
                JToken relation = request.Json;
                if (string.IsNullOrEmpty((string)relation["MiddleCode"]) || string.IsNullOrEmpty((string)relation["SmallCode"]))
                    return new { Status = false, Msg = "箱码或小码为空", Data = (string)null };
                Keep("/api/DX/CollectMS", relation);
                return new { Status = true, Msg = "采集成功", Data = (string)relation["MiddleCode"] };
            };
        }

        private void AddGalvarix()
        {
            routes["/api/YS/GetProducts"] = request =>
            {
                int index = int.Parse(request.Query["index"] ?? "1"), size = int.Parse(request.Query["size"] ?? "20");
                if (index < 1 || size < 1)
                    return new { Status = false, Msg = "分页参数有误", Data = (object)null };
                var page = Data.Products.Skip((index - 1) * size).Take(size).Select(p => new
                {
                    PKID = p.PartnerId, ProductFullName = p.Name, ProductNO = p.Id, ProductSeries = p.Series, ProductStandard = p.PackageSize, ProductQty = p.RelationPackages
                });
                return new { Status = true, Msg = "共" + Data.Products.Count + "条", Data = (object)page };
            };
            routes["/api/YS/AddCode"] = request =>
            {
                var cases = (JArray)request.Json;
                foreach (JToken box in cases)
                {
                    var smalls = box["SmallCodeList"] ?? box["MiddleCodeList"]?.SelectMany(m => m["SmallCodeList"] ?? new JArray());
                    if (string.IsNullOrEmpty((string)box["BigCode"]) || smalls == null || !smalls.Any())
                        return new { Status = false, Msg = "箱码或关联码为空", Data = (object)null };
                    if (!Data.Products.Any(p => p.PartnerId == (string)box["FKProductID"]))
                        return new { Status = false, Msg = "产品不存在:" + box["FKProductID"], Data = (object)null };
                }
                foreach (JToken box in cases) Keep("/api/YS/AddCode", box);
                return new { Status = true, Msg = "", Data = (object)("成功上传" + cases.Count + "箱") };
            };
        }

        private void AddZaldaria()
        {
            routes["/api/getProduct"] = request =>
            {
                string id = (string)request.Json["productId"];
                var found = Data.Products.Where(p => string.IsNullOrEmpty(id) || p.Id == id)
                    .Select(p => new { productId = p.Id, productName = p.Name, p.PackageSize, p.RelationPackages, Description = p.PartnerId }).ToArray();
                return found.Length == 0 ? (object)new { error_code = 1001, data = "产品不存在" } : new { error_code = 0, data = found };
            };
            routes["/api/UploadLevel12"] = request =>
            {
                if (string.IsNullOrEmpty(request.Field("ParentCode")) || JArray.Parse(request.Field("Code").Length > 0 ? request.Field("Code") : "[]").Count == 0)
                    return new { error_code = 1002, data = "箱码或盒码为空" };
                if (FindProduct(request.Field("ProductCode")) == null)
                    return new { error_code = 1001, data = "产品不存在" };
                Keep("/api/UploadLevel12", JObject.FromObject(request.Form));
                return new { error_code = 0, data = "上传成功" };
            };
        }

        /// <summary>
        /// Codes gathered for each purchase order.
        /// </summary>
        private readonly Dictionary<string, List<string>> gathered = new Dictionary<string, List<string>>();
        private readonly HashSet<string> stored = new HashSet<string>();

        private static object Elladex(bool success, string message, object data = null)
        {
            return new { _timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), _success = success, _code = success ? 200 : 400, _message = message, _data = data };
        }

        private List<string> Gathered(string purchase)
        {
            if (!gathered.TryGetValue(purchase, out var codes)) gathered[purchase] = codes = new List<string>();
            return codes;
        }

        private static object Page(int page, int size, int total)
        {
            return new
            {
                pageable = new { sort = new { sorted = false, unsorted = true }, pageSize = size, pageNumber = page, offset = page * size, paged = true, unpaged = false },
                totalElements = total, totalPages = size > 0 ? (total + size - 1) / size : 0, number = page, size, first = page == 0, last = (page + 1) * size >= total
            };
        }

        private void AddElladex()
        {
            Func<Request, PurchaseItem> purchase = request => Data.Purchases.FirstOrDefault(p => p.Code == request.Field("WMSPurchase") || p.Code == request.Field("purchaseCode"));
            routes["/production/getWarehouse"] = request => Elladex(true, "成功", Data.Warehouses.Select(w => new { id = w.Id, url = w.Url, siteCode = w.SiteCode, customerCode = w.CustomerCode, secret = w.Secret, warehouseName = w.Name, status = 1 }));
            routes["/production/getWms"] = request =>
            {
                var order = purchase(request);
                if (order == null || order.SiteCode != request.Field("siteCode")) return Elladex(false, "入库单不存在");
                return Elladex(true, "成功", new { id = Data.Purchases.IndexOf(order) + 1, purchaseCode = order.Code, details = order.Sku, goodsName = order.ProductName, status = stored.Contains(order.Code) ? 1 : 0, siteCode = order.SiteCode });
            };
            routes["/production/product"] = request =>
            {
                var order = purchase(request);
                if (order == null || order.Sku != request.Field("productSku")) return Elladex(false, "入库单中无此商品");
                return Elladex(true, "成功", new { productSku = order.Sku, productName = order.ProductName, purchaseCount = order.Count });
            };
            routes["/production/findBySku"] = request =>
            {
                var order = purchase(request);
                if (order == null || order.Sku != request.Field("sku")) return Elladex(false, "入库单中无此商品", -1);
                return Elladex(true, "成功", Gathered(order.Code).Count);
            };
            routes["/production/newGather"] = request =>
            {
                var order = purchase(request);
                if (order == null) return Elladex(false, "入库单不存在", false);
                if (order.Sku != request.Field("productSku")) return Elladex(false, "商品不存在:" + request.Field("productSku"), false);
                string[] codes = request.Field("fwmS").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (codes.Length == 0) return Elladex(false, "防伪码为空", false);
                Gathered(order.Code).AddRange(codes.Except(Gathered(order.Code)));
                Keep("/production/newGather", JObject.FromObject(request.Form));
                return Elladex(true, "采集成功", true);
            };
            routes["/production/checkFwm"] = request =>
            {
                bool known = gathered.Values.Any(codes => codes.Contains(request.Field("fwCode")));
                return Elladex(true, known ? "已采集" : "未采集", known);
            };
            routes["/production/untie"] = request =>
            {
                var order = purchase(request);
                bool removed = order != null && Gathered(order.Code).Remove(request.Field("barCode"));
                return Elladex(true, removed ? "解绑成功" : "未找到该码", removed);
            };
            routes["/production/storage"] = request =>
            {
                var order = purchase(request);
                if (order == null || order.Sku != request.Field("productSku") || order.SiteCode != request.Field("siteCode")) return Elladex(false, "入库单不存在", false);
                stored.Add(order.Code);
                return Elladex(true, "入库成功", true);
            };
            routes["/production/findAll"] = request =>
            {
                var order = purchase(request);
                if (order == null) return Elladex(false, "入库单不存在");
                int page = int.Parse(request.Field("page")), size = int.Parse(request.Field("size"));
                var codes = Gathered(order.Code);
                var content = codes.Skip(page * size).Take(size).Select(code => new
                {
                    id = codes.IndexOf(code) + 1, collectedCode = code, purchaseCode = order.Code, purchaseCount = order.Count, collectedCount = codes.Count,
                    commodityName = order.ProductName, commodityBarCode = order.Sku, siteCode = order.SiteCode, state = 1, status = 1
                }).ToArray();
                var data = JObject.FromObject(Page(page, size, codes.Count));
                data["content"] = JArray.FromObject(content);
                data["numberOfElements"] = content.Length;
                return Elladex(true, "成功", data);
            };
            routes["/production/deetails"] = request =>
            {
                var order = purchase(request);
                if (order == null) return Elladex(false, "入库单不存在");
                var data = JObject.FromObject(Page(int.Parse(request.Field("page")), int.Parse(request.Field("size")), 1));
                data["content"] = JArray.FromObject(new[] { new { amount = order.Count, productName = order.ProductName, productCode = order.Sku, collectionNumber = Gathered(order.Code).Count } });
                return Elladex(true, "成功", data);
            };
            routes["/production/collection"] = request =>
            {
                var order = purchase(request);
                string code = request.Field("barCode");
                if (order == null || !Gathered(order.Code).Contains(code)) return Elladex(false, "未找到采集记录");
                var data = JObject.FromObject(Page(int.Parse(request.Field("page")), int.Parse(request.Field("size")), 1));
                data["content"] = JArray.FromObject(new[] { new { id = Gathered(order.Code).IndexOf(code) + 1, purchaseCode = order.Code, collectedCode = code, barCode = code, commodityName = order.ProductName, commodityBarCode = order.Sku, status = 1 } });
                return Elladex(true, "成功", data);
            };
        }
    }
}
