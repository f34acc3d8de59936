/*
 * Response to a password update, read from a userinfo XML root; GetStatusCode casts the base
 * Status to UserResponseStatusCode.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    [XmlRoot("userinfo")]
    [Serializable]
    public class UpdatePwdResponse : MireVoResponse<UserResponseStatusCode>
    {
        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
