/*
 * A response read from a userinfo root that carries no fields beyond the base's status.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user {
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 功能：检查是否开通分销
    /// </summary>
    [Serializable()]
    [XmlRoot("userinfo")]
    public class JYTUserActiveResponse : MireVoResponse<UserResponseStatusCode> {

        /// <summary>
        /// 获取响应包状态
        /// </summary>
        public override UserResponseStatusCode GetStatusCode() {
            // Casts the inherited Status to UserResponseStatusCode.
            return (UserResponseStatusCode)this.Status;
        }
    }
}
