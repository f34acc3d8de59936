// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): what
// every answer carries. An error answer fills code/msg (and sub_code/sub_msg) and nothing else.
using System.Xml.Serialization;

namespace Top.Api
{
    public abstract class TopResponse
    {
        [XmlElement("code")]
        public string ErrCode { get; set; }

        [XmlElement("msg")]
        public string ErrMsg { get; set; }

        [XmlElement("sub_code")]
        public string SubErrCode { get; set; }

        [XmlElement("sub_msg")]
        public string SubErrMsg { get; set; }

        /// <summary>The answer's text as it came.</summary>
        [XmlIgnore]
        public string Body { get; set; }

        [XmlIgnore]
        public bool IsError
        {
            get { return !string.IsNullOrEmpty(ErrCode) || !string.IsNullOrEmpty(SubErrCode); }
        }
    }
}
