/*
 * Describes the reply call tied to cn.fennonex.api.sendmessage, answered by SendMessageResponse.
 * PMsgId names the message being replied to. The three text parameters (receiver, title and
 * content) are marked for URL encoding.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 回复一条系统消息：发给该消息的发送人。
    /// </summary>
    [MireVoRequest("cn.fennonex.api.sendmessage", "发送私信")]
    public class SendMessageRequest : MireVoRequest<SendMessageResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        /// <summary>
        /// 所回复消息的编号
        /// </summary>
        [MireVoRequestParameter("pmsgid", typeof(int), 1, 10)]
        public int PMsgId { get; set; }

        [MireVoRequestParameter("receiver", typeof(string), 1, 20, NeedUrlEncode = true)]
        public string Receiver { get; set; }

        [MireVoRequestParameter("title", typeof(string), 1, 50, NeedUrlEncode = true)]
        public string Title { get; set; }

        /// <summary>
        /// Content has the largest second attribute number here, 500, against 20 for receiver and
        /// 50 for title.
        /// </summary>
        [MireVoRequestParameter("content", typeof(string), 1, 500, NeedUrlEncode = true)]
        public string Content { get; set; }
    }
}
