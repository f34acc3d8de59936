/*
 * One refund request, or one message under it, in the same shape. Type, status and reason are
 * plain int codes.
 */
using System;

namespace FennoNex.Material.DomainModule.Order
{
    /// <summary>
    /// 退款单，或退款单下的一条留言
    /// </summary>
    public class RefundInfo
    {
        /// <summary>
        /// Links the refund or the message back to its order.
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>退款类型，见 cn.fennonex.desktop.fenxiao.dictionary.RefundType</summary>
        public int RefundType { get; set; }
        /// <summary>退款状态：1 申请中，2 已拒绝，3 已同意</summary>
        public int Status { get; set; }
        /// <summary>退款原因，见 TradeItemInfoDataSet.TradeRefuseReason</summary>
        public int RefundReason { get; set; }
        public decimal RefundAmount { get; set; }
        public string Explain { get; set; }
        public DateTime Addtime { get; set; }
        /// <summary>
        /// Return address, plus the carrier and waybill number recorded with the refund.
        /// </summary>
        public string RefundAddress { get; set; }
        public string PostCompany { get; set; }
        public string PostId { get; set; }
        /// <summary>留言人</summary>
        public string UserName { get; set; }
    }
}
