// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.picture.upload.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("picture_upload_response")]
    public class PictureUploadResponse : TopResponse
    {
        [XmlElement("picture")]
        public Picture Picture { get; set; }
    }
}
