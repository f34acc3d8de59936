/*
 * Answer to sending a reply, read under a userinfo root. It carries the new message's id as an int
 * next to the user status code.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 发送私信的应答：新消息的编号
    /// </summary>
    [Serializable, XmlRoot("userinfo")]
    public class SendMessageResponse : MireVoResponse<UserResponseStatusCode>
    {
        [MireVoResponseField("msgid", typeof(int))]
        public int MsgId { get; set; }

        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
