/*
 * Adds a text message under the refund of one order.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 在订单的退款单下留言请求
    /// </summary>
    public class SendMessageRequest
    {
        public string OrderId { get; set; }
        public string Explain { get; set; }
    }
}
