/*
 * Describes the paged message-list call tied to cn.fennonex.api.messagelist and answered by
 * MessageListResponse. Besides the user id, token and page values, it carries four optional text
 * filters, the last two of them marked for URL encoding.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 查询系统消息（分页）。hasread、module、sender、title 为空时不作筛选。
    /// </summary>
    [MireVoRequest("cn.fennonex.api.messagelist", "查询系统消息")]
    public class MessageListRequest : MireVoRequest<MessageListResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }

        [MireVoRequestParameter("pageindex", typeof(int), 1, 5)]
        public int PageIndex { get; set; }

        [MireVoRequestParameter("pagesize", typeof(int), 1, 5)]
        public int PageSize { get; set; }

        /// <summary>
        /// 1 未阅读，2 已阅读
        /// </summary>
        [MireVoRequestParameter("hasread", typeof(string), 0, 1, AllowNull = true)]
        public string HasRead { get; set; }

        /// <summary>
        /// 1 系统，2 业务
        /// </summary>
        [MireVoRequestParameter("module", typeof(string), 0, 1, AllowNull = true)]
        public string Module { get; set; }

        /// <summary>
        /// HasRead and Module are strings with AllowNull, so leaving them null gives no filter,
        /// which an int property could not express. Sender and Title are free text and the only
        /// parameters here marked NeedUrlEncode.
        /// </summary>
        [MireVoRequestParameter("sender", typeof(string), 0, 20, AllowNull = true, NeedUrlEncode = true)]
        public string Sender { get; set; }

        [MireVoRequestParameter("title", typeof(string), 0, 50, AllowNull = true, NeedUrlEncode = true)]
        public string Title { get; set; }
    }
}
