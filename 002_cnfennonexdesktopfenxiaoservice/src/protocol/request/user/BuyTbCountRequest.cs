/*
 * Describes the call that buys one more rebinding of the Taobao member name from the account
 * balance, confirmed by the pay password.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 用账户余额购买一次淘宝会员名的换绑次数。
    /// </summary>
    [MireVoRequest("cn.fennonex.api.buytbcount", "购买淘宝会员名绑定次数")]
    public class BuyTbCountRequest : MireVoRequest<BuyTbCountResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// Marked IsMD5 like TransferRequest.PayPwd, so both pay-password parameters are declared
        /// the same way.
        /// </summary>
        [MireVoRequestParameter("paypwd", typeof(string), 6, 16, IsMD5 = true)]
        public string Paypwd { get; set; }
    }
}
