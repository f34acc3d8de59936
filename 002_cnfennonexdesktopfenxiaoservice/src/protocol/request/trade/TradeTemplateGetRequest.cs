/*
 * Describes the freight-template query, which carries only the user's ID and token; the templates
 * come back in TradeTemplateGetResponse.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

    /// <summary>
    /// 查询用户可用的运费模板
    /// </summary>
    [MireVoRequest("cn.fennonex.api.tradetemplateget", "查询运费模板")]
    public class TradeTemplateGetRequest : MireVoRequest<TradeTemplateGetResponse, TradeResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId { get; set; }

        /// <summary>
        /// With no other parameter, the result depends only on the user these two fields identify.
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token { get; set; }
    }
}
