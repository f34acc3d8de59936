/*
 * Describes the "cn.fennonex.api.tradeadd" call for adding one order, answered by TradeAddResponse
 * with TradeResponseStatusCode statuses. Besides the session's user id and token, it carries the
 * item, a price, the pay password, a quantity, the receiver's name, address, mobile, state and
 * city, an id and a memo. Each property's MireVoRequestParameter sets its wire key, value type and
 * format, and a few add AllowNull or IsMD5.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    /// <summary>
    /// The first argument is the remote method name, and the second is its human-readable
    /// description.
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.tradeadd", "新增一笔订单")]
    public class TradeAddRequest : MireVoRequest<TradeAddResponse, TradeResponseStatusCode>
    {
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

        private string _waresid;
        /// <summary>
        /// The property is named ItemId, but its wire key is "waresid", which matches the backing
        /// field rather than the property name.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("waresid", typeof(string), 17, 25, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string ItemId
        {
            get { return this._waresid; }
            set { this._waresid = value; }
        }

        private string _inprice;
        /// <summary>
        /// The value is held as a string yet declared to the attribute as typeof(decimal). Only
        /// Inprice, Tid and Memo in this class carry AllowNull = true.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("inprice", typeof(decimal), 1, 10, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, AllowNull = true)]
        public string Inprice
        {
            get { return this._inprice; }
            set { this._inprice = value; }
        }

        private string _paypass;
        /// <summary>
        /// The only property in this class flagged IsMD5.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("paypass", typeof(string), 6, 16, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, IsMD5 = true)]
        public string PayPass
        {
            get { return this._paypass; }
            set { this._paypass = value; }
        }

        private int _num;
        /// <summary>
        /// An unset Num stays 0, the int default, because the property is not nullable.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("num", typeof(int), 1, 50, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public int Num
        {
            get { return this._num; }
            set { this._num = value; }
        }

        private string _receivername;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("receivername", typeof(string), 1, 5, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string ReceiverName
        {
            get { return this._receivername; }
            set { this._receivername = value; }
        }

        private string _receiveraddress;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("receiveraddress", typeof(string), 2, 100, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string ReceiverAddress
        {
            get { return this._receiveraddress; }
            set { this._receiveraddress = value; }
        }

        private string _receivermobile;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("receivermobile", typeof(string), 11, 11, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string ReceiverMobile
        {
            get { return this._receivermobile; }
            set { this._receivermobile = value; }
        }

        private string _receiverstate;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("receiverstate", typeof(string), 2, 10, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string ReceiverState
        {
            get { return this._receiverstate; }
            set { this._receiverstate = value; }
        }

        private string _receivercity;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("receivercity", typeof(string), 2, 10, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string ReceiverCity
        {
            get { return this._receivercity; }
            set { this._receivercity = value; }
        }

        private string _tid;
        /// <summary>
        /// Like Inprice, Tid and Memo are marked AllowNull. The other string properties carry no
        /// such flag, so they stay null until assigned.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("tid", typeof(string), 1, 20, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, AllowNull = true)]
        public string Tid
        {
            get { return this._tid; }
            set { this._tid = value; }
        }

        private string _memo;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("memo", typeof(string), 1, 20, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, AllowNull = true)]
        public string Memo
        {
            get { return this._memo; }
            set { this._memo = value; }
        }
    }
}
