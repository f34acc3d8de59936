namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 发送找回密码验证码的请求
    /// </summary>
    public class SendVcodeRequest
    {
        /// <summary>接收验证码的手机号或邮箱</summary>
        public string Recipient { get; set; }

        /// <summary>发送方式：1 手机，2 邮箱</summary>
        public int SendType { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
