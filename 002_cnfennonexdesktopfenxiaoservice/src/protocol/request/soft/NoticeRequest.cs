/*
 * Describes the cn.fennonex.api.notice call, which reads announcements. It sends only the user id
 * and login token and is answered by NoticeResponse with soft status codes.
 */
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.soft
{
    [MireVoRequestAttribute("cn.fennonex.api.notice", "查看公告信息")]
    public class NoticeRequest : MireVoRequest<NoticeResponse, SoftResponseStatusCode>
    {
        /// <summary>
        /// 平台账号
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId { get; set; }

        /// <summary>
        /// 登陆授权
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token { get; set; }
    }

}
