/*
 * Describes the wallet transfer call for the MireVoRequest machinery. The class attribute gives
 * the API method name, and each property's MireVoRequestParameter gives the parameter name, its
 * type and two numbers. Flags mark NeedUrlEncode on the receiver's real name and IsMD5 on the pay
 * password. Replies are typed as TransferResponse with FundsResponseStatusCode.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.funds
{
    /// <summary>
    /// 把钱包余额转给平台上另一用户
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.transfer", "钱包余额转账")]
    public class TransferRequest : MireVoRequest<TransferResponse, FundsResponseStatusCode>
    {
        /// <summary>
        /// userid and token come first in every request class here. This class uses the short
        /// attribute form, without the "{0}" argument that the shop requests pass.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        /// <summary>
        /// Its two numbers are equal (32, 32), unlike userid's 1 and 7.
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>接收者用户名</summary>
        [MireVoRequestParameter("receiver", typeof(string), 2, 20)]
        public string Receiver { get; set; }

        /// <summary>接收者姓名</summary>
        [MireVoRequestParameter("truename", typeof(string), 2, 8, NeedUrlEncode = true)]
        public string TrueName { get; set; }

        /// <summary>转账金额</summary>
        [MireVoRequestParameter("amount", typeof(decimal), 1, 6)]
        public decimal Amount { get; set; }

        /// <summary>支付密码</summary>
        [MireVoRequestParameter("paypwd", typeof(string), 6, 16, IsMD5 = true)]
        public string PayPwd { get; set; }
    }
}
