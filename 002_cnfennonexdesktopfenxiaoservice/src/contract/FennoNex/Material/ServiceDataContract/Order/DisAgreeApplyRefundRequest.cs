/*
 * Rejects a buyer's refund application for one order, giving a written explanation and confirming
 * with the pay password.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 拒绝退款申请请求
    /// </summary>
    public class DisAgreeApplyRefundRequest
    {
        public string OrderId { get; set; }
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }
        public string Explain { get; set; }
    }
}
