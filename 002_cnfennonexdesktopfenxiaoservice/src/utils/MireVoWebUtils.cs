/*
 * Sends HTTP GET and POST calls with form-encoded parameters, reads each reply as text, and parses
 * query parameters from returned URIs for the Top SDK helpers. BuildQuery is shared by the URL
 * builders and the POST body. GetWebRequest sets the common options, including the instance
 * timeout, and GetResponseAsString reads and closes each response. GET falls back to UTF-8 when
 * the reply names no charset, while POST throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Top.Api.Util;

namespace cn.fennonex.desktop.fenxiao.service.utils {
    /// <summary>
    /// 淘宝开放平台一般请求类。
    /// </summary>
	public sealed class MireVoWebUtils
    {
		private int _timeout;
		public int Timeout {
			get {
				return _timeout;
			}
			set {
				_timeout = value;
			}
		}
		public MireVoWebUtils() {
			// The default timeout is 100000 ms, i.e. 100 seconds, applied to each request by
			// GetWebRequest.
			_timeout = 100000;
		}
        public string BuildGetUrl(string url, IDictionary<string, string> parameters)
        {
            if (parameters != null && parameters.Count > 0)
            {
                // Appends with "&" when the URL already has a query, else with "?"; with null or
                // empty parameters the URL is returned unchanged.
                url = url + (url.Contains("?") ? "&" : "?") + BuildQuery(parameters);
            }

            return url;
        }

        public static string BuildQuery(IDictionary<string, string> parameters)
        {
            StringBuilder query = new StringBuilder();
            bool hasQuery = false;

            foreach (KeyValuePair<string, string> kv in parameters)
            {
                // Pairs with an empty key or value are dropped, so {a: "x y", b: ""} becomes
                // "a=x%20y"; keys are not escaped.
                if (string.IsNullOrEmpty(kv.Key) || string.IsNullOrEmpty(kv.Value))
                {
                    continue;
                }

                if (hasQuery)
                {
                    query.Append("&");
                }

                query.Append(kv.Key);
                query.Append("=");
                query.Append(Uri.EscapeDataString(kv.Value));

                hasQuery = true;
            }
            return query.ToString();
        }

	    public string DoGet(string url, IDictionary<string, string> parameters)
        {
            if (parameters != null && parameters.Count > 0)
            {
                url = url + (url.Contains("?") ? "&" : "?") + BuildQuery(parameters);
            }

            HttpWebRequest req = GetWebRequest(url, "GET");
            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse();

            // Uses the response charset, or UTF-8 (as requested) when the response names none.
            Encoding encoding = string.IsNullOrEmpty(resp.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(resp.CharacterSet);
            return GetResponseAsString(resp, encoding);
        }

		
        public string DoPost(string url, IDictionary<string, string> parameters) {

            HttpWebRequest req = GetWebRequest(url, "POST");
            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";

            // The body is the same query string BuildQuery gives for a GET, encoded as UTF-8 to
            // match the content type.
            byte[] postData = Encoding.UTF8.GetBytes(BuildQuery(parameters));

			System.Diagnostics.Debug.WriteLine("Request to {0}", url);

            Stream reqStream = req.GetRequestStream();
            reqStream.Write(postData, 0, postData.Length);
            reqStream.Close();

            HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();

            if (string.IsNullOrEmpty(rsp.CharacterSet))
            {
				System.Diagnostics.Debug.WriteLine("Response from {0} incorrect", url);
                
                // Unlike DoGet, a reply with no charset is an error; the message rebuilds the
                // query, so it includes every parameter value sent.
                throw new InvalidDataException(string.Format("Response from {0} and data {1} incorrect", url, BuildQuery(parameters)));
            }

            Encoding encoding = Encoding.GetEncoding(rsp.CharacterSet);

            return GetResponseAsString(rsp, encoding);
        }

        public string GetResponseAsString(HttpWebResponse rsp, Encoding encoding)
        {
            Stream stream = null;
            StreamReader reader = null;

            // The finally block closes the reader, stream and response even when reading throws,
            // so callers must not use rsp afterwards.
            try
            {
                // 以字符流的方式读取HTTP响应
                stream = rsp.GetResponseStream();
                reader = new StreamReader(stream, encoding);

                return reader.ReadToEnd();
            }
            finally
            {
                // 释放资源
                if (reader != null)
                    reader.Close();
                if (stream != null)
                    stream.Close();
                if (rsp != null)
                    rsp.Close();
            }
        }
        
        public HttpWebRequest GetWebRequest(string url, string method)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // Turning off Expect100Continue makes POST send its body straight away instead of
            // first waiting for a 100 Continue reply.
            req.ServicePoint.Expect100Continue = false;
            req.Method = method;
            req.KeepAlive = true;
            req.UserAgent = "MireVoNet";
			req.Timeout = _timeout;
            return req;
        }

        public static Dictionary<string, string> GetQueryParametersFromUri(Uri uri)
        {
            var dict = new Dictionary<string, string>();
            // Reads name=value pairs from the whole absolute URI. Values are URL-decoded, and
            // a repeated name makes Dictionary.Add throw.
            Regex regx = new Regex(@"(?<PaNaVa>(?<PaNa>[^\?^\&^=]+)=(?<PaVa>[^\?^\&]+)).?");
            MatchCollection matchs = regx.Matches(uri.AbsoluteUri);

            foreach (Match _match in matchs)
            {
                dict.Add(_match.Groups["PaNa"].Value, Uri.UnescapeDataString(_match.Groups["PaVa"].Value));
            }

            return dict;
        }

        public static bool ValidateFallbackUrl(Uri uri)
        {
            return TopUtils.VerifyTopResponse(uri.AbsoluteUri, "YOUR_SESSION_SECRET");
        }

	    public static Dictionary<string, string> DecodeTopParameters(Uri url)
	    {
		    // Throws KeyNotFoundException when the URI has no top_parameters, and the as cast
		    // yields null if the decoded map is not a Dictionary.
		    return TopUtils.DecodeTopParams(GetQueryParametersFromUri(url)["top_parameters"]) as Dictionary<string, string>;
	    }
    }
}
