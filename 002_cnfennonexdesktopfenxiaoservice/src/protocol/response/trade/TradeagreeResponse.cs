/*
 * Maps the reply to the single-order agree step, whose XML root element is tradeinfo, onto the
 * shared response base with trade status codes.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// 单笔订单同意发货的Response
    /// </summary>
    [Serializable]
    [XmlRoot("tradeinfo")]
    public class TradeagreeResponse : MireVoResponse<TradeResponseStatusCode>
    {
        #region MireVoResponse Members

        /// <summary>
        /// 状态码
        /// </summary>
        /// <returns></returns>
        public override TradeResponseStatusCode GetStatusCode()
        {
            // Converts the inherited Status with a plain cast to TradeResponseStatusCode, with no
            // lookup or mapping step.
            return (TradeResponseStatusCode)this.Status;
        }
        #endregion
    }


}
