namespace JPay.Material.DomainModule
{
    /// <summary>
    /// 优惠券记录
    /// </summary>
    public class CouponUseInfo
    {
        /// <summary>优惠券码</summary>
        public string CouponCode { get; set; }

        /// <summary>可使用对象详细信息</summary>
        public string CouponDetails { get; set; }

        /// <summary>使用时间，未使用为空</summary>
        public string UseTime { get; set; }
    }
}
