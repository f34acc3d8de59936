// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): where an item ships from.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Location
    {
        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("city")]
        public string City { get; set; }
    }
}
