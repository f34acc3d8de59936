/*
 * Holds the shipping method, postage and recipient address for an order as plain settable
 * properties with no checks.
 */
namespace FennoNex.Material.DomainModule.Order
{
    /// <summary>
    /// 订单的收货与邮费信息
    /// </summary>
    public class Ord_LogisticsInfo
    {
        /// <summary>邮寄方式，见 TradeItemInfoDataSet.PostWay</summary>
        public int PostType { get; set; }
        /// <summary>
        /// A decimal, so fee amounts keep exact cents.
        /// </summary>
        public decimal PostFee { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string Zip { get; set; }
        public string Address { get; set; }
        public string Telphone { get; set; }
        /// <summary>收货人</summary>
        public string Consignee { get; set; }
    }
}
