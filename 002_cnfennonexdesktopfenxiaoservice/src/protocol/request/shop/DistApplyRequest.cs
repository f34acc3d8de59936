/*
 * Describes the request to apply for distributing other users' wares. WIds carries one
 * comma-separated list of ware IDs, so many wares go in one call.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 申请分销他人在售的商品（wids 为逗号分隔的商品编号）
    /// </summary>
    [MireVoRequest("cn.fennonex.api.distapply", "申请分销商品")]
    public class DistApplyRequest : MireVoRequest<DistApplyResponse, ShopResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token { get; set; }

        /// <summary>
        /// Its numbers, 17 and 2000, differ from the 1 and 2000 that DistApproveRequest gives ids.
        /// </summary>
        [MireVoRequestParameter("wids", typeof(string), 17, 2000, "{0}")]
        public string WIds { get; set; }
    }
}
