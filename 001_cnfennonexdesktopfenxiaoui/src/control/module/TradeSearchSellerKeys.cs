namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// The block and modules of TradeSearchSellerManagementControl's calls.
    /// </summary>
    internal static class BusinessModuleGroupKeys
    {
        public const string TRADE = "TRADE";
    }

    internal static class BusinessModuleKeys
    {
        public const string ITEMQUERYBYTID = "ITEMQUERYBYTID";
        public const string TOP_TRADESEND = "TOP_TRADESEND";
        public const string TRADE_ADD = "TRADEADD";
        public const string TRADE_GET = "TRADEGET";
        /// <summary>The service's trade search.</summary>
        public const string TRADE_GETORDERLIST = "TRADESEARCH";
    }

    /// <summary>
    /// The keys under which the trade modules read the screen's contract requests and give their
    /// results.
    /// </summary>
    internal static class BusinessParamKeys
    {
        /// <summary>The status text every module gives on an error status.</summary>
        public const string BUSINESS_ERROR_MSG = "statusinfo";
        public const string BUSINESS_MODULE_TRADE_ADD_ADDORDER_REQUEST = "Order";
        public const string BUSINESS_MODULE_TRADE_ADD_GETORDERLIST_REQUEST = "request";
        public const string BUSINESS_MODULE_TRADE_QUERY_REQUEST = "requestItem";
        public const string BUSINESS_MODULE_TRADE_RESULTS_TRADEINFOBYTID = "responseItem";
        /// <summary>TRADESEARCH's GetOrderListResponse, and TOP_TRADESOLDGET's trades (with "_totalcount").</summary>
        public const string BUSINESS_MODULE_TRADE_RESULTS_TRADEINFOLIST = "response";
        public const string ORDER_ID = "OrderID";
    }

    /// <summary>
    /// The parameters of ITEMQUERYBYTID and TOP_TRADESEND, as their requests name them.
    /// </summary>
    internal static class ServiceParamKeys
    {
        public const string SERVICE_WARESTRADEADD_TID = "tid";
        public const string SERVICE_WARESTRADEADD_OUTERIIDS = "outid";
        public const string SERVICE_WARESTRADEADD_NUMIIDS = "numiid";
        public const string SERVICE_WARESTRADEADD_TIDLIST = "List";
        public const string SERVICE_TOP_TRADESEND_TID = "tid";
        public const string LOGISTICS_COMPANY_CODE = "companycode";
        public const string LOGISTICS_ID = "outsid";
        /// <summary>The Taobao session.</summary>
        public const string SESSIONID = "session";
        public const string SERVICE_TOP_TRADESEND_RESULT = "sendresult";
    }

    /// <summary>
    /// The texts TradeSearchSellerManagementControl shows.
    /// </summary>
    internal static class BusinessStrings
    {
        public const string ERROR_TITLE = "错误";
        public const string ERROR_DETAIL = "错误详情：{0}";
        public const string PAGER_INFO = "共{0}条记录，第{1}页，共{2}页";
        public const string TRADE_SEARCH_FAILED = "查询订单失败";
        public const string TRADE_ADD_SUCCESS = "下单成功";
        public const string TRADE_ADD_FAILED = "下单失败";
        public const string TRADEADDERRORMSG = "下单失败：{0}";
        public const string TRADEADDERRORMSG_ERROR = "下单出错：";
        public const string TRADE_GETBYTID_SUCCESS = "发货";
        public const string TRADE_GETBYTID_FAILED = "获取订单失败：";
        public const string TRADE_GETBYTID_ERROR = "获取订单出错";
        public const string TRADE_GET_TAOBAO_INFO_FAILED_TITLE = "淘宝授权";
        public const string TRADE_GET_TAOBAO_INFO_FAILED = "获取淘宝授权失败，请重新登录淘宝。";
        public const string TOP_TRADE_SEND_SUCCESS = "淘宝发货成功";
        public const string TOP_TRADE_SEND_FAILED = "淘宝发货失败：";
    }
}
