namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询优惠券的请求
    /// </summary>
    public class GetCouponListRequest
    {
        /// <summary>优惠券类型：0 全部，1 商户，2 门票类，3 酒店类，4 旅游类</summary>
        public int couponType { get; set; }

        /// <summary>状态：0 全部，1 未使用，2 已使用</summary>
        public int Status { get; set; }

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
