/*
 * One message's content, read under a userinfo root. The content is marked for URL decoding and is
 * not marked AllowNull.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 一条系统消息的内容
    /// </summary>
    [Serializable, XmlRoot("userinfo")]
    public class MessageDetailResponse : MireVoResponse<UserResponseStatusCode>
    {
        [MireVoResponseField("content", typeof(string), NeedUrlDecode = true)]
        public string Content { get; set; }

        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
