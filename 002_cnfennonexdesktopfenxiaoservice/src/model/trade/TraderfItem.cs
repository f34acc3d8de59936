namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    /// <summary>
    /// 一笔交易退款的资金明细
    /// </summary>
    public class TraderfItem
    {
        /// <summary>系统订单号</summary>
        public string Orderid { get; set; }

        /// <summary>退款金额</summary>
        public decimal Amount { get; set; }

        /// <summary>说明</summary>
        public string Explain { get; set; }
    }
}
