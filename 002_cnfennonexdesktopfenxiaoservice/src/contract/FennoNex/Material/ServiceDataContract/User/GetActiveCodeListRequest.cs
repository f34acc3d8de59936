namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询所有未使用激活码的请求
    /// </summary>
    public class GetActiveCodeListRequest
    {
        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
