/*
 * Records how returned goods were sent back for one order: the carrier, the waybill number and the
 * return address, confirmed by the pay password.
 */
namespace FennoNex.Material.ServiceDataContract.Order
{
    /// <summary>
    /// 退货（填写退货的物流信息）请求
    /// </summary>
    public class ReturnGoodsRequest
    {
        public string OrderId { get; set; }
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }
        public string PostCompany { get; set; }
        public string PostId { get; set; }
        public string RefundAddress { get; set; }
    }
}
