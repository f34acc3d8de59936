/*
 * Names for the item-edit dialog's calls SHOP/QUERY, SHOP/UPDATE and TRADE/TRADETEMPLATEGET,
 * together with the titles and message templates the dialog shows.
 */
namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 修改商品对话框调用的业务块、模块、参数键与提示文字
    /// </summary>
    public static class ShopItemEditWindow
    {
        public const string MODULE_TYPE_SHOP = "SHOP";

        public const string MODULE_TYPE_TRADE = "TRADE";

        public const string MODULE_ACTION_SHOP_QUERY = "QUERY";

        public const string MODULE_ACTION_SHOP_UPDATE = "UPDATE";

        public const string MODULE_ACTION_TRADE_TRADETEMPLATEGET = "TRADETEMPLATEGET";

        public const string SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP = "ShopItemEditDialog.Shop";

        public const string SHOP_REQ_PARAM_TRADE_TRADETEMPLATEGET = "REQUEST";

        public const string REQ_PARAM_TRADE_TRADETEMPLATEGET_PAGENUM = "Query";

        public const string TITLE = "修改商品：";

        public const string Error = "错误";

        /// <summary>
        /// The {0} takes the failure text; for example, string.Format with "timeout" gives
        /// "查询商品信息失败：timeout".
        /// </summary>
        public const string SHOP_QUERY_EXCEPTION_TEMPLATE = "查询商品信息失败：{0}";

        public const string SHOP_UPDATE_EXCEPTION_TEMPLATE = "修改商品信息失败：{0}";

        public const string SHOP_UPDATE_ERROR_TEMPLATE = "修改商品信息失败：{0}";

        public const string SHOP_UPDATE_UNDEFINED_ERROR = "未知原因";

        public const string PRICE_ERROR = "温馨提示";

        /// <summary>
        /// Shown when a SKU price is below the purchase price; {0} appends any further detail.
        /// </summary>
        public const string PRICE_ERROR_MSG = "SKU价格不允许低于商品进货价!{0}";

        public const string PRICETEMPLATE_ERROR = "温馨提示";

        public const string PRICETEMPLATE_ERROR_MSG = "运费模板项不允许为空！{0}";

        public const string ID_ERROR = "温馨提示";

        public const string ID_ERROR_MSG = "请选择运费模板！{0}";

        public const string INPUT_ERROR = "温馨提示";

        /// <summary>
        /// Shown when the purchase price is above the sale price; {0} appends any further detail.
        /// </summary>
        public const string OUPUT_ERROR_MSG = "商品进货价不允许高于商品销售价!{0}";
    }
}
