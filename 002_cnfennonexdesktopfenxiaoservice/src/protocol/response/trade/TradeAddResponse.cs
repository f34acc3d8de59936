/*
 * The response to adding an order, read from an orderinfo root. It exposes the new order's system
 * id as Orderid.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade {
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 功能：增加新订单
    /// </summary>
    [Serializable()]
    [XmlRoot("orderinfo")]
    public class TradeAddResponse : MireVoResponse<TradeResponseStatusCode> {

        /// <summary>
        /// 新订单的系统订单号
        /// </summary>
        [MireVoResponseField("orderid", typeof(int), false, false, "", false, false, false)]
        public int Orderid { get; set; }

        /// <summary>
        /// 获取响应包状态
        /// </summary>
        public override TradeResponseStatusCode GetStatusCode() {
            // Casts the inherited Status to TradeResponseStatusCode for callers of the typed base.
            return (TradeResponseStatusCode)this.Status;
        }
    }
}
