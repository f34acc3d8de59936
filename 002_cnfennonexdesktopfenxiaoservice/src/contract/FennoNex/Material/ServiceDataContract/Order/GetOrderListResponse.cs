/*
 * Returns the matching orders for one page as OrderInfo entries; the list is null until assigned.
 */
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Order;

namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查询订单列表应答
    /// </summary>
    public class GetOrderListResponse
    {
        public List<OrderInfo> OrderInfoList { get; set; }
    }
}
