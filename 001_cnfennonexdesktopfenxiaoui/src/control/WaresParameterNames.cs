namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// SHOP/QUERY 的参数键：商品编号（cn.fennonex.api.itemquery 的 wid）与查询方式
    /// </summary>
    public static class WaresParameterNames
    {
        public const string ITEM_ID = "wid";

        public const string QUERY_TYPE = "querytype";
    }
}
