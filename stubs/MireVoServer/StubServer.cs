// Stand-in for the platform server (the MireVo API), which can't be had: the HTTP side. It binds
// http://127.0.0.1:<port>/, takes the service name from the last path segment, reads the posted
// form and answers with the service's own response class, serialized with XmlSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.request;

namespace MireVoServer
{
    /// <summary>
    /// The server: start it, point the client's BASEURL at http://127.0.0.1:port, stop it.
    /// </summary>
    public class StubServer : IDisposable
    {
        /// <summary>The port the client's BASEURL names.</summary>
        public const int DefaultPort = 18765;

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, List<Route>> routes;
        private readonly Handlers handlers;
        private Thread acceptThread;

        public StubServer(int port) : this(port, new StubState()) { }

        public StubServer(int port, StubState state)
        {
            Port = port;
            State = state;
            State.BaseUrl = string.Format("http://127.0.0.1:{0}", port);
            handlers = new Handlers(state);
            routes = BuildRoutes(handlers);
            listener.Prefixes.Add(State.BaseUrl + "/");
        }

        public int Port { get; private set; }

        public StubState State { get; private set; }

        /// <summary>Service names that a request class names and a handler answers.</summary>
        public IEnumerable<string> ServiceNames { get { return routes.Keys; } }

        public void Start()
        {
            listener.Start();
            acceptThread = new Thread(Accept) { IsBackground = true, Name = "MireVoServer" };
            acceptThread.Start();
        }

        public void Stop()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
        }

        public void Dispose()
        {
            Stop();
            listener.Close();
        }

