// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.trades.sold.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("trades_sold_get_response")]
    public class TradesSoldGetResponse : TopResponse
    {
        [XmlArray("trades"), XmlArrayItem("trade")]
        public List<Trade> Trades { get; set; } = new List<Trade>();

        [XmlElement("total_results")]
        public long TotalResults { get; set; }
    }
}
