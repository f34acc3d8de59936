// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.delivery.template.add.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("delivery_template_add_response")]
    public class DeliveryTemplateAddResponse : TopResponse
    {
        [XmlElement("delivery_template")]
        public DeliveryTemplate DeliveryTemplate { get; set; }
    }
}
