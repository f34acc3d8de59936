/*
 * Describes the request sent under cn.fennonex.api.sign, with only the user id and token as
 * parameters. The base type pairs it with SignResponse and SoftResponseStatusCode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.soft {
    using System;
    using System.Xml.Serialization;
    using System.Web.Script.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol;
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 功能：签写分销协议
    /// </summary>
    [MireVoRequest("cn.fennonex.api.sign", "签署软件分销协议")]
    public class SignRequest : MireVoRequest<SignResponse, SoftResponseStatusCode> {

        /// <summary>
        /// Apart from these two fields the request declares no data, so the call carries nothing
        /// but the caller's id and token.
        /// </summary>
        private string userId;

        /// <summary>
        /// 用户ID
        /// </summary>
        [MireVoRequestParameter("userid", typeof(System.String), 1, 7)]
        public string UserId {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private string token;

        /// <summary>
        /// 登录后分配给用户的Token
        /// </summary>
        [MireVoRequestParameter("token", typeof(System.String),32, 32)]
        public string Token {
            get { return this.token; }
            set { this.token = value; }
        }
    }
}
