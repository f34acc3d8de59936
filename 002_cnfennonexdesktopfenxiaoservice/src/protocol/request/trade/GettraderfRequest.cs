/*
 * Describes the call that fetches an order's refund record. The order is given by the platform
 * order ID in Orderid, and the answer comes back as GettraderfResponse.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    /// <summary>
    /// 查看订单的退款单
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.gettraderf", "查看订单的退款单")]
    public class GettraderfRequest : MireVoRequest<GettraderfResponse, TradeResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// A string here while TradeInfoItem.Orderid is an int, so callers convert it, e.g. 12345
        /// becomes "12345".
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 3, 10)]
        public string Orderid { get; set; }
    }
}
