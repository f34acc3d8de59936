namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 用户升级的请求
    /// </summary>
    public class UserUpgradeRequest
    {
        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }

        /// <summary>激活码（升级方式 1）</summary>
        public string ActiveCode { get; set; }

        /// <summary>升级类型</summary>
        public int UpgradeType { get; set; }

        /// <summary>升级方式：1 激活码，2 支付密码</summary>
        public int UpgradeWay { get; set; }
    }
}
