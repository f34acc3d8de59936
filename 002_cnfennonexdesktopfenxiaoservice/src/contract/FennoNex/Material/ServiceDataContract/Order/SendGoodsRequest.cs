/*
 * Marks one order as shipped by giving the waybill number and the logistics company code.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 订单发货请求
    /// </summary>
    public class SendGoodsRequest
    {
        public string OrderId { get; set; }
        /// <summary>运单号</summary>
        public string PostId { get; set; }
        /// <summary>物流公司代码</summary>
        public string CompanyCode { get; set; }
    }
}
