/*
 * Client for the same two operations as the Eldeto client, against a different base path.
 * SynchronizeData fetches agent and product lists, and PackingRelation posts one packing record as
 * multipart form fields. Each method appends a .php path to webserviceurl, posts through
 * RequestMethods.HttpRequestMultipartPostMethod, runs the reply through UnicodeToString and
 * deserializes it with Json.NET. Failures come back as false with a text in info, never as
 * exceptions. The nested classes are separate types from the like-named Eldeto ones, so objects
 * cannot be passed between the two clients.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;


namespace GarlaZa.DK
{
    public class InterfaceDockingVeltevex
    {
        #region 同步企业基础数据

        #region internal
        /// <summary>
        /// Reply of SynchronizeData: code 200 is success, and msg becomes info either way.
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
            // Assigned first because out parameters must be set on the catch path too; both stay
            // null unless a 200 reply carries data.
            agent = null;
            product = null;
            string url = webserviceurl + "/a/api/agent.php";
            try
            {
                // Posts with no form fields; 1000000 is the timeout passed to RequestMethods.
                string responseValue = RequestMethods.HttpRequestMultipartPostMethod(url, 1000000).UnicodeToString();
                // An empty reply deserializes to null and goes to the else branch; invalid JSON
                // throws into the catch.
                SynchronizeDataResponse response = JsonConvert.DeserializeObject<SynchronizeDataResponse>(responseValue);
                if (response != null)
                {
                    bool success = response.code == 200;
                    // A 200 reply with no data object still returns true and leaves both arrays
                    // null.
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
        /// <summary>
        /// This reply has no msg field, so info carries only data.
        /// </summary>
        public class PackingRelationResponse
        {
            public int code { get; set; }
            public string data { get; set; }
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
            string url = webserviceurl + "/a/api/fw.php";
            try
            {
                // The entity is converted by EntityToDictionary and sent as the third argument of
                // the multipart post.
                string responseValue = RequestMethods.HttpRequestMultipartPostMethod(url, 1000000, entity.EntityToDictionary()).UnicodeToString();
                PackingRelationResponse response = JsonConvert.DeserializeObject<PackingRelationResponse>(responseValue);
                if (response != null)
                {
                    // info is data alone, so a reply with no data field sets info to null even
                    // though it parsed.
                    info = response.data;
                    // Only code 200 counts as success.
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
