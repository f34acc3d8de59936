namespace FennoNex.Material.ServiceDataContract.Funds
{
    /// <summary>
    /// 把余额转给平台上另一用户的请求
    /// </summary>
    public class TransferFundsRequest
    {
        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>接收者（用户名）</summary>
        public string Receiver { get; set; }

        /// <summary>接收者姓名</summary>
        public string ReceiverTrueName { get; set; }

        /// <summary>金额</summary>
        public decimal Money { get; set; }

        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string PayPwd { get; set; }
    }
}
