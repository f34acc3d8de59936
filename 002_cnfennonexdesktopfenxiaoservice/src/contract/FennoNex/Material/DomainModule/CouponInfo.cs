namespace FennoNex.Material.DomainModule
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class CouponInfo
    {
        /// <summary>优惠券码</summary>
        public string CouponCode { get; set; }

        /// <summary>可使用对象详细信息</summary>
        public string CouponDetails { get; set; }

        /// <summary>查询结果的总条数</summary>
        public int RecordCount { get; set; }

        /// <summary>查询结果的总页数</summary>
        public int PageCount { get; set; }
    }
}
