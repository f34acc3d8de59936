// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a category of the seller's own shop.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class SellerCat
    {
        [XmlElement("cid")]
        public long Cid { get; set; }

        [XmlElement("parent_cid")]
        public long ParentCid { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("sort_order")]
        public long SortOrder { get; set; }
    }
}
