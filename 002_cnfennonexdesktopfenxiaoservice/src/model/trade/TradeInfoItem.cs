/*
 * Deserialization target for one trade element of the order-list reply. XmlSerializer binds each
 * lowercase element to its property and converts orderid, num, tradestatus and rfstatus to int and
 * inprice and total to decimal. Text that does not parse in any of those elements makes the whole
 * deserialization fail. dgtime stays a string, and its fixed yyyy-MM-dd HH:mm:ss layout means
 * sorting by the string also sorts by time.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// 一笔订单：查询订单列表（TradesearchResponse）的一行
    /// </summary>
    [XmlRoot("trade")]
    [Serializable]
    public class TradeInfoItem
    {
        /// <summary>系统订单号</summary>
        [XmlElement("orderid")]
        public int Orderid { get; set; }

        /// <summary>第三方（淘宝）交易号</summary>
        [XmlElement("tid")]
        public string Tid { get; set; }

        /// <summary>
        /// Waresid is a string even though Orderid in this class is an int.
        /// </summary>
        [XmlElement("waresid")]
        public string Waresid { get; set; }

        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("image")]
        public string Image { get; set; }

        /// <summary>卖家（供货方）用户名</summary>
        [XmlElement("seller")]
        public string Seller { get; set; }

        /// <summary>买家（下单用户）用户名</summary>
        [XmlElement("buyer")]
        public string Buyer { get; set; }

        /// <summary>
        /// A decimal read with XML number rules: "12.50" parses, but "12,50" or an empty element
        /// fails the whole deserialization.
        /// </summary>
        [XmlElement("inprice")]
        public decimal Inprice { get; set; }

        /// <summary>
        /// Same int parsing as the other numeric elements; an empty num element throws instead of
        /// giving 0.
        /// </summary>
        [XmlElement("num")]
        public int Num { get; set; }

        /// <summary>订单总额</summary>
        [XmlElement("total")]
        public decimal Total { get; set; }

        /// <summary>交易状态：1 已付款，2 已发货，3 交易成功，4 交易撤销</summary>
        [XmlElement("tradestatus")]
        public int Status { get; set; }

        /// <summary>退款状态：0 无，1 申请中，2 已拒绝，3 已同意</summary>
        [XmlElement("rfstatus")]
        public int Rfstatus { get; set; }

        /// <summary>下单时间 yyyy-MM-dd HH:mm:ss</summary>
        [XmlElement("dgtime")]
        public string Dgtime { get; set; }

        /// <summary>
        /// ReceiverState and ReceiverCity arrive as their own elements beside ReceiverAddress, and
        /// nothing here combines them.
        /// </summary>
        [XmlElement("receivername")]
        public string ReceiverName { get; set; }

        [XmlElement("receiveraddress")]
        public string ReceiverAddress { get; set; }

        [XmlElement("receivermobile")]
        public string ReceiverMobile { get; set; }

        [XmlElement("receiverstate")]
        public string ReceiverState { get; set; }

        [XmlElement("receivercity")]
        public string ReceiverCity { get; set; }

        /// <summary>运单号</summary>
        [XmlElement("outsid")]
        public string Outsid { get; set; }

        /// <summary>物流公司代码</summary>
        [XmlElement("companycode")]
        public string CompanyCode { get; set; }

        [XmlElement("memo")]
        public string Memo { get; set; }
    }
}
