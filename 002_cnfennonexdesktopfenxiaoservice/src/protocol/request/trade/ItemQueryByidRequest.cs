namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

/**
 * 按淘宝交易号查询对应的平台商品与平台订单的请求类
 */
    [MireVoRequest("cn.fennonex.api.itemquerybytid", "按淘宝交易号查询平台商品与订单")]
    public class ItemQueryByidRequest : MireVoRequest<ItemQueryByidResponse, TradeResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId {set;get;}
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token {set;get;}
        /// <summary>
        /// The Taobao trade numbers, the items' outer ids (platform ware ids) and the Taobao item
        /// numbers, each comma-separated and position by position.
        /// </summary>
        [MireVoRequestParameter("tid", typeof(string), 1, 4000)]
        public string Tid {set;get;}
        [MireVoRequestParameter("outid", typeof(string), 1, 4000)]
        public string Out_id {set;get;}
        [MireVoRequestParameter("numiid", typeof(string), 1, 4000)]
        public string Num_iid {set;get;}
    }
}
