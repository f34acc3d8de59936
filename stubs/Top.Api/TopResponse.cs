// Stand-in for the Taobao open-platform SDK's response base (outside code, not served by any registry here).
using System.Xml.Serialization;

namespace Top.Api
{
    public abstract class TopResponse
    {
        [XmlElement("code")]
        public string ErrCode { get; set; }

        [XmlElement("msg")]
        public string ErrMsg { get; set; }

        /// <summary>The answer as it came.</summary>
        [XmlIgnore]
        public string Body { get; set; }

        [XmlIgnore]
        public bool IsError
        {
            get { return !string.IsNullOrEmpty(ErrCode); }
        }
    }
}
