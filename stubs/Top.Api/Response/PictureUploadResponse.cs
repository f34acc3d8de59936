// Stand-in for the Taobao open-platform SDK's picture upload answer (outside code, not served by any registry here).
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    public class PictureUploadResponse : TopResponse
    {
        [XmlElement("picture")]
        public Picture Picture { get; set; }
    }
}
