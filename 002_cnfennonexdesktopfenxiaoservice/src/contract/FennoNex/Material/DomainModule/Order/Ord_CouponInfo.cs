/*
 * Carries one coupon code for an order.
 */
namespace FennoNex.Material.DomainModule.Order
{
    /// <summary>
    /// 下单时使用的优惠码
    /// </summary>
    public class Ord_CouponInfo
    {
        /// <summary>
        /// No parameterless constructor exists, so each instance is built with a code, which may be
        /// null.
        /// </summary>
        public Ord_CouponInfo(string couponCode)
        {
            CouponCode = couponCode;
        }

        public string CouponCode { get; set; }
    }
}
