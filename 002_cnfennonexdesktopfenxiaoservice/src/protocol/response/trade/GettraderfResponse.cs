/*
 * Answer to a refund-form query, read under a tradeinfo root. The order id, refund type, refund
 * state, reason, receipt state and amount are numbers. The explanation, application time and
 * refusal memo are text that may be null.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// 查看订单退款单的应答
    /// </summary>
    [Serializable]
    [XmlRoot("tradeinfo")]
    public class GettraderfResponse : MireVoResponse<TradeResponseStatusCode>
    {
        [MireVoResponseField("orderid", typeof(int), false, false, "", false, false, false)]
        public int Orderid { get; set; }

        /// <summary>退款类型：1 仅退款，2 退货退款</summary>
        [MireVoResponseField("rftype", typeof(int), false, false, "", false, false, false)]
        public int Rftype { get; set; }

        /// <summary>退款状态：1 申请中，2 已拒绝，3 已同意</summary>
        [MireVoResponseField("rfstatus", typeof(int), false, false, "", false, false, false)]
        public int Rfstatus { get; set; }

        /// <summary>退款原因</summary>
        [MireVoResponseField("reason", typeof(int), false, false, "", false, false, false)]
        public int Reason { get; set; }

        /// <summary>是否已收到货</summary>
        [MireVoResponseField("recstate", typeof(int), false, false, "", false, false, false)]
        public int Recstate { get; set; }

        /// <summary>
        /// Held as a decimal, so a value such as 0.1 is exact, as it would not be in a double.
        /// </summary>
        [MireVoResponseField("amount", typeof(decimal), false, false, "", false, false, false)]
        public decimal Amount { get; set; }

        /// <summary>
        /// Explain, Addtime and Memo are the only fields in this class allowed to be null. Addtime
        /// stays text, so using it as a time needs a parse with the yyyy-MM-dd HH:mm:ss pattern its
        /// summary gives.
        /// </summary>
        [MireVoResponseField("explain", typeof(string), false, false, "", false, false, false, AllowNull = true)]
        public string Explain { get; set; }

        /// <summary>申请时间 yyyy-MM-dd HH:mm:ss</summary>
        [MireVoResponseField("addtime", typeof(string), false, false, "", false, false, false, AllowNull = true)]
        public string Addtime { get; set; }

        /// <summary>拒绝的理由</summary>
        [MireVoResponseField("memo", typeof(string), false, false, "", false, false, false, AllowNull = true)]
        public string Memo { get; set; }

        public override TradeResponseStatusCode GetStatusCode()
        {
            // A plain cast, so a code the enum does not name passes through without an error.
            return (TradeResponseStatusCode)Status;
        }
    }
}
