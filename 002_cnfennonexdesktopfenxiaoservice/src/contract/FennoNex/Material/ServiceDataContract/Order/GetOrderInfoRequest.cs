/*
 * Looks up one order either by the platform OrderId or by the Taobao trade number, sent with the
 * caller's login token and user name.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查看单笔订单请求：按订单号，或按淘宝交易号
    /// </summary>
    public class GetOrderInfoRequest
    {
        public string OrderId { get; set; }
        public string TaobaoOrderId { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
    }
}
