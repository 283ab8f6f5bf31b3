// Stand-in for the Petstore server: serves the Petstore API v2 under an HttpListener prefix and
// keeps pets, orders and users in memory, as JSON objects in the API's own camelCase form.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PetstoreStub
{
    public class PetstoreServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<long, JObject> _pets = new Dictionary<long, JObject>();
        private readonly Dictionary<long, JObject> _orders = new Dictionary<long, JObject>();
        private readonly Dictionary<string, JObject> _users = new Dictionary<string, JObject>();
        private readonly object _lock = new object();
        private readonly string _basePath;

        /// <summary>Starts serving under the prefix, for example http://127.0.0.1:5000/v2/.</summary>
        public PetstoreServer(string prefix)
        {
            _basePath = new Uri(prefix).AbsolutePath;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (new PetstoreServer(args[0]))
            {
                Console.WriteLine("Petstore stand-in serving " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose() => _listener.Close();

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            var path = request.Url.AbsolutePath.Substring(_basePath.Length).Trim('/').Split('/');
            int status;
            object answer;
            lock (_lock)
                status = Handle(request.HttpMethod, path, request.QueryString, request.ContentType ?? "", body, out answer);
            var bytes = Encoding.UTF8.GetBytes(answer == null ? "" : JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = status;
            // Every answer is written as JSON; the public Petstore API v2 can also answer in XML
            // when the Accept header asks for it, but this stub ignores that header.
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private int Handle(string method, string[] path, NameValueCollection query, string contentType, byte[] body, out object answer)
        {
            answer = null;
            var route = method + " " + string.Join("/", path.Select(s => long.TryParse(s, out _) ? "{id}" : s));
            var id = path.Where(s => long.TryParse(s, out _)).Select(long.Parse).LastOrDefault();
            switch (route)
            {
                case "POST pet":
                case "PUT pet":
                {
                    var pet = ReadObject(body);
                    if (pet?["id"]?.Type != JTokenType.Integer)
                        return 405;
                    if (method == "PUT" && !_pets.ContainsKey((long)pet["id"]))
                        return 404;
                    _pets[(long)pet["id"]] = pet;
                    answer = pet;
                    return 200;
                }
                case "GET pet/findByStatus":
                {
                    var statuses = query.GetValues("status") ?? new string[0];
                    answer = _pets.Values.Where(p => statuses.Contains((string)p["status"])).ToList();
                    return 200;
                }
                case "GET pet/findByTags":
                {
                    var tags = query.GetValues("tags") ?? new string[0];
                    answer = _pets.Values.Where(p => (p["tags"] as JArray ?? new JArray()).Any(t => tags.Contains((string)t["name"]))).ToList();
                    return 200;
                }
                case "GET pet/{id}":
                case "DELETE pet/{id}":
                    return Item(_pets, id, method, body, out answer);
                case "POST pet/{id}":
                {
                    var pet = Find(_pets, id);
                    if (pet == null)
                        return 404;
                    foreach (var field in ReadForm(body).Where(f => f.Key == "name" || f.Key == "status"))
                        pet[field.Key] = field.Value;
                    return 200;
                }
                case "POST pet/{id}/uploadImage":
                {
                    var parts = ReadMultipart(contentType, body);
                    parts.TryGetValue("additionalMetadata", out var metadata);
                    parts.TryGetValue("file", out var file);
                    answer = new JObject
                    {
                        ["code"] = 200,
                        ["type"] = "unknown",
                        ["message"] = $"additionalMetadata: {metadata?.Content}\nFile uploaded to ./{file?.FileName}, {file?.Content.Length ?? 0} bytes"
                    };
                    return 200;
                }
                case "GET store/inventory":
                    answer = _pets.Values.Where(p => p["status"] != null).GroupBy(p => (string)p["status"]).ToDictionary(g => g.Key, g => g.Count());
                    return 200;
                case "POST store/order":
                {
                    var order = ReadObject(body);
                    if (order == null)
                        return 400;
                    if (order["id"]?.Type != JTokenType.Integer || (long)order["id"] == 0)
                        order["id"] = _orders.Keys.DefaultIfEmpty(0).Max() + 1;
                    _orders[(long)order["id"]] = order;
                    answer = order;
                    return 200;
                }
                case "GET store/order/{id}":
                case "DELETE store/order/{id}":
                    return Item(_orders, id, method, body, out answer);
                case "POST user":
                    return Store(ReadObject(body) is JObject created ? new[] { created } : null);
                case "POST user/createWithArray":
                case "POST user/createWithList":
                    return Store(ReadArray(body));
                case "GET user/login":
                {
                    var user = Find(_users, query["username"] ?? "");
                    if (user == null || (string)user["password"] != query["password"])
                        return 400;
                    // The public API v2 also returns X-Rate-Limit and X-Expires-After headers with
                    // a successful login; this stub sends neither.
                    answer = "logged in user session:" + Guid.NewGuid().ToString("N");
                    return 200;
                }
                case "GET user/logout":
                    answer = new JObject { ["code"] = 200, ["type"] = "unknown", ["message"] = "ok" };
                    return 200;
            }
            if (path.Length == 2 && path[0] == "user")
                return Item(_users, Uri.UnescapeDataString(path[1]), method, body, out answer);
            // A pet or order path whose id is not a number.
            return path[0] == "pet" && path.Length == 2 || path[0] == "store" && path.Length == 3 ? 400 : 404;
        }

        /// <summary>GET, PUT or DELETE of one stored item; an unknown key answers 404.</summary>
        private static int Item<TKey>(Dictionary<TKey, JObject> items, TKey key, string method, byte[] body, out object answer)
        {
            answer = null;
            var item = Find(items, key);
            if (item == null)
                return 404;
            switch (method)
            {
                case "GET":
                    answer = item;
                    return 200;
                case "DELETE":
                    items.Remove(key);
                    return 200;
                case "PUT":
                    var replacement = ReadObject(body);
                    if (replacement == null)
                        return 400;
                    items[key] = replacement;
                    return 200;
            }
            return 405;
        }

        private static JObject Find<TKey>(Dictionary<TKey, JObject> items, TKey key) => items.TryGetValue(key, out var item) ? item : null;

        private int Store(IEnumerable<JObject> users)
        {
            if (users == null || users.Any(u => string.IsNullOrEmpty((string)u["username"])))
                return 400;
            foreach (var user in users)
                _users[(string)user["username"]] = user;
            return 200;
        }

        private static JToken Read(byte[] body)
        {
            try { return JToken.Parse(Encoding.UTF8.GetString(body)); }
            catch (JsonException) { return null; }
        }

        private static JObject ReadObject(byte[] body) => Read(body) as JObject;

        private static JObject[] ReadArray(byte[] body) => (Read(body) as JArray)?.OfType<JObject>().ToArray();

        private static Dictionary<string, string> ReadForm(byte[] body) =>
            Encoding.UTF8.GetString(body).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2).Select(s => Uri.UnescapeDataString(s.Replace('+', ' '))).ToArray())
                .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");

        private class Part
        {
            public string FileName;
            public string Content;
        }

        /// <summary>Splits a multipart/form-data body into its parts by name; Latin-1 keeps one char per byte.</summary>
        private static Dictionary<string, Part> ReadMultipart(string contentType, byte[] body)
        {
            var parts = new Dictionary<string, Part>();
            var boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)").Groups[1].Value;
            if (boundary == "")
                return parts;
            foreach (var section in Encoding.GetEncoding("ISO-8859-1").GetString(body).Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                var split = section.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0)
                    continue;
                var headers = section.Substring(0, split);
                var content = section.Substring(split + 4);
                var name = Regex.Match(headers, "\\bname=\"?([^\";\r\n]+)").Groups[1].Value;
                parts[name] = new Part
                {
                    FileName = Regex.Match(headers, "filename=\"?([^\";\r\n]+)").Groups[1].Value,
                    Content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content
                };
            }
            return parts;
        }
    }
}
