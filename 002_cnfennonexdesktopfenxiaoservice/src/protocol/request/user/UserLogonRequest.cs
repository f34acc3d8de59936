/*
 * Declares the cn.fennonex.api.userlogon request that UserLogonModule fills from its parameters.
 * It carries a URL-encoded user name, the password in one of two forms, and the client version.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    [MireVoRequestAttribute("cn.fennonex.api.userlogon", "用户登录")]
    public class UserLogonRequest : MireVoRequest<UserLogonResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// 用户名
        /// </summary>
        [MireVoRequestParameter("username", typeof(string), 2, 20, NeedUrlEncode = true)]
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [MireVoRequestParameter("password", typeof(string), 6, 16, IsMD5 = true, AllowNull = true)]
        public string PassWord { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [MireVoRequestParameter("password", typeof(string), 16, 16, IsMD5 = false, AllowNull = true, CanOverride = true, AliasApply = true, ParamAlias = "passwordmd5", CheckSkip = true)]
        public string PassWordMD5 { get; set; }

        /// <summary>
        /// 版本
        /// </summary>
        [MireVoRequestParameter("version", typeof(string), 2, 8)]
        public string Version { get; set; }
    }

}
