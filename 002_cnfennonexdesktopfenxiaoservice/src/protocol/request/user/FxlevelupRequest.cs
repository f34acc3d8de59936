/*
 * Declares the fxlevelup API request. It sends only the userid and token parameters and expects an
 * FxLevelUpResponse whose status is read as a UserResponseStatusCode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    
/**
 * 捷贝分销用户升级请求类
 */
    [MireVoRequest("cn.fennonex.api.fxlevelup", "分销版用户升级")]
    public class FxlevelupRequest : MireVoRequest<FxLevelUpResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// Unlike JBActiveJYTRequest, userid is not flagged for URL encoding here.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId {set;get;}
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token {set;get;}
    }
}
