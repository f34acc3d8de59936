using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 查询客户端的当前版本 请求类
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.currentversion", "查询客户端当前版本")]
    public class CurrentVersionRequest : MireVoRequest<CurrentVersionResponse, UserResponseStatusCode>
    {
        /// <summary>
        /// 客户端正在使用的版本
        /// </summary>
        [MireVoRequestParameter("version", typeof(string), 2, 8)]
        public string Version { get; set; }
    }
}
