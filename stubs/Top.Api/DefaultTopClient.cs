// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the
// client. It posts the request's parameters, form-encoded (UTF-8), to the URL it is given, with
// method (the API name), app_key, session, timestamp, format=xml and v=2.0. A file parameter
// travels as Base64 of its bytes under its name, with its file name under name + "_filename".
// The answer is XML whose root is the response class's root (serialized by the stub server with
// XmlSerializer), or error_response with code/msg/sub_code/sub_msg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Top.Api.Request;
using Top.Api.Util;

namespace Top.Api
{
    public class DefaultTopClient : ITopClient
    {
        private readonly string serverUrl;
        private readonly string appKey;
        private readonly string appSecret;

        public DefaultTopClient(string serverUrl, string appKey, string appSecret)
        {
            this.serverUrl = serverUrl;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        public T Execute<T>(ITopRequest<T> request, string session) where T : TopResponse, new()
        {
            var form = new TopDictionary();
            form.Add("method", request.GetApiName());
            form.Add("app_key", appKey);
            form.Add("session", session);
            form.Add("timestamp", DateTime.Now);
            form.Add("format", "xml");
            form.Add("v", "2.0");
            foreach (KeyValuePair<string, string> kv in request.GetParameters())
            {
                form[kv.Key] = kv.Value;
            }
            var upload = request as ITopUploadRequest<T>;
            if (upload != null)
            {
                foreach (KeyValuePair<string, FileItem> kv in upload.GetFileParameters())
                {
                    if (kv.Value != null)
                    {
                        form[kv.Key] = Convert.ToBase64String(kv.Value.GetContent());
                        form[kv.Key + "_filename"] = kv.Value.GetFileName();
                    }
                }
            }
            return Parse<T>(Post(form));
        }

        private string Post(IDictionary<string, string> form)
        {
            var query = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in form)
            {
                if (string.IsNullOrEmpty(kv.Value))
                {
                    continue;
                }
                query.Append(query.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
            }
            byte[] data = Encoding.UTF8.GetBytes(query.ToString());
            var req = (HttpWebRequest)WebRequest.Create(serverUrl);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            req.ServicePoint.Expect100Continue = false;
            using (Stream stream = req.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (var rsp = (HttpWebResponse)req.GetResponse())
            using (var reader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static T Parse<T>(string body) where T : TopResponse, new()
        {
            XElement root = XDocument.Parse(body).Root;
            T response;
            if (root.Name.LocalName == "error_response")
            {
                response = new T
                {
                    ErrCode = (string)root.Element("code"),
                    ErrMsg = (string)root.Element("msg"),
                    SubErrCode = (string)root.Element("sub_code"),
                    SubErrMsg = (string)root.Element("sub_msg")
                };
            }
            else
            {
                using (var reader = new StringReader(body))
                {
                    response = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            response.Body = body;
            return response;
        }
    }
}
