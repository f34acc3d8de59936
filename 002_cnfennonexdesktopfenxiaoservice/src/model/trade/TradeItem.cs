namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    /// <summary>
    /// 售后对话框所处理的一笔交易
    /// </summary>
    public class TradeItem
    {
        /// <summary>系统订单号</summary>
        public string Orderid { get; set; }

        /// <summary>卖家用户名</summary>
        public string Seller { get; set; }

        /// <summary>买家用户名</summary>
        public string Buyer { get; set; }

        /// <summary>退款状态：1 申请中</summary>
        public int Rfstatus { get; set; }
    }
}
