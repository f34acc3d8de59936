namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 凭验证码重设密码的请求
    /// </summary>
    public class UpdatePwdByVcodeRequest
    {
        /// <summary>新密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string NewPwd { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>验证码</summary>
        public string Vcode { get; set; }

        /// <summary>密码类型：1 登录密码，2 支付密码</summary>
        public int PwdType { get; set; }
    }
}
