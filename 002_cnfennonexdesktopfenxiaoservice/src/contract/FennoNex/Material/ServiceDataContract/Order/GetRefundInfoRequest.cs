/*
 * Names the order whose refund record is wanted.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查看订单的退款单请求
    /// </summary>
    public class GetRefundInfoRequest
    {
        public string OrderId { get; set; }
    }
}
