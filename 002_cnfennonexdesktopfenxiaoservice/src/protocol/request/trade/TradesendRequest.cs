/*
 * Describes the request sent under cn.fennonex.api.tradesend. Its parameters are the user id,
 * token, order id, an outside id and a company code, and it is paired with TradesendResponse and
 * TradeResponseStatusCode.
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
    /// 功能：增加新订单
    /// </summary>
    [MireVoRequest("cn.fennonex.api.tradesend", "新增一笔订单")]
    public class TradesendRequest : MireVoRequest<TradesendResponse, TradeResponseStatusCode> {

        /// <summary>
        /// UserId and Token repeat the declarations used by every request class in this document.
        /// </summary>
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
        /// Backs Orderid, sent as "orderid" with the numbers 5 and 30 in its attribute.
        /// </summary>
        private string orderid;
        /// <summary>
        /// 新增订单
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(System.String), 5, 30)]
        public string Orderid {
            get { return this.orderid; }
            set { this.orderid = value; }
        }

        /// <summary>
        /// Backs Outsid, sent as "outsid". Its attribute gives the type as typeof(string), the same
        /// type as the System.String used elsewhere.
        /// </summary>
        private string outsid;
        /// <summary>
        /// 外部订单编号（运单号）
        /// </summary>
        [MireVoRequestParameter("outsid", typeof(string), 1, 20)]
        public string Outsid {
            get { return this.outsid; }
            set { this.outsid = value; }
        }

        /// <summary>
        /// Backs CompanyCode, sent as "companycode".
        /// </summary>
        private string companyCode;

        /// <summary>
        /// 供货商公司代码
        /// </summary>
        [MireVoRequestParameter("companycode", typeof(System.String),1, 20)]
        public string CompanyCode {
            get { return this.companyCode; }
            set { this.companyCode = value; }
        }
    }
}
