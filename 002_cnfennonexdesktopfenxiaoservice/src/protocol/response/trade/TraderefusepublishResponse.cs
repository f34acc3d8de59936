/*
 * Answer to posting a message on a refund form, read under a tradeinfo root. It declares no field
 * of its own, and GetStatusCode reads the inherited Status as a trade status code.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// 退款单发布留言的应答
    /// </summary>
    [Serializable]
    [XmlRoot("tradeinfo")]
    public class TraderefusepublishResponse : MireVoResponse<TradeResponseStatusCode>
    {
        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)Status;
        }
    }
}
