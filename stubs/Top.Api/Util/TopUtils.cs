// Stand-in for the Taobao open-platform SDK's TopUtils (outside code, not served by any registry here).
// It checks and decodes the callback parameters that the stand-in sign-in (the stub server) hands back,
// by this library's own rule:
//   top_parameters = Base64(UTF-8 of "key=value&key=value", values URL-escaped)
//   top_sign       = Base64(MD5(UTF-8 of top_parameters + app secret))
// Both travel URL-escaped in the callback URL's query.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Top.Api.Util
{
    public abstract class TopUtils
    {
        /// <summary>
        /// True when the callback URL carries top_parameters and a top_sign that fits them under the secret.
        /// </summary>
        public static bool VerifyTopResponse(string callbackUrl, string appSecret)
        {
            Uri uri = new Uri(callbackUrl);
            IDictionary<string, string> query = SplitQuery(uri.Query.TrimStart('?'));
            string parameters, sign;
            if (!query.TryGetValue("top_parameters", out parameters) || !query.TryGetValue("top_sign", out sign))
            {
                return false;
            }
            return Sign(parameters, appSecret) == sign;
        }

        /// <summary>
        /// The signature of the (decoded) top_parameters value under the secret.
        /// </summary>
        public static string Sign(string topParams, string appSecret)
        {
            using (MD5 md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(topParams + appSecret)));
            }
        }

        /// <summary>
        /// Decodes a top_parameters value, URL-escaped or not, into its key/value pairs.
        /// </summary>
        public static IDictionary<string, string> DecodeTopParams(string topParams)
        {
            if (string.IsNullOrEmpty(topParams))
            {
                return null;
            }
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(topParams)));
            return SplitQuery(text);
        }

        private static Dictionary<string, string> SplitQuery(string query)
        {
            var result = new Dictionary<string, string>();
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                result[key] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return result;
        }
    }
}
