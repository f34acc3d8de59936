namespace FennoNex.Material.ServiceDataContract.Funds
{
    /// <summary>
    /// 为平台储值（充值）的请求
    /// </summary>
    public class RedeemRequest
    {
        /// <summary>用户编号</summary>
        public string UserId { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>储值金额</summary>
        public decimal Money { get; set; }

        /// <summary>支付方式</summary>
        public int PayType { get; set; }
    }
}
