/*
 * Describes the message-detail call. The class attribute ties it to cn.fennonex.api.messagedetail,
 * and the generic arguments pair it with MessageDetailResponse. Its three properties carry the
 * user id, token and message id under their wire names.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 查看一条系统消息的内容，并把它记为已阅读。
    /// </summary>
    [MireVoRequest("cn.fennonex.api.messagedetail", "查看消息内容")]
    public class MessageDetailRequest : MireVoRequest<MessageDetailResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        [MireVoRequestParameter("msgid", typeof(int), 1, 10)]
        public int MsgId { get; set; }
    }
}
