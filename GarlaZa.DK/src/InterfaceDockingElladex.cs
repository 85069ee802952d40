/*
 * Wraps a set of production endpoints of a remote web service that share one base URL. Each static
 * method appends its own path to webserviceurl and posts through
 * RequestMethods.HttpRequestMultipartPostMethod, in most cases with the request entity turned into
 * a dictionary by EntityToDictionary. It then deserializes the JSON reply with Newtonsoft.Json
 * into a typed envelope of _timestamp, _success, _code, _message and _data. A call counts as
 * successful only when _success is true and _code is 200. The methods share no state and need no
 * call order, and each one catches its own exceptions and reports through its out info parameter.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;

namespace GarlaZa.DK
{
    /// <summary>
    /// Holds only static methods and nested request and response classes. Response property names
    /// are what Json.NET matches against the reply's keys, so renaming one silently leaves that
    /// value at its default.
    /// </summary>
    public class InterfaceDockingElladex
    {
        #region 01-入库采集

        #region //01-新入库进度
        /// <summary>
        /// Request for one page of the progress list. page and size pick the page and purchaseCode
        /// narrows the list, and FindAll passes all three through EntityToDictionary.
        /// </summary>
        public class FindAllEntity
        {
            public int page { get; set; }
            public int size { get; set; }
            public string purchaseCode { get; set; }
        }

        /// <summary>
        /// Reply envelope for /production/findAll, of which FindAll reads _success, _code, _message
        /// and _data.
        /// </summary>
        public class FindAllResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public FindAllData _data { get; set; }
        }

        /// <summary>
        /// Paged result. content is the current page's rows and the count and flag fields describe
        /// paging over the whole result. DeetailsData and CollectionData repeat this layout and
        /// reuse FpageableData and SortData.
        /// </summary>
        public class FindAllData
        {
            public FcontentData[] content { get; set; }
            public FpageableData pageable { get; set; }
            public bool last { get; set; }
            public int totalPages { get; set; }
            public int totalElements { get; set; }
            public bool first { get; set; }
            public SortData sort { get; set; }
            public int numberOfElements { get; set; }
            public int size { get; set; }
            public int number { get; set; }
        }

        /// <summary>
        /// One row of the progress list, deserialized as-is. Its times are kept as strings, so
        /// their format is whatever the server sends.
        /// </summary>
        public class FcontentData
        {
            public int id { get; set; }
            public string collectedCode { get; set; }
            public string purchaseCode { get; set; }
            public int purchaseCount { get; set; }
            public int collectedCount { get; set; }
            public int state { get; set; }
            public string collectedTime { get; set; }
            public string commodityName { get; set; }
            public string commodityBarCode { get; set; }
            public string createTime { get; set; }
            public string siteCode { get; set; }
            public int status { get; set; }
        }

        /// <summary>
        /// Paging details echoed back by the server, shared by all three paged results in this
        /// class.
        /// </summary>
        public class FpageableData
        {
            public SortData sort { get; set; }
            public int pageSize { get; set; }
            public int pageNumber { get; set; }
            public int offset { get; set; }
            public bool paged { get; set; }
            public bool unpaged { get; set; }
        }

        public class SortData
        {
            public bool sorted { get; set; }
            public bool unsorted { get; set; }
        }


        /// <summary>
        /// 获取入库任务进度
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool FindAll(string webserviceurl, FindAllEntity entity, out FindAllData data, out string info)
        {
            // The path is appended to webserviceurl exactly as given with no slash handling, so
            // the base should not end in a slash.
            string sUrl = webserviceurl + "/production/findAll";
            // data is cleared before the try, so every path leaves it null unless the call
            // succeeds, including the exception path.
            data = null;
            try
            {
                // The entity goes through EntityToDictionary before posting, and 5000 is the same
                // argument passed by most posts in this class.
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                // Json.NET returns null for an empty reply body and throws on malformed JSON,
                // which the catch below turns into a false return.
                FindAllResponse resultResponse = JsonConvert.DeserializeObject<FindAllResponse>(strResult);

                // A null here means the body was empty. Valid JSON lacking these keys still gives
                // an object with defaults (_success false, _code 0), which the next check rejects.
                if (resultResponse != null)
                {
                    // Both conditions must hold: a reply of _success true with _code 500, or _code
                    // 200 with _success false, returns false.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    // info carries the server's _message on success and failure alike, so callers
                    // must use the return value to tell them apart.
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // _data is copied only on success, so a failed reply leaves data null even
                        // when the server sent one.
                        data = resultResponse._data;
                    }
                    return rslt;
                }

                // Only a reply that deserialized to null reaches this point; the raw body is
                // appended so the caller sees what came back.
                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                // Transport, parsing and conversion errors all end here, and only the exception
                // message reaches the caller.
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //02-新批量出库
        /// <summary>
        /// Request naming a site and a WMS purchase. GetWms answers it with a single record rather
        /// than a page.
        /// </summary>
        public class WMSEntity
        {
            public string siteCode { get; set; }
            public string WMSPurchase { get; set; }
        }

        public class WMSResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public WMSData _data { get; set; }
        }

        /// <summary>
        /// Single record from /production/getWms. details is a plain string here, so any structure
        /// inside it stays unparsed.
        /// </summary>
        public class WMSData
        {
            public int id { get; set; }
            public string purchaseCode { get; set; }
            public string details { get; set; }
            public string goodsName { get; set; }
            public int status { get; set; }
            public string siteCode { get; set; }
            public string createTime { get; set; }
            public string wmsCreateTime { get; set; }
            public string wmsCollectTime { get; set; }
        }


        /// <summary>
        /// 新批量出库
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool GetWms(string webserviceurl, WMSEntity entity, out WMSData data, out string info)
        {
            string sUrl = webserviceurl + "/production/getWms";
            // Cleared first, as in FindAll, so only a successful reply sets data.
            data = null;
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                WMSResponse resultResponse = JsonConvert.DeserializeObject<WMSResponse>(strResult);

                if (resultResponse != null)
                {
                    // Same success rule as FindAll: _success true together with _code 200.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // The record is handed over only on success; otherwise data remains null.
                        data = resultResponse._data;
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //03-单条出库
        /// <summary>
        /// Request for /production/findBySku, which identifies an item by sku within a site and WMS
        /// purchase.
        /// </summary>
        public class FindBySkuEntity
        {
            public string siteCode { get; set; }
            public string WMSPurchase { get; set; }
            public string sku { get; set; }
        }


        /// <summary>
        /// 单条出库
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool FindBySku(string webserviceurl, FindBySkuEntity entity, out int data, out string info)
        {
            string sUrl = webserviceurl + "/production/findBySku";
            // -1 is the value left on failure. A successful reply whose _data is null still yields
            // 0, because Convert.ToInt32 of a null object returns 0.
            data = -1;
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                // Uses the untyped ResultResponse, so a JSON number in _data arrives as a long and
                // a quoted value as a string.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(strResult);

                if (resultResponse != null)
                {
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // Convert.ToInt32 accepts both forms, e.g. 12 or "12" give 12. A
                        // non-numeric string throws FormatException and a number beyond int range
                        // throws OverflowException; both are caught and return false.
                        data = Convert.ToInt32(resultResponse._data);
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //04-采集防伪码
        /// <summary>
        /// Request for /production/checkFwm carrying a single code in fwCode.
        /// </summary>
        public class CheckFwmEntity
        {
            public string fwCode { get; set; }
        }

        /// <summary>
        /// Shared envelope for FindBySku, CheckFwm, Untie, NewGather and Storage. Each of them
        /// receives a scalar in _data, and because _data is typed object each method converts it
        /// itself.
        /// </summary>
        public class ResultResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public object _data { get; set; }
        }


        /// <summary>
        /// 采集防伪码
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool CheckFwm(string webserviceurl, CheckFwmEntity entity, out string info)
        {
            // Has no data out parameter: the server's answer is folded into the return value.
            string sUrl = webserviceurl + "/production/checkFwm";
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(strResult);

                if (resultResponse != null)
                {
                    // The call-level check comes first; the boolean answer in _data only matters
                    // once it passes.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // On a successful call the server's boolean becomes the result, so false
                        // means either a failed call or an answer of false, with _message in info
                        // either way. A null _data gives false, and a string other than true or
                        // false throws into the catch.
                        rslt = Convert.ToBoolean(resultResponse._data);
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //05-通过mpc推送商品明细
        /// <summary>
        /// Request for /production/product, naming a WMS purchase and a product SKU.
        /// </summary>
        public class ProductEntity
        {
            public string WMSPurchase { get; set; }
            public string productSku { get; set; }
        }

        public class ProductResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public ProductData _data { get; set; }
        }

        /// <summary>
        /// Single product record. A reply whose _data is an array fails deserialization and is
        /// reported through the catch as false.
        /// </summary>
        public class ProductData
        {
            public string productSku { get; set; }
            public string productName { get; set; }
            public int purchaseCount { get; set; }
        }


        /// <summary>
        /// 根据订单号查询需要的商品
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Product(string webserviceurl, ProductEntity entity, out ProductData data, out string info)
        {
            string sUrl = webserviceurl + "/production/product";
            data = null;
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                ProductResponse resultResponse = JsonConvert.DeserializeObject<ProductResponse>(strResult);

                if (resultResponse != null)
                {
                    // Same success rule; data is filled from _data only when it holds.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        data = resultResponse._data;
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //06-UPC解绑
        public class UntieEntity
        {
            public string purchaseCode { get; set; }
            public string barCode { get; set; }
        }


        /// <summary>
        /// 解绑
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Untie(string webserviceurl, UntieEntity entity, out string info)
        {
            // Posts purchaseCode and barCode from UntieEntity to /production/untie.
            string sUrl = webserviceurl + "/production/untie";
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(strResult);

                if (resultResponse != null)
                {
                    // Same two-part check; a failed call returns false before _data is looked at.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // Same conversion as CheckFwm: the server's boolean answer decides the
                        // result, and a null _data reads as false.
                        rslt = Convert.ToBoolean(resultResponse._data);
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //07-入库商品采集明细
        /// <summary>
        /// page and size are ints here, while CollectionEntity sends the same fields as strings.
        /// </summary>
        public class DeetailsEntity
        {
            public int page { get; set; }
            public int size { get; set; }
            public string WMSPurchase { get; set; }
        }

        public class DeetailsResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public DeetailsData _data { get; set; }
        }

        public class DeetailsData
        {
            /// <summary>
            /// The page's records, an array as in FindAllData.content.
            /// </summary>
            public DcontentData[] content { get; set; }
            public FpageableData pageable { get; set; }
            public int totalElements { get; set; }
            public bool last { get; set; }
            public int totalPages { get; set; }
            public int number { get; set; }
            public int size { get; set; }
            public SortData sort { get; set; }
            public int numberOfElements { get; set; }
            public bool first { get; set; }
        }

        /// <summary>
        /// One detail row, with its counts as ints. A fractional number in the reply makes Json.NET
        /// throw, which ends in the catch.
        /// </summary>
        public class DcontentData
        {
            public int amount { get; set; }
            public string productName { get; set; }
            public string productCode { get; set; }
            public int collectionNumber { get; set; }
        }


        /// <summary>
        /// 入库商品采集明细
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Deetails(string webserviceurl, DeetailsEntity entity, out DeetailsData data, out string info)
        {
            string sUrl = webserviceurl + "/production/deetails";
            // Cleared first so a failure never leaves an earlier page visible to the caller.
            data = null;
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                DeetailsResponse resultResponse = JsonConvert.DeserializeObject<DeetailsResponse>(strResult);

                if (resultResponse != null)
                {
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // The whole page object is returned, including its paging fields, so the
                        // caller can work out whether further pages exist from last or totalPages.
                        data = resultResponse._data;
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //08-单条入库商品采集明细
        /// <summary>
        /// Every field is a string, including page and size. The four time-range fields are passed
        /// through EntityToDictionary unchanged, so their format is whatever the caller supplies.
        /// </summary>
        public class CollectionEntity
        {
            public string page { get; set; }
            public string size { get; set; }
            public string purchaseCode { get; set; }
            public string barCode { get; set; }
            public string commodityName { get; set; }
            public string purchaseStartTime { get; set; }
            public string purchaseOverTime { get; set; }
            public string storageStartTime { get; set; }
            public string storageOverTime { get; set; }
        }

        public class CollectionResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public CollectionData _data { get; set; }
        }

        /// <summary>
        /// Paged result with the same paging fields as DeetailsData.
        /// </summary>
        public class CollectionData
        {
            /// <summary>
            /// The page's records, an array as in DeetailsData.content.
            /// </summary>
            public CcontentData[] content { get; set; }
            public FpageableData pageable { get; set; }
            public int totalElements { get; set; }
            public bool last { get; set; }
            public int totalPages { get; set; }
            public int number { get; set; }
            public int size { get; set; }
            public SortData sort { get; set; }
            public int numberOfElements { get; set; }
            public bool first { get; set; }
        }

        /// <summary>
        /// One collection row. Its int fields must be numbers in the reply or Json.NET throws,
        /// which ends in the catch.
        /// </summary>
        public class CcontentData
        {
            public int id { get; set; }
            public string purchaseCode { get; set; }
            public string collectedCode { get; set; }
            public string barCode { get; set; }
            public string commodityName { get; set; }
            public string commodityUrl { get; set; }
            public string commoditySpecification { get; set; }
            public string sourceArea { get; set; }
            public string companyName { get; set; }
            public string companyUrl { get; set; }
            public string companyArea { get; set; }
            public string blockChainOn { get; set; }
            public string blockChain { get; set; }
            public string purchaseTime { get; set; }
            public string storageTime { get; set; }
            public string createTime { get; set; }
            public string commodityBarCode { get; set; }
            public int onionCodeId { get; set; }
            public int serialNumberBackUp { get; set; }
            public int status { get; set; }
            public string beginNum { get; set; }
            public string endNum { get; set; }
        }


        /// <summary>
        /// 单条入库商品采集明细
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Collection(string webserviceurl, CollectionEntity entity, out CollectionData data, out string info)
        {
            string sUrl = webserviceurl + "/production/collection";
            // Same clearing of data before the request as the other paged queries.
            data = null;
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                CollectionResponse resultResponse = JsonConvert.DeserializeObject<CollectionResponse>(strResult);

                if (resultResponse != null)
                {
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // Set only on success, so a failed reply leaves data null.
                        data = resultResponse._data;
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //09-新的入库采集
        /// <summary>
        /// Request for /production/newGather, with fwmS sent as a single string field.
        /// </summary>
        public class NewGatherEntity
        {
            public string WMSPurchase { get; set; }
            public string productSku { get; set; }
            public string fwmS { get; set; }
        }

        /// <summary>
        /// 新的入库采集
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool NewGather(string webserviceurl, NewGatherEntity entity, out string info)
        {
            string sUrl = webserviceurl + "/production/newGather";
            try
            {
                var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(entity);

                // Passes 80000 where the other entity posts pass 5000; the request is otherwise
                // built the same way, from EntityToDictionary.
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 80000, entity.EntityToDictionary());
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(strResult);

                if (resultResponse != null)
                {
                    // Same success rule as the other calls in this class.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // As in CheckFwm, a successful call returns the server's boolean, and a
                        // null _data reads as false.
                        rslt = Convert.ToBoolean(resultResponse._data);
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //10-入库
        /// <summary>
        /// Request for /production/storage, naming a site, a WMS purchase and a product SKU.
        /// </summary>
        public class StorageEntity
        {
            public string siteCode { get; set; }
            public string WMSPurchase { get; set; }
            public string productSku { get; set; }
        }

        /// <summary>
        /// 入库
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Storage(string webserviceurl, StorageEntity entity, out string info)
        {
            string sUrl = webserviceurl + "/production/storage";
            try
            {
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 5000, entity.EntityToDictionary());
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(strResult);

                if (resultResponse != null)
                {
                    // Same two-part success rule.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // Same boolean conversion as CheckFwm and Untie.
                        rslt = Convert.ToBoolean(resultResponse._data);
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region 末-获取用户的仓库信息
        /// <summary>
        /// Envelope whose _data is an array, unlike the single-object and paged envelopes above.
        /// </summary>
        public class WarehouseResponse
        {
            public string _timestamp { get; set; }
            public bool _success { get; set; }
            public int _code { get; set; }
            public string _message { get; set; }
            public WarehouseData[] _data { get; set; }
        }
        public class WarehouseData
        {
            public int id { get; set; }
            public string url { get; set; }
            public string siteCode { get; set; }
            public string customerCode { get; set; }
            public string secret { get; set; }
            public string warehouseName { get; set; }
            public int status { get; set; }
        }

        /// <summary>
        /// 获取用户的仓库信息
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool GetWarehouse(string webserviceurl, out WarehouseData[] datas, out string info)
        {
            // Cleared before the request so any failure leaves datas null.
            datas = null;
            string sUrl = webserviceurl + "/production/getWarehouse";
            try
            {
                // Sends no entity dictionary, and passes 10000 instead of the 5000 used by most
                // other calls.
                string strResult = RequestMethods.HttpRequestMultipartPostMethod(sUrl, 10000);
                WarehouseResponse resultResponse = JsonConvert.DeserializeObject<WarehouseResponse>(strResult);

                if (resultResponse != null)
                {
                    // Same success rule as the entity-based calls.
                    var rslt = resultResponse._success && resultResponse._code == 200;
                    info = resultResponse._message;
                    if (rslt)
                    {
                        // An empty array from the server passes through unchanged, so callers must
                        // handle both null (failure) and zero length.
                        datas = resultResponse._data;
                    }
                    return rslt;
                }

                info = "接口反馈的数据有误!" + strResult;
                return false;
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #endregion

    }

}
