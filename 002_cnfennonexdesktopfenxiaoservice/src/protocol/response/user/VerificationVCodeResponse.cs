/*
 * Maps the reply to a verification code request, whose XML root element is userinfo, onto the
 * response base with user status codes.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 获取验证码的Response
    /// </summary>
    [Serializable]
    [XmlRoot("userinfo")]
    public class VerificationVCodeResponse : MireVoResponse<UserResponseStatusCode>
    {

        #region MireVoResponse Members
        /// <summary>
        /// 状态码
        /// </summary>
        /// <returns></returns>
        public override UserResponseStatusCode GetStatusCode()
        {
            // Casts the inherited Status straight to UserResponseStatusCode, with no lookup or
            // mapping step.
            return (UserResponseStatusCode)this.Status;
        }
        #endregion
    }

}
