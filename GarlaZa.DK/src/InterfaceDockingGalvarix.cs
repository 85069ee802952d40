/*
 * Calls a remote service under /api/YS. GetProducts fetches one page of products with a GET and
 * returns the parsed array. The two PackingRelation overloads post a list of code hierarchies as
 * one JSON array to the same AddCode endpoint. Replies use a Status, Msg, Data envelope whose Data
 * is untyped, so GetProducts parses it a second time from its text. No state is shared, and every
 * method catches its exceptions and reports through out info.
 */
using HandyFrame;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GarlaZa.DK
{
    public class InterfaceDockingGalvarix
    {
        #region //01-获取产品
        /// <summary>
        /// Envelope for every reply in this class. Status alone decides success, with no numeric
        /// code check, and Data is left for each method to interpret.
        /// </summary>
        public class ResultResponse
        {
            public bool Status { get; set; }
            public string Msg { get; set; }
            public object Data { get; set; }
        }

        public class ProductData
        {
            public string PKID { get; set; }
            public string ProductFullName { get; set; }
            public string ProductNO { get; set; }
            public string ProductSeries { get; set; }
            public string ProductStandard { get; set; }
            public string ProductQty { get; set; }
        }

        public static ProductData[] GetProducts(string webserviceurl, int index, int size, out string info)
        {
            // Failure is signalled by a null return rather than a bool, with the reason in info;
            // on success info holds the server's Msg.
            ProductData[] data = null;
            try
            {
                // index and size go into the query string as plain numbers, e.g. index 2 and size
                // 50 give ?index=2&size=50. The reply is deserialized straight from the GET
                // result.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(HandyFrame.Interface.RequestMethods.HttpRequestGetMethod($"{webserviceurl}/api/YS/GetProducts?index={index}&size={size}", 50000, "application/json"));
                if (resultResponse != null)
                {
                    if (resultResponse.Status)
                    {
                        info = resultResponse.Msg;
                        // Data arrives as a Json.NET value whose ToString yields JSON text, which
                        // is parsed again into ProductData[]. If Status is true but Data is null,
                        // ToString throws and the catch returns null with the failure text.
                        data = JsonConvert.DeserializeObject<ProductData[]>(resultResponse.Data.ToString());
                    }
                    else
                    {
                        info = resultResponse.Msg;
                    }
                }
                else
                {
                    // Only a reply that deserialized to null gets this fixed message; a false
                    // Status uses the server's Msg instead.
                    info = "获取产品列表失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取产品列表失败," + ex.Message;
            }
            return data;
        }
        #endregion

        #region //02-上传大小箱关系
        /// <summary>
        /// Three-level hierarchy: one BigCode holds MiddleCodeList entries, each holding
        /// SmallCodeList entries. Json.NET writes these exact property names, so renaming one
        /// changes the JSON sent.
        /// </summary>
        public class PackingRelationEntity
        {
            public string BigCode { get; set; }
            public string ScaleStr { get; set; }
            public int FKProductID { get; set; }
            public string ProductNO { get; set; }
            public MiddleCodeEntity[] MiddleCodeList { get; set; }
        }

        public class MiddleCodeEntity
        {
            public string MiddleCode { get; set; }
            public SmallCodeEntity[] SmallCodeList { get; set; }
        }

        public class SmallCodeEntity
        {
            public string SmallCode { get; set; }
            public string FWPwd { get; set; }
        }


        /// <summary>
        /// 大小箱关系
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool PackingRelation(string webserviceurl, List<PackingRelationEntity> entity, out string info)
        {
            var url = $"{webserviceurl}/api/YS/AddCode";
            // info starts empty, so a success without Data returns true with an empty info.
            info = "";
            try
            {
                // The whole list is serialized as one JSON array and sent in a single POST.
                var postdata = JsonConvert.SerializeObject(entity);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(HandyFrame.Interface.RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", postdata));
                if (resultResponse != null && resultResponse.Status)
                {
                    if (resultResponse.Data != null)
                    {
                        // On success info carries Data's text rather than Msg.
                        info = resultResponse.Data.ToString();
                    }
                    return true;
                }
                else
                {
                    // A null reply and a false Status both return false; only a false Status
                    // carries the server's Msg.
                    info = resultResponse != null ? resultResponse.Msg : "接口反馈的数据有误!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion

        #region //03-上传大小箱关系
        /// <summary>
        /// Two-level variant with no middle level: SmallCodeList hangs directly off BigCode. It
        /// goes to the same AddCode URL as the three-level form, and only the JSON body differs.
        /// </summary>
        public class SmallPackingRelationEntity
        {
            public string BigCode { get; set; }
            public string ScaleStr { get; set; }
            public int FKProductID { get; set; }
            public string ProductNO { get; set; }
            public SmallCodeEntity[] SmallCodeList { get; set; }
        }


        /// <summary>
        /// 三段码
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool PackingRelation(string webserviceurl, List<SmallPackingRelationEntity> entity, out string info)
        {
            // Same endpoint as the three-level overload. The compiler picks between the two
            // overloads by the list's element type.
            var url = $"{webserviceurl}/api/YS/AddCode";
            info = "";
            try
            {
                var postdata = JsonConvert.SerializeObject(entity);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(HandyFrame.Interface.RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", postdata));
                if (resultResponse != null && resultResponse.Status)
                {
                    if (resultResponse.Data != null)
                    {
                        info = resultResponse.Data.ToString();
                    }
                    return true;
                }
                else
                {
                    info = resultResponse != null ? resultResponse.Msg : "接口反馈的数据有误!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }
        #endregion
    }
}
