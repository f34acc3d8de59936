/*
 * Messages on a refund form, read under a tradeinfo root, as a collection of TradeMessageItem.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// 查询退款单留言的应答：留言按时间先后
    /// </summary>
    [Serializable]
    [XmlRoot("tradeinfo")]
    public class TraderflistResponse : MireVoResponse<TradeResponseStatusCode>
    {
        /// <summary>
        /// Each entry is a message element inside a Messages wrapper. Because this is an
        /// ObservableCollection, a view bound to it sees items added after loading.
        /// </summary>
        [MireVoResponseListField("messages", true, false)]
        [XmlArrayItem(Type = typeof(TradeMessageItem), ElementName = "message")]
        public ObservableCollection<TradeMessageItem> Messages { get; set; }

        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)Status;
        }
    }
}
