/*
 * Describes the call that lists the messages under an order's refund record. Its reply,
 * TraderflistResponse, is where TradeMessageItem rows come from.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    /// <summary>
    /// 查询订单退款单下的留言
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.traderflist", "查询退款单的留言")]
    public class TraderflistRequest : MireVoRequest<TraderflistResponse, TradeResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// The same orderid that TraderefusepublishRequest takes when a message is posted.
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 3, 10)]
        public string Orderid { get; set; }
    }
}
