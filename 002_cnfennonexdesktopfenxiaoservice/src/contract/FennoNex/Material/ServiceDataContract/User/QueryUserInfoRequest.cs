namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询用户信息的请求
    /// </summary>
    public class QueryUserInfoRequest
    {
        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }
    }
}
