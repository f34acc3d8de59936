/*
 * Turns an XML-serializable object into an indented UTF-8 string with CRLF line breaks.
 */
namespace FennoNex.Common.SOA
{
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// 对象的 XML 文本（UTF-8 声明，缩进，CRLF 换行）
    /// </summary>
    public static class XMLSerializer
    {
        public static string Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte order mark, so the decoded string starts with
                // the XML declaration.
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, NewLineChars = "\r\n" };
                // The writer is disposed before ToArray so its buffered output reaches the stream.
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    // Uses the runtime type; a null value throws here.
                    new System.Xml.Serialization.XmlSerializer(value.GetType()).Serialize(writer, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
