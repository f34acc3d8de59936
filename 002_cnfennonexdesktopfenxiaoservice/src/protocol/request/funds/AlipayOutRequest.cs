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
    /// 用支付宝为平台储值
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.alipayout", @"用支付宝为平台储值")]
    public class AlipayOutRequest : MireVoRequest<AlipayOutResponse, FundsResponseStatusCode>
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
        /// 平台支付(0)|支付宝余额(1)
        /// </summary>
        [MireVoRequestParameter("mtype", typeof(int), 1, 1, "{0}", false)]
        public int MType { get; set; }
        
        /// <summary>
        /// 支付宝帐户
        /// </summary>
        [MireVoRequestParameter("account", typeof(string), 5, 30, "{0}", false)]
        public string Account { get; set; }
        
        /// <summary>
        /// 支付宝户名
        /// </summary>
        [MireVoRequestParameter("truename", typeof(string), 2, 8, "{0}", false, NeedUrlEncode = true)]
        public string TrueName { get; set; }
        
        /// <summary>
        /// 放款金额
        /// </summary>
        [MireVoRequestParameter("amount", typeof(decimal), 1, 4, "{0}", false)]
        public decimal Amount { get; set; }
    }
}
