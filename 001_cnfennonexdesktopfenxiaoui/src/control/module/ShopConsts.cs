/*
 * Names for the item screen's calls. A call first picks block MID, then module SEARCH or
 * MANAGEWARES, and passes each request and reads each result under the keys below.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 商品管理界面调用的业务块、模块与参数键：用户自己的商品由 SHOP/SEARCH 查询，管理商品为 SHOP/MANAGEWARES
    /// </summary>
    public static class ShopConsts
    {
        public const string MID = "SHOP";

        public const string WareSummaryQuery = "SEARCH";

        public const string ManageWares = "MANAGEWARES";

        public const string ManageWarePara = "MANAGEWARES_REQUEST";

        public const string QueryUserWaresListRequestInParameterName = "QUERYUSERWARESLIST_REQUEST";

        public const string ResultWaresSummaryListName = "QUERYUSERWARESLIST_RESPONSE";
    }
}
