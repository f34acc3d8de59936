namespace FennoNex.Material.ServiceDataContract.FundsTransaction
{
    /// <summary>
    /// 钱包余额提现到支付宝的请求
    /// </summary>
    public class AlipayOutRequest
    {
        /// <summary>用户编号</summary>
        public string UserId { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>支付宝帐户</summary>
        public string Account { get; set; }

        /// <summary>支付宝户名</summary>
        public string TrueName { get; set; }

        /// <summary>提现金额</summary>
        public decimal Money { get; set; }

        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }
    }
}
