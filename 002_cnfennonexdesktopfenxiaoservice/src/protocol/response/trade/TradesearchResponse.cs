using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// The XML root is "orderinfo". Status maps onto the trade status codes; the trades of the
    /// page asked for come in "trades".
    /// </summary>
    [Serializable]
    [XmlRoot("orderinfo")]
    public class TradesearchResponse : MireVoResponse<TradeResponseStatusCode>
    {
        /// <summary>
        /// 符合条件的订单总数（分页前）
        /// </summary>
        [MireVoResponseField("total", typeof(int), false, false, "", false, false, false)]
        public int Total { get; set; }

        /// <summary>
        /// 本页的订单
        /// </summary>
        [MireVoResponseListField("trades", true, false)]
        [XmlArrayItem(Type = typeof(TradeInfoItem), ElementName = "trade")]
        public ObservableCollection<TradeInfoItem> Trades { get; set; }

        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)this.Status;
        }
    }
}
