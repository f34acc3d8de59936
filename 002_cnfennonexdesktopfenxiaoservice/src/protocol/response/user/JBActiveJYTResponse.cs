/*
 * User reply read from XML under userinfo. GetStatusCode casts the base Status value to
 * UserResponseStatusCode, and the class adds no fields of its own.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    [Serializable]
    [XmlRoot("userinfo")]
    public class JBActiveJYTResponse : MireVoResponse<UserResponseStatusCode>
    {
        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)this.Status;
        }
    }
}
