// Stand-in for the Taobao open-platform SDK's Picture (outside code, not served by any registry here).
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    public class Picture
    {
        [XmlElement("picture_path")]
        public string PicturePath { get; set; }
    }
}
