namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询激活码的请求
    /// </summary>
    public class GetActiveCodeInfoRequest
    {
        /// <summary>激活码</summary>
        public string ActiveCode { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
