namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 注册新用户的请求
    /// </summary>
    public class RegisterUserRequest
    {
        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string LoginPwd { get; set; }

        /// <summary>邮箱</summary>
        public string Email { get; set; }

        /// <summary>身份证号</summary>
        public string IdCardNo { get; set; }

        /// <summary>手机</summary>
        public string Mobile { get; set; }

        /// <summary>真实姓名</summary>
        public string TrueName { get; set; }

        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }

        /// <summary>激活码，没有时为空</summary>
        public string ActiveCode { get; set; }
    }
}
