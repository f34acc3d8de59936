/*
 * Names, by its string OrderId, the order whose refund messages are wanted.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 查看订单退款单下的留言请求
    /// </summary>
    public class GetMessageInfoListRequest
    {
        public string OrderId { get; set; }
    }
}
