/*
 * Wraps four JSON-over-HTTP calls to a remote service, together with the request and response
 * shapes they use. OutsideLogin returns an access token. The other three methods each send a token
 * supplied by the caller in an access_token header and post a JSON body built from one of the
 * nested classes. Every method appends a fixed path to the given base URL and treats a reply whose
 * code is the string "200" as success. Otherwise it copies the server's message into info, and any
 * exception becomes false or null with the exception message in info. No state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using GarlaZa.DB;
using Newtonsoft.Json;
using HandyFrame.Interface;

namespace GarlaZa.DK
{
    /// <summary>
    /// The nested classes below have no JSON attributes, so their property names are written as the
    /// JSON keys exactly as spelled. Renaming a property changes the request body, or leaves a
    /// response field unfilled.
    /// </summary>
    public class InterfaceDockingYSPT
    {
        /// <summary>
        /// 取得登录参数
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="phone"></param>
        /// <param name="password"></param>
        /// <param name="token"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool OutsideLogin(string webserviceurl, string phone, string password, out string token, out string info)
        {
            // Both outs are set before anything else, so every return path, including the catch,
            // leaves them defined. token stays empty on any failure.
            info = "";
            token = "";
            // The base URL is joined by plain concatenation, so a base ending in '/' yields a path
            // containing '//user/outsideLogin'.
            string url = webserviceurl + "/user/outsideLogin";
            try
            {
                //登录参数#########################################################
                string contentJson = JsonConvert.SerializeObject(new ContentEntity()
                {
                    phone = phone,
                    password = password
                });
                contentJson = JsonConvert.SerializeObject(new LoginEntity()
                {
                    data = RequestHelpers.AESEncrypt(contentJson)
                });
                // The raw reply is parsed straight into LoginResultResponse. A null parse falls to
                // the fixed message below, and a malformed body throws into the catch.
                LoginResultResponse result = JsonConvert.DeserializeObject<LoginResultResponse>(
                RequestMethods.HttpRequestPostMethod(url, 1000000, "application/json", contentJson)
                );
                if (result != null)
                {
                    // code is compared as a string; the numeric status field is never read, so it
                    // alone cannot make the call succeed.
                    if (result.code == "200")
                    {
                        // A 200 reply still fails if it carries no data or an empty access_token.
                        // info then receives the server's message, which may itself be null.
                        if (result.data != null && !string.IsNullOrEmpty(result.data.access_token))
                        {
                            token = result.data.access_token;
                            return true;
                        }
                        else
                        {
                            info = result.message;
                            return false;
                        }
                    }
                    else
                    {
                        info = result.message;
                        return false;
                    }
                }
                else
                {
                    info = "接口反馈的数据有误!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Network, encryption and JSON errors all end here, and the caller sees only the
                // exception message.
                info = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 通过箱唯一码查找箱规则和物品信息
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="access_token"></param>
        /// <param name="boxNo"></param>
        /// <param name="goodsBarCode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static GoodsRulesData GetByBoxNoAndGoodsBarCode(string webserviceurl, string access_token, string boxNo, string goodsBarCode, out string info)
        {
            info = "";
            string url = webserviceurl + "/boxGoodsRules/getByBoxNoAndGoodsBarCode";
            try
            {
                string contentJson = JsonConvert.SerializeObject(new GoodsRulesEntity()
                {
                    boxNo = boxNo,
                    goodsBarCode = goodsBarCode
                });
                // The token travels as a request header, not in the body; the body carries only
                // boxNo and goodsBarCode.
                Dictionary<string, string> reqHeader = new Dictionary<string, string>() { { "access_token", access_token } };
                GoodsRulesResponse result = JsonConvert.DeserializeObject<GoodsRulesResponse>(
                RequestMethods.HttpRequestPostMethod(url, 1000000, "application/json", contentJson, reqHeader)
                );
                if (result != null)
                {
                    if (result.code == "200")
                    {
                        // On 200 the data object is returned as is, which is null if the server
                        // sent none. In that case info stays empty, unlike the other null returns,
                        // so callers need both checks to tell the cases apart.
                        return result.data;
                    }
                    else
                    {
                        info = result.message;
                        return null;
                    }
                }
                else
                {
                    // A null parse returns null with a fixed message, so a non-empty info with a
                    // null result means either this or a server or exception message.
                    info = "接口反馈的数据有误!";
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
        /// 通过箱唯一码查询箱基本信息及其与物品获取到追溯码的对应关系
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="access_token"></param>
        /// <param name="boxNo"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool GetInfoByBoxNo(string webserviceurl, string access_token, string boxNo, out string info)
        {
            info = "";
            string url = webserviceurl + "/packing/getInfoByBoxNo";
            try
            {
                string contentJson = JsonConvert.SerializeObject(new BoxInfoEntity()
                {
                    boxNo = boxNo
                });
                Dictionary<string, string> reqHeader = new Dictionary<string, string>() { { "access_token", access_token } };
                // The reply is parsed into BoxInfoResponse, but only code and message are read.
                // The box data it holds is not handed back; the caller learns only success or
                // failure.
                BoxInfoResponse result = JsonConvert.DeserializeObject<BoxInfoResponse>(
                RequestMethods.HttpRequestPostMethod(url, 1000000, "application/json", contentJson, reqHeader)
                );
                if (result != null)
                {
                    if (result.code == "200")
                    {
                        return true;
                    }
                    else
                    {
                        info = result.message;
                        return false;
                    }
                }
                else
                {
                    // A null parse returns false with info still empty, whereas
                    // GetByBoxNoAndGoodsBarCode and OutsideLogin set a fixed message in this case.
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any request or parse exception is reported through info, so false with an empty
                // info only comes from the null-parse branch above.
                info = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 包装关系上传
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="access_token"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool PackingRelation(string webserviceurl, string access_token, PackingRelationEntity entity, out string info)
        {
            info = "";
            string url = webserviceurl + "/packing/add";
            try
            {
                // The caller's entity is serialized whole, so the body has the keys boxNo and
                // goodsDetails, with goodsTraceSourceCode, count and goodsBarCode in each item.
                string contentJson = JsonConvert.SerializeObject(entity);
                Dictionary<string, string> reqHeader = new Dictionary<string, string>() { { "access_token", access_token } };
                // The reply is read with BoxInfoResponse because only its code and message are
                // used. A null parse returns false with info empty, as in GetInfoByBoxNo.
                BoxInfoResponse result = JsonConvert.DeserializeObject<BoxInfoResponse>(
                RequestMethods.HttpRequestPostMethod(url, 1000000, "application/json", contentJson, reqHeader)
                );
                if (result != null)
                {
                    if (result.code == "200")
                    {
                        return true;
                    }
                    else
                    {
                        info = result.message;
                        return false;
                    }
                }
                else
                {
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
        /// 登录参数实体
        /// </summary>
        public class LoginEntity
        {
            /// <summary>
            /// Holds the encrypted text of a serialized ContentEntity and is the only field of the
            /// login body.
            /// </summary>
            public string data { get; set; }
        }

        /// <summary>
        /// 登录参数实体
        /// </summary>
        public class ContentEntity
        {
            /// <summary>
            /// Plain credentials; OutsideLogin serializes and encrypts them before sending and
            /// never posts this object directly.
            /// </summary>
            public string phone { get; set; }

            public string password { get; set; }
        }

        /// <summary>
        /// 登录回数数据实体
        /// </summary>
        public class LoginResultResponse
        {
            /// <summary>
            /// If this is null, or its access_token is empty, OutsideLogin fails even when code is
            /// 200.
            /// </summary>
            public LoginResultData data { get; set; }
            /// <summary>
            /// Success is the exact string "200"; a value such as "200 " or an absent code counts
            /// as failure.
            /// </summary>
            public string code { get; set; }
            public int status { get; set; }
            public string message { get; set; }
        }

        /// <summary>
        /// 登录回数数据实体
        /// </summary>
        public class LoginResultData
        {
            public string access_token { get; set; }
        }

        /// <summary>
        /// 物品规则查询参数
        /// </summary>
        public class GoodsRulesEntity
        {
            /// <summary>
            /// Body of the box-and-barcode rule query, serialized as
            /// {"boxNo":...,"goodsBarCode":...}.
            /// </summary>
            public string boxNo { get; set; }
            public string goodsBarCode { get; set; }
        }

        /// <summary>
        /// 物品规则查询返回
        /// </summary>
        public class GoodsRulesResponse
        {
            /// <summary>
            /// Returned unchanged to the caller by GetByBoxNoAndGoodsBarCode when code is 200.
            /// </summary>
            public GoodsRulesData data { get; set; }
            public string code { get; set; }
            public int status { get; set; }
            public string message { get; set; }

        }

        /// <summary>
        /// 物品规则查询返回的data
        /// </summary>
        public class GoodsRulesData
        {
            /// <summary>
            /// 箱规则
            /// </summary>
            public CaseGoodsRule caseGoodsRule { get; set; }
            /// <summary>
            /// 物品规则
            /// </summary>
            public CaseGoodsInfo caseGoodsInfo { get; set; }
        }

        /// <summary>
        /// 箱规则
        /// </summary>
        public class CaseGoodsRule
        {
            public int id { get; set; }
            public int companyId { get; set; }
            public string companyName { get; set; }
            public int boxTypeId { get; set; }
            public string boxNo { get; set; }
            public string boxTypeName { get; set; }
            public string boxSpecs { get; set; }
            public string createBy { get; set; }
            public string createTime { get; set; }
            public string updateBy { get; set; }
            public string updateTime { get; set; }
            public int isDelete { get; set; }
            /// <summary>
            /// Kept as a plain string; nothing here parses it further.
            /// </summary>
            public string goodsDetail { get; set; }
        }

        /// <summary>
        /// 物品规则
        /// </summary>
        public class CaseGoodsInfo
        {
            public int id { get; set; }
            /// <summary>
            /// 箱规则id
            /// </summary>
            public int ruleId { get; set; }
            /// <summary>
            /// 物品id
            /// </summary>
            public long goodsNo { get; set; }

            /// <summary>
            /// 物品名称
            /// </summary>
            public string goodsName { get; set; }
            /// <summary>
            /// 装箱数量
            /// </summary>
            public int binningCount { get; set; }
            /// <summary>
            /// 装箱数量单位
            /// </summary>
            public string binningUnit { get; set; }
            /// <summary>
            /// 内容数量
            /// </summary>
            public int content { get; set; }
            /// <summary>
            /// 内容数量单位
            /// </summary>
            public string contentUnit { get; set; }
            /// <summary>
            /// goodsKey and goodsValue are carried as plain strings and are not read by the methods
            /// in this class.
            /// </summary>
            public string goodsKey { get; set; }
            public string goodsValue { get; set; }
            public string createBy { get; set; }
            public string createTime { get; set; }
            public string updateBy { get; set; }
            public string updateTime { get; set; }
            public int isDelete { get; set; }

        }

        /// <summary>
        /// 箱查询参数
        /// </summary>
        public class BoxInfoEntity
        {
            /// <summary>
            /// The only field of the box query body, serialized as {"boxNo":...}.
            /// </summary>
            public string boxNo { get; set; }
        }

        /// <summary>
        /// 箱查询返回
        /// </summary>
        public class BoxInfoResponse
        {
            /// <summary>
            /// GetInfoByBoxNo and PackingRelation read only code and message from this class; data
            /// is filled when the server sends it but is not returned.
            /// </summary>
            public BoxInfoData data { get; set; }
            public string code { get; set; }
            public int status { get; set; }
            public string message { get; set; }
        }

        /// <summary>
        /// 箱查询返回的data
        /// </summary>
        public class BoxInfoData
        {
            public int id { get; set; }
            /// <summary>
            /// 小箱码
            /// </summary>
            public string boxNo { get; set; }

            public string refGoodsOrderNo { get; set; }


            public int companyId { get; set; }

            public string companyName { get; set; }
            public string status { get; set; }
            public string goodsDetail { get; set; }
            public string goodsName { get; set; }

            /// <summary>
            /// 唯一码
            /// </summary>
            public string goodsBarCode { get; set; }
            public int count { get; set; }
            public string length { get; set; }
            public string width { get; set; }
            public string height { get; set; }
            public string createBy { get; set; }
            public string createdTime { get; set; }
            public string updatedTime { get; set; }

            public string boxTraceSourceCode { get; set; }

            /// <summary>
            /// Uses the same item shape that PackingRelationEntity uploads; goodsDetailsStr is a
            /// separate string field, and nothing here links the two.
            /// </summary>
            public List<GoodsDetails> goodsDetails { get; set; }

            public string goodsDetailsStr { get; set; }


            /// <summary>
            /// Nested box record whose ids and counts are strings, unlike the int fields of
            /// BoxInfoData.
            /// </summary>
            public BoxInfo boxInfo { get; set; }
        }

        /// <summary>
        /// 箱数据实体
        /// </summary>
        public class BoxInfo
        {
            public string id { get; set; }
            /// <summary>
            /// 箱唯一码
            /// </summary>
            public string boxNo { get; set; }

            public string length { get; set; }
            public string width { get; set; }
            public string height { get; set; }
            public string boxSpecs { get; set; }
            /// <summary>
            /// 箱状态
            /// </summary>
            public string status { get; set; }

            public string companyId { get; set; }

            public string companyName { get; set; }
            public string userId { get; set; }
            /// <summary>
            /// 回疏次数
            /// </summary>
            public string currentRecycleTimes { get; set; }
            public string produceTime { get; set; }
            public string refPurchaseBoxesOrderNo { get; set; }
            public string boxTypeId { get; set; }
            public string createBy { get; set; }
            public string createTime { get; set; }
            public string updateBy { get; set; }
            public string updateTime { get; set; }
            public int isDelete { get; set; }
            public string lng { get; set; }
            public string lat { get; set; }
            public int boxNoStep { get; set; }
            public string location { get; set; }
            public string positionUpadteTime { get; set; }
        }

        /// <summary>
        /// 内件的实体
        /// </summary>
        public class GoodsDetails
        {
            /// <summary>
            /// Shared by BoxInfoData replies and PackingRelationEntity uploads, so any change here
            /// alters both the parsed reply and the sent body.
            /// </summary>
            public string goodsTraceSourceCode { get; set; }
            public int count { get; set; }
            public string goodsBarCode { get; set; }
        }

        /// <summary>
        /// 包装关系上传参数
        /// </summary>
        public class PackingRelationEntity
        {
            /// <summary>
            /// 外箱唯一码
            /// </summary>
            public string boxNo { get; set; }
            /// <summary>
            /// 装箱内件产品列表
            /// </summary>
            public List<GoodsDetails> goodsDetails { get; set; }
        }

        /// <summary>
        /// 包装关系上传参数返回
        /// </summary>
        public class PackingRelationResponse
        {
            public object typetype { get; set; }
            public string code { get; set; }
            public int status { get; set; }
            public string message { get; set; }
        }
        #endregion
    }
}
