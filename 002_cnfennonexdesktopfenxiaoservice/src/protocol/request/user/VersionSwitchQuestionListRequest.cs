/*
 * Describes the call tied to cn.fennonex.api.versionswitchquestionlist. It takes only the user id
 * and token and is answered by VersionSwitchQuestionListResponse, whose list holds the questions.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 供货商登录时选择版本所答的问题。
    /// </summary>
    [MireVoRequest("cn.fennonex.api.versionswitchquestionlist", "查询版本选择问题")]
    public class VersionSwitchQuestionListRequest : MireVoRequest<VersionSwitchQuestionListResponse, UserResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }
    }
}
