/*
 * Maps a userinfo reply into a mobile number and an email address, and reports its status as a
 * UserResponseStatusCode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using System;
    using System.Xml.Serialization;
    
/**
 * 更新用户信息的响应类
 */
    [Serializable, XmlRoot("userinfo")]
    public class UpdateInfoResponse : MireVoResponse<UserResponseStatusCode>
    {
        /// <summary>
        /// Only mobile is given a pattern, \d{11}, which is a run of eleven digits; email is read
        /// without one.
        /// </summary>
        [MireVoResponseField("mobile", typeof(string), NeedRegExp=true, FieldRegExp = "\\d{11}")]
        public string Mobile {set;get;}
        [MireVoResponseField("email", typeof(string))]
        public string Email {set;get;}
        public override UserResponseStatusCode GetStatusCode() {
            return (UserResponseStatusCode) this.Status;
        }
    }
}
