namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 购买淘宝会员名绑定次数的请求
    /// </summary>
    public class BuyBindCountRequest
    {
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string Paypwd { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
