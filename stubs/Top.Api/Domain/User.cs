// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the signed-in seller.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class User
    {
        [XmlElement("user_id")]
        public long UserId { get; set; }

        [XmlElement("nick")]
        public string Nick { get; set; }

        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("has_shop")]
        public bool HasShop { get; set; }
    }
}
