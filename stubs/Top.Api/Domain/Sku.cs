// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a sale-property combination of an item.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Sku
    {
        [XmlElement("sku_id")]
        public long SkuId { get; set; }

        [XmlElement("properties")]
        public string Properties { get; set; }

        [XmlElement("properties_name")]
        public string PropertiesName { get; set; }

        [XmlElement("quantity")]
        public long Quantity { get; set; }

        [XmlElement("price")]
        public string Price { get; set; }

        [XmlElement("outer_id")]
        public string OuterId { get; set; }
    }
}
