namespace JPay.Material.ServiceDataContract.User
{
    /// <summary>
    /// 修改用户信息的请求
    /// </summary>
    public class UpdateUserInfoRequest
    {
        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }

        /// <summary>身份证号</summary>
        public string Idcard { get; set; }

        /// <summary>手机号码</summary>
        public string Mobile { get; set; }

        /// <summary>电子邮件</summary>
        public string Email { get; set; }
    }
}
