/*
 * Describes the cn.fennonex.api.tradagree call, which agrees to a refund on a single order.
 * Besides the usual user id and token, it carries the order id and a payment password. It is
 * answered by TradeagreeResponse with trade status codes.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    [MireVoRequestAttribute("cn.fennonex.api.tradagree", "单笔订单同意退款")]
    public class TradeagreeRequest : MireVoRequest<TradeagreeResponse, TradeResponseStatusCode>
    {
        /// <summary>
        /// 平台账号
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        /// <summary>
        /// 登陆授权
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// 订单号码
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 3, 10)]
        public string Orderid { get; set; }

        /// <summary>
        /// 支付便签密码
        /// </summary>
        [MireVoRequestParameter("paypass", typeof(string), 3, 16)]
        public string Paypass { get; set; }
    }

}
