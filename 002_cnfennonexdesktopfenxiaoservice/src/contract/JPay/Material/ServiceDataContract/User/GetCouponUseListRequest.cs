using System;

namespace JPay.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询优惠券记录的请求
    /// </summary>
    public class GetCouponUseListRequest
    {
        /// <summary>起始时间</summary>
        public DateTime startdate { get; set; }

        /// <summary>截止时间</summary>
        public DateTime enddate { get; set; }

        /// <summary>类型：0 全部，1 未使用，2 已使用</summary>
        public int type { get; set; }

        /// <summary>页码，从 1 开始</summary>
        public int PageIndex { get; set; }

        /// <summary>每页条数</summary>
        public int PageSize { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
