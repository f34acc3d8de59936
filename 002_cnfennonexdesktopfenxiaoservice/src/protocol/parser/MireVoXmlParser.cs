/*
 * Turns an XML response body into a response object of type T, using XmlSerializer over the body's
 * UTF-8 bytes. Errors while building the serializer or while deserializing are written to debug
 * output and yield null instead of an exception.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.parser
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    
/**
 * 用于解析捷贝API响应内容XML格式字符串的类
 */
    public class MireVoXmlParser<T, U> where T: MireVoResponse<U>
    {
        private static Regex regex = new Regex("<(\\w+?)[ >]", RegexOptions.Compiled);

        public MireVoXmlParser()
        {
        }

        private string GetRootElement(string body)
        {
            // The pattern takes the first tag name that is followed by a space or >. A <?xml
            // declaration is passed over because ? is not a word character, so "<?xml
            // ...?><userinfo>" gives userinfo.
            Match match = regex.Match(body);
            //如果包含根节点
            if (match.Success)
            {
                return match.Groups[1].ToString();
            }
            else
            {
                throw new Exception("Invalid XML response format!");
            }
        }

        public T Parse(string body)
        {
            XmlSerializer xs = null;

            try
            {
                xs = new XmlSerializer(typeof(T));
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.StackTrace);
            }

            // This call sits outside any try, so a body with no such tag throws, unlike
            // deserialization failures.
            string root = GetRootElement(body);
            object obj = null;
            try
            {
                using (Stream m = new MemoryStream(Encoding.UTF8.GetBytes(body)))
                {
                    obj = xs.Deserialize(m);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.StackTrace);
            }
            T t = (T) obj;
            return t;
        }
    }
}
