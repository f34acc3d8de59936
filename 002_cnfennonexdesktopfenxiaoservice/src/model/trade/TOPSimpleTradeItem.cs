/*
 * Flat data holder for one Taobao order as the order list shows it. It holds the identifiers that
 * link the order to the platform (Tid, Num_iid, Outer_iid, Waresid, OrderId), price and quantity,
 * buyer, seller and address fields, and shipping data. Three strings drive the row's buttons and
 * background. It has no logic; every value is set by the code that builds the list.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    using System;

    /// <summary>
    /// 从淘宝取得、待在平台上下单或发货的一笔淘宝订单的简要信息
    /// </summary>
    public class TOPSimpleTradeItem
    {
        /// <summary>淘宝交易号</summary>
        public string Tid { get; set; }

        /// <summary>淘宝交易状态的文字</summary>
        public string OrderStatusName { get; set; }

        /// <summary>平台处理状态（"缺Waresid"、"缺OrderId"、"待发货"、"订单完成"，或交易列表的 "0"–"4"）</summary>
        public string Status { get; set; }

        public string WaresTitle { get; set; }

        public string WaresImageUrl { get; set; }

        /// <summary>销售属性文字</summary>
        public string Propnames { get; set; }

        /// <summary>淘宝商品的商家编码（平台商品编号）</summary>
        public string Outer_iid { get; set; }

        /// <summary>淘宝商品编号</summary>
        public string Num_iid { get; set; }

        /// <summary>平台商品编号</summary>
        public string Waresid { get; set; }

        /// <summary>平台订单号</summary>
        public string OrderId { get; set; }

        /// <summary>
        /// An int, while ShopItemSelectedSalePropValueModel keeps SkuId as a string, so moving a
        /// value between the two needs a conversion.
        /// </summary>
        public int SkuId { get; set; }

        /// <summary>
        /// Inprice, TotalPrice and PostFee are decimal, while the SKU model keeps InPrice as a
        /// double.
        /// </summary>
        public decimal Inprice { get; set; }

        public int Num { get; set; }

        /// <summary>
        /// A separate field: nothing here computes it from Inprice and Num.
        /// </summary>
        public decimal TotalPrice { get; set; }

        /// <summary>快递方式：1 快递，2 平邮，3 EMS，4 虚拟，0 其他</summary>
        public int PostType { get; set; }

        public decimal PostFee { get; set; }

        /// <summary>
        /// Left at DateTime.MinValue if it is never assigned.
        /// </summary>
        public DateTime AddTime { get; set; }

        public string Buyer { get; set; }

        public string BuyerQQ { get; set; }

        public string BuyerWangWang { get; set; }

        public string BuyerMemo { get; set; }

        public string BuyerTrueName { get; set; }

        public string Seller { get; set; }

        public string SellerQQ { get; set; }

        public string SellerWangWang { get; set; }

        /// <summary>收货人</summary>
        public string Consignee { get; set; }

        /// <summary>
        /// Province, City and District are separate fields beside Address and ShortAddress, and
        /// nothing here combines them.
        /// </summary>
        public string Province { get; set; }

        public string City { get; set; }

        public string District { get; set; }

        public string ShortAddress { get; set; }

        public string Address { get; set; }

        public string Zip { get; set; }

        public string Telphone { get; set; }

        public string Remark { get; set; }

        /// <summary>平台订单的物流公司代码与运单号</summary>
        public string PostCompany { get; set; }

        public string PostId { get; set; }

        /// <summary>列表中"下单"、"发货"按钮的 Visibility，及行背景色</summary>
        public string Visibilityorder { get; set; }

        /// <summary>
        /// Visibilityorder and Visibilitysend are strings rather than enum values, so they must
        /// hold names that a Visibility conversion accepts, e.g. "Visible" or "Collapsed".
        /// </summary>
        public string Visibilitysend { get; set; }

        public string BackgroundColor { get; set; }
    }
}
