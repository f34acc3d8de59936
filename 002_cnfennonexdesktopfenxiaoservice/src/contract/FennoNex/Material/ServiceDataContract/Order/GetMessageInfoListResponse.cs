/*
 * Returns the messages left under an order's refund as RefundInfo entries; the list has no initial
 * value, so it is null until set.
 */
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Order;

namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查看订单退款单下的留言应答
    /// </summary>
    public class GetMessageInfoListResponse
    {
        public List<RefundInfo> RefundInfoList { get; set; }
    }
}
