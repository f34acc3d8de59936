// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): one fee line of a delivery template.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class TopFee
    {
        [XmlElement("service_type")]
        public string ServiceType { get; set; }

        [XmlElement("destination")]
        public string Destination { get; set; }

        [XmlElement("start_standard")]
        public string StartStandard { get; set; }

        [XmlElement("start_fee")]
        public string StartFee { get; set; }

        [XmlElement("add_standard")]
        public string AddStandard { get; set; }

        [XmlElement("add_fee")]
        public string AddFee { get; set; }
    }
}
