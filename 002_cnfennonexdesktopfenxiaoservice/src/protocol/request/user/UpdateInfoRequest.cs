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
    /// 修改用户信息接口
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.updateinfo", @"修改用户信息接口")]
    public class UpdateInfoRequest : MireVoRequest<UpdateInfoResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false)]
        public string UserId { get; set; }
        
        /// <summary>
        /// 令牌
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false)]
        public string Token { get; set; }
        
        /// <summary>
        /// 支付密码
        /// </summary>
        [MireVoRequestParameter("paypwd", typeof(string), 6, 16, "{0}", false, IsMD5 = true)]
        public string Paypwd { get; set; }
        
        /// <summary>
        /// 移动电话
        /// </summary>
        [MireVoRequestParameter("mobile", typeof(string), 11, 11, "{0}", false, NeedRegExp=true, ParamRegExp="\\d{11}")]
        public string Mobile { get; set; }
        
        /// <summary>
        /// 电子邮件
        /// </summary>
        [MireVoRequestParameter("email", typeof(string), 9, 40, "{0}", false)]
        public string Email { get; set; }
    }
}
