#region Using Directives

using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade {
    [MireVoRequest("cn.fennonex.api.tradesearch", "查询当前用户的所有订单")]
    public class TradesearchRequest : MireVoRequest<TradesearchResponse, TradeResponseStatusCode> 
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId { get; set; }

        /// <summary>
        /// 令牌
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Token { get; set; }

        /// <summary>
        /// Status is a single-digit value.
        /// </summary>
        [MireVoRequestParameter("status", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int Status { get; set; }
        /// <summary>
        /// The buyer name must be 5–30 characters, and the seller 1–10.
        /// </summary>
        [MireVoRequestParameter("buyer", typeof(string), 5, 30, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Buyer { get; set; }

        [MireVoRequestParameter("seller", typeof(string), 1, 10, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Seller { get; set; }

        /// <summary>
        /// Times are formatted with "{0:G}" and must come out at 16–20 characters. The result
        /// depends on the current culture's general date format.
        /// </summary>
        [MireVoRequestParameter("starttime", typeof(DateTime), 16, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, ParamFormat = "{0:G}")]
        public DateTime Starttime { get; set; }
        [MireVoRequestParameter("endtime", typeof(DateTime), 16, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, ParamFormat = "{0:G}")]
        public DateTime Endtime { get; set; }
    }
}
