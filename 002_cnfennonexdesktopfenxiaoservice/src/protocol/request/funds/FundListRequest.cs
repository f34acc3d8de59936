/*
 * Describes the "cn.fennonex.api.fundlist" call, a funds-detail reconciliation query answered by
 * FundListResponse with FundsResponseStatusCode statuses. Each property's MireVoRequestParameter
 * names its wire key, value type and format. The session's user id and token travel with a fund
 * type and a start date and end date.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.funds
{
    [MireVoRequestAttribute("cn.fennonex.api.fundlist", "资金明细对账查询")]
    public class FundListRequest : MireVoRequest<FundListResponse, FundsResponseStatusCode>
    {
        /// <summary>
        /// Adds no checks of its own, so nothing in this class constrains the order of the dates or
        /// the value of the fund type.
        /// </summary>
        public override void Validate()
        {
        }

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

        private int _fundtype;
        /// <summary>
        /// An unset FundType stays 0, the int default, because the property is not nullable.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("fundtype", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public int FundType
        {
            get { return this._fundtype; }
            set { this._fundtype = value; }
        }

        private DateTime _startdate;
        /// <summary>
        /// The yyyy-MM-dd format writes a four-digit year, a zero-padded month and a zero-padded
        /// day joined by hyphens, and drops the time of day. An unset date keeps DateTime.MinValue,
        /// which still formats to ten characters.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("startdate", typeof(DateTime), 10, 10, "{0:yyyy-MM-dd}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public DateTime StartDate
        {
            get { return this._startdate; }
            set { this._startdate = value; }
        }

        private DateTime _enddate;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("enddate", typeof(DateTime), 10, 10, "{0:yyyy-MM-dd}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public DateTime EndDate
        {
            get { return this._enddate; }
            set { this._enddate = value; }
        }
    }
}
