/*
 * Describes the cn.fennonex.api.alipayin call, which stores value on the platform through Alipay.
 * It carries the user id, the login token and a decimal amount, and is answered by
 * AlipayInResponse with funds status codes. Token is declared with both bounds at 32.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.funds
{
    [MireVoRequestAttribute("cn.fennonex.api.alipayin", "用支付宝为平台储值")]
    public class AlipayInRequest : MireVoRequest<AlipayInResponse, FundsResponseStatusCode>
    {
        /// <summary>
        /// 平台账号
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        /// <summary>
        /// 登陆授权
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// 储值金额
        /// </summary>
        [MireVoRequestParameter("amount", typeof(decimal), 1, 5)]
        public decimal Amount { get; set; }
    }

}
