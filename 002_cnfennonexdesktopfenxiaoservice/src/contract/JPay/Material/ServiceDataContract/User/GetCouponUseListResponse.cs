using System.Collections.Generic;
using JPay.Material.DomainModule;

namespace JPay.Material.ServiceDataContract.User
{
    /// <summary>
    /// 优惠券记录的查询结果
    /// </summary>
    public class GetCouponUseListResponse
    {
        /// <summary>记录总数</summary>
        public int TotalCount { get; set; }

        /// <summary>当前页的记录</summary>
        public List<CouponUseInfo> CouponUseList { get; set; }
    }
}
