/*
 * Carries the single refund record of an order as a RefundInfo.
 */
using FennoNex.Material.DomainModule.Order;

namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查看订单的退款单应答
    /// </summary>
    public class GetRefundInfoResponse
    {
        public RefundInfo RefundInfo { get; set; }
    }
}
