/*
 * Describes the request sent under cn.fennonex.api.tradefinish. It carries the user id, token, an
 * order id and a pay password as request parameters, and is answered by TradefinishResponse with
 * TradeResponseStatusCode statuses.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade {
    using System;
    using System.Xml.Serialization;
    using System.Web.Script.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol;
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 功能：单笔订单确认收货
    /// </summary>
    [MireVoRequest("cn.fennonex.api.tradefinish", "单笔订单确认收货")]
    public class TradefinishRequest : MireVoRequest<TradefinishResponse, TradeResponseStatusCode> {

        private string userId;

        /// <summary>
        /// 用户ID
        /// </summary>
        [MireVoRequestParameter("userid", typeof(System.String), 1, 7)]
        public string UserId {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private string token;

        /// <summary>
        /// 登录后分配给用户的Token
        /// </summary>
        [MireVoRequestParameter("token", typeof(System.String),32, 32)]
        public string Token {
            get { return this.token; }
            set { this.token = value; }
        }

        /// <summary>
        /// Backs Orderid, sent as "orderid". Its attribute numbers are 3 and 10, narrower than the
        /// 5 and 30 used for orderid in TradesendRequest.
        /// </summary>
        private string orderid;
        /// <summary>
        /// 要确认收货的订单号
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(System.String), 3, 10)]
        public string Orderid {
            get { return this.orderid; }
            set { this.orderid = value; }
        }

        /// <summary>
        /// Backs Paypass. The property's value is sent as given, and no hashing happens in this
        /// class.
        /// </summary>
        private string _paypass;

        /// <summary>
        /// Sent as the "paypass" parameter: 3 to 16 characters (an MD5 form has 16).
        /// </summary>
        [MireVoRequestParameter("paypass", typeof(System.String), 3, 16)]
        public string Paypass {
            get { return _paypass; }
            set { _paypass = value; }
        }
    }
}
