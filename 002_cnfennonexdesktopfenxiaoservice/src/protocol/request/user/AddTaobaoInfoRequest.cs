/*
 * Describes the call that stores the Taobao seller details the user authorised, sent as one Detail
 * string with NeedUrlEncode set. The parameter attributes spell out every positional argument
 * rather than using the short form of the other requests.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    [MireVoRequestAttribute("cn.fennonex.api.addtaobaoinfo", "保存用户授权的淘宝卖家信息")]
    public class AddTaobaoInfoRequest : MireVoRequest<AddTaobaoInfoResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// The positional arguments after "{0}" repeat the same values on all three parameters;
        /// only Detail adds a named flag.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId { get; set; }
        /// <summary>
        /// Takes the same positional values as UserId; only the name and the numbers 32 and 32
        /// differ.
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Token { get; set; }
        /// <summary>
        /// The seller's information as the dialog sends it (HTML-encoded XML).
        /// </summary>
        [MireVoRequestParameter("detail", typeof(string), 1, 4000, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, NeedUrlEncode = true)]
        public string Detail { get; set; }
    }
}
