/*
 * Wraps two HTTP calls to one service whose base address the caller passes in. SynchronizeData
 * fetches agent and product lists, and PackingRelation posts one packing record as multipart form
 * fields. Both append a fixed path to webserviceurl, post through
 * RequestMethods.HttpRequestMultipartPostMethod, run the reply through UnicodeToString and
 * deserialize it with Json.NET into the nested response classes. Neither method throws: every
 * failure comes back as false, with a text in info. The two methods share no state and can be
 * called in any order.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;


namespace GarlaZa.DK
{
    public class InterfaceDockingEldeto
    {
        #region 同步企业基础数据

        #region internal
        /// <summary>
        /// Reply shape for SynchronizeData: code 200 marks success, and msg is copied to info
        /// whether or not the call succeeded.
        /// </summary>
        public class SynchronizeDataResponse
        {
            public int code { get; set; }
            public string msg { get; set; }
            public DataEntity data { get; set; }
        }

        public class DataEntity
        {
            //（1）agent：该经销商的信息，包括ID，null表示没有经销商，agent表示有经销商信息，相关属性说明如下：
            public AgentEntity[] agent { get; set; }
            //（2）product：该商户的产品，包括产品ID、title为产品名称、pmaxnum为最大收货数、price为单价，属
            //性说明如下：
            public ProductEntity[] product { get; set; }

        }

        public class AgentEntity
        {
            public string id { get; set; }
            public string name { get; set; }
            public string weixin { get; set; }
            public string phone { get; set; }
            public string idcard { get; set; }
            public string province { get; set; }
            public string city { get; set; }
            public string area { get; set; }
            public string zd1 { get; set; }
        }
        public class ProductEntity
        {
            public string id { get; set; }
            public string title { get; set; }
            public string pmaxnum { get; set; }
            public string price { get; set; }
        }


        #endregion

        /// <summary>
        /// 同步企业基础数据
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="agent"></param>
        /// <param name="product"></param>
        /// <param name="info"></param>
        public static bool SynchronizeData(string webserviceurl, out AgentEntity[] agent, out ProductEntity[] product, out string info)
        {
            // Out parameters must be assigned on every path, the catch included, so both start as
            // null and stay null unless a successful reply carries data.
            agent = null;
            product = null;
            string url = webserviceurl + "/index/index";
            try
            {
                // No form fields are sent here, and 1000000 is the timeout handed to
                // RequestMethods. The raw text passes through UnicodeToString before it is parsed.
                string responseValue = RequestMethods.HttpRequestMultipartPostMethod(url, 1000000).UnicodeToString();
                // Json.NET returns null for an empty or whitespace reply, which lands in the else
                // branch; malformed JSON throws and lands in the catch.
                SynchronizeDataResponse response = JsonConvert.DeserializeObject<SynchronizeDataResponse>(responseValue);
                if (response != null)
                {
                    bool success = response.code == 200;
                    // A 200 reply without a data object still returns true with agent and product
                    // left null, so callers must check both arrays for null.
                    if (success && response.data != null)
                    {
                        agent = response.data.agent;
                        product = response.data.product;
                    }
                    info = response.msg;
                    return success;
                }
                else
                {
                    info = "接口反馈的数据有误!" + responseValue;
                    return false;
                }
            }
            catch (Exception e)
            {
                info = e.Message;
                return false;
            }
        }
        #endregion

        #region 外箱物流关系绑定

        #region internal
        public class PackingRelationEntity
        {
            public string code { get; set; }
            public string proid { get; set; }
            public string ddno { get; set; }
            public string shdlid { get; set; }
            public string num { get; set; }
        }
        public class PackingRelationResponse
        {
            public int code { get; set; }
            public string data { get; set; }
            public string msg { get; set; }
        }
        #endregion
        /// <summary>
        /// 外箱物流关系绑定
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        public static bool PackingRelation(string webserviceurl, PackingRelationEntity entity, out string info)
        {
            string url = webserviceurl + "/index/index/fw";
            try
            {
                // The entity goes through EntityToDictionary, and the result is the third argument
                // of the multipart post.
                string responseValue = RequestMethods.HttpRequestMultipartPostMethod(url, 1000000, entity.EntityToDictionary()).UnicodeToString();
                // The raw reply is written to debug output before parsing, so it can be seen even
                // when deserialization then fails.
                DebugHelper.WriteLine(responseValue);
                PackingRelationResponse response = JsonConvert.DeserializeObject<PackingRelationResponse>(responseValue);
                if (response != null)
                {
                    // Both parts are joined with a space, and a null part adds nothing; for
                    // example data "ok" with a null msg gives "ok ".
                    info = response.data + " " + response.msg;
                    // Only body code 200 counts as success, but any other code still returns the
                    // server's text in info.
                    return response.code == 200;
                }
                else
                {
                    info = "接口反馈的数据有误!" + responseValue;
                    return false;
                }
            }
            catch (Exception e)
            {
                info = e.Message;
                return false;
            }
        }

        #endregion
    }
}
