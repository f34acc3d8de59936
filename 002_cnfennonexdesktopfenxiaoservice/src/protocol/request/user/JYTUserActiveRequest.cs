using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.utils.config;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 捷易通用户激活
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.jytuseractive", @"捷易通用户激活")]
    public class JYTUserActiveRequest : MireVoRequest<JYTUserActiveResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// 用户帐号
        /// </summary>
        [MireVoRequestParameter("username", typeof(string), 2, 20, "{0}", false, NeedUrlEncode = true)]
        public string UserName { get; set; }
        
        /// <summary>
        /// 密码
        /// </summary>
        [MireVoRequestParameter("password", typeof(string), 6, 16, "{0}", false, IsMD5 = true)]
        public string PassWord { get; set; }
    }
}
