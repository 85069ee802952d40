/*
 * Calls a second remote service through two endpoints that send no token. GetProduct posts a JSON
 * query and parses a product array from the reply. PackingRelation posts one packing-code record
 * through the multipart post helper. Both read the reply as ResultResponse and treat error_code 0
 * as success. Any other code, an unparsable reply or an exception is reported through info, with
 * null or false returned. No state is kept between calls.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;

namespace GarlaZa.DK
{
    public class InterfaceDockingZALDARIA
    {
        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ProductData[] GetProduct(string webserviceurl, ProductEntity entity, out string info)
        {
            info = "";
            string url = webserviceurl + "/api/getProduct";
            try
            {
                // Serialized as {"productId":...}; a null productId is sent as JSON null, since
                // Json.NET includes nulls by default.
                string content = JsonConvert.SerializeObject(entity);
                string returnString = RequestMethods.HttpRequestPostMethod(url, 1000000, "application/json",
                  content
                  );
                // returnString is kept so that a null parse can include the raw reply text in
                // info.
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(returnString
                );
                if (result != null)
                {
                    if (result.error_code == 0)
                    {
                        // data arrives untyped, so it is turned back into JSON text with ToString
                        // and parsed again as ProductData[]. A null data, or data that does not
                        // read as an array, throws into the catch.
                        return JsonConvert.DeserializeObject<ProductData[]>(result.data.ToString());
                    }
                    else
                    {
                        // Only the numeric code goes into info here; unlike PackingRelation, data
                        // is not included.
                        info = "错误代码:" + result.error_code.ToString();
                        return null;
                    }
                }
                else
                {
                    info = "接口反馈的数据有误!" + returnString;
                    return null;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 包装关系绑定
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool PackingRelation(string webserviceurl, PackingRelationEntity entity, out string info)
        {
            info = "";
            string url = webserviceurl + "/api/UploadLevel12";
            try
            {
                // The entity is flattened with EntityToDictionary and sent through
                // HttpRequestMultipartPostMethod, not as a JSON body like GetProduct.
                string returnString = RequestMethods.HttpRequestMultipartPostMethod(url, 1000000, entity.EntityToDictionary());
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(returnString
                );
                if (result != null)
                {
                    if (result.error_code == 0)
                    {
                        return true;
                    }
                    else
                    {
                        // data is formatted with its ToString, so whatever the server sent in data
                        // appears after the code, e.g. code 3 with text "x" gives the code 3
                        // followed by x.
                        info = string.Format("错误代码:{0};错误信息:{1}", result.error_code, result.data);
                        return false;
                    }
                }
                else
                {
                    info = "接口反馈的数据有误!" + returnString;
                    return false;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
                return false;
            }
        }

        #region 对外接口所有数据结构
        /// <summary>
        /// 查询产品的结果
        /// </summary>
        public class ResultResponse
        {
            /// <summary>
            /// 0 means success; any other value is treated as a failure code.
            /// </summary>
            public int error_code { get; set; }
            /// <summary>
            /// Kept as object because its use differs by caller: GetProduct re-parses it as the
            /// product array, and PackingRelation prints it in its error text.
            /// </summary>
            public object data { get; set; }
        }

        /// <summary>
        /// 产品查询参数
        /// </summary>
        public class ProductEntity
        {
            public string productId { get; set; }
        }

        /// <summary>
        /// 产品数据实体
        /// </summary>
        public class ProductData
        {
            public string productId { get; set; }
            public string productName { get; set; }
            //'一级的包装容量 (一级的组成)'
            public string PackageSize { get; set; }
            public string RelationPackages { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// 包装绑定的参数实体
        /// </summary>
        public class PackingRelationEntity
        {
            /// <summary>
            /// 产品唯一码
            /// </summary>
            public string SmallCode { get; set; }
            /// <summary>
            /// 包装码
            /// </summary>
            public string Code { get; set; }
            /// <summary>
            /// 父级包装码
            /// </summary>
            public string ParentCode { get; set; }
            /// <summary>
            /// Sent like the other fields, as a string value in the flattened form data.
            /// </summary>
            public string ProductCode { get; set; }
            /// <summary>
            /// 赋码时间
            /// </summary>
            public string CodeDate { get; set; }
            /// <summary>
            /// 产品生产日期
            /// </summary>
            public string ProduceDate { get; set; }
            /// <summary>
            /// 自定义订单号
            /// </summary>
            public string OrderNo { get; set; }
            /// <summary>
            /// 生产批次
            /// </summary>
            public string input_batch_no { get; set; }
        }
        #endregion
    }
}
