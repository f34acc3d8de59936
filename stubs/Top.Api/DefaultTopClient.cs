// Stand-in for the Taobao open-platform SDK's client (outside code, not served by any registry here).
// It posts each call to the URL it is given (a setting on this machine): the method name, app key,
// session and the call's parameters as form fields, files as multipart/form-data. The answer is XML
// whose root is the response element, or "error_response" with code and msg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Top.Api.Util;

namespace Top.Api
{
    public class DefaultTopClient : ITopClient
    {
        private readonly string serverUrl, appKey;

        public DefaultTopClient(string serverUrl, string appKey, string appSecret)
        {
            this.serverUrl = serverUrl;
            this.appKey = appKey;
        }

        public T Execute<T>(ITopRequest<T> request, string session) where T : TopResponse, new()
        {
            var fields = new Dictionary<string, string>(request.GetParameters());
            fields["method"] = request.GetApiName();
            fields["app_key"] = appKey;
            fields["session"] = session;
            fields["format"] = "xml";
            var upload = request as ITopUploadRequest<T>;
            try
            {
                using (var client = new WebClient())
                {
                    byte[] answer = upload == null ? client.UploadValues(serverUrl, ToCollection(fields)) : PostFiles(client, fields, upload.GetFileParameters());
                    return Parse<T>(Encoding.UTF8.GetString(answer));
                }
            }
            catch (Exception ex)
            {
                return new T { ErrCode = "client-error", ErrMsg = ex.Message };
            }
        }

        private static System.Collections.Specialized.NameValueCollection ToCollection(IDictionary<string, string> fields)
        {
            var values = new System.Collections.Specialized.NameValueCollection();
            foreach (KeyValuePair<string, string> field in fields)
            {
                if (field.Value != null)
                {
                    values.Add(field.Key, field.Value);
                }
            }
            return values;
        }

        private byte[] PostFiles(WebClient client, IDictionary<string, string> fields, IDictionary<string, FileItem> files)
        {
            string boundary = "----top" + DateTime.Now.Ticks.ToString("x");
            var body = new MemoryStream();
            Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); body.Write(b, 0, b.Length); };
            foreach (KeyValuePair<string, string> field in fields)
            {
                if (field.Value != null)
                {
                    write(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, field.Key, field.Value));
                }
            }
            foreach (KeyValuePair<string, FileItem> file in files)
            {
                if (file.Value != null)
                {
                    write(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, file.Key, file.Value.FileName));
                    body.Write(file.Value.Content, 0, file.Value.Content.Length);
                    write("\r\n");
                }
            }
            write("--" + boundary + "--\r\n");
            client.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + boundary;
            return client.UploadData(serverUrl, body.ToArray());
        }

        private static T Parse<T>(string xml) where T : TopResponse, new()
        {
            XElement root = XDocument.Parse(xml).Root;
            T response = root.Name.LocalName == "error_response"
                ? new T { ErrCode = (string)root.Element("code"), ErrMsg = (string)root.Element("msg") }
                : (T)new XmlSerializer(typeof(T), new XmlRootAttribute(root.Name.LocalName)).Deserialize(root.CreateReader());
            response.Body = xml;
            return response;
        }
    }
}
