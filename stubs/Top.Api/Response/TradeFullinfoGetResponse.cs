// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.trade.fullinfo.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("trade_fullinfo_get_response")]
    public class TradeFullinfoGetResponse : TopResponse
    {
        [XmlElement("trade")]
        public Trade Trade { get; set; }
    }
}
