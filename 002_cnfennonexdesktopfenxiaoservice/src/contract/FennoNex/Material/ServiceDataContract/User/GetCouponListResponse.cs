using System.Collections.Generic;
using FennoNex.Material.DomainModule;

namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 优惠券的查询结果
    /// </summary>
    public class GetCouponListResponse
    {
        /// <summary>当前页的优惠券</summary>
        public List<CouponInfo> CouponList { get; set; }
    }
}
