/*
 * Opens or amends a refund on one order, stating reason, amount, explanation and the goods' state,
 * with the pay password attached.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 申请退款（或修改退款协议）请求
    /// </summary>
    public class ApplyRefundRequest
    {
        public string OrderId { get; set; }
        /// <summary>退款原因，见 TradeItemInfoDataSet.TradeRefuseReason</summary>
        public int RefundReason { get; set; }
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string Paypwd { get; set; }
        /// <summary>
        /// RefundAmount is a decimal, so an amount such as 12.50 keeps its exact value rather than
        /// picking up the rounding a double would add.
        /// </summary>
        public decimal RefundAmount { get; set; }
        public string Explain { get; set; }
        /// <summary>是否已收到货，见 TradeRefuseRecStatusType</summary>
        public int IsReceived { get; set; }
        /// <summary>是否退货，见 TradeRefusesStatusType</summary>
        public int RefundStatus { get; set; }
    }
}
