// Stand-in for HandyFrame.Interface.RequestMethods: real HTTP requests with HttpWebRequest,
// returning the reply body as UTF-8 text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace HandyFrame.Interface
{
    public static class RequestMethods
    {
        public static string HttpRequestGetMethod(string url, int timeout, string contentType)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "GET";
            webRequest.Timeout = timeout;
            if (!string.IsNullOrEmpty(contentType))
                webRequest.ContentType = contentType;
            return ReadResponse(webRequest);
        }

        public static string HttpRequestPostMethod(string url, int timeout, string contentType, string postString, Dictionary<string, string> headers = null)
        {
            return Post(url, timeout, contentType, Encoding.UTF8.GetBytes(postString ?? ""), headers);
        }

        /// <summary>
        /// Posts the fields as multipart/form-data.
        /// </summary>
        public static string HttpRequestMultipartPostMethod(string url, int timeout, Dictionary<string, string> fields = null)
        {
            string boundary = "----" + Guid.NewGuid().ToString("N");
            var body = new StringBuilder();
            if (fields != null)
            {
                foreach (var field in fields)
                {
                    body.Append("--").Append(boundary).Append("\r\n");
                    body.Append("Content-Disposition: form-data; name=\"").Append(field.Key).Append("\"\r\n\r\n");
                    body.Append(field.Value).Append("\r\n");
                }
            }
            body.Append("--").Append(boundary).Append("--\r\n");
            return Post(url, timeout, "multipart/form-data; boundary=" + boundary, Encoding.UTF8.GetBytes(body.ToString()), null);
        }

        private static string Post(string url, int timeout, string contentType, byte[] bytes, Dictionary<string, string> headers)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "POST";
            webRequest.Timeout = timeout;
            if (!string.IsNullOrEmpty(contentType))
                webRequest.ContentType = contentType;
            if (headers != null)
            {
                foreach (var header in headers)
                    webRequest.Headers[header.Key] = header.Value;
            }
            webRequest.ContentLength = bytes.Length;
            using (Stream requestStream = webRequest.GetRequestStream())
                requestStream.Write(bytes, 0, bytes.Length);
            return ReadResponse(webRequest);
        }

        private static string ReadResponse(HttpWebRequest webRequest)
        {
            using (var webResponse = webRequest.GetResponse())
            using (var reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
