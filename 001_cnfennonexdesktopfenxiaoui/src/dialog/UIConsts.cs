/*
 * Button texts, message templates and result keys of the leave-message dialog.
 */
namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// Texts and result keys of TradePublishLeaveMessageDialog.
    /// </summary>
    internal static class UIConsts
    {
        public const string TradeMessage_Button_Disagree = "拒绝,并发布留言";
        public const string TradeMessage_Button_Revanip = "发布留言";
        public const string TradeMessage_Body_Error = "业务执行出错：{0}";
        /// <summary>
        /// Result key of the message list; the refund record and the publish result both use the
        /// key "responseItem".
        /// </summary>
        public const string TradeMessage_List_Info = "response";
        public const string TradeMessage_List_Rf = "responseItem";
        public const string TradeLeaveMessage_List_Result = "responseItem";
        public const string LeaveMessage_Title_Publish = "发布留言";
        public const string LeaveMessage_Body_Error = "处理失败：{0}";
        /// <summary>
        /// The {0} takes the action's name; for example, "发布留言" gives "发布留言成功".
        /// </summary>
        public const string LeaveMessage_Body_Success = "{0}成功";
        public const string LeaveMessage_Body_FillMessage = "请填写留言内容";
        /// <summary>
        /// The four placeholders in order are the message, return address, courier company and
        /// waybill number, each on its own line.
        /// </summary>
        public const string LeaveMessage_Body_RefundAddress = "{0}\n退货地址:{1}\n快递公司:{2}\n运单号:{3}";
        public const string LeaveMessage_Txt_GetMsgError = "获取留言失败";
        public const string LeaveMessage_Txt_PublishLmError = "发布留言失败";
        public const string LeaveMessage_Txt_ReturnGoodsError = "退货失败";
        /// <summary>
        /// The six placeholders in order are the apply time, refund type, status, amount, reason
        /// and description.
        /// </summary>
        public const string LeaveMessageTrade_Body_RfAgreement = "申请时间:{0}\n退款类型:{1}\n状态:{2}\n退款金额:{3}\n退款原因:{4}\n退款说明:{5}";
        public const string InputPayPassword_Title_Prompt = "提示";
        public const string ReturnGoodsPublish_Title_Prompt = "退货";
        public const string ReturnGoodsPublish_Body_Success = "{0}成功";
        public const string TradeEditRf_Txt_GetRfInfo = "获取退款信息失败";
    }
}
