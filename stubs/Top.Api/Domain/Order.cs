// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): one item line of a trade.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Order
    {
        [XmlElement("num_iid")]
        public long NumIid { get; set; }

        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("num")]
        public long Num { get; set; }

        [XmlElement("price")]
        public string Price { get; set; }

        [XmlElement("outer_iid")]
        public string OuterIid { get; set; }

        [XmlElement("outer_sku_id")]
        public string OuterSkuId { get; set; }

        [XmlElement("sku_properties_name")]
        public string SkuPropertiesName { get; set; }
    }
}
