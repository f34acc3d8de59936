/*
 * Holds the trade handled in the after-sale dialog. ConvertQueryResponse fills only Tid,
 * Company_code and Out_sid from an order-detail field dictionary and leaves the other fields to
 * the caller.
 */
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

        /// <summary>第三方（淘宝）交易号</summary>
        public string Tid { get; set; }

        /// <summary>物流公司代码</summary>
        public string Company_code { get; set; }

        /// <summary>运单号</summary>
        public string Out_sid { get; set; }

        /// <summary>
        /// 订单详情（TradegetResponse.Fields）中的淘宝交易号与物流信息
        /// </summary>
        public static TradeItem ConvertQueryResponse(System.Collections.Generic.IDictionary<string, object> fields)
        {
            object tid, company, outsid;
            // TryGetValue sets the out variable to null when a key is missing, so absent fields
            // give null instead of throwing. A null dictionary throws NullReferenceException here.
            fields.TryGetValue("tid", out tid);
            fields.TryGetValue("companycode", out company);
            fields.TryGetValue("outsid", out outsid);
            // as string gives null for values of other types; e.g. a boxed int under "outsid"
            // becomes null, not its digits.
            return new TradeItem { Tid = tid as string, Company_code = company as string, Out_sid = outsid as string };
        }
    }
}
