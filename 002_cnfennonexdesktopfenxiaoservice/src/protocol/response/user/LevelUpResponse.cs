/*
 * Maps a userinfo reply that carries the user's level, read as an int from userlevel, and reports
 * its status as a UserResponseStatusCode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using System;
    using System.Xml.Serialization;
    
/**
 * 获取用户升级的响应类
 */
    [Serializable, XmlRoot("userinfo")]
    public class LevelUpResponse : MireVoResponse<UserResponseStatusCode>
    {
        [MireVoResponseField("userlevel", typeof(int))]
        public int UserLevel {set;get;}
        /// <summary>
        /// Status is turned into the enum by a plain cast, as in the other user responses.
        /// </summary>
        public override UserResponseStatusCode GetStatusCode() {
            return (UserResponseStatusCode) this.Status;
        }
    }
}
