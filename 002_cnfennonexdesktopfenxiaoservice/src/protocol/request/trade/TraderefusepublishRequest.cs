/*
 * Describes the call that posts one message under an order's refund record: Orderid names the
 * order and Explain carries the text.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    /// <summary>
    /// 在订单的退款单下发布一条留言（买家或卖家）
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.traderefusepublish", "退款单发布留言")]
    public class TraderefusepublishRequest : MireVoRequest<TraderefusepublishResponse, TradeResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// Uses the same orderid parameter as GettraderfRequest and TraderflistRequest, so one
        /// order ID serves fetching the record, listing its messages and posting to it.
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 3, 10)]
        public string Orderid { get; set; }

        /// <summary>
        /// 留言内容
        /// </summary>
        [MireVoRequestParameter("explain", typeof(string), 1, 200)]
        public string Explain { get; set; }
    }
}
