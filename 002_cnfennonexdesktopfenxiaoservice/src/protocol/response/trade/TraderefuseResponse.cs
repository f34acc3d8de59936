/*
 * Response to a trade refusal call, read from a tradeinfo XML root; GetStatusCode casts the base
 * Status to TradeResponseStatusCode.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    [XmlRoot("tradeinfo")]
    [Serializable]
    public class TraderefuseResponse : MireVoResponse<TradeResponseStatusCode>
    {
        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)Status;
        }
    }
}
