/*
 * Wraps the single OrderInfo returned for a GetOrderInfoRequest.
 */
using FennoNex.Material.DomainModule.Order;

namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查看单笔订单应答
    /// </summary>
    public class GetOrderInfoResponse
    {
        public OrderInfo orderInfo { get; set; }
    }
}
