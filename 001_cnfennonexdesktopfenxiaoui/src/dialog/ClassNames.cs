namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// The block of TradeHandleDirectRefundDialog's calls.
    /// </summary>
    internal static class ClassNames
    {
        public const string TradeClassName = "TRADE";
    }

    /// <summary>
    /// The modules of TradeHandleDirectRefundDialog's calls: agreeing is the service's TRADEAGREE.
    /// </summary>
    internal static class ExecutorNames
    {
        public const string TradeRefusePublishExecutorName = "TRADEREFUSEPUBLISH";
        public const string TradeRefuseTreatyExecutorName = "TRADEAGREE";
    }

    /// <summary>
    /// The key of the contract request in TradeHandleDirectRefundDialog's calls.
    /// </summary>
    internal static class ClassnameOrMessageDefine
    {
        public const string AssistantClientRequestClassName = "request";
    }

    /// <summary>
    /// Images of TradeHandleDirectRefundDialog's message boxes.
    /// </summary>
    internal static class ApplicationConst
    {
        public const string CorrectImgAddr = "/Images/messagebox/success32.png";
    }

    /// <summary>
    /// Texts of TradeHandleDirectRefundDialog's message boxes.
    /// </summary>
    internal static class OperationTips
    {
        public const string SendMessageSuccess = "操作成功";
    }

    /// <summary>
    /// The key of the error text in the results of TradeHandleDirectRefundDialog's calls.
    /// </summary>
    internal static class BusinessExecuteResultKeys
    {
        public const string BusinessExecuteFailMsgKey = "Message";
    }
}
