/*
 * Declares the jbactivejyt API request. It carries only userid and token and is answered by a
 * JBActiveJYTResponse with UserResponseStatusCode statuses.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    
/**
 * 捷贝用户激活捷易通请求类
 */
    [MireVoRequest("cn.fennonex.api.jbactivejyt", "捷贝用户激活捷易通")]
    public class JBActiveJYTRequest : MireVoRequest<JBActiveJYTResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// NeedUrlEncode is set on userid alone; token is sent as given.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, NeedUrlEncode = true)]
        public string UserId {set;get;}
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token {set;get;}
    }
}
