// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a category of the marketplace.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class ItemCat
    {
        [XmlElement("cid")]
        public long Cid { get; set; }

        [XmlElement("parent_cid")]
        public long ParentCid { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("is_parent")]
        public bool IsParent { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("sort_order")]
        public long SortOrder { get; set; }
    }
}
