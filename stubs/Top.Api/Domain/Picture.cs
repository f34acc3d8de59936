// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): an uploaded picture.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Picture
    {
        [XmlElement("picture_id")]
        public long PictureId { get; set; }

        [XmlElement("picture_category_id")]
        public long PictureCategoryId { get; set; }

        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("picture_path")]
        public string PicturePath { get; set; }
    }
}
