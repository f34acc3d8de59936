namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 用户签退请求
    /// </summary>
    public class LogoutRequest
    {
        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