        private void Accept()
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
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                string[] segments = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string name = segments[segments.Length - 1];
                if (segments.Length == 2 && segments[0] == "pay")
                {
                    // The return URL of a pay-in order: shows the order, never pays it.
                    Write(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(State.DescribeOrder(name)));
                    return;
                }
                if (segments.Length == 2 && segments[0] == "images")
                {
                    // The blank placeholder that stands for images the seed data leaves out.
                    Write(context, 200, "image/png", Convert.FromBase64String(Handlers.BlankPng));
                    return;
                }
                string page = segments.Length == 1 ? handlers.AgreementPage(name) : null;
                if (page != null)
                {
                    // The agreement pages of the settings USERREGIST and USERSIGN (Handlers.User.cs).
                    Write(context, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(page));
                    return;
                }
                if (segments[0] == "top")
                {
                    // The Taobao open platform's side: Handlers.Top.cs.
                    string topForm;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        topForm = reader.ReadToEnd();
                    }
                    TopAnswer answer;
                    lock (State.Sync)
                    {
                        answer = handlers.Top(segments, HttpUtility.ParseQueryString(context.Request.Url.Query, Encoding.UTF8), ParseForm(topForm));
                    }
                    context.Response.RedirectLocation = answer.Location;
                    Write(context, answer.Status, answer.ContentType, answer.Body);
                    return;
                }
                List<Route> candidates;
                if (context.Request.HttpMethod != "POST" || !routes.TryGetValue(name, out candidates))
                {
                    Write(context, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("no such service: " + name));
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                Dictionary<string, string> posted = ParseForm(body);
                // Two request classes may name one service; the one whose parameters cover the
                // posted keys is meant.
                Route route = candidates.FirstOrDefault(r => posted.Keys.All(r.Keys.Contains)) ?? candidates[0];
                var form = new Form(posted, route.RequestType, context.Request.RemoteEndPoint);
                object response;
                lock (State.Sync)
                {
                    response = route.Handler.Invoke(handlers, new object[] { form });
                }
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false) };
                using (var buffer = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(buffer, settings))
                    {
                        new XmlSerializer(route.ResponseType).Serialize(writer, response);
                    }
                    Console.WriteLine("{0} {1} -> status {2}", name, route.RequestType.Name, route.ResponseType.GetProperty("Status").GetValue(response, null));
                    Write(context, 200, "text/xml; charset=utf-8", buffer.ToArray());
                }
            }
            catch (Exception ex)
            {
                Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Console.WriteLine("Error: {0}", inner);
                try
                {
                    Write(context, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(inner.Message));
                }
                catch (Exception)
                {
                }
            }
        }

        private static void Write(HttpListenerContext context, int status, string contentType, byte[] bytes)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }

        /// <summary>
        /// Reads application/x-www-form-urlencoded UTF-8, as MireVoWebUtils.BuildQuery writes it.
        /// </summary>
        internal static Dictionary<string, string> ParseForm(string body)
        {
            var result = new Dictionary<string, string>();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq), Encoding.UTF8);
                string value = eq < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(eq + 1), Encoding.UTF8);
                result[key] = value;
            }
            return result;
        }

        /// <summary>
        /// Every request class of the service names its service in MireVoRequestAttribute; its
        /// handler is the Handlers method that returns its response class T.
        /// </summary>
        private static Dictionary<string, List<Route>> BuildRoutes(Handlers handlers)
        {
            var result = new Dictionary<string, List<Route>>();
            Assembly service = typeof(MireVoRequestAttribute).Assembly;
            MethodInfo[] methods = typeof(Handlers).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (Type type in service.GetTypes().Where(t => !t.IsAbstract))
            {
                var attr = Attribute.GetCustomAttributes(type).FirstOrDefault(a => a.GetType() == typeof(MireVoRequestAttribute)) as MireVoRequestAttribute;
                if (attr == null)
                {
                    continue;
                }
                Type baseType = type.BaseType;
                while (baseType != null && !(baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(MireVoRequest<,>)))
                {
                    baseType = baseType.BaseType;
                }
                if (baseType == null)
                {
                    continue;
                }
                Type responseType = baseType.GetGenericArguments()[0];
                MethodInfo handler = methods.FirstOrDefault(m => m.ReturnType == responseType && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Form));
                if (handler == null)
                {
                    Console.WriteLine("No handler for {0} ({1})", attr.ServiceName, type.FullName);
                    continue;
                }
                List<Route> list;
                if (!result.TryGetValue(attr.ServiceName, out list))
                {
                    result[attr.ServiceName] = list = new List<Route>();
                }
                list.Add(new Route
                {
                    RequestType = type,
                    ResponseType = responseType,
                    Handler = handler,
                    Keys = new HashSet<string>(Form.ParameterAttributes(type).Select(a => a.ParamKey))
                });
            }
            return result;
        }

        private class Route
        {
            public Type RequestType;
            public Type ResponseType;
            public MethodInfo Handler;
            public HashSet<string> Keys;
        }
    }

    /// <summary>
    /// The posted values of one request. Values that the request class URL-encodes itself
    /// (NeedUrlEncode) are decoded once more, so handlers see the text the user typed.
    /// </summary>
    public class Form
    {
        private readonly Dictionary<string, string> values;

        public Form(Dictionary<string, string> posted, Type requestType, IPEndPoint remote)
        {
            values = new Dictionary<string, string>(posted);
            foreach (MireVoRequestParameterAttribute attr in ParameterAttributes(requestType))
            {
                if (attr.NeedUrlEncode && !attr.IsMD5 && values.ContainsKey(attr.ParamKey))
                {
                    values[attr.ParamKey] = HttpUtility.UrlDecode(values[attr.ParamKey], Encoding.UTF8);
                }
            }
            RemoteAddress = remote == null ? string.Empty : remote.Address.ToString();
        }

        public string RemoteAddress { get; private set; }

        /// <summary>The value, or null when it was not sent (the client drops empty values).</summary>
        public string this[string key]
        {
            get
            {
                string value;
                return values.TryGetValue(key, out value) && value.Length > 0 ? value : null;
            }
        }

        public bool Has(string key)
        {
            return this[key] != null;
        }

        public int Int(string key, int missing)
        {
            int value;
            return int.TryParse(this[key], out value) ? value : missing;
        }

        public decimal? Dec(string key)
        {
            decimal value;
            return decimal.TryParse(this[key], out value) ? value : (decimal?)null;
        }

        public DateTime? Date(string key)
        {
            DateTime value;
            return DateTime.TryParse(this[key], out value) ? value : (DateTime?)null;
        }

        internal static IEnumerable<MireVoRequestParameterAttribute> ParameterAttributes(Type requestType)
        {
            // Only the first parameter attribute of a property counts, as in MireVoRequest.Parameters.
            return requestType.GetProperties()
                .Select(p => Attribute.GetCustomAttributes(p).FirstOrDefault(a => a.GetType() == typeof(MireVoRequestParameterAttribute)))
                .OfType<MireVoRequestParameterAttribute>();
        }
    }
}
