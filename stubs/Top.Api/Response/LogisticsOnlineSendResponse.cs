// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.logistics.online.send.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("logistics_online_send_response")]
    public class LogisticsOnlineSendResponse : TopResponse
    {
        [XmlElement("shipping")]
        public Shipping Shipping { get; set; }
    }
}
