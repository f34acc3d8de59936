namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
    
/**
 * 查看单笔订单详情请求类
 */
    [MireVoRequest("cn.fennonex.api.tradeget", "查看单笔订单详情")]
    public class TradegetRequest : MireVoRequest<TradegetResponse, TradeResponseStatusCode>
    {
        /// <summary>
        /// userid 1 to 7 characters. The token below must be exactly 32 characters.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId {set;get;}
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token {set;get;}
        /// <summary>
        /// orderid and tid each take 5 to 30 characters, so a 4-character id falls outside the
        /// declared range. A trade is asked for by one of them; the other is sent empty.
        /// </summary>
        [MireVoRequestParameter("orderid", typeof(string), 5, 30, AllowNull = true)]
        public string Orderid {set;get;}
        [MireVoRequestParameter("tid", typeof(string), 5, 30, AllowNull = true)]
        public string Tid {set;get;}
    }
}
