/*
 * Describes the "cn.fennonex.api.traderefuse" call, described as refusing a refund on one order
 * and answered by TraderefuseResponse with TradeResponseStatusCode statuses. Alongside the
 * session's user id and token, it sends an order id, a pay password and a memo. Each value goes
 * under the lower-case wire key given in its MireVoRequestParameter.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    [MireVoRequestAttribute("cn.fennonex.api.traderefuse", "单笔订单拒绝退款")]
    public class TraderefuseRequest : MireVoRequest<TraderefuseResponse, TradeResponseStatusCode>
    {
        /// <summary>
        /// UserId and Token use the same wire keys and attribute arguments as in the other
        /// session-bound requests.
        /// </summary>
        private string _userid;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string UserId
        {
            get { return this._userid; }
            set { this._userid = value; }
        }

        private string _token;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string Token
        {
            get { return this._token; }
            set { this._token = value; }
        }

        private string _orderid;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("orderid", typeof(string), 3, 10, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string Orderid
        {
            get { return this._orderid; }
            set { this._orderid = value; }
        }

        private string _paypass;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("paypass", typeof(string), 3, 16, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string Paypass
        {
            get { return this._paypass; }
            set { this._paypass = value; }
        }

        private string _memo;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("memo", typeof(string), 3, 10, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string Memo
        {
            get { return this._memo; }
            set { this._memo = value; }
        }
    }
}
