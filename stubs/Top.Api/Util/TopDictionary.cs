// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the
// parameters of a request as text. Null values are left out; times go as yyyy-MM-dd HH:mm:ss,
// booleans as true/false, numbers in the invariant culture.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Top.Api.Util
{
    public class TopDictionary : Dictionary<string, string>
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        public void Add(string key, object value)
        {
            string text;
            if (value == null)
            {
                return;
            }
            if (value is DateTime)
            {
                text = ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            }
            else if (value is bool)
            {
                text = (bool)value ? "true" : "false";
            }
            else
            {
                text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(text))
            {
                this[key] = text;
            }
        }
    }
}
