/*
 * Confirms that the goods for one order were received, completing the trade, with the pay password
 * attached.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 确认收货（交易完成）请求
    /// </summary>
    public class ReceiveAndConfirmOrderRequest
    {
        public string OrderId { get; set; }
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string Paypwd { get; set; }
    }
}
