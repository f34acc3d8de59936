namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 用异业通账户激活用户的请求
    /// </summary>
    public class ActivatesRequest
    {
        /// <summary>异业通用户名</summary>
        public string JYTUserName { get; set; }

        /// <summary>异业通密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string JYTPayPwd { get; set; }
    }
}
