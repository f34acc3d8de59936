/*
 * Declares the parameters of the cn.fennonex.api.tradesearch call as attributed properties,
 * answered by a TradesearchResponse with TradeResponseStatusCode. Each MireVoRequestParameter
 * attribute names the wire key with its type, bounds and format, and the two times also carry a
 * ParamFormat.
 */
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
        /// Bounds 1 and 1 allow a single-character status value.
        /// </summary>
        [MireVoRequestParameter("status", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int Status { get; set; }
        /// <summary>
        /// Buyer and Seller are the only parameters here with AllowNull = true, and their bounds
        /// differ: 5–30 for buyer, 1–10 for seller.
        /// </summary>
        [MireVoRequestParameter("buyer", typeof(string), 5, 30, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, AllowNull = true)]
        public string Buyer { get; set; }

        [MireVoRequestParameter("seller", typeof(string), 1, 10, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, AllowNull = true)]
        public string Seller { get; set; }

        /// <summary>
        /// Times are formatted as "yyyy-MM-dd HH:mm:ss" (19 characters, within 16–20).
        /// </summary>
        [MireVoRequestParameter("starttime", typeof(DateTime), 16, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, ParamFormat = "{0:yyyy-MM-dd HH:mm:ss}")]
        public DateTime Starttime { get; set; }
        /// <summary>
        /// Endtime uses the same format and bounds as Starttime; nothing here checks that it falls
        /// after Starttime.
        /// </summary>
        [MireVoRequestParameter("endtime", typeof(DateTime), 16, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, ParamFormat = "{0:yyyy-MM-dd HH:mm:ss}")]
        public DateTime Endtime { get; set; }

        /// <summary>
        /// 页码（从 1 开始）与每页行数；每页行数为 0 时返回全部
        /// </summary>
        [MireVoRequestParameter("pageno", typeof(int), 1, 5, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int PageNo { get; set; }
        /// <summary>
        /// Both paging values are bounded 1 to 5, which as character lengths allows up to 99999.
        /// </summary>
        [MireVoRequestParameter("pagesize", typeof(int), 1, 5, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int PageSize { get; set; }
    }
}
