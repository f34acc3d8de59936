namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// The block and modules of TradeRefundDialog's calls: asking (or changing) a refund is the
    /// service's TRADEREFUND.
    /// </summary>
    internal static class BusinessModules
    {
        public const string TRADE = "TRADE";
        public const string TRADE_TRADERFLIST = "TRADERFLIST";
        public const string TRADE_TRADEREFUNDPUBLISH = "TRADEREFUNDPUBLISH";
        public const string TRADE_TRADEREFUNDTREATY = "TRADEREFUND";
        public const string TRADE_TRADEREFUSE = "TRADEREFUSE";
        public const string TRADE_TRADEREFUSEPUBLISH = "TRADEREFUSEPUBLISH";
        public const string TRADE_TRADEREFUSETREATY = "TRADEREFUSETREATY";
    }
}
