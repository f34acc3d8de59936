namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 用户升级的请求
    /// </summary>
    public class UserUpgradeRequest
    {
        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }
    }
}
