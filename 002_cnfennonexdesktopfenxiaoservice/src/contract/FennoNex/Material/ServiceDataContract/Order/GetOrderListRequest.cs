/*
 * Filters the order list by status, buyer or seller, an order-time window, mobile, order id or
 * product id, and asks for one page of the result.
 */
using System;

namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查询订单列表请求：按状态、买家或卖家、下单时间与分页
    /// </summary>
    public class GetOrderListRequest
    {
        /// <summary>交易状态，0 为全部</summary>
        public int OrderStatus { get; set; }
        public string Buyer { get; set; }
        public string Seller { get; set; }
        /// <summary>
        /// StartTime and EndTime are plain DateTime, so an unset bound arrives as DateTime.MinValue
        /// rather than null, unlike the nullable date filters in the Wares requests.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>页码，从 1 开始</summary>
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string mobile { get; set; }
        public string orderid { get; set; }
        public string waresid { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
    }
}
