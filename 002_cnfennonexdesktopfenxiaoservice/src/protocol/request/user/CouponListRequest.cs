/*
 * Describes the coupon-list call as a typed object. The class attribute ties it to
 * cn.fennonex.api.couponlist, and the generic arguments pair it with CouponListResponse and the
 * user status codes. Each property's attribute names the wire parameter and its declared type.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 查询用户的优惠券（分页）。type 与 status 为 0 时不作筛选；给出 startdate、enddate 时只列出这段时间内发放的优惠券。
    /// </summary>
    [MireVoRequest("cn.fennonex.api.couponlist", "查询优惠券")]
    public class CouponListRequest : MireVoRequest<CouponListResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// 1 商户，2 门票类，3 酒店类，4 旅游类
        /// </summary>
        [MireVoRequestParameter("type", typeof(int), 1, 1)]
        public int Type { get; set; }

        /// <summary>
        /// 1 未使用，2 已使用
        /// </summary>
        [MireVoRequestParameter("status", typeof(int), 1, 1)]
        public int Status { get; set; }

        /// <summary>
        /// The format gives exactly 19 characters (four-digit year, then two digits each for month,
        /// day, hour, minute and second, on a 24-hour clock). That is the number passed twice to
        /// the attribute. The property is nullable so it can be left unset.
        /// </summary>
        [MireVoRequestParameter("startdate", typeof(DateTime), 19, 19, "{0:yyyy-MM-dd HH:mm:ss}", CheckSkip = true)]
        public DateTime? StartDate { get; set; }

        [MireVoRequestParameter("enddate", typeof(DateTime), 19, 19, "{0:yyyy-MM-dd HH:mm:ss}", CheckSkip = true)]
        public DateTime? EndDate { get; set; }

        [MireVoRequestParameter("pageindex", typeof(int), 1, 5)]
        public int PageIndex { get; set; }

        [MireVoRequestParameter("pagesize", typeof(int), 1, 5)]
        public int PageSize { get; set; }
    }
}
