using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.utils.config;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.funds
{
    /// <summary>
    /// 用网银为平台储值
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.netdirect", @"用网银为平台储值")]
    public class NetdirectRequest : MireVoRequest<NetdirectResponse, FundsResponseStatusCode>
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
        /// 金额
        /// </summary>
        [MireVoRequestParameter("amount", typeof(string), 1, 5, "{0}", false)]
        public string Amount { get; set; }
        
        /// <summary>
        /// 银行代码
        /// </summary>
        [MireVoRequestParameter("bankcode", typeof(string), 3, 5, "{0}", false)]
        public string Bankcode { get; set; }
    }
}
