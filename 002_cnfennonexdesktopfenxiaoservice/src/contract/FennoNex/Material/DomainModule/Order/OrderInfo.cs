/*
 * One order row for list and detail views. It holds the ware and SKU, prices, buyer and seller,
 * status codes with their display names, shipping and recipient data, paging totals and button
 * visibility.
 */
using System;

namespace FennoNex.Material.DomainModule.Order
{
    /// <summary>
    /// 订单（交易）信息
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// Our own order number, separate from the third-party Tid.
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>第三方（淘宝）交易号</summary>
        public string Tid { get; set; }
        public string Waresid { get; set; }
        public string WaresTitle { get; set; }
        public string WaresImageUrl { get; set; }
        public string PropNames { get; set; }
        public int SkuID { get; set; }
        public decimal Inprice { get; set; }
        public int Num { get; set; }
        public decimal PostFee { get; set; }
        public int PostType { get; set; }
        /// <summary>
        /// Display text for the PostType code.
        /// </summary>
        public string PostTypeNsame { get; set; }
        /// <summary>
        /// Stored as given; nothing here derives it from Inprice, Num or PostFee.
        /// </summary>
        public decimal TotalPrice { get; set; }
        public string Seller { get; set; }
        /// <summary>
        /// Structured contact details, null unless assigned. Seller is a separate plain string.
        /// </summary>
        public SellerInfo SellerInfo { get; set; }
        public string Buyer { get; set; }
        public string BuyerContact { get; set; }
        /// <summary>交易状态，见 TradeStatus</summary>
        public int OrderStatus { get; set; }
        /// <summary>
        /// Display text for the OrderStatus code; the two are set independently.
        /// </summary>
        public string OrderStatusName { get; set; }
        /// <summary>退款状态：0 无退款，见 TradeStatus.TradeRefundSending</summary>
        public int RefundStatus { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue when never set.
        /// </summary>
        public DateTime AddTime { get; set; }
        public string PostCompany { get; set; }
        public string PostId { get; set; }
        public string Consignee { get; set; }
        public string Telphone { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string Address { get; set; }
        public string Zip { get; set; }
        public string Remark { get; set; }
        /// <summary>查询结果的总页数（每行相同）</summary>
        public int PageCount { get; set; }
        /// <summary>查询结果的总行数（每行相同）</summary>
        public int RecordCount { get; set; }
        /// <summary>列表中“发货”按钮的可见性（Visible/Hidden）</summary>
        public string Visibilitysend { get; set; }
        /// <summary>列表中“订单”按钮的可见性（Visible/Hidden）</summary>
        public string Visibilityorder { get; set; }
    }
}
