// Stand-in for the partners' web services, part 2: Syranix, Welteno, Veltevex, Eldeto, Velvador
// and YSPT.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DockingServer
{
    public partial class Server
    {
        /// <summary>
        /// The sign key that the Syranix client uses.
        /// </summary>
        private const string SignKey = "YOUR_SIGN_KEY";

        /// <summary>
        /// The AES key of the RequestHelpers stand-in (AES-128, ECB, PKCS7, Base64).
        /// </summary>
        private const string AesKey = "GarlaZaStandIn16";

        private readonly HashSet<string> tokens = new HashSet<string>();

        private string NewToken(string account, string secret)
        {
            if (!Data.Accounts.Any(a => a.Code == account && a.Name == secret)) return null;
            string token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return token;
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        private void AddSyranix()
        {
            routes["/app/api/login"] = request =>
            {
                string token = NewToken(request.Query["clientId"], request.Query["clientScreat"]);
                return token == null ? (object)new { code = 403, msg = "clientId或clientScreat错误" } : new { code = 200, msg = "success", expire = 7200, token };
            };
            routes["/app/api/getProductList"] = request =>
            {
                if (!tokens.Contains(request.Query["token"] ?? "")) return new { code = 403, msg = "token无效" };
                int limit = int.Parse(request.Query["limit"] ?? "10");
                var list = Data.Products.Take(limit).Select(p => new { id = int.Parse(p.PartnerId), code = p.Id, name = p.Name, rate = int.Parse(p.RelationPackages.Split(':')[0]), picUrl = "" });
                return new { code = 200, msg = "success", page = new { totalCount = Data.Products.Count, pageSize = limit, totalPage = (Data.Products.Count + limit - 1) / limit, currPage = 1, list } };
            };
            routes["/app/api/saveDataAcquisition"] = request =>
            {
                string token = request.Headers["token"] ?? "";
                JToken body = request.Json;
                if (!tokens.Contains(token)) return new { code = 403, msg = "token无效" };
                if ((string)body["sign"] != Md5(token + (string)body["inTime"] + SignKey)) return new { code = 400, msg = "签名错误" };
                if (!Data.Products.Any(p => p.PartnerId == (string)body["productId"])) return new { code = 404, msg = "产品不存在" };
                if (!body["list"].Any() || body["list"].Any(r => string.IsNullOrEmpty((string)r["code"]) || string.IsNullOrEmpty((string)r["hcode"]))) return new { code = 400, msg = "关联数据为空" };
                Keep("/app/api/saveDataAcquisition", body);
                return new { code = 200, msg = "success" };
            };
        }

        private static object Welteno(bool success, string message, object data = null)
        {
            return new { status_code = success ? 200 : 404, message, data };
        }

        private void AddWelteno()
        {
            routes["/api/api/base/getproducts"] = request =>
            {
                string keyword = request.Query["keyword"] ?? "";
                var found = Data.Products.Where(p => p.Id.Contains(keyword) || p.Name.Contains(keyword))
                    .Select(p => new { id = Data.Products.IndexOf(p) + 1, code = p.Id, name = p.Name, short_code = p.Series, product_des = p.PackageSize }).ToArray();
                return found.Length == 0 ? Welteno(false, "未找到产品") : Welteno(true, "success", found);
            };
            routes["/api/api/base/getproductrelation"] = request =>
            {
                string keyword = request.Query["keyword"] ?? "";
                var found = Data.Products.Where(p => p.Id.Contains(keyword) || p.Name.Contains(keyword)).SelectMany(p =>
                {
                    int[] parts = p.RelationPackages.Split(':').Select(int.Parse).ToArray();
                    return Enumerable.Range(1, parts.Length - 1).Select(level => new
                    {
                        id = level, product_code = p.Id, product_name = p.Name, packing_unit_code = "L" + (level + 1), packing_unit_name = level == 1 ? "盒" : "箱",
                        packing_unit_levle = level + 1, child_quantity = parts[level - 1] / parts[level]
                    });
                }).ToArray();
                return found.Length == 0 ? Welteno(false, "未找到包装关系") : Welteno(true, "success", found);
            };
            routes["/api/api/base/getteam"] = request =>
            {
                string keyword = request.Query["keyword"] ?? "";
                var found = Data.Teams.Where(t => t.Code.Contains(keyword) || t.Name.Contains(keyword)).Select(t => new { id = Data.Teams.IndexOf(t) + 1, code = t.Code, name = t.Name }).ToArray();
                return found.Length == 0 ? Welteno(false, "未找到班组") : Welteno(true, "success", found);
            };
            routes["/api/api/produce/getorders"] = request =>
            {
                var found = Data.Orders.Where(o => (string.IsNullOrEmpty(request.Query["orderno"]) || o.OrderNo == request.Query["orderno"]) && (string.IsNullOrEmpty(request.Query["linecode"]) || o.LineCode == request.Query["linecode"]))
                    .Select(o => new { line_code = o.LineCode, team_code = o.TeamCode, orderno = o.OrderNo, batchno = o.BatchNo, product_code = o.ProductCode, product_name = FindProduct(o.ProductCode)?.Name, plan_date = o.PlanDate, period_date = o.PeriodDate, packing_level = 2, plan_number = o.PlanNumber }).ToArray();
                return found.Length == 0 ? Welteno(false, "未找到工单") : Welteno(true, "success", found);
            };
            routes["/api/api/produce/addorders"] = request =>
            {
                JToken order = request.Json;
                if (string.IsNullOrEmpty((string)order["orderno"]) || string.IsNullOrEmpty((string)order["plan_date"]) || FindProduct((string)order["product_code"]) == null) return Welteno(false, "工单信息不全或产品不存在");
                Data.Orders.Add(new OrderItem { OrderNo = (string)order["orderno"], BatchNo = (string)order["batchno"], ProductCode = (string)order["product_code"], LineCode = (string)order["line_code"], TeamCode = (string)order["team_code"], PlanDate = (string)order["plan_date"], PeriodDate = (string)order["period_date"], PlanNumber = (int)order["plan_number"] });
                Keep("/api/api/produce/addorders", order);
                return Welteno(true, "success");
            };
            routes["/api/api/produce/uploadqrcode"] = request =>
            {
                var codes = (JArray)request.Json;
                if (codes.Count == 0 || codes.Any(c => string.IsNullOrEmpty((string)c["qrcode"]) || FindProduct((string)c["product_code"]) == null)) return Welteno(false, "码为空或产品不存在");
                foreach (JToken code in codes) Keep("/api/api/produce/uploadqrcode", code);
                return Welteno(true, "success");
            };
            routes["/api/api/produce/finishorder"] = request =>
            {
                if (!Data.Orders.Any(o => o.OrderNo == request.Query["orderno"])) return Welteno(false, "工单不存在");
                Keep("/api/api/produce/finishorder", JObject.FromObject(request.Query.AllKeys.ToDictionary(k => k, k => request.Query[k])));
                return Welteno(true, "success");
            };
        }

        private void AddVeltevexAndEldeto()
        {
            Func<Request, object> synchronize = request => new
            {
                code = 200, msg = "成功",
                data = new
                {
                    agent = Data.Agents.Select(a => new { id = a.Code, name = a.Name, weixin = "", phone = "", idcard = "", province = "", city = "", area = "", zd1 = "" }),
                    product = Data.Products.Select(p => new { id = p.PartnerId, title = p.Name, pmaxnum = p.RelationPackages.Split(':')[0], price = "0" })
                }
            };
            Func<string, Func<Request, object>> upload = path => request =>
            {
                string[] codes = request.Field("code").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (codes.Length == 0 || codes.Length.ToString() != request.Field("num")) return new { code = 400, data = "防伪码为空或数量不符", msg = "失败" };
                if (!Data.Products.Any(p => p.Id == request.Field("proid") || p.PartnerId == request.Field("proid"))) return new { code = 404, data = "产品不存在", msg = "失败" };
                Keep(path, JObject.FromObject(request.Form));
                return new { code = 200, data = "上传成功" + codes.Length + "条", msg = "成功" };
            };
            foreach (var path in new[] { "/a/api/agent.php", "/index/index" }) routes[path] = synchronize;
            foreach (var path in new[] { "/a/api/fw.php", "/index/index/fw" }) routes[path] = upload(path);
            escaped.UnionWith(new[] { "/a/api/agent.php", "/index/index", "/a/api/fw.php", "/index/index/fw" });
        }

        private void AddVelvador()
        {
            routes["/velvador-admin/produce/updateProductDate"] = request =>
            {
                JToken upload = JToken.Parse((string)request.Json["jsonStr"] ?? "{}");
                var codes = upload["data"] as JArray;
                if (codes == null || codes.Count == 0 || codes.Any(c => string.IsNullOrEmpty((string)c["qrCode"]))) return new { code = 400, message = "生产数据为空", data = (object)null };
                Keep("/velvador-admin/produce/updateProductDate", upload);
                return new { code = 200, message = "上传成功" + codes.Count + "条", data = (object)null };
            };
        }

        private static object Yspt(string code, string message, object data = null)
        {
            return new { data, code, status = int.Parse(code), message };
        }

        private void AddYspt()
        {
            routes["/user/outsideLogin"] = request =>
            {
                JToken content;
                using (var aes = Aes.Create())
                {
                    aes.Key = Encoding.UTF8.GetBytes(AesKey);
                    aes.Mode = CipherMode.ECB;
                    byte[] bytes = Convert.FromBase64String((string)request.Json["data"]);
                    using (var decryptor = aes.CreateDecryptor())
                        content = JToken.Parse(Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length)));
                }
                string token = NewToken((string)content["phone"], (string)content["password"]);
                return token == null ? Yspt("401", "账号或密码错误") : Yspt("200", "登录成功", new { access_token = token });
            };
            Func<Request, bool> signedIn = request => tokens.Contains(request.Headers["access_token"] ?? "");
            routes["/boxGoodsRules/getByBoxNoAndGoodsBarCode"] = request =>
            {
                if (!signedIn(request)) return Yspt("401", "access_token无效");
                var box = Data.Boxes.FirstOrDefault(b => b.Code == (string)request.Json["boxNo"]);
                var goods = FindProduct((string)request.Json["goodsBarCode"]);
                if (box == null || goods == null) return Yspt("404", "箱子或商品不存在");
                return Yspt("200", "success", new
                {
                    caseGoodsRule = new { id = Data.Boxes.IndexOf(box) + 1, boxNo = box.Code, boxTypeName = box.Name, boxSpecs = goods.PackageSize },
                    caseGoodsInfo = new { id = Data.Products.IndexOf(goods) + 1, goodsName = goods.Name, binningCount = int.Parse(goods.RelationPackages.Split(':')[0]), goodsKey = goods.Id }
                });
            };
            routes["/packing/getInfoByBoxNo"] = request =>
            {
                if (!signedIn(request)) return Yspt("401", "access_token无效");
                string boxNo = (string)request.Json["boxNo"];
                JToken packed = KeptAt("/packing/add").LastOrDefault(p => (string)p["boxNo"] == boxNo);
                if (packed == null) return Yspt("404", "箱子未装箱:" + boxNo);
                return Yspt("200", "success", new { boxNo, goodsDetails = packed["goodsDetails"], count = packed["goodsDetails"].Sum(d => (int)d["count"]) });
            };
            routes["/packing/add"] = request =>
            {
                if (!signedIn(request)) return Yspt("401", "access_token无效");
                JToken packing = request.Json;
                if (!Data.Boxes.Any(b => b.Code == (string)packing["boxNo"])) return Yspt("404", "箱子不存在");
                var details = packing["goodsDetails"] as JArray;
                if (details == null || details.Count == 0 || details.Any(d => FindProduct((string)d["goodsBarCode"]) == null)) return Yspt("400", "装箱明细为空或商品不存在");
                Keep("/packing/add", packing);
                return Yspt("200", "装箱成功");
            };
        }
    }
}
