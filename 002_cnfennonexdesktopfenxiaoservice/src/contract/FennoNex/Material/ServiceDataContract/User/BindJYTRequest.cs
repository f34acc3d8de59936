namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 绑定捷易通账户的请求
    /// </summary>
    public class BindJYTRequest
    {
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string JYTPaypwd { get; set; }

        /// <summary>捷易通用户名</summary>
        public string JYTUserName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
