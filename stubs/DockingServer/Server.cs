// Stand-in for the partners' web services: an HTTP server on 127.0.0.1 that reads each request
// as the client sends it (JSON body, query string or multipart form fields), checks and keeps
// what is uploaded, prints it, and answers in the envelope the client reads.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace DockingServer
{
    public partial class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Func<Request, object>> routes = new Dictionary<string, Func<Request, object>>();
        private readonly object sync = new object();
        /// <summary>
        /// Paths whose answers carry non-ASCII text as \u escapes.
        /// </summary>
        private readonly HashSet<string> escaped = new HashSet<string>();

        public Server(int port, DockingData data)
        {
            Data = data;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            AddObbedor();
            AddGalvarix();
            AddZaldaria();
            AddElladex();
            AddSyranix();
            AddWelteno();
            AddVeltevexAndEldeto();
            AddVelvador();
            AddYspt();
        }

        public DockingData Data { get; }

        /// <summary>
        /// What was uploaded, by path, in order.
        /// </summary>
        public List<KeyValuePair<string, JToken>> Kept { get; } = new List<KeyValuePair<string, JToken>>();

        public JToken[] KeptAt(string path)
        {
            lock (sync) return Kept.Where(k => k.Key == path).Select(k => k.Value).ToArray();
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Keep(string path, JToken value)
        {
            lock (sync) Kept.Add(new KeyValuePair<string, JToken>(path, value));
            Console.WriteLine(path + " " + value.ToString(Formatting.None));
        }

        private ProductItem FindProduct(string id)
        {
            return Data.Products.FirstOrDefault(p => p.Id == id);
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string text;
            try
            {
                var request = new Request(context.Request);
                if (routes.TryGetValue(context.Request.Url.AbsolutePath, out var route))
                {
                    object result;
                    lock (sync) result = route(request);
                    text = result as string ?? JsonConvert.SerializeObject(result, escaped.Contains(context.Request.Url.AbsolutePath) ? new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii } : new JsonSerializerSettings());
                }
                else
                {
                    context.Response.StatusCode = 404;
                    text = "not found";
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                text = ex.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    /// <summary>
    /// A request as the client sent it.
    /// </summary>
    public class Request
    {
        public Request(HttpListenerRequest request)
        {
            Query = request.QueryString;
            Headers = request.Headers;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                Body = reader.ReadToEnd();
            string type = request.ContentType ?? "";
            if (type.StartsWith("multipart/form-data"))
                Form = ParseMultipart(Body, type.Substring(type.IndexOf("boundary=") + 9));
        }

        public NameValueCollection Query { get; }
        public NameValueCollection Headers { get; }
        public string Body { get; }
        public Dictionary<string, string> Form { get; } = new Dictionary<string, string>();

        public JToken Json => JToken.Parse(Body);

        public string Field(string name)
        {
            return Form.TryGetValue(name, out string value) ? value : "";
        }

        private static Dictionary<string, string> ParseMultipart(string body, string boundary)
        {
            var fields = new Dictionary<string, string>();
            foreach (string part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n");
                int nameAt = part.IndexOf("name=\"");
                if (split < 0 || nameAt < 0 || nameAt > split) continue;
                string name = part.Substring(nameAt + 6, part.IndexOf('"', nameAt + 6) - nameAt - 6);
                string value = part.Substring(split + 4);
                fields[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
            }
            return fields;
        }
    }
}
