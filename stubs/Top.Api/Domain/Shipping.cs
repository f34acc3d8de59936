// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the result of sending a trade.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Shipping
    {
        [XmlElement("is_success")]
        public bool IsSuccess { get; set; }
    }
}
