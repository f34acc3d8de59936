/*
 * Describes the request that agrees to a refund on one order. It pairs TraderefundResponse with
 * trade status codes. Ten properties map to their keys through MireVoRequestParameter, and each
 * records its declared type and limits. Screenshot is the only property here that sets AllowNull.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    /// <summary>
    /// 同意退款的Request
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.traderefund", "单笔订单同意退款")]
    public class TraderefundRequest : MireVoRequest<cn.fennonex.desktop.fenxiao.service.protocol.response.trade.TraderefundResponse, cn.fennonex.desktop.fenxiao.service.protocol.response.status.TradeResponseStatusCode>
    {


        /// <summary>
        /// One backing field per request parameter, ten in all.
        /// </summary>
        private string _userid;
        private string _token;
        private string _orderid;
        private string _paypass;
        private int _recstate;
        private int _retstate;
        private int _reason;
        private decimal _amount;
        private string _explain;
        private string _screenshot;

        /// <summary>
        /// UserId records limits of 1 to 7, and Token records exactly 32 as both its minimum and
        /// its maximum.
        /// </summary>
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
        /// Orderid takes 3 to 10 characters, Paypass 3 to 16 (an MD5 form has 16).
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 3, 10, "{0}")]
        public string Orderid
        {
            get { return _orderid; }
            set { _orderid = value; }
        }

        [MireVoRequestParameter("paypass", typeof(string), 3, 16, "{0}")]
        public string Paypass
        {
            get { return _paypass; }
            set { _paypass = value; }
        }

        /// <summary>
        /// Recstate, Retstate and Reason each record the int type with 1 as both minimum and
        /// maximum.
        /// </summary>
        [MireVoRequestParameter("recstate", typeof(int), 1, 1, "{0}")]
        public int Recstate
        {
            get { return _recstate; }
            set { _recstate = value; }
        }

        [MireVoRequestParameter("retstate", typeof(int), 1, 1, "{0}")]
        public int Retstate
        {
            get { return _retstate; }
            set { _retstate = value; }
        }

        [MireVoRequestParameter("reason", typeof(int), 1, 1, "{0}")]
        public int Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// Amount records the decimal type with limits of 1 to 10.
        /// </summary>
        [MireVoRequestParameter("amount", typeof(decimal), 1, 10, "{0}")]
        public decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Explain records limits of 1 to 50.
        /// </summary>
        [MireVoRequestParameter("explain", typeof(string), 1, 50, "{0}")]
        public string Explain
        {
            get { return _explain; }
            set { _explain = value; }
        }

        /// <summary>
        /// AllowNull is set to true here, while every other parameter in this class keeps the
        /// default of false.
        /// </summary>
        [MireVoRequestParameter("screenshot", typeof(string), 1, 50, "{0}", AllowNull = true)]
        public string Screenshot
        {
            get { return _screenshot; }
            set { _screenshot = value; }
        }

    }

}
