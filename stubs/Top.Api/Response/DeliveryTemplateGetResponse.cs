// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.delivery.template.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("delivery_template_get_response")]
    public class DeliveryTemplateGetResponse : TopResponse
    {
        [XmlArray("delivery_templates"), XmlArrayItem("delivery_template")]
        public List<DeliveryTemplate> DeliveryTemplates { get; set; } = new List<DeliveryTemplate>();

        [XmlElement("total_results")]
        public long TotalResults { get; set; }
    }
}
