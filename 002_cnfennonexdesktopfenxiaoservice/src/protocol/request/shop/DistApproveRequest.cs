/*
 * Describes the supplier's review call. It sends several application IDs in Ids and one Status
 * string that applies to all of them, plus an optional remark.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 供货商审核分销申请（ids 为逗号分隔的申请编号；status 为 APPROVED_OK 或 APPROVED_ERROR）
    /// </summary>
    [MireVoRequest("cn.fennonex.api.distapprove", "审核分销申请")]
    public class DistApproveRequest : MireVoRequest<DistApproveResponse, ShopResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token { get; set; }

        [MireVoRequestParameter("ids", typeof(string), 1, 2000, "{0}")]
        public string Ids { get; set; }

        /// <summary>
        /// A single status covers the whole Ids list, so approving some applications and rejecting
        /// others takes two requests.
        /// </summary>
        [MireVoRequestParameter("status", typeof(string), 1, 20, "{0}")]
        public string Status { get; set; }

        /// <summary>
        /// The only parameter here with AllowNull, NeedUrlEncode and CheckSkip set, marking it as
        /// the optional free-text field.
        /// </summary>
        [MireVoRequestParameter("remark", typeof(string), 1, 200, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Remark { get; set; }
    }
}
