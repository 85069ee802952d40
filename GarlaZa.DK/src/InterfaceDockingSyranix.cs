/*
 * Client for a token-based service. Login exchanges a client id and secret for a token,
 * Getproducts lists products with that token, and PackingRelation posts a signed batch of packing
 * codes. The token from Login is the only state the caller carries between calls, so Login has to
 * succeed first. Each method sends through RequestMethods, deserializes the reply with Json.NET
 * and treats a body code equal to ResponseCodes.Success as success. Any other outcome becomes
 * false with a text in info instead of an exception. PackingRelation signs the token together with
 * a timestamp through Encryption.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GarlaZa.DK
{
    public class InterfaceDockingSyranix
    {
        #region 登录
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="clientId"></param>
        /// <param name="clientScreat"></param>
        /// <param name="token"></param>
        /// <param name="info"></param>
        public static bool Login(string webserviceurl, string clientId, string clientScreat, out string token, out string info)
        {
            // Both outputs start empty, so a failed call leaves token as an empty string rather
            // than null.
            token = "";
            info = "";
            // The credentials travel in the query string of a GET request, inserted as given.
            string url = webserviceurl + "/app/api/login?clientId=" + clientId + "&clientScreat=" + clientScreat;
            try
            {
                // 100000 is the timeout and "application/json" the content type handed to
                // RequestMethods.HttpRequestGetMethod; no body is sent.
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 100000, "application/json");
                LoginResponse loginResponse = JsonConvert.DeserializeObject<LoginResponse>(responseValue);
                if (loginResponse != null)
                {
                    // code is the code field inside the JSON body, not the HTTP status, and any
                    // body code other than 200 leaves token empty.
                    if (loginResponse.code == ResponseCodes.Success)
                    {
                        token = loginResponse.token;
                        return true;
                    }
                    else
                    {
                        // For example, a body with code 403 and msg "denied" gives info
                        // "错误代码:403;返回说明:denied".
                        info = string.Format("错误代码:{0};返回说明:{1}", loginResponse.code, loginResponse.msg);
                        return false;
                    }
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

        #region 获取产品
        /// <summary>
        /// Reply shape read by Login and also by PackingRelation, which looks only at code and msg.
        /// </summary>
        public class LoginResponse
        {
            public int code { get; set; }
            public string msg { get; set; }
            public int expire { get; set; }
            public string token { get; set; }
        }
        /// <summary>
        /// 获取产品
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="token"></param>
        /// <param name="info"></param>
        public static bool Getproducts(string webserviceurl, string token, int count, out ProductData[] products, out string info)
        {
            // products stays null on every failure path, so a null array together with a false
            // return means the call failed.
            products = null;
            info = "";
            // count is sent as limit, and here the token rides in the query string.
            string url = string.Format("{0}/app/api/getProductList?token={1}&limit={2}", webserviceurl, token, count);
            try
            {
                string responseValue = RequestMethods.HttpRequestGetMethod(url, 100000, "application/json");
                ProductResponse productResponse = JsonConvert.DeserializeObject<ProductResponse>(responseValue);
                if (productResponse != null)
                {
                    if (productResponse.code == ResponseCodes.Success)
                    {
                        // A success code with no page object is treated as malformed data.
                        if (productResponse.page != null)
                        {
                            // When the server reports more items than fit in one page, the request
                            // is repeated once with limit set to totalCount. For example,
                            // totalCount 250 with pageSize 20 leads to a second call with
                            // limit=250, which returns every item in one list. A server that caps
                            // its page below that answers with the capped list.
                            if (productResponse.page.totalCount > productResponse.page.pageSize && count < productResponse.page.totalCount)
                            {
                                // The retry passes totalCount as count, so count < totalCount is
                                // false on the next pass unless the server then reports a larger
                                // total. The out values are whatever the retry sets.
                                return Getproducts(webserviceurl, token, productResponse.page.totalCount, out products, out info);
                            }
                            else
                            {
                                // list is null if the reply has none, and the call still returns
                                // true.
                                products = productResponse.page.list;
                                return true;
                            }
                        }
                        else
                        {
                            info = "接口反馈的数据有误!" + responseValue;
                            return false;
                        }
                    }
                    else
                    {
                        info = string.Format("错误代码:{0};返回说明:{1}", productResponse.code, productResponse.msg);
                        return false;
                    }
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

        public class ProductResponse
        {
            public int code { get; set; }
            public string msg { get; set; }
            public ProductList page { get; set; }
        }
        /// <summary>
        /// Paging block of the product reply; Getproducts reads only totalCount, pageSize and list.
        /// </summary>
        public class ProductList
        {
            public int totalCount { get; set; }
            public int pageSize { get; set; }
            public int totalPage { get; set; }
            public int currPage { get; set; }
            public ProductData[] list { get; set; }
        }
        public class ProductData
        {
            public int id { get; set; }
            public string code { get; set; }
            public string name { get; set; }
            public int rate { get; set; }
            public string picUrl { get; set; }
        }
        #endregion

        #region 包装关系
        /// <summary>
        /// 包装关系
        /// </summary>
        public class PackingRelationRequest
        {
            /// <summary>
            /// Local time in "yyyy-MM-dd HH:mm:ss" form. The same string is hashed into sign, so
            /// the two must come from one clock reading.
            /// </summary>
            public string inTime { get; set; }
            /// <summary>
            /// MD5 digest from Encryption over the token, inTime and the key.
            /// </summary>
            public string sign { get; set; }
            public string batchNo { get; set; }
            public string productId { get; set; }
            public string boxCount { get; set; }
            public string remark { get; set; }
            public PackingRelationData[] list { get; set; }
        }
        public class PackingRelationData
        {
            public string code { get; set; }
            public string hcode { get; set; }
            public string pcode { get; set; }
            public string gcode { get; set; }
        }

        /// <summary>
        /// 包装关系
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="batchNo"></param>
        /// <param name="productId"></param>
        /// <param name="boxCount"></param>
        /// <param name="lineNo"></param>
        /// <param name="datas"></param>
        /// <param name="info"></param>
        public static bool PackingRelation(string webserviceurl, string token, string batchNo, string productId, string boxCount, string lineNo, PackingRelationData[] datas, out string info)
        {
            info = "";
            string url = webserviceurl + "/app/api/saveDataAcquisition";
            DebugHelper.WriteLine(url);
            try
            {
                // Read once and used both for inTime and for the signature, so the value sent and
                // the value signed are the same string.
                string inTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                PackingRelationRequest request = new PackingRelationRequest();
                request.inTime = inTime;
                request.batchNo = batchNo;
                request.productId = productId;
                request.boxCount = boxCount;
                // The line number travels in remark, because the request has no separate field for
                // it.
                request.remark = lineNo;
                request.list = datas;
                request.sign = Encryption(token, inTime);

                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                // The token goes to HttpRequestPostMethod in the dictionary argument and is also
                // hashed into the signature.
                dictionary.Add("token", token);
                // Json.NET writes property names as declared, so the body keys are inTime, sign,
                // batchNo, productId, boxCount, remark and list.
                string s = JsonConvert.SerializeObject(request);
                DebugHelper.WriteLine(s);
                string responseValue = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", s, dictionary);
                DebugHelper.WriteLine(responseValue);
                // The reply is parsed as LoginResponse, since only code and msg are needed from
                // it.
                LoginResponse loginResponse = JsonConvert.DeserializeObject<LoginResponse>(responseValue);
                if (loginResponse != null)
                {
                    if (loginResponse.code == ResponseCodes.Success)
                    {
                        return true;
                    }
                    else
                    {
                        info = string.Format("错误代码:{0};返回说明:{1}", loginResponse.code, loginResponse.msg);
                        return false;
                    }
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

        public class PackingRelationResponse
        {
            public int code { get; set; }
            public string msg { get; set; }
        }
        #endregion


        /// <summary>
        /// Concatenates token, inTime and key in that order with no separator and hashes the result
        /// through RequestHelpers.MD5Encrypt. Changing the order or the key changes every
        /// signature. The key has a default, so PackingRelation passes only two arguments.
        /// </summary>
        private static string Encryption(string token, string inTime, string key = "YOUR_SIGN_KEY")
        {
            return RequestHelpers.MD5Encrypt(token + inTime + key, 32);
        }

        #region 返回码定义
        /// <summary>
        /// Compared with the code field of the JSON body, not with the HTTP status line; Success
        /// (200) is the value the methods here test against.
        /// </summary>
        public struct ResponseCodes
        {
            public const int Success = 200;
            public const int Error403 = 403;
            public const int Error302 = 302;
            public const int Error400 = 400;
            public const int Error404 = 404;
            public const int Error500 = 500;
            public const int Error502 = 502;
            public const int Error504 = 504;
        }
        #endregion
    }
}
