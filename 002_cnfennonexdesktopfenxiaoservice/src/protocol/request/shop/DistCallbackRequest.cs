/*
 * Describes the distributor's report of upload results as three lists read by position: the nth
 * entries of WIds, States and Remarks belong together.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 分销商报告已获准分销的商品上传到其网店的结果：wids、states（success 或 failure）与 remarks 一一对应，
    /// 分别以逗号、逗号与竖线分隔
    /// </summary>
    [MireVoRequest("cn.fennonex.api.distcallback", "报告分销商品的上传结果")]
    public class DistCallbackRequest : MireVoRequest<DistCallbackResponse, ShopResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token { get; set; }

        /// <summary>
        /// Example: WIds "a,b", States "success,failure" and Remarks "|reason" pair ware a with
        /// success and an empty remark, and ware b with failure and "reason".
        /// </summary>
        [MireVoRequestParameter("wids", typeof(string), 17, 10000, "{0}")]
        public string WIds { get; set; }

        [MireVoRequestParameter("states", typeof(string), 1, 10000, "{0}")]
        public string States { get; set; }

        /// <summary>
        /// The only list marked AllowNull and CheckSkip, and its lower number is 0, unlike WIds and
        /// States.
        /// </summary>
        [MireVoRequestParameter("remarks", typeof(string), 0, 20000, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Remarks { get; set; }
    }
}
