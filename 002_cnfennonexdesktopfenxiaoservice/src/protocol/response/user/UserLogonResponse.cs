/*
 * Maps a userinfo reply into the user id, the integer user level and a token, with the status read
 * as a UserResponseStatusCode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using System;
    using System.Xml.Serialization;
    
/**
 * 获取用户登录的响应类
 */
    [Serializable, XmlRoot("userinfo")]
    public class UserLogonResponse : MireVoResponse<UserResponseStatusCode>
    {
        [MireVoResponseField("userid", typeof(string))]
        public string UserId {set;get;}
        [MireVoResponseField("userlevel", typeof(int))]
        public int UserLevel {set;get;}
        /// <summary>
        /// The token is read as a plain string; unlike the names in QueryInfoResponse, it is not
        /// marked for URL decoding.
        /// </summary>
        [MireVoResponseField("token", typeof(string))]
        public string Token {set;get;}
        public override UserResponseStatusCode GetStatusCode() {
            return (UserResponseStatusCode) this.Status;
        }
    }
}
