/*
 * Uploads production data to one endpoint. UpLoadProduction serializes the request with Json.NET,
 * posts it through the class's own HttpRequestPostMethod, which uses HttpWebRequest, and reads
 * code and message from the reply. PostClient is a separate async sender built on HttpClient; it
 * reads the reply but returns nothing. UpLoadProduction catches errors and reports them through
 * info.
 */
using HandyFrame;
using HandyFrame.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GarlaZa.DK
{
    public class InterfaceDockingVelvador
    {
        #region 上传生产数据

        #region
        public class ResultResponse
        {
            public int code { get; set; }
            public string message { get; set; }
            public object data { get; set; }
        }
        /// <summary>
        /// Wraps one string. Serialized, the body is an object with a single jsonStr field, and its
        /// value is that string as an escaped JSON string, not as a nested object.
        /// </summary>
        public class RequestEntity
        {
            public string jsonStr { get; set; }
        }

        public class UploadDataEntity
        {
            public string appKey { get; set; }
            public string produceBatch { get; set; }
            public List<UploadCodeEntity> data { get; set; }
        }
        public class UploadCodeEntity
        {
            public string productSn { get; set; }
            public string qrCode { get; set; }
            public string produceTime { get; set; }
        }
        #endregion

        /// <summary>
        /// 上传生产数据
        /// </summary>
        /// <param name="webserviceurl"></param>
        /// <param name="entity"></param>
        /// <param name="info"></param>
        public static bool UpLoadProduction(string webserviceurl, RequestEntity entity, out string info)
        {
            string url = webserviceurl + "/velvador-admin/produce/updateProductDate";
            // Stays false unless a reply parses with code 200, so the catch path returns false.
            bool ret = false;
            try
            {
                string s = JsonConvert.SerializeObject(entity);
                // The reply is read, so the call reports what the service answered.
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(HttpRequestPostMethod(url, 10000, "application/json", s));
                // Body code 200 is the only success. info gets the server message, or a fixed text
                // when the reply is empty.
                ret = result != null && result.code == 200;
                info = result != null ? result.message : "接口反馈的数据有误!";
            }
            catch (Exception e)
            {
                info = "上传生产数据失败," + e.Message;
            }
            return ret;
        }

        /// <summary>
        /// Post客户端请求
        /// </summary>
        /// <param name="url">URI</param>
        /// <param name="timeout">超时时间</param>
        /// <param name="contentType">contentType值</param>
        /// <param name="postString">Post值</param>
        /// <returns></returns>
        private async static Task PostClient(string url, int timeout, string contentType, string postString)
        {
            HttpContent content = new StringContent(postString);
            // Replaces the text/plain content type that StringContent sets by default.
            content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            using (var client = new HttpClient())
            {
                // The int is read as milliseconds.
                client.Timeout = TimeSpan.FromMilliseconds(timeout);
                var response = await client.PostAsync(url, content);
                // A non-2xx status throws here and faults the returned task, for the caller to
                // await.
                response.EnsureSuccessStatusCode();
                var responseString = await response.Content.ReadAsStringAsync();
            }
        }

        public static string HttpRequestPostMethod(string url, int timeout, string contentType, string postString)
        {
            HttpWebResponse webResponse;
            var webRequest = WebRequest.Create(url) as HttpWebRequest;
            webRequest.Method = "POST";
            webRequest.KeepAlive = true;
            // Redirects are not followed.
            webRequest.AllowAutoRedirect = false;
            // HttpWebRequest.Timeout is in milliseconds, so the 10000 that UpLoadProduction passes
            // is 10 seconds.
            webRequest.Timeout = timeout;
            if (!String.IsNullOrEmpty(contentType))
            {
                webRequest.ContentType = contentType;
            }
            // ContentLength must be the UTF-8 byte count, not the character count; one Chinese
            // character takes three bytes.
            byte[] bs = Encoding.UTF8.GetBytes(postString);
            webRequest.ContentLength = bs.Length;
            using (Stream requestStream = webRequest.GetRequestStream())
            {
                requestStream.Write(bs, 0, bs.Length);
            }
            string responseValue;
            // GetResponse throws WebException for an error status, and UpLoadProduction catches
            // it.
            using (webResponse = webRequest.GetResponse() as HttpWebResponse)
            {
                // The body is decoded as UTF-8 whatever charset the server declares.
                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8);
                responseValue = responseReader.ReadToEnd();
                webResponse.Close();
                responseReader.Close();
            }
            if (webRequest != null)
                webRequest.Abort();
            return responseValue;
        }
        #endregion

    }
}
