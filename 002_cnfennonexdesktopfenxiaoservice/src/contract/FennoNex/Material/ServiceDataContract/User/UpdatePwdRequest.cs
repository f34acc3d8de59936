namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 修改密码的请求
    /// </summary>
    public class UpdatePwdRequest
    {
        /// <summary>密码类型：1 登录密码，2 支付密码</summary>
        public int PwdType { get; set; }

        /// <summary>原密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string OldPwd { get; set; }

        /// <summary>新密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string NewPwd { get; set; }
    }
}
