namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 签署分销协议的请求
    /// </summary>
    public class SignRequest
    {
        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
