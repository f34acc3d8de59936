/*
 * Carries what is needed to place one order: the product and SKU with a quantity, the Taobao trade
 * it mirrors, buyer contact, remark, shipping details, coupons and the caller's login identity.
 */
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Order;

namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 新增订单请求
    /// </summary>
    public class AddOrderRequest
    {
        public string Waresid { get; set; }
        /// <summary>第三方（淘宝）交易号</summary>
        public string Tid { get; set; }
        public int Num { get; set; }
        public int SkuID { get; set; }
        /// <summary>买家联系方式：旺旺;QQ</summary>
        public string BuyerContact { get; set; }
        public string Remark { get; set; }
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }
        /// <summary>是否需要支付密码（1 需要）；平台下单总要支付密码</summary>
        public int IsNeedPayPwd { get; set; }
        /// <summary>
        /// LogisticsInfo and Ord_CouponList have no initial values, unlike the lists in the Wares
        /// contracts, so they stay null unless the sender assigns them.
        /// </summary>
        public Ord_LogisticsInfo LogisticsInfo { get; set; }
        public List<Ord_CouponInfo> Ord_CouponList { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
    }
}
