namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// The block, module and keys of TradeAddDialog's order: the trade block's TRADEADD.
    /// </summary>
    internal static class Constact
    {
        public const string S_Shop = "TRADE";
        public const string A_AddOrder = "TRADEADD";
        public const string P_Req = "Order";
        public const string R_Message = "errorMessage";
    }
}
