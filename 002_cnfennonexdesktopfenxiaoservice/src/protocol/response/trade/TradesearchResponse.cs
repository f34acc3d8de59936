using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// The XML root is "orderinfo". Status maps onto the trade status codes.
    /// </summary>
    [Serializable]
    [XmlRoot("orderinfo")]
    public class TradesearchResponse : MireVoResponse<TradeResponseStatusCode>
    {
        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)this.Status;
        }
    }
}
