/*
 * Maps one item element of the itemquerybytid XML reply. It links a Taobao trade number to the
 * platform ware, platform order and order status found for it.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// 一笔淘宝订单在平台上的对应：商品（按商家编码）、平台订单与其状态（cn.fennonex.api.itemquerybytid 应答的一行）
    /// </summary>
    [Serializable]
    [XmlRoot("item")]
    public class Tid_numidEntities
    {
        /// <summary>淘宝交易号</summary>
        [XmlElement("tid")]
        public string Tid { get; set; }

        /// <summary>平台商品编号；"0" 为商家编码对不上平台商品，没有商家编码时为空</summary>
        [XmlElement("waresid")]
        public string WaresId { get; set; }

        /// <summary>
        /// A read-only alias of WaresId for callers that use the other spelling. XmlIgnore keeps it
        /// out of XML, so only WaresId binds to the waresid element.
        /// </summary>
        [XmlIgnore]
        public string Waresid
        {
            get { return WaresId; }
        }

        /// <summary>该淘宝交易在平台上的订单号，未下单时为空</summary>
        [XmlElement("orderid")]
        public string OrderId { get; set; }

        /// <summary>平台订单状态："0" 未下单，"10" 已付款（未发货），"20" 已发货，"60" 完成，"-1" 撤销</summary>
        [XmlElement("status")]
        public string FennonexOrderStatus { get; set; }
    }
}
