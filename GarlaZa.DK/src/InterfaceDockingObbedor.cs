/*
 * Posts one middle-to-small code pairing with its scale as JSON to /api/DX/CollectMS and returns
 * the reply's Status, with Msg as info. It keeps no state, and exceptions become a false return
 * with their message in info.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;

namespace GarlaZa.DK
{
    public class InterfaceDockingObbedor
    {
        #region //01 - 大小码关系    2020-12-12
        public class PackingRelationEntity
        {
            public string MiddleCode { get; set; }
            public string SmallCode { get; set; }
            public string Scale { get; set; }
        }

        /// <summary>
        /// Reply envelope for CollectMS. Status alone is the result, with no numeric code check as
        /// in the Elladex envelope.
        /// </summary>
        public class PackingRelationResponse
        {
            public bool Status { get; set; }
            public string Msg { get; set; }
            public string Data { get; set; }
        }

        /// <summary>
        /// 大小箱关系
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool PackingRelation(string webserviceurl, PackingRelationEntity entity, out string info)
        {
            string url = webserviceurl + "/api/DX/CollectMS";
            try
            {
                //序列化参数对象,组织参数字符串
                var postData = Newtonsoft.Json.JsonConvert.SerializeObject(entity);

                //发起Post请求，返回实体对象
                string strResult = RequestMethods.HttpRequestPostMethod(url, 50000, "application/json", postData);
                // An empty reply deserializes to null and falls through to the error text below,
                // while malformed JSON throws into the catch.
                PackingRelationResponse resultResponse = JsonConvert.DeserializeObject<PackingRelationResponse>(strResult);

                if (resultResponse != null)
                {
                    // Msg is returned as info for both outcomes, so only the return value tells
                    // success from failure.
                    info = resultResponse.Msg;
                    return resultResponse.Status;
                }

                // The raw reply is appended so the caller can see what arrived instead of a valid
                // envelope.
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
    }
}
