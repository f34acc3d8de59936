namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// The block, modules and keys of TradeHandleRefundDialog's calls: refusing is the service's
    /// TRADEREFUSE, agreeing its TRADEAGREE; each contract request goes under "request".
    /// </summary>
    internal static class BusinessParameters
    {
        public const string BUSINESS_TRADE = "TRADE";
        public const string BUSINESS_MODULE_TRADE_DISAGREEAPPLYREFUND = "TRADEREFUSE";
        public const string BUSINESS_MODULE_TRADE_REFUSERFUND = "TRADEREFUSE";
        public const string BUSINESS_MODULE_TRADE_AGREEAPPLYREFUND = "TRADEAGREE";
        public const string BUSINESS_MODULE_TRADE_TRADE_REFUSETREATY = "TRADEAGREE";
        public const string BUSINESS_MODULE_TRADE_TRADE_REFUSE_PUBLISH = "TRADEREFUSEPUBLISH";
        public const string BUSINESS_MODULE_TRADE_TRADERFLIST = "TRADERFLIST";
        public const string DATA_PARAMETER_TRADE_DISAGREEAPPLYREFUND_REQUEST = "request";
        public const string DATA_PARAMETER_TRADE_REFUSERFUND_REQUEST = "request";
        public const string DATA_PARAMETER_TRADE_AGREEAPPLYREFUND_REQUEST = "request";
        public const string DATA_PARAMETER_TRADE_TRADEREFUSETREATY_REQUEST = "request";
        public const string DATA_PARAMETER_TRADE_TRADEREFUSEPUBLISH_REQUEST = "request";
        public const string DATA_PARAMETER_TRADE_TRADERFLIST_REQUEST = "request";
        /// <summary>The key of the message list (GetMessageInfoListResponse) in the results.</summary>
        public const string DATA_PARAMETER_TRADE_REFUND_INFO = "response";
    }
}
