/*
 * Client for a production-order service. It downloads products, packing relations, teams and
 * orders, and it uploads orders, packing codes and order completion counts. Each method appends a
 * fixed path to webserviceurl, sends through RequestMethods and reads the reply into
 * ResultResponse, where status_code 200 marks success. For downloads, the data field is written
 * back to JSON text and deserialized a second time into the typed array. Download methods return
 * null and upload methods return false on any failure; info holds the server message, or a fixed
 * text plus the exception message.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;

namespace GarlaZa.DK
{
    public class InterfaceDockingWelteno
    {
        #region 返回码定义

        /// <summary>
        /// Common envelope of every reply. data is declared as object, so Json.NET fills it with a
        /// JSON token that the download methods re-read as a typed array.
        /// </summary>
        public class ResultResponse
        {
            public int status_code { get; set; }
            public string message { get; set; }
            public object data { get; set; }
        }

        #region 下载产品信息

        /// <summary>
        /// Base of ProductVo, and also the element type that DownloadTeams returns.
        /// </summary>
        public class BaseInfoVo
        {
            public int id { get; set; }
            public string code { get; set; }
            public string name { get; set; }
        }

        [Serializable]
        public class ProductVo: BaseInfoVo
        {
            public string short_code { get; set; }
            public string product_des { get; set; }
        }

        #endregion

        #region 下载包装关系

        /// <summary>
        /// Json.NET matches these properties to reply keys by name, so renaming one stops that
        /// field from being filled.
        /// </summary>
        public class ProductRelationVo
        {
            public int id { get; set; }
            public string product_code { get; set; }
            public string product_name { get; set; }
            public string packing_unit_code { get; set; }
            public string packing_unit_name { get; set; }
            public int packing_unit_levle { get; set; }
            public int child_quantity { get; set; }
        }
        #endregion

        #region 上传工单

        /// <summary>
        /// Serialized as-is by UpLoadOrderInfo. plan_date and period_date are strings here, so the
        /// caller chooses their format.
        /// </summary>
        public class AddProduceOrderCmd
        {
            public string orderno { get; set; }
            public string batchno { get; set; }
            public string product_code { get; set; }
            public string line_code { get; set; }
            public string team_code { get; set; }
            public string plan_date { get; set; }
            public string period_date { get; set; }
            public int plan_number { get; set; }
            public string create_user { get; set; }
        }
        #endregion

        #region 上传包装数据

        /// <summary>
        /// One element of the array that UpLoadProduction posts; the property names become the JSON
        /// keys.
        /// </summary>
        public class UploadQrCodeCmd
        {
            public string orderno { get; set; }
            public string batchno { get; set; }
            public string product_code { get; set; }
            public string qrcode { get; set; }
            public int packing_unit_levle { get; set; }
            public int child_relation { get; set; }
            public string parent_qrcode { get; set; }
            public string create_user { get; set; }
            public string produce_time { get; set; }
        }

        public class DistinctQrCodeVo
        {
            public string orderno { get; set; }
            public string batchno { get; set; }
            public string product_code { get; set; }
            public string qrcode { get; set; }
            public int packing_unit_levle { get; set; }
            public string parent_qrcode { get; set; }
            public string distinct_orderno { get; set; }
            public string distinct_batchno { get; set; }
            public string distinct_product_code { get; set; }
            public string distinct_qrcode { get; set; }
            public int distinct_packing_unit_levle { get; set; }
            public string distinct_parent_qrcode { get; set; }
        }
        #endregion

        #region 获取生产工单数据

        /// <summary>
        /// Element type of DownloadOrders.
        /// </summary>
        public class ProduceOrderVo
        {
            public string line_code { get; set; }
            public string line_name { get; set; }
            public string factory_code { get; set; }
            public string factory_name { get; set; }
            public string workshop_code { get; set; }
            public string workshop_name { get; set; }
            public string team_code { get; set; }
            public string team_name { get; set; }
            public string orderno { get; set; }
            public string batchno { get; set; }
            public string product_code { get; set; }
            public string product_name { get; set; }
            /// <summary>
            /// Typed as DateTime, so a reply value that Json.NET cannot read as a date, or a null
            /// one, makes the whole download fail through the catch.
            /// </summary>
            public DateTime plan_date { get; set; }
            public DateTime period_date { get; set; }
            public string packing_number { get; set; }
            public string packing_unit { get; set; }
            public int packing_level { get; set; }
            public int plan_number { get; set; }
        }
        #endregion
        #endregion

        #region 下载产品信息

        /// <summary>
        /// 下载产品信息
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="info"></param>
        public static ProductVo[] DownloadProducts(string webserviceurl, string keyword, out string info)
        {
            // keyword is appended as given, and a null keyword leaves the keyword= parameter
            // empty.
            string url = webserviceurl + "/api/api/base/getproducts?keyword=" + keyword;
            // Stays null on every failure path, so callers tell failure from success by a null
            // return; info is set in both cases.
            ProductVo[] products = null;
            try
            {
                // 50000 is the timeout passed to RequestMethods.HttpRequestGetMethod.
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 50000, "application/json");
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                // An empty reply deserializes to null and gets the fixed failure text, and
                // products stays null.
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // info gets the server message even on success, so a non-empty info does
                        // not by itself mean failure.
                        info = resultResponse.message;
                        // data.ToString() writes the token back to JSON text for the second pass.
                        // A 200 reply with null data throws here, and the catch returns null with
                        // the failure text. An empty data array gives an empty array, not null.
                        products = JsonConvert.DeserializeObject<ProductVo[]>(resultResponse.data.ToString());
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "获取产品列表失败！";
                }
            }
            catch (Exception e)
            {
                info = "获取产品列表失败," + e.Message;
            }
            return products;
        }

        #endregion

        #region 下载产品包装关系

        /// <summary>
        /// 下载产品包装关系
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="info"></param>
        public static ProductRelationVo[] DownloadProductRelations(string webserviceurl, string keyword, out string info)
        {
            // Same query-string rule as DownloadProducts: a null keyword leaves the parameter
            // empty.
            string url = webserviceurl + "/api/api/base/getproductrelation?keyword=" + keyword;
            ProductRelationVo[] productRelations = null;
            try
            {
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 50000, "application/json");
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        // Same two-pass parsing as DownloadProducts, into ProductRelationVo; a 200
                        // reply with null data ends in the catch.
                        productRelations = JsonConvert.DeserializeObject<ProductRelationVo[]>(resultResponse.data.ToString());
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "获取产品包装关系失败！";
                }
            }
            catch (Exception e)
            {
                info = "获取包装关系失败," + e.Message;
            }
            return productRelations;
        }

        #endregion

        #region 下载班组信息

        /// <summary>
        /// 下载班组信息
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="info"></param>
        public static BaseInfoVo[] DownloadTeams(string webserviceurl, string keyword, out string info)
        {
            string url = webserviceurl + "/api/api/base/getteam?keyword=" + keyword;
            BaseInfoVo[] teams = null;
            try
            {
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 50000, "application/json");
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        // Teams are read as BaseInfoVo, so only id, code and name are kept from
                        // each element.
                        teams = JsonConvert.DeserializeObject<BaseInfoVo[]>(resultResponse.data.ToString());
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "下载班组失败！";
                }
            }
            catch (Exception e)
            {
                info = "下载班组失败," + e.Message;
            }
            return teams;
        }
        #endregion

        #region 获取工单信息

        /// <summary>
        /// 获取工单信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="lineCode"></param>
        /// <param name="info"></param>
        public static ProduceOrderVo[] DownloadOrders(string webserviceurl, string orderNo, string lineCode, out string info)
        {
            // orderNo and lineCode are inserted as given, and a null value leaves that parameter
            // empty.
            string url = webserviceurl + "/api/api/produce/getorders?orderno=" + orderNo + "&linecode=" + lineCode;
            ProduceOrderVo[] produceOrders = null;
            try
            {
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 50000, "application/json");
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        // Every element's plan_date and period_date must parse as dates, or the
                        // whole array fails and null is returned.
                        produceOrders = JsonConvert.DeserializeObject<ProduceOrderVo[]>(resultResponse.data.ToString());
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "下载工单失败！";
                }
            }
            catch (Exception e)
            {
                info = "下载工单失败," + e.Message;
            }
            return produceOrders;
        }

        #endregion

        #region 工单完成

        /// <summary>
        /// 工单完成
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="batchNo"></param>
        /// <param name="productCode"></param>
        /// <param name="uploadLv1Count"></param>
        /// <param name="uploadLv2Count"></param>
        /// <param name="uploadLv3Count"></param>
        /// <param name="uploadLv4Count"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool CompletionOrders(string webserviceurl, string orderNo, string batchNo, string productCode, int uploadLv1Count, int uploadLv2Count, int uploadLv3Count, int uploadLv4Count, out string info)
        {
            // This completion call is a GET with everything in the query string. Counts are
            // formatted as plain integers: for example, 120, 12, 1 and 0 give
            // upload_l1_number=120&upload_l2_number=12&upload_l3_number=1&upload_l4_number=0.
            string url = string.Format("{0}/api/api/produce/finishorder?orderno={1}&batchno={2}&product_code={3}&upload_l1_number={4}&upload_l2_number={5}&upload_l3_number={6}&upload_l4_number={7}",
                webserviceurl, orderNo, batchNo, productCode, uploadLv1Count, uploadLv2Count, uploadLv3Count, uploadLv4Count);

            // Only a status_code of 200 sets this to true, so an empty reply or an exception
            // returns false.
            bool ret = false;
            try
            {
                // Same 50000 timeout as the downloads; the reply's data field is not read.
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 50000, "application/json");
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        ret = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "完成工单失败！";
                }
            }
            catch (Exception e)
            {
                info = "完成工单失败," + e.Message;
            }
            return ret;
        }
        #endregion

        #region 上传生产数据

        /// <summary>
        /// 上传生产数据
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="info"></param>
        public static bool UpLoadProduction(string webserviceurl, UploadQrCodeCmd[] qrCodeCmds, out string info)
        {
            string url = webserviceurl + "/api/api/produce/uploadqrcode";
            bool ret = false;
            try
            {
                // The whole array goes in one request as a JSON array, and a null array is
                // serialized as null.
                string s = JsonConvert.SerializeObject(qrCodeCmds);
                // This is RequestMethods.HttpRequestPostMethod, called with no header dictionary,
                // not the local copy in the Velvador client.
                string responseValue = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", s);
                // An empty reply deserializes to null and gets the fixed failure text.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // info gets the server message on success too.
                        info = resultResponse.message;
                        ret = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "上传生产数据失败！";
                }
            }
            catch (Exception e)
            {
                info = "上传生产数据失败," + e.Message;
            }
            return ret;

        }
        #endregion

        #region 上传工单信息

        /// <summary>
        /// 上传工单信息
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpLoadOrderInfo(string webserviceurl, AddProduceOrderCmd qrCodeCmds, out string info)
        {
            string url = webserviceurl + "/api/api/produce/addorders";
            bool ret = false;
            try
            {
                // A single order, serialized as a JSON object rather than an array.
                string s = JsonConvert.SerializeObject(qrCodeCmds);
                // Posted with a timeout of 100000 and no header dictionary, like UpLoadProduction.
                string responseValue = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", s);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(responseValue);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // On success info still carries the server message; only the return value
                        // signals the outcome.
                        info = resultResponse.message;
                        ret = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "上传工单信息失败！";
                }
            }
            catch (Exception e)
            {
                info = "上传工单信息失败," + e.Message;
            }
            return ret;
        }
        #endregion
    }
}
