// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a delivery (freight) template of the seller.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class DeliveryTemplate
    {
        [XmlElement("template_id")]
        public long TemplateId { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("valuation")]
        public long Valuation { get; set; }

        [XmlArray("fee_list"), XmlArrayItem("top_fee")]
        public List<TopFee> FeeList { get; set; } = new List<TopFee>();
    }
}
