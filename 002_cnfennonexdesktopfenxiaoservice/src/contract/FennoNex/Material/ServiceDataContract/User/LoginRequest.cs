namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 用户登录请求
    /// </summary>
    public class LoginRequest
    {
        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string LoginPwd { get; set; }

        /// <summary>登录的版本：0 分销版，1 供货版，2 未选择</summary>
        public int VersionTag { get; set; }
    }
}
