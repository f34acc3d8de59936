/*
 * Declares three user API requests, for cn.fennonex.api.verificationvcode,
 * cn.fennonex.api.updatepwd and cn.fennonex.api.bindtbpp. Each is a MireVoRequest with a typed
 * response and UserResponseStatusCode. Their properties carry MireVoRequestParameter attributes
 * naming the wire key, type and bounds. Password fields are flagged IsMD5, and only the user name
 * is flagged NeedUrlEncode. The first request sends no userid or token, while the other two do.
 */
#region Using Directives

using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user {
    [MireVoRequest("cn.fennonex.api.verificationvcode", "验证验证码")]
    public class VerificationVCodeRequest : MireVoRequest<VerificationVCodeResponse, UserResponseStatusCode> 
    {
        /// <summary>
        /// This is the only parameter in this file marked NeedUrlEncode; its bounds are 2 to 20.
        /// </summary>
        [MireVoRequestParameter("username", typeof(string), 2, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, NeedUrlEncode = true)]
        public string UserName { get; set; }
        [MireVoRequestParameter("mtype", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int MType { get; set; }        
        /// <summary>
        /// Newpass here allows 9 to 40, wider than UpdatePwdRequest's 6 to 20 for the same key
        /// name.
        /// </summary>
        [MireVoRequestParameter("newpass", typeof(string), 9, 40, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, IsMD5 = true)]
        public  string Newpass { get; set; }
        /// <summary>
        /// Bounds 6 and 6 make the verification code exactly six characters.
        /// </summary>
        [MireVoRequestParameter("vcode", typeof(string), 6, 6, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public  string Vcode { get; set; }
    }

    /// <summary>
    /// 用户更改密码
    /// </summary>
    [MireVoRequest("cn.fennonex.api.updatepwd", "用户更改密码")]
    public class UpdatePwdRequest : MireVoRequest<UpdatePwdResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// userid and token use the same 1–7 and fixed 32 bounds as in the trade search request.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId { get; set; }
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Token { get; set; }
        [MireVoRequestParameter("mtype", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int MType { get; set; }
        /// <summary>
        /// Both old and new passwords are flagged IsMD5 and bounded 6 to 20.
        /// </summary>
        [MireVoRequestParameter("oldpass", typeof(string), 6, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, IsMD5 = true)]
        public string Oldpass { get; set; }
        [MireVoRequestParameter("newpass", typeof(string), 6, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, IsMD5 = true)]
        public string Newpass { get; set; }    
    }

    /// <summary>
    /// 绑定(修改)淘宝拍拍接口
    /// </summary>
    [MireVoRequest("cn.fennonex.api.bindtbpp", "绑定(修改)淘宝拍拍接口")]
    public class BindTbPpRequest : MireVoRequest<BindTbPpResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId { get; set; }
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Token { get; set; }
        /// <summary>
        /// paypwd is flagged IsMD5 like the login passwords but bounded 6 to 16.
        /// </summary>
        [MireVoRequestParameter("paypwd", typeof(string), 6, 16, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, IsMD5 = true)]
        public string Paypwd { get; set; }
        [MireVoRequestParameter("type", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int Type { get; set; }
        /// <summary>
        /// name is bounded 5 to 12, and type to a single character.
        /// </summary>
        [MireVoRequestParameter("name", typeof(string), 5, 12, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Name { get; set; }
    }
}
