namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// The block, modules and keys of TradePublishLeaveMessageDialog's calls. The buyer's and the
    /// seller's messages both go to TRADEREFUSEPUBLISH, the module for a message under a refund.
    /// </summary>
    internal static class BusinessConsts
    {
        public const string TRADE_CATEGORY_NAME = "TRADE";
        public const string TRADE_REFUSEPUBLISH_PROCESS_NAME = "TRADEREFUSEPUBLISH";
        public const string TRADE_TRADEREFUGEPUBLISH_PROCESS_NAME = "TRADEREFUSEPUBLISH";
        public const string TRADE_TRADERETURNGOODS_PROCESS_NAME = "TRADEREFUNDRERUTN";
        public const string TRADE_TRADERFLIST_PROCESS_NAME = "TRADERFLIST";
        public const string TRADE_GETTRADERF_PROCESS_NAME = "GETTRADERF";
        /// <summary>The key of the contract request in the parameters.</summary>
        public const string TRADE_REQUEST_PARAM = "request";
        /// <summary>The key of the error text in the results.</summary>
        public const string BUSINESS_RESULT_OBJECT_PARAM = "Message";
    }
}
