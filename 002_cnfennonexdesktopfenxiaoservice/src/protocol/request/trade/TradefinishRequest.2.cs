/*
 * Describes the request that confirms receipt for one order. It pairs TradefinishResponse with
 * trade status codes. Its seven properties map to the keys userid, token, orderid, recstate,
 * paypass, explain and url. Each key records its limits through MireVoRequestParameter.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    /// <summary>
    /// 完成订单的请求
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.tradefinish", "单笔订单确认收货")]
    public class TradefinishRequest : MireVoRequest<cn.fennonex.desktop.fenxiao.service.protocol.response.trade.TradefinishResponse, cn.fennonex.desktop.fenxiao.service.protocol.response.status.TradeResponseStatusCode>
    {

        private string _userid;
        private string _token;
        private string _orderid;
        private int _recstate;
        private string _paypass;
        private string _explain;
        private string _url;

        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }

        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// Orderid records limits of 3 to 10.
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 3, 10, "{0}")]
        public string Orderid
        {
            get { return _orderid; }
            set { _orderid = value; }
        }

        /// <summary>
        /// Recstate records 1 as both its minimum and its maximum.
        /// </summary>
        [MireVoRequestParameter("recstate", typeof(int), 1, 1, "{0}")]
        public int Recstate
        {
            get { return _recstate; }
            set { _recstate = value; }
        }

        /// <summary>
        /// Paypass records limits of 3 to 10, while TraderefundRequest allows up to 16.
        /// </summary>
        [MireVoRequestParameter("paypass", typeof(string), 3, 10, "{0}")]
        public string Paypass
        {
            get { return _paypass; }
            set { _paypass = value; }
        }

        /// <summary>
        /// Explain and Url each record limits of 1 to 50.
        /// </summary>
        [MireVoRequestParameter("explain", typeof(string), 1, 50, "{0}")]
        public string Explain
        {
            get { return _explain; }
            set { _explain = value; }
        }

        [MireVoRequestParameter("url", typeof(string), 1, 50, "{0}")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
