/*
 * The reply is bound under a tradeinfo root, and the inherited integer Status is cast to
 * TradeResponseStatusCode, which StatusInformation uses to find the matching code attribute.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
  [Serializable]
  [XmlRoot(ElementName = "tradeinfo")]
  public class TradesendResponse : MireVoResponse<TradeResponseStatusCode>
  {
    public override TradeResponseStatusCode GetStatusCode()
    {
      return (TradeResponseStatusCode)Status;
    }
  }
}
